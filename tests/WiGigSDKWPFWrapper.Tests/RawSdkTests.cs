/*
 * Calls SDK entry points that the wrapper has no method for, through the static WiGigSDK110
 * imports and the handle that a bare WiGigSDK110 gets from Initialize. The first test covers
 * adapter-level calls: versions, connecting, updating a profile and a DPCD write and read-back.
 * The second covers dock management through a session handle, and the third checks that dock
 * button presses reach callbacks registered as native function pointers. Each test opens a World
 * only for its environment setup and ends with Finalize.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using WiGigSDK110Control;
using Xunit;

namespace WiGigSDKWPFWrapper.Tests
{
    public class RawSdkTests
    {
        [Fact]
        public void AdapterCallsWithNoWrapperMethodWork()
        {
            using (new World())
            {
                var sdk = new WiGigSDK110();
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, sdk.Initialize());
                // WrapperHandle is the session handle that every following raw call takes as its
                // first argument.
                var handle = sdk.WrapperHandle;
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_GetDllVersion(out var versions));
                Assert.Equal("2.0.41.3", versions.swReleaseVersion.ToString());

                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_CmdConnect(handle, World.DeskDock));
                var manual = new UserDefinedInfo { connectMode = eDeviceConnectModeSdk.SDK_DEVICE_CONNECT_MODE_MANUAL };
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_UpdateConnectionProfile(handle, World.DeskDock, ref manual));
                // GetStoredProfiles takes a caller-sized array and a count by ref: count goes in
                // as the capacity, 4, and comes back as the number of stored profiles, 1 after the
                // single connect.
                var profiles = new StationProfileSdk[4];
                var count = profiles.Length;
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_GetStoredProfiles(handle, profiles, ref count));
                Assert.Equal(1, count);
                Assert.Equal(eDeviceConnectModeSdk.SDK_DEVICE_CONNECT_MODE_MANUAL, profiles[0].dynInfo.userDefinedInfo.connectMode);

                var written = new byte[] { 1, 2, 3, 4 };
                // The read uses the same address and length as the write, so the round trip must
                // return exactly the written bytes.
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_MstHubDpcdWrite(handle, 0x2000, 4, written));
                var read = new byte[4];
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_MstHubDpcdRead(handle, 0x2000, 4, read));
                Assert.Equal(written, read);
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, sdk.Finalize());
            }
        }

        [Fact]
        public void DockCallsWithNoWrapperMethodWork()
        {
            using (new World())
            {
                var sdk = new WiGigSDK110();
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, sdk.Initialize());
                var handle = sdk.WrapperHandle;
                // The out parameter dock receives the session handle that every dock call below
                // passes alongside the SDK handle.
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_InitializeDockManagementSession(handle, World.DeskDock, new byte[0], 0, ePasswordType.PASSWORD_TYPE_IT, out var dock));
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_GetDockVersionInfo(handle, dock, out var version));
                Assert.Equal("5.2.0.117", version.CurrentFwVersion.ToString());
                Assert.Equal("STUB-SKU-01", version.OemSkuId);
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_GetDockFWUpgradeStatus(handle, dock, out var upgrade));
                Assert.Equal(eDockUpgradeStatus.DOCK_UPGRADE_STATUS_NOT_STARTED_FROM_LAST_POWER_UP, upgrade);

                var metaData = Encoding.ASCII.GetBytes("asset 4711");
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_SetDockITMetaData(handle, dock, metaData, (uint)metaData.Length));
                // The 4-byte buffer is smaller than the 10 bytes of "asset 4711". The getter
                // therefore fails with BUFFER_TOO_SHORT and writes the needed size into length,
                // and the second call retries with a buffer of exactly that size.
                var buffer = new byte[4];
                var length = (uint)buffer.Length;
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_BUFFER_TOO_SHORT, WiGigSDK110.IntelWiGigSdk_GetDockITMetaData(handle, dock, buffer, ref length));
                Assert.Equal(10u, length);
                buffer = new byte[length];
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_GetDockITMetaData(handle, dock, buffer, ref length));
                Assert.Equal(metaData, buffer);

                // Both limits are set to true so that the restore to default settings can be seen
                // resetting them to false and emptying the IT metadata.
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_SetDockConnectionLimitation(handle, dock, true, true));
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_CmdDockRestoreToDefaultSettings(handle, dock));
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_GetDockConnectionLimitation(handle, dock, out var readOnly, out var alwaysManual));
                Assert.False(readOnly);
                Assert.False(alwaysManual);
                // length has to carry the capacity in again, because each call overwrites it with
                // the returned size.
                length = (uint)buffer.Length;
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_GetDockITMetaData(handle, dock, buffer, ref length));
                Assert.Equal(0u, length);

                // The factory-firmware restore is checked through a fresh version query, whose
                // ActiveFwVersion then reports the factory image.
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_CmdDockRestoreToFactoryFwVersion(handle, dock));
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_GetDockVersionInfo(handle, dock, out version));
                Assert.Equal(eActiveFwVersion.ACTIVE_FW_VERSION_FACTORY, version.ActiveFwVersion);
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, sdk.Finalize());
            }
        }

        [Fact]
        public void DockButtonsReachTheDockCallbacks()
        {
            using (new World())
            {
                var sdk = new WiGigSDK110();
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, sdk.Initialize());
                var handle = sdk.WrapperHandle;
                var told = new List<string>();
                // The lambdas are kept in locals and passed to GC.KeepAlive at the end, because
                // native code holds only the function pointers made from them and would otherwise
                // be left calling delegates that may already have been collected.
                DockIdentifyIndFunc identify = (ssidLength, ssid) => told.Add("identify " + Encoding.ASCII.GetString(ssid));
                DockWpsKeyRequestedFunc wps = (action, status, pin) => told.Add($"wps {action} {status} {pin}");
                // numOfCallbacks is 2, matching the two pointers filled in.
                var callbacks = new SdkDockCallbackData
                {
                    numOfCallbacks = 2,
                    fAppDockIdentifyCallback = Marshal.GetFunctionPointerForDelegate(identify),
                    fAppDockWpsUpdateCallback = Marshal.GetFunctionPointerForDelegate(wps)
                };
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_SubscribeDockCallbacks(handle, ref callbacks));
                // A short press before any connection is rejected with WRONG_STATE, and the same
                // press succeeds after CmdConnect to Desk-Dock.
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_WRONG_STATE, WiGigSDK110.IntelWiGigDock_ShortPress(handle));

                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_CmdConnect(handle, World.DeskDock));
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigDock_ShortPress(handle));
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigDock_LongPress(handle));
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigDock_OsdState(handle, true));
                // The three button calls leave exactly two entries: identify carries Desk-Dock's
                // name, and the WPS callback reports a push-button action with pin 0.
                Assert.Equal(new[] { "identify Desk-Dock", "wps SDK_WPS_ACTION_PBC SDK_WPS_STATUS_PENDING 0" }, told);
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, sdk.Finalize());
                GC.KeepAlive(identify);
                GC.KeepAlive(wps);
            }
        }
    }
}
