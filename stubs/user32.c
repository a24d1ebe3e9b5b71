/* Stand-in for Windows' user32.dll, which is not on Linux: the two calls Form1 makes to drag its borderless
 * window. They do nothing and return success. Built beside DorneVia.exe, where Mono looks first:
 *     gcc -shared -fPIC -o user32.dll user32.c */
int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hWnd, int Msg, int wParam, int lParam)
{
    return 0;
}
