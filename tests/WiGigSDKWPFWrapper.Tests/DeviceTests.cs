/*
 * xUnit tests of device-level wrapper calls: state and reason, identity and renaming, RF control,
 * diagnostics, and the OOB and firmware-update-required flags that come from the World constructor
 * options. Each test starts the wrapper with Init on a fresh World and checks results through
 * return values and AssertLast.
 */
using WiGigSDK110Control;
using Xunit;

namespace WiGigSDKWPFWrapper.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void DeviceStatusGivesStateAndReason()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                // Right after Init the device is SCANNING with the initial-state reason.
                Assert.Equal(eWiGigFsmStateSdk.SDK_WIGIGFSM_STATE_SCANNING, wrapper.GetDeviceStatus(out var reason));
                Assert.Equal(eCurrentStateReasonSdk.SDK_CURRENT_STATE_REASON_INITIAL_STATE, reason);
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Getting device status succeeded.");

                // Switching RF off from software stops the state machine. GetDeviceStatusReason
                // and GetDeviceStatusInfo then agree on STOPPED with the RF-off reason.
                Assert.True(wrapper.ControlRfState(eSdkRfStateSdk.WIGIG_SDK_RF_STATE_RF_OFF, eSdkRfCmdSourceSdk.SDK_RF_SOURCE_SW));
                Assert.Equal(eCurrentStateReasonSdk.SDK_CURRENT_STATE_REASON_REQUESTED_RF_OFF_IND, wrapper.GetDeviceStatusReason());
                Assert.True(wrapper.GetDeviceStatusInfo(out var status, out reason));
                Assert.Equal(eWiGigFsmStateSdk.SDK_WIGIGFSM_STATE_STOPPED, status);
                Assert.Equal(eCurrentStateReasonSdk.SDK_CURRENT_STATE_REASON_REQUESTED_RF_OFF_IND, reason);
            }
        }

        [Fact]
        public void DeviceInfoGivesTheStationAndSetDeviceNameRenamesIt()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                var info = wrapper.GetDeviceInfo();
                // Element 0 of the returned array is the boxed status, compared directly against
                // the enum value.
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, info[0]);
                var station = (StationBasicInfoSdk)info[1];
                Assert.Equal("Laptop", World.Name(station));
                Assert.Equal(new byte[] { 2, 0, 0, 0, 1, 1 }, station.macAddress);
                Assert.Equal(eDeviceTypeSdk.SDK_DEVICE_TYPE_NB, station.deviceType);

                // The new name shows up in the next GetDeviceInfo call.
                Assert.True(wrapper.SetDeviceName("Studio-Laptop"));
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Device Name set successfully.");
                Assert.Equal("Studio-Laptop", World.Name((StationBasicInfoSdk)wrapper.GetDeviceInfo()[1]));
            }
        }

        [Fact]
        public void ControlRfStateSwitchesRfOffAndOn()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                // The command source is reported back as the RF switch reason, so an airplane-mode
                // off reads as SDK_RF_SWITCH_AIRPLANE_MODE.
                Assert.True(wrapper.ControlRfState(eSdkRfStateSdk.WIGIG_SDK_RF_STATE_RF_OFF, eSdkRfCmdSourceSdk.SDK_RF_SOURCE_AIRPLANE_MODE));
                Assert.True(wrapper.GetDeviceRfState(out var state, out var rfSwitch));
                Assert.Equal(eSdkRfStateSdk.WIGIG_SDK_RF_STATE_RF_OFF, state);
                Assert.Equal(eSdkRfSwitchSdk.SDK_RF_SWITCH_AIRPLANE_MODE, rfSwitch);

                // Turning RF back on from software clears the switch reason to NULL_REASON.
                Assert.True(wrapper.ControlRfState(eSdkRfStateSdk.WIGIG_SDK_RF_STATE_RF_ON, eSdkRfCmdSourceSdk.SDK_RF_SOURCE_SW));
                Assert.True(wrapper.GetDeviceRfState(out state, out rfSwitch));
                Assert.Equal(eSdkRfStateSdk.WIGIG_SDK_RF_STATE_RF_ON, state);
                Assert.Equal(eSdkRfSwitchSdk.SDK_RF_SWITCH_NULL_REASON, rfSwitch);
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Got RF state successfully.");
            }
        }

        [Fact]
        public void DeviceDiagnosticsGivesTheTemperatures()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                Assert.True(wrapper.GetDeviceDiagnostics(out var diagnostics));
                Assert.Equal(45, diagnostics.R_Temperature);
                Assert.Equal(52, diagnostics.M_Temperature);
            }
        }

        [Fact]
        public void OobStateAndFwUpdateRequiredComeFromTheAdapter()
        {
            // The World options set the adapter's OOB and firmware-update states, which the two
            // getters below report as true and LEGACY_MODE.
            using (var world = new World(oob: "enabled", fwUpdate: "legacy"))
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                Assert.True(wrapper.GetOobState());
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Got OOB state successfully.");
                Assert.True(wrapper.GetFwUpdateRequired(out var required));
                Assert.Equal(eFwUpdateRequiredType.FW_UPDATE_REQUIRED_LEGACY_MODE, required);
            }
        }

        [Fact]
        public void OobStateIsFalseWhenDisabledAndTrueDuringPowerUpWithoutAnOutcome()
        {
            using (var world = new World())
            {
                Assert.True(world.Wrapper.Init());
                // With no OOB option the state reads false, and the call still records its own
                // success message.
                Assert.False(world.Wrapper.GetOobState());
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Got OOB state successfully.");
            }
            using (var world = new World(oob: "powerup"))
            {
                Assert.True(world.Wrapper.Init());
                // During power-up the result is true, but the last message is still the one from
                // Init, so this path records no outcome of its own.
                Assert.True(world.Wrapper.GetOobState());
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "WiGig SDK initialized successfully.");
            }
        }
    }
}
