// Zastępstwo (stand-in) klasy frameworku SelroTro programu ProfiBiznes: komunikaty dla użytkownika.
using System.Windows.Forms;

namespace SelroTro.Ogolne
{
    /// <summary>
    /// Komunikaty wyświetlane użytkownikowi
    /// </summary>
    public class CLKomunikaty
    {
        /// <summary>
        /// Wyświetla komunikat informacyjny
        /// </summary>
        public void Informacja(string tekst)
        {
            MessageBox.Show(tekst, "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
