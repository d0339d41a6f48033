/*
 * Tells whether this is the first running instance of an application by creating a named Windows
 * CE event. The event handle is kept open until Dispose, so later instances see the existing
 * event.
 */
using System;
using System.Runtime.InteropServices;

namespace AlveRex.MDMUtilities
{
    // enables us to manage multiple instances of same application running
    class AppExecutionManager: IDisposable
    {
        bool _isFirstInstance;
        IntPtr _eventHandle = IntPtr.Zero;
        
        
        [DllImport("Coredll.dll", SetLastError = true)]
        static extern IntPtr CreateEvent(IntPtr alwaysZero, bool manualReset, bool initialState, string name);

        [DllImport("Coredll.dll", SetLastError = true)]
        static extern int CloseHandle(IntPtr handle);

        public AppExecutionManager(string appName)
        {
            // The event name is appName followed by "Event". When that name already exists,
            // CreateEvent returns the existing event and sets a nonzero last error.
            _eventHandle = CreateEvent(IntPtr.Zero, true, false, appName + "Event");
            // This must be read right after CreateEvent, before any other call can change the last
            // error. A value of 0 means the event was newly created.
            _isFirstInstance = (Marshal.GetLastWin32Error() == 0);
        }

        public bool IsFirstInstance
        {
            get { return _isFirstInstance; }
        }

        #region IDisposable Members

        /// <summary>
        /// Closing the handle lets the named event go once no other instance holds it, so a later
        /// launch counts as first again.
        /// </summary>
        public void Dispose()
        {
            if (_eventHandle != IntPtr.Zero)
                CloseHandle(_eventHandle);
        }

        #endregion
    }
}
