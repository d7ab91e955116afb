/*
 * Window for SQL connection settings. It gives its view model a non-null connection string, binds
 * to it, and forwards badge and authentication clicks to it. No code here sets DialogResult.
 */
using System.Windows;
using DlaNexo_WPF.ViewModels;

namespace DlaNexo_WPF.Views
{
    /// <summary>
    /// Ustawienia połączenia z bazą SQL. Po zapisie wywołujący czyta Get_Connection.
    /// </summary>
    public partial class ParametryPolaczeniaNexoSQL : Window
    {
        private readonly ParametryPolaczeniaNexoSQLViewModel vm;

        public ParametryPolaczeniaNexoSQL(string sConnString)
        {
            InitializeComponent();
            // Null is replaced by an empty string, so the view model always receives text.
            vm = new ParametryPolaczeniaNexoSQLViewModel(sConnString ?? "");
            DataContext = vm;
        }

        public string Get_Connection
        {
            get { return vm.Get_Connection; }
        }

        private void ServerBadge_Click(object sender, RoutedEventArgs e)
        {
            vm.ShowSpeechBubbles(sender, "serwer");
        }

        private void PodmiotBadge_Click(object sender, RoutedEventArgs e)
        {
            vm.ShowSpeechBubbles(sender, "podmiot");
        }

        private void Autentykacja_Click(object sender, RoutedEventArgs e)
        {
            vm.AutentykacjaUstawCzyAktywna();
        }
    }
}
