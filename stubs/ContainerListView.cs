// Zastępstwo (stand-in) kontrolki frameworku SelroTro programu ProfiBiznes: lista z kolumnami.
// Zwykła lista szczegółów (ListView) z sortowaniem po kliknięciu nagłówka kolumny.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SelroTro.Komponenty.TreeList
{
    /// <summary>
    /// Sposób porównywania wartości kolumny przy sortowaniu
    /// </summary>
    public enum SortDataType
    {
        /// <summary>Liczby jako liczby, daty jako daty, pozostałe jako tekst</summary>
        Automat
    }

    /// <summary>
    /// Rysowane linie siatki
    /// </summary>
    public enum GridLines
    {
        None,
        Both
    }

    /// <summary>
    /// Kolumna listy
    /// </summary>
    public class ContainerColumnHeader : ColumnHeader
    {
        public SortDataType SortDataType { get; set; }
    }

    /// <summary>
    /// Wiersz listy
    /// </summary>
    public class ContainerListViewItem : ListViewItem
    {
        public ContainerListViewItem(string tekst) : base(tekst) { }
    }

    /// <summary>
    /// Lista szczegółów z kolumnami, kolorowaniem co drugiego wiersza i sortowaniem
    /// </summary>
    public class ContainerListView : ListView
    {
        #region Kolekcje

        /// <summary>
        /// Kolumny listy
        /// </summary>
        public class KolekcjaKolumn
        {
            private readonly ContainerListView _lista;
            internal KolekcjaKolumn(ContainerListView lista) { _lista = lista; }

            public ContainerColumnHeader Add(string tekst, int szerokosc)
            {
                ContainerColumnHeader kolumna = new ContainerColumnHeader { Text = tekst, Width = szerokosc };
                ((ListView)_lista).Columns.Add(kolumna);
                return kolumna;
            }
        }

        /// <summary>
        /// Wiersze listy
        /// </summary>
        public class KolekcjaWierszy
        {
            private readonly ContainerListView _lista;
            internal KolekcjaWierszy(ContainerListView lista) { _lista = lista; }

            /// <summary>
            /// Dodaje wiersz z pustymi podelementami dla pozostałych kolumn
            /// </summary>
            public ContainerListViewItem Add(string tekst)
            {
                ListView lista = _lista;
                ContainerListViewItem wiersz = new ContainerListViewItem(tekst);
                for (int i = 1; i < lista.Columns.Count; i++) wiersz.SubItems.Add("");
                wiersz.BackColor = _lista.KolorWiersza(lista.Items.Count);
                lista.Items.Add(wiersz);
                return wiersz;
            }

            public void Clear()
            {
                ((ListView)_lista).Items.Clear();
            }
        }

        #endregion

        private int _kolumnaSortowania = -1;
        private bool _malejaco;

        public ContainerListView()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            Columns = new KolekcjaKolumn(this);
            Items = new KolekcjaWierszy(this);
            ColumnClick += Sortuj;
        }

        public new KolekcjaKolumn Columns { get; }
        public new KolekcjaWierszy Items { get; }

        #region Właściwości

        public Color BackColorAlternating { get; set; }

        public new GridLines GridLines
        {
            set { base.GridLines = value == GridLines.Both; }
        }

        /// <summary>
        /// Pierwszy wiersz listy, albo null gdy lista jest pusta
        /// </summary>
        public ContainerListViewItem FirstVisibleItem
        {
            get { return base.Items.Count > 0 ? (ContainerListViewItem)base.Items[0] : null; }
        }

        public int DefaultItemHeight { get; set; }
        public TextBox FilterTextBox { get; set; }
        public Color GridLineColor { get; set; }
        public bool InactiveColors { get; set; }
        public int RozmiarStrony { get; set; }
        public bool ToolTipNaCalejKolumnie { get; set; }
        public int VScrollBarValue { get; set; }

        #endregion

        #region Sortowanie

        /// <summary>
        /// Sortuje po klikniętej kolumnie; ponowne kliknięcie odwraca kolejność
        /// </summary>
        private void Sortuj(object sender, ColumnClickEventArgs e)
        {
            _malejaco = e.Column == _kolumnaSortowania && !_malejaco;
            _kolumnaSortowania = e.Column;
            ListViewItemSorter = new Porownywacz(e.Column, _malejaco);
            KolorujWiersze();
        }

        /// <summary>
        /// Porównuje wiersze według wartości jednej kolumny (SortDataType.Automat)
        /// </summary>
        private class Porownywacz : IComparer
        {
            private readonly int _kolumna;
            private readonly bool _malejaco;

            public Porownywacz(int kolumna, bool malejaco) { _kolumna = kolumna; _malejaco = malejaco; }

            public int Compare(object x, object y)
            {
                string a = ((ListViewItem)x).SubItems[_kolumna].Text;
                string b = ((ListViewItem)y).SubItems[_kolumna].Text;
                decimal liczbaA, liczbaB;
                DateTime dataA, dataB;
                int wynik;
                if (decimal.TryParse(a, out liczbaA) && decimal.TryParse(b, out liczbaB)) wynik = liczbaA.CompareTo(liczbaB);
                else if (DateTime.TryParse(a, out dataA) && DateTime.TryParse(b, out dataB)) wynik = dataA.CompareTo(dataB);
                else wynik = string.Compare(a, b, StringComparison.CurrentCulture);
                return _malejaco ? -wynik : wynik;
            }
        }

        #endregion

        /// <summary>
        /// Kolor wiersza: co drugi wiersz w kolorze BackColorAlternating
        /// </summary>
        internal Color KolorWiersza(int indeks)
        {
            return indeks % 2 == 1 && !BackColorAlternating.IsEmpty ? BackColorAlternating : BackColor;
        }

        /// <summary>
        /// Koloruje wiersze po zmianie ich kolejności
        /// </summary>
        private void KolorujWiersze()
        {
            ListView lista = this;
            for (int i = 0; i < lista.Items.Count; i++) lista.Items[i].BackColor = KolorWiersza(i);
        }
    }
}
