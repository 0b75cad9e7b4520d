// Zastępstwo (stand-in) klasy frameworku SelroTro programu ProfiBiznes: małe okno postępu.
using System.Drawing;
using System.Windows.Forms;

namespace SelroTro.Ogolne
{
    /// <summary>
    /// Małe okno "Proszę czekać" pokazywane na czas dłuższej operacji
    /// </summary>
    public class FmProgressMaly : Form
    {
        public FmProgressMaly()
        {
            Text = "Proszę czekać";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(220, 50);
            Controls.Add(new Label { Text = "Trwa przetwarzanie danych...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        /// <summary>
        /// Pokazuje okno od razu, bez blokowania wywołującego
        /// </summary>
        public void Pokaz()
        {
            Show();
            Refresh();
        }

        /// <summary>
        /// Zamyka okno (także takie, które nie było pokazane)
        /// </summary>
        public void Zamknij()
        {
            Close();
            Dispose();
        }
    }
}
