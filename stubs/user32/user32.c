/*
 * Stand-in for the two calls PCAT makes into Windows' user32.dll (PCAT.Utilities.Win32), which
 * Mono on Linux does not have. Each window gets a system menu holding one item, Close (SC_CLOSE),
 * whose enabled state is kept here as Windows keeps it. Under X11 the window manager draws the
 * close button, so nothing on screen changes.
 * Built as libuser32.so, a name Mono's P/Invoke probing tries for "user32.dll".
 */
#include <stdint.h>

#define SC_CLOSE 0xF060u
#define MF_BYPOSITION 0x0400u
#define MENU_STATE 0x0003u /* MF_GRAYED | MF_DISABLED */
#define MAX_WINDOWS 64

static struct { intptr_t hwnd; unsigned state; } menus[MAX_WINDOWS];

/* The menu of a window: its handle is the window's own. Reverting restores the default (Close
 * enabled) and returns NULL, as Windows does. */
intptr_t GetSystemMenu(intptr_t hWnd, int bRevert)
{
    int i, free = -1;
    for (i = 0; i < MAX_WINDOWS; i++) {
        if (menus[i].hwnd == hWnd) {
            if (bRevert) { menus[i].state = 0; return 0; }
            return hWnd;
        }
        if (!menus[i].hwnd && free < 0) free = i;
    }
    if (free < 0 || !hWnd) return 0;
    menus[free].hwnd = hWnd;
    menus[free].state = 0;
    return bRevert ? 0 : hWnd;
}

/* Sets the state of Close (by command SC_CLOSE or by position 0) and returns its previous state;
 * -1 for a menu or item that does not exist. */
int EnableMenuItem(intptr_t hMenu, unsigned uIDEnableItem, unsigned uEnable)
{
    int i;
    unsigned item = (uEnable & MF_BYPOSITION) ? (uIDEnableItem == 0 ? SC_CLOSE : 0) : uIDEnableItem;
    for (i = 0; i < MAX_WINDOWS; i++) {
        if (hMenu && menus[i].hwnd == hMenu && item == SC_CLOSE) {
            unsigned previous = menus[i].state;
            menus[i].state = uEnable & MENU_STATE;
            return (int)previous;
        }
    }
    return -1;
}
