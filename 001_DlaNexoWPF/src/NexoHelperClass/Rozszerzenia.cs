using System;
using InsERT.Mox.ObiektyBiznesowe;

namespace NexoHelperClass.Core
{
    /// <summary>
    /// Zbiera komunikaty błędów obiektu biznesowego, którego Zapisz() się nie udał.
    /// </summary>
    public static class Rozszerzenia
    {
        private static string bledy = "";

        public static void WypiszBledy(IObiektBiznesowy obiekt)
        {
            bledy = string.Join(Environment.NewLine, obiekt.Bledy);
        }

        public static string getBledy()
        {
            return bledy;
        }
    }
}
