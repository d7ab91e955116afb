using velleNex.Models;
using velleNex.ViewModel;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls;

namespace velleNex.Views
{
    /// <summary>
    /// Okno z ustawieniami cenników na potrzeby importu pliku (dodania/aktualizacji ceny w cenniku)
    /// </summary>
    public partial class UstawCenniki : Telerik.Windows.Controls.RadWindow
    {
        UstawCenniki_ViewModel vm;

        /// <summary>
        /// Konstruktor klasy UstawCenniki. Wykorzystywany głównie do utworzenia nowych
        /// cenników w razie braku wszystkich ceników wskazanych przez użytkownika. 
        /// Klasa obsługująca elementy musi zostać podawana, ponieważ wykorzystywane kontrolki tworzone dynamicznie są 
        /// tworzone po wybraniu w zakładce "Ceniki" ponizszych pozycji (algorytm ropoznaj cenniki)
        /// </summary>
        public UstawCenniki()
        {
            InitializeComponent();

            // Passed by ref so the view model can build the price-list tabs on this window's tab
            // control.
            vm = new UstawCenniki_ViewModel(ref radTab);
            this.DataContext = vm;
        }

        /// <summary>
        /// Null until the OK handler succeeds, unless a caller assigns it.
        /// </summary>
        private Dictionary<string, CennikObject> _dic;

        /// <summary>
        /// Operacja setter/getter pobierająca po naciśnięcu obiekt CennikObject nowo dodany/zmodyfikowany przez użytkownika
        /// </summary>
        public Dictionary<string, CennikObject> SlownikCennikow { get { return _dic; } set { _dic = value; } }

        /// <summary>
        /// W przypadku wciśnięcia przycisku OK dodawane/edytowane są nowe ceny do cennika
        /// Ustawiany jest rezultat okna na true
        /// </summary>
        /// <param name="sender">Obiekt wykonujący zdarzenie</param>
        /// <param name="e">Obiekt prezentujący informację zdarzenia</param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If saving throws, the window stays open, DialogResult is not set and
                // SlownikCennikow keeps its earlier value. The dictionary is copied before
                // DialogResult so it is ready when the dialog returns.
                vm.btnZapisz_Click();
                SlownikCennikow = vm.SlownikCennikow;
                DialogResult = true;
                this.Close();
            }
            catch { return; }

        }
    }
}
