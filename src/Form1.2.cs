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
        public int Cat;
        public bool bConnesso;
        public IWebSocketServer server;
        public IWebSocketConnection socket;
        string[] mode=new String[9]{"LSB", "USB", "AM", "CW", "RTTY", "FM", "WFM", "CW-R", "RTTY-R"};
        private const int CP_NOCLOSE_BUTTON = 0x200;
        private const int WM_USER = 1924;
        private const int WM_GETFREQUENCY = 0;
        private const int WM_GETMODE = 2;
        private const int WM_GETFILTER = 4;
        private const int WM_GETSPLIT = 6;
        private const int WM_EXIT = 12;
        private const int WM_GETSIGNAL = 19;
        private const int WM_GETSQL = 20;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams myCp = base.CreateParams;
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }

        public Form1()
        {
            InitializeComponent();
        }       

        private void Form1_Resize(object sender, EventArgs e)
        {
            this.HrdLogCat.BalloonTipTitle = "HrdLogCat.";
            this.HrdLogCat.BalloonTipText = "HrdLogCat started.\nDouble click to open.";
            if (this.WindowState == FormWindowState.Minimized)
            {
                
                this.HrdLogCat.Visible = true;
                this.HrdLogCat.ShowBalloonTip(500);
                this.Hide();
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                this.HrdLogCat.Visible = false; //Si NO esta minimizada que no se muestre en la barra de tareas
            }            
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {            
            this.Show();
            this.WindowState = FormWindowState.Normal;
         }

        private void Form1_Show(object sender, EventArgs e)
        {
            this.Hide();
        }
        public void Inizializza(string dll)
        {
            Cat=Convert.ToInt16(dll);
            bool ok=false;  
            switch (Cat)
            {
                case 0:
                    ok= CatBKTdll.ExtInit();
                    break;
                case 706:
                    ok = BKTdll706.ExtInit();
                    break;
                case 7000:
                    ok = BKTdll7k.ExtInit();
                    break;
                case 7100:
                    ok = BKTdll71k.ExtInit();
                    break;
            }        
            if(!ok) this.Close();
            bConnesso = false;
            initSock();
        }

        delegate void AddLogCallback(string txt);
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {            
            if(m.Msg==WM_USER)
            { int wp;
              string msgs;
              int IntFreq, IntMode, IntFilter, IntSplit, IntSignal, IntSQL;
              IntPtr todo = m.WParam;
              wp=todo.ToInt32();
              switch(wp) {
                  case WM_GETFREQUENCY: IntPtr freq = m.LParam;
                                    IntFreq = freq.ToInt32();
                                    msgs = "FREQ=";
                                    msgs=msgs + Convert.ToString(IntFreq) + ";";
                                    Invia(msgs);  
                                    break;
                 case WM_GETMODE: IntPtr imode=m.LParam; IntMode=imode.ToInt32();
                                    if((IntMode>0) && (IntMode<10))
                                    {
                                    msgs = "MODE=";
                                    msgs=msgs + mode[IntMode-1] + ";"; 
                                    Invia(msgs);
                                    }
                                    break;
                 case WM_EXIT: this.Close(); break;
                 case WM_GETFILTER: IntPtr filter=m.LParam; IntFilter=filter.ToInt32();
                                    msgs=Convert.ToString(IntFilter);
                                    break;
                 case WM_GETSPLIT: IntPtr split=m.LParam; IntSplit=split.ToInt32();
                                    msgs=Convert.ToString(IntSplit);
                                    break;
                 case WM_GETSQL: IntPtr sql=m.LParam; IntSQL=sql.ToInt32();
                                 msgs=Convert.ToString(IntSQL);
                                 break;
                 case WM_GETSIGNAL: IntPtr signal=m.LParam; IntSignal=signal.ToInt32();
                                    msgs=Convert.ToString(IntSignal);
                                    break;
               }
            }   
            base.WndProc(ref m);
        }

        public void Invia(string s)
        {
            if (!bConnesso) return;
            socket.Send(s);
            writeLog("Send: " + s);
        }


        public void initSock()
        {            
            server = new WebSocketServer("ws://127.0.0.1:8181");
            server.Start(lsocket =>
            {
                writeLog("Started!");
                socket = lsocket;
                lsocket.OnOpen = () => writeLog("Open!");
                lsocket.OnClose = () => writeLog("Close!");
                lsocket.OnMessage = message => writeLog(message);
            });
        }

        private void writeLog(string txt)
        {
            if (tbLog.InvokeRequired)
            {
                AddLogCallback d = new AddLogCallback(writeLog);
                this.BeginInvoke(d, new object[] { txt });
            }
            else
            {
                tbLog.Text += Environment.NewLine + txt;
                tbLog.Select(tbLog.Text.Length, 0);
                int p = txt.IndexOf("Send:");
                if (p < 0)  ElaboraMessaggio(txt); //Nel caso di Send non devo elaborare il messaggio     
            }            
        } 

        private void ElaboraMessaggio(string msgori)
        {
            string msg = msgori.ToUpper();
            int pos = msg.IndexOf("OPEN!");
            if (pos > -1)
            {
                this.bConnesso = true; return;
            }
            pos = msg.IndexOf("CLOSE!");
            if (pos > -1)
            {
                this.bConnesso = false; return;
            }
            pos = msg.IndexOf("FREQ=");
            int pf;
            string parm;
            int numpar;
            if (pos > -1)
            {
                pf = msg.IndexOf(";",pos);
                if (pf > pos + 5) 
                {
                    parm=msg.Substring(pos+5,pf - (pos + 5));
                    numpar=Convert.ToInt32(parm);
                    switch (Cat)
                    {
                        case 0:
                            CatBKTdll.ExtSetFrequency(numpar);
                            break;
                        case 706:
                            BKTdll706.ExtSetFrequency(numpar);
                            break;
                        case 7000:
                            BKTdll7k.ExtSetFrequency(numpar);
                            break;
                        case 7100:
                            BKTdll71k.ExtSetFrequency(numpar);
                            break;
                    }
                }
            }
            pos = msg.IndexOf("MODE=");
            if (pos > -1)
            {
                pf = msg.IndexOf(";",pos);
                if (pf > pos + 5) 
                {
                    parm = msg.Substring(pos + 5, pf - (pos + 5));
                    numpar = ConvertiModo(parm);
                    if (numpar > 0)
                    {
                        switch (Cat)
                        {
                            case 0:
                                CatBKTdll.ExtSetMode(numpar);
                                break;
                            case 706:
                                BKTdll706.ExtSetMode(numpar);
                                break;
                            case 7000:
                                BKTdll7k.ExtSetMode(numpar);
                                break;
                            case 7100:
                                BKTdll71k.ExtSetMode(numpar);
                                break;
                        }
                    }                    
                }
            }

        }
        private int ConvertiModo(string modo)
        {
            int m=Array.IndexOf(mode,modo);
            m=m+1;
            return m;
        }

        public void SettahWnd()
        {
            IntPtr hwn;
            hwn = this.Handle;
            switch (Cat)
            {
                case 0:
                    CatBKTdll.ExtSetHwnd((int)hwn);
                    break;
                case 706:
                    BKTdll706.ExtSetHwnd((int)hwn);
                    break;
                case 7000:
                    BKTdll7k.ExtSetHwnd((int)hwn);
                    break;
                case 7100:
                    BKTdll71k.ExtSetHwnd((int)hwn);
                    break;
            } 
        }
        
    }
}
