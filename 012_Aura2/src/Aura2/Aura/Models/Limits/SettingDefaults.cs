namespace Aura2.Aura.Models.Limits
{
    /// <summary>
    /// Labelled stand-in for the slot index defaults SlotLimits reads: their values are not in this
    /// repository, so each read throws <see cref="System.NotSupportedException"/> naming the value.
    /// </summary>
    public static class SettingDefaults
    {
        public static int SlotIndexFoProfessional => throw HiddenMember.Of("SettingDefaults.SlotIndexFoProfessional");

        public static int SlotIndexFo => throw HiddenMember.Of("SettingDefaults.SlotIndexFo");
    }
}
