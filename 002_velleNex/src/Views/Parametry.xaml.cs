/*
 * A dialog bound to the object ParametryClass.DajParametry returns; Zapisz hands the edited object
 * to ZapiszParametry and closes with DialogResult true.
 */
using System.Windows;
using velleNex.Models;

namespace velleNex.Views
{
    /// <summary>
    /// Ustawienia importu zapisywane w ustawieniach użytkownika.
    /// </summary>
    public partial class Parametry : Telerik.Windows.Controls.RadWindow
    {
        public Parametry()
        {
            InitializeComponent();
            DataContext = ParametryClass.DajParametry();
        }

        private void Zapisz_Click(object sender, RoutedEventArgs e)
        {
            ParametryClass.ZapiszParametry((ParametryClass)DataContext);
            DialogResult = true;
        }
    }
}
