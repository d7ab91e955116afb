// Stand-in for the ERP's Sfera SDK (a host program): business objects over in-memory registers.
// Utworz() gives a new object, its Zapisz() puts it in the register, Znajdz finds one by its key
// and Dane.Wszystkie() lists them. The SDK's interfaces stand here as plain classes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace InsERT.Mox.ObiektyBiznesowe
{
    public class Encja
    {
        public int Id { get; set; }
    }

    public interface IObiektBiznesowy : IDisposable
    {
        bool Zapisz();
        IList<string> Bledy { get; }
    }

    public class ObiektBiznesowy<TDane> : IObiektBiznesowy where TDane : Encja
    {
        internal DaneRejestru<TDane> rejestr;

        public TDane Dane { get; internal set; }

        public IList<string> Bledy { get; } = new List<string>();

        /// <summary>
        /// This stub always adds Dane to the in-memory register, returns true and leaves Bledy
        /// empty, whereas the SDK's Zapisz validates the object, writes it to the database, and
        /// returns false with messages in Bledy when that fails.
        /// </summary>
        public bool Zapisz()
        {
            rejestr.Dodaj(Dane);
            return true;
        }

        public void Dispose()
        {
        }
    }

    public class DaneRejestru<T> where T : Encja
    {
        private readonly List<T> lista = new List<T>();
        private readonly Func<T, string> klucz;

        internal DaneRejestru(Func<T, string> klucz)
        {
            this.klucz = klucz;
        }

        public IQueryable<T> Wszystkie()
        {
            return lista.AsQueryable();
        }

        public T WyszukajPoSymbolu(string symbol)
        {
            return lista.FirstOrDefault(x => klucz(x) == symbol);
        }

        internal void Dodaj(T dane)
        {
            if (lista.Contains(dane))
                return;
            dane.Id = lista.Count == 0 ? 1 : lista.Max(x => x.Id) + 1;
            lista.Add(dane);
        }
    }

    public class Rejestr<TObiekt, TDane> where TObiekt : ObiektBiznesowy<TDane>, new() where TDane : Encja, new()
    {
        internal Rejestr(Func<TDane, string> klucz, IEnumerable<TDane> dane)
        {
            Dane = new DaneRejestru<TDane>(klucz);
            foreach (TDane d in dane)
                Dane.Dodaj(d);
        }

        public DaneRejestru<TDane> Dane { get; }

        public TObiekt Utworz()
        {
            return Znajdz(NoweDane());
        }

        public TObiekt Znajdz(string klucz)
        {
            return Znajdz(Dane.WyszukajPoSymbolu(klucz));
        }

        public TObiekt Znajdz(TDane dane)
        {
            return dane == null ? null : new TObiekt { Dane = dane, rejestr = Dane };
        }

        protected virtual TDane NoweDane()
        {
            return new TDane();
        }
    }
}
