/*
 * Exercises the helper libraries with in-memory inputs. Each fact calls static helpers or small
 * collection types and checks round trips (encryption, Base64, XML), calendar arithmetic with
 * holidays, fixed texts, change notifications, and the defaults that reader getters return for
 * DBNull. No fact needs a reachable database: the query test only expects failures.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using DlaNexo_WPF.Wspolne;
using PomocneRad;
using Xunit;

namespace velleNex.Tests
{
    public class PomocneTests
    {
        [Fact]
        public void ZapisaneUstawieniaSzyfrowaneWracajaPoOdczycie()
        {
            // The text holds Polish letters, a '|' and a backslash, so the round trips cover
            // non-ASCII and separator characters.
            string tekst = "Persist Security Info=True;User ID=sa;Password=zażółć|1;Initial Catalog=Nexo;Data Source=SRV\\SQL";

            // Only the properties of the ciphertexts are checked below: v1 must be non-empty and
            // v2 must differ from the input. Their exact values are not pinned.
            string v1 = Pomocne.Szyfrowanie.Szyfruj(tekst);
            string v2 = Pomocne.Szyfrowanie.Szyfrujv2(tekst);

            Assert.NotEqual("", v1);
            Assert.NotEqual(tekst, v2);
            Assert.Equal(tekst, Pomocne.Szyfrowanie.Deszyfruj(v1));
            Assert.Equal(tekst, Pomocne.Szyfrowanie.Deszyfrujv2(v2));
            // Text that is not Base64 gives an empty string from Deszyfrujv2 instead of an
            // exception.
            Assert.Equal("", Pomocne.Szyfrowanie.Deszyfrujv2("to nie base64"));
            Assert.Equal(tekst, Pomocne.Pomocne.DecodeFrom64(Pomocne.Pomocne.EncodeTo64(tekst)));
        }

        [Fact]
        public void DniRoboczePomijajaWeekendyIŚwieta()
        {
            // piątek 24.12.2021: dwa dni robocze dalej to poniedziałek 27.12 po świętach i wtorek 28.12
            Assert.Equal(new DateTime(2021, 12, 28), Pomocne.Pomocne.DodajDniRoboczych(new DateTime(2021, 12, 24), 2));
            // Two working days back from Tuesday 28.12 is Monday 27.12, then, over the weekend,
            // Friday 24.12. This is the inverse of the step above. In the May count below, the 21
            // weekdays include Monday 31 May, so the end date itself is counted.
            Assert.Equal(new DateTime(2021, 12, 24), Pomocne.Pomocne.OdejmijDniRoboczych(new DateTime(2021, 12, 28), 2));
            // maj 2021: 21 dni od pn do pt, bez 3 maja (pn)
            Assert.Equal(20, Pomocne.Pomocne.IleDniRoboczych(new DateTime(2021, 5, 1), new DateTime(2021, 5, 31)));
        }

        [Fact]
        public void NazwyMiesiecy()
        {
            Assert.Equal("Styczeń", Pomocne.Pomocne.NazwaMiesiaca(1));
            Assert.Equal("Grudzień", Pomocne.Pomocne.NazwaMiesiaca(12));
            // A number outside 1 to 12 gives this fixed text rather than an exception.
            Assert.Equal("Brak takiego miesiąca", Pomocne.Pomocne.NazwaMiesiaca(13));
        }

        /// <summary>
        /// The type is public, with a parameterless constructor and settable properties, which
        /// XmlSerializer requires to write and rebuild it.
        /// </summary>
        public class Dokument
        {
            public string Nazwa { get; set; }
            public List<int> Pozycje { get; set; }
        }

        [Fact]
        public void XmlWracaDoTegoSamegoObiektu()
        {
            // The name holds '&', '<' and '>', so the round trip checks escaping on write and
            // unescaping on read.
            string xml = Pomocne.Pomocne.XmlSerializeToString(new Dokument { Nazwa = "A&B <x>", Pozycje = new List<int> { 1, 2 } });

            Dokument d = Pomocne.Pomocne.XmlDeserializeFromString<Dokument>(xml);

            Assert.Equal("A&B <x>", d.Nazwa);
            Assert.Equal(new[] { 1, 2 }, d.Pozycje);
        }

        [Fact]
        public void EncjeHtmlNieSaPodwajane()
        {
            // The input mixes an already escaped "&amp;" with raw characters. Only the raw ones
            // are escaped, so the existing entity does not become "&amp;amp;". Double quotes and
            // apostrophes become &quot; and &apos;.
            Assert.Equal("a &amp; b &amp; &lt;c&gt; &quot;d&quot; &apos;e&apos;", Pomocne.PomocneHTML.ConvertXHTMLEntities("a &amp; b & <c> \"d\" 'e'"));
        }

        [Fact]
        public void ObservableDictonaryZglaszaDodanieIUsuniecie()
        {
            var slownik = new ObservableDictonary<string, int>();
            var zdarzenia = new List<NotifyCollectionChangedEventArgs>();
            var wlasciwosci = new List<string>();
            var liczniki = new List<int>();
            slownik.CollectionChanged += (s, e) => zdarzenia.Add(e);
            slownik.PropertyChanged += (s, e) => wlasciwosci.Add(e.PropertyName);
            // Reads Count inside the handler, so each entry is the count at the moment the
            // notification is raised.
            slownik.PropertyChanged += (s, e) => { if (e.PropertyName == "Count") liczniki.Add(slownik.Count); };

            slownik.Add("a", 1);
            slownik.Add("b", 2);
            slownik.Remove("a");
            // Removing a missing key must raise no event and no Count change. Otherwise the lists
            // below would hold an extra entry.
            slownik.Remove("brak");
            slownik.Clear();

            // Four events: two adds, the removal of "a", and one from Clear. Counts run add a to
            // 1, add b to 2, remove a to 1, clear to 0.
            Assert.Equal(4, zdarzenia.Count);
            Assert.Equal(NotifyCollectionChangedAction.Add, zdarzenia[0].Action);
            // Start indexes are insertion positions: "a" at 0, "b" at 1, and removing "a" reports
            // index 0.
            Assert.Equal(0, zdarzenia[0].NewStartingIndex);
            Assert.Equal(1, zdarzenia[1].NewStartingIndex);
            Assert.Equal(NotifyCollectionChangedAction.Remove, zdarzenia[2].Action);
            Assert.Equal(0, zdarzenia[2].OldStartingIndex);
            // Old items hold the stored values (1, then 2 from Clear), not the keys.
            Assert.Equal(1, zdarzenia[2].OldItems[0]);
            Assert.Equal(2, zdarzenia[3].OldItems[0]);
            Assert.Contains("Count", wlasciwosci);
            // Count czytany w zdarzeniu to już liczba po zmianie
            Assert.Equal(new[] { 1, 2, 1, 0 }, liczniki);
            Assert.Empty(slownik);
        }

        [Fact]
        public void BladZapytaniaNieDajePustejTabeli()
        {
            // Each call must throw rather than come back as an empty table: a connection with no
            // connection string, and a text with a key SqlClient does not know. The third call
            // repeats the second with the last argument true.
            Assert.ThrowsAny<Exception>(() => Pomocne.Pomocne.Result("SELECT 1", null, new System.Data.SqlClient.SqlConnection()));
            Assert.ThrowsAny<Exception>(() => Pomocne.Pomocne.Result("SELECT 1", null, "Nieznany klucz=1"));
            Assert.ThrowsAny<Exception>(() => Pomocne.Pomocne.Result("SELECT 1", null, "Nieznany klucz=1", true));
        }

        [Fact]
        public void SqlDataHelperZwracaDomyslneDlaDBNullIWartosci()
        {
            // The in-memory table is read through CreateDataReader, so SqlDataHelper is tested
            // without a server.
            var dt = new DataTable();
            dt.Columns.Add("I", typeof(int));
            dt.Columns.Add("S", typeof(string));
            dt.Columns.Add("D", typeof(DateTime));
            dt.Columns.Add("B", typeof(bool));
            dt.Columns.Add("M", typeof(decimal));
            // The first row is all DBNull: the getters give type defaults (0, "",
            // DateTime.MinValue, false, 0m), while GetNullableInt gives null.
            dt.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
            dt.Rows.Add(7, "x", new DateTime(2020, 1, 2), true, 1.5m);

            using (var rdr = dt.CreateDataReader())
            {
                rdr.Read();
                Assert.Equal(0, SqlDataHelper.GetInt(rdr, "I"));
                Assert.Null(SqlDataHelper.GetNullableInt(rdr, "I"));
                Assert.Equal("", SqlDataHelper.GetString(rdr, "S"));
                Assert.Equal(DateTime.MinValue, SqlDataHelper.GetDateTime(rdr, "D"));
                Assert.False(SqlDataHelper.GetBoolean(rdr, "B"));
                Assert.Equal(0m, SqlDataHelper.GetDecimal(rdr, "M"));

                rdr.Read();
                Assert.Equal(7, SqlDataHelper.GetInt(rdr, "I"));
                Assert.Equal(7, SqlDataHelper.GetNullableInt(rdr, "I"));
                Assert.Equal("x", SqlDataHelper.GetString(rdr, "S"));
                // Only the Kind of the value is checked, not the date itself.
                Assert.Equal(DateTimeKind.Utc, SqlDataHelper.GetUtcDateTime(rdr, "D").Kind);
                Assert.True(SqlDataHelper.GetBoolean(rdr, "B"));
                Assert.Equal(1.5m, SqlDataHelper.GetDecimal(rdr, "M"));
            }
        }
    }
}
