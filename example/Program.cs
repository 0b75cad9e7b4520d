using System;
using System.Windows.Forms;

namespace SelroTro.Expertis.Start
{
    /// <summary>
    /// Start modułu poza programem ProfiBiznes: tworzy okno modułu tak jak program główny i je uruchamia
    /// </summary>
    static class Program
    {
        /// <summary>
        /// WinForms needs a single-threaded apartment because common dialogs and the clipboard use
        /// COM.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FmRozniceEksport(null));
        }
    }
}
