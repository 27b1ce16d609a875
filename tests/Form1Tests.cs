/*
 * Tests that drive HrdLogCat end to end through the Programma harness, which runs the form on its
 * own thread with a page connected over WebSocket. The page's FREQ= and MODE= commands are sent
 * with Invia, and the messages the page gets back are read one at a time with Ricevi. The radio's
 * own reports come from calls into the loaded extension. Each test checks the page's messages, the
 * log window's lines, and that the form's thread recorded no exception.
 */
using System.Net.WebSockets;
using Xunit;

namespace HrdLogCat.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// The same number the harness's message filter counts as a radio report.
        /// </summary>
        const int WM_USER = 0x784;
        const int WM_EXIT = 12;

        [Fact]
        public void AvvioSenzaArgomentoEsceConCatServeLaPagina()
        {
            // Main runs synchronously here, so the test goes on only after it returns; a separate
            // harness instance is then started and connected.
            typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            using (var p = Programma.Connesso())
            {
                Assert.Equal(WebSocketState.Open, p.Pagina.State);
                Assert.Contains("Open!", p.Log());
            }
        }

        [Fact]
        public void LaPaginaSintonizzaLaRadio()
        {
            using (var p = Programma.Connesso())
            {
                p.Invia("FREQ=7050000;");
                // The frequency the page set comes back to it unchanged.
                Assert.Equal("FREQ=7050000;", p.Ricevi());
            }
        }

        [Fact]
        public void LaPaginaImpostaIlModo()
        {
            using (var p = Programma.Connesso())
            {
                // The mode is sent in lower case and comes back upper-cased.
                p.Invia("MODE=cw;");
                Assert.Equal("MODE=CW;", p.Ricevi());
            }
        }

        [Fact]
        public void LaRadioRiferisceAllaPagina()
        {
            using (var p = Programma.Connesso())
            {
                // A frequency report is followed by a mode report, and the page gets them in that
                // order: mode 1 arrives as LSB.
                Programma.ExtSetFrequency(14074000);
                Programma.ExtSetMode(1);
                Assert.Equal("FREQ=14074000;", p.Ricevi());
                Assert.Equal("MODE=LSB;", p.Ricevi());
                var prima = p.Pagina;
                p.Connetti();           // the page opened again in a second tab
                p.Chiudi(prima);        // and the first tab closed
                // Once the second page is connected and the first is closed, reports reach the
                // second page.
                Programma.ExtSetFrequency(7074000);
                Assert.Equal("FREQ=7074000;", p.Ricevi());
            }
        }

        [Fact]
        public void WmExitChiudeIlProgramma()
        {
            using (var p = new Programma())
            {
                // wParam WM_EXIT on this message should end the form's thread within five seconds.
                p.Messaggio(WM_USER, WM_EXIT, 0);
                Assert.True(p.Thread.Join(5000));
            }
        }

        [Fact]
        public void IlLogMostraMessaggiRicevutiEInviati()
        {
            using (var p = Programma.Connesso())
            {
                p.Invia("FREQ=7050000;");
                p.Ricevi();
                // Received text is logged as it came, and outgoing text is logged with a "Send: "
                // prefix, after the start and open lines.
                Assert.Equal(new[] { "Started!", "Open!", "FREQ=7050000;", "Send: FREQ=7050000;" }, p.Log());
            }
        }

        [Fact]
        public void ModoIgnotoEFreqVuotaONonNumericaNonCambianoNullaNeInvianoNulla()
        {
            using (var p = Programma.Connesso())
            {
                p.Invia("FREQ=7050000;");
                p.Invia("MODE=cw;");
                Assert.Equal("FREQ=7050000;", p.Ricevi());
                Assert.Equal("MODE=CW;", p.Ricevi());
                p.Invia("MODE=XYZ;");
                p.Invia("FREQ=;");
                // The non-numeric FREQ is dropped, but the MODE in the same message is still
                // applied.
                p.Invia("FREQ=7.05;MODE=USB;");    // the mode is still set
                Assert.Equal("MODE=USB;", p.Ricevi());
                Programma.ExtSetHwnd(p.Finestra);   // the radio reports what it is set to
                // The frequency is still 7050000, so neither the empty FREQ nor the non-numeric
                // one changed it.
                Assert.Equal("FREQ=7050000;", p.Ricevi());
                Assert.Equal("MODE=USB;", p.Ricevi());
                Assert.Null(p.Errore);
            }
        }

        [Fact]
        public void ModoFuoriGammaNonVieneInviato()
        {
            using (var p = Programma.Connesso())
            {
                Programma.ExtSetMode(0);
                Programma.ExtSetMode(10);
                Programma.ExtSetMode(4);
                // CW is the first message, so modes 0 and 10 sent nothing; 4 is sent as CW.
                Assert.Equal("MODE=CW;", p.Ricevi());
                Assert.Null(p.Errore);
            }
        }

        [Fact]
        public void NienteVieneInviatoSenzaPagina()
        {
            using (var p = new Programma())
            {
                Programma.ExtSetFrequency(3500000);
                // The constructor has already waited for two reports, so this waits for the
                // frequency report just made.
                p.Rapporti(3);
                Assert.DoesNotContain("Send: FREQ=3500000;", p.Log());
                p.Connetti();
                p.Chiudi();
                Programma.ExtSetFrequency(3600000);
                // After a page connects and closes, reports are again not sent.
                p.Rapporti(4);
                Assert.DoesNotContain("Send: FREQ=3600000;", p.Log());
                Assert.Null(p.Errore);
            }
        }
    }
}
