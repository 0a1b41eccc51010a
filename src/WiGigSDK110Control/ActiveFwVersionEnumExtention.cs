/*
 * Maps an eActiveFwVersion value to a short lowercase label for display.
 */
namespace WiGigSDK110Control
{
    public static class ActiveFwVersionEnumExtention
    {
        public static string ToFriendlyName(this eActiveFwVersion value)
        {
            // The four named members get fixed labels. Any other value, including an undefined one
            // cast from an int, falls to default and comes back as its decimal number; a value of
            // 7 returns "7".
            switch (value)
            {
                case eActiveFwVersion.ACTIVE_FW_VERSION_MAIN:
                    return "main";
                case eActiveFwVersion.ACTIVE_FW_VERSION_FACTORY:
                    return "factory";
                case eActiveFwVersion.ACTIVE_FW_VERSION_DDR:
                    return "dynamic";
                case eActiveFwVersion.ACTIVE_FW_VERSION_PCI:
                    return "pci";
                default:
                    return ((int)value).ToString();
            }
        }
    }
}
