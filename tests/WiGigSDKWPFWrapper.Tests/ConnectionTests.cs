/*
 * xUnit tests of the connection side of the wrapper. Each test builds a World inside using, takes
 * its Wrapper and calls Init, then drives scan, connect, WPS, profile or hub-read commands. After
 * each step it asserts the return values, the state and reason from GetDeviceStatus and, through
 * AssertLast, the wrapper status, native status and message expected after the last call. The
 * scenario holds two docks: Desk-Dock, which connects directly with quality 80, and Lab-Dock, with
 * quality 35, which waits for World.LabDockPin.
 */
using System.Linq;
using WiGigSDK110Control;
using Xunit;

namespace WiGigSDKWPFWrapper.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void DiscoverableTogglesAndScanListsTheDocksInRange()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                // Becoming discoverable and then aborting it both succeed, and the scan below
                // still works afterwards.
                Assert.True(wrapper.CmdBecomeDiscoverable());
                Assert.True(wrapper.CmdAbortDiscoverable());

                var peers = wrapper.GetScanResults();
                // The success message includes the count, Count=2 here, which matches the two
                // docks in range.
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Scan results read successfully. Count=2");
                Assert.Equal(new[] { "Desk-Dock", "Lab-Dock" }, peers.Select(peer => World.Name(peer.stationBasicInfo)));
                // Peers keep the scan order Desk-Dock then Lab-Dock, so the qualities 80 and 35
                // line up index by index.
                Assert.Equal(new uint[] { 80, 35 }, peers.Select(peer => peer.signalQuality));
                Assert.Equal(World.LabDock, peers[1].stationBasicInfo.macAddress);
            }
        }

        [Fact]
        public void ConnectGivesConnectionInfoAndDisconnectEndsIt()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                // Desk-Dock needs no PIN, so connecting to it goes straight to CONNECTED with a
                // succeeded-to-connect reason.
                Assert.True(wrapper.CmdConnect(World.DeskDock));
                Assert.Equal(eWiGigFsmStateSdk.SDK_WIGIGFSM_STATE_CONNECTED, wrapper.GetDeviceStatus(out var reason));
                Assert.Equal(eCurrentStateReasonSdk.SDK_CURRENT_STATE_REASON_SUCCEED_TO_CONNECT, reason);

                var dock = wrapper.GetCurrentConnectionInfo(out var quality, out var performance, out var channel, out var alwaysManual);
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Connection info read successfully.");
                Assert.Equal("Desk-Dock", World.Name(dock));
                Assert.Equal(80u, quality);
                Assert.Equal(ePerformanceQualitySdk.SDK_PERFORMANCE_QUALITY_GOOD, performance);
                Assert.Equal(eChannels.CHANNELS_1, channel);
                Assert.False(alwaysManual);
                // The single-value signal query gives the same 80 that the connection info
                // reported.
                Assert.Equal(80u, wrapper.GetCurrentSignalQuality());

                // The last attempt is returned as the dock's info, and the report of success or
                // failure comes back in the out struct.
                Assert.Equal("Desk-Dock", World.Name(wrapper.GetResultsOfLastConnectionAttempt(out var attempt)));
                Assert.Equal(eConnectionReportSdk.SDK_CONNECTION_REPORT_SUCCESSFUL, attempt.connectionReport);
                Assert.Equal(eSuccessfulConnectionReportSdk.SDK_SUCCESSFUL_CONNECTION_REPORT_SUCCESS, attempt.successfulConnectionReport);

                // After a disconnect the device goes back to SCANNING with an
                // application-requested reason.
                Assert.True(wrapper.CmdDisconnect(World.DeskDock));
                Assert.Equal(eWiGigFsmStateSdk.SDK_WIGIGFSM_STATE_SCANNING, wrapper.GetDeviceStatus(out reason));
                Assert.Equal(eCurrentStateReasonSdk.SDK_CURRENT_STATE_REASON_REQUESTED_BY_APPLICATION, reason);
                // A 0 here means the read failed, not that the signal is weak: the next assertion
                // shows FAILED with WRONG_STATE once no dock is connected.
                Assert.Equal(0u, wrapper.GetCurrentSignalQuality());
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_WRONG_STATE, "Error reading signal quality.");
            }
        }

        [Fact]
        public void ConnectFailsForAnUnknownDockAndWithRfOff()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                // A MAC that was not among the scanned docks fails with DEVICE_NOT_FOUND.
                Assert.False(wrapper.CmdConnect(new byte[] { 2, 0, 0, 0, 0, 0x0c }));
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_DEVICE_NOT_FOUND, "Error connecting.");

                Assert.True(wrapper.ControlRfState(eSdkRfStateSdk.WIGIG_SDK_RF_STATE_RF_OFF, eSdkRfCmdSourceSdk.SDK_RF_SOURCE_SW));
                // With RF switched off, even a known dock fails, this time with WRONG_STATE. The
                // message is the same as for the unknown dock, so only WiGigStatus tells the two
                // cases apart.
                Assert.False(wrapper.CmdConnect(World.DeskDock));
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_WRONG_STATE, "Error connecting.");
            }
        }

        [Fact]
        public void ProvisioningCodeCompletesAConnectionThatAsksForAPin()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                // Lab-Dock stops in CONNECTING with a pending WPS PIN request until a provisioning
                // code is given.
                Assert.True(wrapper.CmdConnect(World.LabDock));
                Assert.Equal(eWiGigFsmStateSdk.SDK_WIGIGFSM_STATE_CONNECTING, wrapper.GetDeviceStatus(out _));
                Assert.True(wrapper.GetWpsStatus(out var action, out var wps));
                Assert.Equal(eWpsRequestActionSdk.SDK_WPS_ACTION_PIN, action);
                Assert.Equal(eWpsStatusSdk.SDK_WPS_STATUS_PENDING, wps);

                // The correct code completes the connection within this call: the state reads
                // CONNECTED and WPS reads SUCCESSFUL right afterwards.
                Assert.True(wrapper.SetProvisioningCode(World.LabDockPin));
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Provisioning code updated successfully.");
                Assert.Equal(eWiGigFsmStateSdk.SDK_WIGIGFSM_STATE_CONNECTED, wrapper.GetDeviceStatus(out _));
                Assert.True(wrapper.GetWpsStatus(out _, out wps));
                Assert.Equal(eWpsStatusSdk.SDK_WPS_STATUS_SUCCESSFUL, wps);
            }
        }

        [Fact]
        public void WrongPinStaysPendingAndCancelFailsTheAttempt()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                Assert.True(wrapper.CmdConnect(World.LabDock));
                // A wrong code still returns true. The attempt stays open, with WPS at
                // WRONG_PIN_STILL_PENDING and the device in CONNECTING, so another code could be
                // tried.
                Assert.True(wrapper.SetProvisioningCode(11111111));
                Assert.True(wrapper.GetWpsStatus(out _, out var wps));
                Assert.Equal(eWpsStatusSdk.SDK_WPS_STATUS_WRONG_PIN_STILL_PENDING, wps);
                Assert.Equal(eWiGigFsmStateSdk.SDK_WIGIGFSM_STATE_CONNECTING, wrapper.GetDeviceStatus(out _));

                // Cancelling records the attempt as failed by user WPS cancel, and the device
                // returns to SCANNING.
                Assert.True(wrapper.CmdCancelProvisioningProcess());
                Assert.Equal("Lab-Dock", World.Name(wrapper.GetResultsOfLastConnectionAttempt(out var attempt)));
                Assert.Equal(eConnectionReportSdk.SDK_CONNECTION_REPORT_FAILED, attempt.connectionReport);
                Assert.Equal(eFailedConnectionReportSdk.SDK_FAILED_CONNECTION_REPORT_USER_CANCEL_WPS, attempt.failedConnectionReport);
                Assert.Equal(eWiGigFsmStateSdk.SDK_WIGIGFSM_STATE_SCANNING, wrapper.GetDeviceStatus(out _));
            }
        }

        [Fact]
        public void StoredProfilesFollowConnectionsUpdatesAndRemovals()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                Assert.True(wrapper.CmdConnect(World.DeskDock));
                // Disconnecting keeps the Desk-Dock profile, so both docks are listed, in the
                // order they were connected.
                Assert.True(wrapper.CmdDisconnect(World.DeskDock));
                Assert.True(wrapper.CmdConnect(World.LabDock));
                Assert.True(wrapper.SetProvisioningCode(World.LabDockPin));
                Assert.Equal(new[] { "Desk-Dock", "Lab-Dock" }, wrapper.GetStoredProfiles().Select(profile => World.Name(profile.baseInfo)));

                // With false and true, the updated profile reads back as manual connect mode with
                // the long auto-connect range, as the asserts below check.
                Assert.True(wrapper.UpdateConnectionProfile(World.LabDock, false, true));
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Profile updated successfully.");
                var connected = wrapper.GetCurrentConnectedProfile();
                Assert.Equal("Lab-Dock", World.Name(connected.baseInfo));
                Assert.Equal(eDeviceConnectModeSdk.SDK_DEVICE_CONNECT_MODE_MANUAL, connected.dynInfo.userDefinedInfo.connectMode);
                Assert.Equal(eDeviceAutoConnectRangeSdk.SDK_DEVICE_AUTO_CONNECT_RANGE_LONG, connected.autoConnectRange);
                // The overload with an out parameter reports success as a bool instead of
                // returning the profile.
                Assert.True(wrapper.GetCurrentConnectedProfile(out connected));
                Assert.Equal(eDeviceConnectModeSdk.SDK_DEVICE_CONNECT_MODE_MANUAL, wrapper.GetStoredProfiles()[1].dynInfo.userDefinedInfo.connectMode);

                // A profile can be removed only once. The second removal fails with ID_NOT_FOUND.
                Assert.True(wrapper.RemoveConnectionProfile(World.DeskDock));
                Assert.Equal(new[] { "Lab-Dock" }, wrapper.GetStoredProfiles().Select(profile => World.Name(profile.baseInfo)));
                Assert.False(wrapper.RemoveConnectionProfile(World.DeskDock));
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_ID_NOT_FOUND, "Failed to remove profile.");
            }
        }

        [Fact]
        public void MstHubDpcdReadReadsTheConnectedDock()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                Assert.True(wrapper.CmdConnect(World.DeskDock));
                // The result is an array whose second element holds the bytes read. Its length
                // matches the requested count of 4, and all four bytes are zero here.
                var read = wrapper.MstHubDpcdRead(0x200, 4);
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "MstHub info has readed successfully.");
                Assert.Equal(new byte[4], read[1]);
            }
        }
    }
}
