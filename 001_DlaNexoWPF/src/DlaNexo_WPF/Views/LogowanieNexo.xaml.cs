/*
 * Login window whose code only loads its XAML.
 */
using System.Windows;

namespace DlaNexo_WPF
{
    public partial class LogowanieNexo : Window
    {
        public LogowanieNexo()
        {
            InitializeComponent();
        }
    }
}
