/*
 * Checks that the wrapper's version methods and properties report the versions the SDK returns
 * after Init.
 */
using System.Threading;
using Xunit;
using static WiGigSDKWPFWrapper.VersionInfo;

namespace WiGigSDKWPFWrapper.Tests
{
    public class VersionTests
    {
        [Fact]
        public void VersionsComeFromTheSdk()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                Assert.Equal("2.0.41.3", wrapper.GetVersionInfo());
                var versions = wrapper.GetVersion();
                // GetVersion returns an object array holding the status at index 0 and the
                // WiGigVersionsSdk struct at index 1.
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, versions[0]);
                Assert.Equal("1.10", ((WiGigVersionsSdk)versions[1]).sdkApiVersion.ToString());
                Assert.Equal("STUB-OEM", ((WiGigVersionsSdk)versions[1]).OemId);

                // WiGigSdkVersion is polled for up to 5000 ms rather than read once, since the
                // test allows it to be filled in after Init returns.
                Assert.True(SpinWait.SpinUntil(() => wrapper.WiGigSdkVersion.OemId == "STUB-OEM", 5000));
                Assert.Equal("WiGig SDK", wrapper.WiGigSdkVersion.swComponents[0].componentName);
                Assert.Equal(WiGigSDKWPFWrapper.GetWigigSdkDllVersion(), wrapper.WiGigSdkDllVersion);
            }
        }
    }
}
