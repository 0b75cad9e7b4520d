/*
 * Drives the FmRozniceEksport module window, created with no owner: default dates, register boxes
 * and radio buttons, the close button, and the difference check end to end. Pomoc.ZapiszBazy
 * writes both database files first, and Sprawdz fills the fields and clicks. Pomoc.Obsluz then
 * answers the windows that click opens, either the FmBledy list or a message box read by
 * Komunikat.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SelroTro.Expertis.Testy
{
    public class FmRozniceEksportTests
    {
        [Fact]
        public void OknoModulu_DomyslneDaty_WpisanieRejestruWybieraPrzycisk_ZamknijZamyka()
        {
            using (FmRozniceEksport okno = new FmRozniceEksport(null))
            {
                // The default range runs from five days before today to today; only the date part
                // is compared.
                Assert.Equal(DateTime.Today.AddDays(-5), Pomoc.Kontrolka<DateTimePicker>(okno, "dtmDataOd").Value.Date);
                Assert.Equal(DateTime.Today, Pomoc.Kontrolka<DateTimePicker>(okno, "dtmDataDo").Value.Date);
                RadioButton rbSP1 = Pomoc.Kontrolka<RadioButton>(okno, "rbSP1");
                RadioButton rbSP2 = Pomoc.Kontrolka<RadioButton>(okno, "rbSP2");
                Assert.True(rbSP1.Checked);

                // Typing into the second register box selects its radio button, and typing into
                // edRejestr selects rbSP1 again.
                Pomoc.Kontrolka<TextBox>(okno, "rejestrSP2TextBox").Text = "KS2";
                Assert.True(rbSP2.Checked);
                Assert.False(rbSP1.Checked);
                Pomoc.Kontrolka<TextBox>(okno, "edRejestr").Text = "SP9";
                Assert.True(rbSP1.Checked);

                okno.Show();
                Pomoc.Kontrolka<Button>(okno, "btnZamknij").PerformClick();
                Assert.False(okno.Visible);
            }
        }

        [Fact]
        public void SprawdzRoznice_WykazRoznicWOknieFmBledy()
        {
            Pomoc.ZapiszBazy(new[] { "SP7;FV/1;2026-11-02;Nowak;100.00;23.00" }, new[] { "SP7;FV/2;2026-11-03;Mazur;50.00;11.50" });
            List<string> wiersze = null;

            // The register is typed in lowercase while both files hold SP7; the expected rows show
            // it still matches.
            Pomoc.Obsluz(() => Sprawdz("sp7", new DateTime(2026, 11, 1), new DateTime(2026, 11, 3)), okno =>
            {
                // Obsluz hands over every newly opened window, which can include the module window
                // itself, so anything but FmBledy is skipped. Closing FmBledy lets the click
                // return.
                if (!(okno is FmBledy)) return;
                wiersze = Pomoc.Kontrolka<ListView>(okno, "lvBledy").Items.Cast<ListViewItem>()
                    .Select(w => string.Join("|", w.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(p => p.Text))).ToList();
                okno.Close();
            });

            // Each item's subitems are joined with '|' in the order number, contractor, difference
            // text.
            Assert.Equal(new[] {
                "FV/1|Nowak|Brak dokumentu w systemie Xpertis",
                "FV/2|Mazur|Brak dokumentu w systemie ProfiBiznes" }, wiersze);
        }

        [Fact]
        public void SprawdzRoznice_BrakPolaczeniaXpertis_BrakRoznic_Komunikaty()
        {
            // Identical documents on both sides produce the no-differences message, prefixed with
            // the register in brackets.
            Pomoc.ZapiszBazy(new[] { "SP1;FV/1;2026-11-02;Nowak;100.00;23.00" }, new[] { "SP1;FV/1;2026-11-02;Nowak;100.00;23.00" });
            Assert.StartsWith("[SP1] Nie znaleziono różnic", Komunikat(() => Sprawdz("SP1", new DateTime(2026, 11, 1), new DateTime(2026, 11, 3))));

            ConnectionStringSettings xpertis = ConfigurationManager.ConnectionStrings["Xpertis"];
            string polaczenie = xpertis.ConnectionString;
            // An empty connection string makes ZwrocRoznice return null, which the window reports
            // as a missing configuration. The value is restored in finally so later tests still
            // reach the file.
            xpertis.ConnectionString = "";
            try
            {
                Assert.StartsWith("[SP1] Nie skonfigurowano połączenia z systemem Xpertis", Komunikat(() => Sprawdz("SP1", new DateTime(2026, 11, 1), new DateTime(2026, 11, 3))));
            }
            finally
            {
                xpertis.ConnectionString = polaczenie;
            }
        }

        /// <summary>
        /// Klika "Sprawdź różnice" w oknie modułu dla rejestru wpisanego w polu SP1 i zakresu dat
        /// </summary>
        private static void Sprawdz(string rejestr, DateTime dataOd, DateTime dataDo)
        {
            // Disposing the window after the click, including any modal window it opened, leaves
            // no form open for the next test.
            using (FmRozniceEksport okno = new FmRozniceEksport(null))
            {
                okno.Show();
                Pomoc.Kontrolka<TextBox>(okno, "edRejestr").Text = rejestr;
                Pomoc.Kontrolka<DateTimePicker>(okno, "dtmDataOd").Value = dataOd;
                Pomoc.Kontrolka<DateTimePicker>(okno, "dtmDataDo").Value = dataDo;
                Pomoc.Kontrolka<Button>(okno, "btnRoznice").PerformClick();
            }
        }

        /// <summary>
        /// Treść komunikatu pokazanego w trakcie akcji
        /// </summary>
        private static string Komunikat(Action akcja)
        {
            string tresc = null;
            // Every window with message text overwrites tresc and is closed so the action can
            // continue; null is returned if no message appeared.
            Pomoc.Obsluz(akcja, okno =>
            {
                if (Pomoc.TrescKomunikatu(okno) == null) return;
                tresc = Pomoc.TrescKomunikatu(okno);
                okno.Close();
            });
            return tresc;
        }
    }
}
