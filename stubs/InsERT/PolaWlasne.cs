// Stand-in for the ERP's Sfera SDK (a host program): the advanced custom fields of items, defined
// in the host's data file, and the accessor that reads their choices and sets their values.
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Narzedzia.PolaWlasne2.Zaawansowane;

namespace InsERT.Moria.PolaWlasne2
{
    public class IZaawansowanePoleWlasne
    {
        public string Nazwa { get; internal set; }
        public TypSkalarnyZaawansowanegoPolaWlasnego Typ { get; internal set; }
        public bool JestReferencjaDoSlownika { get; internal set; }
        public RodzajSlownikowegoZrodlaDanych RodzajSlownika { get; internal set; }

        // słownik systemowy pola: Magazyny, Waluty albo RachunkiBankowe
        internal string SlownikSystemowy;
        internal List<ElementSlownikowegoZrodlaDanych<string>> wartosci = new List<ElementSlownikowegoZrodlaDanych<string>>();
    }

    public class IZaawansowanePolaWlasne
    {
        internal readonly List<IZaawansowanePoleWlasne> pola;

        internal IZaawansowanePolaWlasne(IEnumerable<IZaawansowanePoleWlasne> pola)
        {
            this.pola = pola.ToList();
        }

        public bool ObslugujeZaawansowanePolaWlasne(Type typ)
        {
            return typ == typeof(Asortyment);
        }

        public bool PosiadaZaawansowanePolaWlasne(Type typ)
        {
            return ObslugujeZaawansowanePolaWlasne(typ) && pola.Count > 0;
        }

        public IEnumerable<IZaawansowanePoleWlasne> PobierzZaawansowanePolaWlasne<T>()
        {
            return ObslugujeZaawansowanePolaWlasne(typeof(T)) ? pola : Enumerable.Empty<IZaawansowanePoleWlasne>();
        }

        public bool SprobujPobracZaawansowanePoleWlasne<T>(string nazwa, out IZaawansowanePoleWlasne pole)
        {
            pole = PobierzZaawansowanePolaWlasne<T>().FirstOrDefault(p => p.Nazwa == nazwa);
            return pole != null;
        }
    }
}

namespace InsERT.Moria.Narzedzia.PolaWlasne2.Zaawansowane
{
    public enum TypSkalarnyZaawansowanegoPolaWlasnego
    {
        Tekst,
        TekstWielowierszowy,
        Napis,
        LiczbaRzeczywista,
        LiczbaCalkowita,
        Data,
        Logiczny
    }

    public enum RodzajSlownikowegoZrodlaDanych
    {
        Brak,
        SlownikSystemowy,
        SlownikWlasny_Lokalny,
        SlownikWlasny_SQL
    }

    public class ElementSlownikowegoZrodlaDanych<T>
    {
        public T Klucz { get; set; }
        public string Wartosc { get; set; }
    }

    public class AccessorPolWlasnych
    {
        private readonly Sfera.Uchwyt uchwyt;
        private readonly Asortyment asortyment;

        public AccessorPolWlasnych(Sfera.Uchwyt uchwyt, Asortyment asortyment)
        {
            this.uchwyt = uchwyt;
            this.asortyment = asortyment;
        }

        private Moria.PolaWlasne2.IZaawansowanePoleWlasne Pole(string nazwa, RodzajSlownikowegoZrodlaDanych rodzaj, string slownikSystemowy = null)
        {
            var pole = uchwyt.PodajObiektTypu<Moria.PolaWlasne2.IZaawansowanePolaWlasne>().pola.First(p => p.Nazwa == nazwa);
            if (pole.RodzajSlownika != rodzaj || (slownikSystemowy != null && pole.SlownikSystemowy != slownikSystemowy))
                throw new InvalidOperationException("Pole " + nazwa + " nie jest tego rodzaju");
            return pole;
        }

        private IEnumerable<ElementSlownikowegoZrodlaDanych<T>> Wartosci<T>(string nazwa, RodzajSlownikowegoZrodlaDanych rodzaj, Func<string, T> klucz)
        {
            return Pole(nazwa, rodzaj).wartosci.Select(w => new ElementSlownikowegoZrodlaDanych<T> { Klucz = klucz(w.Klucz), Wartosc = w.Wartosc }).ToList();
        }

        private void Ustaw(string nazwa, object wartosc)
        {
            asortyment.polaZaawansowane[nazwa] = wartosc;
        }

        public IEnumerable<Magazyn> PobierzWartosciTypuSlownikSystemowyMagazynow(string nazwa)
        {
            Pole(nazwa, RodzajSlownikowegoZrodlaDanych.SlownikSystemowy, "Magazyny");
            return uchwyt.PodajObiektTypu<Moria.ModelOrganizacyjny.IMagazyny>().Dane.Wszystkie();
        }

        public void UstawWartoscTypuSlownikSystemowyMagazynow(string nazwa, int id) { Ustaw(nazwa, id); }

        public IEnumerable<Waluta> PobierzWartosciTypuSlownikSystemowyWalut(string nazwa)
        {
            Pole(nazwa, RodzajSlownikowegoZrodlaDanych.SlownikSystemowy, "Waluty");
            return uchwyt.PodajObiektTypu<Moria.Waluty.IWaluty>().Dane.Wszystkie();
        }

        public void UstawWartoscTypuSlownikSystemowyWalut(string nazwa, int id) { Ustaw(nazwa, id); }

        public IEnumerable<RachunekBankowy> PobierzWartosciTypuSlownikSystemowyRachunkowBankowych(string nazwa)
        {
            return Pole(nazwa, RodzajSlownikowegoZrodlaDanych.SlownikSystemowy, "RachunkiBankowe").wartosci
                .Select(w => new RachunekBankowy { Id = int.Parse(w.Klucz), Nazwa = w.Wartosc, Opis = w.Wartosc }).ToList();
        }

        public void UstawWartoscTypuSlownikSystemowyRachunkowBankowych(string nazwa, int id) { Ustaw(nazwa, id); }

        public IEnumerable<ElementSlownikowegoZrodlaDanych<int>> PobierzWartosciTypuSlownikWlasny(string nazwa, bool tylkoAktywne)
        {
            return Wartosci(nazwa, RodzajSlownikowegoZrodlaDanych.SlownikWlasny_Lokalny, int.Parse);
        }

        public void UstawWartoscTypuSlownikWlasny(string nazwa, int klucz) { Ustaw(nazwa, klucz); }

        public IEnumerable<ElementSlownikowegoZrodlaDanych<Guid>> PobierzWartosciTypuSlownikWlasnySqlByGuid(string nazwa, bool tylkoAktywne)
        {
            return Wartosci(nazwa, RodzajSlownikowegoZrodlaDanych.SlownikWlasny_SQL, Guid.Parse);
        }

        public void UstawWartoscTypuSlownikWlasnySqlByGuid(string nazwa, Guid klucz) { Ustaw(nazwa, klucz); }

        public IEnumerable<ElementSlownikowegoZrodlaDanych<int>> PobierzWartosciTypuSlownikWlasnySqlByInt(string nazwa, bool tylkoAktywne)
        {
            return Wartosci(nazwa, RodzajSlownikowegoZrodlaDanych.SlownikWlasny_SQL, int.Parse);
        }

        public void UstawWartoscTypuSlownikWlasnySqlByInt(string nazwa, int klucz) { Ustaw(nazwa, klucz); }

        public void UstawWartoscTypuTekst(string nazwa, string wartosc) { Ustaw(nazwa, wartosc); }

        public void UstawWartoscTypuLiczbaRzeczywista(string nazwa, decimal wartosc) { Ustaw(nazwa, wartosc); }

        public void UstawWartoscTypuLiczbaCalkowita(string nazwa, int wartosc) { Ustaw(nazwa, wartosc); }

        public void UstawWartoscTypuData(string nazwa, DateTime wartosc) { Ustaw(nazwa, wartosc); }

        public void UstawWartoscTypuLogicznego(string nazwa, bool wartosc) { Ustaw(nazwa, wartosc); }
    }
}
