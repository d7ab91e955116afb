/*
 * Runs a login window for the operator: the constructors start a background task that calls the
 * helper's UruchomSfere if CzySferaUruchomiona says false, runs five SQL scripts from resources
 * against the database, and fills listaUzytkownikow from ModelDanychContainer.Uzytkownicy. While
 * that task runs, isBusyIndicator is on. The bound login command saves the credentials when
 * CzyPamietacHaslo is on, runs ZalogujOperatoraSfery on a worker thread, and calls CloseAction
 * once DialogRes is true. SharedIdUsera is static, so every instance writes to the same value. The
 * view must set CloseAction before a login can succeed.
 */
using DlaNexo_WPF.Properties;
using DlaNexo_WPF.ViewModels.Commands;
using NexoHelperClass.Core;
using Pomocne;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace DlaNexo_WPF.ViewModels
{
    /// <summary>
    /// The two constructors differ only in the optional "ID|Name|password" string they pass through
    /// LogujDoSfery to LadujCombo.
    /// </summary>
    public class LogowanieNexoLauncherViewModel : INotifyPropertyChanged
    {


        private List<MyUserComboBoxList> _lista;
        private MyUserComboBoxList _uzytkownik;
        private string _pass;
        private bool _isBusy;
        /// <summary>
        /// Set to the selected user's ID as text on each login attempt, whether or not the password
        /// is later accepted.
        /// </summary>
        public static string SharedIdUsera { get; set; }
        /// <summary>
        /// Read from the saved settings when the instance is created; the CzyPamietacHaslo setter
        /// keeps the two in step afterwards.
        /// </summary>
        private bool _CzyPamietacHaslo = Settings.Default.CzyPamietacHaslo;
        private string _busy;

        public LogowanieNexoLauncherViewModel()
        {
            // The command is assigned before the background load starts, so the view has a command
            // to bind to from the start.
            btnZaloguj = new RelayCommand(BtnZaloguj);
            this.isBusyIndicator = true;
            this.busyContent = "Pobieranie listy użytkowników";
            // Stays false until Logowanie gets a true result from ZalogujOperatoraSfery.
            this.DialogRes = false;
            // The task is not awaited, so the constructor returns at once with the busy indicator
            // on. An exception rethrown from LogujDoSfery does not reach the caller.
            System.Threading.Tasks.Task.Run(() => LogujDoSfery());
            

        }

        /// <summary>
        /// sUser uses the layout ZrobGetUser builds, "ID|Name|password". For example, "12|Kasa|abc"
        /// preselects the user with ID 12 and fills the password with "abc". The name part is not
        /// read.
        /// </summary>
        public LogowanieNexoLauncherViewModel( string sUser )
        {
            btnZaloguj = new RelayCommand(BtnZaloguj);
            this.isBusyIndicator = true;
            this.busyContent = "Pobieranie listy użytkowników";
            this.DialogRes = false;
            // Not awaited, the same as in the parameterless constructor.
            System.Threading.Tasks.Task.Run(() => LogujDoSfery(sUser));

        }

        /// <summary>
        /// Runs only when both the remember-password and auto-login settings are on. The operator
        /// is the one in listaUzytkownikow with the saved ID.
        /// </summary>
        public void AutomatyczneLogowanie()
        {
            if (Settings.Default.CzyPamietacHaslo && Settings.Default.CzyAutomatyczneLogowanie)
            {
                // Both the saved user name and the decrypted saved password must be non-empty
                // before anything is filled in.
                if ((Settings.Default.WybranyUzytkownik != string.Empty) && (Szyfrowanie.Deszyfrujv2(Settings.Default.Haslo) != string.Empty))
                {
                    // Matches on the saved WybranyUzytkownikId, not on the saved name. When the
                    // list is null or no ID matches, the selection becomes null.
                    this.wybranyUzytkownik = listaUzytkownikow?.FirstOrDefault(x => x.ID == Settings.Default.WybranyUzytkownikId);
                    this.passwordString = Szyfrowanie.Deszyfrujv2( Settings.Default.Haslo );
                    // Execute starts the async BtnZaloguj and returns at its first await, so the
                    // login has not finished when this method returns.
                    this.btnZaloguj.Execute(null);
                }
            }
        }
        public List<MyUserComboBoxList> listaUzytkownikow
        {
            get { return _lista; }
            set
            {
                _lista = value;
                OnPropertyChanged();
            }
        }

        public MyUserComboBoxList wybranyUzytkownik
        {
            get { return _uzytkownik; }
            set
            {
                _uzytkownik = value;
                OnPropertyChanged();
            }
        }

        public string passwordString
        {
            get { return _pass; }
            set
            {
                _pass = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// wyświetlanie kołka, isbusy
        /// </summary>
        public bool isBusyIndicator
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The setter writes the value to the application settings and saves it right away, so the
        /// choice outlasts the window.
        /// </summary>
        public bool CzyPamietacHaslo
        {
            get { return this._CzyPamietacHaslo; }
            set
            {
                this._CzyPamietacHaslo = value;
                Properties.Settings.Default.CzyPamietacHaslo = this._CzyPamietacHaslo;
                Properties.Settings.Default.Save();
                this.OnPropertyChanged();
            }
        }

        public string busyContent
        {
            get { return _busy; }
            set
            {
                _busy = value;
                OnPropertyChanged();
            }
        }
        public ICommand btnZaloguj { get; set; }

        /// <summary>
        /// Set by the view. BtnZaloguj calls it after a successful login to close the window.
        /// </summary>
        public Action CloseAction { get; set; }


        public bool DialogRes { get; set; }

        /// <summary>
        /// The connection object from PodajPolaczenie, kept as given. LogujDoSfery uses a second
        /// connection for its own work.
        /// </summary>
        public SqlConnection SqlConn { get; set; }

        /// <summary>
        /// Encrypted connection string built without the password, because
        /// SqlConnectionToConnectionString passes false.
        /// </summary>
        public string Conn { get; set; }

        /// <summary>
        /// Encrypts the "ID|Name|password" string of the current selection, which is the input the
        /// second constructor accepts. wybranyUzytkownik must not be null.
        /// </summary>
        public string Get_User
        {
            get
            {
                return Szyfrowanie.Szyfrujv2(ZrobGetUser());
            }
        }



        /// <summary>
        /// Reads the non-public ConnectionOptions property through reflection and calls its
        /// UsersConnectionString method with false, which returns the connection string without the
        /// password. This depends on internal SqlClient member names. If those names are not found,
        /// GetProperty or GetMethod returns null and the next call throws.
        /// </summary>
        public static string SqlConnectionToConnectionString(SqlConnection conn)
        {
            var prop = conn.GetType().GetProperty("ConnectionOptions", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            var connectionOptions = prop.GetValue(conn, null);
            var usersConnectionStringMethod = connectionOptions.GetType().GetMethod("UsersConnectionString");
            var connectionString = usersConnectionStringMethod.Invoke(connectionOptions, new object[] { /*includepass*/ false }) as string;
            return connectionString;
        }

        /// <summary>
        /// Wykonuje wszytkie procedury na pierwszym uruchomieniu
        /// </summary>
        private void LogujDoSfery(string selectedUser = null)
        {
            try
            {
                //1* Uruchamiamy System Sfery
                if (!NexoHelperClass.Core.NexoHelperClass.CzySferaUruchomiona())
                {
                    NexoHelperClass.Core.NexoHelperClass.UruchomSfere();
                }

                //2*Pobieramy połączenie
                this.SqlConn = NexoHelperClass.Core.NexoHelperClass.PodajPolaczenie();
                // A separate connection object supplies the connection string for Conn and for
                // InstallTable.
                var sqlc = NexoHelperClass.Core.NexoHelperClass.PodajPolaczenie();
                this.Conn = Szyfrowanie.Szyfrujv2(SqlConnectionToConnectionString(sqlc));
                //3* Załadowanie ComboBox   
                InstallTable(sqlc.ConnectionString);
                // LadujCombo opens its own connection and handles its own errors with a message,
                // so a failed list load does not reach the catch below.
                LadujCombo(selectedUser);


            }
            catch (Exception ex)
            {
                // The message is shown first, then the exception is wrapped and rethrown.
                MessageBox.Show(ex.Message, "Błąd", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                throw new Exception("Logujdosfery  logowanienexolaunher \n" + ex.Message);
            }
            finally
            {
                // Runs on both success and failure, so the busy indicator always goes off when the
                // load ends.
                this.isBusyIndicator = false;
            }
        }

        /// <summary>
        /// Wykonuje Zapytanie ADO.NET i ładuje do ComboBox
        /// </summary>
        private void LadujCombo(string selectedUser = null)
        {
            try
            {
                // The list is replaced before the query runs, so a failed read leaves an empty
                // list rather than the previous one.
                this.listaUzytkownikow = new List<MyUserComboBoxList>();



                // LadujCombo opens its own connection, which the using blocks dispose even on
                // error.
                using (SqlConnection _sqlConn = NexoHelperClass.Core.NexoHelperClass.PodajPolaczenie())
                using (SqlCommand cmd = _sqlConn.CreateCommand())
                {
                    // Only users that are not hidden and that have a person ID are listed.
                    cmd.CommandText
                        = "SELECT Osoba_Id, Nazwa, Login FROM ModelDanychContainer.Uzytkownicy WHERE Ukryty = 0 AND NOT Osoba_Id IS NULL; ";

                    if (_sqlConn.State != System.Data.ConnectionState.Open)
                        _sqlConn.Open(); // Wykonuj polecenia SQL
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            MyUserComboBoxList uzytkownik = new MyUserComboBoxList();

                            // GetInt32 and GetString throw on a NULL column. The catch at the end
                            // then shows a generic message and keeps the rows read so far.
                            uzytkownik.ID = reader.GetInt32(0);
                            uzytkownik.Name = reader.GetString(1); // Nazwa
                            uzytkownik.Login = reader.GetString(2); // Login

                            this.listaUzytkownikow.Add(uzytkownik);
                        }
                    }
                    if (_sqlConn.State == System.Data.ConnectionState.Open)
                        _sqlConn.Close();
                }

                // With no preselected user, the first row is selected. An empty list makes index 0
                // throw, which the catch reports.
                if (string.IsNullOrEmpty(selectedUser))
                {
                    this.wybranyUzytkownik = new MyUserComboBoxList();
                    this.wybranyUzytkownik = listaUzytkownikow[0];
                }
                else
                {

                    // Part 0 is the ID and part 2 is the password. A string with fewer than three
                    // parts throws on splUser[2].
                    var splUser = selectedUser.Split('|');

                    // The IDs are compared as text. When no ID matches, FirstOrDefault leaves the
                    // selection null.
                    this.wybranyUzytkownik = listaUzytkownikow.Where(x => x.ID.ToString() == splUser[0]).FirstOrDefault();
                    this.passwordString = splUser[2];
                }


                // Runs after the password taken from selectedUser, so when remember-password is
                // off that password is cleared too.
                if (!Properties.Settings.Default.CzyPamietacHaslo)
                {
                    this.passwordString = string.Empty;
                }



            }
            catch
            {
                MessageBox.Show("Błąd podczas ładowania Combo", "Błąd", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private string ZrobGetUser()
        {
            // For example, ID 7, name "Kasa" and password "abc" give "7|Kasa|abc".
            return string.Format("{0}|{1}|{2}", this.wybranyUzytkownik.ID, this.wybranyUzytkownik.Name, this.passwordString);
        }

        private async void BtnZaloguj(object sender)
        {

            try
            {
                try
                {
                    //Zmienna statyczna dla dodawania operatora do dokumentu
                    SharedIdUsera = wybranyUzytkownik.ID.ToString();

                    // A null selection throws when SharedIdUsera is set, above this try, and the
                    // outer catch reports it.
                    try
                    {
                        // The credentials are saved before the login result is known, so a
                        // rejected password is saved as well.
                        if (CzyPamietacHaslo)
                        {
                            Settings.Default.Haslo = Szyfrowanie.Szyfrujv2(passwordString);
                            Settings.Default.WybranyUzytkownikId = wybranyUzytkownik.ID;
                            Settings.Default.WybranyUzytkownik = wybranyUzytkownik.Name;
                            Settings.Default.Save();

                        }

                        this.busyContent = "Logowanie do nexo";
                        this.isBusyIndicator = true;
                        // Logowanie runs on the thread pool. An exception it rethrows comes back
                        // here and goes to the catch below.
                        await System.Threading.Tasks.Task.Run(() => Logowanie());
                        // Closes only when the password was accepted; after "Błędne dane" the
                        // window stays open for another try.
                        if (this.DialogRes) this.CloseAction();
                    }
                    catch (Exception ee)
                    {

                        MessageBox.Show("Niepoprawne hasło lub zakończył się okres próbny w Subiekt nexo\nKod błędu:\n " + ee.Message, "Komunikat", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        // Only the indicator is reset here. DialogRes keeps its earlier value.
                        this.isBusyIndicator = false;
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Niepoprawne hasło lub zakończył się okres próbny w Subiekt nexo\nKod błędu:\n " + ex.Message, "Komunikat", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            finally
            {
                // Always clears the indicator, whichever branch ran.
                this.isBusyIndicator = false;
            }


        }
        /// <summary>
        /// Runs on a worker thread, so the "Błędne dane" message box is shown from that thread.
        /// </summary>
        private void Logowanie()
        {
            try
            {
                // Checks against the operator's Login field, not the ID.
                if (NexoHelperClass.Core.NexoHelperClass.ZalogujOperatoraSfery(wybranyUzytkownik.Login, passwordString))
                {
                    this.DialogRes = true;
                }
                else
                {
                    MessageBox.Show("Błędne dane", "Komunikat", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ee)
            {

                // Only the message of the original exception is kept; its stack trace and inner
                // exception are lost.
                throw new Exception(ee.Message);
            }
            finally
            {
                // This can run before BtnZaloguj reaches its own finally, which sets the indicator
                // off again.
                this.isBusyIndicator = false;
            }
        }
        /// <summary>
        /// Instalacja tabel i procedur w bazie. Jesli nie istnieja. Jeśli już istnieją to się nie wykonają
        /// </summary>
        /// <param name="conn"></param>
        private void InstallTable(string conn)
        {
            // The outer catch ignores a failed open or a missing resource, so the login continues
            // even when no script ran.
            try
            {
                using (SqlConnection con = new SqlConnection(conn))
                {
                    // Each script is run with ExecuteReader and its results are thrown away. The
                    // catch around each run ignores a failing script, so the later scripts still
                    // run.
                    String sql = Properties.Resources.___i_sys_Licencje_;
                    con.Open();
                    using (SqlCommand command = new SqlCommand(sql, con))
                    {
                        try
                        {
                            using (SqlDataReader data = command.ExecuteReader())
                            {
                            }
                        }
                        catch
                        {
                        }
                        // The connection is closed after each script so the same object can be
                        // opened again for the next one.
                        con.Close();
                    }
                    // The remaining scripts repeat the same open, run and close steps, in order:
                    // Logi, Parametry, Licencja_Daj, Licencja_Zmien.
                    sql = Properties.Resources.___i_sys_Logi_;
                    con.Open();
                    using (SqlCommand command = new SqlCommand(sql, con))
                    {
                        try
                        {
                            using (SqlDataReader data = command.ExecuteReader())
                            {
                            }
                        }
                        catch
                        {
                        }
                        con.Close();
                    }
                    sql = Properties.Resources.___i_sys_Parametry_;
                    con.Open();
                    using (SqlCommand command = new SqlCommand(sql, con))
                    {
                        try
                        {
                            using (SqlDataReader data = command.ExecuteReader())
                            {
                            }
                        }
                        catch
                        {
                        }
                        con.Close();
                    }
                    sql = Properties.Resources.___i_sys_Licencja_Daj_;
                    con.Open();
                    using (SqlCommand command = new SqlCommand(sql, con))
                    {
                        try
                        {
                            using (SqlDataReader data = command.ExecuteReader())
                            {
                            }
                        }
                        catch
                        {
                        }
                        con.Close();
                    }
                    sql = Properties.Resources.___i_sys_Licencja_Zmien_;
                    con.Open();
                    using (SqlCommand command = new SqlCommand(sql, con))
                    {
                        try
                        {
                            using (SqlDataReader data = command.ExecuteReader())
                            {
                            }
                        }
                        catch
                        {
                        }
                        con.Close();
                    }
                }
            }
            catch
            {


            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so setters call this without
        /// arguments.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyname = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
    }
}
