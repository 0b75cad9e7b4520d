/*
 * Shows a list of differences between document records as a three-column table and lets the user
 * save them to a CSV file. The constructor takes the entries as strings of ';'-separated fields,
 * builds the columns and fills the list before the form is shown. The date range and document type
 * are kept only to write the file's header lines. The static export method asks the user for a
 * path, writes the lines and reports success or failure in a message box.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SelroTro.Ogolne;
using SelroTro.Komponenty.TreeList;

namespace SelroTro.Expertis
{
    public class FmBledy : Form
    {
        #region Zmienne globalne

        /// <summary>
        /// The date range and document type appear only in the CSV header written by btnCsv_Click.
        /// They do not affect which rows are shown.
        /// </summary>
        private DateTime _dtmDataOd;
        private DateTime _dtmDataDo;
        private string _wybranyTypDokumentu = null;

        /// <summary>
        /// Each entry holds the fields "number;contractor;error text". It is shown split into
        /// columns and exported unchanged.
        /// </summary>
        private string[] _wyznaczoneRoznice = null;
        
        private ContainerListView lvBledy;
        private Button btnCsv;
        private Button btnZamknij;
        #endregion

        #region Zmienne modulu

        private CLKomunikaty _teksty = null;

        private System.ComponentModel.IContainer components = null;

        #endregion
        /// <summary>
        /// InitializeComponent must run before InicjalizujWidok, because the columns are added to
        /// lvBledy, which it creates. The columns must exist before WyswietlRoznice writes
        /// SubItems[1] and SubItems[2].
        /// </summary>
        public FmBledy(DateTime dtmDataOd, DateTime dtmDataDo, string wybranyTypDokumentu, string[] roznice)
        {
            InitializeComponent();
            _teksty = new CLKomunikaty();

            _wyznaczoneRoznice = roznice;

            _dtmDataDo = dtmDataDo ;
            _dtmDataOd = dtmDataOd ;
            _wybranyTypDokumentu = wybranyTypDokumentu;

            InicjalizujWidok();
            WyswietlRoznice();
        }

        #region Widok

        /// <summary>
        /// Inicjalizuje kontrolkę listy
        /// </summary>
        private void InicjalizujWidok()
        {
            lvBledy.Columns.Add("Numer księgowy", 150).SortDataType = SortDataType.Automat;
            lvBledy.Columns.Add("Kontrahent", 150).SortDataType = SortDataType.Automat;
            lvBledy.Columns.Add("Treść błędu", 400).SortDataType = SortDataType.Automat;
        }

        /// <summary>
        /// Wyświetla znalezioną listę różnic - wartości przekazane w konstruktorze
        /// </summary>
        private void WyswietlRoznice()
        {

            lvBledy.BeginUpdate();
            lvBledy.Items.Clear();
            
            FmProgressMaly progress = new FmProgressMaly();
            try
            {    
                // Each entry needs at least three ';'-separated fields, and fields beyond the
                // third are ignored. For example, "A/1;K1;Kwota;x" gives a row A/1 | K1 | Kwota.
                foreach (string zapis in _wyznaczoneRoznice)
                {
                    string[] s = zapis.Split(';');

                    string n_numer = s[0];
                    string n_kh = s[1];
                    string n_roznica = s[2];

                    ContainerListViewItem item = lvBledy.Items.Add(n_numer);
                    item.SubItems[1].Text = n_kh;
                    item.SubItems[2].Text = n_roznica;
                }

                lvBledy.EndUpdate();

            }
            finally
            {
                progress.Zamknij();
            }

            // After filling, the first visible row is selected, if there is one. An empty array
            // leaves nothing selected.
            if (lvBledy.FirstVisibleItem != null)
                lvBledy.FirstVisibleItem.Selected = true;
        }

        private void btnZamknij_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Wyeksportuj do pliku
        /// </summary>
        private void btnCsv_Click(object sender, EventArgs e)
        {
            List<string> plik = new List<string>();
            plik.Add("Raport różnic pomiędzy Xpertis i ProfiBiznes");
            plik.Add(String.Format("Zakres danych od {0} do {1} ", _dtmDataOd.Date, _dtmDataDo.Date));
            plik.Add(String.Format("Dla dokumentów {0}", _wybranyTypDokumentu));
            plik.Add("");

            // The entries are added as they were received, so their ';' separators line up with
            // this header row.
            plik.Add("Numer księgowy; Kontrahent; Treść błędu ");
            foreach (string wiersz in _wyznaczoneRoznice) plik.Add(wiersz);
            
            EksportDoPlikuCSV(this, plik);
        }

        #region Eksport do pliku
        /// <summary>
        /// Metoda eksportuje przekazane wiersze do wskazanego przez użytkownika pliku csv
        /// </summary>
        /// <param name="iParent">Parent okna</param>
        /// <param name="iDaneDoEksportu">Wiersze do zapisania w pliku</param>
        public static void EksportDoPlikuCSV(Form iParent, List<String> iDaneDoEksportu)
        {
            CLExport clExport = new CLExport();
            String n_sciezkaCSV = clExport.Export_SciezkaCSV("", true);

            // An empty or null path, for example when the user cancels the file choice, ends the
            // export with no message.
            if (string.IsNullOrEmpty(n_sciezkaCSV)) return;

            bool eksportOK = true;
            try
            {
                // WriteAllLines overwrites an existing file and uses the system's default ANSI
                // code page.
                File.WriteAllLines(n_sciezkaCSV, iDaneDoEksportu.ToArray(), Encoding.Default);
            }
            catch (Exception)
            {
                // Any exception, not only a locked file, leads to the "file in use" error message.
                eksportOK = false;
            }

            if (eksportOK)
            {
                MessageBox.Show("Eksport zakończony pomyślnie", "Eksport do csv", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageBox.Show("Brak dostępu do pliku " + n_sciezkaCSV + "\nPlik jest aktualnie używany przez inna aplikację", "Eksport do csv", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the form's controls. The list fills the form and grows with it, while the
        /// buttons stay anchored bottom-right. btnZamknij also carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvBledy = new ContainerListView();
            this.btnCsv = new Button();
            this.btnZamknij = new Button();
            this.SuspendLayout();
            // 
            // lvBledy
            // 
            this.lvBledy.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lvBledy.BackColorAlternating = System.Drawing.Color.AliceBlue;
            this.lvBledy.DefaultItemHeight = 20;
            this.lvBledy.FilterTextBox = null;
            this.lvBledy.GridLineColor = System.Drawing.Color.Silver;
            this.lvBledy.GridLines = GridLines.Both;
            this.lvBledy.InactiveColors = false;
            this.lvBledy.Location = new System.Drawing.Point(12, 12);
            this.lvBledy.Name = "lvBledy";
            this.lvBledy.RozmiarStrony = 50;
            this.lvBledy.Size = new System.Drawing.Size(836, 478);
            this.lvBledy.TabIndex = 56;
            this.lvBledy.ToolTipNaCalejKolumnie = false;
            this.lvBledy.VScrollBarValue = 0;
            // 
            // btnCsv
            // 
            this.btnCsv.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCsv.Location = new System.Drawing.Point(623, 501);
            this.btnCsv.Name = "btnCsv";
            this.btnCsv.Size = new System.Drawing.Size(144, 23);
            this.btnCsv.TabIndex = 57;
            this.btnCsv.Text = "Eksport do pliku csv";
            this.btnCsv.UseVisualStyleBackColor = true;
            this.btnCsv.Click += new EventHandler(this.btnCsv_Click);
            // 
            // btnZamknij
            // 
            this.btnZamknij.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnZamknij.DialogResult = DialogResult.Cancel;
            this.btnZamknij.Location = new System.Drawing.Point(773, 501);
            this.btnZamknij.Name = "btnZamknij";
            this.btnZamknij.Size = new System.Drawing.Size(75, 23);
            this.btnZamknij.TabIndex = 58;
            this.btnZamknij.Text = "Zamknij";
            this.btnZamknij.UseVisualStyleBackColor = true;
            this.btnZamknij.Click += new EventHandler(this.btnZamknij_Click);
            // 
            // FmBledy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 533);
            this.Controls.Add(this.btnCsv);
            this.Controls.Add(this.btnZamknij);
            this.Controls.Add(this.lvBledy);
            this.Name = "FmBledy";
            this.Text = "Wykaz różnic Xpertis";
            this.ResumeLayout(false);
        }
    }
}
