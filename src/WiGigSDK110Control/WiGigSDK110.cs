/*
 * Declares the managed entry points into the native WiGigSdk.dll, plus a class that passes a
 * library name to its base loader and starts with an empty wrapper handle. Every import except
 * GetDllVersion takes that wrapper handle first. The dock-configuration calls also take a dock
 * management handle, which InitializeDockManagementSession writes to its out parameter and
 * FinalizeDockManagementSession receives back. Each call reports through a WIGIG_STATUS return
 * value and hands data back through out or ref parameters. Variable-length results arrive in
 * caller-supplied arrays whose counts travel by ref. Callbacks are registered by passing a struct
 * or delegate to native code, and each has a matching unsubscribe call.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using WiGigSDKWPFWrapper;
using static WiGigSDKWPFWrapper.VersionInfo;

namespace WiGigSDK110Control
{
    public class WiGigSDK110 : InfraLoaderIf
    {
        /// <summary>
        /// All imports use Cdecl, so the caller clears the stack and each signature must match the
        /// native export exactly. The MAC address is passed as a pointer to the array's bytes with
        /// no length alongside it, so the array is expected to hold MAC_ADDRESS_LEN (6) bytes.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_CmdConnect(IntPtr hWrapperHandle, byte[] macAddress);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_CmdDisconnect(IntPtr hWrapperHandle, byte[] macAddress);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_CmdCancelProvisioningProcess(IntPtr hWrapperHandle);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_CmdBecomeDiscoverable(IntPtr hWrapperHandle);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_CmdAbortDiscoverable(IntPtr hWrapperHandle);

        /// <summary>
        /// Both out enums are filled by the one call, so the state and the reason for it come from
        /// the same native snapshot.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDeviceStatus(IntPtr hWrapperHandle, out eWiGigFsmStateSdk status, out eCurrentStateReasonSdk reason);

        /// <summary>
        /// SizeParamIndex = 2 points at numOfEntries, the zero-based third parameter, as the
        /// element count. The caller supplies the array and passes its count by ref. [Out] makes
        /// the entries the native side fills visible in the managed array afterwards.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetScanResults(IntPtr hWrapperHandle,
            [Out][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] ScanPeerSdk[] pStationBasicInfoArray, ref int numOfEntries);

        /// <summary>
        /// Setting the RF state also names the source of the command; the matching query below
        /// returns the current state together with the switch reason.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_CmdControlRfState(IntPtr hWrapperHandle,
            eSdkRfStateSdk state, eSdkRfCmdSourceSdk source);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDeviceRfState(IntPtr hWrapperHandle,
            out eSdkRfStateSdk state, out eSdkRfSwitchSdk reason);

        /// <summary>
        /// These public size limits are shared by callers of this class. MAX_SUPPORTED_CHANNELS
        /// also fixes the array size in IntelWiGigSdk_GetDockChannelsInfo.
        /// </summary>
        public const int MAC_ADDRESS_LEN = 6;
        public const int DEVICE_NAME_VALID_RANGE = 30;
        public const int MAX_DISCOVERABLE_PEERS = 16;
        public const int MAX_PERSISTENT_PROFILES = 32;
        public const int PROFILE_NAME_MAX_SIZE = 32;
        public const int WIGIG_SDK_PASSPHRASE_VALID_RANGE = 32;
        public const int WIGIG_SDK_META_DATA_VALID_RANGE = 30;
        public const int PARSER_ELEMENT_MAX_DEVICE_NAME_LEN = 32;
        public const int PARSER_ELEMENT_MISC_SIZE = 32;
        public const int MAX_SUPPORTED_CHANNELS = 4;
        public const int OEM_ID_LENGTH = 16;
        public const int OEM_SKU_ID_LENGTH = 16;
        public const int OEM_MAX_STRING_SIZE = 16;
        public const int MAX_NUM_OF_SW_COMPONENTS = 8;
        public const int MAX_NUM_OF_HW_COMPONENTS = 2;

        /// <summary>
        /// LPStr marshals the name as a null-terminated ANSI string. Its length is passed
        /// separately as a byte, so it can never exceed 255; DEVICE_NAME_VALID_RANGE holds the
        /// smaller limit of 30.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetDeviceName(IntPtr hWrapperHandle,
            [MarshalAs(UnmanagedType.LPStr)] string ssid, byte length);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDeviceDiagnostics(IntPtr hWrapperHandle,
            out sDeviceDiagnosticsSDK pDeviceDiagnostics);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetFwUpdateRequired(IntPtr hWrapperHandle,
            out eFwUpdateRequiredType fwUpdateRequiredType);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetProvisioningCode(IntPtr hWrapperHandle, 
            uint provisioningCode);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDeviceInfo(IntPtr hWrapperHandle, out StationBasicInfoSdk stationInfo);

        /// <summary>
        /// Six results come from one call. Each out bool is marshaled by default as a 4-byte Win32
        /// BOOL, not a single byte.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetCurrentConnectionInfo(IntPtr hWrapperHandle,
            out StationBasicInfoSdk pInfo, out bool pAlwaysManual, 
            out uint pPeerSignalQuality, out ePerformanceQualitySdk pPerformanceQuality, 
            out eChannels pActiveChannel, out eWdeConfigurationLimitSdk pWdeConfigurationLimit);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetResultsOfLastConnectionAttempt(IntPtr hWrapperHandle,
            out StationBasicInfoSdk pInfo, out ConnectionAttemptSdk pConnectionAttempt);

        /// <summary>
        /// This is the only import that takes no wrapper handle, so it can be called before one
        /// exists.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDllVersion(out pWiGigVersionsSdk pVersions);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetVersionInfo(IntPtr hWrapperHandle,
            out WiGigVersionsSdk pVersion);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetWpsStatus(IntPtr hWrapperHandle,
            out eWpsRequestActionSdk pWpsRequestAction, out eWpsStatusSdk pWpsStatus);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetOobState(IntPtr hWrapperHandle,
            out eOOBStateSdk pOobState);

        /// <summary>
        /// The user-defined info is passed by ref, so the native side receives a pointer to a
        /// marshaled copy of the struct. The Ex variant below takes the extended struct through the
        /// same pattern.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_UpdateConnectionProfile(IntPtr hWrapperHandle, byte[] macAddress,
            ref UserDefinedInfo pUserDefinedInfo);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_UpdateConnectionProfileEx(IntPtr hWrapperHandle, byte[] macAddress,
            ref UserDefinedInfoEx pUserDefinedInfo);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_RemoveConnectionProfile(IntPtr hWrapperHandle, byte[] macAddress);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetCurrentConnectedProfile(IntPtr hWrapperHandle,
            out StationProfileSdkEx pStationProfileSdkEx);

        /// <summary>
        /// The stored-profile list uses the same array-plus-ref-count pattern as
        /// IntelWiGigSdk_GetScanResults, with numOfEntries at zero-based index 2.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetStoredProfiles(IntPtr hWrapperHandle,
            [Out][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] StationProfileSdk[] arr, ref int numOfEntries);

        /// <summary>
        /// Length is a byte, so one read or write covers at most 255 bytes at Addr. A byte[] is
        /// blittable, so the marshaler pins it and the native side works on the managed array's
        /// memory directly.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_MstHubDpcdRead(IntPtr hWrapperHandle, uint Addr,
            byte Length, [Out][MarshalAs(UnmanagedType.LPArray)] byte[] pBuffer);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_MstHubDpcdWrite(IntPtr hWrapperHandle, uint Addr,
            byte Length, byte[] pBuffer);

        /// <summary>
        /// The callback struct is passed by ref. IntelWiGigSdk_UnSubscribeAllCallbacks removes
        /// every subscription in one call and takes no struct.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SubscribeCallbacks(IntPtr hWrapperHandle,
            ref CallbackStruct callbacks);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_UnSubscribeAllCallbacks(IntPtr hWrapperHandle);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigDock_LongPress(IntPtr hWrapperHandle);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigDock_ShortPress(IntPtr hWrapperHandle);

        /// <summary>
        /// isNewStateOn is marshaled as a 4-byte BOOL, like every bool in these signatures.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigDock_OsdState(IntPtr hWrapperHandle,
            bool isNewStateOn);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SubscribeDockCallbacks(IntPtr hWrapperHandle,
            ref SdkDockCallbackData dockCallbacks);

        /// <summary>
        /// The native side writes the name into the StringBuilder's buffer, whose capacity sets how
        /// much room it has, so the caller must size it before the call. pLength is passed by ref,
        /// so it carries a byte value in and back out.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockDeviceName(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out bool pbIsUserReadOnly, [Out][MarshalAs(UnmanagedType.LPStr)]
            StringBuilder pDeviceName, ref byte pLength);

        /// <summary>
        /// Unlike IntelWiGigSdk_SetDeviceName, this setter takes its length as a uint. Every dock
        /// Set call here also takes bIsUserReadOnly alongside the value.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetDockDeviceName(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, bool bIsUserReadOnly,
            [MarshalAs(UnmanagedType.LPStr)] string pDeviceName, uint length);

        /// <summary>
        /// Both the chosen WPS method and the allowed methods come back as raw uint values, not
        /// enums.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockWpsMethod(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out bool pbIsUserReadOnly,
            out uint pWpsMethod, out uint pWpsAllowedMethods);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetDockWpsMethod(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, bool bIsUserReadOnly, uint wpsMethod);

        /// <summary>
        /// SizeConst = MAX_SUPPORTED_CHANNELS declares the channel array as exactly 4 elements. The
        /// preferred channel returns separately through its own out parameter.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockChannelsInfo(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out bool pbIsUserReadOnly,
            [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_SUPPORTED_CHANNELS)] eChannels[] pOtpChannels, out eChannels preferredChannel);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetDockPreferredChannel(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, bool bIsUserReadOnly, eChannels preferredChannel);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockConnectionLimitation(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out bool pbIsUserReadOnly, out bool pbIsAlwaysManual);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetDockConnectionLimitation(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, bool bIsUserReadOnly, bool bIsAlwaysManual);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockPairingLimitation(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out bool pbIsUserReadOnly, out bool pbIsAlwaysPair);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetDockPairingLimitation(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, bool bIsUserReadOnly, bool bIsAlwaysPair);

        /// <summary>
        /// The password goes as raw bytes with an explicit byte-sized length, so no terminator is
        /// needed and it is limited to 255 bytes. On success, the out handle is the one the dock
        /// calls take as hDockManagementHandle.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_InitializeDockManagementSession(IntPtr hWrapperHandle,
            byte[] pDockMacAddress, byte[] pPassword, byte passwordLength,
            ePasswordType passwordType, out IntPtr phDockManagementHandle);

        /// <summary>
        /// The session handle is passed back here; it is the last call in a sequence that begins
        /// with InitializeDockManagementSession.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_FinalizeDockManagementSession(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockVersionInfo(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out sDockVersionInfo pDockVersionInfo);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockVersionInfoEx(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out sDockVersionInfoEx pDockVersionInfo);

        /// <summary>
        /// The password setters and the status query below address the dock by MAC address instead
        /// of a session handle. Each sends the current and new passwords as byte arrays with uint
        /// lengths.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetDockUserPassword(IntPtr hWrapperHandle,
            byte[] pDockMacAddress, byte[] pCurrentPassword, uint currentLength,
            byte[] pNewPassword, uint newLength);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetDockITPassword(IntPtr hWrapperHandle,
            byte[] pDockMacAddress, byte[] pCurrentPassword, uint currentLength,
            byte[] pNewPassword, uint newLength);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockUserPasswordStatus(IntPtr hWrapperHandle,
            byte[] pDockMacAddress, out eUserPasswordStatus pUserPasswordStatus);

        /// <summary>
        /// The metadata goes as raw bytes with an explicit uint length;
        /// WIGIG_SDK_META_DATA_VALID_RANGE holds the 30-byte limit.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetDockITMetaData(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, byte[] pMetaData, uint length);

        /// <summary>
        /// The buffer is marshaled [In, Out] and its length by ref, so the caller passes its buffer
        /// size in and reads the length back.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockITMetaData(IntPtr hWrapperHandle,
           IntPtr hDockManagementHandle, [In, Out] byte[] pMetaData, ref uint pLength);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_CmdDockRestoreToDefaultSettings(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_CmdDockRestoreToFactoryFwVersion(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockDiagnostics(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out sDockDiagnosticsSDK pDockDiagnostics);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockRestrictionInfo(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out bool bIsUserReadOnly, out bool bIsDockRestricted);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SetDockRestriction(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, bool bIsUserReadOnly, bool bIsDockRestricted);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockUserFWUpgradeEnable(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out eEnableDockUserFwUpgrade pEnableDockUserFwUpgrade);

        /// <summary>
        /// Without MarshalAs, pFileName is marshaled under the default ANSI character set. Its
        /// length is passed separately as a uint. Any rejection reason comes back through the last
        /// out parameter.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_CmdStartDockFWUpgrade(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, eFwSlotId slotId, string pFileName, uint fileNameLength, bool bIsResetNeeded,
            out eFwUpgradeRejectReason pRejectReason);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetDockFWUpgradeStatus(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out eDockUpgradeStatus pDockUpgradeStatus);

        /// <summary>
        /// Unlike IntelWiGigSdk_GetDockFWUpgradeStatus, this call also returns a progress value
        /// alongside the status.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_GetResultOfLastDockFWUpgrade(IntPtr hWrapperHandle,
            IntPtr hDockManagementHandle, out eDockUpgradeStatus pDockUpgradeStatus, out uint pProgress);

        /// <summary>
        /// The delegate is marshaled as a function pointer, and the runtime does not keep it alive
        /// for native code. The caller must hold a reference until
        /// IntelWiGigSdk_UnSubscribeDockFWUpgradeStatus, or the garbage collector may reclaim it
        /// while the native side can still call it.
        /// </summary>
        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_SubscribeDockFWUpgradeStatus(IntPtr hWrapperHandle,
            IndDockFWUpgradeStatusChanged pCallback);

        [DllImport("WiGigSdk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern WIGIG_STATUS IntelWiGigSdk_UnSubscribeDockFWUpgradeStatus(IntPtr hWrapperHandle);

        /// <summary>
        /// The library name goes to the InfraLoaderIf base constructor. The inherited wrapper
        /// handle is then set to IntPtr.Zero, so the object starts with no native session attached.
        /// </summary>
        public WiGigSDK110() : base("WiGigSDK.dll")
        {
            _wrapperHandle = IntPtr.Zero;
        }
    }
}
