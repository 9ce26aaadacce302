namespace CheckIn.Properties
{
    // User-scoped, so the settings dialog (TerminalForm) can save them.
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CardAlwaysOnTop
        {
            get { return ((bool)(this["CardAlwaysOnTop"])); }
            set { this["CardAlwaysOnTop"] = value; }
        }

        /// <summary>Seconds a member card stays.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int MbrCardDuration
        {
            get { return ((int)(this["MbrCardDuration"])); }
            set { this["MbrCardDuration"] = value; }
        }

        /// <summary>Door 1's reader: a serial port, or "Disable".</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("COM1")]
        public string Port1
        {
            get { return ((string)(this["Port1"])); }
            set { this["Port1"] = value; }
        }

        /// <summary>Door 2's reader: a serial port, or "Disable".</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Disable")]
        public string Port2
        {
            get { return ((string)(this["Port2"])); }
            set { this["Port2"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LogoFile
        {
            get { return ((string)(this["LogoFile"])); }
            set { this["LogoFile"] = value; }
        }

        /// <summary>Seconds a door stays unlocked.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int DoorHold
        {
            get { return ((int)(this["DoorHold"])); }
            set { this["DoorHold"] = value; }
        }

        /// <summary>The membership server: {0} is the card, {1} the door.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8085/member?card={0}&door={1}")]
        public string MemberLookupUrl
        {
            get { return ((string)(this["MemberLookupUrl"])); }
            set { this["MemberLookupUrl"] = value; }
        }
    }
}
