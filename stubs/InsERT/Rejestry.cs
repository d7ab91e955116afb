// Stand-in for the ERP's Sfera SDK (a host program): the registers the import and its dialogs
// use, with the defaults the code names. No business rules of their own.
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.BibliotekaDokumentow.ObiektyBiznesowe;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.Asortymenty
{
    public class IAsortymenty : Rejestr<IAsortyment, Asortyment>
    {
        private readonly CennikiICeny.ICenniki cenniki;
        private readonly IJednostkiMiar jednostki;

        internal IAsortymenty(IEnumerable<Asortyment> dane, CennikiICeny.ICenniki cenniki, IJednostkiMiar jednostki)
            : base(a => a.Symbol, dane.Select(a => Uzupelnij(a, cenniki, jednostki)))
        {
            this.cenniki = cenniki;
            this.jednostki = jednostki;
        }

        protected override Asortyment NoweDane()
        {
            return Uzupelnij(new Asortyment(), cenniki, jednostki);
        }

        // każdy asortyment ma podstawową jednostkę miary (pierwszą z rejestru) i pozycję w każdym cenniku
        private static Asortyment Uzupelnij(Asortyment asortyment, CennikiICeny.ICenniki cenniki, IJednostkiMiar jednostki)
        {
            foreach (Cennik cennik in cenniki.Dane.Wszystkie())
                asortyment.PozycjeCennika.Add(new PozycjaCennika { Cennik = cennik });
            JednostkaMiary jednostka = jednostki.Dane.Wszystkie().FirstOrDefault();
            if (jednostka != null)
                new IJednostkiMiaryAsortymentu { asortyment = asortyment }.UstawPodstawowaJednostkeMiary(jednostka);
            return asortyment;
        }
    }

    public class IAsortyment : ObiektBiznesowy<Asortyment>
    {
        public IJednostkiMiaryAsortymentu JednostkiMiary
        {
            get { return new IJednostkiMiaryAsortymentu { asortyment = Dane }; }
        }

        public IDostawcyAsortymentu Dostawcy
        {
            get { return new IDostawcyAsortymentu { lista = Dane.dostawcy }; }
        }

        public IDostawcyAsortymentu Odbiorcy
        {
            get { return new IDostawcyAsortymentu { lista = Dane.odbiorcy }; }
        }

        public IProducentAsortymentu Producent
        {
            get { return new IProducentAsortymentu { asortyment = Dane }; }
        }

        public MediaDokumenty MediaDokumenty()
        {
            return Dane.media;
        }

        public void UstawStanMinimalny(Magazyn magazyn, decimal ilosc)
        {
            Dane.stanyMinimalne[magazyn] = ilosc;
        }

        public void UstawStanOptymalny(Magazyn magazyn, decimal ilosc)
        {
            Dane.stanyOptymalne[magazyn] = ilosc;
        }
    }

    public class IJednostkiMiaryAsortymentu
    {
        internal Asortyment asortyment;

        public JednostkaMiaryAsortymentu PobierzPodstawowaJednostkaMiary()
        {
            return asortyment.PodstawowaJednostkaMiaryAsortymentu;
        }

        // nowa podstawowa jednostka zastępuje dotychczasową
        public JednostkaMiaryAsortymentu UstawPodstawowaJednostkeMiary(JednostkaMiary jednostka)
        {
            asortyment.JednostkiMiar.Remove(asortyment.PodstawowaJednostkaMiaryAsortymentu);
            asortyment.PodstawowaJednostkaMiaryAsortymentu = Dodaj(jednostka, 1);
            return asortyment.PodstawowaJednostkaMiaryAsortymentu;
        }

        public JednostkaMiaryAsortymentu DodajJednostkeMiary(JednostkaMiary jednostka, JednostkaMiaryAsortymentu podstawowa, decimal ilePodstawowej, decimal ileDodatkowej)
        {
            return Dodaj(jednostka, ileDodatkowej / ilePodstawowej * podstawowa.Przelicznik);
        }

        private JednostkaMiaryAsortymentu Dodaj(JednostkaMiary jednostka, decimal przelicznik)
        {
            var jma = new JednostkaMiaryAsortymentu { Asortyment = asortyment, JednostkaMiary = jednostka, Przelicznik = przelicznik };
            asortyment.JednostkiMiar.Add(jma);
            return jma;
        }
    }

    public class IDostawcyAsortymentu
    {
        internal List<PodmiotAsortymentu> lista;

        public PodmiotAsortymentu Podstawowy
        {
            get { return lista.FirstOrDefault(); }
        }

        public PodmiotAsortymentu Dodaj(Podmiot podmiot)
        {
            var powiazanie = new PodmiotAsortymentu { Podmiot = podmiot };
            lista.Add(powiazanie);
            return powiazanie;
        }

        public void Usun(Podmiot podmiot)
        {
            lista.RemoveAll(x => x.Podmiot == podmiot);
        }
    }

    public class IProducentAsortymentu
    {
        internal Asortyment asortyment;

        public PodmiotAsortymentu Ustaw(Podmiot podmiot, string symbol)
        {
            asortyment.producent = new PodmiotAsortymentu { Podmiot = podmiot, Symbol = symbol };
            return asortyment.producent;
        }

        public void Usun()
        {
            asortyment.producent = null;
        }
    }

    public class IJednostkiMiar : Rejestr<IJednostkaMiary, JednostkaMiary>
    {
        internal IJednostkiMiar(IEnumerable<JednostkaMiary> dane) : base(j => j.Symbol, dane)
        {
        }
    }

    public class IJednostkaMiary : ObiektBiznesowy<JednostkaMiary>
    {
    }

    public class IGrupyAsortymentu : Rejestr<IGrupaAsortymentu, GrupaAsortymentu>
    {
        internal IGrupyAsortymentu(IEnumerable<GrupaAsortymentu> dane) : base(g => g.Nazwa, dane)
        {
        }
    }

    public class IGrupaAsortymentu : ObiektBiznesowy<GrupaAsortymentu>
    {
    }

    public class ICechyAsortymentu : Rejestr<ICechaAsortymentu, CechaAsortymentu>
    {
        internal ICechyAsortymentu(IEnumerable<CechaAsortymentu> dane) : base(c => c.Nazwa, dane)
        {
        }
    }

    public class ICechaAsortymentu : ObiektBiznesowy<CechaAsortymentu>
    {
    }

    public class ISzablonyAsortymentu
    {
    }

    public class IRodzajeAsortymentu
    {
        public RodzajeAsortymentuDomyslne DaneDomyslne { get; } = new RodzajeAsortymentuDomyslne();
    }

    public class RodzajeAsortymentuDomyslne
    {
        public RodzajAsortymentu Towar { get; } = new RodzajAsortymentu { Id = 1 };
        public RodzajAsortymentu Usluga { get; } = new RodzajAsortymentu { Id = 2 };
        public RodzajAsortymentu Komplet { get; } = new RodzajAsortymentu { Id = 3 };
        public RodzajAsortymentu Opakowanie { get; } = new RodzajAsortymentu { Id = 4 };
    }
}

namespace InsERT.Moria.Waluty
{
    public class IWaluty : Rejestr<IWaluta, Waluta>
    {
        internal IWaluty(IEnumerable<Waluta> dane) : base(w => w.Symbol, dane)
        {
            if (Dane.WyszukajPoSymbolu("PLN") == null)
                Dane.Dodaj(new Waluta { Symbol = "PLN", Nazwa = "złoty polski" });
            DaneDomyslne = new IWalutyDaneDomyslne { PLN = Dane.WyszukajPoSymbolu("PLN") };
        }

        public IWalutyDaneDomyslne DaneDomyslne { get; }
    }

    public class IWaluta : ObiektBiznesowy<Waluta>
    {
    }
}

namespace InsERT.Moria.Slowniki
{
    public class IStawkiVat
    {
        public StawkiVatDomyslne DaneDomyslne { get; } = new StawkiVatDomyslne();
    }

    public class StawkiVatDomyslne
    {
        public StawkaVat Stawka23 { get; } = new StawkaVat { Id = 1 };
        public StawkaVat Stawka8 { get; } = new StawkaVat { Id = 2 };
        public StawkaVat Stawka5 { get; } = new StawkaVat { Id = 3 };
        public StawkaVat Stawka0 { get; } = new StawkaVat { Id = 4 };
        public StawkaVat StawkaZW { get; } = new StawkaVat { Id = 5 };
    }
}

namespace InsERT.Moria.CennikiICeny
{
    public class ICenniki : Rejestr<ICennik, Cennik>
    {
        internal ICenniki(IEnumerable<Cennik> dane) : base(c => c.Tytul, dane)
        {
        }
    }

    public class ICennik : ObiektBiznesowy<Cennik>
    {
    }

    public class IPozycjeCennika : Rejestr<IPozycjaCennika, PozycjaCennika>
    {
        internal IPozycjeCennika() : base(p => p.Cennik.Tytul, Enumerable.Empty<PozycjaCennika>())
        {
        }
    }

    public class IPozycjaCennika : ObiektBiznesowy<PozycjaCennika>
    {
        public decimal Zysk
        {
            get { return Dane.Zysk; }
            set { Dane.Zysk = value; }
        }

        public decimal Narzut
        {
            get { return Dane.Narzut; }
            set { Dane.Narzut = value; }
        }

        public decimal Marza
        {
            get { return Dane.Marza; }
            set { Dane.Marza = value; }
        }
    }
}

namespace InsERT.Moria.Klienci
{
    public class IPodmioty : Rejestr<IPodmiot, Podmiot>
    {
        internal IPodmioty(IEnumerable<Podmiot> dane) : base(p => p.Symbol, dane)
        {
        }
    }

    public class IPodmiot : ObiektBiznesowy<Podmiot>
    {
    }
}

namespace InsERT.Moria.ModelOrganizacyjny
{
    public class IMagazyny : Rejestr<Magazyny.IMagazyn, Magazyn>
    {
        internal IMagazyny(IEnumerable<Magazyn> dane) : base(m => m.Symbol, dane)
        {
        }
    }
}

namespace InsERT.Moria.Magazyny
{
    public class IMagazyn : ObiektBiznesowy<Magazyn>
    {
    }
}
