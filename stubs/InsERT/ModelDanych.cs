// Stand-in for the ERP's Sfera SDK (a host program): the data of its business objects.
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Mox.BibliotekaDokumentow.ObiektyBiznesowe;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.ModelDanych
{
    public class Asortyment : Encja
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public RodzajAsortymentu Rodzaj { get; set; }
        public byte PodlegaPodzielonejPlatnosci { get; set; }
        public int? GrupaAsortymentuJpkVat { get; set; }
        public string Opis { get; set; }
        public bool PodlegaObrotowiVATMarza { get; set; }
        public string PelnaCharakterystyka { get; set; }
        public string StronaWWW { get; set; }
        public string PKWiU { get; set; }
        public string KodCN { get; set; }
        public string Uwagi { get; set; }
        public bool SprzedazMobilna { get; set; }
        public bool SklepInternetowy { get; set; }
        public bool SerwisAukcyjny { get; set; }
        public bool WyswietlajKomunikat { get; set; }
        public PolaWlasneAsortymentu PolaWlasne { get; } = new PolaWlasneAsortymentu();
        public StawkaVat StawkaVatSprzedaz { get; set; }
        public StawkaVat StawkaVatKupno { get; set; }
        public decimal CenaEwidencyjna { get; set; }
        public Waluta WalutaCenyEwidencyjnej { get; set; }
        public GrupaAsortymentu Grupa { get; set; }
        public ICollection<CechaAsortymentu> Cechy { get; } = new List<CechaAsortymentu>();
        public ICollection<JednostkaMiaryAsortymentu> JednostkiMiar { get; } = new List<JednostkaMiaryAsortymentu>();
        public JednostkaMiaryAsortymentu PodstawowaJednostkaMiaryAsortymentu { get; set; }
        public ICollection<PozycjaCennika> PozycjeCennika { get; } = new List<PozycjaCennika>();

        internal readonly List<PodmiotAsortymentu> dostawcy = new List<PodmiotAsortymentu>();
        internal readonly List<PodmiotAsortymentu> odbiorcy = new List<PodmiotAsortymentu>();
        internal PodmiotAsortymentu producent;
        internal readonly MediaDokumenty media = new MediaDokumenty();
        internal readonly Dictionary<string, object> polaZaawansowane = new Dictionary<string, object>();
        internal readonly Dictionary<Magazyn, decimal> stanyMinimalne = new Dictionary<Magazyn, decimal>();
        internal readonly Dictionary<Magazyn, decimal> stanyOptymalne = new Dictionary<Magazyn, decimal>();

        public IEnumerable<PodmiotAsortymentu> Dostawcy()
        {
            return dostawcy;
        }

        public PodmiotAsortymentu Producent()
        {
            return producent;
        }

        public IEnumerable<PodmiotAsortymentu> Odbiorcy()
        {
            return odbiorcy;
        }
    }

    public class PolaWlasneAsortymentu
    {
        public string PoleWlasne1 { get; set; }
        public string PoleWlasne2 { get; set; }
        public string PoleWlasne3 { get; set; }
        public string PoleWlasne4 { get; set; }
        public string PoleWlasne5 { get; set; }
        public string PoleWlasne6 { get; set; }
        public string PoleWlasne7 { get; set; }
        public string PoleWlasne8 { get; set; }
    }

    public class PodmiotAsortymentu
    {
        public Podmiot Podmiot { get; set; }
        public string Symbol { get; set; }
        public int SredniCzasDostawy { get; set; }
        public decimal CenaDeklarowana { get; set; }
        public Waluta WalutaCenyDeklarowanej { get; set; }
        public string Uwagi { get; set; }
    }

    public class JednostkaMiary : Encja
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public string SymbolDlaUrzadzeniaFiskalnego { get; set; }
        public int Precyzja { get; set; }
        public int Typ { get; set; }
    }

    public class JednostkaMiaryAsortymentu
    {
        public Asortyment Asortyment { get; set; }
        public JednostkaMiary JednostkaMiary { get; set; }
        public decimal Przelicznik { get; set; } = 1;
        public ICollection<KodKreskowy> KodyKreskowe { get; } = new List<KodKreskowy>();
        public KodKreskowy PodstawowyKodKreskowy { get; set; }
        public decimal Objetosc { get; set; }
        public decimal Masa { get; set; }
        public decimal RozmiarWysokosc { get; set; }
        public decimal RozmiarSzerokosc { get; set; }
        public decimal RozmiarDlugosc { get; set; }
        public JednostkaMiary JednostkaMiaryRozmiaru { get; set; }
    }

    public class KodKreskowy
    {
        public string Kod { get; set; }
    }

    public class Waluta : Encja
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
    }

    public class GrupaAsortymentu : Encja
    {
        public string Nazwa { get; set; }
    }

    public class CechaAsortymentu : Encja
    {
        public string Nazwa { get; set; }
    }

    public class RodzajAsortymentu : Encja
    {
    }

    public class StawkaVat : Encja
    {
    }

    public class Cennik : Encja
    {
        public string Tytul { get; set; }
    }

    public class PozycjaCennika : Encja
    {
        public Cennik Cennik { get; set; }
        public Waluta WalutaCenyBazowej { get; set; }
        public decimal CenaKalkulacyjna { get; set; }
        public decimal SzacowanyKoszt { get; set; }
        public decimal CenaNetto { get; set; }
        public decimal CenaBrutto { get; set; }
        public decimal RabatDomyslny { get; set; }
        public decimal Zysk { get; set; }
        public decimal Narzut { get; set; }
        public decimal Marza { get; set; }
    }

    public class Podmiot : Encja
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public string NIP { get; set; }
    }

    public class Magazyn : Encja
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
    }

    public class RachunekBankowy : Encja
    {
        public string Nazwa { get; set; }
        public string Opis { get; set; }
    }

    public class IWalutyDaneDomyslne
    {
        public Waluta PLN { get; internal set; }
    }
}

namespace InsERT.Mox.BibliotekaDokumentow.ObiektyBiznesowe
{
    public class MediaDokument
    {
        public string Nazwa { get; set; }
        public string Opis { get; set; }
        public int Szerokosc { get; set; }
        public int Wysokosc { get; set; }
        public string Typ { get; set; }
        public long Rozmiar { get; set; }
        public DokumentZawartosc DokumentZawartosc { get; set; }
    }

    public class DokumentZawartosc
    {
        public byte[] Dane { get; set; }
    }

    public class IMediaDokument
    {
        public MediaDokument Dane { get; internal set; }
    }

    public class MediaDokumenty : List<MediaDokument>
    {
        public IMediaDokument UtworzMediaDokument()
        {
            var dokument = new MediaDokument();
            Add(dokument);
            return new IMediaDokument { Dane = dokument };
        }
    }
}
