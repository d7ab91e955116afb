using velleNex.Models;
using velleNex.ViewModel;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls;

namespace velleNex.Views
{
    /// <summary>
    /// Okno z zaawansowanymi ustawieniami pól własnych na potrzeby importu pliku
    /// </summary>
    public partial class UstawZaawansowanePolaWlasne : Telerik.Windows.Controls.RadWindow
    {
        UstawZaawansowanePolaWlasne_ViewModel vm;

        /// <summary>
        /// Konstruktor klasy UstawZaawansowanePolaWlasne.
        /// Zakładki z kontrolkami pól własnych są obsługiwane przez model widoku, dlatego przekazywana jest do niego kontrolka zakładek
        /// </summary>
        public UstawZaawansowanePolaWlasne()
        {
            InitializeComponent();

            // Passed by ref so the view model can build the custom-field tabs on this window's tab
            // control.
            vm = new UstawZaawansowanePolaWlasne_ViewModel(ref radTab);
            this.DataContext = vm;
        }

        private Dictionary<string, PWObject> _dic;

        /// <summary>
        /// Operacja setter/getter pobierająca po naciśnięcu obiekty PWObject dodane/zmodyfikowane przez użytkownika
        /// </summary>
        public Dictionary<string, PWObject> SlownikPW { get { return _dic; } set { _dic = value; } }

        /// <summary>
        /// W przypadku wciśnięcia przycisku OK zapisywane są ustawienia pól własnych
        /// Ustawiany jest rezultat okna na true
        /// </summary>
        /// <param name="sender">Obiekt wykonujący zdarzenie</param>
        /// <param name="e">Obiekt prezentujący informację zdarzenia</param>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A throw here keeps the window open with DialogResult unset and SlownikPW
                // unchanged. The dictionary is copied before DialogResult so the caller sees it
                // once the dialog returns.
                vm.btnZapisz_Click();
                SlownikPW = vm.SlownikPW;
                DialogResult = true;
                this.Close();
            }
            catch { return; }

        }
    }
}
