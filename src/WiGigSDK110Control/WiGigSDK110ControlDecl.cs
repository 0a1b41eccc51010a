/*
 * Declares the managed mirrors of a native WiGig SDK's structs, enums and callback signatures so
 * that data can cross the platform invoke boundary. The structs use the default sequential layout,
 * so their field order, field types and fixed array sizes decide the native byte layout and must
 * match the native side exactly. Several Ex structs repeat a base struct's fields first and append
 * new ones, so the shared fields keep the same offsets. Many enums count up from zero and end with
 * an INVALID value that a NUMBER_OF_ELEMENTS or COUNT member aliases, giving the number of real
 * values, but several enums break that pattern. The delegates are Cdecl signatures for native
 * notifications, and the callback structs carry function pointers as IntPtr.
 */
using System;
using System.Runtime.InteropServices;


namespace WiGigSDK110Control
{
    [Serializable]
    public struct FieldSupportedServicesSdk
    {
        /// <summary>
        /// Each bool field is marshaled by default as a 4-byte Win32 BOOL, so these five flags take
        /// 20 bytes on the native side; changing a field to byte or adding one shifts every field
        /// after it in StationBasicInfoSdk.
        /// </summary>
        public bool WseHostService;
        public bool WseDeviceService;
        public bool WdeSinkService;
        public bool WdeSourceService;
        public bool P2pIpService;
    }
    [Serializable]
    public struct FieldMismatchedPeerSdk
    {
        /// <summary>
        /// Four bools marshaled as 4-byte BOOLs make this 16 bytes natively; it sits right after
        /// FieldSupportedServicesSdk in StationBasicInfoSdk, so its offset depends on that struct's
        /// size.
        /// </summary>
        public bool OemDockLock;
        public bool PalServices;
        public bool WiGigDeviceVendor;
        public bool AuthenticationMethod;
    }
    /// <summary>
    /// A station as the SDK reports it: ssidLength counts the bytes of deviceName in use.
    /// </summary>
    [Serializable]
    public struct StationBasicInfoSdk
    {
        /// <summary>
        /// ByValArray embeds the array inline at a fixed DEVICE_NAME_VALID_RANGE bytes; an array
        /// marshaled back from native code always has that full length, so its Length says nothing
        /// about how long the name is.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = WiGigSDK110.DEVICE_NAME_VALID_RANGE)]
        public byte[] deviceName;
        public byte ssidLength;
        /// <summary>
        /// Also inline at a fixed MAC_ADDRESS_LEN bytes; as a byte array it is copied raw, with no
        /// character conversion.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = WiGigSDK110.MAC_ADDRESS_LEN)]
        public byte[] macAddress;
        /// <summary>
        /// eDeviceTypeSdk is Int32-based, so it takes 4 bytes here; SDK_DEVICE_TYPE_NB is 0, which
        /// is also what a zeroed struct reads as.
        /// </summary>
        public eDeviceTypeSdk deviceType;
        public FieldSupportedServicesSdk supportedServices;
        public FieldMismatchedPeerSdk mismatchedPeer;
    }
    
    [Serializable]
    public struct UserDefinedInfo
    {
        public eDeviceConnectModeSdk connectMode;
    }
    [Serializable]
    public struct UserDefinedInfoEx
    {
        public eDeviceConnectModeSdk connectMode;
        /// <summary>
        /// UserDefinedInfoEx repeats UserDefinedInfo's only field first and appends
        /// autoConnectRange, so connectMode sits at the same offset in both structs.
        /// </summary>
        public eDeviceAutoConnectRangeSdk autoConnectRange;
    }
    [Serializable]
    public struct StationProfileDynamicInfoSdk
    {
        public UserDefinedInfo userDefinedInfo;
        /// <summary>
        /// Declared as byte rather than bool, so it takes one native byte instead of a 4-byte BOOL;
        /// changing its type would move every field after it.
        /// </summary>
        public byte ispProfileSuspended;
    }
    [Serializable]
    public struct StationProfileSdk
    {
        public StationBasicInfoSdk baseInfo;
        public StationProfileDynamicInfoSdk dynInfo;
    }
    [Serializable]
    public struct StationProfileSdkEx
    {
        public StationBasicInfoSdk baseInfo;
        public StationProfileDynamicInfoSdk dynInfo;
        /// <summary>
        /// StationProfileSdkEx starts with the same two fields as StationProfileSdk and appends
        /// these two, so the structs share a prefix layout; isAlwaysManual marshals as a 4-byte
        /// BOOL.
        /// </summary>
        public bool isAlwaysManual;
        public eDeviceAutoConnectRangeSdk autoConnectRange;
    }
    [Serializable] 
    public struct ScanPeerSdk
    {
        public StationBasicInfoSdk stationBasicInfo;
        /// <summary>
        /// Same unsigned 32-bit type that IndLinkConditionChangeFunc passes as peerSignalQuality.
        /// </summary>
        public UInt32 signalQuality;
    }
    [Serializable]
    public struct ConnectionAttemptSdk
    {
        /// <summary>
        /// Per the comments on eSuccessfulConnectionReportSdk, its NON value goes with
        /// SDK_CONNECTION_REPORT_NO_ATTEMPT and SUCCESS with SDK_CONNECTION_REPORT_SUCCESSFUL; the
        /// three fields are separate 4-byte ints in this order.
        /// </summary>
        public eConnectionReportSdk connectionReport;
        public eSuccessfulConnectionReportSdk successfulConnectionReport;
        public eFailedConnectionReportSdk failedConnectionReport;
    }

    /// <summary>
    /// Field order here is the native layout; sDockVersionInfoEx repeats these fields in the same
    /// order, some with lower-case names, and appends ddrFwVersion.
    /// </summary>
    [Serializable]
    public struct sDockVersionInfo
    {
        public WiGigSDKWPFWrapper.VersionInfo.WiGigVersionEx CurrentFwVersion;
        public WiGigSDKWPFWrapper.VersionInfo.WiGigVersionEx FactoryFwVersion;
        public eActiveFwVersion ActiveFwVersion;
        public WiGigSDKWPFWrapper.VersionInfo.OtpVersion NvmVersion;
        public UInt32	 MacHwVersion;
        public UInt32	 NumberOfRfems; 
        public UInt32	 RFEM1HwVersion;
        public UInt32	 RFEM2HwVersion;
        /// <summary>
        /// ByValTStr embeds a fixed buffer of OEM_ID_LENGTH characters in the default Ansi
        /// character set; a longer managed string is truncated to leave room for the terminating
        /// null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = WiGigSDK110.OEM_ID_LENGTH)]
        public string OemId; 
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = WiGigSDK110.OEM_SKU_ID_LENGTH)]
        public string OemSkuId; 
        public UInt32 DeviceID; 
        public UInt32 SubsystemID;
        /// <summary>
        /// Nested inline, not by pointer, so the whole of sDmOsdVersionInfo counts toward this
        /// struct's size.
        /// </summary>
        public sDmOsdVersionInfo OsdVersion; 
    };
    [Serializable]
    public struct sDockVersionInfoEx
    {
        public WiGigSDKWPFWrapper.VersionInfo.WiGigVersionEx CurrentFwVersion;
        public WiGigSDKWPFWrapper.VersionInfo.WiGigVersionEx FactoryFwVersion;
        public eActiveFwVersion ActiveFwVersion;
        public WiGigSDKWPFWrapper.VersionInfo.OtpVersion NvmVersion;
        public UInt32	 MacHwVersion;
        public UInt32	 numberOfRfems;
        public UInt32	 RFEM1HwVersion;
        public UInt32	 RFEM2HwVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = WiGigSDK110.OEM_ID_LENGTH)]
        public string OemId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = WiGigSDK110.OEM_SKU_ID_LENGTH)]
        public string OemSkuId;
        public UInt32 deviceID;
        public UInt32 subsystemID;
        public sDmOsdVersionInfo osdVersion;
        /// <summary>
        /// Added after osdVersion at the very end, so every earlier field keeps the offset it has
        /// in sDockVersionInfo.
        /// </summary>
        public WiGigSDKWPFWrapper.VersionInfo.WiGigVersionEx ddrFwVersion;
    };
    
    [Serializable]
    public struct sDockDiagnosticsSDK
    {
        /// <summary>
        /// Signed 16-bit values; sDeviceDiagnosticsSDK declares the same two fields, but C# cannot
        /// cast between the two struct types, so converting means copying each field.
        /// </summary>
        public Int16 R_Temperature;
        public Int16 M_Temperature;
    }
    
    [Serializable]
    public struct sDeviceDiagnosticsSDK
    {
        public Int16 R_Temperature;
        public Int16 M_Temperature;
    }
    
    [Serializable]
    public struct sDmOsdVersionInfo
    {
        public UInt32 Format;
        public UInt32 Content;
        public UInt32 LanguageCode;
        /// <summary>
        /// Unlike the ByValTStr OemId fields in the dock version structs, this OEM_ID_LENGTH-sized
        /// identifier is kept as raw bytes, so no character-set conversion or null termination
        /// applies.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = WiGigSDK110.OEM_ID_LENGTH)]
        public Byte[] OemId;
    };

    
    /// <summary>
    /// Values 0 to 11 line up one to one with _eDockConfigChange; this enum adds
    /// SDK_DOCK_CONFIG_CHANGE_RESTRICTED_DOCK as 12, so INVALID is 13 and NUMBER_OF_ELEMENTS, its
    /// alias, equals the 13 real change kinds.
    /// </summary>
    public enum eDockConfigChangeSdk : int
    {
        SDK_DOCK_CONFIG_CHANGE_AUTHENTICATION_METHOD = 0, 
        SDK_DOCK_CONFIG_CHANGE_DEVICE_NAME, 
        SDK_DOCK_CONFIG_CHANGE_WPS_METHOD, 
        SDK_DOCK_CONFIG_CHANGE_PASS_PHRASE, 
        SDK_DOCK_CONFIG_CHANGE_CONNECTION_LIMITATION, 
        SDK_DOCK_CONFIG_CHANGE_PAIRING_LIMITATION, 
        SDK_DOCK_CONFIG_CHANGE_PREFERRED_CHANNEL, 
        SDK_DOCK_CONFIG_CHANGE_USER_PASSWORD, 
        SDK_DOCK_CONFIG_CHANGE_IT_PASSWORD, 
        SDK_DOCK_CONFIG_CHANGE_FW_UPGRADE_ENABLE, 
        SDK_DOCK_CONFIG_CHANGE_DOCK_IT_METADATA,
        SDK_DOCK_CONFIG_CHANGE_WIGIG_SCHEME_PARAMS,
        SDK_DOCK_CONFIG_CHANGE_RESTRICTED_DOCK,	
        SDK_DOCK_CONFIG_CHANGE_INVALID,
        SDK_DOCK_CONFIG_CHANGE_NUMBER_OF_ELEMENTS = SDK_DOCK_CONFIG_CHANGE_INVALID
    }

    /// <summary>
    /// After the real members comes a sentinel: INVALID is 2 and NUMBER_OF_ELEMENTS aliases it, so
    /// 0 and 1 are the only real modes and NUMBER_OF_ELEMENTS equals their count.
    /// </summary>
    public enum eDeviceConnectModeSdk : int
    {
        SDK_DEVICE_CONNECT_MODE_AUTO = 0, 
        SDK_DEVICE_CONNECT_MODE_MANUAL, 
        SDK_DEVICE_CONNECT_MODE_INVALID, 
        SDK_DEVICE_CONNECT_MODE_NUMBER_OF_ELEMENTS = SDK_DEVICE_CONNECT_MODE_INVALID
    }
    
    public enum eDeviceAutoConnectRangeSdk : int
    {
        SDK_DEVICE_AUTO_CONNECT_RANGE_SHORT = 0, 
        SDK_DEVICE_AUTO_CONNECT_RANGE_LONG, 
        SDK_DEVICE_AUTO_CONNECT_RANGE_INVALID, 
        SDK_DEVICE_AUTO_CONNECT_RANGE_NUMBER_OF_ELEMENTS = SDK_DEVICE_AUTO_CONNECT_RANGE_INVALID
    }
    
    /// <summary>
    /// ERROR is 0, so a default or zero-initialized state reads as SDK_WIGIGFSM_STATE_ERROR, not
    /// UNINITIALIZED, which is 1.
    /// </summary>
    public enum eWiGigFsmStateSdk : int
    {
        SDK_WIGIGFSM_STATE_ERROR = 0, 
	    SDK_WIGIGFSM_STATE_UNINITIALIZED, 
	    SDK_WIGIGFSM_STATE_INITIALIZED, 
	    SDK_WIGIGFSM_STATE_STOPPED, 
	    SDK_WIGIGFSM_STATE_SCANNING, 
	    SDK_WIGIGFSM_STATE_CONNECTING, 
	    SDK_WIGIGFSM_STATE_LOW_POWER_CONNECTED, 
	    SDK_WIGIGFSM_STATE_CONNECTED, 
	    SDK_WIGIGFSM_STATE_IDLE_ASSOCIATED, 
	    SDK_WIGIGFSM_STATE_INVALID, 
	    SDK_WIGIGFSM_STATE_NUMBER_OF_ELEMENTS = SDK_WIGIGFSM_STATE_INVALID
    }
    public enum eSdkRfStateSdk : int
    {
        WIGIG_SDK_RF_STATE_RF_OFF = 0, 
	    WIGIG_SDK_RF_STATE_RF_ON, 
	    WIGIG_SDK_RF_STATE_INVALID, 
	    SDK_WIGIG_SDK_RF_STATE_NUMBER_OF_ELEMENTS = WIGIG_SDK_RF_STATE_INVALID
    }
    /// <summary>
    /// SDK_RF_SWITCH_NULL_REASON is a real member with value 4, placed before INVALID at 5, so
    /// NUMBER_OF_ELEMENTS is 5.
    /// </summary>
    public enum eSdkRfSwitchSdk : int
    {
        SDK_RF_SWITCH_HW = 0, 
	    SDK_RF_SWITCH_AIRPLANE_MODE, 
	    SDK_RF_SWITCH_SW,
	    SDK_RF_SWITCH_CT_KILL,
        SDK_RF_SWITCH_NULL_REASON,
	    SDK_RF_SWITCH_INVALID, 
	    SDK_RF_SWITCH_NUMBER_OF_ELEMENTS = SDK_RF_SWITCH_INVALID
    }
    public enum eSdkRfCmdSourceSdk : int
    {
        SDK_RF_SOURCE_AIRPLANE_MODE = 0,
        SDK_RF_SOURCE_SW,
        SDK_RF_SOURCE_INVALID,
        SDK_RF_SOURCE_NUMBER_OF_ELEMENTS = SDK_RF_SOURCE_INVALID
    }
    public enum eConnectionReportSdk : int // this values indication how attampt is succeeded
    {
        SDK_CONNECTION_REPORT_NO_ATTEMPT = 0, 
        SDK_CONNECTION_REPORT_SUCCESSFUL,
        SDK_CONNECTION_REPORT_FAILED,
        SDK_CONNECTION_REPORT_INVALID, 
        SDK_CONNECTION_REPORT_NUMBER_OF_ELEMENTS = SDK_CONNECTION_REPORT_INVALID,
    }
    public enum eSuccessfulConnectionReportSdk : int
    {
        SDK_SUCCESSFUL_CONNECTION_REPORT_NON = 0, // SDK_CONNECTION_REPORT_NO_ATTEMPT
        SDK_SUCCESSFUL_CONNECTION_REPORT_SUCCESS, // SDK_CONNECTION_REPORT_SUCCESSFUL
        SDK_SUCCESSFUL_CONNECTION_REPORT_SOFT_MISMATCH_NB_OLDER_VERSION,
        SDK_SUCCESSFUL_CONNECTION_REPORT_SOFT_MISMATCH_DOCK_OLDER_VERSION,
        SDK_SUCCESSFUL_CONNECTION_REPORT_HARD_MISMATCH_NB_OLDER_VERSION,
        SDK_SUCCESSFUL_CONNECTION_REPORT_HARD_MISMATCH_DOCK_OLDER_VERSION,
        SDK_SUCCESSFUL_CONNECTION_REPORT_INVALID, 
        SDK_SUCCESSFUL_CONNECTION_REPORT_NUMBER_OF_ELEMENTS = SDK_SUCCESSFUL_CONNECTION_REPORT_INVALID
    }

    /// <summary>
    /// NON is 0 and OTHER is 12, so INVALID and NUMBER_OF_ELEMENTS are both 13.
    /// </summary>
    public enum eFailedConnectionReportSdk : int
    {
        SDK_FAILED_CONNECTION_REPORT_NON = 0, 
        SDK_FAILED_CONNECTION_REPORT_LINK_LOSS,
        SDK_FAILED_CONNECTION_REPORT_PEER_DISCONNECTED,
        SDK_FAILED_CONNECTION_REPORT_REQUESTED_BY_APPLICATION,
        SDK_FAILED_CONNECTION_REPORT_WPS_TIMEOUT,
        SDK_FAILED_CONNECTION_REPORT_PIN_RETRY_EXHAUSTED,
        SDK_FAILED_CONNECTION_REPORT_USER_CANCEL_WPS,
        SDK_FAILED_CONNECTION_REPORT_OEM_DOCK_LOCK_MISMATCH,
        SDK_FAILED_CONNECTION_REPORT_PAL_SERVICES_MISMATCH,
        SDK_FAILED_CONNECTION_REPORT_VENDOR_MISMATCH,
        SDK_FAILED_CONNECTION_REPORT_PROVISION_OR_AUTENTICATION_MISMATCH,
        SDK_FAILED_CONNECTION_REPORT_INSUFFICIENT_BW,
        SDK_FAILED_CONNECTION_REPORT_OTHER,
        SDK_FAILED_CONNECTION_REPORT_INVALID, 
        SDK_FAILED_CONNECTION_REPORT_NUMBER_OF_ELEMENTS = SDK_FAILED_CONNECTION_REPORT_INVALID
    }
    /// <summary>
    /// Values run 0 to 21 consecutively, then jump to explicit values from 0x1000; members without
    /// an initializer continue from the one before, so MCHIP_EXPOSURE_MISMATCH is 0x1021 and
    /// UNKNOWN is 0x1022.
    /// </summary>
    public enum eCurrentStateReasonSdk : int
    {
        SDK_CURRENT_STATE_REASON_INITIAL_STATE = 0,
        SDK_CURRENT_STATE_REASON_LINK_LOSS,
        SDK_CURRENT_STATE_REASON_PEER_DISCONNECTED,
        SDK_CURRENT_STATE_REASON_FAILED_TO_CONNECT,
        SDK_CURRENT_STATE_REASON_AUTO_PROFILE_FOUND,
        SDK_CURRENT_STATE_REASON_INCOMING_CONNECTION,
        SDK_CURRENT_STATE_REASON_EXIT_LOW_POWER,
        SDK_CURRENT_STATE_REASON_REQUESTED_RF_ON_IND,
        SDK_CURRENT_STATE_REASON_REQUESTED_RF_OFF_IND,
        SDK_CURRENT_STATE_REASON_REQUESTED_BY_APPLICATION,
        SDK_CURRENT_STATE_REASON_ERROR_ILLEGAL_COMMAND,
        SDK_CURRENT_STATE_REASON_ERROR_INVALID_MAC_ADD,
        SDK_CURRENT_STATE_REASON_COMMAND_IN_PROGRESS,
        SDK_CURRENT_STATE_REASON_SUCCEED_TO_CONNECT, 
        SDK_CURRENT_STATE_REASON_STACK_INITIALIZING,
        SDK_CURRENT_STATE_REASON_PLATFORM_ERROR,
        SDK_CURRENT_STATE_REASON_NOT_SCANNING,
        SDK_CURRENT_STATE_REASON_ALL_PALS_SUSPENDED,
        SDK_CURRENT_STATE_REASON_PAL_WAS_ACTIVATED,
        SDK_CURRENT_STATE_REASON_INSUFFICIENT_BW,
        SDK_CURRENT_STATE_REASON_DOCK_UPDATE_GENERAL_ERROR,//indicate that a failure due to firmware upgrade error
        SDK_CURRENT_STATE_REASON_DOCK_UPDATE_COMPATABILITY_ERROR,//indicate that a failure due to firmware upgrade error
        SDK_CURRENT_STATE_REASON_DRIVER_DISABLED = 0x1000,
        SDK_CURRENT_STATE_REASON_SECURITY_VER_MISMATCH = 0x100C,
        SDK_CURRENT_STATE_REASON_UNRECOVERABLE_MULFUNCTION = 0x1010, 
        SDK_CURRENT_STATE_REASON_RFEM_GEN_MULFUNCTION = 0x1014,
        SDK_CURRENT_STATE_REASON_RFEM_MISMATCH = 0x1018,
        SDK_CURRENT_STATE_REASON_RFEM_EXPOSURE_MISMATCH = 0x101C,
        SDK_CURRENT_STATE_REASON_RFEM_NOT_CONNECTED = 0x1020,
        SDK_CURRENT_STATE_REASON_MCHIP_EXPOSURE_MISMATCH,
        SDK_CURRENT_STATE_REASON_UNKNOWN,
        /// <summary>
        /// Here NUMBER_OF_ELEMENTS aliases UNKNOWN, 0x1022, so it is not a count of members.
        /// </summary>
        SDK_CURRENT_STATE_REASON_NUMBER_OF_ELEMENTS = SDK_CURRENT_STATE_REASON_UNKNOWN
    }

    public enum eWpsRequestActionSdk : int
    {
        SDK_WPS_ACTION_PIN = 0, 
        SDK_WPS_ACTION_PBC,
        SDK_WPS_ACTION_PASS_PHRASE, 
        SDK_WPS_ACTION_INVALID,
        SDK_WPS_ACTION_NUMBER_OF_ELEMENTS = SDK_WPS_ACTION_INVALID
    }
    
    public enum eWpsStatusSdk : int
    {
        SDK_WPS_STATUS_PENDING = 0, 
        SDK_WPS_STATUS_SUCCESSFUL, 
        SDK_WPS_STATUS_WRONG_PIN_STILL_PENDING, 
        SDK_WPS_STATUS_INVALID, 
        SDK_WPS_STATUS_NUMBER_OF_ELEMENTS = SDK_WPS_STATUS_INVALID
    }

    /// <summary>
    /// Int32 is the same type as int; the explicit base keeps this enum 4 bytes wide inside
    /// StationBasicInfoSdk.
    /// </summary>
    public enum eDeviceTypeSdk : Int32
    {
        SDK_DEVICE_TYPE_NB = 0, 
		SDK_DEVICE_TYPE_DOCK, 
		SDK_DEVICE_TYPE_INVALID, 
		SDK_DEVICE_TYPE_NUMBER_OF_ELEMENTS = SDK_DEVICE_TYPE_INVALID
	}

    public enum eWdeConfigurationLimitSdk : int
    {
        SDK_WDE_CONFIGURATION_LIMIT_NO_WDE = 0, 
        SDK_WDE_CONFIGURATION_LIMIT_TWO_1200, 
        SDK_WDE_CONFIGURATION_LIMIT_TWO_1080, 
        SDK_WDE_CONFIGURATION_LIMIT_SINGLE_1200, 
        SDK_WDE_CONFIGURATION_LIMIT_SINGLE_1080, 
        SDK_WDE_CONFIGURATION_LIMIT_INVALID, 
        SDK_WDE_CONFIGURATION_LIMIT_NUMBER_OF_ELEMENTS = SDK_WDE_CONFIGURATION_LIMIT_INVALID
    }
    
    public enum eDenseModeSdk : int
    {
        SDK_DENSE_MODE_HIGH_PERFORMANCE = 0, 
        SDK_DENSE_MODE_BALANCED, 
        SDK_DENSE_MODE_HIGH_CAPACITY, 
        SDK_DENSE_MODE_INVALID, 
        SDK_DENSE_MODE_NUMBER_OF_ELEMENTS = SDK_DENSE_MODE_INVALID
    }
    public enum ePowerModeSdk : int
    {
        SDK_POWER_MODE_HIGH_PERFORMANCE = 0, 
        SDK_POWER_MODE_BALANCED, 
        SDK_POWER_MODE_LOW_POWER, 
        SDK_POWER_MODE_INVALID, 
        SDK_POWER_MODE_NUMBER_OF_ELEMENTS = SDK_POWER_MODE_INVALID
    }
    public enum ePerformanceQualitySdk : int
    {
        SDK_PERFORMANCE_QUALITY_INSUFFICIENT = 0, 
        SDK_PERFORMANCE_QUALITY_IMPROVABLE, 
        SDK_PERFORMANCE_QUALITY_GOOD, 
        SDK_PERFORMANCE_QUALITY_INVALID, 
        SDK_PERFORMANCE_QUALITY_NUMBER_OF_ELEMENTS = SDK_PERFORMANCE_QUALITY_INVALID
    }
    /// <summary>
    /// ON is 0 and OFF is 1, so a default eGamingModeSdk value means ON.
    /// </summary>
    public enum eGamingModeSdk : int
    {
        SDK_GAMING_MODE_ON = 0, 
        SDK_GAMING_MODE_OFF, 
        SDK_GAMING_MODE_INVALID, 
        SDK_GAMING_MODE_NUMBER_OF_ELEMENTS = SDK_GAMING_MODE_INVALID
    }
    /// <summary>
    /// Has no INVALID or count member; 0 is DISABLED.
    /// </summary>
    public enum eOOBStateSdk : int
    {
        SDK_OOB_STATE_DISABLED = 0,
        SDK_OOB_STATE_ENABLED
    }
    
    //   Driver Enum
    public enum eDockCallbackType : int
    {
        DOCK_CALLBACK_TYPE_IDENTIFY = 0, 
        DOCK_CALLBACK_TYPE_WPS_UPDATE_IND, 
        DOCK_CALLBACK_TYPE_INVALID, 
        DOCK_CALLBACK_TYPE_NUMBER_OF_ELEMENTS = DOCK_CALLBACK_TYPE_INVALID
    }

    /// <summary>
    /// Same members and values 0 to 11 as the start of eDockConfigChangeSdk, but with no
    /// RESTRICTED_DOCK, INVALID or count member, so a value cast from the SDK enum, such as 12,
    /// falls outside this one.
    /// </summary>
    public enum _eDockConfigChange : int
    {
        DOCK_CONFIG_CHANGE_AUTHENTICATION_METHOD = 0, 
        DOCK_CONFIG_CHANGE_DEVICE_NAME, 
        DOCK_CONFIG_CHANGE_WPS_METHOD, 
        DOCK_CONFIG_CHANGE_PASS_PHRASE, 
        DOCK_CONFIG_CHANGE_CONNECTION_LIMITATION, 
        DOCK_CONFIG_CHANGE_PAIRING_LIMITATION, 
        DOCK_CONFIG_CHANGE_PREFERRED_CHANNEL, 
        DOCK_CONFIG_CHANGE_USER_PASSWORD, 
        DOCK_CONFIG_CHANGE_IT_PASSWORD, 
        DOCK_CONFIG_CHANGE_FW_UPGRADE_ENABLE, 
        DOCK_CONFIG_CHANGE_DOCK_IT_METADATA,
        DOCK_CONFIG_CHANGE_WIGIG_SCHEME_PARAMS,
    }

    /// <summary>
    /// No explicit base type, so it is int; zero means RFEM_STATUS_NOT_DETECTED.
    /// </summary>
    public enum eRfemStatus
    {
        RFEM_STATUS_NOT_DETECTED = 0,
        RFEM_STATUS_DETECTED_WITH_POOR_CONNECTION,
        RFEM_STATUS_DETECTED_WITH_GOOD_CONNECTION,
    }

    /// <summary>
    /// COUNT is 2; PBC is 0 here while eWpsRequestActionSdk puts PIN at 0, so the two enums cannot
    /// be cast into each other by value.
    /// </summary>
    public enum eWpsMethod : int
	{
        WPS_METHOD_PBC = 0, 
		WPS_METHOD_PIN, 
		WPS_METHOD_COUNT
	}
    
    public enum eWpsBoardDefault : int
	{
		WPS_BOARD_DEFUALT_EMPTY = 0, 
		WPS_BOARD_DEFUALT_PBC, 
		WPS_BOARD_DEFUALT_OSD
	}
	
	public enum eAuthenticationMethod : int
    {
        AUTHENTICATION_MODE_WPS = 0, 
        AUTHENTICATION_MODE_PASS_PHRASE, 
        AUTHENTICATION_MODE_COUNT
    }
	
    /// <summary>
    /// PASSWORD_TYPE_NO_PASSWORD is a member with value 2, so COUNT is 3 and includes it.
    /// </summary>
    public enum ePasswordType : int
    {
        PASSWORD_TYPE_DOCK = 0, 
        PASSWORD_TYPE_IT, 
        PASSWORD_TYPE_NO_PASSWORD, 
        PASSWORD_TYPE_COUNT
    }
    public enum eFwUpgradeRejectReason : int
    {
        FW_UPGRADE_REJECTED_IT_BLOCK = 0, 
        FW_UPGRADE_REJECTED_IN_PROCESS, 
        FW_UPGRADE_REJECTED_SIZE_EXCEEDS_LIMIT, 
        FW_UPGRADE_REJECTED_OTA_UPGRADE_TO_FACTORY_WITH_NO_EXISTING_MAIN,//Active slot can be set to Main only: temporary solution untill Factory is reset when Main is burned
        FW_UPGRADE_REJECTED_OTA_UPGRADE_TO_MAIN_WITH_NO_EXISTING_FACTORY,
        FW_UPGRADE_REJECTED_INVALID_SLOT_ID,
        FW_UPGRADE_REJECTED_COUNT
    }
    /// <summary>
    /// Progress steps run 0 to 9; the error group starts at 0x80000000, the high bit of the UInt32
    /// base, and continues 0x80000001 to 0x80000005, so COUNT lands at 0x80000006 and is not a
    /// count of members.
    /// </summary>
    public enum eDockUpgradeStatus : UInt32
	{
		DOCK_UPGRADE_STATUS_NOT_STARTED_FROM_LAST_POWER_UP = 0, 
		DOCK_UPGRADE_STATUS_STARTED, 
		DOCK_UPGRADE_STATUS_FILE_TRANSFER, 
		DOCK_UPGRADE_STATUS_VERIFICATION, 
		DOCK_UPGRADE_STATUS_FLASH_PREPARE,
		DOCK_UPGRADE_STATUS_FW_BURN,
		DOCK_UPGRADE_STATUS_DB_BURN,
		DOCK_UPGRADE_STATUS_OSD_BURN,
		DOCK_UPGRADE_STATUS_ICS_UPDATE,
		DOCK_UPGRADE_STATUS_RESETING_DEVICE, 
		/// <summary>
		/// The UInt32 base is what allows this value; with an int base the constant 0x80000000
		/// would not compile.
		/// </summary>
		DOCK_UPGRADE_STATUS_ERROR_UPGRADE_TIMEOUT = 0x80000000, 
		DOCK_UPGRADE_STATUS_ERROR_FILE_TRANSFER, 
		DOCK_UPGRADE_STATUS_ERROR_VERIFICATION,
		DOCK_UPGRADE_STATUS_ERROR_FLASH,
		DOCK_UPGRADE_STATUS_ERROR_BURNING,
		DOCK_UPGRADE_STATUS_ERROR_DDR_UPDATE,
		DOCK_UPGRADE_STATUS_COUNT
	}

    public enum eFwUpdateRequiredType : int
    {
        FW_UPDATE_REQUIRED_NOT_REQUIRED = 0, 
        FW_UPDATE_REQUIRED_LEGACY_MODE, 
        FW_UPDATE_REQUIRED_COUNT
    }

	/// <summary>
	/// Four firmware sources, 0 to 3, with COUNT 4; the version structs store this as a 4-byte int.
	/// </summary>
	public enum eActiveFwVersion : int
    {
        ACTIVE_FW_VERSION_MAIN = 0, 
        ACTIVE_FW_VERSION_FACTORY, 
        ACTIVE_FW_VERSION_DDR,
        ACTIVE_FW_VERSION_PCI,
        ACTIVE_FW_VERSION_COUNT
    }
	
	/// <summary>
	/// FW_SLOT_ID_FACTORY is 0 while eActiveFwVersion puts ACTIVE_FW_VERSION_FACTORY at 1, so slot
	/// ids and active-version values do not share numbering.
	/// </summary>
	public enum eFwSlotId : int
    {
        FW_SLOT_ID_FACTORY = 0, 
        FW_SLOT_ID_CURRENT, 
		FW_SLOT_ID_COUNT
    }
	
	/// <summary>
	/// Starts at 1, so CHANNELS_1 to CHANNELS_4 are 1 to 4, AUTO is 5 and COUNT is 6, one more than
	/// the five members; 0 is not a defined value, yet it is what a default eChannels holds.
	/// </summary>
	public enum eChannels : int
    {
        CHANNELS_1 = 1, 
        CHANNELS_2, 
        CHANNELS_3, 
        CHANNELS_4, 
        CHANNELS_AUTO, 
		CHANNELS_COUNT
    }
	
	/// <summary>
	/// USER_PASSWORD_SET is 0, so a default value reads as set.
	/// </summary>
	public enum eUserPasswordStatus : int
    {
        USER_PASSWORD_SET=0, 
		USER_PASSWORD_NOT_SET
    }
	
	/// <summary>
	/// DOCK_USER_FW_UPGRADE_ENABLE is 0, so a default value reads as enabled.
	/// </summary>
	public enum eEnableDockUserFwUpgrade : int
    {
        DOCK_USER_FW_UPGRADE_ENABLE = 0, 
		DOCK_USER_FW_UPGRADE_DISABLE
    }

    /// <summary>
    /// Sequential layout leaves padding after the one-byte numOfCallbacks so the first IntPtr is
    /// pointer-aligned; the eight IntPtr fields follow in this fixed order and each is
    /// pointer-sized, 8 bytes in a 64-bit process.
    /// </summary>
    public struct CallbackStruct
    {
	    public Byte numOfCallbacks;
	    /// <summary>
	    /// If these are filled from the delegates below with Marshal.GetFunctionPointerForDelegate,
	    /// the pointer does not keep the delegate alive; the delegate object must stay referenced
	    /// as long as native code may call it.
	    /// </summary>
	    public IntPtr fAppStatusUpdateCallback;
        public IntPtr fAppScanResultsUpdateCallback;
        public IntPtr fAppRfUpdateCallback;
        public IntPtr fAppWpsUpdateCallback;
        public IntPtr fAppDockConfigChangeCallback;
        public IntPtr fAppLinkConditionChangeCallback;
        public IntPtr fAppFwUpdateRequiredCallback;
        public IntPtr fAppOobStateChangeCallback;
    }
	/// <summary>
	/// Cdecl makes the caller clean the stack; this must match how the native code invokes the
	/// pointer, or each callback corrupts the stack.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void IndDeviceStatusFunc(eWiGigFsmStateSdk status,eCurrentStateReasonSdk reason);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void IndDeviceScanResultsFunc(byte numOfEntries, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0)] ScanPeerSdk[] arr);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void IndDeviceRfStateFunc(eSdkRfStateSdk rfSwStateSdk, eSdkRfSwitchSdk rfSwitchSdk);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void IndWpsKeyRequestedFunc(eWpsRequestActionSdk wsRequestAction, eWpsStatusSdk wpsStatus);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void IndDockConfigChangeFunc(eDockConfigChangeSdk dockConfigChange);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void IndLinkConditionChangeFunc(UInt32 peerSignalQuality, ePerformanceQualitySdk performanceQuality);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void IndFwUpdateRequiredFunc(eFwUpdateRequiredType fwUpdateRequiredType);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void IndOobStateChangeFunc(eOOBStateSdk oobState);
	/// <summary>
	/// Same pattern as CallbackStruct: a one-byte count, then two function pointers, so the same
	/// padding and keep-alive rules apply.
	/// </summary>
	public struct SdkDockCallbackData
	{
	    public Byte numOfCallbacks ;
	    public IntPtr fAppDockIdentifyCallback;
        public IntPtr fAppDockWpsUpdateCallback;
	}
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void DockIdentifyIndFunc(byte ssidLength, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0)] byte[] ssid);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void DockWpsKeyRequestedFunc(eWpsRequestActionSdk wsRequestAction, eWpsStatusSdk wpsStatus, UInt16 pin);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void IndDockFWUpgradeStatusChanged(eDockUpgradeStatus upgradeStatus, uint progress);

}
