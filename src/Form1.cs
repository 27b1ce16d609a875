/*
 * Connects a radio control library and a local WebSocket client through a form that lives in the
 * system tray. Inizializza picks one of five wrapper classes by the numeric Cat code, calls its
 * ExtInit and starts a loopback Fleck WebSocket server on port 8181. WndProc turns custom window
 * messages into FREQ= and MODE= text frames and sends them to the newest client. Text received
 * from a client is logged and then parsed back into frequency and mode calls on the same wrapper.
 * Every switch reads the Cat value set at init, and the mode array maps numeric mode codes to
 * names in both directions.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Fleck;
using System.Security.Permissions;

namespace HrdLogCat
{
    public partial class Form1 : Form
    {
        #region DLL
        
        /// <summary>
        /// Selects which wrapper class every switch calls: 0, 706, 7000, 7100 or 7300. Any other
        /// value matches no case, so the switches do nothing.
        /// </summary>
        public int Cat = 0;                                     // Tipo di catx  in uso 
        /// <summary>
        /// Set by OnOpen and cleared by OnClose of the current connection. Invia drops messages
        /// while it is false.
        /// </summary>
        public bool bConnesso = false;                          // Connessione ipad stabilita
        public IWebSocketServer server;
        /// <summary>
        /// Holds only the most recent connection, because each new client replaces it, so sends go
        /// to that client alone.
        /// </summary>
        public IWebSocketConnection socket;

        //modi di CAT
        private string[] mode = new string[] {"LSB","USB","AM","CW","RTTY","FM","WFM","CW-R","RTTY-R"};

        //Vari messaggi ed evnti
        private const int CP_NOCLOSE_BUTTON = 0x200;
        /// <summary>
        /// The message number WndProc matches. Its WParam picks one of the codes below and its
        /// LParam carries the value.
        /// </summary>
        private const int WM_USER = 0x0784;
        private const int WM_GETFREQUENCY = 0x00000000;
        private const int WM_GETMODE = 0x00000002;
        private const int WM_GETFILTER = 0x00000004;
        private const int WM_GETSPLIT = 0x00000006;
        private const int WM_EXIT = 0x0000000C;
        private const int WM_GETSIGNAL = 0x00000013;
        private const int WM_GETSQL = 0x00000014;

        #endregion

        public Form1()
        {
            InitializeComponent();
        }
        
        #region CAT 
        
         /// <summary>
         /// Adds CP_NOCLOSE_BUTTON to the window class style when the handle is created. The form
         /// is closed only through the Close calls in Inizializza and WndProc.
         /// </summary>
         protected override CreateParams  CreateParams
        {
            get
            {
               CreateParams  cp = base.CreateParams ;
               cp.ClassStyle = cp.ClassStyle | CP_NOCLOSE_BUTTON;
               return cp;
            }
        }


        /// <summary>
        /// Minimizing hides the form and leaves only the tray icon. A double-click on the icon sets
        /// WindowState to Normal, which comes back here and hides the icon again.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            //set notify icone text
            HrdLogCat.BalloonTipTitle = "HrdLogCat.";
            HrdLogCat.BalloonTipText = "HrdLogCat started.\nDouble click to open.";
            // if the form is minimzed 
            if (FormWindowState.Minimized == this.WindowState)
            {
                // make the notify icon visible
                this.HrdLogCat.Visible = true;
                // show the balloon for 0.5 seconds only when the form is minimized
                this.HrdLogCat.ShowBalloonTip(500);
                // hide the form
                this.Hide();
            }
            else if (FormWindowState.Normal == this.WindowState)
            {
                // make the notification icon not visible
               this.HrdLogCat.Visible = false;
            }
        }

        // if user double clicks on the notification icon, then show the form
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // show the form
            Show();
            // restore the window
            this.WindowState = FormWindowState.Normal;
           
        }

        /// <summary>
        /// The designer starts the form minimized, and hiding it on first show keeps it out of view
        /// until the tray icon is double-clicked.
        /// </summary>
        private void Form1_Show(object sender, EventArgs e)
        {
            Hide();
        }

        // apertura della connessione
        public void Inizializza(string dll)
        {
            // Convert.ToInt16 throws on text that is not a whole number in Int16 range, so a bad
            // argument fails before any library is called.
            Cat = Convert.ToInt16(dll);
            bool bret =false ;
            switch (Cat)
            {
                case 0:
                    bret = CatBKTdll.ExtInit();
                    break;
                case 706:
                    bret = BKTdll706.ExtInit();
                    break;
                case 7000:
                    bret = BKTdll7k.ExtInit();
                    break;
                case 7100:
                    bret = BKTdll71k.ExtInit();
                    break;
                case 7300:
                    bret = BKTdll73k.ExtInit();
                    break;
            }
            // An unknown code leaves bret false, the same as a failed ExtInit, and closes the form
            // without starting the server.
            if (!bret) { this.Close(); return; }
            bConnesso = false;
            initSock();
           
        }
        // elaborazione messaggi su finestra wnd
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            // Messages that do not match pass straight to base.WndProc. Handled messages also
            // reach it after their case runs.
            if (m.Msg == WM_USER)
            {
                string sret;
                int intparam = m.WParam.ToInt32();
                switch (intparam)
                {
                    case WM_GETFREQUENCY:
                        int freq = m.LParam.ToInt32();
                        // For example, an LParam of 14074000 gives "FREQ=14074000;".
                        sret = "FREQ=" + Convert.ToString(freq) + ";";
                        Invia(sret);
                        break;
                    case WM_GETMODE:
                        int mode = m.LParam.ToInt32();
                        // Codes 1 to 9 index the mode array one-based, so 2 gives "MODE=USB;". Any
                        // other code is ignored.
                        if (mode < 1 || mode > 9) break;
                        sret = "MODE=" + this.mode[mode - 1] + ";";
                        Invia(sret);
                        break;
                    case WM_EXIT:
                        this.Close();
                        break;
                    case WM_GETFILTER:
                        sret = Convert.ToString(m.LParam.ToInt32());
                        break;
                    case WM_GETSPLIT:
                        sret = Convert.ToString(m.LParam.ToInt32());
                        break;
                    case WM_GETSQL:
                        sret = Convert.ToString(m.LParam.ToInt32());
                        break;
                    case WM_GETSIGNAL:
                        sret = Convert.ToString(m.LParam.ToInt32());
                        break;
                }
            }
            base.WndProc(ref m);
        }

        public void Invia(string s)
        {
            // Nothing is sent or logged until a client has opened a connection.
            if (!bConnesso) return;
            socket.Send(s);
            writeLog("Send: " + s);
        }

        #endregion

        #region Socket
        public void initSock()
        {
            server = new WebSocketServer(@"ws://127.0.0.1:8181");
            // Fleck calls this callback once for each incoming connection to wire up its handlers.
            // The lambda parameter shadows the socket field, so the field is reached as
            // this.socket.
            server.Start(socket =>
            {
                writeLog("Started!");
                this.socket = socket;
                socket.OnOpen = () => { bConnesso = true;
                                      writeLog("Open!");
                                      };
                // Only a close from the current connection clears bConnesso, so an older client
                // closing does not cut off a newer one.
                socket.OnClose = () => { if (this.socket == socket) bConnesso = false;
                                      writeLog("Close!");
                                      };
                // Incoming text goes through writeLog, which is also the step that parses it into
                // radio commands.
                socket.OnMessage = message => { writeLog(message); 
                                                
                                              };
            });
        }

        #endregion

        #region Log Messaggi Socket

        private delegate void AddLogCallback(string txt);

        // Log sulla TextBox
        private void writeLog(string txt)
        {
            // Socket handlers run off the UI thread. BeginInvoke queues this same method on the UI
            // thread without waiting for it.
            if (this.tbLog.InvokeRequired)
            {
                AddLogCallback d = new AddLogCallback(writeLog);
                this.BeginInvoke(d, new object[] { txt });
            }
            else
            {

                tbLog.Text = tbLog.Text + Environment.NewLine + txt  ;
                tbLog.Select(tbLog.Text.Length, 0);
                // Outbound entries carry the "Send:" prefix and are skipped. Every other logged
                // line is parsed, including Started!, Open! and Close!, while received text that
                // contains "Send:" anywhere is not.
                if (txt.IndexOf("Send:") < 0) ElaboraMessaggio(txt);

             }

        }

        private void ElaboraMessaggio(string msgori)
        {
            string sparam;
            // Upper-casing makes keys and mode names case-insensitive, so "freq=7100000;mode=lsb;"
            // is handled the same as its capitalised form.
            String Msg = msgori.ToUpper();
            int i = Msg.IndexOf("FREQ=");
            int j = 0;
            if (i > -1)
            {
                // For "FREQ=14074000;", i=0 and j=13, so the value is Substring(5, 8) =
                // "14074000". A missing ';' gives j=-1 and an empty value gives j=i+5, and both
                // are skipped, as is text that fails int.TryParse. Only the first FREQ= is used.
                j = Msg.IndexOf(";", i);
                if (j > i + 5)
                {
                    sparam = Msg.Substring(i + 5, j - (i + 5));
                    int nfreq;
                    if (int.TryParse(sparam, out nfreq))
                    switch (Cat)
                    {
                        case 0:
                            CatBKTdll.ExtSetFrequency(nfreq);
                            break;
                        case 706:
                            BKTdll706.ExtSetFrequency(nfreq);
                            break;
                        case 7000:
                            BKTdll7k.ExtSetFrequency(nfreq);
                            break;
                        case 7100:
                            BKTdll71k.ExtSetFrequency(nfreq);
                            break;
                        case 7300:
                            BKTdll73k.ExtSetFrequency(nfreq);
                            break;
                    }
                }
            }
            // MODE= is checked separately, so one message can set both values, with the frequency
            // set first.
            i = Msg.IndexOf("MODE=");
            if (i > -1)
            {
                j = Msg.IndexOf(";", i);
                if (j > i + 5)
                {
                    sparam = Msg.Substring(i + 5, j - (i + 5));
                    int nmode = ConvertiModo(sparam);
                    if (nmode > 0)
                    {
                        switch (Cat)
                        {
                            case 0:
                                CatBKTdll.ExtSetMode(nmode);
                                break;
                            case 706:
                                BKTdll706.ExtSetMode(nmode);
                                break;
                            case 7000:
                                BKTdll7k.ExtSetMode(nmode);
                                break;
                            case 7100:
                                BKTdll71k.ExtSetMode(nmode);
                                break;
                            case 7300:
                                BKTdll73k.ExtSetMode(nmode);
                                break;
                        }
                    }
                }
            }
        }

        private int ConvertiModo(String modo)
        {
            // Array.IndexOf returns -1 for an unknown name, so adding 1 yields 0, which the caller
            // treats as no mode. "CW" gives 4, the same numbering WndProc uses.
            return Array.IndexOf(mode, modo) + 1;
        }

        #endregion

        #region Settaggio window

        /// <summary>
        /// Passes this form's window handle to the selected wrapper, and reading Handle creates the
        /// handle if it does not exist yet. Cat must already hold the intended code, because the
        /// default 0 selects CatBKTdll.
        /// </summary>
        public void SettahWnd()
            {
                IntPtr hwnd = this.Handle;
                switch (Cat)
                {
                    case 0:
                        CatBKTdll.ExtSetHwnd((int)hwnd);

                        break;
                    case 706:
                        BKTdll706.ExtSetHwnd((int)hwnd);

                        break;
                    case 7000:
                        BKTdll7k.ExtSetHwnd((int)hwnd);

                        break;
                    case 7100:
                        BKTdll71k.ExtSetHwnd((int)hwnd);

                        break;
                    case 7300:
                        BKTdll73k.ExtSetHwnd((int)hwnd);

                        break;
                }
            }

        
    #endregion
        }


}
