/*
 * Drives the wrapper through one session and checks that SDK indications arrive both as calls to
 * the delegates World passes in, recorded in world.Told, and as PropertyChanged events, recorded
 * in world.Changed. The steps run in order: Init, enabling indications without and then with scan
 * results, a PIN connection to Lab-Dock, a dock password change, and finally disabling
 * indications, after which an RF change must reach no delegate.
 */
using WiGigSDK110Control;
using Xunit;

namespace WiGigSDKWPFWrapper.Tests
{
    public class IndicationTests
    {
        [Fact]
        public void IndicationsReachTheApplicationAndTheProperties()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, wrapper.EnableIndications(false));
                // With false no scan results are expected, so ScanResults stays null while the
                // four state indications below are still delivered.
                Assert.Null(wrapper.ScanResults);
                Assert.Contains("status SDK_WIGIGFSM_STATE_SCANNING SDK_CURRENT_STATE_REASON_INITIAL_STATE", world.Told);
                Assert.Contains("rf WIGIG_SDK_RF_STATE_RF_ON SDK_RF_SWITCH_NULL_REASON", world.Told);
                Assert.Contains("oob SDK_OOB_STATE_DISABLED", world.Told);
                Assert.Contains("fw update FW_UPDATE_REQUIRED_NOT_REQUIRED", world.Told);

                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, wrapper.EnableIndications(true));
                Assert.Equal(2, wrapper.ScanResults.Count);
                Assert.Contains("ScanResults", world.Changed);

                Assert.True(wrapper.CmdConnect(World.LabDock));
                Assert.Contains("wps SDK_WPS_ACTION_PIN SDK_WPS_STATUS_PENDING", world.Told);
                Assert.True(wrapper.SetProvisioningCode(World.LabDockPin));
                // The quality is asserted only after the PIN is supplied; 35 is the value given in
                // Lab-Dock's entry in World.Docks.
                Assert.Equal(35u, wrapper.PeerSignalQuality);
                Assert.Equal(ePerformanceQualitySdk.SDK_PERFORMANCE_QUALITY_INSUFFICIENT, wrapper.PerformanceQuality);
                Assert.Contains("PeerSignalQuality", world.Changed);
                Assert.Contains("PerformanceQuality", world.Changed);

                Assert.True(wrapper.SetDockUserPassword(World.DeskDock, "", "desk-secret"));
                Assert.Equal(eDockConfigChangeSdk.SDK_DOCK_CONFIG_CHANGE_USER_PASSWORD, wrapper.DockConfigChangeSdk);
                Assert.Contains("DockConfigChangeSdk", world.Changed);

                Assert.True(wrapper.DisableIndications());
                // Told is cleared so that the empty check after the RF change covers only what
                // arrives after DisableIndications.
                world.Told.Clear();
                Assert.True(wrapper.ControlRfState(eSdkRfStateSdk.WIGIG_SDK_RF_STATE_RF_OFF, eSdkRfCmdSourceSdk.SDK_RF_SOURCE_SW));
                Assert.Empty(world.Told);
            }
        }
    }
}
