/*
 * Backs a WPF page where the user picks an Excel file or a stored profile, maps its columns,
 * previews the rows and imports them into nexo. Choosing a file or loading a profile opens a
 * PropertyMapping dialog. When the user confirms it, the mapping is kept in MappingColumns, and
 * WyciaganieDanychWgMapingu builds an OLE DB SELECT list from it and fills TablicaDanych through
 * DlaExcel. The import command runs FinishAction on a worker task. It passes each row to
 * OperacjeNexo.ZapiszKartoteke and reports progress through the bound progress properties. The
 * price and PW dictionaries are static members of PageSelectProperty_ViewModel, and the mapping
 * parameters are the static PropertyMapping.Parametry, so this page shares them with other code
 * and sets them to null when a new file is chosen or the page is reset.
 */
using velleNex.Commands;
using velleNex.Models;
using Pomocne;
using velleNex.Properties;
using velleNex.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace velleNex.ViewModel
{
    /// <summary>
    /// Exposes commands bound by the view. Each handler is private and reached only through its
    /// RelayCommand, except FinishButton_Click, which is also public.
    /// </summary>
    public class PageChooseFileExcel_ViewModel : INotifyPropertyChanged
    {
        public PageChooseFileExcel_ViewModel()
        {
            // Sets the placeholder through the SciezkaDoPliku setter, so creating the view model
            // writes this text into Settings as the path and saves it.
            SciezkaDoPliku = "Aby wybrać plik Excel kliknij  przycisk \"Wybierz Plik\"";
            WybierzPlik = new RelayCommand(Wybierz_Plik);
            WyczyscPlik = new RelayCommand(Wyczysc_Plik);
            WczytajProfil = new RelayCommand(WczytajProfil_Click);
            EdytujMapowanie = new RelayCommand(EdytujMapowanie_Click);
            ZobaczExcel = new RelayCommand(radMapowanie_Click);
            ZobaczLogi = new RelayCommand(ZobaczLogi_Click);
            ZapiszProfil = new RelayCommand(ZapiszProfil_Click);
            Wczytaj = new RelayCommand(FinishButton_Click);

            // Aktualizuj starts true, and that value is passed to ZapiszKartoteke for every
            // imported row unless something changes it.
            Aktualizuj = true;
            TrwaWczytywanie = false;
            WidocznoscMapowania = Visibility.Hidden;
            WidocznoscPostepu = Visibility.Hidden;
        }

        #region Properties

        public ICommand WybierzPlik { get; set; }
        public ICommand WyczyscPlik { get; set; }
        public ICommand WczytajProfil { get; set; }
        public ICommand EdytujMapowanie { get; set; }
        public ICommand ZobaczExcel { get; set; }
        public ICommand ZobaczLogi { get; set; }
        public ICommand ZapiszProfil { get; set; }
        public ICommand Wczytaj { get; set; }

        /// <summary>
        /// Holds the most recent PropertyMapping dialog opened by Wybierz_Plik or
        /// WczytajProfil_Click, whether or not the user confirmed it.
        /// </summary>
        private PropertyMapping pm;
        /// <summary>
        /// Assigned only when a mapping dialog closes with true. EdytujMapowanie_Click does nothing
        /// while it is still null.
        /// </summary>
        private PropertyMapping PM = null;
        /// <summary>
        /// Collects one log string per row that was saved without an exception. FinishAction
        /// replaces it with a new list at the start of each import.
        /// </summary>
        private List<string> logi = new List<string>();

        private Visibility _widocznoscMapowania;
        /// <summary>
        /// Becomes visible once a mapping dialog is confirmed, and Wyczysc_Plik hides it again.
        /// </summary>
        public Visibility WidocznoscMapowania
        {
            get { return _widocznoscMapowania; }
            set
            {
                _widocznoscMapowania = value;
                OnPropertyChanged(nameof(WidocznoscMapowania));
            }
        }

        private Visibility _widocznoscPostepu;
        /// <summary>
        /// FinishAction shows it when an import starts, and Wyczysc_Plik hides it.
        /// </summary>
        public Visibility WidocznoscPostepu
        {
            get { return _widocznoscPostepu; }
            set
            {
                _widocznoscPostepu = value;
                OnPropertyChanged(nameof(WidocznoscPostepu));
            }
        }

        private bool _aktualizuj;
        /// <summary>
        /// Its value goes unchanged to OperacjeNexo.ZapiszKartoteke for each row. The setter only
        /// stores the value and does not call OnPropertyChanged.
        /// </summary>
        public bool Aktualizuj
        {
            get { return _aktualizuj; }
            set
            {
                _aktualizuj = value;
            }
        }

        /// <summary>
        /// Number of rows the current import will process, capped at 5 in demo mode, and set to 0
        /// by Wyczysc_Plik.
        /// </summary>
        private int _maxPB;
        /// <summary>
        /// Maksymalna wartość p.Bar
        /// </summary>
        public int MaxProgressBar
        {
            get { return _maxPB; }
            set
            {
                _maxPB = value;
                OnPropertyChanged(nameof(MaxProgressBar));
            }
        }

        private bool _trwa;

        /// <summary>
        /// Keeps a second import from starting. FinishButton_Click sets it before the task starts,
        /// and FinishAction clears it when it ends, including after an exception.
        /// </summary>
        public bool TrwaWczytywanie
        {
            get { return _trwa; }
            set { _trwa = value; }
        }

        /// <summary>
        /// Counts processed rows, failed ones included. FinishAction increments it after each saved
        /// row and after each error, and sets it back to 0 when the user stops the import.
        /// </summary>
        private int _valuePB;
        /// <summary>
        /// Wartość postepu p.Bar
        /// </summary>
        public int ValueProgressBar
        {
            get { return _valuePB; }
            set
            {
                _valuePB = value;
                // Reaching the maximum shows WidocznoscPostepu. When the maximum is 0, setting
                // the value to 0 also shows it. That is why Wyczysc_Plik hides WidocznoscPostepu
                // only after resetting the bar.
                if (value == MaxProgressBar)
                    WidocznoscPostepu = Visibility.Visible;
                OnPropertyChanged(nameof(ValueProgressBar));
            }
        }

        /// <summary>
        /// During an import it holds "Wczytywanie n z m", where n is ValueProgressBar + 1. For
        /// example, with 12 rows and 3 already processed, the status reads "Wczytywanie 4 z 12".
        /// After the loop it holds the loaded and skipped counters from OperacjeNexo.
        /// </summary>
        private string _statusPB;

        public string StatusProgressBar
        {
            get { return _statusPB; }
            set
            {
                _statusPB = value;
                OnPropertyChanged(nameof(StatusProgressBar));
            }
        }

        private string _sciezka;
        /// <summary>
        /// Every assignment, including the placeholder message, is written to
        /// Settings.Default.SciezkaDoPliku and saved at once. Code that later reads the path from
        /// Settings therefore sees the same value as this property.
        /// </summary>
        public string SciezkaDoPliku
        {
            get
            {
                return _sciezka;
            }
            set
            {
                _sciezka = value;
                Settings.Default.SciezkaDoPliku = value;
                Settings.Default.Save();
                OnPropertyChanged(nameof(SciezkaDoPliku));
            }
        }

        private PropertyClass _pc;
        /// <summary>
        /// Mapping returned by the last confirmed PropertyMapping dialog. WyciaganieDanychWgMapingu
        /// reads its public properties by reflection, and ZapiszProfil_Click hands it to the save
        /// dialog. Wyczysc_Plik sets it to null.
        /// </summary>
        public PropertyClass MappingColumns
        {
            get { return _pc; }
            set { _pc = value; }
        }

        private DataTable _dt;
        /// <summary>
        /// Rows read from the sheet by WyciaganieDanychWgMapingu, with columns named after the
        /// mapping properties, or null after a failed read. Both the preview and the import read
        /// it.
        /// </summary>
        public DataTable TablicaDanych
        {
            get { return _dt; }
            set { _dt = value; }
        }


        #endregion

        #region cmd

        /// <summary>
        /// Wybor pliku do wczytania danych z excela
        /// </summary>
        /// <param name="obj"></param>
        private void Wybierz_Plik(object obj)
        {
            // A file dialog is shown only when there is an active licence and nexo reports its
            // sphere as running. An empty path, as after a cancelled dialog, leaves all state as
            // it was.
            try
            {
                if (Settings.Default.AktywnaLicencja)
                {
                    if (NexoHelperClass.Core.NexoHelperClass.CzySferaUruchomiona())
                    {
                        string sciezka = WybierzSciezkePliku();
                        if (!string.IsNullOrEmpty(sciezka))
                        {
                            SciezkaDoPliku = sciezka;
                            // Clearing the shared dictionaries before the new mapping dialog opens
                            // keeps price and PW columns from a previous file out of the next
                            // SELECT.
                            PageSelectProperty_ViewModel.SlownikCennikow = null;
                            PageSelectProperty_ViewModel.SlownikPW = null;

                            // The dialog gets the path from Settings, which the SciezkaDoPliku
                            // setter has just updated.
                            pm = new PropertyMapping(Settings.Default.SciezkaDoPliku);
                            pm.Owner = Application.Current.MainWindow;
                            pm.ShowDialog();
                            // DialogResult is nullable, and only an explicit true counts as
                            // confirmation. On cancel the new path stays set, but MappingColumns,
                            // PM and TablicaDanych keep their earlier values.
                            if (pm.DialogResult.HasValue && pm.DialogResult.Value)
                            {
                                PM = pm;
                                WidocznoscMapowania = Visibility.Visible;
                                MappingColumns = pm.PropertyMap;

                                WyciaganieDanychWgMapingu();
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Brak połączenia se sferą nexo", "Sfera nexo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    MessageBox.Show("Brak aktywnej licencji !", "Licencja", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (OleDbException e)
            {
                MessageBoxResult odp = MessageBox.Show("Błąd odczytu pliku Excel:\n\n" + e.Message + "\n\nJeśli błąd pojawia się w momencie otwierania pliku Excel,\nzainstaluj biblioteki OLEDB.\n\nCzy chcesz to zrobić teraz?\n",
                    "Błąd odczytu pliku Excel", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (odp == MessageBoxResult.Yes)
                    ZainstalujOLEDB();
            }
            catch (Exception e)
            {
                MessageBox.Show("Błąd odczytu pliku Excel:\n\n" + e.Message, "Błąd odczytu pliku Excel", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Czyści ustawienia dla pola programu
        /// </summary>
        /// <param name="obj"></param>
        private void Wyczysc_Plik(object obj)
        {
            // Resets shared static state as well as this page. The dictionaries on
            // PageSelectProperty_ViewModel and PropertyMapping.Parametry become null for all code
            // that reads them. PM and TablicaDanych keep their values. The empty catch hides any
            // failure.
            try
            {
                PageSelectProperty_ViewModel.SlownikCennikow = null;
                PageSelectProperty_ViewModel.SlownikPW = null;
                PropertyMapping.Parametry = null;
                MappingColumns = null;
                // The maximum is set to 0 before the value, so assigning the value 0 next matches
                // the maximum.
                MaxProgressBar = 0;
                ValueProgressBar = 0;
                WidocznoscMapowania = Visibility.Hidden;
                WidocznoscPostepu = Visibility.Hidden;
                StatusProgressBar = "0/0";
                // Setting the placeholder also stores it in Settings as the path.
                SciezkaDoPliku = "Aby wybrać plik Excel kliknij  przycisk \"Wybierz Plik\"";
            }
            catch { }
        }

        /// <summary>
        /// Wczytuje istniejacy profil z sql
        /// </summary>
        /// <param name="obj"></param>
        private void WczytajProfil_Click(object obj)
        {
            // Uses the same licence and sphere checks as Wybierz_Plik. An empty NazwaProfilu after
            // the profile dialog means nothing was chosen, and nothing else happens.
            try
            {
                if (Settings.Default.AktywnaLicencja)
                {
                    if (NexoHelperClass.Core.NexoHelperClass.CzySferaUruchomiona())
                    {
                        var zaladujProfil = new ZaladujProfil();
                        zaladujProfil.Owner = Application.Current.MainWindow;
                        zaladujProfil.ShowDialog();
                        if (!string.IsNullOrEmpty(zaladujProfil.NazwaProfilu))
                        {
                            // A failed profile read or parse reaches the catch below, which shows
                            // the error.
                            ProfilClass pf = Profil(PobierzProfil(zaladujProfil.NazwaProfilu));
                            // A null profile is ignored without any message.
                            if (pf != null)
                            {
                                // The profile is applied only when its stored path still points to
                                // an existing file. Otherwise the message tells a missing file
                                // apart from a profile that has no Parametry or no path.
                                if (pf.Parametry != null && !string.IsNullOrEmpty(pf.Parametry.SciezkaDoPliku)
                                    && File.Exists(pf.Parametry.SciezkaDoPliku))
                                {
                                    SciezkaDoPliku = pf.Parametry.SciezkaDoPliku;
                                    // Unlike in Wybierz_Plik, the shared dictionaries are filled
                                    // from the profile, so the SELECT built afterwards includes
                                    // the profile's price and PW columns.
                                    PageSelectProperty_ViewModel.SlownikCennikow = pf.SlownikCen;
                                    PageSelectProperty_ViewModel.SlownikPW = pf.SlownikPW;
                                    // The dialog is built from the whole profile and is also given
                                    // its Parametry through Ustawienia. Unlike in Wybierz_Plik,
                                    // the path is not passed directly.
                                    pm = new PropertyMapping(pf);
                                    pm.Ustawienia = pf.Parametry;
                                    pm.Owner = Application.Current.MainWindow;
                                    pm.ShowDialog();
                                    if (pm.DialogResult.HasValue && pm.DialogResult.Value)
                                    {
                                        PM = pm;
                                        WidocznoscMapowania = Visibility.Visible;
                                        MappingColumns = pm.PropertyMap;
                                        WyciaganieDanychWgMapingu();
                                    }
                                }
                                else
                                {
                                    if (pf.Parametry != null && !string.IsNullOrEmpty(pf.Parametry.SciezkaDoPliku))
                                        MessageBox.Show("Brak pliku w lokalizacji:\n" + pf.Parametry.SciezkaDoPliku, "Brak pliku Excel");
                                    else
                                        MessageBox.Show("Uszkodzony zapis profilu.\nUsuń wpis i zapisz ponownie", "Błąd krytyczny");
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Brak połączenia se sferą nexo", "Sfera nexo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    MessageBox.Show("Brak aktywnej licencji !", "Licencja", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Błąd wczytywania profilu\n" + ex.Message, "Profil", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Edycja mapowania oknem mapowania
        /// </summary>
        /// <param name="obj"></param>
        private void EdytujMapowanie_Click(object obj)
        {
            // Works only after a mapping has been confirmed, meaning PM is set. Confirming
            // replaces PM and MappingColumns and reloads TablicaDanych. Cancelling changes
            // nothing, and any exception is swallowed without a message.
            try
            {
                if (PM != null)
                {
                    // The dialog receives the current mapping together with the static Parametry
                    // and dictionaries themselves, not copies.
                    var pols = new ProfilClass();
                    pols.UstawieniaMapowania = MappingColumns;
                    pols.Parametry = PropertyMapping.Parametry;
                    pols.SlownikCen = PageSelectProperty_ViewModel.SlownikCennikow;
                    pols.SlownikPW = PageSelectProperty_ViewModel.SlownikPW;
                    var pr = new PropertyMapping(pols);
                    pr.Owner = Application.Current.MainWindow;
                    pr.ShowDialog();
                    if (pr.DialogResult.HasValue && pr.DialogResult.Value)
                    {
                        PM = pr;
                        MappingColumns = pr.PropertyMap;
                        WyciaganieDanychWgMapingu();
                    }
                }

            }
            catch { }
        }

        /// <summary>
        /// Wyswietlenie mapowania pliku
        /// </summary>
        /// <param name="obj"></param>
        private void radMapowanie_Click(object obj)
        {
            // The local pm hides the field of the same name, and the field is left untouched.
            // TablicaDanych is passed as it is, so it may be null before any read or after a
            // failed one.
            var pm = new PodgladMapowania(TablicaDanych);
            pm.Owner = Application.Current.MainWindow;
            pm.ShowDialog();
        }

        /// <summary>
        /// Wyswietla logi
        /// </summary>
        /// <param name="obj"></param>
        private void ZobaczLogi_Click(object obj)
        {
            try
            {
                // Shows only the last import's logs, because FinishAction replaces the list each
                // run. Before any import the text is empty.
                var tmp = string.Join("\n", logi.ToArray());
                var log = new Logi(tmp);
                log.Owner = Application.Current.MainWindow;
                log.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Proponuje pobranie brakujących bibliotek OLEDB ze strony producenta
        /// </summary>
        private void ZainstalujOLEDB()
        {
            // Asks for confirmation and, on yes, opens the provider's download page through
            // Process.Start.
            MessageBoxResult odp = MessageBox.Show("Brak biblioteki OLEDB \n Czy chcesz przejść do strony producenta i pobierać wymagany pakiet.", "Brak pakietu", MessageBoxButton.YesNo);
            if (odp == MessageBoxResult.Yes)
                Process.Start("https://www.microsoft.com/en-us/download/details.aspx?id=13255");
        }

        /// <summary>
        /// Zapisuje profil mapowania
        /// </summary>
        /// <param name="obj"></param>

        private void ZapiszProfil_Click(object obj)
        {
            // Hands the current MappingColumns to the save dialog. Nothing on this page is
            // reloaded afterwards.
            var zp = new ZapiszProfil(MappingColumns);
            zp.Owner = Application.Current.MainWindow;
            zp.ShowDialog();
        }

        /// <summary>
        ///Fucnkja zwraca sciezke do pliku z dysku
        /// </summary>
        /// <returns></returns>
        private string WybierzSciezkePliku()
        {
            // Returns an empty string when no file name is set or when any exception occurs, so
            // callers treat empty as "no file".
            string sciezka = "";
            try
            {
                Microsoft.Win32.OpenFileDialog opf = new Microsoft.Win32.OpenFileDialog();
                // The filter lists .xlsx first, then .xls, then any file.
                opf.Filter = "Plik excel (*.xlsx)|*.xlsx|Plik excel 97 (*.xls)|*.xls|Wszystkie pliki (*.*)|*.*";
                // The dialog's return value is not checked. A cancelled dialog leaves FileName
                // empty, and the test below handles that case.
                opf.ShowDialog();
                if (!string.IsNullOrEmpty(opf.FileName))
                {
                    // GetFullPath turns the chosen name into an absolute path before it is
                    // returned.
                    sciezka = Path.GetFullPath(opf.FileName);
                }
            }
            catch
            {
            }
            return sciezka;
        }

        /// <summary>
        /// Fucnkja pobiera profil bazy danych z sql
        /// </summary>
        /// <param name="nazwa_profilu"> Nazwa profilu</param>
        /// <returns></returns>
        private string PobierzProfil(string nazwa_profilu)
        {
            // Returns the Wartosc column of the first row the stored procedure yields, or an empty
            // string when it yields no rows.
            string wynik = "";
            try
            {
                // The stored user setting is decrypted, and the part before the first '|' is
                // parsed as the user id. A failure is passed on to the caller.
                int id_user = Convert.ToInt32(Szyfrowanie.Deszyfrujv2(Settings.Default.sUser).Split('|')[0]);

                // The connection object is shared through Settings. It is opened here only if it
                // is not already open, and the finally block closes it.
                if (Settings.Default.sSqlConn.State != System.Data.ConnectionState.Open)
                    Settings.Default.sSqlConn.Open();

                using (SqlCommand cmd = new SqlCommand())
                {
                    // Three parameters pick the stored value: the application name from Settings,
                    // the profile name and the decrypted user id.
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Connection = Settings.Default.sSqlConn;
                    cmd.CommandText = "[__i-sys_Pobierz_Parametr]";

                    SqlParameter param = new SqlParameter();
                    param.ParameterName = "@nazwa_app";
                    param.SqlDbType = SqlDbType.NVarChar;
                    param.Value = Settings.Default.Nazwa;
                    cmd.Parameters.Add(param);

                    param = new SqlParameter();
                    param.ParameterName = "@nazwa_profilu";
                    param.SqlDbType = SqlDbType.NVarChar;
                    param.Value = nazwa_profilu;
                    cmd.Parameters.Add(param);

                    param = new SqlParameter();
                    param.ParameterName = "@id_usera";
                    param.SqlDbType = SqlDbType.Int;
                    param.Value = id_user;
                    cmd.Parameters.Add(param);

                    using (SqlDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.HasRows)
                        {
                            // Only the first row is read, and any further rows are ignored.
                            if (rdr.Read())
                            {
                                wynik = rdr["Wartosc"].ToString();
                            }
                        }
                        rdr.Close();
                    }
                }
            }
            catch
            {
                // The bare throw keeps the original stack trace, so WczytajProfil_Click shows the
                // real error message.
                throw;
            }
            finally
            {
                // The shared connection is closed here even if it was already open before this
                // method ran.
                if (Settings.Default.sSqlConn.State == System.Data.ConnectionState.Open)
                    Settings.Default.sSqlConn.Close();
            }
            return wynik;
        }

        /// <summary>
        /// Deserializuje Json i zwraca wartość
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        private ProfilClass Profil(string json)
        {
            // Deserialization errors are rethrown unchanged. The result may be null, and
            // WczytajProfil_Click checks for that.
            ProfilClass wynik = null;
            try
            {
                wynik = JsonConvert.DeserializeObject<ProfilClass>(json);
            }
            catch (Exception)
            {
                throw;
            }

            return wynik;
        }

        /// <summary>
        /// Pobranie danych z Excela wg mapowania
        /// </summary>
        private void WyciaganieDanychWgMapingu()
        {
            // Builds one SELECT column list by reflection. Each public property of MappingColumns,
            // of its nested supplier, producer, recipient and unit objects, and of every entry in
            // the two shared dictionaries adds "[value] as [PropertyName]" when its value is not
            // empty. The list is passed, together with a connection string for the file, to
            // DlaExcel.CzytajDane.
            try
            {
                string select = "SELECT ";
                // Counts the columns added so far. Only the first column goes in without a leading
                // comma.
                int licznik = 0;

                // Dane podstawowe
                foreach (PropertyInfo PodstawoweName in MappingColumns.GetType().GetProperties())
                {
                    // Nazwa kolumny wynikowej
                    string aspole = string.Format(" as [{0}]", PodstawoweName.Name);
                    // Pobieranie nazwy pola z profilu
                    string Pole = $"[{PodstawoweName.GetValue(MappingColumns, null)}]";

                    // Sprawdzenie czy pole nie jest puste
                    if (!string.IsNullOrEmpty(
                        Pole.Replace("[", "").Replace("]", ""))
                        )
                    {
                        // Example: with licznik 0, a property X that holds "Kolumna1" adds
                        // "[Kolumna1] as [X]". A later property Y that holds "Kolumna2" adds " ,
                        // [Kolumna2] as [Y]".
                        select += licznik == 0 ? Pole + aspole : " , " + Pole + aspole;
                        licznik += 1;
                    }
                }

                // Dostawca podstawowy
                if (MappingColumns.DostawcaPodstawowy != null)
                {
                    // Dodawanie pol dostawcy
                    try
                    {
                        foreach (PropertyInfo DostawcaBName in MappingColumns.DostawcaPodstawowy.GetType().GetProperties())
                        {
                            // Nazwa kolumny wynikowej
                            string aspole = string.Format(" as [{0}]", DostawcaBName.Name);
                            // Pobieranie nazwy pola z profilu
                            string Pole = $"[{DostawcaBName.GetValue(MappingColumns.DostawcaPodstawowy, null)}]";

                            // Sprawdzenie czy pole nie jest puste
                            if (!string.IsNullOrEmpty(
                                Pole.Replace("[", "").Replace("]", ""))
                                )
                            {
                                select += licznik == 0 ? Pole + aspole : " , " + Pole + aspole;
                                licznik += 1;
                            }
                        }
                    }
                    catch { }
                }

                // Dostawca
                if (MappingColumns.Dostawca != null)
                {
                    // Dodawanie pol dostawcy
                    try
                    {
                        foreach (PropertyInfo DostawcaName in MappingColumns.Dostawca.GetType().GetProperties())
                        {
                            // Nazwa kolumny wynikowej
                            string aspole = string.Format(" as [{0}]", DostawcaName.Name);
                            // Pobieranie nazwy pola z profilu
                            string Pole = $"[{DostawcaName.GetValue(MappingColumns.Dostawca, null)}]";

                            // Sprawdzenie czy pole nie jest puste
                            if (!string.IsNullOrEmpty(
                                Pole.Replace("[", "").Replace("]", ""))
                                )
                            {
                                select += licznik == 0 ? Pole + aspole : " , " + Pole + aspole;
                                licznik += 1;
                            }
                        }
                    }
                    catch { }
                }

                // Producent
                if (MappingColumns.Producent != null)
                {
                    // Dodawanie pol producentów
                    try
                    {
                        foreach (PropertyInfo ProducentName in MappingColumns.Producent.GetType().GetProperties())
                        {
                            // Nazwa kolumny wynikowej
                            string aspole = string.Format(" as [{0}]", ProducentName.Name);
                            // Pobieranie nazwy pola z profilu
                            string Pole = $"[{ProducentName.GetValue(MappingColumns.Producent, null)}]";

                            // Sprawdzenie czy pole nie jest puste
                            if (!string.IsNullOrEmpty(
                                Pole.Replace("[", "").Replace("]", ""))
                                )
                            {
                                select += licznik == 0 ? Pole + aspole : " , " + Pole + aspole;
                                licznik += 1;
                            }
                        }
                    }
                    catch { }
                }

                // Odbiorca
                if (MappingColumns.Odbiorca != null)
                {
                    // Dodawanie pol odbiorców
                    try
                    {
                        foreach (PropertyInfo OdbiorcaName in MappingColumns.Odbiorca.GetType().GetProperties())
                        {
                            // Nazwa kolumny wynikowej
                            string aspole = string.Format(" as [{0}]", OdbiorcaName.Name);
                            // Pobieranie nazwy pola z profilu
                            string Pole = $"[{OdbiorcaName.GetValue(MappingColumns.Odbiorca, null)}]";

                            // Sprawdzenie czy pole nie jest puste
                            if (!string.IsNullOrEmpty(
                                Pole.Replace("[", "").Replace("]", ""))
                                )
                            {
                                select += licznik == 0 ? Pole + aspole : " , " + Pole + aspole;
                                licznik += 1;
                            }
                        }
                    }
                    catch { }
                }

                // Jm podstawowa
                if (MappingColumns.PodstawowaJednostka != null)
                {
                    // Dodawanie jednostek podstawowych
                    try
                    {
                        foreach (PropertyInfo PodstawowaJednostkaName in MappingColumns.PodstawowaJednostka.GetType().GetProperties())
                        {
                            // Nazwa kolumny wynikowej
                            string aspole = string.Format(" as [{0}]", PodstawowaJednostkaName.Name);
                            // Pobieranie nazwy pola z profilu
                            string Pole = $"[{PodstawowaJednostkaName.GetValue(MappingColumns.PodstawowaJednostka, null)}]";

                            // Sprawdzenie czy pole nie jest puste
                            if (!string.IsNullOrEmpty(
                                Pole.Replace("[", "").Replace("]", ""))
                                )
                            {
                                select += licznik == 0 ? Pole + aspole : " , " + Pole + aspole;
                                licznik += 1;
                            }
                        }
                    }
                    catch { }
                }

                // Jm dodatkowa
                if (MappingColumns.DodatkowaJednostka != null)
                {
                    // Dodawanie jednostek dodatkowych
                    try
                    {
                        foreach (PropertyInfo DodJednostkaName in MappingColumns.DodatkowaJednostka.GetType().GetProperties())
                        {
                            // Nazwa kolumny wynikowej
                            string aspole = string.Format(" as [{0}]", DodJednostkaName.Name);
                            // Pobieranie nazwy pola z profilu
                            string Pole = $"[{DodJednostkaName.GetValue(MappingColumns.DodatkowaJednostka, null)}]";

                            // Sprawdzenie czy pole nie jest puste
                            if (!string.IsNullOrEmpty(
                                Pole.Replace("[", "").Replace("]", ""))
                                )
                            {
                                select += licznik == 0 ? Pole + aspole : " , " + Pole + aspole;
                                licznik += 1;
                            }
                        }
                    }
                    catch { }
                }

                // Slownik cenników
                if (PageSelectProperty_ViewModel.SlownikCennikow != null && PageSelectProperty_ViewModel.SlownikCennikow.Count > 0)
                {
                    // Dodaje ceny
                    try
                    {
                        // Keys are taken by position on each pass. The key becomes a prefix of the
                        // alias, so key K and property P give "as [K_P]", and two price lists that
                        // map the same property get different column names.
                        for (int i = 0; i < PageSelectProperty_ViewModel.SlownikCennikow.Count; i++)
                        {
                            string key = PageSelectProperty_ViewModel.SlownikCennikow.Select(x => x.Key).ToList()[i];
                            foreach (PropertyInfo CennikName in PageSelectProperty_ViewModel.SlownikCennikow[key].GetType().GetProperties())
                            {
                                // Nazwa kolumny wynikowej
                                string aspole = string.Format(" as [{0}_{1}]", key, CennikName.Name);
                                // Pobieranie nazwy pola z profilu
                                string Pole = $"[{CennikName.GetValue(PageSelectProperty_ViewModel.SlownikCennikow[key], null)}]";

                                // Sprawdzenie czy pole nie jest puste
                                if (!string.IsNullOrEmpty(
                                    Pole.Replace("[", "").Replace("]", ""))
                                    )
                                {
                                    select += licznik == 0 ? Pole + aspole : " , " + Pole + aspole;
                                    licznik += 1;
                                }
                            }
                        }
                    }
                    catch { }
                }

                // Slownik PW
                if (PageSelectProperty_ViewModel.SlownikPW != null && PageSelectProperty_ViewModel.SlownikPW.Count > 0)
                {
                    // Unlike the other groups, this loop has no inner try. An exception here goes
                    // to the outer catch, which sets TablicaDanych to null.
                    for (int i = 0; i < PageSelectProperty_ViewModel.SlownikPW.Count; i++)
                    {
                        string key = PageSelectProperty_ViewModel.SlownikPW.Select(x => x.Key).ToList()[i];
                        foreach (PropertyInfo PWName in PageSelectProperty_ViewModel.SlownikPW[key].GetType().GetProperties())
                        {
                            // Nazwa kolumny wynikowej
                            string aspole = string.Format(" as [{0}_{1}]", key, PWName.Name);
                            // Pobieranie nazwy pola z profilu
                            string Pole = $"[{PWName.GetValue(PageSelectProperty_ViewModel.SlownikPW[key], null)}]";

                            // Sprawdzenie czy pole nie jest puste
                            if (!string.IsNullOrEmpty(
                                Pole.Replace("[", "").Replace("]", ""))
                                )
                            {
                                select += licznik == 0 ? Pole + aspole : " , " + Pole + aspole;
                                licznik += 1;
                            }
                        }
                    }
                }

                DlaExcel de = new DlaExcel();
                // The sheet is opened through the path stored in Settings, not through _sciezka.
                // Both hold the same value because the SciezkaDoPliku setter writes both. If
                // anything throws, the outer catch drops the previous TablicaDanych, so no
                // import runs on old data, and shows the error.
                TablicaDanych = de.CzytajDane(de.GetConnectionString(Settings.Default.SciezkaDoPliku), select);

            }
            catch (Exception ex)
            {
                TablicaDanych = null;
                MessageBox.Show("Błąd odczytu danych z pliku Excel\n" + ex.Message, "Excel", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Metoda importu danych do nexo
        /// </summary>
        /// <param name="obj"></param>
        public async void FinishButton_Click(object obj)
        {
            try
            {
                // As an async void method, it returns to the command at the first await.
                // FinishAction catches its own errors, so the empty catch here sees only failures
                // from the checks above.
                if (!TrwaWczytywanie)
                {
                    if (NexoHelperClass.Core.NexoHelperClass.CzySferaUruchomiona())
                    {
                        // Set before the task starts, so a second click is refused at once.
                        TrwaWczytywanie = true;
                        // The work runs on the thread pool, so the window stays responsive while
                        // rows are saved.
                        await Task.Run(() => FinishAction());
                    }
                    else
                    {
                        MessageBox.Show("Brak połączenia ze sferą nexo !", "Sfera nexo");
                    }
                }
                else
                {
                    MessageBox.Show("Trwa wczytywanie danych do nexo\nSpróbuj ponownie później", "Zapis do nexo");
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs on a thread-pool thread started by FinishButton_Click. The progress properties are
        /// assigned from that thread, so their PropertyChanged events are raised there, and the
        /// message boxes are shown from it too.
        /// </summary>
        private void FinishAction()
        {
            try
            {
                TrwaWczytywanie = true;

                // The static OperacjeNexo counters are reset so the summary after the loop
                // describes only this run.
                OperacjeNexo.iIlePominieto = 0;
                OperacjeNexo.iIleWczytano = 0;
                logi = new List<string>();

                // A local copy of the reference lets the loop keep working on the same table even
                // if TablicaDanych is replaced during the import.
                var TablicaDanychRow = TablicaDanych;
                ValueProgressBar = 0;
                WidocznoscPostepu = Visibility.Visible;

                // Filtr dla wersji demo
                int New_ileImp = TablicaDanychRow.Rows.Count > 5 ? Settings.Default.CzyDemo ? 5 : TablicaDanychRow.Rows.Count : TablicaDanychRow.Rows.Count;
                // The demo message appears whenever CzyDemo is set, even when the table has 5 rows
                // or fewer.
                if (Settings.Default.CzyDemo)
                    MessageBox.Show("Wersja demo ograniczona do 5 wierszy", "Licencja demo", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                MaxProgressBar = New_ileImp;

                for (int i = 0; i < New_ileImp; i++)
                {
                    try
                    {
                        string log = "";
                        StatusProgressBar = "Wczytywanie " + (ValueProgressBar + 1).ToString() + " z " + MaxProgressBar.ToString();
                        // ZapiszKartoteke gets the row and Aktualizuj and returns a log line
                        // through out. The line is added to logi only when the call does not
                        // throw.
                        OperacjeNexo.ZapiszKartoteke(TablicaDanychRow.Rows[i], Aktualizuj, out log);
                        ValueProgressBar = ValueProgressBar + 1;
                        logi.Add(log);
                    }
                    catch (Exception ex)
                    {
                        // A failed row still advances the bar. Answering yes sets the bar back to
                        // 0 and leaves the loop, while no goes on with the next row.
                        MessageBoxResult odp = MessageBox.Show("Bład podczas wczytywania danych\n\n" + ex.Message + "\n\nCzy zatrzymać wczytywanie?",
                            "Błąd", MessageBoxButton.YesNo, MessageBoxImage.Hand);
                        ValueProgressBar = ValueProgressBar + 1;
                        if (odp == MessageBoxResult.Yes)
                        {
                            ValueProgressBar = 0;
                            break;
                        }
                    }
                }

                // Written after the loop, whether it finished or was stopped. The counts come from
                // OperacjeNexo rather than from the loop index.
                StatusProgressBar = "Wczytano: " + OperacjeNexo.iIleWczytano.ToString() + " Pominięto: " + OperacjeNexo.iIlePominieto.ToString();
            }
            catch (Exception e)
            {
                MessageBox.Show("Błąd przy zapisywaniu danych do nexo\n" + e.Message, "Bład ");
            }
            // Reached after normal completion and after the outer catch, so a new import can start
            // even when this one failed.
            TrwaWczytywanie = false;
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName would supply the calling member's name, but each caller in this class
        /// passes nameof explicitly.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
