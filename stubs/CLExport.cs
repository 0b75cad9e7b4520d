// Zastępstwo (stand-in) klasy frameworku SelroTro programu ProfiBiznes: wybór pliku eksportu.
using System.Windows.Forms;

namespace SelroTro.Ogolne
{
    /// <summary>
    /// Eksport danych do plików
    /// </summary>
    public class CLExport
    {
        /// <summary>
        /// Pyta użytkownika o plik csv do zapisu
        /// </summary>
        /// <param name="iNazwaPliku">Proponowana nazwa pliku</param>
        /// <param name="iPytajONadpisanie">Czy pytać o nadpisanie istniejącego pliku</param>
        /// <returns>Wybrana ścieżka albo pusty tekst po anulowaniu</returns>
        public string Export_SciezkaCSV(string iNazwaPliku, bool iPytajONadpisanie)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Pliki csv (*.csv)|*.csv";
                dialog.DefaultExt = "csv";
                dialog.FileName = iNazwaPliku;
                dialog.OverwritePrompt = iPytajONadpisanie;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
            }
        }
    }
}
