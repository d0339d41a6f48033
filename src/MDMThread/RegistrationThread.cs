/*
 * Sends a device registration request built by RegistrationComposer and parses the reply. On a
 * success status it marks the stored account registered with protocol version 1.0.0 and sets
 * Program.isRegistered. Network and address failures are logged and shown in a message box, while
 * parser failures are only logged. Run wraps the call, discards its result and forces a garbage
 * collection.
 */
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
    using AlveRex.MDMUtilities;

    public class RegistrationThread
    {
        public void Run()
        {
            RegistrationCommand();
            GC.Collect();
        }

        /// <summary>
        /// Only SUCCESS is compared against parser.status below.
        /// </summary>
        const int SUCCESS = 1;
        const int CREDENTIALS_ERROR = 2;
        const int NETWORK_ERROR = 3;
        const int UNKNOWN_ERROR = 0;

        /// <summary>
        /// Returns false only when sending or parsing throws. A reply parsed with any status other
        /// than SUCCESS still returns true and leaves the registration state untouched.
        /// </summary>
        public static bool RegistrationCommand()
        {
            // Sending the sendDeviceRegistration command to MDM and storing
            // all the settings
            byte[] request = null;
            byte[] response = null;
            RegistrationParser parser = null;
            RegistrationComposer composer = new RegistrationComposer();

            // Composed outside the try blocks, so exceptions from Compose reach the caller.
            request = composer.Compose();

            try
            {
                response = MDMConnection.sendDeviceRegistration(request);
            }
            catch (NetworkConnectionException e)
            {
                // All three branches show the exception text; they differ only in the logged
                // context.
                if (e.Type == NetworkConnectionException.CONNECTION_FAILED)
                {
                    Logging.logException(e, "Connection failed: RegistrationThread.Run()");
                    MessageBox.Show(e.Message);
                }
                else if (e.Type == NetworkConnectionException.AUTHENTICATION_FAILED)
                {
                    Logging.logException(e, "Authentication failed: RegistrationThread.Run()");
                    MessageBox.Show(e.Message);
                }
                else
                {
                    Logging.logException(e, "RegistrationThread.Run()");
                    MessageBox.Show(e.Message);
                }
                return false;
            }
            catch (UriFormatException e)
            {
                Logging.logException(e, "UriFormatException : RegistrationThread.Run()");
                // Shows a localized server-address message instead of the exception text.
                MessageBox.Show(MDMLocal.getString("ERROR_SERVER_ADDRESS"));
                return false;
            }
            try
            {
                parser = new RegistrationParser();
                parser.Parse(response);
                if (parser.status == SUCCESS)
                {
                    //Indicate that we are now registered
                    Account account = new Account();
                    account.Load();
                    account.Registered = true;
                    // The in-memory flag is set before the record is written.
                    Program.isRegistered = true;
                    // indicate that 1.0.0 is currently supported
                    account.ProtocolVersion = "1.0.0";
                    account.UpdateToDB();
                    account.Dispose();
                    account = null;
                }

            }
            catch (ParserException e)
            {
                Logging.logException(e, "RegistrationThread.Run()");
                return false;
            }
            catch (InvalidTagException e)
            {
                Logging.logException(e, "RegistrationThread.Run()");
                return false;
            }
            catch (InvalidPageException e)
            {
                Logging.logException(e, "RegistrationThread.Run()");
                return false;
            }

            return true;
        }
    }
}
