// Zastępstwo (stand-in) serwerów baz danych ProfiBiznes i Xpertis, których tu nie ma.
// Dokumenty bazy czytane są z pliku tekstowego, który wskazuje jej connection string:
// jeden dokument w wierszu "Rejestr;Numer;Data;Kontrahent;Netto;Vat", data yyyy-MM-dd,
// kwoty z kropką dziesiętną, kodowanie Encoding.Default.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace SelroTro.Ogolne
{
    /// <summary>
    /// Dostęp do dokumentów księgowych bazy danych
    /// </summary>
    public static class CLBazaDanych
    {
        /// <summary>
        /// Zwraca wszystkie dokumenty bazy wskazanej przez connection string
        /// </summary>
        /// <param name="polaczenie">Plik bazy; ścieżka względna liczona od katalogu programu</param>
        /// <returns>Tabela z kolumnami Rejestr, Numer, Data, Kontrahent, Netto, Vat</returns>
        public static DataTable PobierzDokumenty(string polaczenie)
        {
            DataTable dokumenty = new DataTable("Dokumenty");
            dokumenty.Columns.Add("Rejestr", typeof(string));
            dokumenty.Columns.Add("Numer", typeof(string));
            dokumenty.Columns.Add("Data", typeof(DateTime));
            dokumenty.Columns.Add("Kontrahent", typeof(string));
            dokumenty.Columns.Add("Netto", typeof(decimal));
            dokumenty.Columns.Add("Vat", typeof(decimal));

            string plik = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, polaczenie);
            foreach (string wiersz in File.ReadAllLines(plik, Encoding.Default))
            {
                if (string.IsNullOrWhiteSpace(wiersz)) continue;
                string[] p = wiersz.Split(';');
                dokumenty.Rows.Add(p[0], p[1], DateTime.ParseExact(p[2], "yyyy-MM-dd", CultureInfo.InvariantCulture), p[3],
                    decimal.Parse(p[4], CultureInfo.InvariantCulture), decimal.Parse(p[5], CultureInfo.InvariantCulture));
            }
            return dokumenty;
        }
    }
}
