/*
 * Drives the FmBledy window through its controls to check the difference list and the CSV export.
 * The first test checks columns, row contents split from the semicolon lines, the initial
 * selection and header-click sorting. The export tests go through Eksportuj, which answers each
 * dialog opened by the click through Pomoc.Obsluz and returns the result message text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SelroTro.Expertis.Testy
{
    public class FmBledyTests
    {
        /// <summary>
        /// Numbers 9, 10 and 100 sort differently as numbers (9, 10, 100) and as text (10, 100, 9),
        /// so the asserted order proves numeric comparison.
        /// </summary>
        private static readonly string[] Roznice = { "10;Nowak;Brak dokumentu w systemie Xpertis", "9;Mazur;Różna wartość VAT", "100;Kowalski;Różny kontrahent" };

        [Fact]
        public void Wykaz_ListujeRoznice_PierwszyZaznaczony_SortujePoKliknieciuNaglowka_ZamknijZamyka()
        {
            using (FmBledy okno = new FmBledy(DateTime.Today, DateTime.Today, "SP1", Roznice))
            {
                okno.Show();
                ListView lista = Pomoc.Kontrolka<ListView>(okno, "lvBledy");
                Assert.Equal(new[] { "Numer księgowy", "Kontrahent", "Treść błędu" }, lista.Columns.Cast<ColumnHeader>().Select(k => k.Text));
                Assert.Equal("Mazur", lista.Items[1].SubItems[1].Text);
                Assert.Equal("Różna wartość VAT", lista.Items[1].SubItems[2].Text);
                Assert.True(lista.Items[0].Selected);

                // OnColumnClick is protected, so it is invoked by reflection to raise ColumnClick
                // the way a header click would.
                MethodInfo kliknij = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                kliknij.Invoke(lista, new object[] { new ColumnClickEventArgs(0) });
                Assert.Equal(new[] { "9", "10", "100" }, lista.Items.Cast<ListViewItem>().Select(w => w.Text));
                // A second click on the same column reverses the order.
                kliknij.Invoke(lista, new object[] { new ColumnClickEventArgs(0) });
                Assert.Equal(new[] { "100", "10", "9" }, lista.Items.Cast<ListViewItem>().Select(w => w.Text));

                Pomoc.Kontrolka<Button>(okno, "btnZamknij").PerformClick();
                Assert.False(okno.Visible);
            }
        }

        [Fact]
        public void EksportCsv_ZapisujeWybranyPlik()
        {
            // A fresh random name means the file does not exist yet, so no overwrite confirmation
            // appears.
            string plik = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                Assert.Equal("Eksport zakończony pomyślnie", Eksportuj(plik));
                // The window receives a start time of noon, yet the range line carries midnight,
                // so only the date part is written. Both the range line and the header line end
                // with a space.
                Assert.Equal(new[] {
                    "Raport różnic pomiędzy Xpertis i ProfiBiznes",
                    string.Format("Zakres danych od {0} do {1} ", new DateTime(2026, 11, 1), new DateTime(2026, 11, 30)),
                    "Dla dokumentów SP1",
                    "",
                    "Numer księgowy; Kontrahent; Treść błędu " }.Concat(Roznice), File.ReadAllLines(plik));
            }
            finally
            {
                File.Delete(plik);
            }
        }

        [Fact]
        public void EksportCsv_PlikZajety_Anulowanie()
        {
            // GetTempFileName creates the file, and FileShare.None keeps it locked while the
            // export tries to write it.
            string plik = Path.GetTempFileName();
            try
            {
                using (new FileStream(plik, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    Assert.StartsWith("Brak dostępu do pliku " + plik, Eksportuj(plik));

                File.Delete(plik);
                // Cancelling the save dialog shows no result message, so Eksportuj returns null
                // and no file is created.
                Assert.Null(Eksportuj(null));
                Assert.False(File.Exists(plik));
            }
            finally
            {
                File.Delete(plik);
            }
        }

        /// <summary>
        /// Klika "Eksport do pliku csv" i wybiera plik w oknie zapisu (null: anuluje);
        /// zwraca treść komunikatu o wyniku, potwierdzając nadpisanie pliku
        /// </summary>
        private static string Eksportuj(string plik)
        {
            string tresc = null;
            using (FmBledy okno = new FmBledy(new DateTime(2026, 11, 1, 12, 0, 0), new DateTime(2026, 11, 30), "SP1", Roznice))
            {
                okno.Show();
                Pomoc.Obsluz(() => Pomoc.Kontrolka<Button>(okno, "btnCsv").PerformClick(), dialog =>
                {
                    // The save dialog is recognised by its editable file-name combo box, and
                    // message boxes by TrescKomunikatu returning text.
                    ComboBox nazwaPliku = dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (nazwaPliku != null)
                    {
                        nazwaPliku.Text = plik;
                        ((Button)(plik == null ? dialog.CancelButton : dialog.AcceptButton)).PerformClick();
                    }
                    else if (Pomoc.TrescKomunikatu(dialog) != null)
                    {
                        // Only the box titled "Eksport do csv" is kept as the result. Other
                        // message boxes, such as the overwrite confirmation, are just accepted so
                        // the click can finish.
                        if (dialog.Text == "Eksport do csv") tresc = Pomoc.TrescKomunikatu(dialog);
                        ((Button)dialog.AcceptButton).PerformClick();
                    }
                });
            }
            return tresc;
        }
    }
}
