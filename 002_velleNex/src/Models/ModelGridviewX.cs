/*
 * Describes an assortment record and its nested supplier, price-list and PW records as classes of
 * plain properties, each tagged with DisplayAttribute metadata. Name gives the label, GroupName
 * the section and Order the position, so an editor that reads these attributes can lay out and
 * sort the fields without extra code. Every string property also carries the MyConverter type
 * converter, while the object-typed properties of PropertyClass have none. The nested classes
 * override ToString to return an empty string. ProfilClass keeps PropertyClass, CennikObject and
 * PWObject together as one saved profile.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Controls;

namespace velleNex.Models
{
    #region Pole Klasy

    /// <summary>
    /// Flat set of mostly string properties, one for each field shown to the user, split into the
    /// groups WYSZUKIWANIE, PODSTAWOWE, CENY, MIARY, STANY, OPIS, DOSTAWY, GALERIA and POLA WŁASNE.
    /// Each group uses its own block of Order values: 0, then 1–15, then the 100s, 200s, 300s,
    /// 400s, 700s, 900s and 1100s. A field can therefore be added inside a block without
    /// renumbering any other group. All members are auto-properties with no initializers, so a new
    /// instance starts with every value null.
    /// </summary>
    public class PropertyClass
    {

        #region Grupa "WYSZUKIWANIE"
        /// <summary>
        /// This is the only member of its group and the only one with Order 0, so it sorts ahead of
        /// every other field when fields are ordered by Order.
        /// </summary>
        [Display(
            Name = "Wyszukaj asortyment po",
            GroupName = "WYSZUKIWANIE",
            Order = 0)]
        [TypeConverter(typeof(MyConverter))]
        public string WyszukiwaniePo { get; set; }

        #endregion

        #region Grupa "Podstawowe"

        /// <summary>
        /// Order starts again at 1 for this group and runs without gaps up to 15 on the last
        /// member, TowarPodlegaObrotowiVAT.
        /// </summary>
        [Display(
            Name = "Symbol",
            GroupName = "PODSTAWOWE",
            Order = 1)]
        [TypeConverter(typeof(MyConverter))]
        public string Symbol { get; set; }

        [Display(
            Name = "Nazwa",
            GroupName = "PODSTAWOWE",
            Order = 2)]
        [TypeConverter(typeof(MyConverter))]
        public string Nazwa { get; set; }

        [Display(
            Name = "Opis",
            GroupName = "PODSTAWOWE",
            Order = 3)]
        [TypeConverter(typeof(MyConverter))]
        public string Opis { get; set; }

        /// <summary>
        /// The sales and purchase VAT rates are separate strings. Nothing in this class links one
        /// to the other.
        /// </summary>
        [Display(
            Name = "Stawka VAT sprzedaży",
            GroupName = "PODSTAWOWE",
            Order = 4)]
        [TypeConverter(typeof(MyConverter))]
        public string StawkaVatSprzedazy { get; set; }

        [Display(
            Name = "Stawka VAT zakupu",
            GroupName = "PODSTAWOWE",
            Order = 5)]
        [TypeConverter(typeof(MyConverter))]
        public string StawkaVatZakupu { get; set; }

        [Display(
            Name = "Podzielona płatność",
            GroupName = "PODSTAWOWE",
            Order = 6)]
        [TypeConverter(typeof(MyConverter))]
        public string PodzielonaPlatnosc { get; set; }

        /// <summary>
        /// The allowed kinds are listed only in the Description text. The property itself is an
        /// unrestricted string.
        /// </summary>
        [Display(
            Name = "Rodzaj",
            GroupName = "PODSTAWOWE",
            Description = "Towar | Usługa | Opakowanie | Opłata | itp.",
            Order = 7)]
        [TypeConverter(typeof(MyConverter))]
        public string Rodzaj { get; set; }


        [Display(
            Name = "PKWiU",
            GroupName = "PODSTAWOWE",
            Order = 8)]
        [TypeConverter(typeof(MyConverter))]
        public string PKWiU { get; set; }


        [Display(
            Name = "Kod CN",
            GroupName = "PODSTAWOWE",
            Order = 9)]
        [TypeConverter(typeof(MyConverter))]
        public string KodCN { get; set; }


        /// <summary>
        /// The five JPK group slots take Orders 10–14, so they sort together in numeric order.
        /// </summary>
        [Display(
            Name = "Grupa JPK 1",
            GroupName = "PODSTAWOWE",
            Order = 10)]
        [TypeConverter(typeof(MyConverter))]
        public string GrupaJPK1 { get; set; }


        [Display(
            Name = "Grupa JPK 2",
            GroupName = "PODSTAWOWE",
            Order = 11)]
        [TypeConverter(typeof(MyConverter))]
        public string GrupaJPK2 { get; set; }


        [Display(
            Name = "Grupa JPK 3",
            GroupName = "PODSTAWOWE",
            Order = 12)]
        [TypeConverter(typeof(MyConverter))]
        public string GrupaJPK3 { get; set; }


        [Display(
            Name = "Grupa JPK 4",
            GroupName = "PODSTAWOWE",
            Order = 13)]
        [TypeConverter(typeof(MyConverter))]
        public string GrupaJPK4 { get; set; }


        [Display(
            Name = "Grupa JPK 5",
            GroupName = "PODSTAWOWE",
            Order = 14)]
        [TypeConverter(typeof(MyConverter))]
        public string GrupaJPK5 { get; set; }

        /// <summary>
        /// The short label "Towar" differs from the property name, so the Description text carries
        /// the field's meaning in the editor.
        /// </summary>
        [Display(
            Name = "Towar",
            GroupName = "PODSTAWOWE",
            Description = "Podlega lub nie, obrotowi VAT marża",
            Order = 15)]
        [TypeConverter(typeof(MyConverter))]
        public string TowarPodlegaObrotowiVAT { get; set; }

        #endregion

        #region Grupa "Ceny"

        /// <summary>
        /// Order jumps to 100 for the price group. Its two fields take 100 and 101, with the
        /// currency directly after the price.
        /// </summary>
        [Display(
            Name = "Cena ewidencyjna",
            GroupName = "CENY",
            Order = 100)]
        [TypeConverter(typeof(MyConverter))]
        public string CenaEwidencyjna { get; set; }


        [Display(
            Name = "Waluta ceny ewidencyjnej",
            GroupName = "CENY",
            Order = 101)]
        [TypeConverter(typeof(MyConverter))]
        public string WalutaEwidencyjna { get; set; }

        #endregion

        #region Grupa "Miary"

        /// <summary>
        /// Unlike the string fields, this property has no TypeConverter attribute. The converter
        /// that applies is whatever the PodstawowaJM type itself provides.
        /// </summary>
        [Display(
            Name = "Podstawowa jednostka miary",
            GroupName = "MIARY",
            Order = 200)]
        public PodstawowaJM PodstawowaJednostka { get; set; }

        /// <summary>
        /// Order 202 leaves 201 unused. Only relative order matters, so the two unit fields still
        /// sort as 200 and then 202.
        /// </summary>
        [Display(
            Name = "Dodatkowa jednostka miary",
            GroupName = "MIARY",
            Order = 202)]
        public DodatkowaJM DodatkowaJednostka { get; set; }

        #endregion

        #region Grupa "Stany"

        /// <summary>
        /// The stock group uses Orders 300 and 301, minimum before optimum.
        /// </summary>
        [Display(
            Name = "Ilość minimalna",
            GroupName = "STANY",
            Order = 300)]
        [TypeConverter(typeof(MyConverter))]
        public string IloscMinimalna { get; set; }

        [Display(
            Name = "Ilość optymalna",
            GroupName = "STANY",
            Order = 301)]
        [TypeConverter(typeof(MyConverter))]
        public string IloscOptymalna { get; set; }

        #endregion

        #region Grupa "Opis"

        /// <summary>
        /// The OPIS group is the largest block, with thirteen fields on Orders 400 through 412 and
        /// no gaps.
        /// </summary>
        [Display(
            Name = "Strona WWW",
            GroupName = "OPIS",
            Order = 400)]
        [TypeConverter(typeof(MyConverter))]
        public string StronaWWW { get; set; }

        [Display(
            Name = "Uwagi",
            GroupName = "OPIS",
            Order = 401)]
        [TypeConverter(typeof(MyConverter))]
        public string Uwagi { get; set; }

        [Display(
            Name = "Grupa asortymentu",
            GroupName = "OPIS",
            Order = 402)]
        [TypeConverter(typeof(MyConverter))]
        public string GrupaAsortymentu { get; set; }

        /// <summary>
        /// The five Cecha slots are independent strings on Orders 403–407, numbered in the same
        /// sequence as their labels.
        /// </summary>
        [Display(
            Name = "Cecha 1",
            GroupName = "OPIS",
            Order = 403)]
        [TypeConverter(typeof(MyConverter))]
        public string Cecha_1 { get; set; }

        [Display(
            Name = "Cecha 2",
            GroupName = "OPIS",
            Order = 404)]
        [TypeConverter(typeof(MyConverter))]
        public string Cecha_2 { get; set; }

        [Display(
            Name = "Cecha 3",
            GroupName = "OPIS",
            Order = 405)]
        [TypeConverter(typeof(MyConverter))]
        public string Cecha_3 { get; set; }

        [Display(
            Name = "Cecha 4",
            GroupName = "OPIS",
            Order = 406)]
        [TypeConverter(typeof(MyConverter))]
        public string Cecha_4 { get; set; }

        [Display(
            Name = "Cecha 5",
            GroupName = "OPIS",
            Order = 407)]
        [TypeConverter(typeof(MyConverter))]
        public string Cecha_5 { get; set; }

        /// <summary>
        /// The shop, auction and mobile-sale flags are stored as strings like every other field
        /// here, not as bool.
        /// </summary>
        [Display(
            Name = "Pozycja do sklepu internetowego",
            GroupName = "OPIS",
            Order = 408)]
        [TypeConverter(typeof(MyConverter))]
        public string DoSklepuInternetowego { get; set; }

        [Display(
            Name = "Pozycja do serwisu aukcyjnego",
            GroupName = "OPIS",
            Order = 409)]
        [TypeConverter(typeof(MyConverter))]
        public string DoSerwisuAukyjnego { get; set; }

        [Display(
            Name = "Pozycja do sprzedaży mobilnej",
            GroupName = "OPIS",
            Order = 410)]
        [TypeConverter(typeof(MyConverter))]
        public string DoSprzedazyMobilnej { get; set; }

        [Display(
            Name = "Wyświetlaj komunikat wystawiając dokument",
            GroupName = "OPIS",
            Order = 411)]
        [TypeConverter(typeof(MyConverter))] 
        public string WyswietlajKomunikat { get; set; }

        [Display(
            Name = "Pełna charakterystyka",
            GroupName = "OPIS",
            Order = 412)]
        [TypeConverter(typeof(MyConverter))]
        public string PelnaCharakterystyka { get; set; }
        #endregion

        #region Grupa "Dostawy"

        /// <summary>
        /// The four DOSTAWY properties are object-typed. Each points to a class with the same six
        /// labelled fields. None is created by this class, so each stays null until it is assigned.
        /// </summary>
        [Display(
            Name = "Dostawca Podstawowy",
            GroupName = "DOSTAWY",
            Order = 700)]
        public DostawcaPodstawowyClass DostawcaPodstawowy { get; set; }

        [Display(
            Name = "Dostawca",
            GroupName = "DOSTAWY",
            Order = 701)]
        public DostawcaClass Dostawca { get; set; }

        [Display(
            Name = "Producent",
            GroupName = "DOSTAWY",
            Order = 702)]
        public ProducentClass Producent { get; set; }

        [Display(
            Name = "Odbiorca",
            GroupName = "DOSTAWY",
            Order = 703)]
        public OdbiorcaClass Odbiorca { get; set; }

        #endregion

        #region Grupa "Galeria"

        /// <summary>
        /// The five photo slots take Orders 900–904, one string for each slot.
        /// </summary>
        [Display(
            Name = "Zdjecie 1",
            GroupName = "GALERIA",
            Order = 900)]
        [TypeConverter(typeof(MyConverter))]
        public string Zdjecie1 { get; set; }

        [Display(
            Name = "Zdjecie 2",
            GroupName = "GALERIA",
            Order = 901)]
        [TypeConverter(typeof(MyConverter))]
        public string Zdjecie2 { get; set; }

        [Display(
            Name = "Zdjecie 3",
            GroupName = "GALERIA",
            Order = 902)]
        [TypeConverter(typeof(MyConverter))]
        public string Zdjecie3 { get; set; }

        [Display(
            Name = "Zdjecie 4",
            GroupName = "GALERIA",
            Order = 903)]
        [TypeConverter(typeof(MyConverter))]
        public string Zdjecie4 { get; set; }

        [Display(
            Name = "Zdjecie 5",
            GroupName = "GALERIA",
            Order = 904)]
        [TypeConverter(typeof(MyConverter))]
        public string Zdjecie5 { get; set; }


        #endregion

        #region Grupa "Pola własne"

        /// <summary>
        /// Orders in this group run 1100, 1101 and 1102, then 1104 to 1108, leaving 1103 unused.
        /// Sorting still places the slots 1 to 8 in sequence.
        /// </summary>
        [Display(
            Name = "Pole własne 1",
            GroupName = "POLA WŁASNE",
            Order = 1100)]
        [TypeConverter(typeof(MyConverter))]
        public string PoleWlasne1 { get; set; }

        [Display(
            Name = "Pole własne 2",
            GroupName = "POLA WŁASNE",
            Order = 1101)]
        [TypeConverter(typeof(MyConverter))]
        public string PoleWlasne2 { get; set; }

        [Display(
            Name = "Pole własne 3",
            GroupName = "POLA WŁASNE",
            Order = 1102)]
        [TypeConverter(typeof(MyConverter))]
        public string PoleWlasne3 { get; set; }

        [Display(
            Name = "Pole własne 4",
            GroupName = "POLA WŁASNE",
            Order = 1104)]
        [TypeConverter(typeof(MyConverter))]
        public string PoleWlasne4 { get; set; }

        [Display(
            Name = "Pole własne 5",
            GroupName = "POLA WŁASNE",
            Order = 1105)]
        [TypeConverter(typeof(MyConverter))]
        public string PoleWlasne5 { get; set; }

        [Display(
            Name = "Pole własne 6",
            GroupName = "POLA WŁASNE",
            Order = 1106)]
        [TypeConverter(typeof(MyConverter))]
        public string PoleWlasne6 { get; set; }

        [Display(
            Name = "Pole własne 7",
            GroupName = "POLA WŁASNE",
            Order = 1107)]
        [TypeConverter(typeof(MyConverter))]
        public string PoleWlasne7 { get; set; }

        [Display(
            Name = "Pole własne 8",
            GroupName = "POLA WŁASNE",
            Order = 1108)]
        [TypeConverter(typeof(MyConverter))]
        public string PoleWlasne8 { get; set; }

        #endregion

    }
    #endregion

    #region Cenniki i PW

    /// <summary>
    /// Holds the fields of one price-list entry. ProfilClass stores these in a string-keyed
    /// dictionary, one object per key. No GroupName is set, and Order starts at 2, so the nine
    /// fields sort from 2 to 10 in declaration order.
    /// </summary>
    public class CennikObject
    {
        [Display(Name = "Waluta", Order = 2)]
        [TypeConverter(typeof(MyConverter))]
        public string Waluta { get; set; }

        [Display(Name = "Podstawa kalkulacji", Order = 3)]
        [TypeConverter(typeof(MyConverter))]
        public string PodstawaKalkulacji { get; set; }

        [Display(Name = "Koszt", Order = 4)]
        [TypeConverter(typeof(MyConverter))]
        public string Koszt { get; set; }

        [Display(Name = "Zysk", Order = 5)]
        [TypeConverter(typeof(MyConverter))]
        public string Zysk { get; set; }

        [Display(Name = "Narzut", Order = 6)]
        [TypeConverter(typeof(MyConverter))]
        public string Narzut { get; set; }

        [Display(Name = "Marża", Order = 7)]
        [TypeConverter(typeof(MyConverter))]
        public string Marza { get; set; }

        [Display(Name = "Cena netto", Order = 8)]
        [TypeConverter(typeof(MyConverter))]
        public string CenaNetto { get; set; }

        [Display(Name = "Cena brutto", Order = 9)]
        [TypeConverter(typeof(MyConverter))]
        public string CenaBrutto { get; set; }

        [Display(Name = "Rabat domyślny", Order = 10)]
        [TypeConverter(typeof(MyConverter))]
        public string Rabat { get; set; }

        /// <summary>
        /// Replaces the default ToString, which would return the type's full name. Anything that
        /// renders the object as text, such as a collapsed row in a property editor, shows nothing
        /// instead.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }

    /// <summary>
    /// Holds a single value. ProfilClass keeps these in a separate string-keyed dictionary next to
    /// the price lists.
    /// </summary>
    public class PWObject
    {
        [Display(Name = "Wartość PW", Order = 1)]
        [TypeConverter(typeof(MyConverter))]
        public string Wartosc { get; set; }
    }
    #endregion

    #region Dostwcy

    /// <summary>
    /// Has the same six labels and Orders 1 to 6 as DostawcaClass, ProducentClass and
    /// OdbiorcaClass. Only the C# property names differ, each with its own suffix, so no property
    /// name repeats across the four classes.
    /// </summary>
    public class DostawcaPodstawowyClass
    {
        [Display(Name = "Kontrahent", Order = 1)]
        [TypeConverter(typeof(MyConverter))]
        public string DostawcaPodstawowy { get; set; }

        [Display(Name = "Symbol u kontrahenta", Order = 2)]
        [TypeConverter(typeof(MyConverter))]
        public string SymbolUDostawcaPodstawowego { get; set; }

        [Display(Name = "Średni czas dostawy", Order = 3)]
        [TypeConverter(typeof(MyConverter))]
        public string SredniCzasDostawyDostawcyPodstawowego { get; set; }

        [Display(Name = "Deklarowana cena", Order = 4)]
        [TypeConverter(typeof(MyConverter))]
        public string DeklarowanaCenaDostawcyPodstawowego { get; set; }

        [Display(Name = "Waluta ceny deklarowanej", Order = 5)]
        [TypeConverter(typeof(MyConverter))]
        public string WalutaCenyDeklarowanejDostawcyPodstawowego { get; set; }

        [Display(Name = "Uwagi", Order = 6)]
        [TypeConverter(typeof(MyConverter))]
        public string UwagiDostawcyPodstawowego { get; set; }


        /// <summary>
        /// An empty string replaces the type name wherever this object is shown as text.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }

    /// <summary>
    /// This class has the same layout as DostawcaPodstawowyClass, with the suffix Dostawcy on its
    /// property names.
    /// </summary>
    public class DostawcaClass
    {
        [Display(Name = "Kontrahent", Order = 1)]
        [TypeConverter(typeof(MyConverter))]
        public string Dostawca { get; set; }

        [Display(Name = "Symbol u kontrahenta", Order = 2)]
        [TypeConverter(typeof(MyConverter))]
        public string SymbolUDostawcy { get; set; }

        [Display(Name = "Średni czas dostawy", Order = 3)]
        [TypeConverter(typeof(MyConverter))]
        public string SredniCzasDostawyDostawcy { get; set; }

        [Display(Name = "Deklarowana cena", Order = 4)]
        [TypeConverter(typeof(MyConverter))]
        public string DeklarowanaCenaDostawcy { get; set; }

        [Display(Name = "Waluta ceny deklarowanej", Order = 5)]
        [TypeConverter(typeof(MyConverter))]
        public string WalutaCenyDeklarowanejDostawcy { get; set; }

        [Display(Name = "Uwagi", Order = 6)]
        [TypeConverter(typeof(MyConverter))]
        public string UwagiDostawcy { get; set; }


        /// <summary>
        /// Returns empty text in place of the type name, the same as in the other three
        /// supplier-like classes.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }

    /// <summary>
    /// This class has the same six-field layout, with the suffix Producenta on its property names.
    /// </summary>
    public class ProducentClass
    {
        [Display(Name = "Kontrahent", Order = 1)]
        [TypeConverter(typeof(MyConverter))]
        public string Producent { get; set; }

        [Display(Name = "Symbol u kontrahenta", Order = 2)]
        [TypeConverter(typeof(MyConverter))]
        public string SymbolUProducenta { get; set; }

        [Display(Name = "Średni czas dostawy", Order = 3)]
        [TypeConverter(typeof(MyConverter))]
        public string SredniCzasDostawyProducenta { get; set; }

        [Display(Name = "Deklarowana cena", Order = 4)]
        [TypeConverter(typeof(MyConverter))]
        public string DeklarowanaCenaProducenta { get; set; }

        [Display(Name = "Waluta ceny deklarowanej", Order = 5)]
        [TypeConverter(typeof(MyConverter))]
        public string WalutaCenyDeklarowanejProducenta { get; set; }

        [Display(Name = "Uwagi", Order = 6)]
        [TypeConverter(typeof(MyConverter))]
        public string UwagiProducenta { get; set; }


        /// <summary>
        /// Returns empty text in place of the type name.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }

    /// <summary>
    /// This class has the same six-field layout, with the suffix Odbiorcy on its property names. It
    /// keeps the delivery-time and declared-price fields even for a recipient.
    /// </summary>
    public class OdbiorcaClass
    {
        [Display(Name = "Kontrahent", Order = 1)]
        [TypeConverter(typeof(MyConverter))]
        public string Odbiorca { get; set; }

        [Display(Name = "Symbol u kontrahenta", Order = 2)]
        [TypeConverter(typeof(MyConverter))]
        public string SymbolUOdbiorcy { get; set; }

        [Display(Name = "Średni czas dostawy", Order = 3)]
        [TypeConverter(typeof(MyConverter))]
        public string SredniCzasDostawyOdbiorcy { get; set; }

        [Display(Name = "Deklarowana cena", Order = 4)]
        [TypeConverter(typeof(MyConverter))]
        public string DeklarowanaCenaOdbiorcy { get; set; }

        [Display(Name = "Waluta ceny deklarowanej", Order = 5)]
        [TypeConverter(typeof(MyConverter))]
        public string WalutaCenyDeklarowanejOdbiorcy { get; set; }

        [Display(Name = "Uwagi", Order = 6)]
        [TypeConverter(typeof(MyConverter))]
        public string UwagiOdbiorcy { get; set; }

        /// <summary>
        /// Returns empty text in place of the type name.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }


    #endregion
}
