// Stand-in for the ERP's Sfera SDK (a host program): the host's current connection, its operators
// and the data its registers start from come from Sfera.xml beside the program.
using System;
using System.IO;
using System.Xml.Linq;

namespace InsERT
{
    public static class DaneHosta
    {
        public static string Plik
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sfera.xml"); }
        }

        public static XElement Wczytaj()
        {
            return XElement.Load(Plik);
        }
    }
}
