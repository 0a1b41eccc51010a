/*
 * Covers the lifetime of the SDK session behind the wrapper and behind a bare WiGigSDK110. Init
 * opens the session and Fini closes it, calls made before Init or after Fini fail with
 * INVALID_HANDLE, and Init needs an adapter. World's devices argument sets the adapter list the
 * SDK sees, and AssertLast checks the wrapper status, SDK status and message recorded by the last
 * call.
 */
using System;
using WiGigSDK110Control;
using Xunit;

namespace WiGigSDKWPFWrapper.Tests
{
    public class SessionTests
    {
        [Fact]
        public void InitAndFiniOpenAndCloseTheSdkSession()
        {
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                world.AssertLast(SDKWPFWrapperStatus.SUCCESS, WIGIG_STATUS.WIGIG_STATUS_SUCCESS, "WiGig SDK initialized successfully.");
                Assert.True(wrapper.GetDeviceRfState(out _, out _));

                wrapper.Fini();
                Assert.False(wrapper.GetDeviceRfState(out _, out _));
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_INVALID_HANDLE, "Error getting RF State.");
            }
        }

        [Fact]
        public void InfraLoaderInitializesOnceWithAnExistingHandleAndFinalizes()
        {
            using (new World())
            {
                var sdk = new WiGigSDK110();
                // Initialize with an existing non-zero handle, 1, yields a non-zero WrapperHandle.
                // A second call with 2 keeps the first handle and still returns success.
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, sdk.Initialize(new IntPtr(1)));
                var handle = sdk.WrapperHandle;
                Assert.NotEqual(IntPtr.Zero, handle);
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, sdk.Initialize(new IntPtr(2)));
                Assert.Equal(handle, sdk.WrapperHandle);

                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_SUCCESS, sdk.Finalize());
                Assert.Equal(IntPtr.Zero, sdk.WrapperHandle);
                // After Finalize the old handle value is rejected by the SDK itself and not just
                // cleared from the object.
                Assert.Equal(WIGIG_STATUS.WIGIG_STATUS_INVALID_HANDLE, WiGigSDK110.IntelWiGigSdk_GetDeviceRfState(handle, out _, out _));
            }
        }

        [Fact]
        public void CallsBeforeInitFailAndInitNeedsAnAdapterAndRunsOnce()
        {
            // devices: null unsets the adapter list, so Init fails with DEVICE_NOT_FOUND.
            using (var world = new World(devices: null))
            {
                var wrapper = world.Wrapper;
                Assert.False(wrapper.CmdBecomeDiscoverable());
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_INVALID_HANDLE, "Failed to change device discoverable state.");

                Assert.False(wrapper.Init());
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_DEVICE_NOT_FOUND, "Error initialize WiGig SDK.");
            }
            using (var world = new World())
            {
                var wrapper = world.Wrapper;
                Assert.True(wrapper.Init());
                Assert.False(wrapper.CmdAbortDiscoverable());

                // The second Init still returns true, yet the last recorded outcome stays the
                // WRONG_STATE from CmdAbortDiscoverable, so the repeated Init records nothing new.
                Assert.True(wrapper.Init());
                world.AssertLast(SDKWPFWrapperStatus.FAILED, WIGIG_STATUS.WIGIG_STATUS_WRONG_STATE, "Failed to change device discoverable state.");
            }
        }

        [Fact]
        public void GetAvailableLocalDevicesListsTheAdaptersAndDropsEmptyPieces()
        {
            // The middle entry has an empty name before '=' and is dropped, so only two names come
            // back.
            using (new World(devices: "Laptop=02:00:00:00:01:01;=02:00:00:00:01:02;Lab-PC=02:00:00:00:01:03"))
            {
                Assert.Equal(new[] { "Laptop", "Lab-PC" }, new WiGigSDK110().GetAvailableLocalDevices());
            }
            using (new World(devices: null))
            {
                Assert.Empty(new WiGigSDK110().GetAvailableLocalDevices());
            }
        }
    }
}
