using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using WiGigSDK110Control;
using Xunit;

// Each test sets the stand-in's world in the process environment before Init().
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WiGigSDKWPFWrapper.Tests
{
    /// <summary>
    /// An application on a world of the WiGigSdk.dll stand-in: sets the world through libc (the
    /// runtime's own environment does not reach native code), creates the wrapper with delegates
    /// that record what they are told, and calls Fini() when disposed.
    /// </summary>
    public sealed class World : IDisposable
    {
        public const string Laptop = "Laptop=02:00:00:00:01:01";
        public const string Docks = "Desk-Dock=02:00:00:00:00:0a/80;Lab-Dock=02:00:00:00:00:0b/35/12345670";
        public static readonly byte[] DeskDock = { 2, 0, 0, 0, 0, 0x0a };
        public static readonly byte[] LabDock = { 2, 0, 0, 0, 0, 0x0b };
        public const uint LabDockPin = 12345670;

        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        private static extern int unsetenv(string name);

        public readonly List<string> Told = new List<string>();
        public readonly List<string> Changed = new List<string>();
        public readonly WiGigSDKWPFWrapper Wrapper;

        public World(string devices = Laptop, string docks = Docks, string oob = null, string fwUpdate = null)
        {
            Set("WIGIG_STUB_DEVICES", devices);
            Set("WIGIG_STUB_DOCKS", docks);
            Set("WIGIG_STUB_OOB", oob);
            Set("WIGIG_STUB_FW_UPDATE", fwUpdate);
            Wrapper = new WiGigSDKWPFWrapper(
                (status, reason) => Told.Add($"status {status} {reason}"),
                (rf, rfSwitch) => Told.Add($"rf {rf} {rfSwitch}"),
                (action, wps) => Told.Add($"wps {action} {wps}"),
                fwUpdate => Told.Add($"fw update {fwUpdate}"),
                oobState => Told.Add($"oob {oobState}"));
            Wrapper.PropertyChanged += (sender, e) => Changed.Add(e.PropertyName);
        }

        private static void Set(string name, string value)
        {
            if (value == null)
                unsetenv(name);
            else
                setenv(name, value, 1);
        }

        /// <summary>
        /// The SDK handle the wrapper holds, for the raw calls that it has no method for.
        /// </summary>
        public IntPtr Handle
        {
            get { return ((WiGigSDK110)typeof(WiGigSDKWPFWrapper).GetField("SDK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Wrapper)).WrapperHandle; }
        }

        public static string Name(StationBasicInfoSdk station)
        {
            return Encoding.ASCII.GetString(station.deviceName, 0, station.ssidLength);
        }

        /// <summary>
        /// Asserts the outcome that the last wrapper call recorded.
        /// </summary>
        public void AssertLast(SDKWPFWrapperStatus status, WIGIG_STATUS wigigStatus, string errorString)
        {
            Assert.Equal(wigigStatus, Wrapper.WiGigStatus);
            Assert.Equal(status, Wrapper.WrapperStatus);
            Assert.Equal(errorString, Wrapper.ErrorString);
        }

        public void Dispose()
        {
            Wrapper.Fini();
        }
    }
}
