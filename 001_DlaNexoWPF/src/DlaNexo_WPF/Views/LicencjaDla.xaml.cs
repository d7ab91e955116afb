/*
 * Dialog that asks the license web service for a license and keeps the answer. The caller fills
 * GuidProgramu, NIP, Program and Wersja before showing it, and Pobierz_Click sends them. On a
 * granted answer it copies the result into the output properties and sets DialogResult, which
 * closes the window. A refusal or an exception only shows a message box and leaves the window open
 * for another try.
 */
using System;
using System.Windows;
using DlaNexo_WPF.GenLicWS_v4;

namespace DlaNexo_WPF.Views
{
    /// <summary>
    /// Pobiera licencję programu z serwisu licencji. Zwraca ją tylko wtedy, gdy serwis ją przyznał.
    /// </summary>
    public partial class LicencjaDla : Window
    {
        public LicencjaDla()
        {
            InitializeComponent();
            // DataContext is set only once the window has loaded, so bindings read the properties
            // as the caller left them.
            Loaded += (s, e) => DataContext = this;
        }

        public string NrLicencji { get; set; }
        public string Program { get; set; }
        public string Wersja { get; set; }
        public string Klient { get; set; }
        public string NIP { get; set; }
        public string GuidProgramu { get; set; }

        public string Licencja { get; private set; }
        public bool CzyDemo { get; private set; }
        public DateTime DataWaznosci { get; private set; }
        public int IleStanowisk { get; private set; }
        public string DaneDystrybutora { get; private set; }

        private void Pobierz_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OdpowiedzLicencji odp = new LicGen_v4().PobierzLicencje(GuidProgramu, NIP, Program, Wersja);
                if (!odp.Przyznana)
                {
                    MessageBox.Show(odp.Komunikat, "Licencja", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                Licencja = odp.Licencja;
                CzyDemo = odp.CzyDemo;
                DataWaznosci = odp.DataWaznosci;
                IleStanowisk = odp.IleStanowisk;
                // NrLicencji is both input and output: the service's number replaces whatever the
                // caller set.
                NrLicencji = odp.NrLicencji;
                DaneDystrybutora = odp.DaneDystrybutora;
                // Setting DialogResult requires the window to have been opened with ShowDialog; it
                // then closes with true.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Błąd pobierania licencji:\n" + ex.Message, "Licencja", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
