/*
 * Stand-in for the Windows user32.dll calls that TryGdiPlus makes, for X11 under Mono.
 * Built to libUser32.so beside TryGdiPlus.exe, where Mono's DllImport("User32.dll") finds it.
 * GetCursorPos reads the pointer from the root window of $DISPLAY; LoadCursorFromFile loads an
 * X cursor file with libXcursor. The display stays open so that the cursors it loads stay alive.
 */
#include <iconv.h>
#include <stdint.h>
#include <X11/Xlib.h>
#include <X11/Xcursor/Xcursor.h>

typedef struct { int32_t x; int32_t y; } POINT;

static Display *display(void)
{
	static Display *d;
	if (!d)
		d = XOpenDisplay(NULL);
	return d;
}

int GetCursorPos(POINT *point)
{
	Display *d = display();
	Window root, child;
	int x, y, wx, wy;
	unsigned int mask;
	if (!d || !XQueryPointer(d, DefaultRootWindow(d), &root, &child, &x, &y, &wx, &wy, &mask))
		return 0;
	point->x = x;
	point->y = y;
	return 1;
}

/* name is UTF-16, as CharSet.Unicode marshals it; Xcursor takes a UTF-8 path */
void *LoadCursorFromFile(const uint16_t *name)
{
	Display *d = display();
	char path[4096], *in = (char *)name, *out = path;
	size_t inLeft = 0, outLeft = sizeof path - 1;
	iconv_t utf8 = iconv_open("UTF-8", "UTF-16LE");
	Cursor cursor;
	while (name[inLeft / 2])
		inLeft += 2;
	iconv(utf8, &in, &inLeft, &out, &outLeft);
	iconv_close(utf8);
	*out = 0;
	if (!d)
		return NULL;
	cursor = XcursorFilenameLoadCursor(d, path);
	XFlush(d);
	return (void *)(uintptr_t)cursor;
}
