/*
 * Declares managed mirrors of native version records so they can be marshaled field by field in
 * declared order, with nested structs embedded inline rather than by pointer. Small records nest
 * inside larger ones: the two-part version sits in the four-part one, which sits in the software
 * component record, and the aggregate record holds fixed-size inline arrays and strings of these.
 * The small records override ToString to print their numbers joined by dots.
 */
using System;
using System.Runtime.InteropServices;
using WiGigSDK110Control;

namespace WiGigSDKWPFWrapper
{
  /// <summary>
  /// Acts only as an enclosing scope for the nested types; an instance carries no state.
  /// </summary>
  public class VersionInfo
  {
    public VersionInfo()
    { }
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WiGigVersion
    {
      public ushort major;
      public ushort minor;

      public override string ToString()
      {
        return $"{major}.{minor}";
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WiGigVersionEx
    {
      public WiGigVersion wigigVersion;
      public ushort hotfix;
      public ushort build;

      public override string ToString()
      {
        return $"{wigigVersion.major}.{wigigVersion.minor}.{hotfix}.{build}";
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct OtpVersion
    {
      public byte product;
      public byte securityVersion;
      public byte major;
      public byte minor;

      public override string ToString()
      {
        return $"{product}.{securityVersion}.{major}.{minor}";
      }
    }
    //
    // Summary:
    //     Version component types
    public enum eVersionComponentTypeSdk : uint
    {
      //
      // Summary:
      //     SDK Version
      SDK_VERSION_SW_COMPONENT = 1u,
      //
      // Summary:
      //     HW Version
      SDK_VERSION_HW_COMPONENT = 2u
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WiGigSwComponent
    {
      /// <summary>
      /// ByValTStr reserves a fixed 42-character buffer inside the struct, which is 42 bytes with
      /// the default ANSI layout. When the struct is copied to native memory, a longer string is
      /// cut short so the last slot holds the terminator.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 42)]
      public string componentName;
      public WiGigVersionEx component;
      /// <summary>
      /// The uint-based enum marshals as four bytes. ToString prints its member name, or the bare
      /// number for a value outside the two members.
      /// </summary>
      public eVersionComponentTypeSdk flag;

      public override string ToString()
      {
        string sString = "componentName=" + componentName + " ";
        sString += "component=" + component + " ";
        sString += "componentType=" + flag + " ";
        return sString;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WiGigHwComponent
    {
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 42)]
      public string componentName;
      public uint componentVersion;
      public eVersionComponentTypeSdk flag;

      public override string ToString()
      {
        string sString = "componentName=" + componentName + " ";
        sString += "component=" + componentVersion + " ";
        sString += "componentType=" + flag + " ";
        return sString;
      }
    }

    /// <summary>
    /// Field order differs from WiGigVersionsSdk, and under sequential layout the order alone sets
    /// each field's offset.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct pWiGigVersionsSdk
    {
      public WiGigVersionEx componentVersion;
      public WiGigVersionEx swReleaseVersion;
      public WiGigVersion sdkApiVersion;
      public WiGigVersion otpVersion;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WiGigVersionsSdk
    {
      public WiGigVersion sdkApiVersion;
      public WiGigVersionEx swReleaseVersion;
      public OtpVersion otpVersion;
      public uint wigigDeviceID;
      public uint wigigSubsystemID;
      /// <summary>
      /// When read from native memory, the array is created with exactly the constant's count of
      /// elements, each laid out inline rather than referenced by pointer.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = WiGigSDK110.MAX_NUM_OF_HW_COMPONENTS, ArraySubType = UnmanagedType.Struct)]
      public WiGigHwComponent[] hwComponents;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = WiGigSDK110.MAX_NUM_OF_SW_COMPONENTS, ArraySubType = UnmanagedType.Struct)]
      public WiGigSwComponent[] swComponents;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = WiGigSDK110.OEM_ID_LENGTH)]
      public string OemId;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = WiGigSDK110.OEM_SKU_ID_LENGTH)]
      public string OemSkuId;
    }
  }
}
