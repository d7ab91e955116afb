/*
 * Main window view model for a WPF tool that imports assortment into Subiekt nexo: it holds the
 * connection settings, the licence state and the Sfera session state behind the menu commands. The
 * constructor decrypts the stored connection string and user, restores the licence flags and theme
 * from Settings.Default, and checks the licence in the database when a connection string exists.
 * Settings.Default.sSqlConn is the shared SqlConnection that the licence, About and SQL-install
 * code all use; RadMenuPolaczenie replaces it when the user saves new parameters. The Połącz
 * command runs ZalogujDoSfery on a thread-pool task, and that method shares the status flag with
 * UstawStatusPlywajacy, which animates lblStatus while a step is running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using velleNex.Commands;
using velleNex.Properties;
using velleNex.Views;
using Pomocne;
using DlaNexo_WPF;
using DlaNexo_WPF.Views;


namespace velleNex.ViewModel
{
    /// <summary>
    /// Bound as the window's data context: each public property raises PropertyChanged by name, and
    /// several setters also write to Settings.Default or start other work.
    /// </summary>
    public class MainWindow_ViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Decrypted connection string, or an empty string when none is stored; the connection,
        /// licence and login code check its length before they touch the database.
        /// </summary>
        public string sConStr { get; set; }
        public SqlConnection sSqlConn = null;
        public MainWindow_ViewModel()
        {
            sConStr = !string.IsNullOrEmpty(Settings.Default.sConnS) ? Szyfrowanie.Deszyfrujv2(Settings.Default.sConnS) : "";
            if (!string.IsNullOrEmpty(Settings.Default.sUser))
                sUser = Szyfrowanie.Deszyfrujv2(Settings.Default.sUser);
            // The commands must exist before ZaladujTheme runs, because each theme menu item takes
            // radMenuTheme as its Command.
            radMenuPobierzLicencje = new RelayCommand(RadMenuPobierzLicencje);
            radMenuTheme = new RelayCommand(RadMenuTheme);
            radMenuKupLicencje = new RelayCommand(RadMenuKupLicencje);
            radMenuUstawienia = new RelayCommand(RadMenuUstawienia);
            radMenuAbout = new RelayCommand(RadMenuAbout);
            radMenuPolaczenie = new RelayCommand(RadMenuPolaczenie);
            // The Task returned by ZalogujDoSfery is not awaited, so its bool result is dropped
            // and the outcome shows only through lblStatus.
            radMenuPolacz = new RelayCommand(o => Task.Run(() => ZalogujDoSfery()));

            // These come from the saved settings. Setting CzyJestLicencja to true already runs
            // InstalujSQL here, which is why sConStr is assigned first.
            lblMenuStatus = Settings.Default.StatusLicencji;
            CzyDemo = Settings.Default.CzyDemo;
            CzyJestLicencja = Settings.Default.AktywnaLicencja;
            LicencjaDoKiedy = Settings.Default.LicencjaDoKiedy;

            // Label text of the connect button.
            PrzyciskPolacz = "Połącz";
            // The setter saves the theme back to the settings, and the next line applies it to
            // every Telerik control.
            styleManagerTheme = Settings.Default.Thema;
            StyleManager.ApplicationTheme = styleManagerTheme;
            ZaladujTheme();
            // PobranaLicencja, and with it the connect button, stays false until SprawdzLicencje
            // finishes without an exception.
            if (!string.IsNullOrEmpty(sConStr)) SprawdzLicencje();
        }
        private string _lblMenuStatus;
        private bool _czyDemo;
        private bool _czyJestLicencja;
        private DateTime _licencjaDoKiedy;
        private bool _pobranaLicencja;
        private string _przyciskPolacz;
        private bool _enabledButton;
        private string _lblStatus;
        private Theme _theme;
        /// <summary>
        /// Theme menu items built by ZaladujTheme.
        /// </summary>
        private List<RadMenuItem> radMenuItems;
        public bool EnabledPolacz
        {
            get { return _enabledButton; }
            set { _enabledButton = value; OnPropertyChanged("EnabledPolacz"); }
        }
        public List<RadMenuItem> ListaTheme
        {
            get { return radMenuItems; }
            set { radMenuItems = value; OnPropertyChanged("ListaTheme"); }
        }

        public Theme styleManagerTheme
        {
            get { return _theme; }
            // Each assignment saves the whole settings file, including when the constructor
            // restores the saved value.
            set { _theme = value; Settings.Default.Thema = _theme; Settings.Default.Save(); OnPropertyChanged("styleManagerTheme"); }
        }
        public string lblStatus
        {
            get { return _lblStatus; }
            set { _lblStatus = value; OnPropertyChanged("lblStatus"); }
        }

        public string PrzyciskPolacz
        {
            get { return _przyciskPolacz; }
            set { _przyciskPolacz = value; OnPropertyChanged("PrzyciskPolacz"); }
        }
        public bool PobranaLicencja
        {
            get { return _pobranaLicencja; }
            // The connect button is enabled exactly when a licence check has finished, so both
            // values always move together.
            set { _pobranaLicencja = value; EnabledPolacz=value; OnPropertyChanged("PobranaLicencja"); }
        }
        public DateTime LicencjaDoKiedy
        {
            get { return _licencjaDoKiedy; }
            set { _licencjaDoKiedy = value; OnPropertyChanged("LicencjaDoKiedy"); }
        }
        public bool CzyJestLicencja
        {
            get { return _czyJestLicencja; }
            // Each assignment of true reinstalls the SQL procedures, even if the flag was already
            // true; false only changes the flag.
            set { _czyJestLicencja = value; if (value) InstalujSQL(); OnPropertyChanged("CzyJestLicencja"); }
        }
        public bool CzyDemo
        {
            get { return _czyDemo; }
            set { _czyDemo = value; OnPropertyChanged("CzyDemo"); }
        }
        public string lblMenuStatus
        {
            get { return _lblMenuStatus; }
            set { _lblMenuStatus = value; OnPropertyChanged("lblMenuStatus"); }
        }
        public string Naglowek
        {
            get
            {
                // Window title with the version read from settings at each get.
                return $"  i-ImpAsExl nexo ver {Settings.Default.Wersja} - import asortymentu do Subiekt nexo";
            }
        }
        public ICommand radMenuPolaczenie { get; set; }
        public ICommand radMenuPobierzLicencje { get; set; }
        public ICommand radMenuKupLicencje { get; set; }
        public ICommand radMenuPolacz { get; set; }
        public ICommand radMenuTheme { get; set; }
        public ICommand radMenuUstawienia { get; set; }
        public ICommand radMenuAbout { get; set; }
        /// <summary>
        /// Opens the licence download dialog with this company's NIP, name and stored licence
        /// number. A licence it returns is saved to the database, and the licence is then read back
        /// and checked exactly as in SprawdzLicencje.
        /// </summary>
        private void RadMenuPobierzLicencje(object obj)
        {
            
            try
            {
                // A stored connection string of zero or one characters counts as no database
                // chosen.
                if (sConStr.Length > 1)
                {
                    string sNIP = Nexo.DajNIP(Settings.Default.sSqlConn);
                    string sprg = Settings.Default.Nazwa;
                    string sver = Settings.Default.Wersja;
                    string sFirma = Nexo.DajNazwe(Settings.Default.sSqlConn);
                    Licencja lic = new Licencja(sNIP, sprg, sver);
                    lic.WczytajDaneLicencjiDB(Settings.Default.sSqlConn);
                    DlaNexo_WPF.Views.LicencjaDla licencja = new DlaNexo_WPF.Views.LicencjaDla();
                    licencja.NrLicencji = lic.DajNrLicencji;
                    licencja.Program = sprg;
                    licencja.Wersja = sver;
                    licencja.Klient = sFirma;
                    licencja.NIP = sNIP;
                    licencja.GuidProgramu = Settings.Default.Guid;

                    licencja.Owner = Application.Current.MainWindow;
                    licencja.ShowDialog();
                    
                    // An empty or null Licencja means the dialog was closed without downloading,
                    // so nothing is saved, but the stored licence is still re-read below.
                    if (licencja != null && licencja.Licencja != null && licencja.Licencja.Length > 0)
                    {
                        lic.ZapiszLicencjeDB(Settings.Default.sSqlConn, sprg, sver, licencja.CzyDemo, licencja.Licencja, licencja.DataWaznosci, licencja.IleStanowisk, licencja.NrLicencji, licencja.DaneDystrybutora, 4);
                    }

                    // The check includes the expiry day itself: a DataWaznosci equal to
                    // DateTime.Today still counts as valid.
                    if (lic.WczytajDaneLicencjiDB(Settings.Default.sSqlConn) && lic.DataWaznosci >= DateTime.Today)
                    {
                        Settings.Default.StatusLicencji = lic.CzyDemo ? "Licencja Demo ważna do: " + lic.DataWaznosci.ToShortDateString() : "Licencja ważna do: " + lic.DataWaznosci.ToShortDateString();
                        Settings.Default.CzyDemo = lic.CzyDemo;
                        Settings.Default.AktywnaLicencja = true;
                        Settings.Default.LicencjaDoKiedy = lic.DataWaznosci;
                        Settings.Default.Save();
                        CzyJestLicencja = true;
                        // Only a valid licence enables the connect button here; the expired branch
                        // leaves PobranaLicencja as it was.
                        PobranaLicencja = true;
                    }
                    else
                    {
                        // ToString prints the date with its time of day, unlike the short date
                        // used in the valid branch.
                        Settings.Default.StatusLicencji = "Licencja wygasła! Ważna do dnia: " + lic.DataWaznosci.ToString();
                        Settings.Default.AktywnaLicencja = false;
                        Settings.Default.LicencjaDoKiedy = lic.DataWaznosci;
                        Settings.Default.Save();
                    }
                    lblMenuStatus = Settings.Default.StatusLicencji;
                }
                else
                {
                    RadWindow.Alert(new DialogParameters { Header = "Pobranie licencji()", Content = "Proszę wybrać bazę danych: \nKonfiguracja => Połączenie" });
                }
            }
            catch (Exception ex)
            {
                RadWindow.Alert(new DialogParameters { Header = "Pobranie licencji()", Content = string.Format("Błąd:{0}\nŚlad:{1}", ex.Message, ex.StackTrace) });
            }
            finally
            {

            }
        }

        /// <summary>
        /// obj is the menu item's header, which ZaladujTheme sets to the theme name. With no match
        /// FirstOrDefault gives null, and that null is stored and applied; every exception is
        /// swallowed.
        /// </summary>
        private void RadMenuTheme(object obj)
        {
            try
            {
                styleManagerTheme = PomocneRad.ThemeClass.ListaTheme.Where(x => x.Name == obj.ToString()).Select(x => x.Theme).FirstOrDefault();
                // Applies the value the styleManagerTheme setter has just saved.
                StyleManager.ApplicationTheme = Settings.Default.Thema;
            }
            catch { }
        }

        /// <summary>
        /// Registers a purchase transaction with the licence web service and opens its page in the
        /// default browser. Nothing happens when no NIP is read, and every failure shows the same
        /// registration alert.
        /// </summary>
        private void RadMenuKupLicencje(object obj)
        {
            try
            {
                string url = "";
                string NIP = Nexo.DajNIP(Settings.Default.sSqlConn);
                if (!string.IsNullOrEmpty(NIP))
                {
                    string GuidProgramu = Settings.Default.Guid.ToString();
                    string NazwaProgramu = Settings.Default.Nazwa;
                    string Wersja = Settings.Default.Wersja;
                    string Operator = "";

                    DlaNexo_WPF.GenLicWS_v4.LicGen_v4 transId = new DlaNexo_WPF.GenLicWS_v4.LicGen_v4();
                    Guid Tid = transId.StartTransakcji(GuidProgramu, NIP, Operator, "");
                    // The transaction Guid returned by the service is the last part of the
                    // purchase page address.
                    url = "https://licgen.example/Template/Main/" + Tid.ToString();

                    Process.Start(url);
                }
            }
            catch (Exception)
            {
                RadWindow.Alert(new DialogParameters { Header = "Brak rejestracji", Content = "\nWystąpił błąd rejestracji transakcji w systemie. \nSkontaktuj się z dostawcą oprogramowania" });
            }
        }
        /// <summary>
        /// Builds one menu item per available theme, each bound to radMenuTheme with its name as
        /// the parameter. Failures are swallowed, which leaves ListaTheme unchanged.
        /// </summary>
        private void ZaladujTheme()
        {
            try
            {
                List<RadMenuItem> rms = new List<RadMenuItem>();
                for (int i = 0; i < PomocneRad.ThemeClass.ListaTheme.Count; i++)
                {
                    PomocneRad.ThemeClass theme = PomocneRad.ThemeClass.ListaTheme[i];
                    RadMenuItem rmi = new RadMenuItem();
                    // i is the index in the full theme list, so the names skip the filtered
                    // theme's index: if it sits at index 2 the items are btnTheme_0, btnTheme_1,
                    // btnTheme_3.
                    rmi.Name = "btnTheme_" + i.ToString();
                    rmi.Header = theme.Name;
                    rmi.Command = radMenuTheme;
                    rmi.CommandParameter = rmi.Header;
                    rms.Add(rmi);
                }
                // The list is filtered by header after it is built.
                ListaTheme = rms.Where(x => x.Header as string != "Crystal").ToList<RadMenuItem>();
            }
            catch { }
        }
        /// <summary>
        /// Shows the nexo connection dialog and, on OK, stores the new encrypted values, decrypts
        /// them into sConStr and sUser, and rebuilds the shared SqlConnection.
        /// </summary>
        private void RadMenuPolaczenie(object obj)
        {
            try
            {
                // The decrypted values from before the dialog, compared below to tell whether the
                // connection really changed.
                string staryConStr = sConStr, staryUser = sUser;
                // The dialog receives the encrypted values from settings and returns encrypted
                // ones, which are decrypted below.
                ParametryPolaczeniaNexo okno = new ParametryPolaczeniaNexo(Settings.Default.sConnS, Settings.Default.sUser);
                okno.Owner = Application.Current.MainWindow;
                if (okno.ShowDialog() == true)
                {
                    Settings.Default.sConnS = okno.get_Connection;
                    Settings.Default.sUser = okno.get_User;
                    Settings.Default.Save();
                    sConStr = Szyfrowanie.Deszyfrujv2(Settings.Default.sConnS);
                    sUser = Szyfrowanie.Deszyfrujv2(Settings.Default.sUser);
                    // Replaces the shared connection that every later Nexo and licence call uses;
                    // the previous object is not closed here.
                    Settings.Default.sSqlConn = new SqlConnection(sConStr);
                    // A changed connection ends the running session, so Połącz connects to the new one.
                    if (sConStr != staryConStr || sUser != staryUser)
                    {
                        NexoHelperClass.Core.NexoHelperClass.ZakonczSfere();
                        lblStatus = "Brak połączenia ze Sferą";
                    }
                    // Runs even when nothing changed, so pressing OK always re-reads the licence.
                    if (!string.IsNullOrEmpty(sConStr)) SprawdzLicencje();
                }
            }
            catch (Exception ex)
            {
                RadWindow.Alert(new DialogParameters { Header = "Połączenie", Content = ex.Message });
            }
        }
        /// <summary>
        /// Opens the program parameters window modally; failures are swallowed.
        /// </summary>
        private void RadMenuUstawienia(object obj)
        {
            try
            {
                Parametry p = new Parametry();
                p.Owner = Application.Current.MainWindow;
                p.ShowDialog();
            }
            catch { }
        }
        /// <summary>
        /// Shows the About window with company, licence number, distributor, seats, date and
        /// licence kind. If no licence data can be read, or any call fails, nothing is shown.
        /// </summary>
        private void RadMenuAbout(object obj)
        {
            try
            {
                string NIP = Nexo.DajNIP(Settings.Default.sSqlConn);
                // The licence is stored under the program name alone; the window shows it with the
                // version.
                string sprg = Settings.Default.Nazwa + " ver " + Settings.Default.Wersja;
                string sver = Settings.Default.Wersja;
                string sFirma = Nexo.DajNazwe(Settings.Default.sSqlConn);

                Licencja lic = new Licencja(NIP, Settings.Default.Nazwa, sver);
                if (lic.WczytajDaneLicencjiDB(Settings.Default.sSqlConn))
                {
                    string isDemo = lic.CzyDemo ? "Demo" : "Pełna";
                    About licencja = new DlaNexo_WPF.Views.About(sFirma, sprg, lic.Dystrybutor, lic.NrLicencji, lic.IleStanowisk.ToString(), lic.DajDateLicencji, isDemo);
                    licencja.Owner = Application.Current.MainWindow;
                    licencja.ShowDialog();
                }
            }
            catch { }
        }
        /// <summary>
        /// Installs the four parameter stored procedures into the database of the shared
        /// connection. Called from the CzyJestLicencja setter each time a licence is found.
        /// </summary>
        private void InstalujSQL()
        {
            try
            {
                if (!string.IsNullOrEmpty(sConStr))
                {
                    // Opens the connection only if needed, but the code after the scripts closes
                    // it either way. RunSQL shows a failing script's error itself, and the later
                    // scripts still run.
                    if (Settings.Default.sSqlConn.State != ConnectionState.Open)
                        Settings.Default.sSqlConn.Open();

                    // The scripts run in this order: save, get, list, delete parameter.
                    Pomocne.Pomocne.RunSQL(Settings.Default.sSqlConn, Resources._Zapisz_Parametr_);
                    Pomocne.Pomocne.RunSQL(Settings.Default.sSqlConn, Resources._Pobierz_Parametr_);
	                Pomocne.Pomocne.RunSQL(Settings.Default.sSqlConn, Resources._Pobierz_Liste_Parametrow_);
                    Pomocne.Pomocne.RunSQL(Settings.Default.sSqlConn, Resources._Usun_Parametr_);
                    

                    if (Settings.Default.sSqlConn.State == ConnectionState.Open)
                        Settings.Default.sSqlConn.Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Instalacja procedur SQL", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// Reads the licence for this NIP, program name and version from the database, stores the
        /// result in the settings and updates the licence properties. Any exception is swallowed
        /// and leaves the state unchanged.
        /// </summary>
        private void SprawdzLicencje()
        {
            try
            {
                string NIP = Nexo.DajNIP(Settings.Default.sSqlConn);
                string sprg = Settings.Default.Nazwa;
                string sver = Settings.Default.Wersja;

                Licencja lic = new Licencja(NIP, sprg, sver);
                // Same rule as the dialog path: a licence that expires today is still valid, and a
                // record that cannot be read counts as expired.
                if (lic.WczytajDaneLicencjiDB(Settings.Default.sSqlConn) == true && lic.DataWaznosci >= DateTime.Today)
                {
                    Settings.Default.StatusLicencji = lic.CzyDemo ? "Licencja Demo ważna do: " + lic.DataWaznosci.ToShortDateString() : "Licencja ważna do: " + lic.DataWaznosci.ToShortDateString();
                    Settings.Default.CzyDemo = lic.CzyDemo;
                    Settings.Default.AktywnaLicencja = true;
                    Settings.Default.LicencjaDoKiedy = lic.DataWaznosci;
                    Settings.Default.Save();
                    CzyJestLicencja = true;
                }
                else
                {
                    Settings.Default.StatusLicencji = "Licencja wygasła! Ważna do dnia: " + lic.DataWaznosci.ToString();
                    Settings.Default.AktywnaLicencja = false;
                    Settings.Default.LicencjaDoKiedy = lic.DataWaznosci;
                    Settings.Default.Save();
                }
                // Set in both branches, so the connect button is enabled after any check that
                // finishes, even for an expired licence.
                PobranaLicencja = true;

            }
            catch { }
        }
        /// <summary>
        /// Starts Sfera from the connection string, then logs in the operator taken from sUser.
        /// Returns true when a session was already running or the login succeeds. Runs on a
        /// thread-pool thread, so each lblStatus write here happens off the UI thread.
        /// </summary>
        private bool ZalogujDoSfery()
        {
            try
            {
                // status true lets UstawStatusPlywajacy loop; setting it false later stops the
                // animation started for each step.
                status = true;
                if (sConStr.Length > 0 && sUser.Length > 0)
                {
                    if (!NexoHelperClass.Core.NexoHelperClass.CzySferaUruchomiona())
                    {
                        Task.Run(() => UstawStatusPlywajacy("Łączenie z bazą danych "));
                        string[] linStringConn = sConStr.Split(';');
                        // The connection string is read by position, split on ';' with each value
                        // taken after '='. If the first value is "true", segments 1 to 4 supply
                        // the user, password, database and server for SQL login. Otherwise
                        // segments 2 and 3 are passed with integrated login (third argument true).
                        if (linStringConn[0].Split('=')[1].ToLower() == "true")
                        {
                            // Each segment is split on '=', and index 1 is the value: "key=abc"
                            // gives "abc". A segment without '=' throws IndexOutOfRangeException,
                            // which the catch below turns into the parameters message.
                            string[] UserSQL = linStringConn[1].Split('=');
                            string[] PassSQL = linStringConn[2].Split('=');
                            string[] DataBaseSQL = linStringConn[3].Split('=');
                            string[] ServerName = linStringConn[4].Split('=');

                            NexoHelperClass.Core.NexoHelperClass.UruchomSfere(ServerName[1], DataBaseSQL[1], false,  UserSQL[1], PassSQL[1]);
                        }
                        else
                        {
                            string[] DataBaseSfera = linStringConn[2].Split('=');
                            string[] ServerSfera = linStringConn[3].Split('=');

                            NexoHelperClass.Core.NexoHelperClass.UruchomSfere(ServerSfera[1], DataBaseSfera[1], true);
                        }
                        // Stops the "connecting to database" animation before the Sfera check.
                        status = false;
                        // sUser is split on '|': segment 0 is the numeric operator id, 1 the name
                        // shown in the status bar, and 2 the password passed to the login.
                        string[] UserNSfera = sUser.Split('|');
                        if (NexoHelperClass.Core.NexoHelperClass.CzySferaUruchomiona() == true)
                        {
                            // These one-second pauses are longer than one animation step (300 ms
                            // by default), so the loop sees the changed flag and stops before the
                            // next status text is written.
                            Thread.Sleep(1000);
                            status = true;
                            Task.Run(() => UstawStatusPlywajacy("Połączono z bazą danych/ Łączenie ze Sferą "));
                            // The operator login is looked up in the database by the numeric id; a
                            // non-numeric segment 0 makes Convert throw and ends in the catch.
                            string operatorSfery = Nexo.DajLoginDla(Convert.ToInt32(UserNSfera[0]), sConStr);
                            bool zalogowany = NexoHelperClass.Core.NexoHelperClass.ZalogujOperatoraSfery(operatorSfery, UserNSfera[2]);
                            status = false;
                            Thread.Sleep(1000);
                            if (zalogowany)
                            {
                                // The database name comes from the InitialCatalog key of sConStr,
                                // and the user name from segment 1 of sUser.
                                lblStatus = "Połączono do bazy: " + new SqlConnectionStringBuilder(sConStr).InitialCatalog + " | Zalogowano użytkownika: " + UserNSfera[1];
                                return true;
                            }
                            // The host refused the operator: the session is not kept, so Połącz tries again.
                            NexoHelperClass.Core.NexoHelperClass.ZakonczSfere();
                        }
                    }
                    else
                    {
                        // An already running session counts as connected; lblStatus is not
                        // changed.
                        return true;
                    }
                }
                // Reached when the connection string or user is empty, when Sfera did not
                // start, or when the host refused the operator.
                lblStatus = "Brak połączenia ze Sferą";
            }
            catch (Exception)
            {
                // Stops any running animation and reports bad parameters for every exception,
                // whatever its cause.
                status = false;
                lblStatus = "Sprawdź parametry połączenia z Subiekt nexo";
                return false;
            }
            return false;
        }
        /// <summary>
        /// Metoda informująca w pętli o trwającym procesie.
        /// </summary>
        /// <param name="komunikat">Komunikat prezentowany w pasku statusu</param>
        /// <param name="czas">Okres czasu w ms pomiędzy kolejnymi zmianami komunikatu</param>
        private void UstawStatusPlywajacy(string komunikat, int czas = 300)
        {
            // Cycles through one to four dots, one step per czas ms; with the default 300 ms a
            // full cycle takes 1.2 s. The flag is checked after each sleep, so the loop ends at
            // most one step after status turns false.
            while (status)
            {
                string plywajacy = komunikat;
                lblStatus = plywajacy + " .";
                Thread.Sleep(czas);
                if (!status) break;
                lblStatus = plywajacy + " . .";
                Thread.Sleep(czas);
                if (!status) break;
                lblStatus = plywajacy + " . . .";
                Thread.Sleep(czas);
                if (!status) break;
                lblStatus = plywajacy + " . . . .";
                Thread.Sleep(czas);
                if (!status) break;
            }
        }
        /// <summary>
        /// Shared between ZalogujDoSfery, which sets it, and the animation tasks, which read it.
        /// </summary>
        bool status = false;
        /// <summary>
        /// Decrypted user string in the '|'-separated form that ZalogujDoSfery splits.
        /// </summary>
        string sUser = "";
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the caller's name, but the setters here pass their property
        /// names explicitly.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
