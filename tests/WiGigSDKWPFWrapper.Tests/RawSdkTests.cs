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
                var handle = sdk.WrapperHandle;
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_GetDllVersion(out var versions));
                Assert.Equal("2.0.41.3", versions.swReleaseVersion.ToString());

                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_CmdConnect(handle, World.DeskDock));
                var manual = new UserDefinedInfo { connectMode = eDeviceConnectModeSdk.SDK_DEVICE_CONNECT_MODE_MANUAL };
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_UpdateConnectionProfile(handle, World.DeskDock, ref manual));
                var profiles = new StationProfileSdk[4];
                var count = profiles.Length;
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_GetStoredProfiles(handle, profiles, ref count));
                Assert.Equal(1, count);
                Assert.Equal(eDeviceConnectModeSdk.SDK_DEVICE_CONNECT_MODE_MANUAL, profiles[0].dynInfo.userDefinedInfo.connectMode);

                var written = new byte[] { 1, 2, 3, 4 };
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_MstHubDpcdWrite(handle, 0x2000, 4, written));
                var read = new byte[4];
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, WiGigSDK110.IntelWiGigSdk_MstHubDpcdRead(handle, 0x2000, 4, read));
                Assert.Equal(written, read);
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, sdk.Finalize());
            }
        }
    }
}
