/*
 * Command-line sample that drives the wrapper from start to finish. It initializes the wrapper,
 * prints the local adapters, the device and the docks found by a scan, then connects to the first
 * dock, sending a PIN only if one was given and the link is still connecting. It then opens a
 * password-less dock management session, reads the dock's name, version and channels, and
 * optionally renames the dock or starts a firmware upgrade. Finally it disconnects, closes the
 * session and calls Fini. Indications reach the console through the five constructor callbacks and
 * the Progress property change. The exit code is 1 when Init fails or no dock is in range, and 0
 * otherwise.
 */
using System;
using System.Linq;
using System.Text;
using WiGigSDK110Control;
using WiGigSDKWPFWrapper;
using Wrapper = WiGigSDKWPFWrapper.WiGigSDKWPFWrapper;

// What an application does with the library: dotnet run --project example -- [--pin PIN] [--name NEW-DOCK-NAME] [--firmware FILE]
string Arg(string name) => Array.IndexOf(args, name) is int i && i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
// Decodes only the first length bytes as ASCII. Device names are read with the station's
// ssidLength as that length, so any bytes past it in the buffer are never printed.
string Text(byte[] bytes, int length) => Encoding.ASCII.GetString(bytes, 0, length);
// BitConverter writes dash-separated hex pairs, which are turned into colon form; for example { 2,
// 0, 0, 0, 1, 1 } becomes "02:00:00:00:01:01".
string Mac(byte[] mac) => BitConverter.ToString(mac).Replace('-', ':');

// The five callbacks arrive in this order: status with reason, RF state with switch, WPS action
// and status, firmware update required, and OOB. Each one only prints what it receives.
var wrapper = new Wrapper(
    (status, reason) => Console.WriteLine($"  [status] {status} ({reason})"),
    (rf, rfSwitch) => Console.WriteLine($"  [rf] {rf} ({rfSwitch})"),
    (action, wps) => Console.WriteLine($"  [wps] {action} {wps}"),
    fwUpdate => Console.WriteLine($"  [firmware update required] {fwUpdate}"),
    oob => Console.WriteLine($"  [oob] {oob}"));
// Only the Progress change is printed. UpgradeStatus and Progress are read at that moment, so each
// line shows the pair as it stands when that change is raised.
wrapper.PropertyChanged += (sender, e) =>
{
    if (e.PropertyName == "Progress")
        Console.WriteLine($"  [upgrade] {wrapper.UpgradeStatus} {wrapper.Progress}%");
};
// Prints the wrapper's ErrorString and WiGigStatus on failure and returns the same bool, so it can
// wrap a call inside an if or a longer && chain.
bool Check(bool ok)
{
    if (!ok)
        Console.WriteLine($"Error: {wrapper.ErrorString} ({wrapper.WiGigStatus})");
    return ok;
}

// A failed Init ends the program at once with exit code 1, before any other wrapper call.
if (!Check(wrapper.Init()))
    return 1;
wrapper.EnableIndications(true);

Console.WriteLine("Local adapters: " + string.Join(", ", new WiGigSDK110().GetAvailableLocalDevices()));
// GetDeviceInfo returns an object array: element 0 is the WIGIG_STATUS, and element 1 is cast to
// StationBasicInfoSdk only after that status is SUCCESS.
var device = wrapper.GetDeviceInfo();
if (Check((WIGIG_STATUS)device[0] == WIGIG_STATUS.WIGIG_STATUS_SUCCESS))
{
    var station = (StationBasicInfoSdk)device[1];
    Console.WriteLine($"Device: {Text(station.deviceName, station.ssidLength)} {Mac(station.macAddress)} {station.deviceType}");
}
Console.WriteLine($"Device status: {wrapper.GetDeviceStatus(out var statusReason)} ({statusReason})");
Console.WriteLine($"SDK version: {wrapper.GetVersionInfo()}, SDK DLL version: {wrapper.WiGigSdkDllVersion}");

var peers = wrapper.GetScanResults();
Console.WriteLine($"Scan: {peers.Length} docks in range");
foreach (var peer in peers)
    Console.WriteLine($"  {Text(peer.stationBasicInfo.deviceName, peer.stationBasicInfo.ssidLength)} {Mac(peer.stationBasicInfo.macAddress)} quality {peer.signalQuality}");
if (peers.Length == 0)
{
    wrapper.Fini();
    return 1;
}

// The program always targets the first dock in the order the scan returned them.
var mac = peers[0].stationBasicInfo.macAddress;
Console.WriteLine($"Connecting to {Mac(mac)}");
// The PIN is sent only when the connect call succeeded, the device is still CONNECTING, and --pin
// was given. uint.Parse throws on a value that is not a number.
if (Check(wrapper.CmdConnect(mac)) && wrapper.GetDeviceStatus(out _) == eWiGigFsmStateSdk.SDK_WIGIGFSM_STATE_CONNECTING && Arg("--pin") != null)
    Check(wrapper.SetProvisioningCode(uint.Parse(Arg("--pin"))));
// This call reports success through WrapperStatus rather than a return value, so the status is
// checked on the next line.
var dockInfo = wrapper.GetCurrentConnectionInfo(out var quality, out var performance, out var channel, out var alwaysManual);
if (Check(wrapper.WrapperStatus == SDKWPFWrapperStatus.SUCCESS))
    Console.WriteLine($"Connected to {Text(dockInfo.deviceName, dockInfo.ssidLength)}: quality {quality} {performance}, {channel}, always manual {alwaysManual}");
foreach (var profile in wrapper.GetStoredProfiles())
    Console.WriteLine($"  Profile: {Text(profile.baseInfo.deviceName, profile.baseInfo.ssidLength)} {profile.dynInfo.userDefinedInfo.connectMode}");

// The session is opened with an empty password and the no-password type. The handle comes back in
// dock and is used by every dock call below.
if (Check(wrapper.InitializeDockManagementSession(mac, "", ePasswordType.PASSWORD_TYPE_NO_PASSWORD, out var dock)))
{
    if (Check(wrapper.GetDockDeviceName(dock, out _, out var dockName)))
        Console.WriteLine($"Dock name: {dockName}");
    var version = wrapper.GetDockVersion(dock);
    // This version status is compared directly instead of going through Check, so a failure here
    // prints nothing.
    if ((WIGIG_STATUS)version[0] == WIGIG_STATUS.WIGIG_STATUS_SUCCESS)
        Console.WriteLine($"Dock version: {wrapper.GetDockVersionInfo(dock)} ({((sDockVersionInfoEx)version[1]).ActiveFwVersion.ToFriendlyName()})");
    if (Check(wrapper.GetDockChannelsInfo(dock, out _, out var channels, out var preferred)))
        Console.WriteLine($"Dock channels: {string.Join(", ", channels)}; preferred {preferred}");
    // The && chain stops early: a rename happens only when --name is given, and the name is read
    // back only after the set succeeded.
    if (Arg("--name") != null && Check(wrapper.SetDockDeviceName(dock, false, Arg("--name"))) && Check(wrapper.GetDockDeviceName(dock, out _, out dockName)))
        Console.WriteLine($"Dock name now: {dockName}");
    if (Arg("--firmware") != null)
    {
        // Upgrade indications are enabled before the upgrade starts, so Progress changes are
        // raised for it.
        wrapper.EnableFwUpgardeIndications();
        Console.WriteLine($"Upgrading the dock with {Arg("--firmware")}");
        // The upgrade targets the current slot, and the reject reason is thrown away. Any failure
        // is still printed through Check.
        Check(wrapper.CmdStartDockFwUpgrade(dock, eFwSlotId.FW_SLOT_ID_CURRENT, Arg("--firmware"), true, out _));
    }
}

// These cleanup calls run whether or not the connection or the session succeeded, and each reports
// its own failure through Check.
Check(wrapper.CmdDisconnect(mac));
Check(wrapper.FinalizeDockManagementSession(dock));
wrapper.Fini();
// Returns 0 once a dock was found, even if later checks failed.
return 0;
