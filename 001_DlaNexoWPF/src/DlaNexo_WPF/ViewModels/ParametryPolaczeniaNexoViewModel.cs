/*
 * Backs a window that edits the connection settings for a Nexo database: the SQL server, the
 * database (podmiot), SQL or Windows authentication, and an optional automatic login for one Nexo
 * user. Data comes in through the second constructor, which parses a saved connection string and
 * an "ID|Name|Password" user string. It goes out through get_Connection and get_User, which
 * rebuild those strings from the current properties. Commands let the view list servers, list the
 * databases that contain Nexo, and test the SQL connection and the user login. Results are
 * reported through the badge properties and the message fields that ShowSpeechBubbles displays,
 * while bLadowanie stays set during loading so that LoadDatabase leaves Podmioty alone.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Badge;

namespace DlaNexo_WPF.ViewModels
{
    public class ParametryPolaczeniaNexoViewModel : INotifyPropertyChanged
    {
        private Cursor _cursor;
        /// <summary>
        /// Plain fields without change notification. ShowSpeechBubbles reads the one matching its
        /// type argument at the moment it is called, so a bubble shows the text of the latest test,
        /// load or copy.
        /// </summary>
        public string messageServer;
        public string messagePodmiot;
        public string messageBinaria;
        /// <summary>
        /// Private auto-properties used as backing stores for the public collection properties
        /// below; only the public setters raise PropertyChanged.
        /// </summary>
        private ObservableCollection<string> _serwery { get; set; }
        private ObservableCollection<string> _podmioty { get; set; }
        private ObservableCollection<Pomocne.MyUserComboBoxList> _uzytkownicy { get; set; }

        private bool _autentykacja;
        private bool _automatycznyLogin;
        private bool _testUserCzyAktywny;
        private bool _nazwaUseraCzyAktywna;
        private bool _hasloUseraCzyAktywne;
        private bool _nazwaUseraSqlCzyAktywna;
        private bool _hasloUseraSqlCzyAktywne;

        /// <summary>
        /// Replacing a collection raises PropertyChanged, while adding or clearing items relies on
        /// ObservableCollection's own notifications, which is how every method here changes them.
        /// </summary>
        public ObservableCollection<string> Serwery
        {
            get { return _serwery; }
            set
            {
                _serwery = value;
                OnPropertyChanged("Serwery");
            }
        }


        public ObservableCollection<string> Podmioty
        {
            get { return _podmioty; }
            set
            {
                _podmioty = value;
                OnPropertyChanged("Podmioty");
            }
        }

        public ObservableCollection<Pomocne.MyUserComboBoxList> Uzytkownicy
        {
            get { return _uzytkownicy; }
            set
            {
                _uzytkownicy = value;
                OnPropertyChanged("Uzytkownicy");
            }
        }


        /// <summary>
        /// Selected indices for the server, database and user lists. UstawKontrolkiSQL and
        /// LoadServers set them to 0 even when the list is empty, while LoadDatabase does so only
        /// when it found databases.
        /// </summary>
        private int _wybranyIndeksSerwera;
        private int _wybranyIndeksPodmiotu;
        private int _wybranyIndeksUzytkownika;
        /// <summary>
        /// True means Windows authentication, so the builders emit Integrated Security instead of
        /// User ID and Password. Setting it does not update the enabled flags;
        /// AutentykacjaUstawCzyAktywna does that.
        /// </summary>
        public bool Autentykacja
        {
            get { return _autentykacja; }
            set
            {
                _autentykacja = value;
                OnPropertyChanged("Autentykacja");
            }
        }

        public bool TestUserCzyAktywny
        {
            get { return _testUserCzyAktywny; }
            set
            {
                _testUserCzyAktywny = value;
                OnPropertyChanged("TestUserCzyAktywny");
            }
        }

        public bool HasloUseraCzyAktywne
        {
            get { return _hasloUseraCzyAktywne; }
            set
            {
                _hasloUseraCzyAktywne = value;
                OnPropertyChanged("HasloUseraCzyAktywne");
            }
        }

        public bool NazwaUseraCzyAktywna
        {
            get { return _nazwaUseraCzyAktywna; }
            set
            {
                _nazwaUseraCzyAktywna = value;
                OnPropertyChanged("NazwaUseraCzyAktywna");
            }
        }

        public bool NazwaUseraSqlCzyAktywna
        {
            get { return _nazwaUseraSqlCzyAktywna; }
            set
            {
                _nazwaUseraSqlCzyAktywna = value;
                OnPropertyChanged("NazwaUseraSqlCzyAktywna");
            }
        }

        public bool HasloUseraSqlCzyAktywne
        {
            get { return _hasloUseraSqlCzyAktywne; }
            set
            {
                _hasloUseraSqlCzyAktywne = value;
                OnPropertyChanged("HasloUseraSqlCzyAktywne");
            }
        }

        /// <summary>
        /// When true, ZrobGetUser writes out the selected user. As with Autentykacja, the dependent
        /// enabled flags change only when AutomatycznyLoginUstawCzyAktywny is called.
        /// </summary>
        public bool AutomatycznyLogin
        {
            get { return _automatycznyLogin; }
            set
            {
                _automatycznyLogin = value;
                OnPropertyChanged("AutomatycznyLogin");
            }
        }

        public int WybranyIndeksSerwera
        {
            get { return _wybranyIndeksSerwera; }
            set
            {
                _wybranyIndeksSerwera = value;
                OnPropertyChanged("WybranyIndeksSerwera");
            }
        }

        public int WybranyIndeksPodmiotu
        {
            get { return _wybranyIndeksPodmiotu; }
            set
            {
                _wybranyIndeksPodmiotu = value;
                OnPropertyChanged("WybranyIndeksPodmiotu");
            }
        }

        public int WybranyIndeksUzytkownika
        {
            get { return _wybranyIndeksUzytkownika; }
            set
            {
                _wybranyIndeksUzytkownika = value;
                OnPropertyChanged("WybranyIndeksUzytkownika");
            }
        }

        public string HasloUsera
        {
            get { return _hasloUsera; }
            set
            {
                _hasloUsera = value;
                OnPropertyChanged("HasloUsera");
            }
        }

        /// <summary>
        /// Returns the ZrobConnStringNexo result passed through Pomocne.Szyfrowanie.Szyfrujv2. The
        /// second constructor passes its sConnString through Deszyfrujv2 and then parses it in this
        /// same key=value format.
        /// </summary>
        public string get_Connection
        {
            get { return Pomocne.Szyfrowanie.Szyfrujv2(ZrobConnStringNexo()); }
        }

        /// <summary>
        /// Same for the user string from ZrobGetUser, which is empty when AutomatycznyLogin is off.
        /// </summary>
        public string get_User
        {
            get { return Pomocne.Szyfrowanie.Szyfrujv2(ZrobGetUser()); }
        }

        /// <summary>
        /// bZmianPodmiotu becomes true once LoadDatabase has run and nothing here clears it again.
        /// bLadowanie is true while UstawKontrolkiSQL or UstawKontrolkiUsera runs, and LoadDatabase
        /// returns at once while it is set.
        /// </summary>
        private bool bZmianPodmiotu = false;
        private bool bLadowanie = false;

        private bool _isBusy;

        /// <summary>
        /// Only TestSql sets this, around its connection attempt.
        /// </summary>
        public bool IsBusyIndicator
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusyIndicator");
            }
        }

        /// <summary>
        /// Starts with empty lists and the defaults from SetWindowProperties, for a window that has
        /// no saved settings to show.
        /// </summary>
        public ParametryPolaczeniaNexoViewModel()
        {
            SetWindowProperties();
            DBRefreshCommand = new ViewModels.Commands.RelayCommand(LoadServers);
            PodmiotyRefreshCommand = new ViewModels.Commands.RelayCommand(LoadDatabase);
            TestSqlCommand = new ViewModels.Commands.RelayCommand(TestSql);
            TestUserCommand = new ViewModels.Commands.RelayCommand(TestUser);
            Serwery = new ObservableCollection<string>();
            Podmioty = new ObservableCollection<string>();
            Uzytkownicy = new ObservableCollection<Pomocne.MyUserComboBoxList>();
            IsBusyIndicator = false;
        }
        /// <summary>
        /// The collections must exist before UstawKontrolkiSQL and UstawKontrolkiUsera run, because
        /// both add items to them. SetWindowProperties must run first so that the parsed values
        /// overwrite its defaults and not the reverse. radUzytkownicy is enabled or disabled to
        /// match the saved login, and its Items count decides whether the saved user is added.
        /// </summary>
        public ParametryPolaczeniaNexoViewModel(string sConnString, string sUserLogin,
            ref RadComboBox radUzytkownicy)
        {
            Serwery = new ObservableCollection<string>();
            Podmioty = new ObservableCollection<string>();
            Uzytkownicy = new ObservableCollection<Pomocne.MyUserComboBoxList>();

            SetWindowProperties();
            UstawKontrolkiSQL(Pomocne.Szyfrowanie.Deszyfrujv2(sConnString));
            UstawKontrolkiUsera(Pomocne.Szyfrowanie.Deszyfrujv2(sUserLogin), ref radUzytkownicy);

            DBRefreshCommand = new ViewModels.Commands.RelayCommand(LoadServers);
            PodmiotyRefreshCommand = new ViewModels.Commands.RelayCommand(LoadDatabase);
            TestSqlCommand = new ViewModels.Commands.RelayCommand(TestSql);
            TestUserCommand = new ViewModels.Commands.RelayCommand(TestUser);
            IsBusyIndicator = false;
        }

        /// <summary>
        /// Each command is built with RelayCommand's Action&lt;object&gt; constructor and no
        /// predicate, so CanExecute is always true.
        /// </summary>
        public ICommand DBRefreshCommand { get; set; }
        public ICommand PodmiotyRefreshCommand { get; set; }
        public ICommand TestSqlCommand { get; set; }
        public ICommand TestUserCommand { get; set; }

        /// <summary>
        /// Opens a Telerik callout above sender. A type of "podmiot" picks messagePodmiot, "serwer"
        /// picks messageServer, and any other value picks messageBinaria. If sender is not a
        /// FrameworkElement, the cast passes null as the placement target.
        /// </summary>
        public void ShowSpeechBubbles(object sender, string type)
        {
            RadCallout callout = new RadCallout()
            {
                Background = Brushes.Gray,
                Content = (type == "podmiot" ? messagePodmiot :
                            (type == "serwer" ? messageServer : messageBinaria)),
                CalloutType = CalloutType.Rectangle,
                ArrowType = CalloutArrowType.Triangle
            };

            // Specify the settings of the popup that will be opened
            CalloutPopupSettings settings = new CalloutPopupSettings()
            {
                Placement = System.Windows.Controls.Primitives.PlacementMode.Top,
                ShowAnimationDuration = 0.55,
                ShowAnimationEasing = new BounceEase()
                {
                    EasingMode = EasingMode.EaseOut,
                    Bounces = 1,
                    Bounciness = 1
                },
                CloseAnimationEasing = new CircleEase() { EasingMode = EasingMode.EaseOut },
                CloseAnimationDuration = 0.3,
                ShowAnimationType = CalloutAnimation.Fade | CalloutAnimation.Scale,
                CloseAnimationType = CalloutAnimation.Fade | CalloutAnimation.Scale
            };
            CalloutPopupService.Show(callout, (sender as FrameworkElement), settings);
        }

        /// <summary>
        /// The user name and password inputs follow the automatic-login checkbox. The test button
        /// also needs bZmianPodmiotu, so it stays disabled here until a database list has been
        /// loaded.
        /// </summary>
        public void AutomatycznyLoginUstawCzyAktywny()
        {
            NazwaUseraCzyAktywna = AutomatycznyLogin;
            HasloUseraCzyAktywne = AutomatycznyLogin;
            TestUserCzyAktywny = AutomatycznyLogin && bZmianPodmiotu;

        }

        /// <summary>
        /// SQL user and password inputs are enabled only for SQL authentication, that is, when
        /// Autentykacja is false.
        /// </summary>
        public void AutentykacjaUstawCzyAktywna()
        {
            NazwaUseraSqlCzyAktywna = !Autentykacja;
            HasloUseraSqlCzyAktywne = !Autentykacja;

        }

        /// <summary>
        /// Parses "key=value" pairs separated by ';'. Keys are matched by substring,
        /// case-sensitively, in the order Password, Integrated Security, User ID, Initial Catalog,
        /// Data Source, and other keys such as Persist Security Info are ignored. For example,
        /// "Integrated Security=SSPI;Initial Catalog=Firma;Data Source=SRV\SQL" sets Autentykacja
        /// true, adds "Firma" to Podmioty and "SRV\SQL" to Serwery, and makes them Podmiot and
        /// SerwerSql.
        /// </summary>
        public void UstawKontrolkiSQL(string sConnString)
        {
            try
            {
                bLadowanie = true;
                string[] keyValues = sConnString.Split(new[] { ';' });
                foreach (string keyValue in keyValues)
                {
                    if (keyValue.IndexOf("Password", 0) > -1)
                    {
                        // The value is everything after the first '=', so a value that itself
                        // contains '=' keeps it.
                        UserSqlHaslo = keyValue.Substring(keyValue.IndexOf("=") + 1);
                    }
                    else if (keyValue.IndexOf("Integrated Security", 0) > -1)
                    {
                        // Any non-empty value turns on Windows authentication. An empty value
                        // turns it off and clears the SQL credentials read so far.
                        if (keyValue.Substring(keyValue.IndexOf("=") + 1).Length > 0)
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
                    else if (keyValue.IndexOf("User ID", 0) > -1)
                    {
                        UserSqlNazwa = keyValue.Substring(keyValue.IndexOf("=") + 1);
                    }
                    else if (keyValue.IndexOf("Initial Catalog", 0) > -1)
                    {
                        // When called from the second constructor the lists start empty, so index
                        // 0 set in finally selects exactly these parsed entries.
                        Podmioty.Add(keyValue.Substring(keyValue.IndexOf("=") + 1));
                        Podmiot = (keyValue.Substring(keyValue.IndexOf("=") + 1));
                    }
                    else if (keyValue.IndexOf("Data Source", 0) > -1)
                    {
                        Serwery.Add(keyValue.Substring(keyValue.IndexOf("=") + 1));
                        SerwerSql = keyValue.Substring(keyValue.IndexOf("=") + 1);
                    }
                }
            }
            catch
            {
                // ignored
            }
            finally
            {
                // Runs even after a parse failure, keeping whatever values were assigned before
                // the exception, and releases the bLadowanie guard.
                WybranyIndeksSerwera = 0;
                WybranyIndeksPodmiotu = 0;
                bLadowanie = false;
            }
        }

        /// <summary>
        /// sUserLogin has the "ID|Name|Password" form that ZrobGetUser builds, and an empty string
        /// means no automatic login and disables the user controls. For "5|Admin|abc", a user with
        /// ID 5 and name Admin is added if the combo box has no items, HasloUsera becomes "abc",
        /// and the item with ID 5 becomes WybranyUser. A null string throws before any flag is set
        /// and ends in the catch.
        /// </summary>
        public void UstawKontrolkiUsera(string sUserLogin, ref RadComboBox radUzytkownicy)
        {
            try
            {
                bLadowanie = true;
                if (sUserLogin.Length > 0)
                {
                    string[] values = sUserLogin.Split('|');

                    AutomatycznyLogin = true;
                    radUzytkownicy.IsEnabled = true;
                    HasloUseraCzyAktywne = true;
                    TestUserCzyAktywny = true;

                    // If the combo box already has items nothing is added, and First below throws
                    // when none has that ID. The catch swallows that, as it does fewer than three
                    // parts or a non-numeric ID, and assignments made earlier stay.
                    if (radUzytkownicy.Items.Count == 0)
                    {
                        Uzytkownicy.Add(new Pomocne.MyUserComboBoxList() { ID = Convert.ToInt32(values[0]), Name = values[1] });
                    }

                    HasloUsera = values[2];

                    // WybranyUser is assigned inside the IndexOf call, so the selected user and
                    // its index are set together.
                    WybranyIndeksUzytkownika = Uzytkownicy.IndexOf(WybranyUser = Uzytkownicy.First(x => x.ID == Convert.ToInt32(values[0])));

                }
                else
                {
                    AutomatycznyLogin = false;
                    radUzytkownicy.IsEnabled = false;
                    HasloUseraCzyAktywne = false;
                    TestUserCzyAktywny = false;
                }
            }
            catch
            {
                // ignored
            }
            finally
            {
                bLadowanie = false;
            }
        }

        /// <summary>
        /// Hides both badges (height 0, type None), clears the SQL password, turns off Windows
        /// authentication and automatic login, and enables only the SQL credential inputs. Server,
        /// database, SQL user name and the lists are left as they are.
        /// </summary>
        public void SetWindowProperties()
        {
            UserSqlHaslo = string.Empty;
            ServerBadgeType = BadgeType.None;
            PodmiotBadgeType = BadgeType.None;
            ServerBadgeWysokosc = 0;
            PodmiotBadgeWysokosc = 0;

            Autentykacja = false;
            AutomatycznyLogin = false;

            NazwaUseraCzyAktywna = false;
            HasloUseraCzyAktywne = false;
            NazwaUseraSqlCzyAktywna = true;
            HasloUseraSqlCzyAktywne = true;
        }

        /// <summary>
        /// Starts a Nexo Sfera session with the current SQL settings, gets the login of WybranyUser
        /// in the selected database and checks HasloUsera against it. Every outcome sets the
        /// podmiot badge to height 20 with Success or Error and fills messagePodmiot, including an
        /// exception such as one from a null WybranyUser. ZakonczSfere runs in finally whether or
        /// not starting succeeded.
        /// </summary>
        private void TestUser(object obj)
        {
            Cursor = Cursors.Wait;
            try
            {
                NexoHelperClass.Core.NexoHelperClass.UruchomSfere(SerwerSql, Podmiot, Autentykacja, UserSqlNazwa, UserSqlHaslo);

                if (NexoHelperClass.Core.NexoHelperClass.CzySferaUruchomiona())
                {

                    // DajLoginDla gets the connection string for the same server and database the
                    // session was started with.
                    string sLogin = Pomocne.Nexo.DajLoginDla(WybranyUser.ID, ZrobConnStringNexo());
                    bool bCzyIstnieje = NexoHelperClass.Core.NexoHelperClass.Sfera.SprawdzHaslo(sLogin, HasloUsera);

                    if (!bCzyIstnieje)
                    {
                        PodmiotBadgeWysokosc = 20;
                        PodmiotBadgeType = BadgeType.Error;
                        messagePodmiot = $"Błąd logowania!\nSprawdź czy jest poprawna nazwa użytkownika i hasło.\nCzy nie jest włączony Capslock.";

                    }
                    else
                    {
                        PodmiotBadgeWysokosc = 20;
                        PodmiotBadgeType = BadgeType.Success;
                        messagePodmiot = $"Logowanie do podmiotu zakończone sukcesem!";
                    }
                }
                else
                {
                    PodmiotBadgeWysokosc = 20;
                    PodmiotBadgeType = BadgeType.Error;
                    messagePodmiot = $"Błąd logowania - Sfera nie jest uruchomiona!\nSprawdź czy jest poprawna nazwa użytkownika SQL i hasło.\nCzy Podano poprawny serwer SQL i podmiot.";

                }
            }
            catch (Exception ex)
            {
                PodmiotBadgeWysokosc = 20;
                PodmiotBadgeType = BadgeType.Error;
                messagePodmiot = $"Błąd logowania!\n{ex.Message}";
            }
            finally
            {
                NexoHelperClass.Core.NexoHelperClass.ZakonczSfere();
            }
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Opens and closes a connection with an empty Initial Catalog, so only the server and
        /// credentials are exercised. Success or the exception message goes to the server badge and
        /// messageServer, and the cursor and busy indicator are reset after the catch.
        /// </summary>
        private void TestSql(object obj)
        {
            IsBusyIndicator = true;
            Cursor = Cursors.Wait;
            try
            {
                using (SqlConnection conn = new SqlConnection())
                {
                    conn.ConnectionString = ZrobDBConnString("");
                    conn.Open();
                    ServerBadgeWysokosc = 20;
                    ServerBadgeType = BadgeType.Success;
                    messageServer = "Nawiązano połączenie z bazą SQL";
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                ServerBadgeWysokosc = 20;
                ServerBadgeType = BadgeType.Error;
                messageServer = "Brak połączenia! " + ex.Message;
            }
            Cursor = Cursors.Arrow;
            IsBusyIndicator = false;
        }

        /// <summary>
        /// Builds a connection string for the current Podmiot, asks Pomocne.Nexo.DajDeploymentName
        /// for a folder and passes it to KopiowanieBinariow.Kopiuj. The result or exception message
        /// goes to messageBinaria, which ShowSpeechBubbles shows for any type other than "podmiot"
        /// or "serwer". A null Podmiot throws at Length and ends in the catch.
        /// </summary>
        public void PobierzDLL(object obj)
        {
            try
            {
                string DBConnString = ZrobDBConnString(Podmiot);
                string folder = Pomocne.Nexo.DajDeploymentName((Podmiot.Length > 0 ? Podmiot : ""),
                    DBConnString);
                KopiowanieBinariow.Kopiuj(folder);

                messageBinaria = "Proces kopiowania zakończono.";
            }
            catch (Exception ex)
            {
                messageBinaria = "Nie można dostosować, ponieważ: \n\n" + ex.Message;
            }
        }

        /// <summary>
        /// Lists ONLINE databases from master, then opens each and keeps those whose
        /// InsLauncher.InstalledProducts has a row named "Nexo". A database without that table, or
        /// one that cannot be opened, fails the inner try and is skipped.
        /// </summary>
        public void LoadDatabase(object obj)
        {
            // While bLadowanie is set, the call returns without touching Podmioty, the badges or
            // the cursor.
            if (!bLadowanie)
            {
                Cursor = Cursors.Wait;
                try
                {
                    // Cleared first, so a failure leaves the list empty or only partly filled.
                    Podmioty.Clear();

                    using (SqlConnection masterConn = new SqlConnection(ZrobDBConnString("")))
                    {
                        masterConn.Open();

                        using (SqlCommand sqlCommand = new SqlCommand(
                            "SELECT name FROM master.dbo.sysdatabases WHERE databasepropertyex( name, 'status' ) = 'ONLINE'",
                            masterConn))
                        {
                            using (SqlDataReader reader = sqlCommand.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    string sBase = reader["name"].ToString();

                                    // Each candidate is opened on its own connection while the
                                    // master reader stays open, and ZrobTestConnString puts the
                                    // candidate's name in Initial Catalog.
                                    using (SqlConnection conn = new SqlConnection(ZrobTestConnString(sBase)))
                                    {
                                        //Dodatkowe sprawdzenie czy baza zawiera Nexo
                                        try
                                        {
                                            conn.Open();
                                            using (SqlCommand command = new SqlCommand("SELECT Name, VersionMajor, VersionMinor, VersionBuild, VersionRevision FROM InsLauncher.InstalledProducts", conn))
                                            {
                                                using (SqlDataReader dataReader = command.ExecuteReader())
                                                {
                                                    while (dataReader.Read())
                                                    {
                                                        // Each row named "Nexo" adds the database, so
                                                        // several such rows add it several times. A NULL
                                                        // Name makes the cast throw, which skips the rest of
                                                        // that database.
                                                        if ((string)dataReader["Name"] == "Nexo")
                                                        {
                                                            Podmioty.Add(sBase);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                catch (Exception ex)
                {
                    // Reached when master cannot be opened or queried; the error goes to the
                    // server badge, not the podmiot one.
                    ServerBadgeWysokosc = 20;
                    ServerBadgeType = BadgeType.Error;
                    messageServer = "Brak połączenia! " + ex.Message;
                }
                finally
                {
                    // bZmianPodmiotu is set even after a failure, which lets
                    // AutomatycznyLoginUstawCzyAktywny enable the user test.
                    if (Podmioty.Count > 0) WybranyIndeksPodmiotu = 0;
                    bZmianPodmiotu = true;
                }
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// The two builders give the same string for SQL authentication and differ only for Windows
        /// authentication: this one emits Integrated Security=SSPI with Persist Security
        /// Info=False, and ZrobTestConnString emits Integrated Security=True. Both read the
        /// _autentykacja field directly. With SQL authentication, user u, password p, database D
        /// and server S, the result is "Persist Security Info=True;User ID=u;Password=p;Initial
        /// Catalog=D;Data Source=S".
        /// </summary>
        private string ZrobDBConnString(string strDatabase)
        {
            string s = "";
            if (_autentykacja)
            {
                s = $"Integrated Security=SSPI;Persist Security Info=False;Initial Catalog={strDatabase};Data Source={SerwerSql}";
            }
            else
            {
                s = $"Persist Security Info=True;User ID={UserSqlNazwa};Password={UserSqlHaslo};Initial Catalog={strDatabase};Data Source={SerwerSql}";
            }
            return s;
        }
        private string ZrobTestConnString(string strDatabase)
        {
            string s = "";
            if (_autentykacja)
            {
                s = $"Integrated Security=True;Initial Catalog={strDatabase};Data Source={SerwerSql}";
            }
            else
            {
                s = $"Persist Security Info=True;User ID={UserSqlNazwa};Password={UserSqlHaslo};Initial Catalog={strDatabase};Data Source={SerwerSql}";
            }
            return s;
        }

        /// <summary>
        /// SqlDataSourceEnumerator broadcasts on the network for SQL instances. Each entry is
        /// "ServerName\InstanceName", and a default instance, whose InstanceName is empty, is
        /// listed as ServerName alone. Podmioty is cleared because it belonged to the previous
        /// server. Errors leave the list as far as it was filled.
        /// </summary>
        private void LoadServers(object obj)
        {
            try
            {
                Cursor = Cursors.Wait;
                Serwery.Clear();
                Podmioty.Clear();

                // GetDataSources is synchronous and waits for replies from the network, so the
                // calling thread is held until it returns.
                DataTable dataTable = SqlDataSourceEnumerator.Instance.GetDataSources();

                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    Serwery.Add(dataTable.Rows[i]["ServerName"]?.ToString() + (string.IsNullOrEmpty(dataTable.Rows[i]["InstanceName"]?.ToString()) ? "" : "\\" +
                                        dataTable.Rows[i]["InstanceName"]?.ToString()));
                }
                // Set even when no server was found.
                WybranyIndeksSerwera = 0;
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }


        /// <summary>
        /// Reads Nexo users not in the recycle bin from the selected database into Uzytkownicy.
        /// Here TestUserCzyAktywny follows AutomatycznyLogin alone, without the bZmianPodmiotu
        /// condition used by AutomatycznyLoginUstawCzyAktywny.
        /// </summary>
        public void LoadUsers(ref RadComboBox radUzytkownicy)
        {
            TestUserCzyAktywny = AutomatycznyLogin;

            string sqlCommand = @"SELECT Osoba_Id AS [IdUser], Nazwa AS [NazwaUser] FROM ModelDanychContainer.Uzytkownicy WHERE IsInRecycleBin = 0";

            // Cleared before connecting, so a failed read leaves the list empty and the error on
            // the podmiot badge.
            Uzytkownicy.Clear();
            try
            {
                using (SqlConnection conn = new SqlConnection(ZrobConnStringNexo()))
                {
                    conn.Open();

                    using (SqlCommand command = new SqlCommand(sqlCommand, conn))
                    {
                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                // A row whose ID cannot be converted is skipped on its own.
                                // "idUser" still finds the [IdUser] alias because SqlDataReader
                                // falls back to a case-insensitive column name match.
                                try
                                {
                                    Uzytkownicy.Add(new Pomocne.MyUserComboBoxList()
                                    { ID = Convert.ToInt32(dataReader["idUser"]), Name = Convert.ToString(dataReader["NazwaUser"]) });
                                }
                                catch
                                {
                                    // ignored
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PodmiotBadgeWysokosc = 20;
                PodmiotBadgeType = BadgeType.Error;
                messagePodmiot = $"Błąd odczytu użytkowników!\n{ex.Message}";
            }
            finally
            {
                // Selection checks the passed combo box's own Items count, not Uzytkownicy.
                if (radUzytkownicy.Items.Count > 0) radUzytkownicy.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Like ZrobDBConnString, but the catalog is always Podmiot and it reads the Autentykacja
        /// property. A null Podmiot throws NullReferenceException to the caller, such as
        /// get_Connection or LoadUsers.
        /// </summary>
        private string ZrobConnStringNexo()
        {
            string s = "";
            if (Autentykacja)
            {
                s = $"Integrated Security=SSPI;Persist Security Info=False;Initial Catalog={(Podmiot.Length > 0 ? Podmiot : "")};Data Source={SerwerSql}";
            }
            else
            {
                s = $"Persist Security Info=True;User ID={UserSqlNazwa};Password={UserSqlHaslo};Initial Catalog={(Podmiot.Length > 0 ? Podmiot : "")};Data Source={SerwerSql}";
            }
            return s;

        }

        /// <summary>
        /// Produces "ID|Name|Password" for WybranyUser, for example "5|Admin|abc", which
        /// UstawKontrolkiUsera splits on '|'. It is empty when automatic login is off, and it
        /// throws when automatic login is on and WybranyUser is null.
        /// </summary>
        private string ZrobGetUser()
        {
            string s = "";
            if (AutomatycznyLogin)
            {
                s = $"{WybranyUser.ID}|{WybranyUser.Name}|{HasloUsera}";
            }
            return s;
        }

        /// <summary>
        /// The SQL credentials, server and database feed every connection-string builder and are
        /// inserted there exactly as stored.
        /// </summary>
        public string UserSqlNazwa
        {
            get { return _userSqlNazwa; }
            set
            {
                _userSqlNazwa = value;
                OnPropertyChanged("UserSqlNazwa");
            }
        }
        public string UserSqlHaslo
        {
            get { return _userSqlHaslo; }
            set
            {
                _userSqlHaslo = value;
                OnPropertyChanged("UserSqlHaslo");
            }

        }
        public string SerwerSql
        {
            get { return _serwerSql; }
            set
            {
                _serwerSql = value;
                OnPropertyChanged("SerwerSql");
            }
        }
        public string Podmiot
        {
            get { return _podmiot; }
            set
            {
                _podmiot = value;
                OnPropertyChanged("Podmiot");
            }
        }

        /// <summary>
        /// The user whose login TestUser checks and whose ID and name ZrobGetUser writes out.
        /// </summary>
        public Pomocne.MyUserComboBoxList WybranyUser
        {
            get { return _wybranyUser; }
            set
            {
                _wybranyUser = value;
                OnPropertyChanged("WybranyUser");
            }
        }

        private string _userSqlNazwa;
        private string _userSqlHaslo;
        private string _hasloUsera;
        private string _serwerSql;
        private string _podmiot;
        private Pomocne.MyUserComboBoxList _wybranyUser;

        private double _serverBadgeWysokosc;
        private double _podmiotBadgeWysokosc;
        private BadgeType _serverBadgeType;
        private BadgeType _podmiotBadgeType;

        /// <summary>
        /// Height is 0 while a badge is hidden and 20 once a test or load reports a result, and the
        /// type then picks Success or Error.
        /// </summary>
        public double ServerBadgeWysokosc
        {
            get { return _serverBadgeWysokosc; }
            set
            {
                _serverBadgeWysokosc = value;
                OnPropertyChanged("ServerBadgeWysokosc");
            }
        }

        public double PodmiotBadgeWysokosc
        {
            get { return _podmiotBadgeWysokosc; }
            set
            {
                _podmiotBadgeWysokosc = value;
                OnPropertyChanged("PodmiotBadgeWysokosc");
            }
        }

        public BadgeType ServerBadgeType
        {
            get { return _serverBadgeType; }
            set
            {
                _serverBadgeType = value;
                OnPropertyChanged("ServerBadgeType");
            }
        }

        public BadgeType PodmiotBadgeType
        {
            get { return _podmiotBadgeType; }
            set
            {
                _podmiotBadgeType = value;
                OnPropertyChanged("PodmiotBadgeType");
            }
        }

        /// <summary>
        /// Set to Wait while lengthy work runs and back to Arrow afterwards, and each change is
        /// published through PropertyChanged.
        /// </summary>
        public Cursor Cursor
        {
            get { return _cursor; }
            set
            {
                _cursor = value;
                OnPropertyChanged("Cursor");
            }
        }


        // PropertyChanged STUFF
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every caller passes the property name explicitly, so CallerMemberName is not relied on.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName]string propertyname = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
    }

}
