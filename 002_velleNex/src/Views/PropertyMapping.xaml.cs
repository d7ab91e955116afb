using velleNex.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Data.PropertyGrid;
using velleNex.Models;

namespace velleNex.Views
{
    public partial class PropertyMapping : Telerik.Windows.Controls.RadWindow
    {
        PageSelectProperty_ViewModel psp;
        #region Constructor
        public PropertyMapping(string filepath)
        {
            InitializeComponent();

            psp = new PageSelectProperty_ViewModel(filepath, ref radPropertyGrid, this.Close);
            // Must follow InitializeComponent because the Ustawienia setter writes straight to the
            // check boxes and radio buttons. It also publishes the same object through the static
            // Parametry.
            Ustawienia = ParametryClass.DajParametry();
            this.DataContext = psp;

            UstawNazwePliku(filepath);
            
        }

        public PropertyMapping(ProfilClass PC)
        {
            InitializeComponent();

            psp = new PageSelectProperty_ViewModel(PC, ref radPropertyGrid, this.Close);
            // The profile's own parameter object is bound, so tab edits are written back into
            // PC.Parametry itself.
            Ustawienia = PC.Parametry;
            this.DataContext = psp;

            UstawNazwePliku(PC.Parametry.SciezkaDoPliku);
        }

        #endregion

        /// <summary>
        /// Klasa dla mapowania właściwości importowanego pliku z właściwościami z programu
        /// </summary>
        public PropertyClass PropertyMap { get; set; }

        /// <summary>
        /// Dane ustawienia dla tego panelu
        /// </summary>
        private ParametryClass _param;

        /// <summary>
        /// Ustawienia poza panelem
        /// </summary>
        private static ParametryClass _sParam;

        /// <summary>
        /// Pobiera na podstawie zamknięcia okna obiekt propertyclass
        /// Jeżeli obiekt nie jest null to ustawiane jest rezultat okna na true
        /// </summary>
        /// <param name="sender">Obiekt wykonujący zdarzenie</param>
        /// <param name="e">Obiekt prezentujący informację zdarzenia</param>
        private void RadWindow_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            try
            {
                // This is a hard cast, so an item of another type throws, the catch swallows it
                // and DialogResult stays unset. A null item also leaves it unset. Any close with a
                // mapping item reports true.
                PropertyMap = (PropertyClass)radPropertyGrid.Item;
                if(PropertyMap != null)                
                    this.DialogResult = true;
            }
            catch { }
        }

        /// <summary>
        /// Parametry związane z tym panelem; ustawienie wartości odświeża stan kontrolek
        /// </summary>
        public ParametryClass Ustawienia
        {
            get { return _param; }
            set
            {
                _param = value;
                // With null, the controls and static Parametry keep their old state.
                // RadTabItem_LostFocus then fails on its first write and copies nothing.
                if (value != null)
                {
                    cbCecha.IsChecked = _param.AktualizacjaCechy;
                    cbZdjecia.IsChecked = _param.AktualizacjaZdjecia;
                    cbDostawca.IsChecked = _param.AktualizacjaDostawcy;
                    cbGrupy.IsChecked = _param.AktualizacjaUsunGrupyJpk;
                    cbProducent.IsChecked = _param.AktualizacjaUsunProducenta;
                    cbOdbiorca.IsChecked = _param.AktualizacjaUsunOdbiorce;
                    cbKody.IsChecked = _param.AktualizacjaKodyKreskowe;
                    cbNoweCechy.IsChecked = _param.DodawanieCechy;
                    cbNoweGrupy.IsChecked = _param.DodawanieGrup;
                    cbNoweJM.IsChecked = _param.DodawajNowaJM;

                    rbSymbol.IsChecked = _param.WyszukajPoSymbolu;
                    rbKK.IsChecked = _param.WyszykujPoKodzieKreskowym;
                    rbPKK.IsChecked = _param.WyszykujPoPodstawowymKodzieKreskowym;

                    // The instance and static fields share one reference, so values copied back on
                    // a tab change are visible through Parametry.
                    _sParam = value;
                }
            }
        }

        /// <summary>
        /// Statyczny dostęp do parametrów atkualizacji i dodawania na poszczególne właściwości
        /// </summary>
        public static ParametryClass Parametry
        {
            get { return _sParam; }
            set { _sParam = value; }
        }

        /// <summary>
        /// Ustawia nazwę pliku w nagłówku
        /// </summary>
        /// <param name="fullpath"></param>
        private void UstawNazwePliku(string fullpath)
        {
            try
            {
                // Only a backslash separates folders, so for C:\dane\plik.xlsx the header shows
                // plik.xlsx. A null path throws and the header stays unchanged.
                string[] path = fullpath.Split('\\');
                int l = path.Length - 1;
                this.Header = "Ustaw mapowanie dla pliku: " + path[l];
            }
            catch { }
        }

        /// <summary>
        /// Zmiana właściwości zdarzenia jeżeli nastąpi utrata focus (zamiana tabów w TabControl)
        /// Aktualizuje właściwości parametrów na panelu kliknięta właściwośc aktualizuj, dodawaj itd (*)
        /// </summary>
        private void RadTabItem_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // IsChecked is bool?, so .Value throws for an indeterminate box. The catch then
                // stops copying: fields already assigned keep their new values and later ones are
                // untouched.
                _param.AktualizacjaCechy = cbCecha.IsChecked.Value;
                _param.AktualizacjaZdjecia = cbZdjecia.IsChecked.Value;
                _param.AktualizacjaDostawcy = cbDostawca.IsChecked.Value;
                _param.AktualizacjaUsunGrupyJpk = cbGrupy.IsChecked.Value;
                _param.AktualizacjaUsunProducenta = cbProducent.IsChecked.Value;
                _param.AktualizacjaUsunOdbiorce = cbOdbiorca.IsChecked.Value;
                _param.AktualizacjaKodyKreskowe = cbKody.IsChecked.Value;
                _param.DodawanieCechy = cbNoweCechy.IsChecked.Value;
                _param.DodawanieGrup = cbNoweGrupy.IsChecked.Value;
                _param.DodawajNowaJM = cbNoweJM.IsChecked.Value;

                _param.WyszukajPoSymbolu = rbSymbol.IsChecked.Value;
                _param.WyszykujPoPodstawowymKodzieKreskowym = rbPKK.IsChecked.Value;
                _param.WyszykujPoKodzieKreskowym = rbKK.IsChecked.Value;
            }
            catch { }
        }
    }
}
