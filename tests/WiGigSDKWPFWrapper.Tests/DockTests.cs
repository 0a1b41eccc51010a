/*
 * xUnit tests of dock management through the wrapper: opening and closing sessions, user and IT
 * passwords, reading and writing settings, read-only fields set from IT sessions, the
 * dock-settings event, version information, and firmware upgrade progress and failures. Started
 * gives an initialized wrapper with indications switched off, and OpenDesk opens a session to
 * Desk-Dock and returns its handle. A few steps call WiGigSDK110 entry points directly with
 * world.Handle, which changes the dock without going through the wrapper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WiGigSDK110Control;
using Xunit;

namespace WiGigSDKWPFWrapper.Tests
{
    public class DockTests
    {
        /// <summary>
        /// Asserts that opening succeeds, so a refused session fails the test right here. The
        /// returned handle is what every later dock call takes.
        /// </summary>
        private static IntPtr OpenDesk(World world, string password = "", ePasswordType type = ePasswordType.PASSWORD_TYPE_NO_PASSWORD)
        {
            Assert.True(world.Wrapper.InitializeDockManagementSession(World.DeskDock, password, type, out var dock));
            return dock;
        }

        /// <summary>
        /// The caller owns the returned World and disposes it through using.
        /// EnableIndications(false) returns a WIGIG_STATUS, which must be SUCCESS.
        /// </summary>
        private static World Started()
        {
            var world = new World();
            Assert.True(world.Wrapper.Init());
            Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, world.Wrapper.EnableIndications(false));
            return world;
        }

        [Fact]
        public void DockManagementSessionOpensAndCloses()
        {
            using (var world = Started())
            {
                var wrapper = world.Wrapper;
                var dock = OpenDesk(world);
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Dock management session initialized successfully.");
                Assert.True(wrapper.GetDockDeviceName(dock, out _, out var name));
                Assert.Equal("Desk-Dock", name);

                // Once the session is finalized, its handle is refused with
                // INVALID_DOCK_MGMT_HANDLE.
                Assert.True(wrapper.FinalizeDockManagementSession(dock));
                Assert.False(wrapper.GetDockDeviceName(dock, out _, out _));
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_INVALID_DOCK_MGMT_HANDLE, "Error getting dock device name.");
            }
        }

        [Fact]
        public void WrongPasswordIsRefusedAndAZeroHandleNeedsNoNativeCall()
        {
            using (var world = Started())
            {
                var wrapper = world.Wrapper;
                Assert.False(wrapper.InitializeDockManagementSession(World.DeskDock, "guess", ePasswordType.PASSWORD_TYPE_DOCK, out _));
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_INCORRECT_DOCK_MANAGEMENT_PASSWORD, "Error initializing dock managment session.");

                // A zero handle counts as success, and the unchanged AssertLast afterwards shows
                // that this call recorded no new status.
                Assert.True(wrapper.FinalizeDockManagementSession(IntPtr.Zero));
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_INCORRECT_DOCK_MANAGEMENT_PASSWORD, "Error initializing dock managment session.");
            }
        }

        [Fact]
        public void DockPasswordsDecideWhoMayManageTheDock()
        {
            using (var world = Started())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.GetDockUserPasswordStatus(World.DeskDock, out var passwordStatus));
                Assert.Equal(eUserPasswordStatus.USER_PASSWORD_NOT_SET, passwordStatus);

                // Setting the user password from an empty old one signals
                // PasswordSettingsAutoResetEvent. WaitOne(0) tests it without blocking and also
                // resets it.
                Assert.True(wrapper.SetDockUserPassword(World.DeskDock, "", "desk-secret"));
                Assert.True(wrapper.PasswordSettingsAutoResetEvent.WaitOne(0));
                Assert.True(wrapper.GetDockUserPasswordStatus(World.DeskDock, out passwordStatus));
                Assert.Equal(eUserPasswordStatus.USER_PASSWORD_SET, passwordStatus);
                // Once a user password is set, a session without a password is refused, and only
                // the matching password with the dock type opens one.
                Assert.False(wrapper.InitializeDockManagementSession(World.DeskDock, "", ePasswordType.PASSWORD_TYPE_NO_PASSWORD, out _));
                OpenDesk(world, "desk-secret", ePasswordType.PASSWORD_TYPE_DOCK);

                var itPassword = new byte[] { (byte)'i', (byte)'t' };
                // The IT password is set through the native entry point with an empty old password
                // of length 0 and the 2-byte new one. The wrapper is bypassed, so its password
                // event stays unsignaled.
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_SetDockITPassword(world.Handle, World.DeskDock, new byte[0], 0, itPassword, 2));
                Assert.False(wrapper.PasswordSettingsAutoResetEvent.WaitOne(0));
                // After that, an IT session with an empty password is refused and only "it" opens
                // one.
                Assert.False(wrapper.InitializeDockManagementSession(World.DeskDock, "", ePasswordType.PASSWORD_TYPE_IT, out _));
                OpenDesk(world, "it", ePasswordType.PASSWORD_TYPE_IT);
            }
        }

        [Fact]
        public void DockSettingsAreReadAndWritten()
        {
            using (var world = Started())
            {
                var wrapper = world.Wrapper;
                var dock = OpenDesk(world);
                Assert.True(wrapper.SetDockDeviceName(dock, false, "Meeting-Room"));
                Assert.True(wrapper.GetDockDeviceName(dock, out var readOnly, out var name));
                Assert.Equal("Meeting-Room", name);
                Assert.False(readOnly);

                Assert.True(wrapper.SetDockWpsMethod(dock, false, (uint)eWpsMethod.WPS_METHOD_PIN));
                Assert.True(wrapper.GetDockWpsMethod(dock, out _, out var method, out var allowed));
                Assert.Equal((uint)eWpsMethod.WPS_METHOD_PIN, method);
                Assert.Equal(3u, allowed);

                // The dock offers channels 1 through 4, and the preferred channel reads back as
                // the one just set.
                Assert.True(wrapper.SetDockPreferredChannel(dock, false, eChannels.CHANNELS_3));
                Assert.True(wrapper.GetDockChannelsInfo(dock, out _, out var channels, out var preferred));
                Assert.Equal(new[] { eChannels.CHANNELS_1, eChannels.CHANNELS_2, eChannels.CHANNELS_3, eChannels.CHANNELS_4 }, channels);
                Assert.Equal(eChannels.CHANNELS_3, preferred);

                Assert.True(wrapper.SetDockConnectionLimitation(dock, false, true));
                Assert.True(wrapper.GetDockConnectionLimitation(dock, out _, out var alwaysManual));
                Assert.True(alwaysManual);
                Assert.True(wrapper.SetDockPairingLimitation(dock, false, true));
                Assert.True(wrapper.GetDockPairingLimitation(dock, out _, out var alwaysPair));
                Assert.True(alwaysPair);
                Assert.True(wrapper.SetDockRestriction(dock, false, true));
                Assert.True(wrapper.GetDockRestrictionInfo(dock, out _, out var restricted));
                Assert.True(restricted);
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "Dock restriction info retrieved successfully.");
            }
        }

        [Fact]
        public void ItReadOnlyFieldsRefuseUserSessionsAndTheEventWaitsForEveryChange()
        {
            using (var world = Started())
            {
                var wrapper = world.Wrapper;
                // No IT password has been set at this point, so an IT session opens with an empty
                // password.
                var it = OpenDesk(world, "", ePasswordType.PASSWORD_TYPE_IT);
                var user = OpenDesk(world);
                // DockSettingsAutoResetEvent waits for every change in this list. It is signaled
                // only after both the name and the connection-limitation changes have happened,
                // and the pairing change, which is not listed, leaves it unsignaled.
                wrapper.DockConfigProperties = new List<eDockConfigChangeSdk>
                {
                    eDockConfigChangeSdk.SDK_DOCK_CONFIG_CHANGE_DEVICE_NAME,
                    eDockConfigChangeSdk.SDK_DOCK_CONFIG_CHANGE_CONNECTION_LIMITATION
                };
                // The true flag marks the name read-only for user sessions. That is why the user
                // session's rename below fails with WRITE_TO_USER_READ_ONLY_FIELD_ERROR and reads
                // back readOnly and "IT-Dock".
                Assert.True(wrapper.SetDockDeviceName(it, true, "IT-Dock"));
                Assert.False(wrapper.DockSettingsAutoResetEvent.WaitOne(0));
                Assert.True(wrapper.SetDockConnectionLimitation(it, true, true));
                Assert.True(wrapper.DockSettingsAutoResetEvent.WaitOne(0));
                Assert.True(wrapper.SetDockPairingLimitation(it, false, true));
                Assert.False(wrapper.DockSettingsAutoResetEvent.WaitOne(0));

                Assert.False(wrapper.SetDockDeviceName(user, false, "Mine"));
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_WRITE_TO_USER_READ_ONLY_FIELD_ERROR, "Error setting dock device name.");
                Assert.True(wrapper.GetDockDeviceName(user, out var readOnly, out var name));
                Assert.True(readOnly);
                Assert.Equal("IT-Dock", name);
            }
        }

        [Fact]
        public void DockInformationGivesVersionDiagnosticsAndUpgradePolicy()
        {
            using (var world = Started())
            {
                var wrapper = world.Wrapper;
                var dock = OpenDesk(world);
                // Element 0 is the status and element 1 the extended version struct. ddrFwVersion
                // prints in dotted form.
                var version = wrapper.GetDockVersion(dock);
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, version[0]);
                Assert.Equal("5.2.1.120", ((sDockVersionInfoEx)version[1]).ddrFwVersion.ToString());
                Assert.Equal("STUB-OEM", ((sDockVersionInfoEx)version[1]).OemId);

                Assert.True(wrapper.GetDockDiagnostics(dock, out var diagnostics));
                Assert.Equal(41, diagnostics.R_Temperature);
                Assert.Equal(48, diagnostics.M_Temperature);
                Assert.True(wrapper.GetDockUserFWUpgradeEnable(dock, out var enable));
                Assert.Equal(eEnableDockUserFwUpgrade.DOCK_USER_FW_UPGRADE_ENABLE, enable);
            }
        }

        [Fact]
        public void DockVersionFollowsTheActiveSlotIntoFactory()
        {
            using (var world = Started())
            {
                var wrapper = world.Wrapper;
                var dock = OpenDesk(world);
                // GetDockVersionInfo gives the active slot's version. After the native restore to
                // factory firmware, both the string and ActiveFwVersion follow the factory slot.
                Assert.Equal("5.2.0.117", wrapper.GetDockVersionInfo(dock));
                Assert.Equal("main", ((sDockVersionInfoEx)wrapper.GetDockVersion(dock)[1]).ActiveFwVersion.ToFriendlyName());

                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_CmdDockRestoreToFactoryFwVersion(world.Handle, dock));
                Assert.Equal("5.0.0.88", wrapper.GetDockVersionInfo(dock));
                Assert.Equal("factory", ((sDockVersionInfoEx)wrapper.GetDockVersion(dock)[1]).ActiveFwVersion.ToFriendlyName());
            }
        }

        [Fact]
        public void DockFirmwareUpgradeReportsItsProgressToTheEnd()
        {
            // A temporary file of 300000 zero bytes serves as the package, and the finally block
            // deletes it even when an assertion fails.
            var pack = Path.GetTempFileName();
            File.WriteAllBytes(pack, new byte[300000]);
            try
            {
                using (var world = Started())
                {
                    var wrapper = world.Wrapper;
                    var dock = OpenDesk(world);
                    // DockPackage points at a file ending in Dock_Image.pack by default.
                    Assert.EndsWith("Dock_Image.pack", wrapper.DockPackage);
                    var seen = new List<string>();
                    wrapper.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == "Progress")
                            seen.Add($"{wrapper.UpgradeStatus} {wrapper.Progress}");
                    };
                    // Indications must be enabled before starting. The whole progress run is
                    // already recorded when CmdStartDockFwUpgrade returns, from STARTED 0 to
                    // RESETING_DEVICE 100.
                    Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, wrapper.EnableFwUpgardeIndications());
                    Assert.True(wrapper.CmdStartDockFwUpgrade(dock, eFwSlotId.FW_SLOT_ID_CURRENT, pack, true, out _));
                    Assert.Equal("DOCK_UPGRADE_STATUS_STARTED 0", seen.First());
                    Assert.Contains("DOCK_UPGRADE_STATUS_FILE_TRANSFER 21", seen);
                    Assert.Equal("DOCK_UPGRADE_STATUS_RESETING_DEVICE 100", seen.Last());
                    // The last result matches the final progress event: RESETING_DEVICE at 100.
                    Assert.True(wrapper.GetResultOfLastDockFWUpgrade(dock, out var status, out var progress));
                    Assert.Equal(eDockUpgradeStatus.DOCK_UPGRADE_STATUS_RESETING_DEVICE, status);
                    Assert.Equal(100u, progress);

                    // With upgrade indications disabled, no Progress change is raised, but a
                    // subscribed callback still receives each progress value, ending at 100.
                    Assert.True(wrapper.DisableFwUpgardeIndications());
                    var told = new List<uint>();
                    IndDockFWUpgradeStatusChanged callback = (upgradeStatus, upgradeProgress) => told.Add(upgradeProgress);
                    Assert.True(wrapper.SubscribeDockFwUpgradeStatus(callback));
                    seen.Clear();
                    Assert.True(wrapper.CmdStartDockFwUpgrade(dock, eFwSlotId.FW_SLOT_ID_FACTORY, pack, false, out _));
                    Assert.Empty(seen);
                    Assert.Equal(100u, told.Last());

                    // After unsubscribing, the callback is not called again for a new upgrade.
                    Assert.True(wrapper.UnSubscribeDockFwUpgradeStatus());
                    told.Clear();
                    Assert.True(wrapper.CmdStartDockFwUpgrade(dock, eFwSlotId.FW_SLOT_ID_FACTORY, pack, false, out _));
                    Assert.Empty(told);
                    // Keeps the delegate reachable up to this point so it cannot be collected
                    // while it is still subscribed.
                    GC.KeepAlive(callback);
                }
            }
            finally
            {
                File.Delete(pack);
            }
        }

        [Fact]
        public void UpgradeFailsForAMissingFileAndAnInvalidSlot()
        {
            using (var world = Started())
            {
                var wrapper = world.Wrapper;
                var dock = OpenDesk(world);
                // A valid slot with a missing file fails with LOAD_FILE_FAILED.
                Assert.False(wrapper.CmdStartDockFwUpgrade(dock, eFwSlotId.FW_SLOT_ID_CURRENT, "/nonexistent/Dock_Image.pack", true, out _));
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_LOAD_FILE_FAILED, "Error starting dock firmware upgrade.");

                // With an invalid slot and the same missing file, the slot error is the one
                // reported, both as WiGigStatus and as the out reject reason.
                Assert.False(wrapper.CmdStartDockFwUpgrade(dock, eFwSlotId.FW_SLOT_ID_COUNT, "/nonexistent/Dock_Image.pack", true, out var reject));
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_FWU_INVALID_SLOT_ID, wrapper.WiGigStatus);
                Assert.Equal(eFwUpgradeRejectReason.FW_UPGRADE_REJECTED_INVALID_SLOT_ID, reject);
            }
        }
    }
}
