/* Stand-in for Windows' dwmapi.dll (Desktop Window Manager), which this machine lacks.
   Built into libdwmapi.so, where Mono finds "dwmapi.dll". It holds only the three functions
   AeroForm calls: desktop composition is always reported off, and the other two answer S_OK
   and change nothing. */

#define S_OK 0

int DwmIsCompositionEnabled(int *enabled)
{
    *enabled = 0;
    return S_OK;
}

int DwmExtendFrameIntoClientArea(void *window, void *margins)
{
    return S_OK;
}

int DwmEnableComposition(int enable)
{
    return S_OK;
}
