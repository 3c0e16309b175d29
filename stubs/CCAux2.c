/*
 * Stand-in for the unit's native library CCAux2.dll and for the unit's hardware, which do not
 * exist on these machines (see README.md). It is not the real library: the unit is a table of
 * key=value text, filled from the file that the environment variable CCAUX2_UNIT names; a getter
 * reads its value, a setter stores its arguments under its getter's key.
 * Built by stubs/CCAux2.targets: gcc -shared -fPIC -o libCCAux2.so stubs/CCAux2.c
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum {
    SUCCESS, OPEN_FAILED, NOT_SUPPORTED, BUFFER_SIZE_ERROR = 6, INVALID_PARAMETER = 9, VERIFY_FAILED = 14,
    NOT_RUNNING = 21, MEM_ALLOC_FAIL = 32
};

static const char *errNames[] = {
    "SUCCESS", "OPEN_FAILED", "NOT_SUPPORTED", "UNKNOWN_FEATURE", "DATATYPE_MISMATCH",
    "CODE_NOT_EXIST", "BUFFER_SIZE_ERROR", "IOCTRL_FAIL", "INVALID_DATA", "INVALID_PARAMETER",
    "CREATE_THREAD_ERROR", "IN_PROGRESS", "CHECKSUM", "INIT_FAILED", "VERIFY_FAILED",
    "DEVICE_READ_DATA_FAILED", "DEVICE_WRITE_DATA_FAILED", "COMMAND_FAILED", "EEPROM_ERROR",
    "JIDA_TEMP_ERROR", "AVERAGE_CALC_STARTED", "NOT_RUNNING", "I2C_EXPANDER_READ_FAILED",
    "I2C_EXPANDER_WRITE_FAILED", "I2C_EXPANDER_INIT_FAILED", "NEWER_SS_VERSION_REQUIRED",
    "NEWER_FPGA_VERSION_REQUIRED", "NEWER_FRONT_VERSION_REQUIRED", "TELEMATICS_GPRS_NOT_AVAILABLE",
    "TELEMATICS_WLAN_NOT_AVAILABLE", "TELEMATICS_BT_NOT_AVAILABLE", "TELEMATICS_GPS_NOT_AVAILABLE",
    "MEM_ALLOC_FAIL"
};

/* ---- the unit: one table of key=value text per process ---- */

static struct { char *key, *val; } *table;
static int entries, loaded;

static char **find(const char *key)
{
    for (int i = 0; i < entries; i++)
        if (!strcmp(table[i].key, key)) return &table[i].val;
    return NULL;
}

static void store(const char *key, const char *val)
{
    char **v = find(key);
    if (v) { free(*v); *v = strdup(val); return; }
    table = realloc(table, (entries + 1) * sizeof *table);
    table[entries].key = strdup(key);
    table[entries++].val = strdup(val);
}

static void load(void)
{
    const char *path = getenv("CCAUX2_UNIT");
    char line[1024];
    FILE *f;
    loaded = 1;
    if (!path || !(f = fopen(path, "r"))) return;
    while (fgets(line, sizeof line, f)) {
        char *eq;
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '#' || !(eq = strchr(line, '='))) continue;
        *eq = 0;
        store(line, eq + 1);
    }
    fclose(f);
}

/* The key of a value picked by an argument: "Adc_getVoltage" and 1 give "Adc_getVoltage.1". */
static const char *key(const char *name, unsigned int arg)
{
    static char buf[128];
    snprintf(buf, sizeof buf, "%s.%u", name, arg);
    return buf;
}

/* Reads the outs from the value of key with sscanf's format; NOT_SUPPORTED where it has none. */
static int scan(const char *key, const char *format, ...)
{
    char **v = find(key);
    va_list ap;
    if (!v) return NOT_SUPPORTED;
    va_start(ap, format);
    vsscanf(*v, format, ap);
    va_end(ap);
    return SUCCESS;
}

/* Stores the arguments, printed with format, as the value of key. */
static int put(const char *key, const char *format, ...)
{
    char val[256];
    va_list ap;
    va_start(ap, format);
    vsnprintf(val, sizeof val, format, ap);
    va_end(ap);
    store(key, val);
    return SUCCESS;
}

/* Copies the string value of key and its terminating 0 into buff of len bytes. */
static int text(const char *key, char *buff, int len)
{
    char **v = find(key);
    if (!v) return NOT_SUPPORTED;
    if ((int)strlen(*v) + 1 > len) return BUFFER_SIZE_ERROR;
    strcpy(buff, *v);
    return SUCCESS;
}

static void *handle(void)
{
    if (!loaded) load();
    return malloc(1);
}

const char *GetErrorStringA(int err)
{
    int known = err >= 0 && err < (int)(sizeof errNames / sizeof *errNames);
    return known ? errNames[err] : "";
}

/* ---- getters and setters ---- */

/* A value's C type, its sscanf format and its printf format. */
#define U8 unsigned char, "%hhu", "%hhu"
#define U16 unsigned short, "%hu", "%hu"
#define S16 short, "%hd", "%hd"
#define INT int, "%d", "%d"
#define U32 unsigned int, "%u", "%u"
#define DBL double, "%lf", "%.17g"

/* A getter of one value, its setter, and the two together, under the getter's export name. */
#define GET(part, name, ...) GET_(part, name, __VA_ARGS__)
#define GET_(part, name, T, sf, pf) \
    int part##_get##name(void *p, T *a) { *a = 0; return scan(#part "_get" #name, sf, a); }
#define SET(part, name, ...) SET_(part, name, __VA_ARGS__)
#define SET_(part, name, T, sf, pf) \
    int part##_set##name(void *p, T a) { return put(#part "_get" #name, pf, a); }
#define PAIR(part, name, ...) GET(part, name, __VA_ARGS__) SET(part, name, __VA_ARGS__)

/* The same for a value picked by an argument of type I: its key adds "." and the argument. */
#define IGET(part, name, I, ...) IGET_(part, name, I, __VA_ARGS__)
#define IGET_(part, name, I, T, sf, pf) \
    int part##_get##name(void *p, I i, T *a) { *a = 0; return scan(key(#part "_get" #name, i), sf, a); }
#define ISET(part, name, I, ...) ISET_(part, name, I, __VA_ARGS__)
#define ISET_(part, name, I, T, sf, pf) \
    int part##_set##name(void *p, I i, T a) { return put(key(#part "_get" #name, i), pf, a); }
#define IPAIR(part, name, I, ...) IGET(part, name, I, __VA_ARGS__) ISET(part, name, I, __VA_ARGS__)

/* A getter of four values of one type, read in order from one value, and its setter. */
#define GET4(part, name, ...) GET4_(part, name, __VA_ARGS__)
#define GET4_(part, name, T, sf, pf) \
    int part##_get##name(void *p, T *a, T *b, T *c, T *d) \
    { *a = *b = *c = *d = 0; return scan(#part "_get" #name, sf sf sf sf, a, b, c, d); }

#define SET4(part, name, ...) SET4_(part, name, __VA_ARGS__)
#define SET4_(part, name, T, sf, pf) \
    int part##_set##name(void *p, T a, T b, T c, T d) \
    { return put(#part "_get" #name, pf " " pf " " pf " " pf, a, b, c, d); }
#define PAIR4(part, name, ...) GET4(part, name, __VA_ARGS__) SET4(part, name, __VA_ARGS__)

/* The same for three values. */
#define PAIR3(part, name, ...) PAIR3_(part, name, __VA_ARGS__)
#define PAIR3_(part, name, T, sf, pf) \
    int part##_get##name(void *p, T *a, T *b, T *c) \
    { *a = *b = *c = 0; return scan(#part "_get" #name, sf sf sf, a, b, c); } \
    int part##_set##name(void *p, T a, T b, T c) { return put(#part "_get" #name, pf " " pf " " pf, a, b, c); }

/* A string getter. */
#define TEXT(part, name) \
    int part##_get##name(void *p, char *buff, int len) { return text(#part "_get" #name, buff, len); }

/* ---- the parts ---- */

#define PART(part) \
    void *Get##part(void) { return handle(); } \
    int part##_release(void *p) { free(p); return SUCCESS; }

PART(About)
PART(AuxVersion)
PART(Adc)
PART(DigIO)
PART(Smart)
PART(Diagnostic)
PART(Buzzer)
PART(CanSetting)
PART(Config)
PART(FrontLED)
PART(Lightsensor)
PART(Power)
PART(Telematics)
PART(TouchScreen)
PART(Video)
PART(FirmwareUpgrade)

void *GetBacklight(void) { return handle(); }
void Backlight_release(void *p) { free(p); }

/* ---- About ---- */

TEXT(About, MainPCBSerial)
TEXT(About, UnitSerial)
TEXT(About, MainPCBArt)
TEXT(About, MainManufacturingDate)
TEXT(About, MainHWversion)
TEXT(About, MainProdRev)
TEXT(About, MainProdArtNr)
TEXT(About, AddOnPCBSerial)
TEXT(About, AddOnPCBArt)
TEXT(About, AddOnManufacturingDate)
TEXT(About, AddOnHWversion)
GET(About, NrOfETHConnections, U8)
GET(About, NrOfCANConnections, U8)
GET(About, NrOfVideoConnections, U8)
GET(About, NrOfUSBConnections, U8)
GET(About, NrOfSerialConnections, U8)
GET(About, NrOfDigIOConnections, U8)
GET(About, IsDisplayAvailable, INT)
GET(About, IsTouchScreenAvailable, INT)
GET(About, IsWLANMounted, INT)
GET(About, IsGPSMounted, INT)
GET(About, IsGPRSMounted, INT)
GET(About, IsBTMounted, INT)

/* ---- AuxVersion: major minor release build ---- */

GET4(AuxVersion, FPGAVersion, U8)
GET4(AuxVersion, SSVersion, U8)
GET4(AuxVersion, FrontVersion, U8)
GET4(AuxVersion, CCAuxVersion, U8)
GET4(AuxVersion, OSVersion, U8)
GET4(AuxVersion, CCAuxDrvVersion, U8)

/* ---- Adc, DigIO ---- */

IGET(Adc, Voltage, unsigned int, DBL)
GET(DigIO, DigIO, U8)

/* ---- Smart: the initial times are seconds since 1970 ---- */

GET(Smart, RemainingLifeTime, U8)
GET(Smart, RemainingLifeTime2, U8)
TEXT(Smart, DeviceSerial)
TEXT(Smart, DeviceSerial2)
GET(Smart, InitialTime, INT)
GET(Smart, InitialTime2, INT)

/* ---- Diagnostic ---- */

typedef struct {
    unsigned long long TotRunTime, TotSuspTime, TotHeatTime, RunTime40_60, RunTime60_70,
        RunTime70_80, Above80RunTime;
} TimerType;

GET(Diagnostic, SSTemp, S16)
GET(Diagnostic, PCBTemp, S16)
GET(Diagnostic, StartupReason, S16)
GET(Diagnostic, ShutDownReason, S16)
GET(Diagnostic, HwErrorStatus, S16)
GET(Diagnostic, PowerCycles, U16)

/* Diagnostic_getPMTemp.<index> holds "temperature sensorType". */
int Diagnostic_getPMTemp(void *p, unsigned char index, short *temperature, unsigned int *jst)
{
    *temperature = 0;
    *jst = 0;
    return scan(key("Diagnostic_getPMTemp", index), "%hd%u", temperature, jst);
}

int Diagnostic_getTimer(void *p, TimerType *t)
{
    memset(t, 0, sizeof *t);
    return scan("Diagnostic_getTimer", "%llu%llu%llu%llu%llu%llu%llu", &t->TotRunTime, &t->TotSuspTime,
                &t->TotHeatTime, &t->RunTime40_60, &t->RunTime60_70, &t->RunTime70_80, &t->Above80RunTime);
}

int Diagnostic_getMinMaxTemp(void *p, short *minTemp, short *maxTemp)
{
    *minTemp = *maxTemp = 0;
    return scan("Diagnostic_getMinMaxTemp", "%hd%hd", minTemp, maxTemp);
}

int Diagnostic_clearHwErrorStatus(void *p)
{
    return put("Diagnostic_getHwErrorStatus", "0");
}

/* ---- Backlight ---- */

PAIR(Backlight, Intensity, U8)
GET(Backlight, Status, U8)
GET(Backlight, AutomaticBLStatus, U8)
PAIR4(Backlight, AutomaticBLFilter, U32)
PAIR(Backlight, LedDimming, INT)

int Backlight_startAutomaticBL(void *p) { return put("Backlight_getAutomaticBLStatus", "1"); }
int Backlight_stopAutomaticBL(void *p) { return put("Backlight_getAutomaticBLStatus", "0"); }

/* Backlight_getAutomaticBLParams holds "soft k"; the setter replaces soft and keeps k. */
int Backlight_getAutomaticBLParams(void *p, int *soft, double *k)
{
    *soft = 0;
    *k = 0;
    return scan("Backlight_getAutomaticBLParams", "%d%lf", soft, k);
}

int Backlight_setAutomaticBLParams(void *p, int soft)
{
    int old;
    double k;
    Backlight_getAutomaticBLParams(p, &old, &k);
    return put("Backlight_getAutomaticBLParams", "%d %.17g", soft, k);
}

/* ---- Buzzer ---- */

PAIR(Buzzer, Frequency, U16)
PAIR(Buzzer, Volume, U16)
PAIR(Buzzer, Trigger, INT)

int Buzzer_buzze(void *p, int time, int blocking)
{
    struct timespec t = { time / 1000, time % 1000 * 1000000L };
    if (time < 0) return INVALID_PARAMETER;
    if (blocking) nanosleep(&t, NULL);
    return SUCCESS;
}

/* ---- CanSetting: per net ---- */

IPAIR(CanSetting, Baudrate, unsigned char, U16)
IPAIR(CanSetting, FrameType, unsigned char, U32)

/* ---- Config ---- */

GET(Config, StartupTriggerConfig, INT)
PAIR(Config, FrontBtnTrigTime, U16)
PAIR(Config, ExtOnOffSigTrigTime, U16)
PAIR(Config, CanStartupPowerConfig, INT)
PAIR(Config, VideoStartupPowerConfig, U8)
PAIR(Config, ExtFanStartupPowerConfig, INT)
PAIR(Config, StartupVoltageConfig, DBL)
PAIR(Config, HeatingTempLimit, S16)
PAIR(Config, PowerOnStartup, INT)
PAIR(Config, LongButtonPressAction, U32)
PAIR(Config, OnOffSigAction, U32)
PAIR(Config, ShortButtonPressAction, U32)

/* Front button 1, on/off signal 2, both 3. */
int Config_setStartupTriggerConfig(void *p, int conf)
{
    if (conf < 1 || conf > 3) return INVALID_PARAMETER;
    return put("Config_getStartupTriggerConfig", "%d", conf);
}

int Config_getSuspendMaxTime(void *p, int *status, unsigned short *maxTime)
{
    *status = 0;
    *maxTime = 0;
    return scan("Config_getSuspendMaxTime", "%d%hu", status, maxTime);
}

int Config_setSuspendMaxTime(void *p, int status, unsigned short maxTime)
{
    return put("Config_getSuspendMaxTime", "%d %hu", status, maxTime);
}

/* ---- FrontLED ---- */

PAIR(FrontLED, OnTime, U8)
PAIR(FrontLED, OffTime, U8)
PAIR(FrontLED, IdleTime, U8)
PAIR(FrontLED, NrOfPulses, U8)
PAIR3(FrontLED, Color, U8)
PAIR(FrontLED, StandardColor, U32)
PAIR(FrontLED, EnabledDuringStartup, INT)

int FrontLED_getSignal(void *p, double *frequency, unsigned char *dutyCycle)
{
    *frequency = 0;
    *dutyCycle = 0;
    return scan("FrontLED_getSignal", "%lf%hhu", frequency, dutyCycle);
}

/* The duty cycle is a percentage. */
int FrontLED_setSignal(void *p, double frequency, unsigned char dutyCycle)
{
    if (dutyCycle > 100) return INVALID_PARAMETER;
    return put("FrontLED_getSignal", "%.17g %hhu", frequency, dutyCycle);
}

int FrontLED_setOff(void *p) { return put("FrontLED_getColor", "0 0 0"); }

/* ---- Lightsensor: Lightsensor_getIlluminance holds "lux ch0 ch1" ---- */

static int averaging;

PAIR(Lightsensor, OperatingRange, U32)

int Lightsensor_getIlluminance(void *p, unsigned short *value, unsigned char *ch0, unsigned char *ch1)
{
    *value = 0;
    *ch0 = *ch1 = 0;
    return scan("Lightsensor_getIlluminance", "%hu%hhu%hhu", value, ch0, ch1);
}

int Lightsensor_startAverageCalc(void *p, unsigned long long averageWndSize, unsigned long long rejectWndSize,
                                 unsigned long long rejectDeltaInLux, unsigned int mode)
{
    averaging = 1;
    return SUCCESS;
}

int Lightsensor_stopAverageCalc(void *p)
{
    if (!averaging) return NOT_RUNNING;
    averaging = 0;
    return SUCCESS;
}

/* While the average calculation runs, the average is the current lux. */
int Lightsensor_getAverageIlluminance(void *p, unsigned short *value)
{
    unsigned char ch0, ch1;
    *value = 0;
    if (!averaging) return NOT_RUNNING;
    return Lightsensor_getIlluminance(p, value, &ch0, &ch1);
}

/* ---- Power ---- */

PAIR(Power, BLPowerStatus, INT)
PAIR(Power, CanPowerStatus, INT)
PAIR(Power, VideoPowerStatus, U8)
PAIR(Power, ExtFanPowerStatus, INT)
GET(Power, ButtonPowerTransitionStatus, U32)

/* Clears the button transition to BPTS_No_Change. */
int Power_ackPowerRequest(void *p) { return put("Power_getButtonPowerTransitionStatus", "0"); }

/* ---- Telematics ---- */

GET(Telematics, TelematicsAvailable, INT)
PAIR(Telematics, GPRSPowerStatus, INT)
PAIR(Telematics, GPRSStartUpPowerStatus, INT)
PAIR(Telematics, WLANPowerStatus, INT)
PAIR(Telematics, WLANStartUpPowerStatus, INT)
PAIR(Telematics, BTPowerStatus, INT)
PAIR(Telematics, BTStartUpPowerStatus, INT)
PAIR(Telematics, GPSPowerStatus, INT)
PAIR(Telematics, GPSStartUpPowerStatus, INT)
GET(Telematics, GPSAntennaStatus, INT)

/* ---- TouchScreen: advanced settings per parameter ---- */

PAIR(TouchScreen, Mode, U32)
PAIR(TouchScreen, MouseRightClickTime, U16)
IPAIR(TouchScreen, AdvancedSetting, unsigned int, U16)

/* ---- Video: the stand-in has no window and no camera, so its frames are black ---- */

PAIR(Video, DeInterlaceMode, INT)
PAIR(Video, Mirroring, INT)
PAIR(Video, ActiveChannel, INT)
PAIR3(Video, ColorKeys, U8)
PAIR4(Video, VideoArea, U16)
GET(Video, VideoStandard, INT)
GET(Video, Status, U8)
IPAIR(Video, DecoderReg, unsigned char, U8)
PAIR4(Video, Cropping, U8)

/* Up to five set-top boxes, 0 to 4. */
int Video_init(void *p, unsigned char deviceNr) { return deviceNr > 4 ? INVALID_PARAMETER : SUCCESS; }
int Video_showVideo(void *p, int show) { return SUCCESS; }
int Video_activateSnapshot(void *p, int activate) { return SUCCESS; }
int Video_minimize(void *p) { return SUCCESS; }
int Video_restore(void *p) { return SUCCESS; }

int Video_getScaling(void *p, float *x, float *y)
{
    *x = *y = 0;
    return scan("Video_getScaling", "%f%f", x, y);
}

int Video_setScaling(void *p, float x, float y)
{
    if (x < 0.25f || x >= 1 || y < 0.25f || y >= 1) return INVALID_PARAMETER;
    return put("Video_getScaling", "%.9g %.9g", x, y);
}

/* STD_M_J_NTSC (0), STD_M_PAL (2) and STD_NTSC (4) have 480 lines at 29.97 frames a second. */
int Video_getRawImage(void *p, unsigned short *width, unsigned short *height, float *frameRate)
{
    int standard, err = Video_getVideoStandard(p, &standard);
    int lines480 = standard == 0 || standard == 2 || standard == 4;
    *width = *height = 0;
    *frameRate = 0;
    if (err) return err;
    *width = 720;
    *height = lines480 ? 480 : 576;
    *frameRate = lines480 ? 29.97f : 25;
    return SUCCESS;
}

static void le(unsigned char *at, unsigned int value, int bytes)
{
    for (int i = 0; i < bytes; i++) at[i] = value >> (8 * i);
}

/* A zeroed (black) 24-bit bottom-up BMP of width x height in memory from malloc. */
static unsigned char *bmp(int width, int height, unsigned int *size)
{
    unsigned int row = (width * 3 + 3) & ~3u;
    unsigned char *b;
    *size = 54 + row * height;
    if (!(b = calloc(*size, 1))) return NULL;
    b[0] = 'B';
    b[1] = 'M';
    le(b + 2, *size, 4);
    le(b + 10, 54, 4);
    le(b + 14, 40, 4);
    le(b + 18, width, 4);
    le(b + 22, height, 4);
    le(b + 26, 1, 2);
    le(b + 28, 24, 2);
    le(b + 34, row * height, 4);
    return b;
}

int Video_takeSnapshot(void *p, const char *path, int bInterlaced)
{
    unsigned short width, height;
    unsigned int size;
    float rate;
    unsigned char *b;
    FILE *f;
    int err = Video_getRawImage(p, &width, &height, &rate);
    if (err) return err;
    if (!(f = fopen(path, "wb"))) return OPEN_FAILED;
    if (!(b = bmp(width, height, &size))) { fclose(f); return MEM_ALLOC_FAIL; }
    fwrite(b, 1, size, f);
    fclose(f);
    free(b);
    return SUCCESS;
}

/* One YUYV 4:2:2 frame: Y0 U Y1 V for each two pixels; black is Y 16, U and V 128. */
int Video_takeSnapshotRaw(void *p, unsigned char *rawImgBuffer, unsigned int rawImgBufSize, int bInterlaced)
{
    unsigned short width, height;
    float rate;
    int err = Video_getRawImage(p, &width, &height, &rate);
    if (err) return err;
    if (rawImgBufSize < (unsigned int)width * height * 2) return BUFFER_SIZE_ERROR;
    for (unsigned int i = 0; i < (unsigned int)width * height * 2; i++) rawImgBuffer[i] = i % 2 ? 128 : 16;
    return SUCCESS;
}

int Video_takeSnapshotBmp(void *p, unsigned char **bmpBuffer, unsigned int *bmpBufSize, int bInterlaced, int bNTSCFormat)
{
    *bmpBuffer = bmp(720, bNTSCFormat ? 480 : 576, bmpBufSize);
    return *bmpBuffer ? SUCCESS : MEM_ALLOC_FAIL;
}

static unsigned char clip(int v) { return v < 0 ? 0 : v > 255 ? 255 : v; }

/* Converts the caller's YUYV frame to a BMP, BT.601: the frame's top row is the BMP's last. */
int Video_createBitmap(void *p, unsigned char **bmpBuffer, unsigned int *bmpBufSize, const unsigned char *raw,
                       unsigned int rawImgBufSize, int bInterlaced, int bNTSCFormat)
{
    int width = 720, height = bNTSCFormat ? 480 : 576;
    unsigned int row = (width * 3 + 3) & ~3u;
    unsigned char *b;
    *bmpBuffer = NULL;
    *bmpBufSize = 0;
    if (rawImgBufSize < (unsigned int)width * height * 2) return BUFFER_SIZE_ERROR;
    if (!(b = bmp(width, height, bmpBufSize))) return MEM_ALLOC_FAIL;
    for (int y = 0; y < height; y++)
        for (int x = 0; x < width; x++) {
            const unsigned char *yuyv = raw + (y * width + (x & ~1)) * 2;
            int c = yuyv[x & 1 ? 2 : 0] - 16, d = yuyv[1] - 128, e = yuyv[3] - 128;
            unsigned char *px = b + 54 + (height - 1 - y) * row + x * 3;
            px[0] = clip((298 * c + 516 * d + 128) >> 8);
            px[1] = clip((298 * c - 100 * d - 208 * e + 128) >> 8);
            px[2] = clip((298 * c + 409 * e + 128) >> 8);
        }
    *bmpBuffer = b;
    return SUCCESS;
}

int Video_freeBmpBuffer(void *p, void *bmpBuffer)
{
    free(bmpBuffer);
    return SUCCESS;
}

/* ---- FirmwareUpgrade: each part keeps the last image flashed into it ---- */

enum { UPGRADE_INIT, UPGRADE_COMPLETE = 6, UPGRADE_COMPLETE_WITH_ERRORS };

typedef struct { unsigned int currentAction; unsigned char percent; int errorCode; } UpgradeStatus;

static UpgradeStatus upgradeStatus = { UPGRADE_INIT, 0, SUCCESS };
static struct { char *data; long len; } flashed[3];

/* Reads the whole file at path into *data; 0 where it cannot be opened. */
static int readFile(const char *path, char **data, long *len)
{
    FILE *f = fopen(path, "rb");
    if (!f) return 0;
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    rewind(f);
    *data = malloc(*len + 1);
    *len = fread(*data, 1, *len, f);
    fclose(f);
    return 1;
}

static int upgrade(int part, const char *path)
{
    char *data;
    long len;
    if (!readFile(path, &data, &len)) return OPEN_FAILED;
    free(flashed[part].data);
    flashed[part].data = data;
    flashed[part].len = len;
    upgradeStatus = (UpgradeStatus){ UPGRADE_COMPLETE, 100, SUCCESS };
    return SUCCESS;
}

static int verify(int part, const char *path, int blocking)
{
    char *data;
    long len;
    int same;
    if (!readFile(path, &data, &len)) return OPEN_FAILED;
    same = flashed[part].data && flashed[part].len == len && !memcmp(flashed[part].data, data, len);
    free(data);
    upgradeStatus = same ? (UpgradeStatus){ UPGRADE_COMPLETE, 100, SUCCESS }
                         : (UpgradeStatus){ UPGRADE_COMPLETE_WITH_ERRORS, 100, VERIFY_FAILED };
    return blocking ? upgradeStatus.errorCode : SUCCESS;
}

#define FIRMWARE(name, part) \
    int FirmwareUpgrade_start##name##Upgrade(void *p, const char *path, int blocking) { return upgrade(part, path); } \
    int FirmwareUpgrade_start##name##Verification(void *p, const char *path, int blocking) \
    { return verify(part, path, blocking); }

FIRMWARE(Fpga, 0)
FIRMWARE(SS, 1)
FIRMWARE(Front, 2)

int FirmwareUpgrade_getUpgradeStatus(void *p, UpgradeStatus *status, int blocking)
{
    *status = upgradeStatus;
    return SUCCESS;
}

int FirmwareUpgrade_shutDown(void *p) { return SUCCESS; }
