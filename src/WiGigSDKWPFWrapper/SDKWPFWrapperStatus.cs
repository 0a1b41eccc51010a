/*
 * Wrapper call outcomes: SUCCESS is 0, FAILED 1, DEVICE_NOT_FOUND 2.
 */
namespace WiGigSDKWPFWrapper
{
    public enum SDKWPFWrapperStatus : int
    {
        SUCCESS = 0, 
        FAILED, 
        DEVICE_NOT_FOUND
    }
}
