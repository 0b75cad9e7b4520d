// Zastępstwo (stand-in) klasy frameworku SelroTro programu ProfiBiznes: bazowe okno modułu.
// Program główny dostarcza właściwą klasę; tu tylko składowe, których używa moduł.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelroTro.Ogolne;

namespace SelroTro.ModulBazowy
{
    /// <summary>
    /// Bazowe okno modułu programu ProfiBiznes z opisem modułu
    /// </summary>
    public class FmModulBazowy : Form
    {
        #region Opis modułu

        public string Nazwa { get; set; }
        public string Opis { get; set; }
        public string Wersja { get; set; }
        public bool Instalacja { get; set; }
        public string TypModulu { get; set; }
        public Image Ikona { get; set; }
        public string Kod { get; set; }

        #endregion

        /// <summary>
        /// Ikony programu dostępne po nazwie (tu puste obrazki zastępcze)
        /// </summary>
        protected Dictionary<string, Image> ListaIkon = new Dictionary<string, Image>
        {
            { "ImportExport", new Bitmap(16, 16) }
        };

        /// <summary>
        /// Komunikaty dla użytkownika
        /// </summary>
        protected CLKomunikaty Teksty = new CLKomunikaty();
    }
}
