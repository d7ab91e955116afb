/*
 * Dialog for choosing a saved profile: its view model gets the window's Close method to shut it,
 * and the chosen name is read back through NazwaProfilu.
 */
using velleNex.ViewModel;
using Telerik.Windows.Controls;

namespace velleNex.Views
{
    /// <summary>
    /// Logika interakcji dla klasy ZaladujProfil.xaml
    /// </summary>
    public partial class ZaladujProfil : Telerik.Windows.Controls.RadWindow
    {
        ZaladujProfil_ViewModel zp;
        public ZaladujProfil()
        {
            InitializeComponent();

            zp = new ZaladujProfil_ViewModel(this.Close);
            this.DataContext = zp;
        }

        /// <summary>
        /// Reads the view model's selection on each call; the window stores no copy.
        /// </summary>
        public string NazwaProfilu { get { return zp.WybranyProfil; } } 
    }
}
