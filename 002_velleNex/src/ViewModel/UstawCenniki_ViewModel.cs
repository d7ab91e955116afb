/*
 * Builds one tab per price list when the session checked by NexoHelperClass is running. Each tab
 * holds a property grid editing a CennikObject. A grid starts from the object stored under the
 * same key in PageSelectProperty_ViewModel.SlownikCennikow, or from a new one. btnZapisz_Click
 * later walks the tab control's items and gathers each grid's Tag and Item into the dictionary
 * exposed as SlownikCennikow. The owning dialog hands that dictionary back to
 * PageSelectProperty_ViewModel on confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

using InsERT.Moria.Sfera;
using InsERT.Moria.CennikiICeny;
using InsERT.Moria.ModelDanych;

using velleNex.Commands;
using NexoHelperClass.Core;
using Telerik.Windows.Controls;

using velleNex.Models;

namespace velleNex.ViewModel
{
    public class UstawCenniki_ViewModel : INotifyPropertyChanged
    {
        private List<RadTabItem> _listaTab;
        private Dictionary<string, CennikObject> _dic;
        /// <summary>
        /// The tab control is stored first because btnZapisz_Click reads its items later; loading
        /// errors propagate and make construction fail.
        /// </summary>
        public UstawCenniki_ViewModel(ref RadTabControl RTC)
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
        public Dictionary<string,CennikObject>SlownikCennikow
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
                // With no running session no tabs are built and TabLista stays null.
                if(NexoHelperClass.Core.NexoHelperClass.CzySferaUruchomiona())
                {
                    InsERT.Moria.Sfera.Uchwyt uchwyt = NexoHelperClass.Core.NexoHelperClass.Sfera;
                    List<Cennik> list = uchwyt.PodajObiektTypu<ICenniki>().Dane.Wszystkie().ToList();
                    // An empty price-list collection leaves TabLista unset, so the previous value
                    // and no change notification remain.
                    if (list != null && list.Count > 0)
                    {
                        List<RadTabItem> listaZakladek = new List<RadTabItem>();
                        for (int i = 0; i < list.Count; i++)
                        {
                            Cennik c = list[i];
                            RadTabItem rtci = new RadTabItem();
                            RadPropertyGrid rpg = new RadPropertyGrid();
                            // Spaces become underscores, e.g. "Cena hurtowa" -> "Cena_hurtowa".
                            // The grid keeps this string in Tag, since a title with other
                            // punctuation is no valid element Name. The same string is the
                            // dictionary key when loading and saving. Two titles that differ only
                            // by space versus underscore give the same key, and the later tab wins.
                            string nazwaZakladki = c.Tytul.Replace(" ", "_");
                            rpg.Tag = nazwaZakladki;
                            // A missing key or a null stored value both give a fresh CennikObject.
                            rpg.Item = PageSelectProperty_ViewModel.SlownikCennikow != null &&
                                PageSelectProperty_ViewModel.SlownikCennikow.ContainsKey(nazwaZakladki) &&
                                PageSelectProperty_ViewModel.SlownikCennikow[nazwaZakladki] != null ?
                                PageSelectProperty_ViewModel.SlownikCennikow[nazwaZakladki] :
                                new CennikObject();
                            rtci.Header = c.Tytul;
                            rtci.Content = rpg;
                            listaZakladek.Add(rtci);
                        }
                        if (listaZakladek.Count > 0) TabLista = listaZakladek;
                    }
                }
        
            }catch(Exception)
            {
                // Rethrows with the original stack trace, so a failed load reaches the code
                // constructing the view model.
                throw;
            }
        }
        /// <summary>
        /// Expects ItemsSource to be the List&lt;RadTabItem&gt; built above, with a RadPropertyGrid
        /// as each tab's content. A repeated name keeps the later tab's object.
        /// With no tabs, _dic keeps its previous value.
        /// </summary>
        public void btnZapisz_Click()
        {
            try
            {
                Dictionary<string, CennikObject> cen = new Dictionary<string, CennikObject>();
                var v = rtc.ItemsSource;
                if(v != null)
                {
                    List<RadTabItem> listTab = (List<RadTabItem>)v;
                    if(listTab != null && listTab.Count > 0)
                    {
                        for(int i = 0; i<listTab.Count; i++)
                        {
                            // Each tab's content must be a RadPropertyGrid whose Tag holds a
                            // string key and whose Item holds a CennikObject; any other content
                            // makes the cast throw, and the exception is rethrown.
                            RadPropertyGrid rpg = (RadPropertyGrid)listTab[i].Content;
                            string cenn = (string)rpg.Tag;
                            CennikObject cenObj = (CennikObject)rpg.Item;
                            cen[cenn] = cenObj;
                        }
                        if (cen.Count > 0) _dic = cen;
                    }
                }
            }catch(Exception)
            {
                throw;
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
