/*
 * Lets the user choose a date range and a document type, then asks a ZWDokument object for the
 * differences between two systems for that choice. When differences are found, they are shown in
 * FmBledy. The constructor path creates the controls, fills in the module's base properties and
 * creates the comparison object, then sets the default dates. When the user clicks the check
 * button, the selected radio button (and the register text boxes for the SP1 and SP2 choices)
 * becomes a type code. The picker values are passed along with it. A null result and an empty
 * result each lead to a different information message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using SelroTro.Ogolne;
using SelroTro.ModulBazowy;

namespace SelroTro.Expertis
{
    public class FmRozniceEksport : FmModulBazowy
    {
        #region Konfiguracja modułu

        /// <summary>
        /// These are the fixed codes returned as the document type. SP1 and SP2 are used only when
        /// the matching register text box is blank.
        /// </summary>
        private const string def_SP1 = "SP1";
        private const string def_SP2 = "SP2";
        private const string def_EKSPORT = "EKSPORT";
        private const string def_SPR_WDT = "SPR_WDT";
        private const string def_SPR_WDTK = "SPR_WDTK";
        private const string def_ZA2 = "ZA2";

        private void KonstruktorModulu()
        {
            Nazwa = "Eksport różnic Xpertis";
            Opis = "Eksport różnic Xpertis";
            Wersja = "1.0";
            Instalacja = true;
            TypModulu = "Menu";
            Ikona = ListaIkon["ImportExport"];
            Kod = "MEE";

            // The only place zwrotnica is created. Every constructor reaches it through
            // Konstruktor, so DajRoznice never sees the null that the field declaration sets
            // first.
            zwrotnica = new Zwrotnica.ZWDokument();
        }

        #endregion
        
        #region Zmienne klasowe

        private Zwrotnica.ZWDokument zwrotnica = null;

        private System.ComponentModel.IContainer components = null;

        private Button btnZamknij;
        private Button btnRoznice;
        private RadioButton rbEksport;
        private RadioButton rbSP2;
        private RadioButton rbSPR_WDTK;
        private RadioButton rbSPR_WDT;
        private RadioButton rbSP1;
        private GroupBox groupBox1;
        private Label lbDataOd;
        private GroupBox groupBox2;
        private DateTimePicker dtmDataDo;
        private DateTimePicker dtmDataOd;
        private Label lbDataDo;
        private RadioButton rbZA2;
        private RadioButton rbZA5;
        private TextBox edRejestr;
        private TextBox rejestrSP2TextBox;

        #endregion

        /// <summary>
        /// Konstruktor klasy standardowy
        /// </summary>
        public FmRozniceEksport()
        {
            Konstruktor();
        }

        /// <summary>
        /// Konstruktor klasy z parametrem
        /// </summary>
        /// <param name="o">Obiekt nieużywany</param>
        public FmRozniceEksport(Object o)
        {
            Konstruktor();
        }

        /// <summary>
        /// InitializeComponent must come first, because InicjalizacjaKontrolek sets values on the
        /// date pickers it creates.
        /// </summary>
        private void Konstruktor()
        {
            InitializeComponent();
            KonstruktorModulu();
            InicjalizacjaKontrolek();
        }

        private void InicjalizacjaKontrolek()
        {
            // The default range is the last five days up to today. For example, if today is the
            // 10th, the range runs from the 5th to the 10th, with both dates at midnight.
            dtmDataOd.Value = DateTime.Today.AddDays(-5);
            dtmDataDo.Value = DateTime.Today;
        }

        private void btnZamknij_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Wyznacza różnice dla wybranego typu dokumentu i wyświetla je
        /// </summary>
        private void btnRoznice_Click(object sender, EventArgs e)
        {
            // The progress window is closed in finally, so it goes away even if the comparison
            // throws. The exception still propagates, and no message is shown.
            FmProgressMaly progress = new FmProgressMaly();
            progress.Pokaz();

            string[] roznice = null;
            // The type is read before the try block, so the messages below can name it even when
            // the result is null.
            string wybranyTypDokumentu = DajWybranyTypDokumentu();
            try
            {
                roznice = DajRoznice(wybranyTypDokumentu);
            }
            finally
            {
                progress.Zamknij();
            }

            // A null result is treated as a missing connection configuration, while an empty array
            // means no differences were found.
            if (roznice == null)
            {
                Teksty.Informacja(string.Format("[{0}] Nie skonfigurowano połączenia z systemem Xpertis. Skontaktuj się z administratorem.", wybranyTypDokumentu));
            }
            else if (roznice.Length == 0)
            {
                Teksty.Informacja(string.Format("[{0}] Nie znaleziono różnic pomiędzy dokumentami w systemach Xpertis i ProfiBiznes", wybranyTypDokumentu));
            }
            else
            {
                // The dialog receives the same picker values that were used for the comparison, so
                // the exported header matches the query.
                FmBledy fmBledy = new FmBledy(dtmDataOd.Value, dtmDataDo.Value, wybranyTypDokumentu, roznice);
                fmBledy.ShowDialog();
            }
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

            if (string.IsNullOrEmpty(n_sciezkaCSV)) return;

            bool eksportOK = true;
            try
            {
                // This matches FmBledy.EksportDoPlikuCSV. An empty path returns silently, the file
                // is overwritten in the default code page, and any exception shows the "file in
                // use" message.
                File.WriteAllLines(n_sciezkaCSV, iDaneDoEksportu.ToArray(), Encoding.Default);
            }
            catch (Exception)
            {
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

        private string[] DajRoznice(string typDokumentu)
        {
            // The picker values are read when the call is made, so a change to the dates after an
            // earlier check applies on the next click.
            return zwrotnica.ZwrocRoznice(dtmDataOd.Value, dtmDataDo.Value, typDokumentu);
        }

        /// <summary>
        /// Zwraca wybrany typ dokumentu
        /// </summary>
        /// <returns></returns>
        private string DajWybranyTypDokumentu()
        {
            // The checks run in a fixed order, and the first checked button wins. For SP1 and SP2,
            // the register text is upper-cased but not trimmed, so "sp3" gives "SP3". A blank box
            // falls back to the constant. If none of these buttons is checked, the method returns
            // null.
            if (rbEksport.Checked) return def_EKSPORT;
            else if (rbSP1.Checked) return string.IsNullOrWhiteSpace(edRejestr.Text) ? def_SP1 : edRejestr.Text.ToUpper();
            else if (rbSP2.Checked) return string.IsNullOrWhiteSpace(rejestrSP2TextBox.Text) ? def_SP2 : rejestrSP2TextBox.Text.ToUpper();
            else if (rbSPR_WDT.Checked) return def_SPR_WDT;
            else if (rbSPR_WDTK.Checked) return def_SPR_WDTK;
            else if (rbZA2.Checked) return def_ZA2;
            else return null;
        }

        /// <summary>
        /// Typing a register selects the radio button that goes with it, so the typed value is the
        /// one used. The designer sets the initial "SP1" text before attaching this handler, so it
        /// does not fire then.
        /// </summary>
        private void edRejestr_TextChanged(object sender, EventArgs e)
        {
            rbSP1.Checked = true;
        }

        private void rejestrSP2TextBox_TextChanged(object sender, EventArgs e)
        {
            rbSP2.Checked = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the form's controls. Enter triggers the check through AcceptButton, and Esc
        /// closes the form through CancelButton. rbSP1 starts checked, and rbZA5 is hidden and has
        /// no branch in DajWybranyTypDokumentu.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRoznice = new Button();
            this.btnZamknij = new Button();
            this.groupBox2 = new GroupBox();
            this.rejestrSP2TextBox = new TextBox();
            this.edRejestr = new TextBox();
            this.rbZA5 = new RadioButton();
            this.rbZA2 = new RadioButton();
            this.rbEksport = new RadioButton();
            this.rbSP1 = new RadioButton();
            this.rbSPR_WDT = new RadioButton();
            this.rbSP2 = new RadioButton();
            this.rbSPR_WDTK = new RadioButton();
            this.groupBox1 = new GroupBox();
            this.dtmDataDo = new DateTimePicker();
            this.dtmDataOd = new DateTimePicker();
            this.lbDataDo = new Label();
            this.lbDataOd = new Label();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRoznice
            // 
            this.btnRoznice.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnRoznice.Location = new System.Drawing.Point(299, 317);
            this.btnRoznice.Name = "btnRoznice";
            this.btnRoznice.Size = new System.Drawing.Size(103, 23);
            this.btnRoznice.TabIndex = 10;
            this.btnRoznice.Text = "Sprawdź różnice";
            this.btnRoznice.UseVisualStyleBackColor = true;
            this.btnRoznice.Click += new EventHandler(this.btnRoznice_Click);
            // 
            // btnZamknij
            // 
            this.btnZamknij.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnZamknij.DialogResult = DialogResult.Cancel;
            this.btnZamknij.Location = new System.Drawing.Point(408, 317);
            this.btnZamknij.Name = "btnZamknij";
            this.btnZamknij.Size = new System.Drawing.Size(75, 23);
            this.btnZamknij.TabIndex = 11;
            this.btnZamknij.Text = "Zamknij";
            this.btnZamknij.UseVisualStyleBackColor = true;
            this.btnZamknij.Click += new EventHandler(this.btnZamknij_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rejestrSP2TextBox);
            this.groupBox2.Controls.Add(this.edRejestr);
            this.groupBox2.Controls.Add(this.rbZA5);
            this.groupBox2.Controls.Add(this.rbZA2);
            this.groupBox2.Controls.Add(this.rbEksport);
            this.groupBox2.Controls.Add(this.rbSP1);
            this.groupBox2.Controls.Add(this.rbSPR_WDT);
            this.groupBox2.Controls.Add(this.rbSP2);
            this.groupBox2.Controls.Add(this.rbSPR_WDTK);
            this.groupBox2.Location = new System.Drawing.Point(12, 65);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(459, 233);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Rodzaj dokumentów do porównania";
            // 
            // rejestrSP2TextBox
            // 
            this.rejestrSP2TextBox.Location = new System.Drawing.Point(230, 44);
            this.rejestrSP2TextBox.Name = "rejestrSP2TextBox";
            this.rejestrSP2TextBox.Size = new System.Drawing.Size(61, 20);
            this.rejestrSP2TextBox.TabIndex = 8;
            this.rejestrSP2TextBox.Text = "SP2";
            this.rejestrSP2TextBox.TextChanged += new EventHandler(this.rejestrSP2TextBox_TextChanged);
            // 
            // edRejestr
            // 
            this.edRejestr.Location = new System.Drawing.Point(230, 21);
            this.edRejestr.Name = "edRejestr";
            this.edRejestr.Size = new System.Drawing.Size(61, 20);
            this.edRejestr.TabIndex = 5;
            this.edRejestr.Text = "SP1";
            this.edRejestr.TextChanged += new EventHandler(this.edRejestr_TextChanged);
            // 
            // rbZA5
            // 
            this.rbZA5.AutoSize = true;
            this.rbZA5.Location = new System.Drawing.Point(17, 160);
            this.rbZA5.Name = "rbZA5";
            this.rbZA5.Size = new System.Drawing.Size(221, 17);
            this.rbZA5.TabIndex = 13;
            this.rbZA5.TabStop = true;
            this.rbZA5.Text = "ZA5 - Dokumenty faktury zakupu - towary";
            this.rbZA5.UseVisualStyleBackColor = true;
            this.rbZA5.Visible = false;
            // 
            // rbZA2
            // 
            this.rbZA2.AutoSize = true;
            this.rbZA2.Location = new System.Drawing.Point(17, 137);
            this.rbZA2.Name = "rbZA2";
            this.rbZA2.Size = new System.Drawing.Size(234, 17);
            this.rbZA2.TabIndex = 12;
            this.rbZA2.TabStop = true;
            this.rbZA2.Text = "ZA2 - Dokumenty korekty zakupu na faktury";
            this.rbZA2.UseVisualStyleBackColor = true;
            // 
            // rbEksport
            // 
            this.rbEksport.AutoSize = true;
            this.rbEksport.Location = new System.Drawing.Point(17, 114);
            this.rbEksport.Name = "rbEksport";
            this.rbEksport.Size = new System.Drawing.Size(194, 17);
            this.rbEksport.TabIndex = 11;
            this.rbEksport.TabStop = true;
            this.rbEksport.Text = "EKSPORT- Dokumenty eksportowe";
            this.rbEksport.UseVisualStyleBackColor = true;
            // 
            // rbSP1
            // 
            this.rbSP1.AutoSize = true;
            this.rbSP1.Checked = true;
            this.rbSP1.Location = new System.Drawing.Point(17, 22);
            this.rbSP1.Name = "rbSP1";
            this.rbSP1.Size = new System.Drawing.Size(186, 17);
            this.rbSP1.TabIndex = 4;
            this.rbSP1.TabStop = true;
            this.rbSP1.Text = "Sprzedaż na faktury VAT - rejestr :";
            this.rbSP1.UseVisualStyleBackColor = true;
            // 
            // rbSPR_WDT
            // 
            this.rbSPR_WDT.AutoSize = true;
            this.rbSPR_WDT.Location = new System.Drawing.Point(17, 68);
            this.rbSPR_WDT.Name = "rbSPR_WDT";
            this.rbSPR_WDT.Size = new System.Drawing.Size(239, 17);
            this.rbSPR_WDT.TabIndex = 9;
            this.rbSPR_WDT.TabStop = true;
            this.rbSPR_WDT.Text = "SPR_WDT- Dostawy wewnątrzwsp. towarów";
            this.rbSPR_WDT.UseVisualStyleBackColor = true;
            // 
            // rbSP2
            // 
            this.rbSP2.AutoSize = true;
            this.rbSP2.Location = new System.Drawing.Point(17, 45);
            this.rbSP2.Name = "rbSP2";
            this.rbSP2.Size = new System.Drawing.Size(201, 17);
            this.rbSP2.TabIndex = 7;
            this.rbSP2.TabStop = true;
            this.rbSP2.Text = "Korekty sprzedaży na faktury - rejestr:";
            this.rbSP2.UseVisualStyleBackColor = true;
            // 
            // rbSPR_WDTK
            // 
            this.rbSPR_WDTK.AutoSize = true;
            this.rbSPR_WDTK.Location = new System.Drawing.Point(17, 91);
            this.rbSPR_WDTK.Name = "rbSPR_WDTK";
            this.rbSPR_WDTK.Size = new System.Drawing.Size(264, 17);
            this.rbSPR_WDTK.TabIndex = 10;
            this.rbSPR_WDTK.TabStop = true;
            this.rbSPR_WDTK.Text = "SPR_WDTK- Dostawy wewnątrzwsp. tow.-korekty";
            this.rbSPR_WDTK.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dtmDataDo);
            this.groupBox1.Controls.Add(this.dtmDataOd);
            this.groupBox1.Controls.Add(this.lbDataDo);
            this.groupBox1.Controls.Add(this.lbDataOd);
            this.groupBox1.Location = new System.Drawing.Point(12, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(459, 48);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Zakres dat";
            // 
            // dtmDataDo
            // 
            this.dtmDataDo.Location = new System.Drawing.Point(293, 19);
            this.dtmDataDo.Name = "dtmDataDo";
            this.dtmDataDo.Size = new System.Drawing.Size(141, 20);
            this.dtmDataDo.TabIndex = 2;
            // 
            // dtmDataOd
            // 
            this.dtmDataOd.Location = new System.Drawing.Point(68, 19);
            this.dtmDataOd.Name = "dtmDataOd";
            this.dtmDataOd.Size = new System.Drawing.Size(141, 20);
            this.dtmDataOd.TabIndex = 1;
            // 
            // lbDataDo
            // 
            this.lbDataDo.AutoSize = true;
            this.lbDataDo.Location = new System.Drawing.Point(239, 21);
            this.lbDataDo.Name = "lbDataDo";
            this.lbDataDo.Size = new System.Drawing.Size(48, 13);
            this.lbDataDo.TabIndex = 1;
            this.lbDataDo.Text = "Data do ";
            // 
            // lbDataOd
            // 
            this.lbDataOd.AutoSize = true;
            this.lbDataOd.Location = new System.Drawing.Point(14, 21);
            this.lbDataOd.Name = "lbDataOd";
            this.lbDataOd.Size = new System.Drawing.Size(48, 13);
            this.lbDataOd.TabIndex = 0;
            this.lbDataOd.Text = "Data od ";
            // 
            // FmRozniceEksport
            // 
            this.AcceptButton = this.btnRoznice;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.btnZamknij;
            this.ClientSize = new System.Drawing.Size(493, 351);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnRoznice);
            this.Controls.Add(this.btnZamknij);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmRozniceEksport";
            this.Text = "Eksport różnic Xpertis - sprawdzenie faktur";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
