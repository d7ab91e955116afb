using NexoHelper = NexoHelperClass.Core.NexoHelperClass;
using Xunit;

namespace velleNex.Tests
{
    [Collection("Sfera")]
    public class SferaTests
    {
        [Fact]
        public void SesjaDlaSerweraIBazyDajePolaczenieIKonczySie()
        {
            NexoHelper.UruchomSfere("SRV\\SQL", "Nexo_Firma", false, "sa", "tajne");
            try
            {
                Assert.True(NexoHelper.CzySferaUruchomiona());
                using (var conn = NexoHelper.PodajPolaczenie())
                {
                    Assert.Equal("Nexo_Firma", conn.Database);
                    Assert.Equal("SRV\\SQL", conn.DataSource);
                }
                Assert.True(NexoHelper.Sfera.SprawdzHaslo("Szef", ""));
                Assert.False(NexoHelper.ZalogujOperatoraSfery("Szef", "złe"));
            }
            finally
            {
                NexoHelper.ZakonczSfere();
            }
            Assert.False(NexoHelper.CzySferaUruchomiona());
        }
    }
}
