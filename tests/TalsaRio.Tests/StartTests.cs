/*
 * Calls Program.Main under different stored registration states and arguments, then checks which
 * forms it opens, as a FormCloser records them. Each test resets the account in the constructor
 * and in Dispose, because Main reads and writes the shared database.
 */
using System;
using AlveRex;
using AlveRex.MDMDatabase;
using AlveRex.MDMForms;
using AlveRex.MDMUtilities;
using Xunit;

namespace TalsaRio.Tests
{
    /// <summary>
    /// Program.Main's branches; each screen it opens is closed by a FormCloser.
    /// </summary>
    [Collection("Database")]
    public class StartTests : IDisposable
    {
        private readonly ServerFixture fixture;

        public StartTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            fixture.StoreAccount();
        }

        public void Dispose()
        {
            fixture.StoreAccount();
        }

        private static void SetRegistered(bool registered)
        {
            // Clears LastSyncStatus along with the flag, so the background test sees only the
            // status its own sync writes.
            Account account = new Account();
            account.Load();
            account.Registered = registered;
            account.LastSyncStatus = "";
            account.UpdateToDB();
        }

        /// <summary>
        /// Returns the types of the forms Main opened, in order; an empty array means no form was
        /// shown.
        /// </summary>
        private static Type[] Start(params string[] args)
        {
            using (FormCloser closer = new FormCloser())
            {
                Program.Main(args);
                return closer.Seen.ToArray();
            }
        }

        [Fact]
        public void UnregisteredStartOpensRegistrationOnly()
        {
            SetRegistered(false);
            // Without registration, only the registration form opens and isRegistered stays false.
            Assert.Equal(new[] { typeof(RegistrationForm) }, Start());
            Assert.False(Program.isRegistered);
        }

        [Fact]
        public void RegisteredStartOpensTheMainScreen()
        {
            SetRegistered(true);
            Assert.Equal(new[] { typeof(MainForm) }, Start());
        }

        [Fact]
        public void BackgroundStartSyncsWithoutAScreen()
        {
            SetRegistered(true);
            // With -background no form opens, and the 200 status read back afterwards shows the
            // sync reached the server.
            Assert.Empty(Start("-background"));
            Account account = new Account();
            account.Load();
            Assert.Equal("200 - OK", account.LastSyncStatus);
        }

        [Fact]
        public void SecondInstanceExitsAtOnce()
        {
            SetRegistered(true);
            // Holding an AppExecutionManager under the same name makes Main act as a second
            // instance, so it returns without showing any form.
            using (AppExecutionManager first = new AppExecutionManager("TalsaRio"))
            {
                Assert.Empty(Start());
            }
        }
    }
}
