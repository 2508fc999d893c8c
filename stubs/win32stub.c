/*
 * Stand-in for the Win32 DLLs (user32, kernel32, gdi32, shell32, dwmapi, wtsapi32) that the
 * framework's P/Invokes name, for running under Mono where Windows is not the host. Mono maps
 * those DLLs here through the dllmap entries beside each assembly that declares them.
 *
 * It does only what lets the framework's code run on a plain desktop: no window of another
 * program exists, the shell accepts an appbar and leaves the rectangle it asks for as it is,
 * there is no desktop composition, the screen is 96 DPI, the console session is 0, and
 * registered window messages get distinct non-zero ids.
 */
#include <stdint.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/types.h>

typedef int BOOL;
typedef void *HANDLE;

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t x, y; } POINT;
typedef struct {
    int32_t cbSize; HANDLE hWnd; int32_t uCallbackMessage; uint32_t uEdge; RECT rc; intptr_t lParam;
} APPBARDATA;

#define DESKTOP_WINDOW ((HANDLE)0x10010)
#define SCREEN_DC      ((HANDLE)0x20020)
#define MEMORY_DC      ((HANDLE)0x30030)
#define LOGPIXELSX 88
#define LOGPIXELSY 90
#define ABM_GETSTATE 4
#define DDD_REMOVE_DEFINITION 0x2
#define DWM_E_COMPOSITIONDISABLED ((int32_t)0x80263001)

/* ---- kernel32 ---- */

/* Mapping a drive letter to a partition: the drive stands as a folder of that name in the working folder. */
BOOL DefineDosDevice(int32_t flags, const char *device, const char *target)
{
    (void)target;
    if (device == NULL || device[0] == '\0')
        return 0;
    if (!(flags & DDD_REMOVE_DEFINITION))
        mkdir(device, 0755);
    return 1;
}

/* Only the system drive C: exists. */
uint32_t GetLogicalDrives(void) { return 1u << 2; }

uint32_t WTSGetActiveConsoleSessionId(void) { return 0; }

/* No INI files are kept here: the write fails, as the caller may see from the result. */
BOOL WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    (void)app; (void)key; (void)value; (void)file;
    return 0;
}

/* ---- user32 / gdi32 ---- */

HANDLE GetDesktopWindow(void) { return DESKTOP_WINDOW; }
HANDLE GetDC(HANDLE hWnd) { (void)hWnd; return SCREEN_DC; }
int32_t ReleaseDC(HANDLE hWnd, HANDLE hdc) { (void)hWnd; return hdc == SCREEN_DC; }

int32_t GetDeviceCaps(HANDLE hdc, int32_t index)
{
    (void)hdc;
    return (index == LOGPIXELSX || index == LOGPIXELSY) ? 96 : 0;
}

HANDLE CreateCompatibleDC(HANDLE hdc) { (void)hdc; return MEMORY_DC; }
BOOL DeleteDC(HANDLE hdc) { return hdc == MEMORY_DC; }
HANDLE SelectObject(HANDLE hdc, HANDLE obj) { (void)hdc; (void)obj; return NULL; }
BOOL DeleteObject(HANDLE obj) { return obj != NULL; }

/* No layered windows: the window keeps what it painted itself. */
BOOL UpdateLayeredWindow(HANDLE hWnd, HANDLE hdcDst, POINT *dst, POINT *size, HANDLE hdcSrc,
                         POINT *src, int32_t key, int32_t *blend, int32_t flags)
{
    (void)hWnd; (void)hdcDst; (void)dst; (void)size; (void)hdcSrc; (void)src; (void)key; (void)blend; (void)flags;
    return 0;
}

HANDLE FindWindow(const char *className, const char *windowName) { (void)className; (void)windowName; return NULL; }
BOOL ShowWindow(HANDLE hWnd, int32_t cmd) { (void)hWnd; (void)cmd; return 0; }
BOOL SetForegroundWindow(HANDLE hWnd) { (void)hWnd; return 0; }

BOOL MoveWindow(HANDLE hWnd, int32_t x, int32_t y, int32_t w, int32_t h, BOOL repaint)
{
    (void)hWnd; (void)x; (void)y; (void)w; (void)h; (void)repaint;
    return 0;
}

BOOL GetWindowRect(HANDLE hWnd, RECT *rect)
{
    (void)hWnd;
    if (rect != NULL)
        memset(rect, 0, sizeof *rect);
    return 0;
}

int32_t GetSystemMetrics(int32_t index) { (void)index; return 0; }

BOOL SetWindowPos(HANDLE hWnd, int32_t after, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t flags)
{
    (void)after; (void)x; (void)y; (void)cx; (void)cy; (void)flags;
    return hWnd != NULL;
}

/* The same name gets the same id, a new name the next one, from 0xC000 on as on Windows. */
#define MAX_MESSAGES 256
static char registered[MAX_MESSAGES][128];
static int registeredCount = 0;

uint32_t RegisterWindowMessage(const char *name)
{
    int i;
    if (name == NULL || name[0] == '\0')
        return 0;
    for (i = 0; i < registeredCount; i++)
        if (strncmp(registered[i], name, sizeof registered[i] - 1) == 0)
            return 0xC000u + (uint32_t)i;
    if (registeredCount == MAX_MESSAGES)
        return 0;
    strncpy(registered[registeredCount], name, sizeof registered[0] - 1);
    return 0xC000u + (uint32_t)registeredCount++;
}

/* Scan code of a character on a US keyboard, shift state in the high word; -1 if it has none. */
uint32_t OemKeyScan(uint16_t c)
{
    static const char *rows[] = { "1234567890", "qwertyuiop", "asdfghjkl", "zxcvbnm" };
    static const uint32_t first[] = { 2, 16, 30, 44 };
    uint32_t shift = 0;
    int r;
    const char *hit;
    if (c >= 'A' && c <= 'Z') { c = (uint16_t)(c - 'A' + 'a'); shift = 1u << 16; }
    for (r = 0; r < 4; r++)
        if (c != 0 && c < 128 && (hit = strchr(rows[r], (char)c)) != NULL)
            return shift | (first[r] + (uint32_t)(hit - rows[r]));
    return 0xFFFFFFFFu;
}

/* ---- shell32 ---- */

/* The shell accepts the bar and leaves the rectangle it asks for as it is; the taskbar state is 0. */
uint32_t SHAppBarMessage(uint32_t message, APPBARDATA *data)
{
    (void)data;
    return message == ABM_GETSTATE ? 0u : 1u;
}

/* ---- dwmapi ---- */

int32_t DwmIsCompositionEnabled(BOOL *enabled)
{
    if (enabled != NULL)
        *enabled = 0;
    return 0;
}

int32_t DwmExtendFrameIntoClientArea(HANDLE hWnd, void *margins)
{
    (void)hWnd; (void)margins;
    return DWM_E_COMPOSITIONDISABLED;
}

/* ---- wtsapi32 ---- */

BOOL WTSRegisterSessionNotification(HANDLE hWnd, int32_t flags) { (void)hWnd; (void)flags; return 0; }
BOOL WTSUnRegisterSessionNotification(HANDLE hWnd) { (void)hWnd; return 0; }
