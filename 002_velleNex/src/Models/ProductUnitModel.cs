/*
 * Defines two flat property sets, one for a product's base unit of measure and one for an
 * additional unit, laid out for a property grid. Every property is a string whose Display
 * attribute supplies its caption and sort order, and whose TypeConverter is MyConverter. When the
 * grid asks MyConverter for choices, it builds a ListOfColumns. That object reads
 * PageSelectProperty_ViewModel.ListaKolumn at that moment and hands back its names, so each field
 * is offered a dropdown of those column names.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace velleNex.Models
{
    // Model danych rozedżki "Jednostka podstawowa"
    public class PodstawowaJM
    {
        /// <summary>
        /// Order runs from 200 to 210 across these properties, and the grid sorts by it, so a new
        /// field needs an Order that places it where it should appear.
        /// </summary>
        [Display(Name = "Kod kreskowy", Order = 200)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string PodstawowyKodKreskowy { get; set; }

        [Display(Name = "Dodatkowy kod kreskowy", Order = 201)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowyKodKreskowy { get; set; }

        [Display(Name = "Symbol JM", Order = 202)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string PodstawowaJMSymbol { get; set; }

        [Display(Name = "Nazwa JM", Order = 203)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string PodstawowaJMNazwa { get; set; }

        [Display(Name = "Nazwa dla UF", Order = 204)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string NazwaDlaUF { get; set; }

        [Display(Name = "Typ jednoski miary", Order = 205)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string TypJM { get; set; }

        [Display(Name = "Objętość towaru w [m3]", Order = 206)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string ObjętośćTowaruWm3 { get; set; }

        [Display(Name = "Masa towaru w [kg]", Order = 207)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string MasaTowaruWkg { get; set; }

        [Display(Name = "Wysokość w [m]", Order = 208)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string WysokoscWm { get; set; }

        [Display(Name = "Szerokość w [m]", Order = 209)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string SzerokoscWm { get; set; }

        [Display(Name = "Długość w [m]", Order = 210)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DlugoscWm { get; set; }

        /// <summary>
        /// Returning an empty string means any place that shows this object through ToString shows
        /// blank text instead of the type's full name.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }
    // Model danych rozedżki "Jednostka dodatkowa"
    public class DodatkowaJM
    {

        /// <summary>
        /// Mirrors PodstawowaJM field for field, with a DodatkowaJM prefix on each name, and adds
        /// DodatkowaJMPrzelicznik.
        /// </summary>
        [Display(Name = "Kod kreskowy", Order = 200)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMPodstawowyKodKreskowy { get; set; }

        [Display(Name = "Dodatkowy kod kreskowy", Order = 201)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMDodatkowyKodKreskowy { get; set; }

        [Display(Name = "Przelicznik", Order = 201)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMPrzelicznik { get; set; }

        [Display(Name = "Symbol JM", Order = 202)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMSymbol { get; set; }

        [Display(Name = "Nazwa JM", Order = 203)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMNazwa { get; set; }

        [Display(Name = "Nazwa dla UF", Order = 204)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMNazwaDlaUF { get; set; }

        [Display(Name = "Typ jednoski miary", Order = 205)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMTypJM { get; set; }

        [Display(Name = "Objętość towaru w [m3]", Order = 206)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMObjętośćTowaruWm3 { get; set; }

        [Display(Name = "Masa towaru w [kg]", Order = 207)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMMasaTowaruWkg { get; set; }

        [Display(Name = "Wysokość w [m]", Order = 208)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMWysokoscWm { get; set; }

        [Display(Name = "Szerokość w [m]", Order = 209)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMSzerokoscWm { get; set; }

        [Display(Name = "Długość w [m]", Order = 210)]
        [TypeConverterAttribute(typeof(MyConverter))]
        public string DodatkowaJMDlugoscWm { get; set; }

        public override string ToString()
        {
            return "";
        }
    }
    //klasa parametrująca kolumnami wyświetlanymi w wyświetlamaych tabelach
    public class MyConverter : TypeConverter
    {
        /// <summary>
        /// Returning true makes the grid offer the GetStandardValues list as a dropdown.
        /// GetStandardValuesExclusive keeps its base value of false, so a value that is not in the
        /// list can still be typed.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// The choices always come from a new ListOfColumns, so columns loaded after the grid was
        /// built still show up. Any exception returns the base result, which gives no list.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                ListOfColumns items = new ListOfColumns();
                if (items != null)
                {
                    // The dropdown entries are the strings in Names, in list order; for example, a
                    // list holding "Nazwa" and "Cena" gives exactly those two choices.
                    return new TypeConverter.StandardValuesCollection(items.Names);
                }
            }
            catch (System.Exception) 
            {

            }
            return base.GetStandardValues(context);
        }
    }


    //klasa pobierająca listę kolumn
    public class ListOfColumns
    {
        /// <summary>
        /// Filled once in the constructor; this instance does not read the ListaKolumn property
        /// again.
        /// </summary>
        private System.Collections.Generic.List<string> myNames;
        public ListOfColumns()
        {
            myNames = ViewModel.PageSelectProperty_ViewModel.ListaKolumn;
        }
        /// <summary>
        /// Browsable(false) hides Names if an instance of this class is itself shown in a property
        /// grid.
        /// </summary>
        [Browsable(false)]
        public System.Collections.Generic.List<string> Names
        {
            get
            {
                return myNames;
            }
        }
    }
}
