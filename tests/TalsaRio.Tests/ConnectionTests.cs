/*
 * Sends registration and OPTIONS requests to the ServerFixture HTTP server, and to one-off
 * loopback listeners for replies that server does not give. Both the constructor and Dispose call
 * StoreAccount, so every test starts and ends with the fixture's account stored, even after it
 * repoints ServerAddress. Registration screen tests set private text boxes and call the
 * menuReg_Click handler by reflection, and answer licence dialogs through FormCloser. Outcomes are
 * read from Program.isRegistered, the stored Account, the server's logged lines and
 * NetworkConnectionException.Type.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AlveRex.MDMForms;
using System.Net.Sockets;
using System.Threading;
using AlveRex;
using AlveRex.MDMComposer;
using AlveRex.MDMDatabase;
using AlveRex.MDMExceptions;
using AlveRex.MDMThread;
using Xunit;
using Connection = AlveRex.MDMConnection.MDMConnection;

namespace TalsaRio.Tests
{
    /// <summary>
    /// Registration and the OPTIONS request against the server stand-in.
    /// </summary>
    [Collection("Database")]
    public class ConnectionTests : IDisposable
    {
        private readonly ServerFixture fixture;

        public ConnectionTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            fixture.StoreAccount();
        }

        public void Dispose()
        {
            fixture.StoreAccount();
        }

        private const BindingFlags FIELDS = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Fills the registration screen's boxes for bob at the given server and returns its Register
        /// handler.
        /// </summary>
        private static MethodInfo FillRegistration(RegistrationForm form, string server)
        {
            // Each pair is a private field name and the text to put in it; the server box decides
            // where the Register handler sends its requests.
            foreach (string[] box in new[] { new[] { "userBox", "bob" }, new[] { "pwdBox", "secret" }, new[] { "domainBox", "corp" }, new[] { "serverBox", server } })
            {
                ((TextBox)typeof(RegistrationForm).GetField(box[0], FIELDS).GetValue(form)).Text = box[1];
            }
            // The handler is returned rather than invoked, so a test can click Register several
            // times with the same filled boxes.
            return typeof(RegistrationForm).GetMethod("menuReg_Click", FIELDS);
        }

        /// <summary>
        /// Points the stored account at a loopback server that answers one request with the given
        /// status line and headers and no body; join the thread returned once the request is made.
        /// </summary>
        private static Thread AnswerOnce(string head)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Account account = ServerFixture.StoredAccount();
            // The account is repointed before the thread starts, so the next request goes to this
            // listener; StoreAccount later puts the fixture's address back.
            account.ServerAddress = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            account.UpdateToDB();
            Thread server = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    client.GetStream().Read(new byte[65536], 0, 65536);
                    // Content-Length 0 together with Connection: close gives the client an empty
                    // body and no connection to reuse.
                    byte[] reply = Encoding.ASCII.GetBytes(head + "Content-Length: 0\r\nConnection: close\r\n\r\n");
                    client.GetStream().Write(reply, 0, reply.Length);
                }
                // After one client the listener stops, so any further connection to that port is
                // refused.
                listener.Stop();
            });
            server.Start();
            return server;
        }

        [Fact]
        public void RegistrationMarksTheAccountRegisteredWithProtocol100()
        {
            Account account = ServerFixture.StoredAccount();
            // The account is made unregistered both in the database and in Program, so the asserts
            // can pass only if RegistrationCommand sets both.
            account.Registered = false;
            account.UpdateToDB();
            Program.isRegistered = false;

            Assert.True(RegistrationThread.RegistrationCommand());

            Assert.True(Program.isRegistered);
            Assert.True(ServerFixture.StoredAccount().Registered);
            Assert.Equal("1.0.0", ServerFixture.StoredAccount().ProtocolVersion);
            // The last matching line is taken because the shared server also keeps the lines of
            // earlier registrations.
            string line = fixture.Server.Lines.Last(l => l.StartsWith("DeviceRegistration"));
            Assert.Contains("user=bob", line);
            Assert.Contains("DeviceOwnership=2", line);
            Assert.Contains("IMEI=490154203237518", line);
        }

        [Fact]
        public void RegisterAsksForTheLicenceWhenTheServerSaysSoAndDeclineKeepsTheScreen()
        {
            Account account = ServerFixture.StoredAccount();
            account.Registered = false;
            account.UpdateToDB();
            Program.isRegistered = false;
            fixture.Server.ShowEULA = true;
            int answers = 0;
            using (RegistrationForm form = new RegistrationForm())
            using (FormCloser closer = new FormCloser(dialog => dialog.DialogResult = ++answers == 1 ? DialogResult.No : DialogResult.Yes))
            {
                IntPtr handle = form.Handle;
                MethodInfo register = FillRegistration(form, fixture.Address);

                register.Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.False(Program.isRegistered);
                // After a decline the stored account keeps ShowEULA, so the next click asks for
                // the licence again.
                Assert.True(ServerFixture.StoredAccount().ShowEULA);

                register.Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.True(Program.isRegistered);
                Assert.Equal(new[] { typeof(EULA), typeof(EULA) }, closer.Seen);
            }
            fixture.Server.ShowEULA = false;
        }

        [Fact]
        public void CredentialsWithoutDomainAreUserAndPassword()
        {
            fixture.Server.Domain = "";
            Account account = ServerFixture.StoredAccount();
            account.Domain = "";
            account.UpdateToDB();
            // Neither side has a domain, so the credentials are only user and password; a non-null
            // reply means they were accepted.
            Assert.NotNull(Connection.sendDeviceRegistration(new RegistrationComposer().Compose()));
        }

        [Fact]
        public void WrongPasswordIsAnAuthenticationFailureAndNoServerAConnectionFailure()
        {
            byte[] request = new RegistrationComposer().Compose();
            fixture.Server.Password = "other";
            NetworkConnectionException denied = Assert.Throws<NetworkConnectionException>(() => Connection.sendDeviceRegistration(request));
            Assert.Equal(11, denied.Type);

            Account account = ServerFixture.StoredAccount();
            // Nothing is expected to listen on loopback port 1, so the connection itself fails,
            // unlike the refused password above.
            account.ServerAddress = "127.0.0.1:1";
            account.UpdateToDB();
            NetworkConnectionException down = Assert.Throws<NetworkConnectionException>(() => Connection.sendDeviceRegistration(request));
            Assert.Equal(10, down.Type);
            // sendOptions lets the WebException out instead of wrapping it.
            Assert.Throws<WebException>(() => new Connection().sendOptions());
        }

        [Fact]
        public void ConnectionClosedWithoutAReplyIsAConnectionFailure()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread closer = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    // the whole request is read before the connection closes, so only the reply is missing
                    Thread.Sleep(500);
                    client.GetStream().Read(new byte[65536], 0, 65536);
                }
            });
            closer.Start();
            Account account = ServerFixture.StoredAccount();
            account.ServerAddress = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            account.UpdateToDB();
            // The request is read and the socket is closed with no status line; this is reported
            // as Type 10, the same as an unreachable server.
            NetworkConnectionException e = Assert.Throws<NetworkConnectionException>(() => Connection.sendDeviceRegistration(new RegistrationComposer().Compose()));
            Assert.Equal(10, e.Type);
            closer.Join();
            listener.Stop();
        }

        [Fact]
        public void OptionsRefusedOrUnreadableLeaveRegisterUsable()
        {
            Thread server = AnswerOnce("HTTP/1.1 500 Internal Server Error\r\n");
            Assert.Throws<WebException>(() => new Connection().sendOptions());
            server.Join();

            Program.isRegistered = false;
            // The listener answers only this request, so the Register click below must end
            // unregistered, with its menu item still enabled for another try.
            server = AnswerOnce("HTTP/1.1 200 OK\r\nMDM-ShowEULA: yes\r\n");
            using (RegistrationForm form = new RegistrationForm())
            {
                IntPtr handle = form.Handle;
                // The server box gets the listener's address, so the click's OPTIONS request
                // reaches it.
                FillRegistration(form, ServerFixture.StoredAccount().ServerAddress).Invoke(form, new object[] { null, EventArgs.Empty });
                server.Join();
                Assert.False(Program.isRegistered);
                Assert.True(((MenuItem)typeof(RegistrationForm).GetField("menuReg", FIELDS).GetValue(form)).Enabled);
            }
        }

        [Fact]
        public void OptionsCarryTheShowEulaFlagThird()
        {
            // The password no longer matches the stored account, yet sendOptions still succeeds,
            // so it does not depend on those credentials.
            fixture.Server.Password = "not needed";
            fixture.Server.ShowEULA = true;
            // Index 2 carries the licence flag as "1" or "0"; index 0 is the protocol version, and
            // index 1 is a text that names GetFile.
            Assert.Equal("1", new Connection().sendOptions()[2]);
            fixture.Server.ShowEULA = false;
            string[] options = new Connection().sendOptions();
            Assert.Equal("1.0.0", options[0]);
            Assert.Contains("GetFile", options[1]);
            Assert.Equal("0", options[2]);
        }
    }
}
