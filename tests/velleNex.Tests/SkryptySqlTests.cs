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

        [Theory]
        [MemberData(nameof(Skrypty))]
        public void SkryptParsujeSieBezBledow(string nazwa, string sql)
        {
            new TSql150Parser(true).Parse(new StringReader(sql), out IList<ParseError> bledy);

            Assert.True(bledy.Count == 0, nazwa + ": " + string.Join("; ", bledy.Select(b => b.Message)));
        }
    }
}
