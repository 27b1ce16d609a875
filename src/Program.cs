/*
 * Starts the form only when a command-line argument is given, and passes the first argument to the
 * form's setup.
 */
using System;
using System.Windows.Forms;

namespace HrdLogCat
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if(args.Length < 1)
            {
                Application.Exit();
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form1 f=new Form1();            
            f.Inizializza(args[0]);
            // Inizializza can dispose the form, so return here instead of running a disposed form.
            if (f.IsDisposed) return;
            f.SettahWnd();
            Application.Run(f); 
        }
    }
}
