/*
 * Checks that AppExecutionManager gives the first-instance flag to only one live holder of a name
 * at a time. A second manager under the same name is refused, and the name is free again once the
 * holder is disposed. Each test uses its own name, so one test's hold cannot affect the other.
 */
using AlveRex.MDMUtilities;
using Xunit;

namespace TalsaRio.Tests
{
    /// <summary>
    /// The one-instance check over the Coredll stand-in (libCoredll.so beside the program).
    /// </summary>
    public class AppExecutionManagerTests
    {
        [Fact]
        public void SecondInstanceIsRefusedUntilTheFirstIsDisposed()
        {
            using (AppExecutionManager first = new AppExecutionManager("AppExecutionManagerTests.Free"))
            {
                Assert.True(first.IsFirstInstance);
                using (AppExecutionManager second = new AppExecutionManager("AppExecutionManagerTests.Free"))
                {
                    Assert.False(second.IsFirstInstance);
                }
            }

            using (AppExecutionManager again = new AppExecutionManager("AppExecutionManagerTests.Free"))
            {
                Assert.True(again.IsFirstInstance);
            }
        }

        [Fact]
        public void DisposingARefusedInstanceLeavesTheNameHeld()
        {
            using (AppExecutionManager first = new AppExecutionManager("AppExecutionManagerTests.Held"))
            {
                // Disposing the refused manager must not release the name that the first manager
                // still holds, so a third manager is still not first.
                new AppExecutionManager("AppExecutionManagerTests.Held").Dispose();

                using (AppExecutionManager third = new AppExecutionManager("AppExecutionManagerTests.Held"))
                {
                    Assert.False(third.IsFirstInstance);
                }
            }
        }
    }
}
