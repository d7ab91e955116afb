namespace velleNex.Properties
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
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string sConnS
        {
            get { return ((string)(this["sConnS"])); }
            set { this["sConnS"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string sUser
        {
            get { return ((string)(this["sUser"])); }
            set { this["sUser"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Brak licencji")]
        public string StatusLicencji
        {
            get { return ((string)(this["StatusLicencji"])); }
            set { this["StatusLicencji"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CzyDemo
        {
            get { return ((bool)(this["CzyDemo"])); }
            set { this["CzyDemo"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AktywnaLicencja
        {
            get { return ((bool)(this["AktywnaLicencja"])); }
            set { this["AktywnaLicencja"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime LicencjaDoKiedy
        {
            get { return ((global::System.DateTime)(this["LicencjaDoKiedy"])); }
            set { this["LicencjaDoKiedy"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Office2016")]
        public global::Telerik.Windows.Controls.Theme Thema
        {
            get { return ((global::Telerik.Windows.Controls.Theme)(this["Thema"])); }
            set { this["Thema"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SciezkaDoPliku
        {
            get { return ((string)(this["SciezkaDoPliku"])); }
            set { this["SciezkaDoPliku"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ConnectionStringExcel
        {
            get { return ((string)(this["ConnectionStringExcel"])); }
            set { this["ConnectionStringExcel"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AktualizacjaUsunCechy
        {
            get { return ((bool)(this["AktualizacjaUsunCechy"])); }
            set { this["AktualizacjaUsunCechy"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AktualizacjaUsunZdjecia
        {
            get { return ((bool)(this["AktualizacjaUsunZdjecia"])); }
            set { this["AktualizacjaUsunZdjecia"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AktualizacjaUsunDostawce
        {
            get { return ((bool)(this["AktualizacjaUsunDostawce"])); }
            set { this["AktualizacjaUsunDostawce"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WyszykujPoSymbolu
        {
            get { return ((bool)(this["WyszykujPoSymbolu"])); }
            set { this["WyszykujPoSymbolu"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AktualizacjaUsunGrupyJpk
        {
            get { return ((bool)(this["AktualizacjaUsunGrupyJpk"])); }
            set { this["AktualizacjaUsunGrupyJpk"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AktualizacjaUsunProducenta
        {
            get { return ((bool)(this["AktualizacjaUsunProducenta"])); }
            set { this["AktualizacjaUsunProducenta"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AktualizacjaUsunOdbiorce
        {
            get { return ((bool)(this["AktualizacjaUsunOdbiorce"])); }
            set { this["AktualizacjaUsunOdbiorce"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AktualizacjaKodyKreskowe
        {
            get { return ((bool)(this["AktualizacjaKodyKreskowe"])); }
            set { this["AktualizacjaKodyKreskowe"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DodawanieCechy
        {
            get { return ((bool)(this["DodawanieCechy"])); }
            set { this["DodawanieCechy"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DodawanieGrup
        {
            get { return ((bool)(this["DodawanieGrup"])); }
            set { this["DodawanieGrup"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DodawajNowaJM
        {
            get { return ((bool)(this["DodawajNowaJM"])); }
            set { this["DodawajNowaJM"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WyszykujPoKodzieKreskowym
        {
            get { return ((bool)(this["WyszykujPoKodzieKreskowym"])); }
            set { this["WyszykujPoKodzieKreskowym"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WyszykujPoPodstawowymKodzieKreskowym
        {
            get { return ((bool)(this["WyszykujPoPodstawowymKodzieKreskowym"])); }
            set { this["WyszykujPoPodstawowymKodzieKreskowym"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.0")]
        public string Wersja
        {
            get { return ((string)(this["Wersja"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("i-ImpAsExl")]
        public string Nazwa
        {
            get { return ((string)(this["Nazwa"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6f1c2b7e-3d4a-4c59-9e21-8b0f5a7d2c13")]
        public string Guid
        {
            get { return ((string)(this["Guid"])); }
        }
    }
}
