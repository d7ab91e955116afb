/*
 * Shows a second login dialog, which can check a saved encrypted "ID|Name|password" string first
 * and skip the dialog when that check succeeds. The two parameterised constructors take the
 * caller's connection and window, fill Uzytkownicy from ModelDanychContainer.Uzytkownicy, and call
 * ShowDialog, so they block until the window closes. Each check goes through SprawdzLogin. It
 * splits the connection string into its parts, starts the helper with them, looks up the login for
 * the user ID, and asks Sfera.SprawdzHaslo. After the dialog closes, the caller reads
 * IsAuthenticated and IdUsera. The Login command expects the window as its command parameter.
 */
using DlaNexo_WPF.ViewModels.Commands;
using NexoHelperClass.Core;
using PomocneRad;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace DlaNexo_WPF.ViewModels
{
    /// <summary>
    /// View model for the login dialog. The parameterised constructors make themselves the window's
    /// DataContext and show it modally when a login is needed.
    /// </summary>
    public class LogowanieNexoViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The caller's connection. SprawdzLogin reads its connection string and ZasilUserow
        /// queries through it. Only LoginIdUser opens it, so on the LoginSParametry path it must
        /// already be open.
        /// </summary>
        private SqlConnection _myConn;
        private string _userNazwa, _hasloUsera;
        /// <summary>
        /// Backing fields for the window position and size properties.
        /// </summary>
        private double _leftRadWindow, _topRadWindow, _widthRadWindow, _heightRadWindow;
        /// <summary>
        /// Index into Uzytkownicy that ZasilUserow sets to preselect a user.
        /// </summary>
        private int _wybranyIndeksUzytkownika;
        private Pomocne.MyUserComboBoxList _wybranyUser;

        private ObservableCollection<Pomocne.MyUserComboBoxList> _uzytkownicy { get; set; }
        public ObservableCollection<Pomocne.MyUserComboBoxList> Uzytkownicy
        {
            get { return _uzytkownicy; }
            set
            {
                _uzytkownicy = value;
                OnPropertyChanged();
            }
        }




        /// <summary>
        /// Reset to false at the start of each SprawdzLogin call, so it always reflects the latest
        /// check.
        /// </summary>
        private bool _isAuthenticated = false;
        /// <summary>
        /// Comes from the decoded parameter string or from WybranyUser when Login runs. It is
        /// exposed as IdUsera.
        /// </summary>
        private int id_usera = 0;


        /// <summary>
        /// Konstruktor listy rozwijalnej użytkownika
        /// </summary>
        public LogowanieNexoViewModel()
        {
            // This constructor only sets up the command and the empty list. It loads no users and
            // shows no window.
            LoginCommand = new RelayCommand(Login); // Przypnij komendę do wiązania                         
            Uzytkownicy = new ObservableCollection<Pomocne.MyUserComboBoxList>();
        }

        /// <summary>
        /// Preferowany konstruktor gdy mamy Parametry logowania
        /// </summary>
        /// <param name="sParametryLogowania">string szyfrowany</param>
        public LogowanieNexoViewModel( string sParametryLogowania, SqlConnection conn, ref LogowanieNexo window )
        {
            Uzytkownicy = new ObservableCollection<Pomocne.MyUserComboBoxList>();


            window.Owner = Application.Current.MainWindow;
            LoginCommand = new RelayCommand(Login); // Przypnij komendę do wiązania                         
            window.DataContext = this;
            // May call ShowDialog, so the constructor can block until the user closes the dialog.
            LoginSParametry(sParametryLogowania, conn, ref window);
        }

        /// <summary>
        /// Logowanie operatora w oparciu o id lub login na podstawie tabel moris
        /// </summary>
        public LogowanieNexoViewModel( int idUsera, SqlConnection conn, ref LogowanieNexo window )
        {

            // The ID path always shows the dialog; it makes no automatic check first.
            Uzytkownicy = new ObservableCollection<Pomocne.MyUserComboBoxList>();

            window.Owner = Application.Current.MainWindow;


            window.Visibility = System.Windows.Visibility.Hidden;
            LoginCommand = new RelayCommand(Login); // Przypnij komendę do wiązania                         
            window.DataContext = this;
            // Opens the connection if needed, preselects idUsera and shows the dialog modally.
            LoginIdUser(idUsera, conn, window);
        }


        public ICommand LoginCommand
        {
            get;
            set;
        }

        /// <summary>
        /// obj must be the window, passed as the command parameter. Only a successful check closes
        /// it.
        /// </summary>
        private void Login( object obj )
        {

            this.id_usera = WybranyUser.ID;

            if (this.SprawdzLogin(this.id_usera, HasloUsera ))
            {
                Window win = obj as Window;
                win.Close();
            }
            else
            {
                // On failure the alert is shown, the password is cleared and the window stays
                // open.
                Telerik.Windows.Controls.RadWindow.Alert(new Telerik.Windows.Controls.DialogParameters() { Content = "Błąd logowania!\nSprawdź czy jest poprawna nazwa użytkownika i hasło.\nCzy nie jest włączony Capslock.\n" });
                HasloUsera = "";
            }
        }

        /// <summary>
        /// Logowanie na podstawie id usera
        /// </summary>
        /// <param name="idUsera"></param>
        /// <param name="conn"></param>
        /// <param name="window"></param>
        private void LoginIdUser( int idUsera, SqlConnection conn, LogowanieNexo window )
        {
            this._myConn = conn;

            // The connection is opened only when it is not already open, and it is left open
            // afterwards.
            if (!(_myConn.State == ConnectionState.Open))
            {
                _myConn.Open();
            }

            this.ZasilUserow(idUsera);

            window.ShowDialog();

        }

        /// <summary>
        /// Kontroler logowania z tekstu
        /// </summary>
        /// <param name="sParametryLogowania"></param>
        private void LoginSParametry( string sParametryLogowania, SqlConnection conn, ref LogowanieNexo win )
        {
            this._myConn = conn;


            // The decrypted string uses the same layout as the launcher's Get_User. For example,
            // "12|Kasa|abc" gives ID 12 and password "abc".
            var decPar = Pomocne.Szyfrowanie.Deszyfrujv2(sParametryLogowania);

            // An empty result after decryption skips the automatic check and shows the full list
            // with the first user selected.
            if (decPar.Length > 0)
            {
                var split = decPar.Split('|');
                // int.Parse throws on a non-numeric ID, and nothing in this method catches it.
                this.id_usera = int.Parse(split[0]);
                var psw = split[2];

                // Saved credentials that pass close the window before it is shown, with no user
                // input.
                if (SprawdzLogin(this.id_usera, psw ))
                {
                    win.Close();
                }
                else
                {
                    // When the saved password fails, the dialog opens with that user preselected
                    // so the password can be typed in.
                    this.ZasilUserow(this.id_usera);
                    win.Owner = Application.Current.MainWindow;
                    win.ShowDialog();
                }
            }
            else
            {
                this.ZasilUserow(0);
                win.Owner = Application.Current.MainWindow;
                win.ShowDialog();
                // Closes the application's main window once the dialog closes, whatever the
                // outcome of the login.
                Application.Current.MainWindow.Close();
            }


        }

        public bool IsAuthenticated { get { return _isAuthenticated; } }

        public int IdUsera
        {
            get { return this.id_usera; }
        }

        /// <summary>
        /// Sprawdza Login i Hasło
        /// </summary>
        /// <param name="idUser">id użytkownika</param>
        /// <param name="sHaslo">hasło</param>
        /// <returns></returns>
        private bool SprawdzLogin( int idUser, string sHaslo )
        {

            this._isAuthenticated = false;


            try
            {
                var server = "";
                var catalog = "";
                var pass = "";
                var us = "";
                var pers = true;
                // After a connection has been opened, SqlConnection.ConnectionString leaves out
                // the password unless Persist Security Info is true, so pass can stay empty.
                var conn = _myConn.ConnectionString;

                // Each "Key=Value" segment is matched by a case-sensitive substring search, and
                // the value is everything after the first '='. For example, "Initial
                // Catalog=Firma" gives catalog "Firma".
                var strsSplit = conn.Split(';');

                foreach (var item in strsSplit)
                {

                    //Hasło
                    if (item.IndexOf("Password", 0) > -1)
                    {
                        pass = item.Substring(item.IndexOf("=", 0) + 1);
                    }
                    //persist
                    if (item.IndexOf("Persist Security Info", 0) > -1)
                    {
                        if (item.Substring(item.IndexOf("=", 0) + 1).ToUpper() == "FALSE")
                            pers = true;
                        else
                            pers = false;
                    }
                    //user
                    if (item.IndexOf("User ID", 0) > -1)
                    {
                        us = item.Substring(item.IndexOf("=", 0) + 1);
                    }

                    //catalog
                    if (item.IndexOf("Initial Catalog", 0) > -1)
                    {
                        catalog = item.Substring(item.IndexOf("=", 0) + 1);
                    }

                    //serwer
                    if (item.IndexOf("Data Source", 0) > -1)
                    {
                        server = item.Substring(item.IndexOf("=", 0) + 1);
                    }
                }



                try
                {
                    // The helper is started with the parts taken from the connection string.
                    NexoHelperClass.Core.NexoHelperClass.UruchomSfere(server, catalog, pers, us, pass);

                    if (NexoHelperClass.Core.NexoHelperClass.CzySferaUruchomiona())
                    {

                        // Turns the user ID into a login by a lookup over the same connection
                        // string.
                        var strLogin = Pomocne.Nexo.DajLoginDla(idUser, conn);
                        this._isAuthenticated = NexoHelperClass.Core.NexoHelperClass.Sfera.SprawdzHaslo(strLogin, sHaslo);
                    }
                }
                catch (Exception ex)
                {

                    // Rethrown with only its message. The outer catch shows it in a message box
                    // and the method returns false.
                    throw new Exception(ex.Message);
                }


            }
            catch (Exception ww)
            {

                System.Windows.MessageBox.Show(ww.Message, "SprawdzLogin()");
            }
            finally
            {
            }

            return _isAuthenticated;
        }

        private void ZasilUserow( int idUsera )
        {

            // Lists every user not in the recycle bin, which is a different filter from the
            // launcher's Ukryty/Osoba_Id condition.
            string strSql = @"SELECT Osoba_Id AS [idUser], Nazwa AS [NazwaUser] FROM ModelDanychContainer.Uzytkownicy WHERE IsInRecycleBin = 0" ;
            try
            {
                this.DodajUzytkownika(this._myConn, strSql, "idUser", "NazwaUser");
                // First throws when idUsera is not in the list. The catch then shows an alert and
                // leaves the index as it was.
                if (idUsera > 0)
                    this.WybranyIndeksUzytkownika = this.Uzytkownicy.IndexOf(this.Uzytkownicy.Where(x => x.ID == idUsera).First());
                else
                    this.WybranyIndeksUzytkownika = 0;
            }
            catch (Exception)
            {
                Telerik.Windows.Controls.RadWindow.Alert(new Telerik.Windows.Controls.DialogParameters() { Content = "Błąd odczytu danych" });
            }
        }

        /// <summary>
        /// Replaces the list contents. myConn must already be open for ExecuteReader. A read error
        /// goes on to the caller, which reports it.
        /// </summary>
        private void DodajUzytkownika( SqlConnection myConn, string sSQL, string sValue = "Value", string sName = "Name" )
        {
            try
            {
                // Removing the old entries first keeps a repeated call from adding duplicates.
                if (this.Uzytkownicy.Count > 0)
                    this.Uzytkownicy.Clear();

                using (SqlCommand cmd = new SqlCommand(sSQL, myConn))
                {
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Columns are read by the names given in sValue and sName, so the
                            // query must alias its columns to match.
                            this.Uzytkownicy.Add(new Pomocne.MyUserComboBoxList() { ID = SqlDataHelper.GetInt(reader, sValue), Name = SqlDataHelper.GetString(reader, sName) });
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

            }

        }

        /// <summary>
        /// The window position and size are exposed for binding; setting any of them raises
        /// PropertyChanged.
        /// </summary>
        public double LeftRadWindow
        {
            get
            {
                return _leftRadWindow;
            }
            set
            {
                _leftRadWindow = value;
                OnPropertyChanged();
            }
        }
        public double TopRadWindow
        {
            get
            {
                return _topRadWindow;
            }
            set
            {
                _topRadWindow = value;
                OnPropertyChanged();
            }
        }
        public double WidthRadWindow
        {
            get
            {
                return _widthRadWindow;
            }
            set
            {
                _widthRadWindow = value;
                OnPropertyChanged();
            }
        }
        public double HeightRadWindow
        {
            get
            {
                return _heightRadWindow;
            }
            set
            {
                _heightRadWindow = value;
                OnPropertyChanged();
            }
        }

        public string UserNazwa
        {
            get
            {
                return this._userNazwa;
            }
            set
            {
                this._userNazwa = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Bound to the selected combo entry. Login reads its ID, so it must be set before the
        /// command runs.
        /// </summary>
        public Pomocne.MyUserComboBoxList WybranyUser
        {
            get
            {
                return this._wybranyUser;
            }
            set
            {
                this._wybranyUser = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Cleared after a failed login, so the password has to be typed again.
        /// </summary>
        public string HasloUsera
        {
            get { return _hasloUsera; }
            set
            {
                _hasloUsera = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ZasilUserow sets this after loading, which moves the combo selection to the preselected
        /// user.
        /// </summary>
        public int WybranyIndeksUzytkownika
        {
            get { return _wybranyIndeksUzytkownika; }
            set
            {
                _wybranyIndeksUzytkownika = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged( [CallerMemberName] string propertyname = null )
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
    }
}
