/*
 * Stand-in for the native WiGig SDK, WiGigSdk.dll, and for the adapter and docks behind it, which
 * this machine lacks. Built with cc into an ELF shared object named WiGigSdk.dll and placed beside
 * the assemblies. Every export is cdecl and returns a WIGIG_STATUS; the structs follow the C#
 * declarations of WiGigSDK110ControlDecl.cs and VersionInfo.cs field for field.
 *
 * The world, read from the environment at InitializeSdk (GetDevicesList at its own call):
 *   WIGIG_STUB_DEVICES    local adapters, name=aa:bb:cc:dd:ee:ff separated by ';'; the first is
 *                         the session's own station
 *   WIGIG_STUB_DOCKS      docks in range, name=mac/quality[/pin] separated by ';'
 *   WIGIG_STUB_OOB        enabled, disabled (default) or powerup
 *   WIGIG_STUB_FW_UPDATE  legacy, else not required
 * Callbacks are called on the calling thread before the call that caused them returns.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stddef.h>
#include <sys/stat.h>

/* Fixed properties of the hardware. */
#define SDK_API_VERSION { 1, 10 }
#define SW_RELEASE_VERSION { { 2, 0 }, 41, 3 }
#define OTP_VERSION { 3, 1, 2, 0 }
#define WIGIG_DEVICE_ID 0x3101u
#define WIGIG_SUBSYSTEM_ID 0x0001u
#define OEM_ID "STUB-OEM"
#define OEM_SKU_ID "STUB-SKU-01"
#define DEVICE_R_TEMPERATURE 45
#define DEVICE_M_TEMPERATURE 52
#define DPCD_SIZE 0x100000u
#define DOCK_CURRENT_FW_VERSION { { 5, 2 }, 0, 117 }
#define DOCK_FACTORY_FW_VERSION { { 5, 0 }, 0, 88 }
#define DOCK_DDR_FW_VERSION { { 5, 2 }, 1, 120 }
#define DOCK_NVM_VERSION { 3, 1, 5, 0 }
#define DOCK_MAC_HW_VERSION 0x0201u
#define DOCK_RFEM_HW_VERSION 0x0103u
#define DOCK_R_TEMPERATURE 41
#define DOCK_M_TEMPERATURE 48
#define DOCK_CHANNELS { 1, 2, 3, 4 }
#define DOCK_WPS_ALLOWED_METHODS (1u << WPS_METHOD_PBC | 1u << WPS_METHOD_PIN)
#define DOCK_PACK_LIMIT (16u * 1024 * 1024)
#define DOCK_PACK_CHUNK 65536

/* Sizes from WiGigSDK110.cs. */
#define MAC_ADDRESS_LEN 6
#define DEVICE_NAME_VALID_RANGE 30
#define MAX_DISCOVERABLE_PEERS 16
#define MAX_PERSISTENT_PROFILES 32
#define MAX_NUM_OF_SW_COMPONENTS 8
#define MAX_NUM_OF_HW_COMPONENTS 2
#define OEM_ID_LENGTH 16
#define WIGIG_SDK_PASSPHRASE_VALID_RANGE 32
#define WIGIG_SDK_META_DATA_VALID_RANGE 30
#define MAX_SUPPORTED_CHANNELS 4

/* The WIGIG_STATUS codes this stand-in answers. */
#define WIGIG_STATUS_SUCCESS 0x00000000u
#define WIGIG_STATUS_OFFSET 0x80000000u
#define WIGIG_STATUS_INVALID_ARG (WIGIG_STATUS_OFFSET + 0x03)
#define WIGIG_STATUS_BUFFER_TOO_SHORT (WIGIG_STATUS_OFFSET + 0x04)
#define WIGIG_STATUS_MEM_ALLOC_FAILED (WIGIG_STATUS_OFFSET + 0x06)
#define WIGIG_STATUS_ID_NOT_FOUND (WIGIG_STATUS_OFFSET + 0x17)
#define WIGIG_STATUS_DEVICE_NOT_FOUND (WIGIG_STATUS_OFFSET + 0x1E)
#define WIGIG_STATUS_WRONG_STATE (WIGIG_STATUS_OFFSET + 0x2A)
#define WIGIG_STATUS_INVALID_HANDLE (WIGIG_STATUS_OFFSET + 0x2B)
#define WIGIG_STATUS_LOAD_FILE_FAILED (WIGIG_STATUS_OFFSET + 0x24)
#define WIGIG_STATUS_INVALID_DOCK_MGMT_HANDLE (WIGIG_STATUS_OFFSET + 0x34)
#define WIGIG_STATUS_INCORRECT_DOCK_MANAGEMENT_PASSWORD (WIGIG_STATUS_OFFSET + 0x35)
#define WIGIG_STATUS_WRITE_TO_USER_READ_ONLY_FIELD_ERROR (WIGIG_STATUS_OFFSET + 0x36)
#define WIGIG_STATUS_FW_UPGRADE_DOCK_PACK_EXEEDS_LIMIT (WIGIG_STATUS_OFFSET + 0x3D)
#define WIGIG_STATUS_FWU_INVALID_SLOT_ID (WIGIG_STATUS_OFFSET + 0x3F)
#define WIGIG_STATUS_DURING_POWER_UP_SEQUENCE (WIGIG_STATUS_OFFSET + 0x41)

/* Enum values from WiGigSDK110ControlDecl.cs. */
enum { SDK_WIGIGFSM_STATE_STOPPED = 3, SDK_WIGIGFSM_STATE_SCANNING, SDK_WIGIGFSM_STATE_CONNECTING, SDK_WIGIGFSM_STATE_CONNECTED = 7 };
enum
{
    SDK_CURRENT_STATE_REASON_INITIAL_STATE = 0,
    SDK_CURRENT_STATE_REASON_REQUESTED_RF_ON_IND = 7,
    SDK_CURRENT_STATE_REASON_REQUESTED_RF_OFF_IND,
    SDK_CURRENT_STATE_REASON_REQUESTED_BY_APPLICATION,
    SDK_CURRENT_STATE_REASON_COMMAND_IN_PROGRESS = 12,
    SDK_CURRENT_STATE_REASON_SUCCEED_TO_CONNECT
};
enum { WIGIG_SDK_RF_STATE_RF_OFF = 0, WIGIG_SDK_RF_STATE_RF_ON, WIGIG_SDK_RF_STATE_INVALID };
enum { SDK_RF_SWITCH_AIRPLANE_MODE = 1, SDK_RF_SWITCH_SW, SDK_RF_SWITCH_NULL_REASON = 4 };
enum { SDK_RF_SOURCE_AIRPLANE_MODE = 0, SDK_RF_SOURCE_SW, SDK_RF_SOURCE_INVALID };
enum { SDK_CONNECTION_REPORT_NO_ATTEMPT = 0, SDK_CONNECTION_REPORT_SUCCESSFUL, SDK_CONNECTION_REPORT_FAILED };
enum { SDK_SUCCESSFUL_CONNECTION_REPORT_NON = 0, SDK_SUCCESSFUL_CONNECTION_REPORT_SUCCESS };
enum { SDK_FAILED_CONNECTION_REPORT_NON = 0, SDK_FAILED_CONNECTION_REPORT_USER_CANCEL_WPS = 6 };
enum { SDK_WPS_ACTION_PIN = 0, SDK_WPS_ACTION_PBC, SDK_WPS_ACTION_PASS_PHRASE, SDK_WPS_ACTION_INVALID };
enum { SDK_WPS_STATUS_PENDING = 0, SDK_WPS_STATUS_SUCCESSFUL, SDK_WPS_STATUS_WRONG_PIN_STILL_PENDING, SDK_WPS_STATUS_INVALID };
enum { SDK_DEVICE_TYPE_NB = 0, SDK_DEVICE_TYPE_DOCK };
enum { SDK_WDE_CONFIGURATION_LIMIT_NO_WDE = 0 };
enum { SDK_PERFORMANCE_QUALITY_INSUFFICIENT = 0, SDK_PERFORMANCE_QUALITY_IMPROVABLE, SDK_PERFORMANCE_QUALITY_GOOD };
enum { SDK_OOB_STATE_DISABLED = 0, SDK_OOB_STATE_ENABLED, OOB_DURING_POWER_UP };
enum { SDK_DEVICE_CONNECT_MODE_AUTO = 0, SDK_DEVICE_CONNECT_MODE_MANUAL, SDK_DEVICE_CONNECT_MODE_INVALID };
enum { SDK_DEVICE_AUTO_CONNECT_RANGE_SHORT = 0, SDK_DEVICE_AUTO_CONNECT_RANGE_LONG, SDK_DEVICE_AUTO_CONNECT_RANGE_INVALID };
enum { FW_UPDATE_REQUIRED_NOT_REQUIRED = 0, FW_UPDATE_REQUIRED_LEGACY_MODE };
enum { CHANNELS_1 = 1, CHANNELS_AUTO = 5 };
enum
{
    SDK_DOCK_CONFIG_CHANGE_DEVICE_NAME = 1,
    SDK_DOCK_CONFIG_CHANGE_WPS_METHOD,
    SDK_DOCK_CONFIG_CHANGE_CONNECTION_LIMITATION = 4,
    SDK_DOCK_CONFIG_CHANGE_PAIRING_LIMITATION,
    SDK_DOCK_CONFIG_CHANGE_PREFERRED_CHANNEL,
    SDK_DOCK_CONFIG_CHANGE_USER_PASSWORD,
    SDK_DOCK_CONFIG_CHANGE_IT_PASSWORD,
    SDK_DOCK_CONFIG_CHANGE_DOCK_IT_METADATA = 10,
    SDK_DOCK_CONFIG_CHANGE_RESTRICTED_DOCK = 12
};
enum { WPS_METHOD_PBC = 0, WPS_METHOD_PIN };
enum { PASSWORD_TYPE_DOCK = 0, PASSWORD_TYPE_IT, PASSWORD_TYPE_NO_PASSWORD };
enum { FW_UPGRADE_REJECTED_SIZE_EXCEEDS_LIMIT = 2, FW_UPGRADE_REJECTED_INVALID_SLOT_ID = 5, FW_UPGRADE_REJECTED_COUNT };
enum { ACTIVE_FW_VERSION_MAIN = 0, ACTIVE_FW_VERSION_FACTORY };
enum { FW_SLOT_ID_FACTORY = 0, FW_SLOT_ID_CURRENT, FW_SLOT_ID_COUNT };
enum { USER_PASSWORD_SET = 0, USER_PASSWORD_NOT_SET };
enum { DOCK_USER_FW_UPGRADE_ENABLE = 0 };
enum
{
    DOCK_UPGRADE_STATUS_NOT_STARTED_FROM_LAST_POWER_UP = 0,
    DOCK_UPGRADE_STATUS_STARTED,
    DOCK_UPGRADE_STATUS_FILE_TRANSFER,
    DOCK_UPGRADE_STATUS_VERIFICATION,
    DOCK_UPGRADE_STATUS_FW_BURN = 5,
    DOCK_UPGRADE_STATUS_RESETING_DEVICE = 9
};
#define DOCK_UPGRADE_STATUS_ERROR_VERIFICATION 0x80000002u

/* Structs of the SDK. */
typedef struct { int32_t WseHostService, WseDeviceService, WdeSinkService, WdeSourceService, P2pIpService; } FieldSupportedServicesSdk;
typedef struct { int32_t OemDockLock, PalServices, WiGigDeviceVendor, AuthenticationMethod; } FieldMismatchedPeerSdk;
typedef struct
{
    uint8_t deviceName[DEVICE_NAME_VALID_RANGE];
    uint8_t ssidLength;
    uint8_t macAddress[MAC_ADDRESS_LEN];
    int32_t deviceType;
    FieldSupportedServicesSdk supportedServices;
    FieldMismatchedPeerSdk mismatchedPeer;
} StationBasicInfoSdk;
typedef struct { int32_t connectMode; } UserDefinedInfo;
typedef struct { int32_t connectMode; int32_t autoConnectRange; } UserDefinedInfoEx;
typedef struct { UserDefinedInfo userDefinedInfo; uint8_t ispProfileSuspended; } StationProfileDynamicInfoSdk;
typedef struct { StationBasicInfoSdk baseInfo; StationProfileDynamicInfoSdk dynInfo; } StationProfileSdk;
typedef struct
{
    StationBasicInfoSdk baseInfo;
    StationProfileDynamicInfoSdk dynInfo;
    int32_t isAlwaysManual;
    int32_t autoConnectRange;
} StationProfileSdkEx;
typedef struct { StationBasicInfoSdk stationBasicInfo; uint32_t signalQuality; } ScanPeerSdk;
typedef struct { int32_t connectionReport, successfulConnectionReport, failedConnectionReport; } ConnectionAttemptSdk;
typedef struct { int16_t R_Temperature, M_Temperature; } sDeviceDiagnosticsSDK;
typedef struct { uint16_t major, minor; } WiGigVersion;
typedef struct { WiGigVersion wigigVersion; uint16_t hotfix, build; } WiGigVersionEx;
typedef struct { uint8_t product, securityVersion, major, minor; } OtpVersion;
typedef struct { char componentName[42]; WiGigVersionEx component; uint32_t flag; } WiGigSwComponent;
typedef struct { char componentName[42]; uint32_t componentVersion; uint32_t flag; } WiGigHwComponent;
typedef struct
{
    WiGigVersionEx componentVersion;
    WiGigVersionEx swReleaseVersion;
    WiGigVersion sdkApiVersion;
    WiGigVersion otpVersion;
} pWiGigVersionsSdk;
typedef struct
{
    WiGigVersion sdkApiVersion;
    WiGigVersionEx swReleaseVersion;
    OtpVersion otpVersion;
    uint32_t wigigDeviceID;
    uint32_t wigigSubsystemID;
    WiGigHwComponent hwComponents[MAX_NUM_OF_HW_COMPONENTS];
    WiGigSwComponent swComponents[MAX_NUM_OF_SW_COMPONENTS];
    char OemId[OEM_ID_LENGTH];
    char OemSkuId[OEM_ID_LENGTH];
} WiGigVersionsSdk;
typedef struct { uint32_t Format, Content, LanguageCode; uint8_t OemId[OEM_ID_LENGTH]; } sDmOsdVersionInfo;
/* sDockVersionInfo is the same but for ddrFwVersion at the end. */
typedef struct
{
    WiGigVersionEx CurrentFwVersion;
    WiGigVersionEx FactoryFwVersion;
    int32_t ActiveFwVersion;
    OtpVersion NvmVersion;
    uint32_t MacHwVersion, NumberOfRfems, RFEM1HwVersion, RFEM2HwVersion;
    char OemId[OEM_ID_LENGTH];
    char OemSkuId[OEM_ID_LENGTH];
    uint32_t DeviceID, SubsystemID;
    sDmOsdVersionInfo OsdVersion;
    WiGigVersionEx ddrFwVersion;
} sDockVersionInfoEx;
typedef struct { int16_t R_Temperature, M_Temperature; } sDockDiagnosticsSDK;

/* The callbacks of CallbackStruct, in its order. */
enum { STATUS_CALLBACK, SCAN_RESULTS_CALLBACK, RF_CALLBACK, WPS_CALLBACK, DOCK_CONFIG_CALLBACK, LINK_CONDITION_CALLBACK, FW_UPDATE_REQUIRED_CALLBACK, OOB_CALLBACK, CALLBACK_COUNT };
typedef struct { uint8_t numOfCallbacks; void *callbacks[CALLBACK_COUNT]; } CallbackStruct;
typedef void (*IndStateFunc)(int32_t, int32_t);
typedef void (*IndValueFunc)(int32_t);
typedef void (*IndDeviceScanResultsFunc)(uint8_t, ScanPeerSdk *);
typedef void (*IndLinkConditionChangeFunc)(uint32_t, int32_t);
enum { DOCK_IDENTIFY_CALLBACK, DOCK_WPS_CALLBACK, DOCK_CALLBACK_COUNT };
typedef struct { uint8_t numOfCallbacks; void *callbacks[DOCK_CALLBACK_COUNT]; } SdkDockCallbackData;
typedef void (*DockIdentifyIndFunc)(uint8_t, const uint8_t *);
typedef void (*DockWpsKeyRequestedFunc)(int32_t, int32_t, uint16_t);
typedef void (*IndDockFWUpgradeStatusChanged)(uint32_t, uint32_t);

/* The world: an adapter or a dock in range. */
typedef struct
{
    char name[DEVICE_NAME_VALID_RANGE + 1];
    uint8_t mac[MAC_ADDRESS_LEN];
    uint32_t quality;
    int hasPin;
    uint32_t pin;
} Peer;

/* A dock setting with the flag an IT session sets to make it read-only to other sessions. */
typedef struct { int32_t value; int32_t userReadOnly; } Setting;

typedef struct
{
    char deviceName[DEVICE_NAME_VALID_RANGE + 1];
    int32_t deviceNameReadOnly;
    Setting wpsMethod, preferredChannel, alwaysManual, alwaysPair, restricted;
    uint8_t metaData[WIGIG_SDK_META_DATA_VALID_RANGE];
    uint32_t metaDataLength;
} DockSettings;

typedef struct { uint8_t bytes[WIGIG_SDK_PASSPHRASE_VALID_RANGE]; uint32_t length; } Password;

typedef struct
{
    Peer peer;
    DockSettings settings;
    Password userPassword, itPassword;
    int32_t activeFwVersion;
    uint32_t upgradeStatus, upgradeProgress;
    uint8_t *dpcd;
} Dock;

typedef struct Management
{
    struct Management *next;
    int dock;
    int32_t passwordType;
} Management;

typedef struct
{
    int dock;
    int32_t connectMode;
    int32_t autoConnectRange;
} Profile;

typedef struct Session
{
    struct Session *next;
    Peer station;
    Dock docks[MAX_DISCOVERABLE_PEERS];
    int dockCount;
    int32_t oobState, fwUpdateRequired;
    int32_t rfState, rfSwitch, state, reason;
    int discoverable;
    int connected, pending;
    int32_t wpsAction, wpsStatus;
    StationBasicInfoSdk lastAttemptInfo;
    ConnectionAttemptSdk lastAttempt;
    Profile profiles[MAX_PERSISTENT_PROFILES];
    int profileCount;
    void *callbacks[CALLBACK_COUNT];
    void *dockCallbacks[DOCK_CALLBACK_COUNT];
    IndDockFWUpgradeStatusChanged upgradeCallback;
    int32_t osdState;
    Management *managements;
} Session;

static Session *sessions;

#define REPORT(s, slot, type, ...) do { if ((s)->callbacks[slot]) ((type)(s)->callbacks[slot])(__VA_ARGS__); } while (0)
#define SESSION(handle) Session *s = live(handle); if (!s) return WIGIG_STATUS_INVALID_HANDLE
#define DOCK_SESSION(handle, management) SESSION(handle); \
    Management *m = managed(s, management); \
    if (!m) return WIGIG_STATUS_INVALID_DOCK_MGMT_HANDLE; \
    Dock *d = &s->docks[m->dock]

static Session *live(void *handle)
{
    Session *s;
    for (s = sessions; s && s != handle; s = s->next)
        ;
    return s;
}

static Management *managed(Session *s, void *handle)
{
    Management *m;
    for (m = s->managements; m && m != handle; m = m->next)
        ;
    return m;
}

/* Reads a list of name=aa:bb:cc:dd:ee:ff[/quality[/pin]] separated by ';'. */
static int read_world(const char *variable, Peer *peers, int capacity)
{
    const char *value = getenv(variable);
    char copy[4096], *save, *item, *mac, *extra;
    int count = 0;

    snprintf(copy, sizeof copy, "%s", value ? value : "");
    for (item = strtok_r(copy, ";", &save); item && count < capacity; item = strtok_r(NULL, ";", &save))
    {
        Peer *p = &peers[count];
        memset(p, 0, sizeof *p);
        if (!(mac = strchr(item, '=')))
            continue;
        *mac++ = '\0';
        snprintf(p->name, sizeof p->name, "%s", item);
        if (sscanf(mac, "%hhx:%hhx:%hhx:%hhx:%hhx:%hhx", &p->mac[0], &p->mac[1], &p->mac[2], &p->mac[3], &p->mac[4], &p->mac[5]) != MAC_ADDRESS_LEN)
            continue;
        if ((extra = strchr(mac, '/')))
        {
            p->quality = (uint32_t)strtoul(extra + 1, NULL, 10);
            if ((extra = strchr(extra + 1, '/')))
            {
                p->hasPin = 1;
                p->pin = (uint32_t)strtoul(extra + 1, NULL, 10);
            }
        }
        count++;
    }
    return count;
}

static int world_is(const char *variable, const char *word)
{
    const char *value = getenv(variable);
    return value && strcmp(value, word) == 0;
}

static StationBasicInfoSdk station_info(const char *name, const uint8_t *mac, int32_t type)
{
    StationBasicInfoSdk info;
    memset(&info, 0, sizeof info);
    info.ssidLength = (uint8_t)strlen(name);
    memcpy(info.deviceName, name, info.ssidLength);
    memcpy(info.macAddress, mac, MAC_ADDRESS_LEN);
    info.deviceType = type;
    return info;
}

static StationBasicInfoSdk dock_info(Dock *d)
{
    return station_info(d->settings.deviceName, d->peer.mac, SDK_DEVICE_TYPE_DOCK);
}

static void dock_defaults(Dock *d)
{
    memset(&d->settings, 0, sizeof d->settings);
    snprintf(d->settings.deviceName, sizeof d->settings.deviceName, "%s", d->peer.name);
    d->settings.wpsMethod.value = WPS_METHOD_PBC;
    d->settings.preferredChannel.value = CHANNELS_AUTO;
}

static int find_dock(Session *s, const uint8_t *mac)
{
    int i;
    for (i = 0; i < s->dockCount; i++)
        if (memcmp(s->docks[i].peer.mac, mac, MAC_ADDRESS_LEN) == 0)
            return i;
    return -1;
}

static Profile *find_profile(Session *s, const uint8_t *mac)
{
    int i, dock = find_dock(s, mac);
    for (i = 0; i < s->profileCount; i++)
        if (s->profiles[i].dock == dock)
            return &s->profiles[i];
    return NULL;
}

static int scan(Session *s, ScanPeerSdk *peers, int capacity)
{
    int count = 0;
    for (; s->rfState == WIGIG_SDK_RF_STATE_RF_ON && count < s->dockCount && count < capacity; count++)
    {
        peers[count].stationBasicInfo = dock_info(&s->docks[count]);
        peers[count].signalQuality = s->docks[count].peer.quality;
    }
    return count;
}

static int32_t performance(uint32_t quality)
{
    return quality >= 70 ? SDK_PERFORMANCE_QUALITY_GOOD : quality >= 40 ? SDK_PERFORMANCE_QUALITY_IMPROVABLE : SDK_PERFORMANCE_QUALITY_INSUFFICIENT;
}

static void report_scan_results(Session *s)
{
    ScanPeerSdk peers[MAX_DISCOVERABLE_PEERS];
    if (s->rfState == WIGIG_SDK_RF_STATE_RF_ON)
        REPORT(s, SCAN_RESULTS_CALLBACK, IndDeviceScanResultsFunc, (uint8_t)scan(s, peers, MAX_DISCOVERABLE_PEERS), peers);
}

static void report_link_condition(Session *s)
{
    if (s->connected >= 0)
        REPORT(s, LINK_CONDITION_CALLBACK, IndLinkConditionChangeFunc, s->docks[s->connected].peer.quality, performance(s->docks[s->connected].peer.quality));
}

static void set_state(Session *s, int32_t state, int32_t reason)
{
    s->state = state;
    s->reason = reason;
    REPORT(s, STATUS_CALLBACK, IndStateFunc, state, reason);
}

static void set_wps(Session *s, int32_t action, int32_t status)
{
    s->wpsAction = action;
    s->wpsStatus = status;
    REPORT(s, WPS_CALLBACK, IndStateFunc, action, status);
}

static void set_last_attempt(Session *s, int dock, int32_t report, int32_t successful, int32_t failed)
{
    s->lastAttemptInfo = dock_info(&s->docks[dock]);
    s->lastAttempt.connectionReport = report;
    s->lastAttempt.successfulConnectionReport = successful;
    s->lastAttempt.failedConnectionReport = failed;
}

static void complete_connection(Session *s, int dock)
{
    s->pending = -1;
    s->connected = dock;
    set_state(s, SDK_WIGIGFSM_STATE_CONNECTED, SDK_CURRENT_STATE_REASON_SUCCEED_TO_CONNECT);
    report_link_condition(s);
    if (!find_profile(s, s->docks[dock].peer.mac) && s->profileCount < MAX_PERSISTENT_PROFILES)
    {
        Profile profile = { dock, SDK_DEVICE_CONNECT_MODE_AUTO, SDK_DEVICE_AUTO_CONNECT_RANGE_SHORT };
        s->profiles[s->profileCount++] = profile;
    }
    set_last_attempt(s, dock, SDK_CONNECTION_REPORT_SUCCESSFUL, SDK_SUCCESSFUL_CONNECTION_REPORT_SUCCESS, SDK_FAILED_CONNECTION_REPORT_NON);
}

static StationProfileSdk stored_profile(Session *s, Profile *p)
{
    StationProfileSdk profile;
    memset(&profile, 0, sizeof profile);
    profile.baseInfo = dock_info(&s->docks[p->dock]);
    profile.dynInfo.userDefinedInfo.connectMode = p->connectMode;
    return profile;
}

static uint32_t update_profile(Profile *p, int32_t connectMode, int32_t autoConnectRange)
{
    if (!p)
        return WIGIG_STATUS_ID_NOT_FOUND;
    if (connectMode < 0 || connectMode >= SDK_DEVICE_CONNECT_MODE_INVALID || autoConnectRange < 0 || autoConnectRange >= SDK_DEVICE_AUTO_CONNECT_RANGE_INVALID)
        return WIGIG_STATUS_INVALID_ARG;
    p->connectMode = connectMode;
    p->autoConnectRange = autoConnectRange;
    return WIGIG_STATUS_SUCCESS;
}

static uint32_t dpcd_space(Session *s, uint32_t addr, uint8_t length, uint8_t **space)
{
    Dock *d;
    if (s->connected < 0)
        return WIGIG_STATUS_WRONG_STATE;
    if ((uint64_t)addr + length > DPCD_SIZE)
        return WIGIG_STATUS_INVALID_ARG;
    d = &s->docks[s->connected];
    if (!d->dpcd && !(d->dpcd = calloc(DPCD_SIZE, 1)))
        return WIGIG_STATUS_MEM_ALLOC_FAILED;
    *space = d->dpcd + addr;
    return WIGIG_STATUS_SUCCESS;
}

/* Session */

uint32_t IntelWiGigSdk_InitializeSdk(void **phWrapperController, void *hInfraWrapper)
{
    Peer devices[MAX_DISCOVERABLE_PEERS], docks[MAX_DISCOVERABLE_PEERS];
    Session *s;
    int i;

    (void)hInfraWrapper;
    *phWrapperController = NULL;
    if (read_world("WIGIG_STUB_DEVICES", devices, MAX_DISCOVERABLE_PEERS) == 0)
        return WIGIG_STATUS_DEVICE_NOT_FOUND;
    if (!(s = calloc(1, sizeof *s)))
        return WIGIG_STATUS_MEM_ALLOC_FAILED;
    s->station = devices[0];
    s->dockCount = read_world("WIGIG_STUB_DOCKS", docks, MAX_DISCOVERABLE_PEERS);
    for (i = 0; i < s->dockCount; i++)
    {
        s->docks[i].peer = docks[i];
        dock_defaults(&s->docks[i]);
    }
    s->oobState = world_is("WIGIG_STUB_OOB", "enabled") ? SDK_OOB_STATE_ENABLED : world_is("WIGIG_STUB_OOB", "powerup") ? OOB_DURING_POWER_UP : SDK_OOB_STATE_DISABLED;
    s->fwUpdateRequired = world_is("WIGIG_STUB_FW_UPDATE", "legacy") ? FW_UPDATE_REQUIRED_LEGACY_MODE : FW_UPDATE_REQUIRED_NOT_REQUIRED;
    s->rfState = WIGIG_SDK_RF_STATE_RF_ON;
    s->rfSwitch = SDK_RF_SWITCH_NULL_REASON;
    s->state = SDK_WIGIGFSM_STATE_SCANNING;
    s->reason = SDK_CURRENT_STATE_REASON_INITIAL_STATE;
    s->connected = s->pending = -1;
    s->wpsAction = SDK_WPS_ACTION_INVALID;
    s->wpsStatus = SDK_WPS_STATUS_INVALID;
    s->next = sessions;
    sessions = s;
    *phWrapperController = s;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_FinalizeSdk(void *hWrapperController)
{
    Session **link;
    int i;
    SESSION(hWrapperController);
    for (link = &sessions; *link != s; link = &(*link)->next)
        ;
    *link = s->next;
    for (i = 0; i < s->dockCount; i++)
        free(s->docks[i].dpcd);
    while (s->managements)
    {
        Management *m = s->managements;
        s->managements = m->next;
        free(m);
    }
    free(s);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDevicesList(uint8_t *pOutputBuffer, uint32_t *pOutputBufferSize)
{
    Peer devices[MAX_DISCOVERABLE_PEERS];
    int i, count = read_world("WIGIG_STUB_DEVICES", devices, MAX_DISCOVERABLE_PEERS);
    uint32_t written = 0;

    for (i = 0; i < count; i++)
    {
        uint32_t length = (uint32_t)strlen(devices[i].name) + 1;
        if (written + length > *pOutputBufferSize)
            return WIGIG_STATUS_BUFFER_TOO_SHORT;
        memcpy(pOutputBuffer + written, devices[i].name, length);
        written += length;
    }
    *pOutputBufferSize = written;
    return WIGIG_STATUS_SUCCESS;
}

/* Adapter calls */

uint32_t IntelWiGigSdk_GetDeviceInfo(void *hWrapperHandle, StationBasicInfoSdk *stationInfo)
{
    SESSION(hWrapperHandle);
    *stationInfo = station_info(s->station.name, s->station.mac, SDK_DEVICE_TYPE_NB);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_SetDeviceName(void *hWrapperHandle, const char *ssid, uint8_t length)
{
    SESSION(hWrapperHandle);
    if (length > DEVICE_NAME_VALID_RANGE)
        return WIGIG_STATUS_INVALID_ARG;
    snprintf(s->station.name, sizeof s->station.name, "%.*s", (int)length, ssid);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDeviceStatus(void *hWrapperHandle, int32_t *status, int32_t *reason)
{
    SESSION(hWrapperHandle);
    *status = s->state;
    *reason = s->reason;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDeviceDiagnostics(void *hWrapperHandle, sDeviceDiagnosticsSDK *pDeviceDiagnostics)
{
    SESSION(hWrapperHandle);
    pDeviceDiagnostics->R_Temperature = DEVICE_R_TEMPERATURE;
    pDeviceDiagnostics->M_Temperature = DEVICE_M_TEMPERATURE;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetVersionInfo(void *hWrapperHandle, WiGigVersionsSdk *pVersion)
{
    WiGigVersionsSdk versions = { SDK_API_VERSION, SW_RELEASE_VERSION, OTP_VERSION, WIGIG_DEVICE_ID, WIGIG_SUBSYSTEM_ID,
        { { "WiGig MAC", 0x0201, 2 }, { "WiGig RFEM", 0x0103, 2 } },
        { { "WiGig SDK", SW_RELEASE_VERSION, 1 }, { "WiGig Driver", SW_RELEASE_VERSION, 1 } },
        OEM_ID, OEM_SKU_ID };
    SESSION(hWrapperHandle);
    *pVersion = versions;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDllVersion(pWiGigVersionsSdk *pVersions)
{
    pWiGigVersionsSdk versions = { SW_RELEASE_VERSION, SW_RELEASE_VERSION, SDK_API_VERSION, { 3, 1 } };
    *pVersions = versions;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_CmdControlRfState(void *hWrapperHandle, int32_t state, int32_t source)
{
    SESSION(hWrapperHandle);
    if (state < 0 || state >= WIGIG_SDK_RF_STATE_INVALID || source < 0 || source >= SDK_RF_SOURCE_INVALID)
        return WIGIG_STATUS_INVALID_ARG;
    if (state == WIGIG_SDK_RF_STATE_RF_OFF)
    {
        s->connected = s->pending = -1;
        s->rfState = state;
        s->rfSwitch = source == SDK_RF_SOURCE_AIRPLANE_MODE ? SDK_RF_SWITCH_AIRPLANE_MODE : SDK_RF_SWITCH_SW;
        REPORT(s, RF_CALLBACK, IndStateFunc, s->rfState, s->rfSwitch);
        set_state(s, SDK_WIGIGFSM_STATE_STOPPED, SDK_CURRENT_STATE_REASON_REQUESTED_RF_OFF_IND);
        return WIGIG_STATUS_SUCCESS;
    }
    s->rfState = state;
    s->rfSwitch = SDK_RF_SWITCH_NULL_REASON;
    REPORT(s, RF_CALLBACK, IndStateFunc, s->rfState, s->rfSwitch);
    set_state(s, SDK_WIGIGFSM_STATE_SCANNING, SDK_CURRENT_STATE_REASON_REQUESTED_RF_ON_IND);
    report_scan_results(s);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDeviceRfState(void *hWrapperHandle, int32_t *state, int32_t *reason)
{
    SESSION(hWrapperHandle);
    *state = s->rfState;
    *reason = s->rfSwitch;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_CmdBecomeDiscoverable(void *hWrapperHandle)
{
    SESSION(hWrapperHandle);
    if (s->rfState != WIGIG_SDK_RF_STATE_RF_ON)
        return WIGIG_STATUS_WRONG_STATE;
    s->discoverable = 1;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_CmdAbortDiscoverable(void *hWrapperHandle)
{
    SESSION(hWrapperHandle);
    if (!s->discoverable)
        return WIGIG_STATUS_WRONG_STATE;
    s->discoverable = 0;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetScanResults(void *hWrapperHandle, ScanPeerSdk *pStationBasicInfoArray, int32_t *numOfEntries)
{
    SESSION(hWrapperHandle);
    *numOfEntries = scan(s, pStationBasicInfoArray, *numOfEntries);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_CmdConnect(void *hWrapperHandle, const uint8_t *macAddress)
{
    int dock;
    SESSION(hWrapperHandle);
    if (s->rfState != WIGIG_SDK_RF_STATE_RF_ON || s->connected >= 0 || s->pending >= 0)
        return WIGIG_STATUS_WRONG_STATE;
    if ((dock = find_dock(s, macAddress)) < 0)
        return WIGIG_STATUS_DEVICE_NOT_FOUND;
    if (!s->docks[dock].peer.hasPin)
    {
        complete_connection(s, dock);
        return WIGIG_STATUS_SUCCESS;
    }
    s->pending = dock;
    set_state(s, SDK_WIGIGFSM_STATE_CONNECTING, SDK_CURRENT_STATE_REASON_COMMAND_IN_PROGRESS);
    set_wps(s, SDK_WPS_ACTION_PIN, SDK_WPS_STATUS_PENDING);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_SetProvisioningCode(void *hWrapperHandle, uint32_t provisioningCode)
{
    SESSION(hWrapperHandle);
    if (s->pending < 0)
        return WIGIG_STATUS_WRONG_STATE;
    if (provisioningCode != s->docks[s->pending].peer.pin)
    {
        set_wps(s, SDK_WPS_ACTION_PIN, SDK_WPS_STATUS_WRONG_PIN_STILL_PENDING);
        return WIGIG_STATUS_SUCCESS;
    }
    set_wps(s, SDK_WPS_ACTION_PIN, SDK_WPS_STATUS_SUCCESSFUL);
    complete_connection(s, s->pending);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_CmdCancelProvisioningProcess(void *hWrapperHandle)
{
    SESSION(hWrapperHandle);
    if (s->pending < 0)
        return WIGIG_STATUS_WRONG_STATE;
    set_last_attempt(s, s->pending, SDK_CONNECTION_REPORT_FAILED, SDK_SUCCESSFUL_CONNECTION_REPORT_NON, SDK_FAILED_CONNECTION_REPORT_USER_CANCEL_WPS);
    s->pending = -1;
    set_state(s, SDK_WIGIGFSM_STATE_SCANNING, SDK_CURRENT_STATE_REASON_REQUESTED_BY_APPLICATION);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_CmdDisconnect(void *hWrapperHandle, const uint8_t *macAddress)
{
    SESSION(hWrapperHandle);
    if (s->connected < 0 || s->connected != find_dock(s, macAddress))
        return WIGIG_STATUS_WRONG_STATE;
    s->connected = -1;
    set_state(s, SDK_WIGIGFSM_STATE_SCANNING, SDK_CURRENT_STATE_REASON_REQUESTED_BY_APPLICATION);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetCurrentConnectionInfo(void *hWrapperHandle, StationBasicInfoSdk *pInfo, int32_t *pAlwaysManual,
    uint32_t *pPeerSignalQuality, int32_t *pPerformanceQuality, int32_t *pActiveChannel, int32_t *pWdeConfigurationLimit)
{
    Dock *d;
    SESSION(hWrapperHandle);
    if (s->connected < 0)
        return WIGIG_STATUS_WRONG_STATE;
    d = &s->docks[s->connected];
    *pInfo = dock_info(d);
    *pAlwaysManual = d->settings.alwaysManual.value;
    *pPeerSignalQuality = d->peer.quality;
    *pPerformanceQuality = performance(d->peer.quality);
    *pActiveChannel = d->settings.preferredChannel.value == CHANNELS_AUTO ? CHANNELS_1 : d->settings.preferredChannel.value;
    *pWdeConfigurationLimit = SDK_WDE_CONFIGURATION_LIMIT_NO_WDE;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetResultsOfLastConnectionAttempt(void *hWrapperHandle, StationBasicInfoSdk *pInfo, ConnectionAttemptSdk *pConnectionAttempt)
{
    SESSION(hWrapperHandle);
    *pInfo = s->lastAttemptInfo;
    *pConnectionAttempt = s->lastAttempt;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetWpsStatus(void *hWrapperHandle, int32_t *pWpsRequestAction, int32_t *pWpsStatus)
{
    SESSION(hWrapperHandle);
    *pWpsRequestAction = s->wpsAction;
    *pWpsStatus = s->wpsStatus;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetStoredProfiles(void *hWrapperHandle, StationProfileSdk *arr, int32_t *numOfEntries)
{
    int i;
    SESSION(hWrapperHandle);
    for (i = 0; i < s->profileCount && i < *numOfEntries; i++)
        arr[i] = stored_profile(s, &s->profiles[i]);
    *numOfEntries = i;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetCurrentConnectedProfile(void *hWrapperHandle, StationProfileSdkEx *pStationProfileSdkEx)
{
    Profile *p;
    SESSION(hWrapperHandle);
    if (s->connected < 0)
        return WIGIG_STATUS_WRONG_STATE;
    memset(pStationProfileSdkEx, 0, sizeof *pStationProfileSdkEx);
    pStationProfileSdkEx->baseInfo = dock_info(&s->docks[s->connected]);
    pStationProfileSdkEx->isAlwaysManual = s->docks[s->connected].settings.alwaysManual.value;
    if ((p = find_profile(s, s->docks[s->connected].peer.mac)))
    {
        pStationProfileSdkEx->dynInfo = stored_profile(s, p).dynInfo;
        pStationProfileSdkEx->autoConnectRange = p->autoConnectRange;
    }
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_UpdateConnectionProfile(void *hWrapperHandle, const uint8_t *macAddress, UserDefinedInfo *pUserDefinedInfo)
{
    Profile *p;
    SESSION(hWrapperHandle);
    p = find_profile(s, macAddress);
    return update_profile(p, pUserDefinedInfo->connectMode, p ? p->autoConnectRange : SDK_DEVICE_AUTO_CONNECT_RANGE_SHORT);
}

uint32_t IntelWiGigSdk_UpdateConnectionProfileEx(void *hWrapperHandle, const uint8_t *macAddress, UserDefinedInfoEx *pUserDefinedInfo)
{
    SESSION(hWrapperHandle);
    return update_profile(find_profile(s, macAddress), pUserDefinedInfo->connectMode, pUserDefinedInfo->autoConnectRange);
}

uint32_t IntelWiGigSdk_RemoveConnectionProfile(void *hWrapperHandle, const uint8_t *macAddress)
{
    Profile *p;
    SESSION(hWrapperHandle);
    if (!(p = find_profile(s, macAddress)))
        return WIGIG_STATUS_ID_NOT_FOUND;
    memmove(p, p + 1, (size_t)(&s->profiles[--s->profileCount] - p) * sizeof *p);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetOobState(void *hWrapperHandle, int32_t *pOobState)
{
    SESSION(hWrapperHandle);
    if (s->oobState == OOB_DURING_POWER_UP)
        return WIGIG_STATUS_DURING_POWER_UP_SEQUENCE;
    *pOobState = s->oobState;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetFwUpdateRequired(void *hWrapperHandle, int32_t *fwUpdateRequiredType)
{
    SESSION(hWrapperHandle);
    *fwUpdateRequiredType = s->fwUpdateRequired;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_MstHubDpcdRead(void *hWrapperHandle, uint32_t addr, uint8_t length, uint8_t *pBuffer)
{
    uint8_t *space;
    uint32_t status;
    SESSION(hWrapperHandle);
    if ((status = dpcd_space(s, addr, length, &space)) == WIGIG_STATUS_SUCCESS)
        memcpy(pBuffer, space, length);
    return status;
}

uint32_t IntelWiGigSdk_MstHubDpcdWrite(void *hWrapperHandle, uint32_t addr, uint8_t length, const uint8_t *pBuffer)
{
    uint8_t *space;
    uint32_t status;
    SESSION(hWrapperHandle);
    if ((status = dpcd_space(s, addr, length, &space)) == WIGIG_STATUS_SUCCESS)
        memcpy(space, pBuffer, length);
    return status;
}

uint32_t IntelWiGigSdk_SubscribeCallbacks(void *hWrapperHandle, CallbackStruct *callbacks)
{
    int i;
    SESSION(hWrapperHandle);
    for (i = 0; i < callbacks->numOfCallbacks && i < CALLBACK_COUNT; i++)
        if (callbacks->callbacks[i])
            s->callbacks[i] = callbacks->callbacks[i];
    REPORT(s, STATUS_CALLBACK, IndStateFunc, s->state, s->reason);
    REPORT(s, RF_CALLBACK, IndStateFunc, s->rfState, s->rfSwitch);
    if (s->oobState != OOB_DURING_POWER_UP)
        REPORT(s, OOB_CALLBACK, IndValueFunc, s->oobState);
    REPORT(s, FW_UPDATE_REQUIRED_CALLBACK, IndValueFunc, s->fwUpdateRequired);
    report_scan_results(s);
    report_link_condition(s);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_UnSubscribeAllCallbacks(void *hWrapperHandle)
{
    SESSION(hWrapperHandle);
    memset(s->callbacks, 0, sizeof s->callbacks);
    memset(s->dockCallbacks, 0, sizeof s->dockCallbacks);
    return WIGIG_STATUS_SUCCESS;
}

/* Dock calls */

static const int32_t dockChannels[MAX_SUPPORTED_CHANNELS] = DOCK_CHANNELS;

static void report_dock_config(Session *s, int32_t change)
{
    REPORT(s, DOCK_CONFIG_CALLBACK, IndValueFunc, change);
}

static int password_is(const Password *password, const uint8_t *bytes, uint32_t length)
{
    return password->length == length && memcmp(password->bytes, bytes, length) == 0;
}

static uint32_t set_password(Session *s, const uint8_t *mac, int it, const uint8_t *current, uint32_t currentLength, const uint8_t *next, uint32_t nextLength)
{
    int dock = find_dock(s, mac);
    Password *password;
    if (dock < 0)
        return WIGIG_STATUS_DEVICE_NOT_FOUND;
    password = it ? &s->docks[dock].itPassword : &s->docks[dock].userPassword;
    if (!password_is(password, current, currentLength))
        return WIGIG_STATUS_INCORRECT_DOCK_MANAGEMENT_PASSWORD;
    if (nextLength > WIGIG_SDK_PASSPHRASE_VALID_RANGE)
        return WIGIG_STATUS_INVALID_ARG;
    memcpy(password->bytes, next, nextLength);
    password->length = nextLength;
    report_dock_config(s, it ? SDK_DOCK_CONFIG_CHANGE_IT_PASSWORD : SDK_DOCK_CONFIG_CHANGE_USER_PASSWORD);
    return WIGIG_STATUS_SUCCESS;
}

/* An IT session stores the user-read-only flag; any other session is refused a flagged field. */
static uint32_t may_write(Management *m, int32_t *userReadOnly, int32_t bIsUserReadOnly)
{
    if (m->passwordType == PASSWORD_TYPE_IT)
        *userReadOnly = bIsUserReadOnly;
    else if (*userReadOnly)
        return WIGIG_STATUS_WRITE_TO_USER_READ_ONLY_FIELD_ERROR;
    return WIGIG_STATUS_SUCCESS;
}

static uint32_t set_setting(Session *s, Management *m, Setting *setting, int32_t bIsUserReadOnly, int32_t value, int32_t change)
{
    uint32_t status = may_write(m, &setting->userReadOnly, bIsUserReadOnly);
    if (status == WIGIG_STATUS_SUCCESS)
    {
        setting->value = value;
        report_dock_config(s, change);
    }
    return status;
}

static uint32_t get_setting(const Setting *setting, int32_t *pbIsUserReadOnly, int32_t *value)
{
    *pbIsUserReadOnly = setting->userReadOnly;
    *value = setting->value;
    return WIGIG_STATUS_SUCCESS;
}

static void report_upgrade(Session *s, Dock *d, uint32_t status, uint32_t progress)
{
    d->upgradeStatus = status;
    d->upgradeProgress = progress;
    if (s->upgradeCallback)
        s->upgradeCallback(status, progress);
}

uint32_t IntelWiGigSdk_InitializeDockManagementSession(void *hWrapperHandle, const uint8_t *pDockMacAddress, const uint8_t *pPassword,
    uint8_t passwordLength, int32_t passwordType, void **phDockManagementHandle)
{
    int dock, allowed;
    Dock *d;
    Management *m;
    SESSION(hWrapperHandle);
    if ((dock = find_dock(s, pDockMacAddress)) < 0)
        return WIGIG_STATUS_DEVICE_NOT_FOUND;
    d = &s->docks[dock];
    allowed = passwordType == PASSWORD_TYPE_DOCK ? password_is(&d->userPassword, pPassword, passwordLength)
        : passwordType == PASSWORD_TYPE_IT ? password_is(&d->itPassword, pPassword, passwordLength)
        : passwordType == PASSWORD_TYPE_NO_PASSWORD && d->userPassword.length == 0;
    if (!allowed)
        return WIGIG_STATUS_INCORRECT_DOCK_MANAGEMENT_PASSWORD;
    if (!(m = calloc(1, sizeof *m)))
        return WIGIG_STATUS_MEM_ALLOC_FAILED;
    m->dock = dock;
    m->passwordType = passwordType;
    m->next = s->managements;
    s->managements = m;
    *phDockManagementHandle = m;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_FinalizeDockManagementSession(void *hWrapperHandle, void *hDockManagementHandle)
{
    Management **link;
    SESSION(hWrapperHandle);
    for (link = &s->managements; *link && *link != hDockManagementHandle; link = &(*link)->next)
        ;
    if (!*link)
        return WIGIG_STATUS_INVALID_DOCK_MGMT_HANDLE;
    *link = (*link)->next;
    free(hDockManagementHandle);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_SetDockUserPassword(void *hWrapperHandle, const uint8_t *pDockMacAddress, const uint8_t *pCurrentPassword,
    uint32_t currentLength, const uint8_t *pNewPassword, uint32_t newLength)
{
    SESSION(hWrapperHandle);
    return set_password(s, pDockMacAddress, 0, pCurrentPassword, currentLength, pNewPassword, newLength);
}

uint32_t IntelWiGigSdk_SetDockITPassword(void *hWrapperHandle, const uint8_t *pDockMacAddress, const uint8_t *pCurrentPassword,
    uint32_t currentLength, const uint8_t *pNewPassword, uint32_t newLength)
{
    SESSION(hWrapperHandle);
    return set_password(s, pDockMacAddress, 1, pCurrentPassword, currentLength, pNewPassword, newLength);
}

uint32_t IntelWiGigSdk_GetDockUserPasswordStatus(void *hWrapperHandle, const uint8_t *pDockMacAddress, int32_t *pUserPasswordStatus)
{
    int dock;
    SESSION(hWrapperHandle);
    if ((dock = find_dock(s, pDockMacAddress)) < 0)
        return WIGIG_STATUS_DEVICE_NOT_FOUND;
    *pUserPasswordStatus = s->docks[dock].userPassword.length ? USER_PASSWORD_SET : USER_PASSWORD_NOT_SET;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDockDeviceName(void *hWrapperHandle, void *hDockManagementHandle, int32_t *pbIsUserReadOnly, char *pDeviceName, uint8_t *pLength)
{
    size_t length;
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    if ((length = strlen(d->settings.deviceName)) >= *pLength)
        return WIGIG_STATUS_BUFFER_TOO_SHORT;
    memcpy(pDeviceName, d->settings.deviceName, length + 1);
    *pLength = (uint8_t)length;
    *pbIsUserReadOnly = d->settings.deviceNameReadOnly;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_SetDockDeviceName(void *hWrapperHandle, void *hDockManagementHandle, int32_t bIsUserReadOnly, const char *pDeviceName, uint32_t length)
{
    uint32_t status;
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    if (length > DEVICE_NAME_VALID_RANGE)
        return WIGIG_STATUS_INVALID_ARG;
    if ((status = may_write(m, &d->settings.deviceNameReadOnly, bIsUserReadOnly)) != WIGIG_STATUS_SUCCESS)
        return status;
    snprintf(d->settings.deviceName, sizeof d->settings.deviceName, "%.*s", (int)length, pDeviceName);
    report_dock_config(s, SDK_DOCK_CONFIG_CHANGE_DEVICE_NAME);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDockWpsMethod(void *hWrapperHandle, void *hDockManagementHandle, int32_t *pbIsUserReadOnly, uint32_t *pWpsMethod, uint32_t *pWpsAllowedMethods)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    *pWpsAllowedMethods = DOCK_WPS_ALLOWED_METHODS;
    return get_setting(&d->settings.wpsMethod, pbIsUserReadOnly, (int32_t *)pWpsMethod);
}

uint32_t IntelWiGigSdk_SetDockWpsMethod(void *hWrapperHandle, void *hDockManagementHandle, int32_t bIsUserReadOnly, uint32_t wpsMethod)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    if (wpsMethod >= 32 || !(DOCK_WPS_ALLOWED_METHODS & 1u << wpsMethod))
        return WIGIG_STATUS_INVALID_ARG;
    return set_setting(s, m, &d->settings.wpsMethod, bIsUserReadOnly, (int32_t)wpsMethod, SDK_DOCK_CONFIG_CHANGE_WPS_METHOD);
}

uint32_t IntelWiGigSdk_GetDockChannelsInfo(void *hWrapperHandle, void *hDockManagementHandle, int32_t *pbIsUserReadOnly, int32_t *pOtpChannels, int32_t *preferredChannel)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    memcpy(pOtpChannels, dockChannels, sizeof dockChannels);
    return get_setting(&d->settings.preferredChannel, pbIsUserReadOnly, preferredChannel);
}

uint32_t IntelWiGigSdk_SetDockPreferredChannel(void *hWrapperHandle, void *hDockManagementHandle, int32_t bIsUserReadOnly, int32_t preferredChannel)
{
    int i, listed = preferredChannel == CHANNELS_AUTO;
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    for (i = 0; i < MAX_SUPPORTED_CHANNELS; i++)
        listed |= dockChannels[i] == preferredChannel;
    if (!listed)
        return WIGIG_STATUS_INVALID_ARG;
    return set_setting(s, m, &d->settings.preferredChannel, bIsUserReadOnly, preferredChannel, SDK_DOCK_CONFIG_CHANGE_PREFERRED_CHANNEL);
}

uint32_t IntelWiGigSdk_GetDockConnectionLimitation(void *hWrapperHandle, void *hDockManagementHandle, int32_t *pbIsUserReadOnly, int32_t *pbIsAlwaysManual)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    return get_setting(&d->settings.alwaysManual, pbIsUserReadOnly, pbIsAlwaysManual);
}

uint32_t IntelWiGigSdk_SetDockConnectionLimitation(void *hWrapperHandle, void *hDockManagementHandle, int32_t bIsUserReadOnly, int32_t bIsAlwaysManual)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    return set_setting(s, m, &d->settings.alwaysManual, bIsUserReadOnly, bIsAlwaysManual, SDK_DOCK_CONFIG_CHANGE_CONNECTION_LIMITATION);
}

uint32_t IntelWiGigSdk_GetDockPairingLimitation(void *hWrapperHandle, void *hDockManagementHandle, int32_t *pbIsUserReadOnly, int32_t *pbIsAlwaysPair)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    return get_setting(&d->settings.alwaysPair, pbIsUserReadOnly, pbIsAlwaysPair);
}

uint32_t IntelWiGigSdk_SetDockPairingLimitation(void *hWrapperHandle, void *hDockManagementHandle, int32_t bIsUserReadOnly, int32_t bIsAlwaysPair)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    return set_setting(s, m, &d->settings.alwaysPair, bIsUserReadOnly, bIsAlwaysPair, SDK_DOCK_CONFIG_CHANGE_PAIRING_LIMITATION);
}

uint32_t IntelWiGigSdk_GetDockRestrictionInfo(void *hWrapperHandle, void *hDockManagementHandle, int32_t *bIsUserReadOnly, int32_t *bIsDockRestricted)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    return get_setting(&d->settings.restricted, bIsUserReadOnly, bIsDockRestricted);
}

uint32_t IntelWiGigSdk_SetDockRestriction(void *hWrapperHandle, void *hDockManagementHandle, int32_t bIsUserReadOnly, int32_t bIsDockRestricted)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    return set_setting(s, m, &d->settings.restricted, bIsUserReadOnly, bIsDockRestricted, SDK_DOCK_CONFIG_CHANGE_RESTRICTED_DOCK);
}

uint32_t IntelWiGigSdk_SetDockITMetaData(void *hWrapperHandle, void *hDockManagementHandle, const uint8_t *pMetaData, uint32_t length)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    if (length > WIGIG_SDK_META_DATA_VALID_RANGE)
        return WIGIG_STATUS_INVALID_ARG;
    memcpy(d->settings.metaData, pMetaData, length);
    d->settings.metaDataLength = length;
    report_dock_config(s, SDK_DOCK_CONFIG_CHANGE_DOCK_IT_METADATA);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDockITMetaData(void *hWrapperHandle, void *hDockManagementHandle, uint8_t *pMetaData, uint32_t *pLength)
{
    uint32_t capacity;
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    capacity = *pLength;
    *pLength = d->settings.metaDataLength;
    if (capacity < d->settings.metaDataLength)
        return WIGIG_STATUS_BUFFER_TOO_SHORT;
    memcpy(pMetaData, d->settings.metaData, d->settings.metaDataLength);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDockVersionInfoEx(void *hWrapperHandle, void *hDockManagementHandle, sDockVersionInfoEx *pDockVersionInfo)
{
    sDockVersionInfoEx versions = { DOCK_CURRENT_FW_VERSION, DOCK_FACTORY_FW_VERSION, ACTIVE_FW_VERSION_MAIN, DOCK_NVM_VERSION,
        DOCK_MAC_HW_VERSION, 2, DOCK_RFEM_HW_VERSION, DOCK_RFEM_HW_VERSION, OEM_ID, OEM_SKU_ID, WIGIG_DEVICE_ID, WIGIG_SUBSYSTEM_ID,
        { 1, 1, 0x0409, OEM_ID }, DOCK_DDR_FW_VERSION };
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    versions.ActiveFwVersion = d->activeFwVersion;
    *pDockVersionInfo = versions;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDockVersionInfo(void *hWrapperHandle, void *hDockManagementHandle, void *pDockVersionInfo)
{
    sDockVersionInfoEx versions;
    uint32_t status = IntelWiGigSdk_GetDockVersionInfoEx(hWrapperHandle, hDockManagementHandle, &versions);
    if (status == WIGIG_STATUS_SUCCESS)
        memcpy(pDockVersionInfo, &versions, offsetof(sDockVersionInfoEx, ddrFwVersion));
    return status;
}

uint32_t IntelWiGigSdk_GetDockDiagnostics(void *hWrapperHandle, void *hDockManagementHandle, sDockDiagnosticsSDK *pDockDiagnostics)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    (void)d;
    pDockDiagnostics->R_Temperature = DOCK_R_TEMPERATURE;
    pDockDiagnostics->M_Temperature = DOCK_M_TEMPERATURE;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDockUserFWUpgradeEnable(void *hWrapperHandle, void *hDockManagementHandle, int32_t *pEnableDockUserFwUpgrade)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    (void)d;
    *pEnableDockUserFwUpgrade = DOCK_USER_FW_UPGRADE_ENABLE;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_CmdDockRestoreToDefaultSettings(void *hWrapperHandle, void *hDockManagementHandle)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    dock_defaults(d);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_CmdDockRestoreToFactoryFwVersion(void *hWrapperHandle, void *hDockManagementHandle)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    d->activeFwVersion = ACTIVE_FW_VERSION_FACTORY;
    return WIGIG_STATUS_SUCCESS;
}

/* Reads the file in chunks as the transfer to the dock would, reporting each step. */
uint32_t IntelWiGigSdk_CmdStartDockFWUpgrade(void *hWrapperHandle, void *hDockManagementHandle, int32_t slotId, const char *pFileName,
    uint32_t fileNameLength, int32_t bIsResetNeeded, int32_t *pRejectReason)
{
    uint8_t chunk[DOCK_PACK_CHUNK];
    struct stat file;
    uint64_t transferred = 0;
    size_t got;
    FILE *pack;
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    (void)fileNameLength;
    *pRejectReason = FW_UPGRADE_REJECTED_COUNT;
    if (slotId < 0 || slotId >= FW_SLOT_ID_COUNT)
    {
        *pRejectReason = FW_UPGRADE_REJECTED_INVALID_SLOT_ID;
        return WIGIG_STATUS_FWU_INVALID_SLOT_ID;
    }
    if (!(pack = fopen(pFileName, "rb")) || fstat(fileno(pack), &file) != 0 || !S_ISREG(file.st_mode))
    {
        if (pack)
            fclose(pack);
        return WIGIG_STATUS_LOAD_FILE_FAILED;
    }
    if (file.st_size > DOCK_PACK_LIMIT)
    {
        fclose(pack);
        *pRejectReason = FW_UPGRADE_REJECTED_SIZE_EXCEEDS_LIMIT;
        return WIGIG_STATUS_FW_UPGRADE_DOCK_PACK_EXEEDS_LIMIT;
    }
    report_upgrade(s, d, DOCK_UPGRADE_STATUS_STARTED, 0);
    while ((got = fread(chunk, 1, sizeof chunk, pack)) > 0)
    {
        transferred += got;
        report_upgrade(s, d, DOCK_UPGRADE_STATUS_FILE_TRANSFER, (uint32_t)(transferred * 100 / (uint64_t)file.st_size));
    }
    fclose(pack);
    report_upgrade(s, d, DOCK_UPGRADE_STATUS_VERIFICATION, d->upgradeProgress);
    if (transferred == 0)
    {
        report_upgrade(s, d, DOCK_UPGRADE_STATUS_ERROR_VERIFICATION, 0);
        return WIGIG_STATUS_SUCCESS;
    }
    report_upgrade(s, d, DOCK_UPGRADE_STATUS_FW_BURN, d->upgradeProgress);
    if (bIsResetNeeded)
    {
        report_upgrade(s, d, DOCK_UPGRADE_STATUS_RESETING_DEVICE, d->upgradeProgress);
        if (slotId == FW_SLOT_ID_CURRENT)
            d->activeFwVersion = ACTIVE_FW_VERSION_MAIN;
    }
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetDockFWUpgradeStatus(void *hWrapperHandle, void *hDockManagementHandle, uint32_t *pDockUpgradeStatus)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    *pDockUpgradeStatus = d->upgradeStatus;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_GetResultOfLastDockFWUpgrade(void *hWrapperHandle, void *hDockManagementHandle, uint32_t *pDockUpgradeStatus, uint32_t *pProgress)
{
    DOCK_SESSION(hWrapperHandle, hDockManagementHandle);
    *pDockUpgradeStatus = d->upgradeStatus;
    *pProgress = d->upgradeProgress;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_SubscribeDockFWUpgradeStatus(void *hWrapperHandle, IndDockFWUpgradeStatusChanged pCallback)
{
    SESSION(hWrapperHandle);
    s->upgradeCallback = pCallback;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_UnSubscribeDockFWUpgradeStatus(void *hWrapperHandle)
{
    SESSION(hWrapperHandle);
    s->upgradeCallback = NULL;
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigSdk_SubscribeDockCallbacks(void *hWrapperHandle, SdkDockCallbackData *dockCallbacks)
{
    int i;
    SESSION(hWrapperHandle);
    for (i = 0; i < dockCallbacks->numOfCallbacks && i < DOCK_CALLBACK_COUNT; i++)
        if (dockCallbacks->callbacks[i])
            s->dockCallbacks[i] = dockCallbacks->callbacks[i];
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigDock_ShortPress(void *hWrapperHandle)
{
    const char *name;
    SESSION(hWrapperHandle);
    if (s->connected < 0)
        return WIGIG_STATUS_WRONG_STATE;
    name = s->docks[s->connected].settings.deviceName;
    if (s->dockCallbacks[DOCK_IDENTIFY_CALLBACK])
        ((DockIdentifyIndFunc)s->dockCallbacks[DOCK_IDENTIFY_CALLBACK])((uint8_t)strlen(name), (const uint8_t *)name);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigDock_LongPress(void *hWrapperHandle)
{
    SESSION(hWrapperHandle);
    if (s->connected < 0)
        return WIGIG_STATUS_WRONG_STATE;
    if (s->dockCallbacks[DOCK_WPS_CALLBACK])
        ((DockWpsKeyRequestedFunc)s->dockCallbacks[DOCK_WPS_CALLBACK])(SDK_WPS_ACTION_PBC, SDK_WPS_STATUS_PENDING, 0);
    return WIGIG_STATUS_SUCCESS;
}

uint32_t IntelWiGigDock_OsdState(void *hWrapperHandle, int32_t isNewStateOn)
{
    SESSION(hWrapperHandle);
    if (s->connected < 0)
        return WIGIG_STATUS_WRONG_STATE;
    s->osdState = isNewStateOn;
    return WIGIG_STATUS_SUCCESS;
}
