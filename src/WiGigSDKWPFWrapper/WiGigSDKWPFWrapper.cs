/*
 * Exposes the WiGig SDK's static native entry points as instance methods on one object, and
 * reports each call's outcome through bindable properties. Init calls SDK.Initialize only while
 * SDK.WrapperHandle is zero, and every other SDK call passes that handle; Fini removes both
 * callback subscriptions before finalizing. Most methods share one pattern: call the SDK, record
 * the WIGIG_STATUS, a wrapper status and a message through SetLastError (each raising
 * PropertyChanged), then return a bool, a fallback value or an object[] of status and result. SDK
 * indications reach private handlers or constructor-supplied delegates once EnableIndications or
 * EnableFwUpgardeIndications registers them. The handlers update properties and set
 * AutoResetEvents that callers can wait on. Dock settings calls take a session handle from
 * InitializeDockManagementSession.
 */
using Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static WiGigSDKWPFWrapper.VersionInfo;
using WiGigSDK110Control;

namespace WiGigSDKWPFWrapper
{
    /// <summary>
    /// Every property setter below raises PropertyChanged with a literal name string, and that
    /// string must match the property name or WPF bindings on that property never refresh.
    /// </summary>
    public class WiGigSDKWPFWrapper : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Serves as both the StringBuilder capacity and the in/out size passed to the SDK when
        /// reading the dock device name; as a byte it cannot exceed 255.
        /// </summary>
        private const byte MaxStrSize = 255;

        #endregion // Constants

        #region Private Members

        /// <summary>
        /// One SDK object per wrapper; its WrapperHandle is the first argument of every native call
        /// in this class and is zero until Init succeeds.
        /// </summary>
        private readonly WiGigSDK110 SDK = new WiGigSDK110();
        /// <summary>
        /// Backing fields for the notifying properties. Assign through the properties rather than
        /// these fields, or bound views miss the change.
        /// </summary>
        private SDKWPFWrapperStatus _wrapperStatus;
        private string _errorString;
        private WIGIG_STATUS _wigigStatus;
        private ObservableCollection<ScanPeerSdk> _scanResults;
        private eDockConfigChangeSdk _dockConfigChangeSdk;
        private uint _peerSignalQuality;
        private ePerformanceQualitySdk _performanceQuality;
        private eDockUpgradeStatus _upgradeStatus;
        private uint _progress;

        /// <summary>
        /// Null means the DLL version has not been read yet; once the WiGigSdkDllVersion getter
        /// fills it, it is never cleared.
        /// </summary>
        private string _wigigSdkDllVersion = null;
        /// <summary>
        /// The background read started by WiGigSdkVersion; the getter keeps it so that a read which
        /// is still running is not started again.
        /// </summary>
        private Task _getWiGigSdkVersionTask = null;

        /// <summary>
        /// WiGigSdkVersion treats this value as not loaded while hwComponents or swComponents is
        /// null, and replaces it once a background GetVersion succeeds.
        /// </summary>
        private WiGigVersionsSdk _wiGigSdkVersion = new WiGigVersionsSdk();

        #endregion // Private Members
        #region Indication callbacks

        /// <summary>
        /// Each delegate stays in a field for the wrapper's lifetime because EnableIndications
        /// gives native code only function pointers from Marshal.GetFunctionPointerForDelegate,
        /// which remain valid only while the delegate is reachable; holding them here keeps the
        /// garbage collector from reclaiming them while the SDK can still call back.
        /// </summary>
        private IndDeviceStatusFunc _fAppStatusUpdateCallback;
        private IndDeviceScanResultsFunc _fAppScanResultsUpdateCallback;
        private IndWpsKeyRequestedFunc _fAppWpsKeyRequestedUpdateCallback;
        private IndDeviceRfStateFunc _fAppDeviceRfStateUpdateCallback;
        private IndDockConfigChangeFunc _fAppDockConfigCallback;
        private IndLinkConditionChangeFunc _fAppLinkConditionChangeCallback;
        private IndFwUpdateRequiredFunc _fFwUpdateRequiredCallback;
        private IndOobStateChangeFunc _fAppOobStateChangeCallback;
        private IndDockFWUpgradeStatusChanged _fFwUpgradeStatusInd;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores five caller-supplied delegates and binds the other four callback fields to this
        /// class's private handlers, giving the nine callbacks. Nothing is registered with the SDK
        /// here; that happens in EnableIndications and EnableFwUpgardeIndications after Init. A
        /// null argument is stored as is and only causes a failure when EnableIndications turns it
        /// into a function pointer.
        /// </summary>
        public WiGigSDKWPFWrapper(IndDeviceStatusFunc deviceStatusInd, IndDeviceRfStateFunc appDeviceRfStateUpdateInd, IndWpsKeyRequestedFunc wpsKeyRequestedInd, IndFwUpdateRequiredFunc fwUpdateRequiredCallback, IndOobStateChangeFunc fAppOobStateChangeCallback)
        {
            // Both events start unsignalled, so a WaitOne issued after a settings change blocks
            // until DockConfigInd reports the matching indication.
            PasswordSettingsAutoResetEvent = new AutoResetEvent(false);
            DockSettingsAutoResetEvent = new AutoResetEvent(false);

            _fAppStatusUpdateCallback = deviceStatusInd;
            _fAppScanResultsUpdateCallback = DeviceScanResultsInd;
            _fAppWpsKeyRequestedUpdateCallback = wpsKeyRequestedInd;
            _fAppDeviceRfStateUpdateCallback = appDeviceRfStateUpdateInd;
            _fAppDockConfigCallback = DockConfigInd;
            _fAppLinkConditionChangeCallback = AppLinkConditionChangeInd;
            _fFwUpdateRequiredCallback = fwUpdateRequiredCallback;
            _fAppOobStateChangeCallback = fAppOobStateChangeCallback;
            _fFwUpgradeStatusInd = FwUpgradeStatusInd;
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// List of change kinds still awaited from the dock; DockConfigInd removes one occurrence
        /// per matching indication. It is never initialized here, and while it is null no pending
        /// tracking happens. A kind listed twice needs two indications before the list empties.
        /// </summary>
        public List<eDockConfigChangeSdk> DockConfigProperties { get; set; }
        /// <summary>
        /// Set by DockConfigInd only when its removal empties DockConfigProperties; as an
        /// AutoResetEvent it releases one waiter and then resets itself.
        /// </summary>
        public AutoResetEvent DockSettingsAutoResetEvent { get; set; }
        /// <summary>
        /// Set by DockConfigInd on every user-password change indication, whether or not
        /// DockConfigProperties lists that change.
        /// </summary>
        public AutoResetEvent PasswordSettingsAutoResetEvent { get; set; }

        /// <summary>
        /// Rebuilt from the Program Files folder on every read; whether the file exists is not
        /// checked here.
        /// </summary>
        public string DockPackage
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Intel\WiGig\Drivers\Dock_Image.pack"); }
        }

        public SDKWPFWrapperStatus WrapperStatus
        {
            get { return _wrapperStatus; }
            set
            {
                _wrapperStatus = value;
                OnPropertyChanged("WrapperStatus");
            }
        }

        public string ErrorString
        {
            get { return _errorString; }
            set
            {
                _errorString = value;
                OnPropertyChanged("ErrorString");
            }
        }

        /// <summary>
        /// Raw SDK status of the most recent call that went through SetLastError, for callers that
        /// need more than the bool each method returns.
        /// </summary>
        public WIGIG_STATUS WiGigStatus
        {
            get { return _wigigStatus; }
            set
            {
                _wigigStatus = value;
                OnPropertyChanged("WiGigStatus");
            }
        }

        /// <summary>
        /// DeviceScanResultsInd replaces the whole collection rather than adding items, so bound
        /// views see one ScanResults change per indication and not per-item collection events.
        /// </summary>
        public ObservableCollection<ScanPeerSdk> ScanResults
        {
            get { return _scanResults; }
            set
            {
                _scanResults = value;
                OnPropertyChanged("ScanResults");
            }
        }

        public eDockConfigChangeSdk DockConfigChangeSdk
        {
            get { return _dockConfigChangeSdk; }
            set
            {
                _dockConfigChangeSdk = value;
                OnPropertyChanged("DockConfigChangeSdk");
            }
        }

        /// <summary>
        /// Updated only by AppLinkConditionChangeInd; GetCurrentSignalQuality returns the polled
        /// value without writing it here.
        /// </summary>
        public uint PeerSignalQuality
        {
            get { return _peerSignalQuality; }
            set
            {
                _peerSignalQuality = value;
                OnPropertyChanged("PeerSignalQuality");
            }
        }

        public ePerformanceQualitySdk PerformanceQuality
        {
            get { return _performanceQuality; }
            set
            {
                _performanceQuality = value;
                OnPropertyChanged("PerformanceQuality");
            }
        }

        /// <summary>
        /// UpgradeStatus and Progress are written only by FwUpgradeStatusInd;
        /// GetResultOfLastDockFWUpgrade returns its values through out parameters and leaves these
        /// properties unchanged.
        /// </summary>
        public eDockUpgradeStatus UpgradeStatus
        {
            get { return _upgradeStatus; }
            set
            {
                _upgradeStatus = value;
                OnPropertyChanged("UpgradeStatus");
            }
        }

        public uint Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }
        public string WiGigSdkDllVersion
        {
            get
            {
                if (_wigigSdkDllVersion == null)
                {
                    _wigigSdkDllVersion = GetWigigSdkDllVersion();
                }

                return _wigigSdkDllVersion;
            }
        }

        /// <summary>
        /// Never blocks: while the cached versions are not loaded, each read may start a background
        /// GetVersion and returns the current value at once. A caller therefore has to read the
        /// property again later to see loaded data.
        /// </summary>
        public WiGigVersionsSdk WiGigSdkVersion
        {
            get
            {
                if (_wiGigSdkVersion.hwComponents == null || _wiGigSdkVersion.swComponents == null)
                {
                    // The if has no braces and controls only the task assignment, so repeated
                    // reads during a running fetch do not start duplicate tasks; a new task starts
                    // only when none exists or the previous one has ended.
                    if(_getWiGigSdkVersionTask == null || _getWiGigSdkVersionTask.IsCanceled || _getWiGigSdkVersionTask.IsCompleted || _getWiGigSdkVersionTask.IsFaulted)
                    this._getWiGigSdkVersionTask =  Task.Factory.StartNew(() =>
                    {
                        // Runs on the task's thread, so the SetLastError inside GetVersion raises
                        // its PropertyChanged events there rather than on the caller's thread.
                        object[] retValues = GetVersion();

                        if ((WIGIG_STATUS)retValues[0] == WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
                        {
                            // On failure the field keeps its unloaded value, so the next read of
                            // the property starts another attempt.
                            _wiGigSdkVersion = (WiGigVersionsSdk)retValues[1];
                        }
                    });
                }

                // May still be the unloaded value if the background read has not finished yet.
                return _wiGigSdkVersion;
            }
        }

        #endregion // Properties

        #region Wrapper Methods

        /// <summary>
        /// Idempotent: with a handle already present it returns true without calling the SDK or
        /// SetLastError, so status properties keep whatever the last call left there.
        /// </summary>
        public bool Init()
        {
            if (SDK.WrapperHandle == IntPtr.Zero)
            {
                var status = SDK.Initialize();

                if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
                {
                    SetLastError(SDKWPFWrapperStatus.FAILED, "Error initialize WiGig SDK.", status);
                    return false;
                }

                SetLastError(SDKWPFWrapperStatus.SUCCESS, "WiGig SDK initialized successfully.", status);
            }

            return true;
        }

        /// <summary>
        /// Callbacks are unsubscribed before SDK.Finalize so they are removed while the handle is
        /// still valid. The results of both unsubscribe calls are ignored, and with a zero handle
        /// nothing at all is done.
        /// </summary>
        public void Fini()
        {
            if (SDK.WrapperHandle != IntPtr.Zero)
            {
                DisableIndications();
                DisableFwUpgardeIndications();
                SDK.Finalize();
            }
        }

        /// <summary>
        /// Like the command methods after it, returns true only for WIGIG_STATUS_SUCCESS and
        /// records both outcomes through SetLastError; a caller that needs the SDK's own code reads
        /// WiGigStatus after the call.
        /// </summary>
        public bool SetProvisioningCode(uint provisioningCode)
        {
            var status = WiGigSDK110.IntelWiGigSdk_SetProvisioningCode(SDK.WrapperHandle, provisioningCode);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error setting Provisioning code.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Provisioning code updated successfully.", status);
            return true;
        }

        public bool CmdCancelProvisioningProcess()
        {
            var status = WiGigSDK110.IntelWiGigSdk_CmdCancelProvisioningProcess(SDK.WrapperHandle);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error cancelling Provisioning process.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Provisioning process cancelled successfully.", status);
            return true;
        }

        /// <summary>
        /// The MAC address bytes go to the SDK unchecked; the array's length and content are not
        /// validated here.
        /// </summary>
        public bool CmdConnect(byte[] macAddress)
        {
            var status = WiGigSDK110.IntelWiGigSdk_CmdConnect(SDK.WrapperHandle, macAddress);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error connecting.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Device connected successfully.", status);
            return true;
        }

        public bool CmdDisconnect(byte[] macAddress)
        {
            var status = WiGigSDK110.IntelWiGigSdk_CmdDisconnect(SDK.WrapperHandle, macAddress);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error disconnecting.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Device disconnected successfully.", status);
            return true;
        }

        public bool CmdBecomeDiscoverable()
        {
            var status = WiGigSDK110.IntelWiGigSdk_CmdBecomeDiscoverable(SDK.WrapperHandle);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Failed to change device discoverable state.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Device discoverable state changed successfully.", status);
            return true;
        }

        public bool CmdAbortDiscoverable()
        {
            var status = WiGigSDK110.IntelWiGigSdk_CmdAbortDiscoverable(SDK.WrapperHandle);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Failed to change device discoverable state.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Device discoverable state changed successfully.", status);
            return true;
        }

        /// <summary>
        /// Returns the state on both paths, so the return value alone does not show failure; check
        /// WrapperStatus or WiGigStatus to tell whether the state came from a successful call.
        /// </summary>
        public eWiGigFsmStateSdk GetDeviceStatus(out eCurrentStateReasonSdk reason)
        {
            eWiGigFsmStateSdk status;
            var wigigStatus = WiGigSDK110.IntelWiGigSdk_GetDeviceStatus(SDK.WrapperHandle, out status, out reason);

            if (wigigStatus != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting device status.", wigigStatus);
                return status;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Getting device status succeeded.", wigigStatus);
            return status;
        }

        /// <summary>
        /// Issues the same SDK query as GetDeviceStatus but returns only the reason and discards
        /// the state.
        /// </summary>
        public eCurrentStateReasonSdk GetDeviceStatusReason()
        {
            eWiGigFsmStateSdk status;
            eCurrentStateReasonSdk reason;
            var wigigStatus = WiGigSDK110.IntelWiGigSdk_GetDeviceStatus(SDK.WrapperHandle, out status, out reason);

            if (wigigStatus != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting device status reason.", wigigStatus);
                return reason;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Getting device status reason succeeded.", wigigStatus);
            return reason;
        }

        /// <summary>
        /// Unlike its siblings it neither calls SetLastError nor lets exceptions escape: outcomes
        /// go to the debug log only, and any exception returns false. The out parameters get
        /// INVALID and UNKNOWN first because they must be definitely assigned on the catch path.
        /// </summary>
        public bool GetDeviceStatusInfo(out eWiGigFsmStateSdk status, out eCurrentStateReasonSdk reason)
        {
            status = eWiGigFsmStateSdk.SDK_WIGIGFSM_STATE_INVALID;
            reason = eCurrentStateReasonSdk.SDK_CURRENT_STATE_REASON_UNKNOWN;
            try
            {
                var wigigStatus = WiGigSDK110.IntelWiGigSdk_GetDeviceStatus(SDK.WrapperHandle, out status, out reason);
                SingletonLogger.Instance.Debug($"GetDeviceStatusInfo: Status='{status}', Reason='{reason}', Wigig_Status='{wigigStatus}'");
                return wigigStatus == WIGIG_STATUS.WIGIG_STATUS_SUCCESS;
            }
            catch (Exception e)
            {
                SingletonLogger.Instance.Debug($"GetDeviceStatusInfo: Error getting device status. Error={e.ToString()}");
            }
            return false;
        }

        /// <summary>
        /// Returns an empty array, never null, on failure, so callers can iterate the result
        /// without a null check.
        /// </summary>
        public ScanPeerSdk[] GetScanResults()
        {
            // Capacity on input and actual count on output: the SDK may fill fewer entries than
            // MAX_DISCOVERABLE_PEERS and reports how many through the ref argument.
            var scanListSize = WiGigSDK110.MAX_DISCOVERABLE_PEERS;
            var scanArr = new ScanPeerSdk[scanListSize];
            var wigigStatus = WiGigSDK110.IntelWiGigSdk_GetScanResults(SDK.WrapperHandle, scanArr, ref scanListSize);

            if (wigigStatus != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting scan results.", wigigStatus);
                return new ScanPeerSdk[0];
            }

            // Trims the fixed-size buffer to the reported count; for example, a count of 3 yields
            // a 3-element array holding entries 0 to 2.
            var scanList = new ScanPeerSdk[scanListSize];
            Array.Copy(scanArr, scanList, scanListSize);

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Scan results read successfully. Count=" + scanListSize, wigigStatus);

            return scanList;
        }

        public bool ControlRfState(eSdkRfStateSdk state, eSdkRfCmdSourceSdk source)
        {
            var wigigStatus = WiGigSDK110.IntelWiGigSdk_CmdControlRfState(SDK.WrapperHandle, state, source);

            if (wigigStatus != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error setting RF State.", wigigStatus);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "RF state set successfully.", wigigStatus);
            return true;
        }

        /// <summary>
        /// On failure the out values are whatever the SDK call left in them; use them only when the
        /// method returns true.
        /// </summary>
        public bool GetDeviceRfState(out eSdkRfStateSdk state, out eSdkRfSwitchSdk reason)
        {
            var wigigStatus = WiGigSDK110.IntelWiGigSdk_GetDeviceRfState(SDK.WrapperHandle, out state, out reason);

            if (wigigStatus != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting RF State.", wigigStatus);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Got RF state successfully.", wigigStatus);
            return true;
        }

        public bool GetWpsStatus(out eWpsRequestActionSdk wpsRequestAction, out eWpsStatusSdk wpsStatus)
        {
            var wigigStatus = WiGigSDK110.IntelWiGigSdk_GetWpsStatus(SDK.WrapperHandle, out wpsRequestAction, out wpsStatus);

            if (wigigStatus != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting WPS status.", wigigStatus);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Got WPS status successfully.", wigigStatus);
            return true;
        }

        /// <summary>
        /// Returns true for an enabled OOB state and false for any other state or for a failed
        /// call, except during the power-up sequence described below.
        /// </summary>
        public bool GetOobState()
        {
            eOOBStateSdk oobWpsStatus = eOOBStateSdk.SDK_OOB_STATE_DISABLED;
            var wigigStatus = WiGigSDK110.IntelWiGigSdk_GetOobState(SDK.WrapperHandle, out oobWpsStatus);
            if (wigigStatus != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                // Undefined OOB, relevant during the power up time.
                if (wigigStatus == WIGIG_STATUS.WIGIG_STATUS_DURING_POWER_UP_SEQUENCE)
                {
                    // This branch returns true without calling SetLastError, so WrapperStatus and
                    // ErrorString still describe the previous call.
                    SingletonLogger.Instance.Debug($"OOB state is unknown. WiGig status='{wigigStatus}'");
                    return true;
                }
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting OOB state.", wigigStatus);
                return false;
            }
            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Got OOB state successfully.", wigigStatus);
            return oobWpsStatus == eOOBStateSdk.SDK_OOB_STATE_ENABLED;
        }

        /// <summary>
        /// The length passed is the string's character count converted to a byte, so a name longer
        /// than 255 characters makes Convert.ToByte throw OverflowException before the SDK is
        /// called, and a null name throws before that.
        /// </summary>
        public bool SetDeviceName(string ssid)
        {
            var wigigStatus = WiGigSDK110.IntelWiGigSdk_SetDeviceName(SDK.WrapperHandle, ssid, Convert.ToByte(ssid.Length));

            if (wigigStatus != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error setting Device Name.", wigigStatus);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Device Name set successfully.", wigigStatus);

            return true;
        }

        /// <summary>
        /// Element 0 is always the WIGIG_STATUS; element 1 is the device info on success and null
        /// on failure, so callers cast element 1 only after checking element 0.
        /// </summary>
        public object[] GetDeviceInfo()
        {
            StationBasicInfoSdk pStationBasicInfoSdk;
            var status = WiGigSDK110.IntelWiGigSdk_GetDeviceInfo(SDK.WrapperHandle, out pStationBasicInfoSdk);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error reading device info.", status);
                return new object[] { status, null };
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Device info read successfully.", status);
            return new object[] { status, pStationBasicInfoSdk };
        }

        /// <summary>
        /// The configuration-limit output is requested from the SDK but discarded. The info struct
        /// is returned on both paths, so check WrapperStatus to know whether it is valid.
        /// </summary>
        public StationBasicInfoSdk GetCurrentConnectionInfo(out uint pPeerSignalQuality, out ePerformanceQualitySdk pPerformanceQuality, out eChannels pActiveChannels, out bool pAlwaysManual)
        {
            StationBasicInfoSdk pStationBasicInfoSdk;
            eWdeConfigurationLimitSdk pWdeConfigurationLimit;
            var status = WiGigSDK110.IntelWiGigSdk_GetCurrentConnectionInfo(SDK.WrapperHandle, out pStationBasicInfoSdk, out pAlwaysManual, out pPeerSignalQuality, out pPerformanceQuality, out pActiveChannels, out pWdeConfigurationLimit);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error reading connection info. Status=" + status, status);
                return pStationBasicInfoSdk;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Connection info read successfully.", status);
            return pStationBasicInfoSdk;
        }

        /// <summary>
        /// Returns 0 on failure, which a caller cannot tell from a genuine quality of 0 without
        /// checking WrapperStatus.
        /// </summary>
        public uint GetCurrentSignalQuality()
        {
            StationBasicInfoSdk pStationBasicInfoSdk;
            bool pAlwaysManual;
            uint pPeerSignalQuality;
            ePerformanceQualitySdk pPerformanceQuality;
            eChannels pActiveChannels;
            eWdeConfigurationLimitSdk pWdeConfigurationLimit;

            var status = WiGigSDK110.IntelWiGigSdk_GetCurrentConnectionInfo(SDK.WrapperHandle, out pStationBasicInfoSdk, out pAlwaysManual, out pPeerSignalQuality, out pPerformanceQuality, out pActiveChannels, out pWdeConfigurationLimit);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error reading signal quality.", status);
                return 0;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Signal quality read successfully.", status);
            return pPeerSignalQuality;
        }

        /// <summary>
        /// Same capacity-then-count contract as GetScanResults: MAX_PERSISTENT_PROFILES slots go
        /// in, the SDK reports how many it filled, and failure gives an empty array.
        /// </summary>
        public StationProfileSdk[] GetStoredProfiles()
        {
            var profilesArr = new StationProfileSdk[WiGigSDK110.MAX_PERSISTENT_PROFILES];
            var profilesArrSize = WiGigSDK110.MAX_PERSISTENT_PROFILES;
            var status = WiGigSDK110.IntelWiGigSdk_GetStoredProfiles(SDK.WrapperHandle, profilesArr, ref profilesArrSize);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Unable to get stored profile.", status);
                return new StationProfileSdk[0];
            }

            var profilesList = new StationProfileSdk[profilesArrSize];
            Array.Copy(profilesArr, profilesList, profilesArrSize);

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Stored profiles read successfully.", status);

            return profilesList;
        }

        /// <summary>
        /// Discards the bool from the overload below, so on failure the returned profile is
        /// whatever the SDK left in the out value; check WrapperStatus.
        /// </summary>
        public StationProfileSdkEx GetCurrentConnectedProfile()
        {
            StationProfileSdkEx stationProfileSdkEx;
            GetCurrentConnectedProfile(out stationProfileSdkEx);
            return stationProfileSdkEx;
        }

        public bool GetCurrentConnectedProfile(out StationProfileSdkEx pStationProfileSdkEx)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetCurrentConnectedProfile(SDK.WrapperHandle, out pStationProfileSdkEx);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Failed to get current connection profile.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Current connected profile read successfully.", status);
            return true;
        }

        /// <summary>
        /// Maps the two flags onto the SDK enums; for example (true, false) sends CONNECT_MODE_AUTO
        /// with AUTO_CONNECT_RANGE_SHORT. Both fields of the struct local are assigned before it is
        /// passed by ref, as C# requires.
        /// </summary>
        public bool UpdateConnectionProfile(byte[] macAddress, bool isAutoConnectMode, bool isAutoConnectRangeLong)
        {
            UserDefinedInfoEx userDefinedInfoEx;
            userDefinedInfoEx.connectMode = isAutoConnectMode
                ? eDeviceConnectModeSdk.SDK_DEVICE_CONNECT_MODE_AUTO
                : eDeviceConnectModeSdk.SDK_DEVICE_CONNECT_MODE_MANUAL;
            userDefinedInfoEx.autoConnectRange = isAutoConnectRangeLong
                ? eDeviceAutoConnectRangeSdk.SDK_DEVICE_AUTO_CONNECT_RANGE_LONG
                : eDeviceAutoConnectRangeSdk.SDK_DEVICE_AUTO_CONNECT_RANGE_SHORT;

            var status = WiGigSDK110.IntelWiGigSdk_UpdateConnectionProfileEx(SDK.WrapperHandle, macAddress,
                ref userDefinedInfoEx);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Failed to update profile information.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Profile updated successfully.", status);
            return true;
        }

        public bool RemoveConnectionProfile(byte[] macAddress)
        {
            var status = WiGigSDK110.IntelWiGigSdk_RemoveConnectionProfile(SDK.WrapperHandle, macAddress);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Failed to remove profile.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Profile removed successfully.", status);
            return true;
        }

        /// <summary>
        /// The station info is returned whether or not the call succeeded, and pConnectionAttempt
        /// is passed straight through; check WrapperStatus before using either.
        /// </summary>
        public StationBasicInfoSdk GetResultsOfLastConnectionAttempt(out ConnectionAttemptSdk pConnectionAttempt)
        {
            StationBasicInfoSdk pStationBasicInfoSdk;
            var status = WiGigSDK110.IntelWiGigSdk_GetResultsOfLastConnectionAttempt(SDK.WrapperHandle, out pStationBasicInfoSdk, out pConnectionAttempt);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting results of last connection attempt.", status);
                return pStationBasicInfoSdk;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Results of last connection attempt read successfully.", status);
            return pStationBasicInfoSdk;
        }

        #region Version

        /// <summary>
        /// Reduces GetVersion to the software release version's ToString form, or an empty string
        /// if the SDK call fails.
        /// </summary>
        public string GetVersionInfo()
        {
            object[] retValues = GetVersion();

            if ((WIGIG_STATUS)retValues[0] != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                return string.Empty;
            }

            var pWiGigVersion = ((WiGigVersionsSdk)retValues[1]).swReleaseVersion;
            return pWiGigVersion.ToString();
          }

        /// <summary>
        /// Same object[] contract as GetDeviceInfo: element 0 is the status, element 1 is the
        /// version struct on success and null otherwise.
        /// </summary>
        public object[] GetVersion()
        {
            WiGigVersionsSdk pWiGigVersions;
            var status = WiGigSDK110.IntelWiGigSdk_GetVersionInfo(SDK.WrapperHandle, out pWiGigVersions);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting version info.", status);
                return new object[] { status, null };
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Version info read successfully.", status);
            return new object[] { status, pWiGigVersions };
        }

        /// <summary>
        /// Static and independent of the SDK handle: it reads only file metadata of the DLL in the
        /// system folder, so it works before Init.
        /// </summary>
        public static string GetWigigSdkDllVersion()
        {
            const string defaultDllVersion = "0.0.0.0";

            string sdkDllPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "WiGigSdk.dll");

            if (!File.Exists(sdkDllPath))
            {
                return defaultDllVersion;
            }

            // ProductVersion can be null when the file carries no version resource, which the
            // null-coalescing fallback covers.
            string driverVersion = FileVersionInfo.GetVersionInfo(sdkDllPath).ProductVersion;

            return driverVersion ?? defaultDllVersion;
        }

        #endregion Version

        #region MstHub

        /// <summary>
        /// Allocates exactly length bytes for the SDK to fill, so one read covers at most 255
        /// bytes; the object[] follows the same status-then-result contract as GetVersion.
        /// </summary>
        public object[] MstHubDpcdRead(uint addr, byte length)
        {
            var buffer = new byte[length];
            var status = WiGigSDK110.IntelWiGigSdk_MstHubDpcdRead(SDK.WrapperHandle, addr, length, buffer);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error reading MstHub info.", status);
                return new object[] { status, null };
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "MstHub info has readed successfully.", status);
            return new object[] { status, buffer };
        }

        #endregion MstHub

        #region Sink

        public bool GetDeviceDiagnostics(out sDeviceDiagnosticsSDK pDeviceDiagnostics)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetDeviceDiagnostics(SDK.WrapperHandle, out pDeviceDiagnostics);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting device diagnostics.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Device diagnostics retrieved successfully.", status);
            return true;
        }

        #endregion

        #region Dock

        /// <summary>
        /// Returns an empty string when the version query fails; otherwise the branches below pick
        /// which of the three firmware versions to report.
        /// </summary>
        public string GetDockVersionInfo(IntPtr hDockManagementHandle)
        {
            string buffer = string.Empty;
            object[] retValues = GetDockVersion(hDockManagementHandle);
            sDockVersionInfoEx pDockVersionInfo;
            if ((WIGIG_STATUS)retValues[0] != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                return string.Empty;
            }
            pDockVersionInfo = (sDockVersionInfoEx)retValues[1];
            // Only DDR and MAIN are matched explicitly. Any other ActiveFwVersion value reports
            // the factory version.
            if (pDockVersionInfo.ActiveFwVersion == eActiveFwVersion.ACTIVE_FW_VERSION_DDR)
            {
                buffer = pDockVersionInfo.ddrFwVersion.ToString();
            }
            else if (pDockVersionInfo.ActiveFwVersion == eActiveFwVersion.ACTIVE_FW_VERSION_MAIN)
            {
                buffer = pDockVersionInfo.CurrentFwVersion.ToString();
            }
            else
            {
                buffer = pDockVersionInfo.FactoryFwVersion.ToString();
            }

            return buffer;
        }

        /// <summary>
        /// Takes the session handle from InitializeDockManagementSession, like the other dock
        /// methods that accept hDockManagementHandle.
        /// </summary>
        public object[] GetDockVersion(IntPtr hDockManagementHandle)
        {
            sDockVersionInfoEx pDockVersionInfo;
            var status = WiGigSDK110.IntelWiGigSdk_GetDockVersionInfoEx(SDK.WrapperHandle, hDockManagementHandle, out pDockVersionInfo);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting dock version info.", status);
                return new object[] { status, null };
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock version info read successfully.", status);
            return new object[] { status, pDockVersionInfo };
        }

        /// <summary>
        /// The password is sent as ASCII bytes, so characters outside ASCII are replaced by '?'
        /// before they reach the dock; a null password throws in GetBytes. On success the out
        /// handle is the session used by the dock getters and setters below until
        /// FinalizeDockManagementSession.
        /// </summary>
        public bool InitializeDockManagementSession(byte[] pDockMacAddress, string password, ePasswordType passwordType, out IntPtr phDockManagementHandle)
        {
            var buffer = System.Text.Encoding.ASCII.GetBytes(password);
            // Throws OverflowException for passwords longer than 255 bytes, before any SDK call.
            byte bufferSize = Convert.ToByte(buffer.Length);
            var status = WiGigSDK110.IntelWiGigSdk_InitializeDockManagementSession(SDK.WrapperHandle, pDockMacAddress, buffer, bufferSize, passwordType, out phDockManagementHandle);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error initializing dock managment session.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock management session initialized successfully.", status);
            return true;
        }

        /// <summary>
        /// A zero handle returns true immediately, without an SDK call or SetLastError.
        /// </summary>
        public bool FinalizeDockManagementSession(IntPtr hDockManagementHandle)
        {
            if (hDockManagementHandle == IntPtr.Zero)
            {
                return true;
            }
            var status = WiGigSDK110.IntelWiGigSdk_FinalizeDockManagementSession(SDK.WrapperHandle, hDockManagementHandle);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "An error occured while finalizing dock managment session.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock management session finalized successfully.", status);
            hDockManagementHandle = IntPtr.Zero;
            return true;
        }

        /// <summary>
        /// Works by dock MAC address and needs no management session.
        /// </summary>
        public bool GetDockUserPasswordStatus(byte[] pDockMacAddress, out eUserPasswordStatus pUserPasswordStatus)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetDockUserPasswordStatus(SDK.WrapperHandle, pDockMacAddress, out pUserPasswordStatus);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting dock user password status.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock user password status retrieved successfully.", status);
            return true;
        }

        /// <summary>
        /// Both passwords are ASCII-encoded as in InitializeDockManagementSession. Each length goes
        /// through Convert.ToByte before widening to uint, so either password over 255 bytes throws
        /// OverflowException.
        /// </summary>
        public bool SetDockUserPassword(byte[] pDockMacAddress, string currentPassword, string newPassword)
        {
            byte[] curStr = System.Text.Encoding.ASCII.GetBytes(currentPassword);
            uint curStrSize = Convert.ToByte(curStr.Length);

            byte[] newStr = System.Text.Encoding.ASCII.GetBytes(newPassword);
            uint newStrSize = Convert.ToByte(newStr.Length);

            var status = WiGigSDK110.IntelWiGigSdk_SetDockUserPassword(SDK.WrapperHandle, pDockMacAddress, curStr, curStrSize, newStr, newStrSize);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error setting dock user password.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock user password set successfully.", status);
            return true;
        }

        /// <summary>
        /// Passes a 255-character buffer and the same size by ref for the SDK to fill; on failure
        /// pDeviceName is set to an empty string so the out parameter is always assigned.
        /// </summary>
        public bool GetDockDeviceName(IntPtr hDockManagementHandle, out bool pbIsUserReadOnly, out string pDeviceName)
        {
            StringBuilder name = new StringBuilder(MaxStrSize);
            byte nameStrSize = MaxStrSize;
            
            var status = WiGigSDK110.IntelWiGigSdk_GetDockDeviceName(SDK.WrapperHandle, hDockManagementHandle, out pbIsUserReadOnly, name, ref nameStrSize);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                pDeviceName = string.Empty;
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting dock device name.", status);
                return false;
            }
            pDeviceName = name.ToString();

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock device name retrieved successfully.", status);
            return true;
        }

        public bool SetDockDeviceName(IntPtr hDockManagementHandle, bool bIsUserReadOnly, string pDeviceName)
        {
            // Uses the character count, converted to uint with no 255 limit here, unlike the
            // byte-based lengths of the password methods.
            uint nameStrSize = Convert.ToUInt32(pDeviceName.Length);

            var status = WiGigSDK110.IntelWiGigSdk_SetDockDeviceName(SDK.WrapperHandle, hDockManagementHandle, bIsUserReadOnly, pDeviceName, nameStrSize);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error setting dock device name.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock device name set successfully.", status);
            return true;
        }

        /// <summary>
        /// Dock getters from here on also report an isUserReadOnly flag with each value, and the
        /// matching setters send that flag along with the new value.
        /// </summary>
        public bool GetDockWpsMethod(IntPtr hDockManagementHandle, out bool pbIsUserReadOnly, out uint pWpsMethod, out uint pWpsAllowedMethods)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetDockWpsMethod(SDK.WrapperHandle, hDockManagementHandle,
                out pbIsUserReadOnly, out pWpsMethod, out pWpsAllowedMethods);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting dock WPS method.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock WPS method retrieved successfully.", status);
            return true;
        }

        public bool SetDockWpsMethod(IntPtr hDockManagementHandle, bool bIsUserReadOnly, uint wpsMethod)
        {
            var status = WiGigSDK110.IntelWiGigSdk_SetDockWpsMethod(SDK.WrapperHandle, hDockManagementHandle, bIsUserReadOnly, wpsMethod);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error setting dock WPS method.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock WPS method set successfully.", status);
            return true;
        }

        /// <summary>
        /// The channel array is allocated with MAX_SUPPORTED_CHANNELS entries before the call and
        /// is returned even when the call fails, so its contents count only when the method returns
        /// true.
        /// </summary>
        public bool GetDockChannelsInfo(IntPtr hDockManagementHandle, out bool pbIsUserReadOnly, out eChannels[] pOtpChannels, out eChannels preferredChannel)
        {
            pOtpChannels = new eChannels[WiGigSDK110.MAX_SUPPORTED_CHANNELS];
            var status = WiGigSDK110.IntelWiGigSdk_GetDockChannelsInfo(SDK.WrapperHandle, hDockManagementHandle, out pbIsUserReadOnly, pOtpChannels, out preferredChannel);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting dock channel info.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock channel info retrieved successfully.", status);
            return true;
        }

        public bool SetDockPreferredChannel(IntPtr hDockManagementHandle, bool bIsUserReadOnly, eChannels preferredChannel)
        {
            var status = WiGigSDK110.IntelWiGigSdk_SetDockPreferredChannel(SDK.WrapperHandle, hDockManagementHandle, bIsUserReadOnly, preferredChannel);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error setting dock preferred channels.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock preferred channels set successfully.", status);
            return true;
        }

        public bool GetDockConnectionLimitation(IntPtr hDockManagementHandle, out bool pbIsUserReadOnly, out bool pbIsAlwaysManual)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetDockConnectionLimitation(SDK.WrapperHandle, hDockManagementHandle,
                out pbIsUserReadOnly, out pbIsAlwaysManual);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting dock connection limitation.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock connection limitation retrieved successfully.", status);
            return true;
        }

        public bool SetDockConnectionLimitation(IntPtr hDockManagementHandle, bool bIsUserReadOnly, bool bIsAlwaysManual)
        {
            var status = WiGigSDK110.IntelWiGigSdk_SetDockConnectionLimitation(SDK.WrapperHandle, hDockManagementHandle, bIsUserReadOnly, bIsAlwaysManual);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error setting dock connection limitation.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock connection limitation set successfully.", status);
            return true;
        }

        public bool GetDockPairingLimitation(IntPtr hDockManagementHandle, out bool pbIsUserReadOnly, out bool pbIsAlwaysPair)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetDockPairingLimitation(SDK.WrapperHandle, hDockManagementHandle,
                out pbIsUserReadOnly, out pbIsAlwaysPair);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting dock pairing limitation.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock paring limitation retrieved successfully.", status);
            return true;
        }

        public bool SetDockPairingLimitation(IntPtr hDockManagementHandle, bool bIsUserReadOnly, bool bIsAlwaysPair)
        {
            var status = WiGigSDK110.IntelWiGigSdk_SetDockPairingLimitation(SDK.WrapperHandle, hDockManagementHandle, bIsUserReadOnly, bIsAlwaysPair);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error setting dock pairing limitation.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock pairing limitation set successfully.", status);
            return true;
        }

        /// <summary>
        /// Needs an open management session, unlike GetDeviceDiagnostics, which queries the local
        /// device without a dock handle.
        /// </summary>
        public bool GetDockDiagnostics(IntPtr hDockManagementHandle, out sDockDiagnosticsSDK pDockDiagnostics)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetDockDiagnostics(SDK.WrapperHandle, hDockManagementHandle, out pDockDiagnostics);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting dock diagnostics.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock diagnostics retrieved successfully.", status);
            return true;
        }

        public bool GetDockRestrictionInfo(IntPtr hDockManagementHandle, out bool isUserReadOnly, out bool isDockRestricted)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetDockRestrictionInfo(SDK.WrapperHandle, hDockManagementHandle, out isUserReadOnly, out isDockRestricted);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting dock restriction info.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock restriction info retrieved successfully.", status);

            return true;
        }

        public bool SetDockRestriction(IntPtr hDockManagementHandle, bool isUserReadOnly, bool isDockRestricted)
        {
            var status = WiGigSDK110.IntelWiGigSdk_SetDockRestriction(SDK.WrapperHandle, hDockManagementHandle, isUserReadOnly, isDockRestricted);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error setting dock restriction.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock restriction has set successfully.", status);

            return true;
        }

        /// <summary>
        /// The file name length is its character count cast to uint. reject carries the SDK's
        /// reason for refusing an upgrade and is returned with either outcome.
        /// </summary>
        public bool CmdStartDockFwUpgrade(IntPtr hDockManagementHandle, eFwSlotId slotId, string pFileName, bool bIsResetNeeded, out eFwUpgradeRejectReason reject)
        {
            var fileNameStrSize = (uint)pFileName.Length;
            var status = WiGigSDK110.IntelWiGigSdk_CmdStartDockFWUpgrade(SDK.WrapperHandle, hDockManagementHandle, slotId, pFileName, fileNameStrSize, bIsResetNeeded, out reject);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error starting dock firmware upgrade.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock firmware upgrade started successfully.", status);
            return true;
        }

        /// <summary>
        /// Subscribes a caller-supplied delegate that this class does not store; the caller must
        /// keep it referenced for as long as the subscription lasts. EnableFwUpgardeIndications
        /// subscribes this class's own handler instead.
        /// </summary>
        public bool SubscribeDockFwUpgradeStatus(IndDockFWUpgradeStatusChanged pCallback)
        {
            var status = WiGigSDK110.IntelWiGigSdk_SubscribeDockFWUpgradeStatus(SDK.WrapperHandle, pCallback);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error subscribing to dock firmware upgrade status callback.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock firmware upgrade status callback subscribed successfully.", status);
            return true;
        }

        /// <summary>
        /// Removes whichever firmware-upgrade callback is subscribed, whether it came from this
        /// method's counterpart or from EnableFwUpgardeIndications.
        /// </summary>
        public bool UnSubscribeDockFwUpgradeStatus()
        {
            var status = WiGigSDK110.IntelWiGigSdk_UnSubscribeDockFWUpgradeStatus(SDK.WrapperHandle);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error unsubscribing to dock firmware upgrade status callback.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock firmware upgrade status callback unsubscribed successfully.", status);
            return true;
        }

        public bool GetDockUserFWUpgradeEnable(IntPtr hDockManagementHandle, out eEnableDockUserFwUpgrade eEnableDockUserFwUpgrade)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetDockUserFWUpgradeEnable(SDK.WrapperHandle, hDockManagementHandle, out eEnableDockUserFwUpgrade);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting dock user fw upgrade enable.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Dock user fw upgarde enable retrieved successfully.", status);
            return true;
        }

        /// <summary>
        /// Polling alternative to the FwUpgradeStatusInd indication; it reports through out
        /// parameters only.
        /// </summary>
        public bool GetResultOfLastDockFWUpgrade(IntPtr hDockManagementHandle, out eDockUpgradeStatus pDockUpgradeStatus, out uint pProgress)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetResultOfLastDockFWUpgrade(SDK.WrapperHandle, hDockManagementHandle, out pDockUpgradeStatus, out pProgress);

            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting result of last dock FW upgrade.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Result of last dock FW upgrade retrieved successfully.", status);
            return true;
        }

        public bool GetFwUpdateRequired(out eFwUpdateRequiredType fwUpdateRequiredType)
        {
            var status = WiGigSDK110.IntelWiGigSdk_GetFwUpdateRequired(SDK.WrapperHandle, out fwUpdateRequiredType);
            if (status != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
            {
                SetLastError(SDKWPFWrapperStatus.FAILED, "Error getting fw update required result.", status);
                return false;
            }

            SetLastError(SDKWPFWrapperStatus.SUCCESS, "Result of fw update required retrieved successfully.", status);
            return true;
        }

        #endregion

        #endregion

        #region Indication functions

        /// <summary>
        /// Subscribes FwUpgradeStatusInd, which writes UpgradeStatus and Progress. If the call
        /// throws, the subscription is removed and WIGIG_STATUS_FAILURE is returned; no
        /// SetLastError runs on either path.
        /// </summary>
        public WIGIG_STATUS EnableFwUpgardeIndications()
        {
            var status = WIGIG_STATUS.WIGIG_STATUS_FAILURE;
            try
            {
                status = WiGigSDK110.IntelWiGigSdk_SubscribeDockFWUpgradeStatus(SDK.WrapperHandle,
                    _fFwUpgradeStatusInd);
            }
            catch
            {
                DisableFwUpgardeIndications();
            }
            return status;
        }

        /// <summary>
        /// Registers all eight indication callbacks in one struct. If building it throws (for
        /// example a null constructor delegate, which GetFunctionPointerForDelegate rejects), every
        /// callback is unsubscribed and WIGIG_STATUS_FAILURE is returned.
        /// </summary>
        public WIGIG_STATUS EnableIndications(bool allowScanResults)
        {
            var status = WIGIG_STATUS.WIGIG_STATUS_FAILURE;
            try
            {
                // With allowScanResults false the scan slot is IntPtr.Zero, so scan indications
                // are not delivered while numOfCallbacks stays at 8, the count of pointer fields
                // set here.
                var callbacks = new CallbackStruct
                {
                    fAppScanResultsUpdateCallback =
                        allowScanResults
                            ? Marshal.GetFunctionPointerForDelegate(_fAppScanResultsUpdateCallback)
                            : IntPtr.Zero,
                    fAppStatusUpdateCallback = Marshal.GetFunctionPointerForDelegate(_fAppStatusUpdateCallback),
                    fAppWpsUpdateCallback = Marshal.GetFunctionPointerForDelegate(_fAppWpsKeyRequestedUpdateCallback),
                    fAppRfUpdateCallback = Marshal.GetFunctionPointerForDelegate(_fAppDeviceRfStateUpdateCallback),
                    fAppDockConfigChangeCallback = Marshal.GetFunctionPointerForDelegate(_fAppDockConfigCallback),
                    fAppLinkConditionChangeCallback =
                        Marshal.GetFunctionPointerForDelegate(_fAppLinkConditionChangeCallback),
                    fAppFwUpdateRequiredCallback = Marshal.GetFunctionPointerForDelegate(_fFwUpdateRequiredCallback),
                    fAppOobStateChangeCallback = Marshal.GetFunctionPointerForDelegate(_fAppOobStateChangeCallback),
                    numOfCallbacks = 8
                };

                // The returned status is handed back as is, and SetLastError is not called, so
                // failures show only in the return value.
                status = WiGigSDK110.IntelWiGigSdk_SubscribeCallbacks(SDK.WrapperHandle,
                    ref callbacks);
            }
            catch
            {
                // Runs only on an exception, never on a non-success status from the subscribe
                // call.
                DisableIndications();
            }
            return status;
        }

        /// <summary>
        /// Returns false for any non-success status without recording it; Fini calls this and
        /// ignores the result.
        /// </summary>
        public bool DisableFwUpgardeIndications()
        {
            return WiGigSDK110.IntelWiGigSdk_UnSubscribeDockFWUpgradeStatus(SDK.WrapperHandle) ==
                   WIGIG_STATUS.WIGIG_STATUS_SUCCESS;
        }

        /// <summary>
        /// Removes every callback registered by EnableIndications in one SDK call.
        /// </summary>
        public bool DisableIndications()
        {
            return WiGigSDK110.IntelWiGigSdk_UnSubscribeAllCallbacks(SDK.WrapperHandle) ==
                   WIGIG_STATUS.WIGIG_STATUS_SUCCESS;
        }

        #endregion

        #region Indication callbacks
        /// <summary>
        /// SizeParamIndex = 0 makes the marshaller size arr from numOfEntries, so the new
        /// collection holds exactly the reported peers.
        /// </summary>
        private void DeviceScanResultsInd(
            byte numOfEntries, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] ScanPeerSdk[] arr)
        {
            ScanResults = new ObservableCollection<ScanPeerSdk>(arr);
            SingletonLogger.Instance.Debug(string.Format("ScanResults notification brings {0} peers.", ScanResults.Count));
        }

        /// <summary>
        /// This runs on whatever thread the driver uses for indications. DockConfigProperties acts
        /// as a list of pending changes: each notification removes one matching entry. When the
        /// last entry is removed, DockSettingsAutoResetEvent is signalled.
        /// </summary>
        private void DockConfigInd(eDockConfigChangeSdk dockConfigChangeSdk)
        {
            // Published before the pending-list check, so listeners on DockConfigChangeSdk see
            // every change kind, including those not listed in DockConfigProperties.
            DockConfigChangeSdk = dockConfigChangeSdk;

            if (DockConfigProperties != null)
            {
                // Indications for kinds not in the list leave it untouched; Remove drops only the
                // first matching occurrence.
                if (DockConfigProperties.Contains(dockConfigChangeSdk))
                {
                    DockConfigProperties.Remove(dockConfigChangeSdk);

                    // Only the notification that removes the last listed change signals the event,
                    // so one that arrives while the list is already empty cannot release the next
                    // Wait before its own changes are reported.
                    if (DockConfigProperties.Count == 0)
                    {
                        DockSettingsAutoResetEvent.Set();
                    }
                }
            }

            // Checked independently of the pending list, so a password change sets
            // PasswordSettingsAutoResetEvent even when DockConfigProperties is null; if it was
            // also the last listed entry, both events are set.
            if (dockConfigChangeSdk == eDockConfigChangeSdk.SDK_DOCK_CONFIG_CHANGE_USER_PASSWORD)
            {
                PasswordSettingsAutoResetEvent.Set();
            }
        }

        /// <summary>
        /// Progress is assigned after UpgradeStatus, so a listener reacting to the UpgradeStatus
        /// change still reads the previous Progress.
        /// </summary>
        private void FwUpgradeStatusInd(eDockUpgradeStatus upgradeStatus, uint progress)
        {
            UpgradeStatus = upgradeStatus;
            Progress = progress;
        }

        /// <summary>
        /// Quality is set before performance, so a PeerSignalQuality listener still sees the
        /// previous PerformanceQuality.
        /// </summary>
        private void AppLinkConditionChangeInd(uint peerSignalQuality,
            ePerformanceQualitySdk performanceQuality)
        {
            PeerSignalQuality = peerSignalQuality;
            PerformanceQuality = performanceQuality;
        }

        /// <summary>
        /// The order matters to listeners: WiGigStatus changes first, then WrapperStatus, then
        /// ErrorString, so a handler on WrapperStatus sees the new raw status but the previous
        /// message. Every call also writes a debug log line.
        /// </summary>
        protected void SetLastError(SDKWPFWrapperStatus status, string errorString, WIGIG_STATUS wigigStatus)
        {
            WiGigStatus = wigigStatus;
            WrapperStatus = status;
            ErrorString = errorString;
            SingletonLogger.Instance.Debug(
                $"LastApiInfo: wrapperStatus='{status}', infoString='{errorString}', wigigStatus='{wigigStatus}'");
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised on whichever thread changed the property, which for indications and the
        /// WiGigSdkVersion task is not the caller's thread.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call makes raising with no subscribers a no-op.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion
	}
}
