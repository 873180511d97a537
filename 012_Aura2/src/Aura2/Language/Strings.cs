namespace Aura2.Language
{
    /// <summary>
    /// Display texts of the licence editions and flags.
    /// </summary>
    public static class Strings
    {
        public static string Edition_Basic => "Basic";
        public static string Edition_WorkplaceBased => "Workplace-based";
        public static string Edition_Workplace => "Workplace";
        public static string Edition_Full => "Full";
        public static string Edition_No => "No edition";
        public static string Edition_LicenseFlag_PV => "Print preview";
        public static string Edition_LicenseFlag_WM => "No watermark";
        public static string Edition_LicenseFlag_Xhwm => "XHWM";
        public static string Edition_LicenseFlag_SMS => "Smoke rings";
        public static string Edition_LicenseFlag_Trial => "Trial";
        public static string Edition_LicenseFlag_None => "None";
    }
}
