namespace DlaNexo_WPF.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CzyPamietacHaslo
        {
            get { return ((bool)(this["CzyPamietacHaslo"])); }
            set { this["CzyPamietacHaslo"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CzyAutomatyczneLogowanie
        {
            get { return ((bool)(this["CzyAutomatyczneLogowanie"])); }
            set { this["CzyAutomatyczneLogowanie"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WybranyUzytkownik
        {
            get { return ((string)(this["WybranyUzytkownik"])); }
            set { this["WybranyUzytkownik"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int WybranyUzytkownikId
        {
            get { return ((int)(this["WybranyUzytkownikId"])); }
            set { this["WybranyUzytkownikId"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Haslo
        {
            get { return ((string)(this["Haslo"])); }
            set { this["Haslo"] = value; }
        }
    }
}
