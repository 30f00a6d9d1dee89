/* Stand-in for the Windows user32 functions frmMain P/Invokes to drag and show its window:
 * ReleaseCapture, SendMessage and ShowWindow. There is no Windows window manager here, so
 * they do nothing. */
#include <stdint.h>

int ReleaseCapture(void) { return 1; }
int SendMessage(void *hwnd, int msg, int wparam, int lparam) { return 0; }
int ShowWindow(int hwnd, int cmdshow) { return 0; }
