namespace velleNex.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("velleNex.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string _WyszukujPoKodzieKreskowym_
        {
            get { return ResourceManager.GetString("_WyszukujPoKodzieKreskowym_", resourceCulture); }
        }

        internal static string _Zapisz_Parametr_
        {
            get { return ResourceManager.GetString("_Zapisz_Parametr_", resourceCulture); }
        }

        internal static string _Pobierz_Parametr_
        {
            get { return ResourceManager.GetString("_Pobierz_Parametr_", resourceCulture); }
        }

        internal static string _Pobierz_Liste_Parametrow_
        {
            get { return ResourceManager.GetString("_Pobierz_Liste_Parametrow_", resourceCulture); }
        }

        internal static string _Usun_Parametr_
        {
            get { return ResourceManager.GetString("_Usun_Parametr_", resourceCulture); }
        }
    }
}
