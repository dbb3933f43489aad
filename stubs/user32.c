/* Stand-in for user32, the Windows desktop, over the X display the program runs on (Xvfb).
 * Only the functions the program calls. A window handle is an X window id; the top-level windows
 * are the root window's children. */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>

typedef int (*EnumWindowsProc)(Window window, void *param);

static Display *display;
static XErrorHandler previous;

static int ignore_error(Display *d, XErrorEvent *e) { return 0; }

/* A window may close at any time: its errors are ignored while a call runs. */
static Display *begin(void)
{
	if (!display)
		display = XOpenDisplay(NULL);
	previous = XSetErrorHandler(ignore_error);
	return display;
}

static void end(void)
{
	XSync(display, False);
	XSetErrorHandler(previous);
}

static void window_text(Window window, char *text, int count)
{
	Atom utf8 = XInternAtom(display, "UTF8_STRING", False), type;
	int format;
	unsigned long items, after;
	unsigned char *value = NULL;
	char *name = NULL;
	text[0] = 0;
	if (XGetWindowProperty(display, window, XInternAtom(display, "_NET_WM_NAME", False), 0, 1024, False, utf8,
			&type, &format, &items, &after, &value) == Success && value && items) {
		strncat(text, (char *)value, count - 1);
	} else if (XFetchName(display, window, &name) && name) {
		strncat(text, name, count - 1);
		XFree(name);
	}
	if (value)
		XFree(value);
}

static void window_class(Window window, char *text, int count)
{
	XClassHint hint = { NULL, NULL };
	text[0] = 0;
	if (XGetClassHint(display, window, &hint)) {
		if (hint.res_class)
			strncat(text, hint.res_class, count - 1);
		XFree(hint.res_name);
		XFree(hint.res_class);
	}
}

int EnumWindows(EnumWindowsProc callback, void *param)
{
	Window root, parent, *children = NULL;
	unsigned int count = 0, i;
	if (!begin())
		return 0;
	XQueryTree(display, DefaultRootWindow(display), &root, &parent, &children, &count);
	end();
	for (i = 0; i < count && callback(children[i], param); i++)
		;
	if (children)
		XFree(children);
	return 1;
}

int IsWindowVisible(Window window)
{
	XWindowAttributes attributes;
	int viewable;
	if (!begin())
		return 0;
	viewable = XGetWindowAttributes(display, window, &attributes) && attributes.map_state == IsViewable;
	end();
	return viewable;
}

int GetWindowText(Window window, char *text, int count)
{
	if (count < 1 || !begin())
		return 0;
	window_text(window, text, count);
	end();
	return strlen(text);
}

int GetClassName(Window window, char *text, int count)
{
	if (count < 1 || !begin())
		return 0;
	window_class(window, text, count);
	end();
	return strlen(text);
}

Window FindWindow(const char *class_name, const char *title)
{
	Window root, parent, *children = NULL, found = 0;
	unsigned int count = 0, i;
	char text[1024];
	if (!begin())
		return 0;
	XQueryTree(display, DefaultRootWindow(display), &root, &parent, &children, &count);
	for (i = 0; i < count && !found; i++) {
		window_class(children[i], text, sizeof text);
		if (class_name && strcmp(text, class_name))
			continue;
		window_text(children[i], text, sizeof text);
		if (title && strcmp(text, title))
			continue;
		found = children[i];
	}
	if (children)
		XFree(children);
	end();
	return found;
}

int SetForegroundWindow(Window window)
{
	if (!window || !begin())
		return 0;
	XRaiseWindow(display, window);
	XSetInputFocus(display, window, RevertToParent, CurrentTime);
	end();
	return 1;
}

/* Virtual keys of letters and digits are their characters; VK_CONTROL is 0x11. */
void keybd_event(unsigned char key, unsigned char scan, unsigned int flags, void *extra)
{
	KeySym symbol = key == 0x11 ? XK_Control_L : key;
	if (!begin())
		return;
	XTestFakeKeyEvent(display, XKeysymToKeycode(display, symbol), !(flags & 2), CurrentTime);
	end();
}
