/*
 * Bundles one profile: a PropertyClass, a ParametryClass and two string-keyed dictionaries of
 * CennikObject and PWObject entries.
 */
using System.Collections.Generic;

namespace velleNex.Models
{
    public class ProfilClass
    {
        public PropertyClass UstawieniaMapowania { get; set; }
        public ParametryClass Parametry { get; set; }
        public Dictionary<string, CennikObject> SlownikCen { get; set; }
        public Dictionary<string, PWObject> SlownikPW { get; set; }
    }
}
