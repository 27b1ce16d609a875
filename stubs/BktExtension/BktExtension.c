/* Stand-in for the radio and its CAT extension library (the device's Windows DLLs
   CatBktExtension, BktExtension, BKTExtension7k, BktExtension71k, BktExtension73k).
   It holds a radio in memory, frequency and mode, and reports it to the window handed to
   ExtSetHwnd by posting WM_USER, as the extension does.  The radio's front panel is standard
   input: "f <Hz>" turns the knob, "m <1-9>" switches mode, "x" closes the CAT program.
   Under Mono a message is posted to a window as an X ClientMessage of type _SWF_PostMessageAtom. */
#include <X11/Xlib.h>
#include <pthread.h>
#include <stdio.h>

#define WM_USER 0x784
#define WM_GETFREQUENCY 0
#define WM_GETMODE 2
#define WM_EXIT 12

static long finestra;
static int frequenza = 7000000;
static int modo = 2;
static int pannelloAcceso;

static void Posta(int wparam, int lparam)
{
    Display *d;
    XEvent ev = { 0 };
    if (!finestra || !(d = XOpenDisplay(NULL))) return;
    ev.xclient.type = ClientMessage;
    ev.xclient.window = finestra;
    ev.xclient.message_type = XInternAtom(d, "_SWF_PostMessageAtom", False);
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = finestra;
    ev.xclient.data.l[1] = WM_USER;
    ev.xclient.data.l[2] = wparam;
    ev.xclient.data.l[3] = lparam;
    XSendEvent(d, finestra, False, NoEventMask, &ev);
    XCloseDisplay(d);
}

void ExtSetFrequency(int fr)
{
    frequenza = fr;
    Posta(WM_GETFREQUENCY, frequenza);
}

void ExtSetMode(int mode)
{
    modo = mode;
    Posta(WM_GETMODE, modo);
}

void ExtSetHwnd(int h)
{
    finestra = h;
    Posta(WM_GETFREQUENCY, frequenza);
    Posta(WM_GETMODE, modo);
}

static void *Pannello(void *arg)
{
    char riga[64];
    int valore;
    while (fgets(riga, sizeof riga, stdin))
    {
        if (sscanf(riga, "f %d", &valore) == 1) ExtSetFrequency(valore);
        else if (sscanf(riga, "m %d", &valore) == 1) ExtSetMode(valore);
        else if (riga[0] == 'x') Posta(WM_EXIT, 0);
    }
    return NULL;
}

int ExtInit(void)
{
    pthread_t t;
    if (!pannelloAcceso && pthread_create(&t, NULL, Pannello, NULL) == 0)
    {
        pthread_detach(t);
        pannelloAcceso = 1;
    }
    return 1;
}
