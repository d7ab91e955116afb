/*
 * Builds one tab per advanced custom field defined for Asortyment. This happens only when the
 * session is running and such fields are both supported and present. Each tab holds a property
 * grid editing a PWObject. A grid starts from the entry in PageSelectProperty_ViewModel.SlownikPW,
 * when one exists and is not null, or from a new object. btnZapisz_Click collects each grid's Tag
 * and Item into the dictionary exposed as SlownikPW. Load and save errors are swallowed here, so a
 * failure leaves no tabs or an unchanged dictionary rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

using InsERT.Moria.Sfera;
using InsERT.Moria.PolaWlasne2;
using InsERT.Moria.ModelDanych;

using velleNex.Commands;
using NexoHelperClass.Core;
using Telerik.Windows.Controls;
using velleNex.Models;

namespace velleNex.ViewModel
{
    public class UstawZaawansowanePolaWlasne_ViewModel : INotifyPropertyChanged
    {
        private List<RadTabItem> _listaTab;
        private Dictionary<string, PWObject> _dic;
        /// <summary>
        /// The tab control is stored before loading because the save method reads its items.
        /// </summary>
        public UstawZaawansowanePolaWlasne_ViewModel(ref RadTabControl RTC)
        {
            rtc = RTC;
            LadujZakladki();
        }
        private RadTabControl rtc { get; set; }
        public List<RadTabItem> TabLista
        {
            get
            {
                return _listaTab;
            }
            set
            {
                _listaTab = value;
                OnPropertyChanged("TabLista");
            }
        }
        public Dictionary<string, PWObject> SlownikPW
        {
            get
            {
                return _dic;
            }
            set
            {
                _dic = value;
            }
        }
        private void LadujZakladki()
        {
            try
            {
                if (NexoHelperClass.Core.NexoHelperClass.CzySferaUruchomiona())
                {
                    InsERT.Moria.Sfera.Uchwyt uchwyt = NexoHelperClass.Core.NexoHelperClass.Sfera;
                    IZaawansowanePolaWlasne polaWlasne2 = uchwyt.PodajObiektTypu<IZaawansowanePolaWlasne>();
                    // Presence is checked only when support is reported, so posiadaPw stays false
                    // otherwise and the combined test fails.
                    bool obslugujePw = polaWlasne2.ObslugujeZaawansowanePolaWlasne(typeof(Asortyment));
                    bool posiadaPw = false;
                    if (obslugujePw) posiadaPw = polaWlasne2.PosiadaZaawansowanePolaWlasne(typeof(Asortyment));
                    if (obslugujePw & posiadaPw)
                    {
                        List<IZaawansowanePoleWlasne> list = polaWlasne2.PobierzZaawansowanePolaWlasne<Asortyment>().ToList();
                        if (list != null && list.Count > 0)
                        {
                            List<RadTabItem> listaZakladek = new List<RadTabItem>();
                            for (int i = 0; i<list.Count; i++)
                            {
                                IZaawansowanePoleWlasne tempPW = list[i];
                                RadTabItem rtci = new RadTabItem();
                                RadPropertyGrid rpg = new RadPropertyGrid();
                                // Same key rule as the price lists: spaces become underscores, and
                                // the result is both the grid's Tag and the dictionary key.
                                string nazwaZakladki = tempPW.Nazwa.Replace(" ", "_");
                                rpg.Tag = nazwaZakladki;
                                // The lookup helper returns false for a missing key as well as for
                                // a null value, so both cases give a new PWObject.
                                rpg.Item = PageSelectProperty_ViewModel.SlownikPW != null && SprawdzCzyJestWSlowniku(nazwaZakladki) ?
                                    PageSelectProperty_ViewModel.SlownikPW[nazwaZakladki] :
                                    new PWObject();

                                rtci.Header = tempPW.Nazwa;
                                rtci.Content = rpg;
                                listaZakladek.Add(rtci);
                            }
                            // With no fields no tab list is assigned and TabLista keeps its
                            // previous value.
                            if (listaZakladek.Count > 0) TabLista = listaZakladek;
                        }
                    }
                }
            }catch { }
        }
        /// <summary>
        /// Unlike the price-list version, errors here are swallowed. A repeated name keeps the
        /// later tab's object.
        /// </summary>
        public void btnZapisz_Click()
        {
            try
            {
                Dictionary<string, PWObject> pw = new Dictionary<string, PWObject>();
                var v = rtc.ItemsSource;
                if (v != null)
                {
                    List<RadTabItem> listTab = (List<RadTabItem>)v;
                    if (listTab != null && listTab.Count > 0)
                    {
                        for (int i = 0; i < listTab.Count; i++)
                        {
                            RadPropertyGrid rpg = (RadPropertyGrid)listTab[i].Content;
                            string nazwaPola = (string)rpg.Tag;
                            PWObject pwObj = (PWObject)rpg.Item;
                            pw[nazwaPola] = pwObj;
                        }
                        // A save that collected nothing keeps the earlier dictionary.
                        if (pw.Count > 0) _dic = pw;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Tests a key in the shared SlownikPW dictionary without letting the lookup throw.
        /// </summary>
        private bool SprawdzCzyJestWSlowniku(string nazwa)
        {
            bool czyJest = false;
            try
            {
                // The indexer throws for an absent key. That exception is caught, so for example
                // an absent "Kolor" returns false.
                czyJest = PageSelectProperty_ViewModel.SlownikPW[nazwa] != null;
            }
            catch { }
            return czyJest;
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
