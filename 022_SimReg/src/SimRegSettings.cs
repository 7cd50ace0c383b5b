//------------------------------------------------------------------------------
// Settings class of SimReg in the form the settings designer generates: user-scoped values saved by
// Save() in the user's user.config, so the counters survive a restart.
//------------------------------------------------------------------------------

namespace SimReg
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class SimRegSettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static SimRegSettings defaultInstance = ((SimRegSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SimRegSettings())));

        public static SimRegSettings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastZNumber
        {
            get { return ((int)(this["LastZNumber"])); }
            set { this["LastZNumber"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastReceiptNumber
        {
            get { return ((int)(this["LastReceiptNumber"])); }
            set { this["LastReceiptNumber"] = value; }
        }
    }
}
