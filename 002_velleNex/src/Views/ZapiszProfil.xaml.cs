/*
 * Dialog for saving a profile: the given PropertyClass and the window's Close method go to the
 * view model, which becomes the data context.
 */
using velleNex.Models;
using velleNex.ViewModel;
using System.Windows;
using Telerik.Windows.Controls;

namespace velleNex.Views
{
    /// <summary>
    /// Logika interakcji dla klasy ZapiszProfil.xaml
    /// </summary>
    public partial class ZapiszProfil : Telerik.Windows.Controls.RadWindow
    {
        ZapiszProfil_ViewModel zp;
        public ZapiszProfil(PropertyClass PC)
        {
            InitializeComponent();

            zp = new ZapiszProfil_ViewModel(PC, this.Close);
            this.DataContext = zp;
        }
    }
}
