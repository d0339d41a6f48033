namespace AlveRex.MDMThread
{
    using System;
    using System.Windows.Forms;

    using AlveRex.MDMComposer;
    using AlveRex.MDMParser;
    using AlveRex.MDMDatabase;
    using AlveRex.MDMExceptions;
    using AlveRex.LogUtilities;
    using AlveRex.MDMConnection;
    using AlveRex.MDMForms;

    /// <summary>
    /// The sync with the server: policy, device statistics and location, and the application and
    /// folder lists that the browser screens show.
    /// </summary>
    public class SyncThread
    {
        /// <summary>
        /// Status value of a reply that the server took.
        /// </summary>
        const int SUCCESS = 1;

        const string SYNC_OK = "200 - OK";

        public delegate void ExecuteNowDelegate();

        /// <summary>
        /// One sync: registers again when the credentials were changed, syncs the policy into the
        /// Policy table, sends the device statistics and location, then stores the time and the
        /// outcome as the account's last sync. An authentication failure opens the password screen,
        /// whose Done syncs again.
        /// </summary>
        public static void ExecuteNow()
        {
            string syncStatus = SYNC_OK;
            bool authenticationFailed = false;
            try
            {
                if (Program.updatedCreds)
                {
                    RegistrationThread.RegistrationCommand();
                    Program.updatedCreds = false;
                }
                PolicySyncCommand();
                DeviceStatisticsCommand();
                DeviceLocationCommand();
            }
            catch (NetworkConnectionException e)
            {
                Logging.logException(e, "SyncThread.ExecuteNow()");
                syncStatus = e.Message;
                authenticationFailed = (e.Type == NetworkConnectionException.AUTHENTICATION_FAILED);
            }
            catch (Exception e)
            {
                Logging.logException(e, "SyncThread.ExecuteNow()");
                syncStatus = e.Message;
            }

            Account account = new Account();
            account.Load();
            account.LastSyncTime = DateTime.Now;
            account.LastSyncStatus = syncStatus;
            account.UpdateToDB();
            account.Dispose();

            if (authenticationFailed)
            {
                using (ChangePasswordForm form = new ChangePasswordForm())
                {
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Stores the server's policy; a reply with another status leaves the stored one.
        /// </summary>
        private static void PolicySyncCommand()
        {
            byte[] response = new MDMConnection().sendPolicySync(new PolicySyncComposer().Compose());
            PolicySyncParser parser = new PolicySyncParser();
            parser.Parse(response);
            if (parser.status == SUCCESS)
            {
                Policy policy = new Policy();
                policy.Load();
                policy.ChallengeTimeout = parser.challengeTimeout;
                policy.AudibleAlertsEnabled = parser.audibleAlert;
                policy.UpdateToDB();
                policy.Dispose();
            }
        }

        private static void DeviceStatisticsCommand()
        {
            byte[] response = new MDMConnection().sendDeviceStatistics(new DeviceStatisticsComposer().Compose());
            new DeviceStatisticsParser().Parse(response);
        }

        private static void DeviceLocationCommand()
        {
            byte[] response = new MDMConnection().sendDeviceLocation(new DeviceLocationComposer().Compose());
            new DeviceLocationParser().Parse(response);
        }

        /// <summary>
        /// Replaces AppBrowserForm._apps with the server's application list; on any failure the
        /// list stays empty and the failure is logged.
        /// </summary>
        public static void GetAppListCommand()
        {
            AppBrowserForm._apps.Clear();
            try
            {
                byte[] response = new MDMConnection().sendGetAppList(new GetAppListComposer().Compose());
                GetAppListParser parser = new GetAppListParser();
                parser.Parse(response);
                AppBrowserForm._apps.AddRange(parser._apps);
            }
            catch (Exception e)
            {
                Logging.logException(e, "SyncThread.GetAppListCommand()");
            }
        }

        /// <summary>
        /// Replaces FileBrowserForm._folders and _files with the server's folder tree; on any
        /// failure both stay empty and the failure is logged.
        /// </summary>
        public static void GetFolderCommand()
        {
            FileBrowserForm._folders.Clear();
            FileBrowserForm._files.Clear();
            try
            {
                byte[] response = new MDMConnection().sendGetFolder(new GetFolderComposer().Compose());
                GetFolderParser parser = new GetFolderParser();
                parser.Parse(response);
                FileBrowserForm._folders.AddRange(parser._folders);
                FileBrowserForm._files.AddRange(parser._files);
            }
            catch (Exception e)
            {
                Logging.logException(e, "SyncThread.GetFolderCommand()");
            }
        }
    }
}
