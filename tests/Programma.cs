using System;
using System.Linq;
using System.Net.WebSockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace HrdLogCat.Tests
{
    // HrdLogCat started as Program.Main starts it (cat 706, on its own STA thread) over the radio
    // stand-in, and a logbook page that speaks to it on ws://127.0.0.1:8181.
    class Programma : IDisposable, IMessageFilter
    {
        public Form1 Form;
        public int Finestra;
        public Exception Errore;
        public readonly Thread Thread;
        public ClientWebSocket Pagina;
        Task<string> inArrivo;
        int rapporti;       // reports of the radio (WM_USER) taken by the form's message loop

        // the radio's own reports, made by the extension the form has loaded
        [DllImport("BktExtension.dll")]
        public static extern void ExtSetFrequency(int fr);
        [DllImport("BktExtension.dll")]
        public static extern void ExtSetMode(int mode);
        [DllImport("BktExtension.dll")]
        public static extern void ExtSetHwnd(int h);

        public Programma()
        {
            var pronto = new ManualResetEventSlim();
            Thread = new Thread(() =>
            {
                Application.ThreadException += (s, e) => Errore = e.Exception;
                Application.AddMessageFilter(this);
                Form = new Form1();
                Form.Inizializza("706");
                Form.SettahWnd();
                Finestra = (int)Form.Handle;
                pronto.Set();
                Application.Run(Form);
            });
            Thread.SetApartmentState(ApartmentState.STA);
            Thread.Start();
            pronto.Wait();
            Rapporti(2);    // the radio's first reports are handled before any page connects
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == 0x784) Interlocked.Increment(ref rapporti);
            return false;
        }

        // waits until the form has handled n reports of the radio in all (the filter counts a
        // report before it is dispatched; Log() goes round the form's loop after that)
        public void Rapporti(int n)
        {
            Attendi(() => Volatile.Read(ref rapporti) >= n);
            Log();
        }

        public static Programma Connesso()
        {
            var p = new Programma();
            p.Connetti();
            return p;
        }

        public void Connetti()
        {
            int n = Righe("Open!");
            Pagina = new ClientWebSocket();
            Pagina.ConnectAsync(new Uri("ws://127.0.0.1:8181"), CancellationToken.None).Wait();
            Attendi(() => Righe("Open!") > n);
        }

        public void Chiudi(ClientWebSocket pagina = null)
        {
            int n = Righe("Close!");
            (pagina ?? Pagina).CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait();
            Attendi(() => Righe("Close!") > n);
        }

        // sends a message and waits until the form has handled it
        public void Invia(string s)
        {
            Pagina.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(s)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
            Attendi(s);
        }

        // the next message to the page, or null when none comes
        public string Ricevi()
        {
            if (inArrivo == null) inArrivo = Leggi();
            if (!inArrivo.Wait(3000)) return null;
            string s = inArrivo.Result;
            inArrivo = null;
            return s;
        }

        async Task<string> Leggi()
        {
            var buf = new byte[1024];
            var r = await Pagina.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
            return Encoding.UTF8.GetString(buf, 0, r.Count);
        }

        // a message of the window's, handed to the form's WndProc on its own thread
        public void Messaggio(int msg, int wParam, int lParam)
        {
            var m = Message.Create(Form.Handle, msg, (IntPtr)wParam, (IntPtr)lParam);
            MethodInfo wndProc = typeof(Form1).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            Form.Invoke(new Action(() => wndProc.Invoke(Form, new object[] { m })));
        }

        // the lines of the log window, once the form has handled all that came before
        public string[] Log()
        {
            string testo = (string)Form.Invoke(new Func<string>(() => Form.Controls[0].Text));
            return testo.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        void Attendi(string riga)
        {
            Attendi(() => Log().Contains(riga));
        }

        int Righe(string riga)
        {
            return Log().Count(r => r == riga);
        }

        static void Attendi(Func<bool> fatto)
        {
            for (int i = 0; i < 100 && !fatto(); i++) Thread.Sleep(50);
        }

        public void Dispose()
        {
            if (Thread.IsAlive) Form.Invoke(new Action(Form.Close));
            Thread.Join();
            Form.server.Dispose();
            if (Pagina != null) Pagina.Dispose();
        }
    }
}
