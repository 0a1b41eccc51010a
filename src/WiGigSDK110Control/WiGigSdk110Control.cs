/*
 * Declares the callback signatures that native code calls through function pointers, each using
 * the cdecl calling convention so argument passing and stack cleanup match the native caller. A
 * delegate instance handed to native code must stay referenced on the managed side for as long as
 * native code may call it.
 */
using System;
using System.Runtime.InteropServices;

namespace WiGigSDK110Control
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void fAppLinkConditionChangeFunc(UInt32 peerSignalQuality, ePerformanceQualitySdk performanceQuality);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void fDeviceRfStateInd(eSdkRfStateSdk rfSwStateSdk, eSdkRfSwitchSdk rfSwitchSdk);

    /// <summary>
    /// The marshaler sizes arr from numOfEntries (parameter 0), so a count of 0 gives an empty
    /// array and at most 255 entries arrive.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void fDeviceScanResultsInd(byte numOfEntries, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] ScanPeerSdk[] arr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void fDeviceStatusInd(eWiGigFsmStateSdk status, eCurrentStateReasonSdk reason);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void fDockConfigChangeInd(eDockConfigChangeSdk dockConfigChange);

    /// <summary>
    /// The ssid array is sized from ssidLength (parameter 0), so it holds at most 255 bytes.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void fDockIdentifyIndFunc(byte ssidLength, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] byte[] ssid);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void fDockWpsKeyRequestedFunc(eWpsRequestActionSdk wsRequestAction, eWpsStatusSdk wpsStatus, UInt16 pin);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void fWpsKeyRequestedInd(eWpsRequestActionSdk wsRequestAction, eWpsStatusSdk wpsStatus);

}
