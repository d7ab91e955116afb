namespace DlaNexo_WPF.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("DlaNexo_WPF.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ___i_sys_Licencje_
        {
            get { return ResourceManager.GetString("___i_sys_Licencje_", resourceCulture); }
        }

        internal static string ___i_sys_Logi_
        {
            get { return ResourceManager.GetString("___i_sys_Logi_", resourceCulture); }
        }

        internal static string ___i_sys_Parametry_
        {
            get { return ResourceManager.GetString("___i_sys_Parametry_", resourceCulture); }
        }

        internal static string ___i_sys_Licencja_Daj_
        {
            get { return ResourceManager.GetString("___i_sys_Licencja_Daj_", resourceCulture); }
        }

        internal static string ___i_sys_Licencja_Zmien_
        {
            get { return ResourceManager.GetString("___i_sys_Licencja_Zmien_", resourceCulture); }
        }
    }
}
