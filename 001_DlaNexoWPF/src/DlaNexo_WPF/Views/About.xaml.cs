/*
 * Shows license details in a window: the constructor writes each passed value into a text block
 * behind a Polish label, with the program name shown as given and the seat count already passed in
 * as text.
 */
using System.Windows;

namespace DlaNexo_WPF.Views
{
    public partial class About : Window
    {
        public About(string firma, string program, string dystrybutor, string nrLicencji, string ileStanowisk, string dataLicencji, string rodzaj)
        {
            InitializeComponent();
            txtProgram.Text = program;
            txtFirma.Text = "Licencjobiorca: " + firma;
            txtRodzaj.Text = "Rodzaj licencji: " + rodzaj;
            txtNrLicencji.Text = "Nr licencji: " + nrLicencji;
            txtIleStanowisk.Text = "Liczba stanowisk: " + ileStanowisk;
            txtDataLicencji.Text = "Data licencji: " + dataLicencji;
            txtDystrybutor.Text = "Dystrybutor: " + dystrybutor;
        }
    }
}
