using System.Data;

namespace velleNex.Views
{
    /// <summary>
    /// Wiersze odczytane z pliku wg mapowania.
    /// </summary>
    public partial class PodgladMapowania : Telerik.Windows.Controls.RadWindow
    {
        public PodgladMapowania(DataTable dane)
        {
            InitializeComponent();
            dgDane.ItemsSource = dane?.DefaultView;
        }
    }
}
