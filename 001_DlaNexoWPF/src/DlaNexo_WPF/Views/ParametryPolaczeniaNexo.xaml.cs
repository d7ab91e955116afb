/*
 * Code-behind that forwards each click to ParametryPolaczeniaNexoViewModel. The view model owns
 * the connection and operator state and receives the radUzytkownicy control by reference so it can
 * fill it with operators. OK only sets DialogResult to true, and the chosen values are then read
 * through the two pass-through properties.
 */
using System.Windows;
using System.Windows.Controls;
using DlaNexo_WPF.ViewModels;

namespace DlaNexo_WPF.Views
{
    /// <summary>
    /// Ustawienia połączenia z podmiotem nexo i operatora. Po OK wywołujący czyta get_Connection i get_User.
    /// </summary>
    public partial class ParametryPolaczeniaNexo : Window
    {
        private readonly ParametryPolaczeniaNexoViewModel vm;

        public ParametryPolaczeniaNexo(string sConnString, string sUserLogin)
        {
            InitializeComponent();
            // Null arguments become empty strings before reaching the view model.
            vm = new ParametryPolaczeniaNexoViewModel(sConnString ?? "", sUserLogin ?? "", ref radUzytkownicy);
            DataContext = vm;
        }

        public string get_Connection
        {
            get { return vm.get_Connection; }
        }

        public string get_User
        {
            get { return vm.get_User; }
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

        private void AutomatycznyLogin_Click(object sender, RoutedEventArgs e)
        {
            vm.AutomatycznyLoginUstawCzyAktywny();
            // After each toggle the operator control is enabled or disabled to match the view
            // model's NazwaUseraCzyAktywna flag.
            radUzytkownicy.IsEnabled = vm.NazwaUseraCzyAktywna;
        }

        private void Podmiot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While the window opens, a saved operator stays chosen; a database the user picks
            // reloads the operators.
            if (IsLoaded || !vm.AutomatycznyLogin) vm.LoadUsers(ref radUzytkownicy);
        }

        private void PobierzDLL_Click(object sender, RoutedEventArgs e)
        {
            // PobierzDLL is called with null, and only afterwards is the binaria bubble shown next
            // to the clicked button.
            vm.PobierzDLL(null);
            vm.ShowSpeechBubbles(sender, "binaria");
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
