/*
 * Checks that ToFriendlyName gives labels to the four named firmware slots, with DDR shown as
 * "dynamic", and falls back to the number for any other value, so COUNT becomes "4".
 */
using WiGigSDK110Control;
using Xunit;

namespace WiGigSDKWPFWrapper.Tests
{
    public class DockInformationTests
    {
        [Fact]
        public void ToFriendlyNameLabelsEachSlotAndNumbersTheRest()
        {
            Assert.Equal("main", eActiveFwVersion.ACTIVE_FW_VERSION_MAIN.ToFriendlyName());
            Assert.Equal("factory", eActiveFwVersion.ACTIVE_FW_VERSION_FACTORY.ToFriendlyName());
            Assert.Equal("dynamic", eActiveFwVersion.ACTIVE_FW_VERSION_DDR.ToFriendlyName());
            Assert.Equal("pci", eActiveFwVersion.ACTIVE_FW_VERSION_PCI.ToFriendlyName());
            Assert.Equal("4", eActiveFwVersion.ACTIVE_FW_VERSION_COUNT.ToFriendlyName());
        }
    }
}
