/*
 * Holds the element names used to build and read MDM protocol XML messages, each as a public
 * string constant, so request and response code can share one spelling instead of repeating
 * literals. The class has no state or methods; callers read the fields directly, and nothing here
 * checks, orders or validates them. The first block covers device, file, configuration, location,
 * logging and schedule data, and the block after the marked comment covers provisioning policy
 * names. XML element names are case-sensitive, so each value must match the other side's spelling
 * character for character.
 */
using System;
using System.IO;

namespace AlveRex.MDMProtocol
{
    /// <summary>
    /// MDM defined xml tags used to identify requests/responses and their parameters
    /// </summary>
    public class MDMTags
    {
        /// <summary>
        /// Each field is a const, so the C# compiler copies its value into every assembly that
        /// references it. After changing a value here, every dependent assembly must be rebuilt, or
        /// it keeps writing and matching the old text. Where a value differs from its field name,
        /// the value is what appears in the XML, so look it up here rather than deriving it from
        /// the field name.
        /// </summary>
        public const string ACCOUNT_USERNAME = "AccountUsername";
        public const string ALERT = "Alert";
        /// <summary>
        /// The value includes the word Device, which the field name leaves out: writing an element
        /// from ALLOW_USER_CHANGE_OWNERSHIP emits AllowUserChangeDeviceOwnership.
        /// </summary>
        public const string ALLOW_USER_CHANGE_OWNERSHIP = "AllowUserChangeDeviceOwnership";
        public const string AMBULANCE_NUMBER = "AmbulanceNumber";
        public const string APP = "App";
        public const string APP_ID = "AppId";
        public const string AUDIBLE_ALERT_ON_LOCK = "AudibleAlertOnLock";
        public const string AUTHENTICATION_TYPE = "AuthenticationType";
        public const string AVAILABLE = "Available";
        public const string BATTERY_LEVEL = "BatteryLevel";
        public const string BATTERY_STATUS = "BatteryStatus";
        public const string BODY = "Body";
        public const string CALL = "Call";
        public const string CALL_STATUS = "CallStatus";
        public const string CATEGORY = "Category";
        public const string CERTIFICATE = "Certificate";
        public const string CHALLENGE = "Challenge";
        /// <summary>
        /// The text adds the prefix Max that the field name lacks, so the element written is
        /// MaxChallengeTimeout, not ChallengeTimeout.
        /// </summary>
        public const string CHALLENGE_TIMEOUT = "MaxChallengeTimeout";
        public const string CLEAR_DEVICE = "ClearDevice";
        public const string CLEAR_CARDS = "ClearCards";
        public const string CLIENT_LANGUAGE = "ClientLanguage";
        public const string CLIENT_VERSION = "ClientVersion";
        public const string COMMAND = "Command";
        /// <summary>
        /// CONFIGURATION and CONFIGURATIONS differ only by a trailing s, as do
        /// SCEP_SERVER/SCEP_SERVERS, VPN/VPNS and WIFI_NETWORK/WIFI_NETWORKS. A StartsWith test for
        /// Configuration also succeeds on Configurations, so telling singular from plural needs a
        /// comparison of the whole name.
        /// </summary>
        public const string CONFIGURATION = "Configuration";
        public const string CONFIGURATIONS = "Configurations";
        public const string CONNECTION_NAME = "ConnectionName";
        public const string CONNECTION_TYPE = "ConnectionType";
        public const string DATA = "Data";
        public const string DESCRIPTION = "Description";
        public const string DEVICE_OWNERSHIP = "DeviceOwnership";
        public const string DEVICE_MODEL = "DeviceModel";
        /// <summary>
        /// The casing of shared abbreviations varies between values: DevicePin uses Pin while
        /// PINMessageLogs uses PIN. Because XML names are case-sensitive, an element named
        /// DevicePIN does not equal this constant.
        /// </summary>
        public const string DEVICE_PIN = "DevicePin";
        public const string DEVICE_REGISTRATION = "DeviceRegistration";
        public const string DEVICE_STATISTICS = "DeviceStatistics";
        public const string DEVICE_TYPE = "DeviceType";
        public const string DEVICE_LOCATION = "DeviceLocation";
        public const string DEVICE_LOCATION_ACCURACY = "DeviceLocationAccuracy";
        public const string DEVICE_LOCATION_SOURCE = "DeviceLocationSource";
        public const string DEVICE_LOG = "DeviceLog";
        public const string DIRECTION = "Direction";
        public const string DISALLOW_PERSONAL_INFO_IN_PASSWORD = "DisallowPersonalInfoInPassword";
        public const string DISTANCE_FILTER = "DistanceFilter";
        public const string DURESS_NOTIFICATION = "DuressNotification";
        public const string EAS_PROVISION = "EASProvision";
        public const string EMERGENCY_CALLS_WHEN_LOCKED = "EmergencyCallsWhenLocked";
        public const string ENCRYPTION_LEVEL = "EncryptionLevel";
        public const string END = "End";
        public const string ERROR_CODE = "ErrorCode";
        public const string FILE = "File";
        /// <summary>
        /// FileID ends in upper-case ID, whereas ID further down is Id. A case-sensitive comparison
        /// of an element named FileId against this value returns false.
        /// </summary>
        public const string FILE_ID = "FileID";
        public const string FILE_NAME = "FileName";
        public const string FILE_LIST = "FileList";
        public const string FILE_LIST_SEND_FREQUENCY = "FileListSendFrequency";
        public const string FILE_SIZE = "FileSize";
        public const string FILE_SYSTEM = "FileSystem";
        public const string FINGER_PRINT = "FingerPrint";
        public const string FINISHED = "Finished";
        public const string FIRE_NUMBER = "FireNumber";
        public const string FOLDER = "Folder";
        public const string FOLDER_NAME = "FolderName";
        public const string FORCE_COMMANDS = "ForceCommands";
        public const string FULL_WIPE = "FullWipe";
        public const string FREE_MEMORY = "FreeMemory";
        /// <summary>
        /// Peak windows are described per weekday by a Start and End pair, giving fourteen such
        /// constants spread alphabetically through the list. Friday's pair sits here and the other
        /// days sit near their own names. Code that handles all seven days has to name each pair,
        /// because no shared array or prefix ties them together.
        /// </summary>
        public const string FRIDAY_PEAK_START = "FridayPeakStart";
        public const string FRIDAY_PEAK_END = "FridayPeakEnd";
        public const string GET_APP = "GetApp";
        public const string GET_APP_LIST = "GetAppList";
        public const string GET_CONFIGURATION = "GetConfiguration";
        public const string GET_FILE = "GetFile";
        public const string GET_FOLDER = "GetFolder";
        public const string GET_NETWORK_SETTINGS = "GetNetworkSettings";
        /// <summary>
        /// Upper-case abbreviations stay upper-case inside values, as in GMTOffset, OSVersion and
        /// SDCardFreeMemory. A name built by title-casing words, such as GmtOffset, would not
        /// match.
        /// </summary>
        public const string GMT_OFFSET = "GMTOffset";
        public const string GROUP_NAME = "GroupName";
        public const string HIDDEN = "Hidden";
        public const string ICON = "Icon";
        public const string ID = "Id";
        public const string IMEI = "IMEI";
        public const string IMSI = "IMSI";
        public const string INCLUDE_USER_PIN = "IncludeUserPin";
        public const string INSTALLATION_STATUS = "InstallationStatus";
        public const string KEY_SIZE = "KeySize";
        public const string LATITUDE = "Latitude";
        public const string LIMIT = "Limit";
        public const string LINK = "Link";
        public const string LISTKEY = "ListKey";
        public const string LOCATION = "Location";
        public const string LOCK_DEVICE = "LockDevice";
        public const string LOCK_MESSAGE = "LockMessage";
        public const string LOG_DATA = "LogData";
        public const string LOGGING_REPORT = "LoggingReport";
        public const string LONGITUDE = "Longitude";
        public const string MACHINE_AUTHENTICATION = "MachineAuthenticatin";
        /// <summary>
        /// XML allows hyphens in names after the first character, so MDM-Switch-Page is a valid
        /// element name even though it could not be a C# identifier. It is the only value in this
        /// class that contains hyphens.
        /// </summary>
        public const string MDM_SWITCH_PAGE = "MDM-Switch-Page";
        public const string MEMORY_CAPACITY = "MemoryCapacity";
        /// <summary>
        /// The SD card and encryption entries that follow break the largely alphabetical order of
        /// the field names. Order has no effect on the values, so new entries can go anywhere,
        /// though keeping them sorted makes a repeated value easier to spot.
        /// </summary>
        public const string SDCARD_FREE_MEMORY = "SDCardFreeMemory";
        public const string SDCARD_MEMORY = "SDCardMemory";
        public const string DEVICE_ENCRYPTED = "DeviceEncrypted";
        public const string SDCARD_ENCRYPTED = "SDCardEncrypted";
        public const string MESSAGE = "Message";
        public const string MONDAY_PEAK_START = "MondayPeakStart";
        public const string MONDAY_PEAK_END = "MondayPeakEnd";
        public const string NAME = "Name";
        public const string NETWORK_SETTINGS_KEY = "NetworkSettingsKey";
        public const string NETWORK_TYPE = "NetworkType";
        public const string OFF_PEAK_SYNC_INTERVAL = "OffPeakSyncInterval";
        public const string OS_LANGUAGE = "OSLanguage";
        public const string OS_VERSION = "OSVersion";
        public const string OTHER_NUMBER = "OtherNumber";
        /// <summary>
        /// PASSWORD, PASSWORD_ECHO, PROXY_PASSWORD and SHARED_SECRET hold only element names.
        /// Whatever those elements contain travels as the element content and is not stored in this
        /// class.
        /// </summary>
        public const string PASSWORD = "Password";
        public const string PASSWORD_ECHO = "PasswordEcho";
        public const string PIN_MESSAGE_LOGS = "PINMessageLogs";
        public const string PEAK_SYNC_INTERVAL = "PeakSyncInterval";
        public const string PHONE_LOGS = "PhoneLogs";
        public const string PHONE_NUMBER = "PhoneNumber";
        public const string POLICE_NUMBER = "PoliceNumber";
        public const string POLICY_KEY = "PolicyKey";
        public const string POLICY_SYNC = "PolicySync";
        public const string PROMPT_FOR_PASSWORD = "PromptForPassword";
        public const string PROXY_PASSWORD = "ProxyPassword";
        public const string PROXY_SERVER_ADDRESS = "ProxyServerAddress";
        public const string PROXY_SERVER_PORT = "ProxyServerPort";
        public const string PROXY_USERNAME = "ProxyUsername";
        public const string PUSH = "Push";
        public const string RECURSIVE = "Recursive";
        public const string REQUIRE_DIRECT_PUSH_PEAK = "RequireDirectPushPeak";
        public const string REQUIRE_DIRECT_PUSH_OFF_PEAK = "RequireDirectPushOffPeak";
        public const string REMOVE_ACCOUNTS = "RemoveAccounts";
        public const string ROAMING = "Roaming";
        public const string SATURDAY_PEAK_START = "SaturdayPeakStart";
        public const string SATURDAY_PEAK_END = "SaturdayPeakEnd";
        public const string SCEP_SERVER = "SCEPServer";
        public const string SCEP_SERVERS = "SCEPServers";
        public const string SDCARD_STATUS = "SDCardStatus";
        public const string SECONDS = "Seconds";
        public const string SECURITY_TYPE = "SecurityType";
        public const string SEND_ALL_TRAFFIC = "SendAllTraffic";
        public const string SEND_FILE_LIST = "SendFileList";
        public const string SEND_MEDIA = "SendMedia";
        public const string SERVER_ADDRESS = "ServerAddress";
        public const string SHARED_SECRET = "SharedSecret";
        public const string SIGNAL_LEVEL = "SignalLevel";
        public const string SIZE = "Size";
        public const string SSID = "SSID";
        public const string START = "Start";
        public const string STATUS = "Status";
        public const string SUBJECT = "Subject";
        public const string SUNDAY_PEAK_START = "SundayPeakStart";
        public const string SUNDAY_PEAK_END = "SundayPeakEnd";
        public const string SYNC_SCHEDULE = "SyncSchedule";
        public const string SYNC_SCHEDULE_KEY = "SyncScheduleKey";
        public const string TEXT_MESSAGE_LOGS = "TextMessageLogs";
        public const string TIME = "Time";
        public const string TIMEOUT = "Timeout";
        public const string TUESDAY_PEAK_START = "TuesdayPeakStart";
        public const string TUESDAY_PEAK_END = "TuesdayPeakEnd";
        public const string THURSDAY_PEAK_START = "ThursdayPeakStart";
        public const string THURSDAY_PEAK_END = "ThursdayPeakEnd";
        public const string TRACK_PHONE_CALLS = "TrackPhoneCalls";
        public const string TRACK_TEXT_MESSAGES = "TrackTextMessages";
        public const string TRACK_DEVICE_LOCATION = "TrackDeviceLocation";
        public const string TYPE = "Type";
        public const string UPDATE = "Update";
        public const string URL = "URL";
        public const string USE_AS_DIGITAL_SIGNATURE = "UseAsDigitalSignature";
        public const string USE_FOR_KEY_ENCIPHERMENT = "UseForKeyEncipherment";
        public const string USE_HYBRID_AUTHENTICATION = "UseHybridAuthentication";
        public const string USE_PROXY = "UseProxy";
        public const string VERSION = "Version";
        public const string VPN = "VPN";
        public const string VPNS = "VPNs";
        public const string WEDNESDAY_PEAK_START = "WednesdayPeakStart";
        public const string WEDNESDAY_PEAK_END = "WednesdayPeakEnd";
        public const string WIFI_NETWORK = "WifiNetwork";
        public const string WIFI_NETWORKS = "WifiNetworks";
        /// <summary>
        /// The entries from TextStatus through TimeStamp sit after the sorted run, so a search by
        /// position in the list will not find them among their alphabetical neighbours.
        /// </summary>
        public const string TEXT_STATUS = "TextStatus";
        public const string UP_TIME = "UpTime";
        public const string DOWNLOAD_MOBILE_BYTES = "DownloadMobileBytes";
        public const string DOWNLOAD_TOTAL_BYTES = "DownloadTotalBytes";
        public const string UPLOAD_MOBILE_BYTES = "UploadMobileBytes";
        public const string UPLOAD_TOTAL_BYTES = "UploadTotalBytes";
        public const string TIMEZONE_NAME = "TimeZoneName";
        /// <summary>
        /// TimeStamp has a capital S, unlike TimeZoneName, which capitalises Zone as its own word.
        /// An element spelled Timestamp would not match this constant.
        /// </summary>
        public const string TIMESTAMP = "TimeStamp";

        // EAS Provisioning tags
        public const string ALLOW_BLUETOOTH = "AllowBluetooth";
        /// <summary>
        /// Most names in this block start with Allow, Require, Max or Min followed by the setting
        /// name. These fields share one class with the block above, so each field name must be
        /// unique across both blocks. The compiler rejects a repeated field name, but it accepts
        /// two fields with the same string value without complaint.
        /// </summary>
        public const string ALLOW_BROWSER = "AllowBrowser";
        public const string ALLOW_CAMERA = "AllowCamera";
        public const string ALLOW_CONSUMER_EMAIL = "AllowConsumerEmail";
        public const string ALLOW_DESKTOP_SYNC = "AllowDesktopSync";
        public const string ALLOW_HTML_EMAIL = "AllowHTMLEmail";
        public const string ALLOW_INTERNET_SHARING = "AllowInternetSharing";
        public const string ALLOW_IRDA = "AllowIRDA";
        public const string ALLOW_POP_IMAP_EMAIL = "AllowPOPIMAPEmail";
        public const string ALLOW_REMOTE_DESKTOP = "AllowRemoteDesktop";
        public const string ALLOW_SIMPLE_DEVICE_PASSWORD = "AllowSimpleDevicePassword";
        public const string ALLOW_SMIME_ENCRYPTION_ALGORITHM_NEGOTIATION = "AllowSMIMEEncryptionAlgorithmNegotiation";
        public const string ALLOW_SMIME_SOFT_CERTS = "AllowSMIMESoftCerts";
        public const string ALLOW_STORAGE_CARD = "AllowStorageCard";
        public const string ALLOW_TEXT_MESSAGING = "AllowTextMessaging";
        public const string ALLOW_UNSIGNED_APPLICATIONS = "AllowUnsignedApplications";
        public const string ALLOW_UNSIGNED_INSTALLATION_PACKAGES = "AllowUnsignedInstallationPackages";
        public const string ALLOW_WIFI = "AllowWifi";
        public const string ALPHANUMERIC_DEVICE_PASSWORD_REQUIRED = "AlphanumericDevicePasswordRequired";
        public const string APPLICATION_NAME = "ApplicationName";
        public const string APPROVED_APPLICATION_LIST = "ApprovedApplicationList";
        public const string ATTACHMENTS_ENABLED = "AttachmentsEnabled";
        public const string DEVICE_ENCRYPTION_ENABLED = "DeviceEncryptionEnabled";
        public const string DEVICE_PASSWORD_ENABLED = "DevicePasswordEnabled";
        public const string DEVICE_PASSWORD_EXPIRATION = "DevicePasswordExpiration";
        public const string DEVICE_PASSWORD_HISTORY = "DevicePasswordHistory";
        public const string DOCUMENT_BROWSE_ENABLED = "DocumentBrowseEnabled";
        /// <summary>
        /// EASProvisionDoc is a separate element name from EASProvision, held by EAS_PROVISION
        /// above; the two differ only by the Doc suffix.
        /// </summary>
        public const string EAS_PROVISION_DOC = "EASProvisionDoc";
        public const string HASH = "Hash";
        public const string MAX_ATTACHMENT_SIZE = "MaxAttachmentSize";
        public const string MAX_CALENDAR_AGE_FILTER = "MaxCalendarAgeFilter";
        public const string MAX_DEVICE_PASSWORD_FAILED_ATTEMPTS = "MaxDevicePasswordFailedAttempts";
        public const string MAX_EMAIL_AGE_FILTER = "MaxEmailAgeFilter";
        public const string MAX_EMAIL_BODY_TRUNCATION_SIZE = "MaxEmailBodyTruncationSize";
        public const string MAX_EMAIL_HTML_BODY_TRUNCATION_SIZE = "MaxEmailHTMLBodyTruncationSize";
        public const string MAX_INACTIVITY_TIME_DEVICE_LOCK = "MaxInactivityTimeDeviceLock";
        public const string MIN_DEVICE_PASSWORD_COMPLEX_CHARACTERS = "MinDevicePasswordComplexCharacters";
        public const string MIN_DEVICE_PASSWORD_LENGTH = "MinDevicePasswordLength";
        public const string PASSWORD_RECOVERY_ENABLED = "PasswordRecoveryEnabled";
        /// <summary>
        /// Policies and Policy differ only in their ending. Policy is also a prefix of PolicyKey,
        /// PolicySync and PolicyType, so a prefix match on Policy would accept any of those four.
        /// </summary>
        public const string POLICIES = "Policies";
        public const string POLICY = "Policy";
        public const string POLICY_TYPE = "PolicyType";
        public const string REMOTE_WIPE = "RemoteWipe";
        public const string REQUIRE_DEVICE_ENCRYPTION = "RequireDeviceEncryption";
        public const string REQUIRE_ENCRYPTED_SMIME_MESSAGES = "RequireEncryptedSMIMEMessages";
        public const string REQUIRE_ENCRYPTION_SMIME_ALGORITHM = "RequireEncryptionSMIMEAlgorithm";
        public const string REQUIRE_MANUAL_SYNC_WHEN_ROAMING = "RequireManualSyncWhenRoaming";
        public const string REQUIRE_SIGNED_SMIME_ALGORITHM = "RequireSignedSMIMEAlgorithm";
        public const string REQUIRE_SIGNED_SMIME_MESSAGES = "RequireSignedSMIMEMessages";
        public const string REQUIRE_STORAGE_CARD_ENCRYPTION = "RequiredStorageCardEncryption";
        /// <summary>
        /// ROM stays upper-case inside this value. It shares the suffix ApplicationList with
        /// ApprovedApplicationList above, so a suffix test on ApplicationList matches both
        /// elements.
        /// </summary>
        public const string UNAPPROVED_IN_ROM_APPLICATION_LIST = "UnapprovedInROMApplicationList";
    }
}
