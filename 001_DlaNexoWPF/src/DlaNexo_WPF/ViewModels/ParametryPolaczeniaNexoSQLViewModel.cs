/*
 * Lets a WPF dialog build and test a Microsoft SQL Server connection string. The user picks a
 * server and a database, and chooses integrated or SQL-login authentication. The user-facing
 * commands fill the server list from the local registry, test a login, and fill the database list
 * with only those databases whose InsLauncher.InstalledProducts table has a row named Nexo. Every
 * command runs its queries synchronously on the calling thread and shows a wait cursor while doing
 * so. Results come back through notifying properties, badge state and two message fields that a
 * callout displays. An existing string can be loaded back into the controls through
 * UstawKontrolkiSQL, and get_Connection and Get_Connection return the finished string passed
 * through Szyfrujv2.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using System.Data.Sql;
using System.Data;
using Telerik.Windows.Controls.Badge;
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Linq;

namespace DlaNexo_WPF.ViewModels
{
    /// <summary>
    /// View model behind the connection dialog; every bindable property raises PropertyChanged with
    /// its own name so the view refreshes.
    /// </summary>
    public class ParametryPolaczeniaNexoSQLViewModel : INotifyPropertyChanged
    {
        private System.Windows.Input.Cursor _cursor;

        /// <summary>
        /// Backing stores for Serwery and BazyDanych; the code replaces them only through the
        /// public setters so that a notification is raised.
        /// </summary>
        private ObservableCollection<string> _serwery { get; set; }
        private ObservableCollection<string> _bazyDanych { get; set; }
        public ObservableCollection<string> Serwery
        {
            get
            {
                return _serwery;
            }

            set
            {
                _serwery = value;
                OnPropertyChanged("Serwery");
            }
        }
        public ObservableCollection<string> BazyDanych
        {
            get
            {
                return _bazyDanych;
            }

            set
            {
                _bazyDanych = value;
                OnPropertyChanged("BazyDanych");
            }
        }
        /// <summary>
        /// While true, LoadDatabase returns at once without touching the list; only
        /// UstawKontrolkiSQL sets it, for the span of its parsing.
        /// </summary>
        bool bLadowanie = false;
        /// <summary>
        /// Texts shown by ShowSpeechBubbles; they are plain fields without change notification, so
        /// a callout shows whatever the last test wrote at the moment it opens.
        /// </summary>
        public string messageServer;
        public string messagePodmiot;
        /// <summary>
        /// Starts with empty lists and SQL-login mode; the user fills the lists later through
        /// DBRefreshCommand or TestSqlCommand.
        /// </summary>
        public ParametryPolaczeniaNexoSQLViewModel()
        {
            SetWindowProperties();

            DBRefreshCommand = new ViewModels.Commands.RelayCommand(LoadServersJO);
            PodmiotyRefreshCommand = new ViewModels.Commands.RelayCommand(LoadDatabase);
            TestSqlCommand = new ViewModels.Commands.RelayCommand(TestSql);
            SaveCommand = new ViewModels.Commands.RelayCommand(Dialog);
            TestUserCommand = new ViewModels.Commands.RelayCommand(TestDatabase);

            Serwery = new ObservableCollection<string>();
            BazyDanych = new ObservableCollection<string>();
        }
        /// <summary>
        /// Prefills the controls from a stored string. The collections must exist before
        /// UstawKontrolkiSQL runs, because it adds the parsed server and database to them.
        /// </summary>
        public ParametryPolaczeniaNexoSQLViewModel(string sConnString)
        {
            SetWindowProperties();

            Serwery = new ObservableCollection<string>();
            BazyDanych = new ObservableCollection<string>();

            // The stored string is first passed through Deszyfrujv2, and the parser works on that
            // result.
            UstawKontrolkiSQL(Pomocne.Szyfrowanie.Deszyfrujv2(sConnString));

            DBRefreshCommand = new ViewModels.Commands.RelayCommand(LoadServersJO);
            PodmiotyRefreshCommand = new ViewModels.Commands.RelayCommand(LoadDatabase);
            TestSqlCommand = new ViewModels.Commands.RelayCommand(TestSql);
            SaveCommand = new ViewModels.Commands.RelayCommand(Dialog);
            TestUserCommand = new ViewModels.Commands.RelayCommand(TestDatabase);
        }
        public System.Windows.Input.ICommand DBRefreshCommand { get; set; }
        public System.Windows.Input.ICommand PodmiotyRefreshCommand { get; set; }
        public System.Windows.Input.ICommand TestSqlCommand { get; set; }
        public System.Windows.Input.ICommand TestUserCommand { get; set; }
        public System.Windows.Input.ICommand SaveCommand { get; set; }

        /// <summary>
        /// Builds the string for the chosen server and Podmiot. Example: with Autentykacja true,
        /// SerwerSql "PC1" and Podmiot "Baza", the result is "Integrated Security=SSPI;Persist
        /// Security Info=False;Initial Catalog=Baza;Data Source=PC1". With Autentykacja false,
        /// UserSqlNazwa and UserSqlHaslo go in as User ID and Password.
        /// </summary>
        private string ZrobConnStringNexo()
        {
            string sConnString = "";
            if (Autentykacja == true)
            {
                sConnString = string.Format("Integrated Security=SSPI;Persist Security Info=False;Initial Catalog={0};Data Source={1}", Podmiot.Length > 0 ? Podmiot : "", SerwerSql);
            }
            else
            {
                sConnString = string.Format("Persist Security Info=True;User ID={0};Password={1};Initial Catalog={2};Data Source={3}", UserSqlNazwa, UserSqlHaslo, Podmiot.Length > 0 ? Podmiot : "", SerwerSql);
            }
            return sConnString;
        }
        /// <summary>
        /// Outward form of the string built by ZrobConnStringNexo. For a non-empty Podmiot it gives
        /// the same text as Get_Connection.
        /// </summary>
        public string get_Connection
        {
            get
            {
                return Pomocne.Szyfrowanie.Szyfrujv2(ZrobConnStringNexo());
            }
        }
        /// <summary>
        /// Opens a Telerik callout above the sender element. A type of "podmiot" shows
        /// messagePodmiot, "serwer" shows messageServer, and any other value shows empty content.
        /// </summary>
        public void ShowSpeechBubbles(object sender, string type)
        {
            var callout = new RadCallout
            {
                Background = Brushes.Gray,
                Content = (type == "podmiot" ? messagePodmiot : (type == "serwer" ? messageServer : "")),
                CalloutType = CalloutType.Rectangle,
                ArrowType = CalloutArrowType.Circles
            };

            var settings = new CalloutPopupSettings
            {
                Placement = System.Windows.Controls.Primitives.PlacementMode.Top,
                ShowAnimationDuration = 0.55,
                ShowAnimationEasing = new BounceEase { EasingMode = EasingMode.EaseOut, Bounces = 1, Bounciness = 1 },
                CloseAnimationEasing = new CircleEase { EasingMode = EasingMode.EaseOut },
                CloseAnimationDuration = 0.30,
                ShowAnimationType = Telerik.Windows.Controls.CalloutAnimation.FadeAndScale,
                CloseAnimationType = Telerik.Windows.Controls.CalloutAnimation.FadeAndScale

            };
            CalloutPopupService.Show(callout, sender as FrameworkElement, settings);
        }
        private double _serverBadgeWysokosc;
        private bool _autentykacja;
        private bool _nazwaUseraSqlCzyAktywna;
        private bool _hasloUseraSqlCzyAktywne;
        private int _wybranyIndeksSerwera;
        private int _wybranyIndeksBazyDanych;
        private string _userSqlNazwa;
        private string _userSqlHaslo;
        private string _serwerSql;
        private string _podmiot;
        private double _podmiotBadgeWysokosc;
        private double _leftRadWindow;
        private double _topRadWindow;
        private double _widthRadWindow;
        private double _heightRadWindow;
        private Telerik.Windows.Controls.Badge.BadgeType _serverBadgeType;

        private Telerik.Windows.Controls.Badge.BadgeType _podmiotBadgeType;
        /// <summary>
        /// The user and password fields stay usable only while integrated authentication is off.
        /// The Autentykacja setter does not change these flags, so this must be called after
        /// toggling it.
        /// </summary>
        public void AutentykacjaUstawCzyAktywna()
        {
            NazwaUseraSqlCzyAktywna = !Autentykacja;
            HasloUseraSqlCzyAktywne = !Autentykacja;
        }
        public string Get_Connection
        {
            get
            {
                return Pomocne.Szyfrowanie.Szyfrujv2(ZrobConnStringDB());
            }
        }
        /// <summary>
        /// Same two formats as ZrobConnStringNexo, with Podmiot inserted as it stands.
        /// </summary>
        private string ZrobConnStringDB()
        {
            string sConnString = "";
            if (Autentykacja == true)
            {
                sConnString = string.Format("Integrated Security=SSPI;Persist Security Info=False;Initial Catalog={0};Data Source={1}", Podmiot, SerwerSql);
            }
            else
            {
                sConnString = string.Format("Persist Security Info=True;User ID={0};Password={1};Initial Catalog={2};Data Source={3}", UserSqlNazwa, UserSqlHaslo, Podmiot, SerwerSql);
            }
            return sConnString;
        }
        /// <summary>
        /// The command parameter must be the dialog window. Setting DialogResult to true closes a
        /// window shown with ShowDialog and reports acceptance to its caller.
        /// </summary>
        private void Dialog(object obj)
        {
            Window win = obj as Window;
            win.DialogResult = true;
        }

        /// <summary>
        /// Parses a connection string into the bound properties. The string is split on ';' and
        /// each entry is matched by substring in a fixed order: Password, Integrated Security, User
        /// ID, Initial Catalog, Data Source. Each value is the text after the first '='. Entries
        /// matching none of these, such as Persist Security Info, are ignored. Example: "User
        /// ID=sa;Initial Catalog=Baza" sets UserSqlNazwa to "sa" and adds "Baza" to BazyDanych as
        /// well as setting Podmiot.
        /// </summary>
        public void UstawKontrolkiSQL(string sConnString)
        {
            try
            {
                try
                {
                    // Holds LoadDatabase off so that bindings reacting to the changes below cannot
                    // clear the list while it is being filled.
                    bLadowanie = true;
                    string[] connectionItems = sConnString.Split(new[] { ';' });
                    foreach (string entry in connectionItems)
                    {
                        if (entry.IndexOf("Password", 0) > -1) //Haslo
                        {
                            UserSqlHaslo = entry.Substring(entry.IndexOf("=", 0) + 1);
                        }
                        else
                        if (entry.IndexOf("Integrated Security", 0) > -1) //Czy autentykacja
                        {
                            // A non-empty value after '=' switches to integrated mode. An empty
                            // value selects SQL login and clears both credentials, including a
                            // password parsed from an earlier entry.
                            if (entry.Substring(entry.IndexOf("=", 0) + 1).Length > 0)
                            {
                                Autentykacja = true;
                            }
                            else
                            {
                                Autentykacja = false;
                                UserSqlNazwa = "";
                                UserSqlHaslo = "";
                            }
                            NazwaUseraSqlCzyAktywna = !Autentykacja;
                            HasloUseraSqlCzyAktywne = !Autentykacja;
                        }
                        else
                        if (entry.IndexOf("User ID", 0) > -1) //Nazwa uzytkownika
                        {
                            UserSqlNazwa = entry.Substring(entry.IndexOf("=", 0) + 1);
                        }
                        else
                        if (entry.IndexOf("Initial Catalog", 0) > -1) //Nazwa Bazy Danych
                        {
                            // The parsed database becomes the list's single item, so index 0
                            // selects it in the finally block; the same holds for the server
                            // below.
                            BazyDanych.Add(entry.Substring(entry.IndexOf("=", 0) + 1));
                            Podmiot = entry.Substring(entry.IndexOf("=", 0) + 1);
                        }
                        else
                        if (entry.IndexOf("Data Source", 0) > -1) //Serwer
                        {
                            Serwery.Add(entry.Substring(entry.IndexOf("=", 0) + 1));
                            SerwerSql = entry.Substring(entry.IndexOf("=", 0) + 1);
                        }
                    }
                }
                catch
                {
                }
            }
            finally
            {
                // Runs even after an error, so the selections point at the first item and loading
                // is re-enabled in every case.
                WybranyIndeksSerwera = 0;
                WybranyIndeksBazyDanych = 0;
                bLadowanie = false;
            }

        }
        /// <summary>
        /// Resets the dialog state: badges hidden (height 0) with the Information type, SQL-login
        /// mode, and credential fields enabled.
        /// </summary>
        public void SetWindowProperties()
        {
            ServerBadgeType = BadgeType.Information;
            PodmiotBadgeType = BadgeType.Information;

            ServerBadgeWysokosc = 0;
            PodmiotBadgeWysokosc = 0;
            Autentykacja = false;
            NazwaUseraSqlCzyAktywna = true;
            HasloUseraSqlCzyAktywne = true;
        }

        /// <summary>
        /// Checks the server login alone. ZrobDBConnString("") leaves Initial Catalog empty, so no
        /// particular database has to be reachable.
        /// </summary>
        private void TestSql(object obj)
        {
            Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection())
                {
                    conn.ConnectionString = ZrobDBConnString("");
                    conn.Open();
                    // A badge height of 20 makes the server badge visible; 0 keeps it hidden.
                    ServerBadgeWysokosc = 20;
                    ServerBadgeType = BadgeType.Valid;
                    messageServer = "Nawiązano połączenie z bazą SQL";
                    conn.Close();

                    // After a successful login the database list is refilled. If that reload
                    // fails, LoadDatabase overwrites the server badge with its own error state.
                    LoadDatabase(null);
                }
            }
            catch (Exception ex)
            {
                ServerBadgeWysokosc = 20;
                ServerBadgeType = BadgeType.Error;

                messageServer = "Brak połączenia! " + ex.Message;
            }
            Cursor = System.Windows.Input.Cursors.Arrow;
        }
        /// <summary>
        /// Checks the login against the chosen Podmiot and updates the database badge and message
        /// instead of the server ones.
        /// </summary>
        private void TestDatabase(object obj)
        {
            Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection())
                {
                    conn.ConnectionString = ZrobDBConnString(Podmiot);
                    conn.Open();
                    PodmiotBadgeWysokosc = 20;
                    PodmiotBadgeType = BadgeType.Valid;
                    messagePodmiot = "Połączenie do bazy danych serwera SQL zakończone sukcesem!";
                    conn.Close();
                    // LoadDatabase resets the selection to 0, so the current index is saved first
                    // and restored afterwards. Example: with item 3 selected, the reload sets 0
                    // and the saved 3 is written back.
                    int intDB = WybranyIndeksBazyDanych;
                    LoadDatabase(null);
                    WybranyIndeksBazyDanych = intDB;
                }
            }
            catch (Exception ex)
            {
                PodmiotBadgeWysokosc = 20;
                PodmiotBadgeType = BadgeType.Error;
                messagePodmiot = "Błąd połączenia ..." + ex.Message;
            }
            Cursor = System.Windows.Input.Cursors.Arrow;
        }
        /// <summary>
        /// Rebuilds BazyDanych from the server. It lists online databases from
        /// master.dbo.sysdatabases over one connection, then probes each database over a second
        /// connection. The outer reader stays open while each probe runs, so the probes need their
        /// own connections.
        /// </summary>
        public void LoadDatabase(object obj)
        {
            if (bLadowanie == false)
            {
                Cursor = System.Windows.Input.Cursors.Wait;
                try
                {
                    // The list is cleared before connecting, so a failed connection leaves it
                    // empty.
                    BazyDanych.Clear();
                    {
                        using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(ZrobDBConnString("")))
                        {
                            conn.Open();

                            using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT name FROM master.dbo.sysdatabases WHERE databasepropertyex( name, 'status' ) = 'ONLINE'", conn))
                            using (System.Data.SqlClient.SqlDataReader reader = cmd.ExecuteReader())
                            {
                                string strNazwaBazy;
                                while (reader.Read())
                                {
                                    strNazwaBazy = reader["name"].ToString();
                                    // Each database is opened on its own connection inside the
                                    // inner try, so a database the login cannot open is left out
                                    // and the scan goes on.
                                    using (SqlConnection myConn = new SqlConnection(ZrobTestConnString(strNazwaBazy)))
                                    {
                                        try
                                        {
                                            myConn.Open();
                                            using (SqlCommand myCommand = new SqlCommand("SELECT Name, VersionMajor, VersionMinor, VersionBuild, VersionRevision FROM InsLauncher.InstalledProducts", myConn))
                                            {
                                                using (SqlDataReader myReader = myCommand.ExecuteReader())
                                                {
                                                    while (myReader.Read())
                                                    {
                                                        // The name is added once for every row named Nexo. A
                                                        // Name value that cannot be cast to string throws
                                                        // into the inner catch, which skips the rest of that
                                                        // database.
                                                        if ((string)myReader["Name"] == "Nexo")
                                                        {
                                                            BazyDanych.Add(strNazwaBazy);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ServerBadgeWysokosc = 20;
                    ServerBadgeType = BadgeType.Error;
                    messageServer = "Brak połączenia! " + ex.Message;
                }
                finally
                {
                    // With an empty list the selected index is left as it was.
                    if (BazyDanych.Count > 0) WybranyIndeksBazyDanych = 0;
                }
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        /// <summary>
        /// Same formats as ZrobConnStringDB but with the catalog given by the caller. An empty
        /// argument produces "Initial Catalog=;", which names no database.
        /// </summary>
        private string ZrobDBConnString(string strDatabase)
        {
            string sConnString = "";

            if (Autentykacja == true)
            {
                sConnString = string.Format("Integrated Security=SSPI;Persist Security Info=False;Initial Catalog={0};Data Source={1}", strDatabase, SerwerSql);
            }
            else
            {
                sConnString = string.Format("Persist Security Info=True;User ID={0};Password={1};Initial Catalog={2};Data Source={3}", UserSqlNazwa, UserSqlHaslo, strDatabase, SerwerSql);
            }

            return sConnString;
        }
        /// <summary>
        /// Builds the per-database probe string. In integrated mode it uses "Integrated
        /// Security=True" and trims spaces from SerwerSql. In SQL-login mode it matches
        /// ZrobDBConnString.
        /// </summary>
        private string ZrobTestConnString(string strDatabase)
        {
            string sConnString = "";

            if (Autentykacja == true)
            {
                sConnString = string.Format("Integrated Security=True;Initial Catalog={0};Data Source={1}", strDatabase, SerwerSql.Trim());
            }
            else
            {
                sConnString = string.Format("Persist Security Info=True;User ID={0};Password={1};Initial Catalog={2};Data Source={3}", UserSqlNazwa, UserSqlHaslo, strDatabase, SerwerSql);
            }

            return sConnString;
        }
        /// <summary>
        /// Fills Serwers from SqlDataSourceEnumerator and clears the database list. Errors are
        /// swallowed, leaving whatever was added, and the cursor is restored in finally.
        /// </summary>
        private void LoadServers(object obj)
        {
            try
            {
                Cursor = System.Windows.Input.Cursors.Wait;
                Serwery.Clear();
                BazyDanych.Clear();
                System.Data.DataTable dt = SqlDataSourceEnumerator.Instance.GetDataSources();
                // Each row becomes ServerName\InstanceName, or ServerName alone for a default
                // instance. GetDataSources queries the network and can take several seconds.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    System.Data.DataRow dr = dt.Rows[i];
                    Serwery.Add(dr["ServerName"]?.ToString() + (string.IsNullOrEmpty(dr["InstanceName"]?.ToString()) ? "" : "\\" + dr["InstanceName"]));
                }
                WybranyIndeksSerwera = 0;
            }
            catch (Exception)
            {

            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
        /// <summary>
        /// Fills Serwery with the SQL Server instances installed on this machine, as read from the
        /// registry. Unlike LoadServers it sees only local instances.
        /// </summary>
        private void LoadServersJO(object obj)
        {
            try
            {
                Cursor = System.Windows.Input.Cursors.Wait;
                Serwery.Clear();
                BazyDanych.Clear();

                // Reads InstalledInstances under HKLM\SOFTWARE\Microsoft\Microsoft SQL Server in
                // the given registry view. The default instance MSSQLSERVER maps to the bare
                // machine name, and other instances map to MACHINE\NAME. Example: on PC1 with
                // instances {"MSSQLSERVER","SQLEXPRESS"}, it adds "PC1" and "PC1\SQLEXPRESS".
                Action<RegistryView> tryAddInstances = view =>
                {
                    try
                    {
                        using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view).OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server"))
                        {
                            if (baseKey != null)
                            {
                                var instances = (string[])baseKey.GetValue("InstalledInstances");
                                if (instances != null)
                                {
                                    foreach (var entry in instances)
                                    {
                                        string serwer = entry == "MSSQLSERVER" ? Environment.MachineName : Environment.MachineName + "\\" + entry;
                                        // Both views can list the same instance, so the Contains
                                        // check keeps each name once.
                                        if (!Serwery.Contains(serwer)) Serwery.Add(serwer);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in one view is only written to the console, so the other view
                        // is still tried.
                        Console.WriteLine(string.Format("Error accessing registry view {0}: {1}", view, ex.Message));
                    }
                };


                // Try for 32-bit registry view
                tryAddInstances(RegistryView.Registry32);

                // Try for 64-bit registry view
                tryAddInstances(RegistryView.Registry64);

                // The first server is selected even when the list stayed empty.
                WybranyIndeksSerwera = 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected error: " + ex.Message);
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every caller passes the property name explicitly, so the CallerMemberName default is not
        /// used in the shown code.
        /// </summary>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyname = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
        /// <summary>
        /// Also sets IsEnabledAutentykacja to the opposite value, so the two stay inverse whenever
        /// this setter is used.
        /// </summary>
        public bool Autentykacja
        {
            get
            {
                return _autentykacja;
            }

            set
            {
                _autentykacja = value;
                IsEnabledAutentykacja = !value;
                OnPropertyChanged("Autentykacja");
            }
        }
        public bool NazwaUseraSqlCzyAktywna
        {
            get
            {
                return _nazwaUseraSqlCzyAktywna;
            }

            set
            {
                _nazwaUseraSqlCzyAktywna = value;
                OnPropertyChanged("NazwaUseraSqlCzyAktywna");
            }
        }
        public bool HasloUseraSqlCzyAktywne
        {
            get
            {
                return _hasloUseraSqlCzyAktywne;
            }

            set
            {
                _hasloUseraSqlCzyAktywne = value;
                OnPropertyChanged("HasloUseraSqlCzyAktywne");
            }
        }
        public int WybranyIndeksSerwera
        {
            get
            {
                return _wybranyIndeksSerwera;
            }

            set
            {
                _wybranyIndeksSerwera = value;
                OnPropertyChanged("WybranyIndeksSerwera");
            }
        }
        /// <summary>
        /// Negative values, such as -1 when a bound list loses its selection, are stored but raise
        /// no notification.
        /// </summary>
        public int WybranyIndeksBazyDanych
        {
            get
            {
                return _wybranyIndeksBazyDanych;
            }

            set
            {
                _wybranyIndeksBazyDanych = value;
                if (value >= 0) { OnPropertyChanged("WybranyIndeksBazyDanych"); }
            }
        }
        public string UserSqlNazwa
        {
            get
            {
                return _userSqlNazwa;
            }

            set
            {
                _userSqlNazwa = value;
                OnPropertyChanged("UserSqlNazwa");
            }
        }
        public string UserSqlHaslo
        {
            get
            {
                return _userSqlHaslo;
            }

            set
            {
                _userSqlHaslo = value;
                OnPropertyChanged("UserSqlHaslo");
            }
        }
        public string SerwerSql
        {
            get
            {
                return _serwerSql;
            }

            set
            {
                _serwerSql = value;
                OnPropertyChanged("SerwerSql");
            }
        }
        public string Podmiot
        {
            get
            {
                return _podmiot;
            }

            set
            {
                _podmiot = value;
                OnPropertyChanged("Podmiot");
            }
        }
        public double ServerBadgeWysokosc
        {
            get
            {
                return _serverBadgeWysokosc;
            }

            set
            {
                _serverBadgeWysokosc = value;
                OnPropertyChanged("ServerBadgeWysokosc");
            }
        }
        public double PodmiotBadgeWysokosc
        {
            get
            {
                return _podmiotBadgeWysokosc;
            }

            set
            {
                _podmiotBadgeWysokosc = value;
                OnPropertyChanged("PodmiotBadgeWysokosc");
            }
        }
        /// <summary>
        /// Notifying properties for the window's position and size.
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
                OnPropertyChanged("LeftRadWindow");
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
                OnPropertyChanged("TopRadWindow");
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
                OnPropertyChanged("WidthRadWindow");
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
                OnPropertyChanged("HeightRadWindow");
            }
        }
        public Telerik.Windows.Controls.Badge.BadgeType ServerBadgeType
        {
            get
            {
                return _serverBadgeType;
            }

            set
            {
                _serverBadgeType = value;
                OnPropertyChanged("ServerBadgeType");
            }
        }
        public Telerik.Windows.Controls.Badge.BadgeType PodmiotBadgeType
        {
            get
            {
                return _podmiotBadgeType;
            }

            set
            {
                _podmiotBadgeType = value;
                OnPropertyChanged("PodmiotBadgeType");
            }
        }
        
        /// <summary>
        /// Each long operation sets this to Wait before its work and to Arrow after it, whether it
        /// succeeds or fails.
        /// </summary>
        public System.Windows.Input.Cursor Cursor
        {
            get
            {
                return _cursor;
            }
            set
            {
                _cursor = value;
                OnPropertyChanged("Cursor");
            }
        }

        /// <summary>
        /// Backing field for IsEnabledAutentykacja, which the Autentykacja setter writes as its
        /// inverse.
        /// </summary>
        private bool _isEnabled;
        public bool IsEnabledAutentykacja
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabledAutentykacja");
            }
        }
    }
}
