/*
 * Binds a set of native SDK exports at runtime by export name and wraps them in methods that share
 * a single native controller handle. The constructor resolves each export from the given library
 * into a delegate field. Initialize creates the handle, GetAvailableLocalDevices reads a device
 * list into a byte buffer, and Finalize releases the handle and clears it. The handle field
 * doubles as the state flag: zero means not initialized, so Initialize does nothing once it is set
 * and Finalize does nothing while it is zero. Native calls run inside try blocks, so a missing
 * export or a native exception comes back as a status or an empty list.
 */
using Log;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;

[assembly: System.Reflection.AssemblyVersion("2.0.41.3")]
namespace WiGigSDKWPFWrapper
{
  public class InfraLoaderIf
  {
    public string Target { get; protected set; }
    protected IntPtr _infraHandle = IntPtr.Zero;
    /// <summary>
    /// Both Initialize overloads and Finalize test this against zero, so any nonzero value written
    /// by the native init call counts as initialized.
    /// </summary>
    protected IntPtr _wrapperHandle = IntPtr.Zero;

    public InfraLoaderIf(string dllName)
    {
      // LoadFunction returns null when the library or export cannot be found, and the cast then
      // leaves the field null. Calling it later throws NullReferenceException, which the callers'
      // catch blocks turn into a failure result or an empty list.
      _initializeSdk = (IntelWiGigSdk_InitializeSdk)DynDllImport.LoadFunction<IntelWiGigSdk_InitializeSdk>(dllName, "IntelWiGigSdk_InitializeSdk");
      _initializeSdkEx = (IntelWiGigSdk_InitializeSdkEx)DynDllImport.LoadFunction<IntelWiGigSdk_InitializeSdkEx>(dllName, "IntelWiGigSdk_InitializeSdkEx");
      _finalizeSdk = (IntelWiGigSdk_FinalizeSdk)DynDllImport.LoadFunction<IntelWiGigSdk_FinalizeSdk>(dllName, "IntelWiGigSdk_FinalizeSdk");
      _getInfraWrapperHandle = (IntelWiGigSdk_GetInfraWrapperHandle)DynDllImport.LoadFunction<IntelWiGigSdk_GetInfraWrapperHandle>(dllName, "IntelWiGigSdk_GetInfraWrapperHandle");
      _getDevicesList = (IntelWiGigSdk_GetDevicesList)DynDllImport.LoadFunction<IntelWiGigSdk_GetDevicesList>(dllName, "IntelWiGigSdk_GetDevicesList");
    }
    public WIGIG_STATUS Initialize(IntPtr existingHandle)
    {
      try
      {
        // Once a handle exists, the call returns success without reaching the native side or
        // _infraHandle, so a different existingHandle passed later is ignored.
        if (_wrapperHandle != IntPtr.Zero)
          return WIGIG_STATUS.WIGIG_STATUS_SUCCESS;

        // The native function writes the new controller handle straight into _wrapperHandle
        // through the out parameter and gets existingHandle as its second argument; if this call
        // throws, _infraHandle is left as it was.
        var initializeRes = _initializeSdk(out _wrapperHandle, existingHandle);

        // The existing handle is stored even when initialization failed.
        _infraHandle = existingHandle;

        return initializeRes;
      }
      catch (Exception)
      {
        return WIGIG_STATUS.WIGIG_STATUS_FAILURE;
      }
    }

    public WIGIG_STATUS Initialize()
    {
      try
      {
        if (_wrapperHandle == IntPtr.Zero)
        {
          // Passing IntPtr.Zero as the second argument sets this apart from the overload taking an
          // existing handle; this one also logs the status and never touches _infraHandle.
          var initializeRes = _initializeSdk(out _wrapperHandle, IntPtr.Zero);
          SingletonLogger.Instance.Debug($"InfraLoaderIf Initialize(...): _initializeSdk='{initializeRes}'");
          return initializeRes;
        }
        else
        {
          return WIGIG_STATUS.WIGIG_STATUS_SUCCESS;
        }
      }
      catch (Exception ex)
      {
        SingletonLogger.Instance.Debug($"InfraLoaderIf Initialize(...) Error: {ex}");
        return WIGIG_STATUS.WIGIG_STATUS_FAILURE;
      }
    }


    /// <summary>
    /// Get WiGig Device list
    /// </summary>
    /// <returns>List of device names</returns>
    public List<string> GetAvailableLocalDevices()
    {
      List<string> devices = new List<string>();
      // The fixed 4096-byte buffer is all the native call may fill. byteswritten goes in as that
      // capacity and comes back through ref as the count of bytes actually written.
      var bufferByteArray = new byte[4096];
      uint byteswritten = (uint)bufferByteArray.Length;
      var result = WIGIG_STATUS.WIGIG_STATUS_FAILURE;
      try
      {
        // An exception here, a missing export included, is swallowed and leaves result at failure,
        // so the method returns an empty list.
        result = _getDevicesList(bufferByteArray, ref byteswritten);
      }
      catch (Exception)
      { }

      if (result != WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
      {
        return devices;
      }
      var devicesStr = Encoding.ASCII.GetString(bufferByteArray, 0, (int)byteswritten);
      // Names arrive as null-terminated ASCII strings packed end to end; splitting on the null
      // character and dropping empties turns dev0\0dev1\0\0 into the two entries dev0 and dev1.
      devices = devicesStr.Split('\0').Where(x => !string.IsNullOrEmpty(x)).ToList();
      return devices;
    }

    public WIGIG_STATUS Finalize()
    {
      var result = WIGIG_STATUS.WIGIG_STATUS_SUCCESS;

      if (_wrapperHandle == IntPtr.Zero)
      {
        return result;
      }

      try
      {
        // An exception from the native call is swallowed here.
        result = _finalizeSdk(_wrapperHandle);
      }
      catch (Exception)
      {
      }
      // The handle is cleared whatever the native result, so a later Initialize calls native init
      // again instead of returning early.
      _wrapperHandle = IntPtr.Zero;
      return result;
    }

    public IntPtr WrapperHandle { get { return _wrapperHandle; } }

    //
    // Summary:
    //     Delete object
    //     WiGig RF Device
    //
    // Parameters:
    //   hWrapperController:
    //     Wrapper Controller object
    //
    // Returns:
    //     WIGIG_STATUS
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate WIGIG_STATUS IntelWiGigSdk_FinalizeSdk(IntPtr hWrapperController);


    /// <summary>
    /// Cdecl has to match the export's calling convention for delegates built by
    /// Marshal.GetDelegateForFunctionPointer. The byte array is passed as a pointer to its first
    /// element, and the ref uint as a pointer that the native side reads as capacity and overwrites
    /// with the written size.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate WIGIG_STATUS IntelWiGigSdk_GetDevicesList([MarshalAs(UnmanagedType.LPArray)] byte[] pOutputBuffer, ref uint pOutputBufferSize);


    //
    // Summary:
    //     Get Wrapper info handle
    //
    // Parameters:
    //   hWrapperController:
    //     Wrapper Controller object
    //
    // Returns:
    //     IntPtr
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate IntPtr IntelWiGigSdk_GetInfraWrapperHandle(IntPtr hWrapperController);
    //
    // Summary:
    //     Initialize WiGig SDK
    //
    // Parameters:
    //   phWrapperController:
    //     SDK Initialization handle
    //
    //   hInfraWrapper:
    //     Infra Wrapper old handle
    //
    // Returns:
    //     WIGIG_STATUS
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate WIGIG_STATUS IntelWiGigSdk_InitializeSdk(out IntPtr phWrapperController, IntPtr hInfraWrapper);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate WIGIG_STATUS IntelWiGigSdk_InitializeSdkEx(out IntPtr phWrapperController, IntPtr hInfraWrapper, WG_IPC_TYPE ipcType, string pStackName, ushort uStackPort);


    /// <summary>
    /// Set once in the constructor; null when the export was not found.
    /// </summary>
    private readonly IntelWiGigSdk_InitializeSdk _initializeSdk;
    private readonly IntelWiGigSdk_InitializeSdkEx _initializeSdkEx;
    private readonly IntelWiGigSdk_FinalizeSdk _finalizeSdk;
    private readonly IntelWiGigSdk_GetInfraWrapperHandle _getInfraWrapperHandle;
    private readonly IntelWiGigSdk_GetDevicesList _getDevicesList;
  }
}
