using System;
using System.Runtime.InteropServices;

namespace WiGigSDKWPFWrapper
{
  public class DynDllImport
  {
    /// <summary>
    /// Load the DLL to memory
    /// </summary>
    /// <param name="path">dll path</param>
    /// <returns>IntPtr pointer to load result</returns>
    [DllImport("Kernel32.dll")]
    private static extern IntPtr LoadLibrary(string path);

    /// <summary>
    /// Return pointer to specific function in the loaded DLL
    /// </summary>
    /// <param name="hModule">DLL pointer</param>
    /// <param name="procName">Function name</param>
    [DllImport("Kernel32.dll")]
    private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

    /// <summary>
    /// load dll function to memory
    /// </summary>
    /// <typeparam name="T">Function delegate</typeparam>
    /// <param name="dllPath">dll path</param>
    /// <param name="functionName">dll function name</param>
    /// <returns>Function delegate</returns>
    public static Delegate LoadFunction<T>(string dllPath, string functionName)
    {
      // A zero handle means the library could not be loaded; callers get null rather than an
      // exception, so they must check before casting or invoking.
      IntPtr hModule = LoadLibrary(dllPath);
      if (hModule == IntPtr.Zero)
      {
        return null;
      }
      // Each call to LoadFunction loads the library again by path, so one module can be mapped and
      // reference-counted several times; no matching FreeLibrary is called here.
      IntPtr functionAddress = GetProcAddress(hModule, functionName);
      if (functionAddress != IntPtr.Zero)
      {
        // T must be a delegate type whose signature and calling convention match the export, or
        // calls through it will corrupt the stack.
        return Marshal.GetDelegateForFunctionPointer(functionAddress, typeof(T));
      }
      else
      {
        return null;
      }
    }
  }
}
