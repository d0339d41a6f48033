using System;
using System.Windows.Forms;

using AlveRex.MDMDatabase;
using AlveRex.MDMForms;
using AlveRex.MDMThread;
using AlveRex.MDMUtilities;

namespace AlveRex
{
    /// <summary>
    /// The start of the agent, and the state that its screens share.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// While set, log entries are written to the log file (Logging).
        /// </summary>
        public static bool LoggingEnabled = false;

        /// <summary>
        /// Whether the stored account is registered with the server.
        /// </summary>
        public static bool isRegistered = false;

        /// <summary>
        /// Set when the credentials were changed, so the next sync registers again.
        /// </summary>
        public static bool updatedCreds = false;

        /// <summary>
        /// The argument of the startup link: one sync without the main screen.
        /// </summary>
        private const string BACKGROUND = "-background";

        /// <summary>
        /// Runs one instance only. An unregistered device gets the registration screen first; once
        /// registered, the shortcuts are created and the main screen opens.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            using (AppExecutionManager executionManager = new AppExecutionManager("TalsaRio"))
            {
                if (!executionManager.IsFirstInstance)
                {
                    return;
                }

                AlveRex.MDMUtilities.MDMUtilities.UninstallTempFiles();
                DBUtilities.verifyDatabase();

                Account account = new Account();
                account.Load();
                isRegistered = account.Registered;
                account.Dispose();

                if (args.Length > 0 && args[0] == BACKGROUND)
                {
                    if (isRegistered)
                    {
                        SyncThread.ExecuteNow();
                    }
                    return;
                }

                if (!isRegistered)
                {
                    Application.Run(new RegistrationForm());
                }
                if (isRegistered)
                {
                    AlveRex.MDMUtilities.MDMUtilities.CreateShortcuts();
                    Application.Run(new MainForm());
                }
            }
        }
    }
}
