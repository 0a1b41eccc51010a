/*
 * WG_IPC_TYPE_NAMED_PIPES is 0, WG_IPC_TYPE_SOCKECTS 1, WG_IPC_TYPE_COUNT 2.
 */
namespace WiGigSDKWPFWrapper
{
    public enum WG_IPC_TYPE : int
    {
        WG_IPC_TYPE_NAMED_PIPES = 0,
        WG_IPC_TYPE_SOCKECTS,
        WG_IPC_TYPE_COUNT
    }
}
