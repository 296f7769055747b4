/* Stand-in for the Windows user32.dll calls the client makes (GetWindowDC, ReleaseDC, ReleaseCapture,
 * SendMessage), for running under Mono on Linux where there is no user32. Nothing is drawn or sent:
 * GetWindowDC gives no device context, so DrarelorTextBoxEx skips its own border; the rest return 0.
 * Mapped by the <dllmap> entries in the client's App.config. */
#include <stdint.h>

void *GetWindowDC(void *hWnd)
{
    (void)hWnd;
    return 0;
}

int ReleaseDC(void *hWnd, void *hDC)
{
    (void)hWnd;
    (void)hDC;
    return 0;
}

int ReleaseCapture(void)
{
    return 0;
}

int SendMessage(void *hWnd, int32_t msg, int32_t wParam, int32_t lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}
