using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

using AlveRex.MDMDatabase;

namespace TalsaRio.Tests
{
    /// <summary>
    /// Tests that use the agent's database or talk to the server share this collection, so they
    /// run one after another.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// Starts the management server stand-in on a free loopback port with temporary data folders
    /// and stores an account that points the agent at it.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string USER = "bob";
        public const string DOMAIN = "corp";
        public const string PASSWORD = "secret";

        /// <summary>
        /// Sizes of the large app and file: above one 10240-byte chunk, so a download takes two.
        /// </summary>
        public const int LARGE_SIZE = 12000;

        public MDMServer.Server Server;
        public string DataFolder;

        public ServerFixture()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "TalsaRio-server-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(DataFolder, "apps"));
            Directory.CreateDirectory(Path.Combine(DataFolder, "files", "Docs"));
            File.WriteAllText(Path.Combine(DataFolder, "apps", "Big.txt"), Text(LARGE_SIZE));
            File.WriteAllText(Path.Combine(DataFolder, "apps", "Big.txt.info"), "Description=A large app\nVersion=2.0\n");
            File.WriteAllText(Path.Combine(DataFolder, "apps", "Small.txt"), Text(100));
            using (Bitmap icon = new Bitmap(16, 16))
            {
                icon.Save(Path.Combine(DataFolder, "apps", "Small.txt.png"), ImageFormat.Png);
            }
            File.WriteAllText(Path.Combine(DataFolder, "files", "Big.txt"), Text(LARGE_SIZE));
            File.WriteAllText(Path.Combine(DataFolder, "files", "Docs", "Note.txt"), Text(50));

            Server = new MDMServer.Server();
            Server.Port = FreePort();
            Server.AppsFolder = Path.Combine(DataFolder, "apps");
            Server.FilesFolder = Path.Combine(DataFolder, "files");
            Server.Start();
            StoreAccount();
        }

        /// <summary>
        /// The agent's address of the server, 127.0.0.1:port.
        /// </summary>
        public string Address
        {
            get { return "127.0.0.1:" + Server.Port; }
        }

        /// <summary>
        /// Puts the server's credentials back to bob, corp, secret and stores the matching account
        /// (corporate, no SSL) in the agent's database.
        /// </summary>
        public void StoreAccount()
        {
            Server.User = USER;
            Server.Domain = DOMAIN;
            Server.Password = PASSWORD;
            DBUtilities.verifyDatabase();
            Account a = StoredAccount();
            a.Username = USER;
            a.Password = PASSWORD;
            a.Domain = DOMAIN;
            a.ServerAddress = Address;
            a.ServerPort = 0;
            a.UseSSL = false;
            a.Ownership = Account.TYPE_CORPORATE;
            a.UpdateToDB();
        }

        /// <summary>
        /// The account as the agent's database holds it now.
        /// </summary>
        public static Account StoredAccount()
        {
            Account account = new Account();
            account.Load();
            return account;
        }

        public void Dispose()
        {
            Server.Stop();
            Directory.Delete(DataFolder, true);
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static string Text(int size)
        {
            StringBuilder sb = new StringBuilder(size);
            while (sb.Length < size)
            {
                sb.Append((char)('a' + sb.Length % 26));
            }
            return sb.ToString();
        }
    }
}
