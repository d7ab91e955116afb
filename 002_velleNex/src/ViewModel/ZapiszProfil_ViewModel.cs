/*
 * Builds a profile from the mapping the caller passes in plus whatever price lists, parameters and
 * custom fields the other screens hold at that moment, serializes it to JSON and stores it in the
 * database under the application name, the profile name and the current user's id. The Zapisz
 * command runs Zapisz_Click, which checks the input, saves, and only then calls the close action.
 * Saving opens the shared Settings.Default.sSqlConn if needed and closes it again in a finally
 * block, so an error in the stored procedure still leaves the connection closed.
 */
using velleNex.Commands;
using velleNex.Models;
using velleNex.Views;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace velleNex.ViewModel
{
    /// <summary>
    /// Zapisuje bieżące mapowanie, parametry, cenniki i pola własne jako profil (JSON) użytkownika.
    /// </summary>
    public class ZapiszProfil_ViewModel : INotifyPropertyChanged
    {
        private string _nazwa;
        /// <summary>
        /// Checked for null only when Zapisz is clicked, not in the constructor.
        /// </summary>
        private readonly PropertyClass mapowanie;

        /// <summary>
        /// close may be null; it is called only after a save that did not throw.
        /// </summary>
        public ZapiszProfil_ViewModel(PropertyClass PC, Action close)
        {
            mapowanie = PC;
            Close = close;
            Zapisz = new RelayCommand(Zapisz_Click);
        }

        public ICommand Zapisz { get; set; }
        private Action Close { get; set; }

        /// <summary>
        /// A null or empty name blocks the save with a message box.
        /// </summary>
        public string NazwaProfilu
        {
            get { return _nazwa; }
            set
            {
                _nazwa = value;
                OnPropertyChanged("NazwaProfilu");
            }
        }

        /// <summary>
        /// Any exception from ZapiszProfil, including a bad user string or a failed stored
        /// procedure, ends up in the message box, and the window stays open.
        /// </summary>
        private void Zapisz_Click(object obj)
        {
            try
            {
                if (mapowanie == null)
                    MessageBox.Show("Brak mapowania do zapisania", "Alert");
                else if (string.IsNullOrEmpty(NazwaProfilu))
                    MessageBox.Show("Nie podano nazwy profilu", "Alert");
                else
                {
                    ZapiszProfil();
                    Close?.Invoke();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Błąd zapisu profilu:\n" + ex.Message, "Błąd");
            }
        }

        private void ZapiszProfil()
        {
            // Parametry, SlownikCen and SlownikPW are read from static members, so the profile
            // captures their state at the moment of saving.
            ProfilClass profil = new ProfilClass
            {
                UstawieniaMapowania = mapowanie,
                Parametry = PropertyMapping.Parametry,
                SlownikCen = PageSelectProperty_ViewModel.SlownikCennikow,
                SlownikPW = PageSelectProperty_ViewModel.SlownikPW
            };
            // The decrypted user string is split on '|' and its first field parsed as the id, e.g.
            // "15|abc" gives 15; a non-numeric first field throws FormatException.
            int id_usera = Convert.ToInt32(Pomocne.Szyfrowanie.Deszyfrujv2(Properties.Settings.Default.sUser).Split(new char[] { '|' })[0]);
            // The connection is shared through Settings, so it is opened only when it is not
            // already open.
            if (Properties.Settings.Default.sSqlConn.State != ConnectionState.Open)
                Properties.Settings.Default.sSqlConn.Open();
            try
            {
                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.CommandType = CommandType.StoredProcedure;
                    myCmd.Connection = Properties.Settings.Default.sSqlConn;
                    myCmd.CommandText = "[__i-sys_Zapisz_Parametr]";
                    myCmd.Parameters.Add("@nazwa_app", SqlDbType.NVarChar).Value = Properties.Settings.Default.Nazwa;
                    myCmd.Parameters.Add("@nazwa_profilu", SqlDbType.NVarChar).Value = NazwaProfilu;
                    myCmd.Parameters.Add("@id_usera", SqlDbType.Int).Value = id_usera;
                    // The whole profile goes as one NVarChar value with no size set, so its length
                    // follows the JSON text.
                    myCmd.Parameters.Add("@wartosc", SqlDbType.NVarChar).Value = JsonConvert.SerializeObject(profil);
                    myCmd.ExecuteNonQuery();
                }
            }
            finally
            {
                // Closes the connection even if it was already open before this method ran.
                if (Properties.Settings.Default.sSqlConn.State == ConnectionState.Open)
                    Properties.Settings.Default.sSqlConn.Close();
            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// NazwaProfilu passes its name explicitly; the attribute fills it in only when a caller
        /// omits it.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
