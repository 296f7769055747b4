/* Stand-in for the Windows dwmapi.dll calls FrmMessageBox makes (DwmIsCompositionEnabled,
 * DwmSetWindowAttribute, DwmExtendFrameIntoClientArea), for running under Mono on Linux where there
 * is no DWM. Composition is reported off, so the dialog uses the plain drop shadow; all return 0.
 * Mapped by the <dllmap> entries in the client's App.config. */
#include <stdint.h>

int DwmIsCompositionEnabled(int32_t *pfEnabled)
{
    *pfEnabled = 0;
    return 0;
}

int DwmSetWindowAttribute(void *hwnd, int32_t attr, int32_t *attrValue, int32_t attrSize)
{
    (void)hwnd;
    (void)attr;
    (void)attrValue;
    (void)attrSize;
    return 0;
}

int DwmExtendFrameIntoClientArea(void *hWnd, void *pMarInset)
{
    (void)hWnd;
    (void)pMarInset;
    return 0;
}
