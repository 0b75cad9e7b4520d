/*
 * Compares one register's documents within a date range across the two databases named by the
 * def_ProfiBiznes and def_Xpertis connection strings, and returns one semicolon-separated line per
 * difference. ZwrocRoznice loads each side through DajDokumenty, which reads every row via
 * CLBazaDanych and filters in memory into a dictionary keyed by document number. Shared numbers
 * are then compared field by field, and Roznica formats each finding.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using SelroTro.Ogolne;

namespace SelroTro.Expertis.Zwrotnica
{
    /// <summary>
    /// Zwrotnica dokumentów - porównuje dokumenty księgowe ProfiBiznes z dokumentami w systemie Xpertis
    /// </summary>
    public class ZWDokument
    {
        #region Konfiguracja

        private const string def_Xpertis = "Xpertis";
        private const string def_ProfiBiznes = "ProfiBiznes";

        #endregion

        /// <summary>
        /// Wyznacza różnice pomiędzy dokumentami rejestru w systemach ProfiBiznes i Xpertis
        /// </summary>
        /// <param name="dataOd">Data początkowa (włącznie)</param>
        /// <param name="dataDo">Data końcowa (włącznie)</param>
        /// <param name="typDokumentu">Rejestr dokumentów</param>
        /// <returns>Wiersze "numer;kontrahent;treść"; null gdy brak połączenia z systemem Xpertis</returns>
        public string[] ZwrocRoznice(DateTime dataOd, DateTime dataDo, string typDokumentu)
        {
            // Only the def_Xpertis connection is checked up front. A missing or empty entry
            // returns null, which callers can tell apart from an empty array meaning no
            // differences.
            string polaczenieXpertis = DajPolaczenie(def_Xpertis);
            if (string.IsNullOrEmpty(polaczenieXpertis)) return null;

            Dictionary<string, DataRow> xpertis = DajDokumenty(polaczenieXpertis, dataOd, dataDo, typDokumentu);
            Dictionary<string, DataRow> profiBiznes = DajDokumenty(DajPolaczenie(def_ProfiBiznes), dataOd, dataDo, typDokumentu);

            List<string> roznice = new List<string>();
            // Each def_ProfiBiznes document can yield up to three lines, because the contractor,
            // net and VAT checks do not stop at the first mismatch.
            foreach (DataRow pb in profiBiznes.Values)
            {
                DataRow xp;
                if (!xpertis.TryGetValue((string)pb["Numer"], out xp))
                {
                    roznice.Add(Roznica(pb, "Brak dokumentu w systemie Xpertis"));
                    continue;
                }
                // String != compares ordinally, so contractors that differ only in letter case
                // count as different.
                if ((string)pb["Kontrahent"] != (string)xp["Kontrahent"])
                    roznice.Add(Roznica(pb, string.Format("Różny kontrahent: ProfiBiznes {0}, Xpertis {1}", pb["Kontrahent"], xp["Kontrahent"])));
                // Decimal equality ignores scale, so 100.00 and 100.0 match; the {0:0.00} format
                // prints e.g. 100.00 against 90.50.
                if ((decimal)pb["Netto"] != (decimal)xp["Netto"])
                    roznice.Add(Roznica(pb, string.Format("Różna wartość netto: ProfiBiznes {0:0.00}, Xpertis {1:0.00}", pb["Netto"], xp["Netto"])));
                if ((decimal)pb["Vat"] != (decimal)xp["Vat"])
                    roznice.Add(Roznica(pb, string.Format("Różna wartość VAT: ProfiBiznes {0:0.00}, Xpertis {1:0.00}", pb["Vat"], xp["Vat"])));
            }
            foreach (DataRow xp in xpertis.Values)
            {
                // Only documents absent from def_ProfiBiznes are added here; mismatches on shared
                // numbers were already listed by the first loop, so they are not repeated.
                if (!profiBiznes.ContainsKey((string)xp["Numer"]))
                    roznice.Add(Roznica(xp, "Brak dokumentu w systemie ProfiBiznes"));
            }
            return roznice.ToArray();
        }

        #region Dane

        /// <summary>
        /// Zwraca connection string o podanej nazwie z konfiguracji programu
        /// </summary>
        private string DajPolaczenie(string nazwa)
        {
            ConnectionStringSettings ustawienia = ConfigurationManager.ConnectionStrings[nazwa];
            return ustawienia == null ? null : ustawienia.ConnectionString;
        }

        /// <summary>
        /// Zwraca dokumenty rejestru z zakresu dat (obie daty włącznie) według numeru księgowego
        /// </summary>
        private Dictionary<string, DataRow> DajDokumenty(string polaczenie, DateTime dataOd, DateTime dataDo, string typDokumentu)
        {
            Dictionary<string, DataRow> dokumenty = new Dictionary<string, DataRow>();
            foreach (DataRow dokument in CLBazaDanych.PobierzDokumenty(polaczenie).Rows)
            {
                DateTime data = (DateTime)dokument["Data"];
                // Only the bounds are truncated to midnight, so a start of day 2 at 15:30 still
                // admits day-2 documents, while a row whose date carries a time after midnight on
                // the last day falls outside. The register must match exactly, including case.
                if ((string)dokument["Rejestr"] == typDokumentu && data >= dataOd.Date && data <= dataDo.Date)
                    dokumenty[(string)dokument["Numer"]] = dokument;
            }
            return dokumenty;
        }

        /// <summary>
        /// Wiersz różnicy "numer;kontrahent;treść"
        /// </summary>
        private string Roznica(DataRow dokument, string tresc)
        {
            return string.Format("{0};{1};{2}", dokument["Numer"], dokument["Kontrahent"], tresc);
        }

        #endregion
    }
}
