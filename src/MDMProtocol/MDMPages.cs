/*
 * Maps protocol page numbers to WBXMLPage tag tables for the MDM messages. Each page wraps a
 * string array whose index is the tag's code within that page, filled with tag names inherited
 * from MDMTags. The arrays and pages are static and built once, in declaration order, when the
 * class is first used. getPageByNumber is the public entry that hands out these pages, and an
 * unknown number raises InvalidPageException instead of returning null.
 */
using System;
namespace AlveRex.MDMProtocol
{
	/// <summary>
	/// Extending MDMTags lets the array initializers below use the tag-name constants unqualified.
	/// </summary>
	public class MDMPages : MDMTags
	{
		/// <summary>
		/// Numbers the switch in getPageByNumber keys on; they run 0 to 21 and then 23, so 22 has
		/// no page and falls to the default branch.
		/// </summary>
		public const int FORCE_COMMANDS_PAGE_NUMBER = 0;
		public const int PUSH_PAGE_NUMBER = 1;
		public const int POLICY_SYNC_PAGE_NUMBER = 2;
		public const int DEVICE_STATISTICS_PAGE_NUMBER = 3;
		public const int LOGGING_REPORT_PAGE_NUMBER = 4;
		public const int PHONE_LOGS_PAGE_NUMBER = 5;
		public const int TEXT_MESSAGE_LOGS_PAGE_NUMBER = 6;
		public const int EAS_PROVISION_PAGE_NUMBER = 7;
		public const int GET_NETWORK_SETTINGS_PAGE_NUMBER = 8;
		public const int GET_CONFIGURATION_PAGE_NUMBER = 9;
		public const int FILE_LIST_PAGE_NUMBER = 10;
		public const int FILE_PAGE_NUMBER = 11;
		public const int GET_APP_LIST_PAGE_NUMBER = 12;
		public const int GET_APP_PAGE_NUMBER = 13;
		public const int INSTALLATION_STATUS_PAGE_NUMBER = 14;
		public const int GET_FOLDER_PAGE_NUMBER = 15;
		public const int GET_FILE_PAGE_NUMBER = 16;
		public const int UPDATE_PAGE_NUMBER = 17;
		public const int REGISTRATION_PAGE_NUMBER = 18;
		public const int SYNC_SCHEDULE_PAGE_NUMBER = 19;
		public const int PIN_MESSAGE_LOGS_PAGE_NUMBER = 20;
		public const int DEVICE_LOCATION_PAGE_NUMBER = 21;
		/// <summary>
		/// The case for this number returns GET_DEVICE_LOG_PAGE, not a field named after the
		/// constant.
		/// </summary>
		public const int DEVICE_LOG_PAGE_NUMBER = 23;

		/// <summary>
		/// Returns the shared static page for a number, e.g. 3 gives DEVICE_STATISTICS_PAGE and 23
		/// gives GET_DEVICE_LOG_PAGE; every call with the same number returns the same instance.
		/// </summary>
		public static WBXMLPage getPageByNumber(int pageNumber, String version)
		{
			switch (pageNumber)
			{
				case FORCE_COMMANDS_PAGE_NUMBER:
					return FORCE_COMMANDS_PAGE;
				case PUSH_PAGE_NUMBER:
					return PUSH_PAGE;
				case POLICY_SYNC_PAGE_NUMBER:
					return POLICY_SYNC_PAGE;
				case DEVICE_STATISTICS_PAGE_NUMBER:
					return DEVICE_STATISTICS_PAGE;
				case LOGGING_REPORT_PAGE_NUMBER:
					return LOGGING_REPORT_PAGE;
				case PHONE_LOGS_PAGE_NUMBER:
					return PHONE_LOGS_PAGE;
				case TEXT_MESSAGE_LOGS_PAGE_NUMBER:
					return TEXT_MESSAGE_LOGS_PAGE;
				case EAS_PROVISION_PAGE_NUMBER:
					return EAS_PROVISION_PAGE;
				case GET_NETWORK_SETTINGS_PAGE_NUMBER:
					return GET_NETWORK_SETTINGS_PAGE;
				case GET_CONFIGURATION_PAGE_NUMBER:
					return GET_CONFIGURATION_PAGE;
				case FILE_LIST_PAGE_NUMBER:
					return FILE_LIST_PAGE;
				case FILE_PAGE_NUMBER:
					return FILE_PAGE;
				case GET_APP_LIST_PAGE_NUMBER:
					return GET_APP_LIST_PAGE;
				case GET_APP_PAGE_NUMBER:
					return GET_APP_PAGE;
				case INSTALLATION_STATUS_PAGE_NUMBER:
					return INSTALLATION_STATUS_PAGE;
				case GET_FOLDER_PAGE_NUMBER:
					return GET_FOLDER_PAGE;
				case GET_FILE_PAGE_NUMBER:
					return GET_FILE_PAGE;
				case UPDATE_PAGE_NUMBER:
					return UPDATE_PAGE;
				case REGISTRATION_PAGE_NUMBER:
					return REGISTRATION_PAGE;
				case SYNC_SCHEDULE_PAGE_NUMBER:
					return SYNC_SCHEDULE_PAGE;
				case PIN_MESSAGE_LOGS_PAGE_NUMBER:
					return PIN_MESSAGE_LOGS_PAGE;
				case DEVICE_LOCATION_PAGE_NUMBER:
					return DEVICE_LOCATION_PAGE;
				case DEVICE_LOG_PAGE_NUMBER:
					return GET_DEVICE_LOG_PAGE;
				// Any number not listed, such as 22, 24 or a negative value, throws with the
				// rejected number in the message.
				default:
					throw new AlveRex.MDMExceptions.InvalidPageException("Page not found at index " + pageNumber);
			}
		}

		/// <summary>
		/// Index equals tag code: the five leading nulls fill 0 to 4, which WBXML keeps for global
		/// tokens, so FORCE_COMMANDS is 5, COMMAND 6, FILE 7, FILE_NAME 8 and LOCATION 9.
		/// </summary>
		private static String[] FORCE_COMMANDS_ARRAY = new String[] { null, null, null, null, null, FORCE_COMMANDS, COMMAND, FILE, FILE_NAME, LOCATION };
		/// <summary>
		/// PUSH is 5, TIMEOUT 6 and STATUS 7; a tag name has a separate code on each page, since
		/// STATUS is 9 on the policy sync page.
		/// </summary>
		private static String[] PUSH_ARRAY = new String[] { null, null, null, null, null, PUSH, TIMEOUT, STATUS };

		/// <summary>
		/// Every entry, including the literal strings at 27 and 34, takes one code, so removing the
		/// one at 27 would move TRACK_PHONE_CALLS from 28 to 27; POLICY_SYNC is 5 and
		/// DISTANCE_FILTER is last at 38.
		/// </summary>
		private static String[] POLICY_SYNC_ARRAY = new String[] {
			 null, null, null, null, null,
			 POLICY_SYNC,
			 POLICY_KEY,
			 CONFIGURATIONS,
			 CONFIGURATION,
			 STATUS,
			 CHALLENGE_TIMEOUT,
			 DURESS_NOTIFICATION,
			 PASSWORD_ECHO,
			 AUDIBLE_ALERT_ON_LOCK,
			 LOCK_MESSAGE,
			 DISALLOW_PERSONAL_INFO_IN_PASSWORD,
			 EMERGENCY_CALLS_WHEN_LOCKED,
			 POLICE_NUMBER,
			 FIRE_NUMBER,
			 AMBULANCE_NUMBER,
			 OTHER_NUMBER,
			 ID,
			 TYPE,
			 VERSION,
			 CLEAR_DEVICE, 
			 CLEAR_CARDS,
			 LOCK_DEVICE,
			 "RemoveMDMAccount-REMOVED",
			 TRACK_PHONE_CALLS, 
			 TRACK_TEXT_MESSAGES,
			 TRACK_DEVICE_LOCATION,
			 SEND_FILE_LIST,
			 FILE_LIST_SEND_FREQUENCY,
			 DEVICE_OWNERSHIP,
			"LockOwnerShip-REMOVED",
			DEVICE_LOCATION_ACCURACY,
			FULL_WIPE,
			DEVICE_LOCATION_SOURCE,
			DISTANCE_FILTER
		};

		/// <summary>
		/// DEVICE_STATISTICS is 5, LATITUDE 6, STATUS 25 and IMSI last at 35; the literal strings
		/// at 31 and 34 also hold codes, so IMSI keeps 35 only while both stay.
		/// </summary>
		private static String[] DEVICE_STATISTICS_ARRAY = new String[] {
			null, null, null, null, null,
			DEVICE_STATISTICS, 
			LATITUDE, LONGITUDE,  BATTERY_LEVEL, BATTERY_STATUS,
			CLIENT_VERSION, FREE_MEMORY, NETWORK_TYPE, OS_VERSION,   PHONE_NUMBER, ROAMING ,SDCARD_STATUS, SIGNAL_LEVEL,
			OS_LANGUAGE, CLIENT_LANGUAGE, MEMORY_CAPACITY,  SDCARD_FREE_MEMORY, SDCARD_MEMORY, DEVICE_ENCRYPTED,
			SDCARD_ENCRYPTED, STATUS, UP_TIME, DOWNLOAD_MOBILE_BYTES, DOWNLOAD_TOTAL_BYTES, UPLOAD_MOBILE_BYTES,
			UPLOAD_TOTAL_BYTES,"jailbroken-NOTUSED",  GMT_OFFSET,TIMEZONE_NAME,
			"connectiontypeinuse-NOTUSED",
			
			IMSI
		};

		/// <summary>
		/// LOGGING_REPORT is 5, PHONE_LOGS 6, TEXT_MESSAGE_LOGS 7, STATUS 8, LIMIT 9, SEND_MEDIA 10
		/// and PIN_MESSAGE_LOGS 11.
		/// </summary>
		private static String[] LOGGING_REPORT_ARRAY = new String[] { null, null, null, null, null, LOGGING_REPORT, PHONE_LOGS, TEXT_MESSAGE_LOGS, STATUS
			,LIMIT,SEND_MEDIA,
			PIN_MESSAGE_LOGS
		};

		/// <summary>
		/// PHONE_LOGS is 5, CALL 6, TIME 7, PHONE_NUMBER 9, STATUS 12, CALL_STATUS 13 and ID 14.
		/// </summary>
		private static String[] PHONE_LOGS_ARRAY = new String[] { null, null, null, null, null, PHONE_LOGS, CALL
													   , TIME, SECONDS, PHONE_NUMBER
													   , ROAMING, DIRECTION, STATUS, CALL_STATUS,ID
													   };

		/// <summary>
		/// Same layout as PIN_MESSAGE_LOGS_ARRAY except index 5: MESSAGE 6, TIME 7, BODY 8, STATUS
		/// 12, TYPE 13, TEXT_STATUS 14, ID 15.
		/// </summary>
		private static String[] TEXT_MESSAGE_LOGS_ARRAY = new String[] { null, null, null, null, null, TEXT_MESSAGE_LOGS, MESSAGE
														   , TIME, BODY, PHONE_NUMBER
														   , ROAMING, DIRECTION, STATUS, TYPE, TEXT_STATUS,ID
														   };

		/// <summary>
		/// After EAS_PROVISION at 5, names follow alphabetical order of the constants from
		/// ALLOW_BLUETOOTH at 6 to UNAPPROVED_IN_ROM_APPLICATION_LIST at 55; inserting a name
		/// mid-list renumbers every later tag, while appending keeps existing codes.
		/// </summary>
		private static String[] EAS_PROVISION_ARRAY = new string[] {
			null, null, null, null, null,
			EAS_PROVISION,
			ALLOW_BLUETOOTH,
			ALLOW_BROWSER,
			ALLOW_CAMERA,
			ALLOW_CONSUMER_EMAIL,
			ALLOW_DESKTOP_SYNC,
			ALLOW_HTML_EMAIL,
			ALLOW_INTERNET_SHARING,
			ALLOW_IRDA,
			ALLOW_POP_IMAP_EMAIL,
			ALLOW_REMOTE_DESKTOP,
			ALLOW_SIMPLE_DEVICE_PASSWORD,
			ALLOW_SMIME_ENCRYPTION_ALGORITHM_NEGOTIATION,
			ALLOW_SMIME_SOFT_CERTS,
			ALLOW_STORAGE_CARD,
			ALLOW_TEXT_MESSAGING,
			ALLOW_UNSIGNED_APPLICATIONS,
			ALLOW_UNSIGNED_INSTALLATION_PACKAGES,
			ALLOW_WIFI,
			ALPHANUMERIC_DEVICE_PASSWORD_REQUIRED,
			APPLICATION_NAME,
			APPROVED_APPLICATION_LIST,
			ATTACHMENTS_ENABLED,
			DEVICE_PASSWORD_ENABLED,
			DEVICE_PASSWORD_EXPIRATION,
			DEVICE_PASSWORD_HISTORY,
			DOCUMENT_BROWSE_ENABLED,
			EAS_PROVISION_DOC,
			HASH,
			MAX_ATTACHMENT_SIZE,
			MAX_CALENDAR_AGE_FILTER,
			MAX_DEVICE_PASSWORD_FAILED_ATTEMPTS,
			MAX_EMAIL_AGE_FILTER,
			MAX_EMAIL_BODY_TRUNCATION_SIZE,
			MAX_EMAIL_HTML_BODY_TRUNCATION_SIZE,
			MAX_INACTIVITY_TIME_DEVICE_LOCK,
			MIN_DEVICE_PASSWORD_COMPLEX_CHARACTERS,
			MIN_DEVICE_PASSWORD_LENGTH,
			PASSWORD_RECOVERY_ENABLED,
			POLICIES,
			POLICY,
			POLICY_TYPE,
			REMOTE_WIPE,
			REQUIRE_DEVICE_ENCRYPTION,
			REQUIRE_ENCRYPTED_SMIME_MESSAGES,
			REQUIRE_ENCRYPTION_SMIME_ALGORITHM,
			REQUIRE_MANUAL_SYNC_WHEN_ROAMING,
			REQUIRE_SIGNED_SMIME_ALGORITHM,
			REQUIRE_SIGNED_SMIME_MESSAGES,
			REQUIRE_STORAGE_CARD_ENCRYPTION,
			UNAPPROVED_IN_ROM_APPLICATION_LIST
		};

		/// <summary>
		/// Blank lines only group the tags and the trailing comma after FINGER_PRINT adds no
		/// element, so codes run unbroken from GET_NETWORK_SETTINGS at 5 to FINGER_PRINT at 44,
		/// with VPNS at 14 and SCEP_SERVERS at 35.
		/// </summary>
		private static String[] GET_NETWORK_SETTINGS_ARRAY = new string[] 
		{
			null, null, null, null, null,
			GET_NETWORK_SETTINGS,
			STATUS,
			NETWORK_SETTINGS_KEY,
			WIFI_NETWORKS,
			WIFI_NETWORK,
			SSID,
			HIDDEN,
			SECURITY_TYPE,
			PASSWORD,
			
			VPNS,
			VPN,
			CONNECTION_NAME,
			CONNECTION_TYPE,
			SERVER_ADDRESS,
			ACCOUNT_USERNAME,
			
			AUTHENTICATION_TYPE,
			ENCRYPTION_LEVEL,
			MACHINE_AUTHENTICATION,
			GROUP_NAME,
			USE_HYBRID_AUTHENTICATION,
			PROMPT_FOR_PASSWORD,
			CERTIFICATE,
			INCLUDE_USER_PIN,
			SHARED_SECRET,
			
			SEND_ALL_TRAFFIC,
			USE_PROXY,
			PROXY_USERNAME,
			PROXY_SERVER_ADDRESS,
			PROXY_SERVER_PORT,
			PROXY_PASSWORD,
			
			SCEP_SERVERS,
			SCEP_SERVER,
			URL,
			NAME,
			SUBJECT,
			CHALLENGE,
			KEY_SIZE,
			USE_AS_DIGITAL_SIGNATURE,
			USE_FOR_KEY_ENCIPHERMENT,
			FINGER_PRINT,
		};

		/// <summary>
		/// GET_CONFIGURATION is 5, CONFIGURATIONS 6, CONFIGURATION 7, ID 8, TYPE 9, STATUS 10,
		/// VERSION 11, FILE_NAME 12 and DATA 13.
		/// </summary>
		private static String[] GET_CONFIGURATION_ARRAY = new String[] 
		{null, null, null, null, null, GET_CONFIGURATION,CONFIGURATIONS,CONFIGURATION,			ID,TYPE
		,STATUS,VERSION,FILE_NAME,DATA
		};

		/// <summary>
		/// FILE_LIST is 5, STATUS 6 and FILE_SYSTEM 7, the same shape as the GET_FOLDER array.
		/// </summary>
		private static String[] FILE_LIST_ARRAY = new String[] 
		{null, null, null, null, null,
		FILE_LIST,
		STATUS,
		FILE_SYSTEM
		};

		/// <summary>
		/// FILE is 5, FILE_NAME 6, LOCATION 7, DATA 8, STATUS 9, while the force commands page
		/// gives FILE 7 and FILE_NAME 8.
		/// </summary>
		private static String[] FILE_ARRAY = new String[] 
		{
		null, null, null, null, null,
		FILE,
		FILE_NAME,
		LOCATION,
		DATA,
		STATUS
		};

		/// <summary>
		/// GET_APP_LIST is 5, STATUS 6, APP 7, NAME 8, ID 9, LINK 10, ICON 11, DESCRIPTION 12, SIZE
		/// 13, VERSION 14.
		/// </summary>
		private static String[] GET_APP_LIST_ARRAY = new String[] 
		{null, null, null, null, null,
		GET_APP_LIST,
		STATUS,
		APP,
		NAME,
		ID,
		LINK,
		ICON,
		DESCRIPTION,
		SIZE,
		VERSION
		};

		/// <summary>
		/// GET_APP is 5, STATUS 6, APP_ID 7, FILE_NAME 8, DATA 9, FILE 10, START 11 and END 12.
		/// </summary>
		private static String[] GET_APP_ARRAY = new String[] 
		{null, null, null, null, null,
		GET_APP,
		STATUS,
		APP_ID,
		FILE_NAME,
		DATA,
		FILE,
		START,
		END
		};

		/// <summary>
		/// INSTALLATION_STATUS is 5, STATUS 6 and APP_ID 7.
		/// </summary>
		private static String[] INSTALLATION_STATUS_ARRAY = new String[] 
		{null, null, null, null, null,
		INSTALLATION_STATUS,
		STATUS,
		APP_ID
		};

		private static String[] GET_FOLDER_ARRAY = new String[] 
		{null, null, null, null, null,
		GET_FOLDER,
		STATUS,
		FILE_SYSTEM
		};

		/// <summary>
		/// GET_FILE is 5, STATUS 6, DATA 7, FILE_ID 8, START 9 and END 10, so START and END differ
		/// from the GET_APP page.
		/// </summary>
		private static String[] GET_FILE_ARRAY = new String[] 
		{null, null, null, null, null,
		GET_FILE,
		STATUS,
		DATA,
		FILE_ID,
		START,
		END
		};

		/// <summary>
		/// UPDATE is 5, VERSION 6, STATUS 7, AVAILABLE 8, ALERT 9, TIME 10 and URL 11.
		/// </summary>
		private static String[] UPDATE_ARRAY = new String[] {null, null, null, null, null, UPDATE,VERSION,STATUS,AVAILABLE,ALERT,TIME,URL};

		/// <summary>
		/// Wrapped by REGISTRATION_PAGE: DEVICE_REGISTRATION is 5, DEVICE_OWNERSHIP 6, DEVICE_PIN
		/// 8, IMEI 9 and STATUS 11.
		/// </summary>
		private static String[] DEVICE_REGISTRATION_ARRAY = new String[] 
		{null, null, null, null, null, DEVICE_REGISTRATION,DEVICE_OWNERSHIP,DEVICE_MODEL,DEVICE_PIN,IMEI,DEVICE_TYPE, STATUS };

		/// <summary>
		/// SYNC_SCHEDULE is 5, then four direct-push and interval tags at 6 to 9, day start/end
		/// pairs from MONDAY_PEAK_START at 10 to SUNDAY_PEAK_END at 23, STATUS 24 and
		/// SYNC_SCHEDULE_KEY 25.
		/// </summary>
		private static String[] SYNC_SCHEDULE_ARRAY = new String[] 
		{null, null, null, null, null,
		SYNC_SCHEDULE,
		REQUIRE_DIRECT_PUSH_PEAK,
		REQUIRE_DIRECT_PUSH_OFF_PEAK,
		OFF_PEAK_SYNC_INTERVAL,
		PEAK_SYNC_INTERVAL,
		MONDAY_PEAK_START,
		MONDAY_PEAK_END,
		TUESDAY_PEAK_START,
		TUESDAY_PEAK_END,
		WEDNESDAY_PEAK_START,
		WEDNESDAY_PEAK_END,
		THURSDAY_PEAK_START,
		THURSDAY_PEAK_END,
		FRIDAY_PEAK_START,
		FRIDAY_PEAK_END,
		SATURDAY_PEAK_START,
		SATURDAY_PEAK_END,
		SUNDAY_PEAK_START,
		SUNDAY_PEAK_END,
		STATUS,
		SYNC_SCHEDULE_KEY
		};

		private static String[] PIN_MESSAGE_LOGS_ARRAY = new String[] { null, null, null, null, null, PIN_MESSAGE_LOGS, MESSAGE
														   , TIME, BODY, PHONE_NUMBER
														   , ROAMING, DIRECTION, STATUS, TYPE, TEXT_STATUS,ID
														   };

		/// <summary>
		/// DEVICE_LOCATION is 5, LATITUDE 6, LONGITUDE 7, STATUS 8 and TIMESTAMP 9.
		/// </summary>
		private static String[] DEVICE_LOCATION_ARRAY = new string[] { null, null, null, null, null, DEVICE_LOCATION, LATITUDE, LONGITUDE, STATUS, TIMESTAMP };

		/// <summary>
		/// DEVICE_LOG is 5, LOG_DATA 6, ERROR_CODE 7 and STATUS 8.
		/// </summary>
		private static String[] GET_DEVICE_LOG_ARRAY = new String[] { null, null, null, null, null, DEVICE_LOG, LOG_DATA, ERROR_CODE, STATUS };

		/// <summary>
		/// Static field initializers run in textual order, so these pages must stay below their
		/// arrays; moving one above would hand a still-null array to the WBXMLPage constructor.
		/// </summary>
		private static readonly WBXMLPage FORCE_COMMANDS_PAGE = new WBXMLPage(FORCE_COMMANDS_ARRAY);
		private static readonly WBXMLPage PUSH_PAGE = new WBXMLPage(PUSH_ARRAY);
		private static readonly WBXMLPage POLICY_SYNC_PAGE = new WBXMLPage(POLICY_SYNC_ARRAY);
		private static readonly WBXMLPage DEVICE_STATISTICS_PAGE = new WBXMLPage(DEVICE_STATISTICS_ARRAY);
		private static readonly WBXMLPage LOGGING_REPORT_PAGE = new WBXMLPage(LOGGING_REPORT_ARRAY);
		private static readonly WBXMLPage PHONE_LOGS_PAGE = new WBXMLPage(PHONE_LOGS_ARRAY);
		private static readonly WBXMLPage TEXT_MESSAGE_LOGS_PAGE = new WBXMLPage(TEXT_MESSAGE_LOGS_ARRAY);
		private static readonly WBXMLPage EAS_PROVISION_PAGE = new WBXMLPage(EAS_PROVISION_ARRAY);
		private static readonly WBXMLPage GET_NETWORK_SETTINGS_PAGE = new WBXMLPage(GET_NETWORK_SETTINGS_ARRAY);
		private static readonly WBXMLPage GET_CONFIGURATION_PAGE = new WBXMLPage(GET_CONFIGURATION_ARRAY);
		private static readonly WBXMLPage FILE_LIST_PAGE = new WBXMLPage(FILE_LIST_ARRAY);
		private static readonly WBXMLPage FILE_PAGE = new WBXMLPage(FILE_ARRAY);
		private static readonly WBXMLPage GET_APP_LIST_PAGE = new WBXMLPage(GET_APP_LIST_ARRAY);
		private static readonly WBXMLPage GET_APP_PAGE = new WBXMLPage(GET_APP_ARRAY);
		private static readonly WBXMLPage INSTALLATION_STATUS_PAGE = new WBXMLPage(INSTALLATION_STATUS_ARRAY);
		private static readonly WBXMLPage GET_FOLDER_PAGE = new WBXMLPage(GET_FOLDER_ARRAY);
		private static readonly WBXMLPage GET_FILE_PAGE = new WBXMLPage(GET_FILE_ARRAY);
		private static readonly WBXMLPage UPDATE_PAGE = new WBXMLPage(UPDATE_ARRAY);
		private static readonly WBXMLPage REGISTRATION_PAGE = new WBXMLPage(DEVICE_REGISTRATION_ARRAY);
		private static readonly WBXMLPage SYNC_SCHEDULE_PAGE = new WBXMLPage(SYNC_SCHEDULE_ARRAY);
		private static readonly WBXMLPage PIN_MESSAGE_LOGS_PAGE = new WBXMLPage(PIN_MESSAGE_LOGS_ARRAY);
		private static readonly WBXMLPage DEVICE_LOCATION_PAGE = new WBXMLPage(DEVICE_LOCATION_ARRAY);
		private static readonly WBXMLPage GET_DEVICE_LOG_PAGE = new WBXMLPage(GET_DEVICE_LOG_ARRAY);
	}
}
