/*
 * Lets the user map columns of an import spreadsheet onto the fields of a PropertyClass object,
 * and opens dialogs for price-list and custom-field settings. Either constructor reads the column
 * names from the file at the given path. The first constructor then auto-maps by column name. The
 * second constructor instead loads a profile's saved mapping. The column list and the two settings
 * dictionaries are static, so every instance shares them. The price-list and custom-field view
 * models read those dictionaries to prefill their tabs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using velleNex.Commands;
using velleNex.Models;
using Pomocne;
using velleNex.Views;
using Telerik.Windows.Controls;

namespace velleNex.ViewModel
{
    public class PageSelectProperty_ViewModel : INotifyPropertyChanged
    {
        private PropertyClass propertyClass;
        private List<string> _listColumns;
        /// <summary>
        /// Static copy of the latest column list, shared by all instances; UstawMapowanie searches
        /// this list rather than the instance field.
        /// </summary>
        private static List<string> _listaKolumn;

        Telerik.Windows.Controls.RadPropertyGrid RPG = null;
        /// <summary>
        /// The order matters: UstawMapowanie searches ListaKolumn, which is only filled once
        /// ZaladujListeKolumn has assigned ListaKolumnExcel.
        /// </summary>
        public PageSelectProperty_ViewModel(string filepath, ref Telerik.Windows.Controls.RadPropertyGrid rpg, Action close)
        {
            RPG = rpg;
            Close = close;
            Mapuj = new RelayCommand(SaveAndClose);
            AutoMapuj = new RelayCommand(AutoMapuj_Click);
            UsunMapuj = new RelayCommand(UsunMapuj_Click);
            UstawCenniki = new RelayCommand(UstawCenniki_Click);
            UstawPW = new RelayCommand(UstawPW_Click);
            ZaladujListeKolumn(filepath);
            UstawMapowanie();
        }

        /// <summary>
        /// PropertyObject is assigned after the columns load because the ListaKolumnExcel setter
        /// replaces it with an empty object; in the reverse order the profile's saved mapping would
        /// be overwritten.
        /// </summary>
        public PageSelectProperty_ViewModel(ProfilClass PC, ref Telerik.Windows.Controls.RadPropertyGrid rpg, Action close)
        {
            RPG = rpg;
            Close = close;
            Mapuj = new RelayCommand(SaveAndClose);
            AutoMapuj = new RelayCommand(AutoMapuj_Click);
            UsunMapuj = new RelayCommand(UsunMapuj_Click);
            UstawCenniki = new RelayCommand(UstawCenniki_Click);
            UstawPW = new RelayCommand(UstawPW_Click);
            ZaladujListeKolumn(PC.Parametry.SciezkaDoPliku);
            PropertyObject = PC.UstawieniaMapowania;
        }

        #region commands
        /// <summary>
        /// metoda która ma za zadanie zamknąć okno i zwrócić null lub obiekt zawierający
        /// dane mapowania
        /// </summary>
        private Action Close { get; set; }
        public PropertyClass PropertyObject
        {
            get
            {
                return propertyClass;
            }
            set
            {
                propertyClass = value;
                OnPropertyChanged("PropertyObject");
            }
        }
        public List<string> ListaKolumnExcel
        {
            get
            {
                return _listColumns;
            }
            set
            {
                _listColumns = value;
                // Also refreshes the static list, so a later auto-map uses these columns.
                ListaKolumn = value;
                //w przypadku przekazania innej listy, ponownie przypisuje obiekt PropertyObject
                PropertyClass obj = new PropertyClass()
                {
                    DostawcaPodstawowy = new DostawcaPodstawowyClass(),
                    Dostawca = new DostawcaClass(),
                    Producent = new ProducentClass(),
                    Odbiorca = new OdbiorcaClass(),
                    PodstawowaJednostka = new PodstawowaJM(),
                    DodatkowaJednostka = new DodatkowaJM()
                };
                PropertyObject = obj;
                OnPropertyChanged("ListaKolumnExcel");
            }
        }
        public static List<string> ListaKolumn
        {
            get
            {
                return _listaKolumn;
            }
            set
            {
                _listaKolumn = value;
            }
        }
        /// <summary>
        /// These two dictionaries are filled only when the dialogs are confirmed, and are read by
        /// the dialog view models to prefill their grids; a new instance does not reset them.
        /// </summary>
        public static Dictionary<string, CennikObject> SlownikCennikow { get; set; }
        public static Dictionary<string, PWObject> SlownikPW { get; set; }


        /// <summary>
        /// zatwierdza mapowania przypisane do poszczególnych pól 
        /// </summary>
        public System.Windows.Input.ICommand Mapuj { get; set; }
        /// <summary>
        /// Przy pomocy ustawionej listy kolumn przypisuje do odpowiednich pól mapowanie. Zakłada, że nazwy kolumn w pliku importu 
        /// powinny być odzwierciedleniem pól zaimportowanych
        /// </summary>
        public System.Windows.Input.ICommand AutoMapuj { get; set; }
        /// <summary>
        /// Usuwa wszystkie fyldy mapowania
        /// </summary>
        public System.Windows.Input.ICommand UsunMapuj { get; set; }
        /// <summary>
        /// ustawia wyświetlanie cenników
        /// </summary>
        public System.Windows.Input.ICommand UstawCenniki { get; set; }
        /// <summary>
        /// ustawia wyświetlanie Pól Wlasnych
        /// </summary>
        public System.Windows.Input.ICommand UstawPW { get; set; }
        #endregion

        /// <summary>
        /// Reads only the header row's column names through DlaExcel. If the DataSet is null,
        /// nothing is assigned and the previous column list and PropertyObject stay.
        /// </summary>
        private void ZaladujListeKolumn(string filepath)
        {
            try
            {
                DlaExcel obj = new DlaExcel();
                string connString = obj.GetConnectionString(filepath);
                DataSet ds = obj.CzytajKolumnyExcel(connString);
                if (ds != null)
                {
                    DataTable dt = ds.Tables[0];
                    DataColumnCollection dtCollection = dt.Columns;
                    // The empty entry comes first, ahead of the names. For example, columns Symbol
                    // and Nazwa give "", "Symbol", "Nazwa".
                    List<string> lista = new List<string>() { "" };
                    for (int i = 0; i < dtCollection.Count; i++)
                    {
                        lista.Add(dtCollection[i].ColumnName);
                    }
                    ListaKolumnExcel = lista;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Wystąpił błąd podczas połączenia z bazą SQL.\n" +
                "Jeżeli nie posiadasz zainstalowanego programu Office zainstaluj odpowiednią wersję \"Microsoft Access Database Engine\".\n" +
                "Jeżeli masz już zainstalowany pakiet Office skontaktuj się z nami (kontakt@vendor.example) a z chęcią pomożemy w konfiguracji programu.", "(32bit/64bit) Office-SQL Error");
                // After the message box the error is rethrown with the original message only, so
                // construction of the view model fails too.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Only invokes the close callback. The mapping stays in PropertyObject, and nothing is
        /// written here.
        /// </summary>
        private void SaveAndClose(object obj)
        {
            try
            {
                Close?.Invoke();
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Opens a modal dialog owned by the main window.
        /// </summary>
        private void UstawCenniki_Click(object obj)
        {
            UstawCenniki UC = new UstawCenniki();
            UC.Owner = Application.Current.MainWindow;
            UC.ShowDialog();
            // Only a true DialogResult copies the dialog's dictionary. A false or unset result
            // keeps the earlier SlownikCennikow.
            if (UC.DialogResult.HasValue && UC.DialogResult.Value)
            {
                SlownikCennikow = UC.SlownikCennikow;
            }
        }
        private void UstawPW_Click(object obj)
        {
            UstawZaawansowanePolaWlasne UPW = new UstawZaawansowanePolaWlasne();
            UPW.Owner = Application.Current.MainWindow;
            UPW.ShowDialog();
            if (UPW.DialogResult.HasValue && UPW.DialogResult.Value)
            {
                SlownikPW = UPW.SlownikPW;
            }
        }
        /// <summary>
        /// Rebuilds the mapping from the column names, discarding any manual choices. Any
        /// exception, such as a null ListaKolumn, is swallowed, and PropertyObject stays as it was.
        /// </summary>
        private void AutoMapuj_Click(object obj)
        {
            try
            {
                UstawMapowanie();
            }
            catch
            {
            }
        }
        private void UsunMapuj_Click(object obj)
        {
            try
            {
                // A new object with fresh instances of all six nested sub-objects replaces the
                // mapping, and the grid is notified through the PropertyObject setter.
                PropertyObject = new PropertyClass
                {
                    DodatkowaJednostka = new DodatkowaJM(),
                    PodstawowaJednostka = new PodstawowaJM(),
                    Producent = new ProducentClass(),
                    Dostawca = new DostawcaClass(),
                    DostawcaPodstawowy = new DostawcaPodstawowyClass(),
                    Odbiorca = new OdbiorcaClass()

                };
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds the mapping in a temporary object and assigns it in one step, so PropertyObject
        /// changes only if every lookup succeeds.
        /// </summary>
        private void UstawMapowanie()
        {
            try
            {
                //ustawienie tymczasowego obiektu
                PropertyClass PClass = new PropertyClass
                {
                    DodatkowaJednostka = new DodatkowaJM(),
                    PodstawowaJednostka = new PodstawowaJM(),
                    Producent = new ProducentClass(),
                    Dostawca = new DostawcaClass(),
                    DostawcaPodstawowy = new DostawcaPodstawowyClass(),
                    Odbiorca = new OdbiorcaClass()
                };

                // Matching compares lowercase forms, but the column's own spelling is stored, and
                // the first match wins. For example, a column "SYMBOL" gives Symbol = "SYMBOL".
                // Fields with no matching column keep their defaults.
                if (ListaKolumn.Where(x => x.ToLower() == "symbol").FirstOrDefault() != null) PClass.Symbol = ListaKolumn.Where(x => x.ToLower() == "symbol").FirstOrDefault();
                if (ListaKolumn.Where(x => x.ToLower() == "nazwa").FirstOrDefault() != null) PClass.Nazwa = ListaKolumn.Where(x => x.ToLower() == "nazwa").FirstOrDefault();
                if (ListaKolumn.Where(x => x.ToLower() == "opis").FirstOrDefault() != null) PClass.Opis = ListaKolumn.Where(x => x.ToLower() == "opis").FirstOrDefault();
                if (ListaKolumn.Where(x => x.ToLower() == "rodzaj").FirstOrDefault() != null) PClass.Rodzaj = ListaKolumn.Where(x => x.ToLower() == "rodzaj").FirstOrDefault();
                // The search key uses the same symbol column as Symbol.
                if (ListaKolumn.Where(x => x.ToLower() == "symbol").FirstOrDefault() != null)PClass.WyszukiwaniePo = ListaKolumn.Where(x => x.ToLower() == "symbol").FirstOrDefault();
                if (ListaKolumn.Where(x => x.ToLower() == "pkwiu").FirstOrDefault() != null) PClass.PKWiU = ListaKolumn.Where(x => x.ToLower() == "pkwiu").FirstOrDefault();
                if (ListaKolumn.Where(x => x.ToLower() == "uwagi").FirstOrDefault() != null) PClass.Uwagi = ListaKolumn.Where(x => x.ToLower() == "uwagi").FirstOrDefault();
                //ustawienie z temp'a
                PropertyObject = PClass;
            }
            catch
            {
            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }


}
