/*
 * Treats every string resource of the two assemblies as a T-SQL script and parses it with
 * ScriptDom, failing on any parse error. It also parses the bodies of EXEC string lists,
 * recursively, into the same collector. For resources named in Wywolania, it then checks that
 * exactly one CREATE PROCEDURE with the called name appears, and that it declares every parameter
 * the callers pass.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace velleNex.Tests
{
    public class SkryptySqlTests
    {
        /// <summary>
        /// Each resource entry becomes one test case, named by its key with its text as the script.
        /// Each ResourceManager is tied to its assembly through a type that assembly defines.
        /// </summary>
        public static IEnumerable<object[]> Skrypty()
        {
            var zasoby = new[]
            {
                new ResourceManager("DlaNexo_WPF.Properties.Resources", typeof(DlaNexo_WPF.Wspolne.ObservableDictonary<,>).Assembly),
                new ResourceManager("velleNex.Properties.Resources", typeof(velleNex.Models.ParametryClass).Assembly)
            };
            foreach (var rm in zasoby)
                foreach (DictionaryEntry wpis in rm.GetResourceSet(CultureInfo.InvariantCulture, true, true))
                    yield return new object[] { (string)wpis.Key, (string)wpis.Value };
        }

        // procedura i parametry, pod którymi wywołują ją Licencja, ZapiszProfil_ViewModel,
        // PageChooseFileExcel_ViewModel.PobierzProfil i ZaladujProfil_ViewModel
        private static readonly Dictionary<string, string[]> Wywolania = new Dictionary<string, string[]>
        {
            ["___i_sys_Licencja_Daj_"] = new[] { "___i_sys_Licencja_Daj", "@NIP", "@Program" },
            ["___i_sys_Licencja_Zmien_"] = new[] { "___i_sys_Licencja_Zmien", "@NIP", "@Program", "@Wersja", "@CzyDemo", "@Licencja", "@DataWaznosci", "@IleStanowisk", "@NrLicencji", "@Dystrybutor", "@WersjaGeneratora" },
            ["_Zapisz_Parametr_"] = new[] { "__i-sys_Zapisz_Parametr", "@nazwa_app", "@nazwa_profilu", "@id_usera", "@wartosc" },
            ["_Pobierz_Parametr_"] = new[] { "__i-sys_Pobierz_Parametr", "@nazwa_app", "@nazwa_profilu", "@id_usera" },
            ["_Pobierz_Liste_Parametrow_"] = new[] { "__welrobex_Pobierz_Liste_Parametow", "@nazwa_app", "@id_usera" },
            ["_Usun_Parametr_"] = new[] { "__welrobex_Usun_Parametr", "@nazwa_app", "@nazwa_profilu", "@id_usera" }
        };

        /// <summary>
        /// Collects every CREATE PROCEDURE and every EXEC string list met during a walk. One
        /// instance is shared by a script and all its nested EXEC bodies, so both lists accumulate.
        /// </summary>
        private class Zbieracz : TSqlFragmentVisitor
        {
            public readonly List<CreateProcedureStatement> Procedury = new List<CreateProcedureStatement>();
            public readonly List<ExecutableStringList> Exec = new List<ExecutableStringList>();
            public override void Visit(CreateProcedureStatement node) => Procedury.Add(node);
            public override void Visit(ExecutableStringList node) => Exec.Add(node);
        }

        // parsuje skrypt i, tak jak serwer, ciała z EXEC(N'…')
        private static void Parsuj(string nazwa, string sql, Zbieracz zbieracz)
        {
            // The parser argument turns quoted identifiers on. All parse errors are joined into
            // the failure message after the resource name.
            TSqlFragment skrypt = new TSql150Parser(true).Parse(new StringReader(sql), out IList<ParseError> bledy);
            Assert.True(bledy.Count == 0, nazwa + ": " + string.Join("; ", bledy.Select(b => b.Message)));
            // Remembers how many EXEC lists were collected before this walk, so only the new ones
            // are parsed next. Re-parsing the earlier ones from a nested call would recurse
            // without end.
            int juz = zbieracz.Exec.Count;
            skrypt.Accept(zbieracz);
            foreach (var exec in zbieracz.Exec.Skip(juz).ToList())
                Parsuj(nazwa, string.Concat(exec.Strings.OfType<StringLiteral>().Select(s => s.Value)), zbieracz);
        }

        [Theory]
        [MemberData(nameof(Skrypty))]
        public void SkryptParsujeSieITworzyWywolywanaProcedure(string nazwa, string sql)
        {
            var zbieracz = new Zbieracz();
            Parsuj(nazwa, sql, zbieracz);

            // Resources not listed in Wywolania are only checked to parse.
            if (Wywolania.TryGetValue(nazwa, out string[] wywolanie))
            {
                // Single fails if the procedure is created zero times, or more than once across
                // the script and its EXEC bodies. Only the base name is compared, so a schema
                // prefix does not matter.
                var procedura = zbieracz.Procedury.Single(p => p.ProcedureReference.Name.BaseIdentifier.Value == wywolanie[0]);
                // The declared parameters must contain every name the caller passes, compared as
                // exact strings. The procedure may declare more.
                Assert.Subset(new HashSet<string>(procedura.Parameters.Select(p => p.VariableName.Value)), new HashSet<string>(wywolanie.Skip(1)));
            }
        }
    }
}
