using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Limits
{
    public class SlotLimits
    {
        /// <summary>The limits every new slot starts from (Slot.Create).</summary>
        public static SlotLimits ForAll => new SlotLimits();

        /// <summary>
        /// The default and the minimum are the same value, so a Professional slot starts at the
        /// lowest allowed index.
        /// </summary>
        private ValueInfoLimit<int> index = new ValueInfoLimit<int>(
            Edition.Professional,
            (int)SettingDefaults.SlotIndexFoProfessional,
            (int)SettingDefaults.SlotIndexFoProfessional,
            (int)SettingDefaults.SlotIndexFo);
        public ValueInfoLimit<int> Index
        {
            get => index;
            set => index = value;
        }

        private ValueInfo<SlotType> type = new ValueInfo<SlotType>(
            Edition.ENTERPRISE,
            SlotType.Plastic);
        /// <summary>
        /// The record is immutable, so changing the edition or default means assigning a new
        /// instance.
        /// </summary>
        public ValueInfo<SlotType> Type
        {
            get => type;
            set => type = value;
        }
    }

    /// <summary>
    /// The slot index bounds the slot settings declare (SlotSettings.SlotIndex): the lowest index,
    /// which is also its default, and the highest.
    /// </summary>
    internal static class SettingDefaults
    {
        public static int SlotIndexFoProfessional => Aura2.Settings.Memento.DeclaredSetting.Min<int>(typeof(Aura2.SettingsDB.Settings.SlotSettings), nameof(Aura2.SettingsDB.Settings.SlotSettings.SlotIndex));
        public static int SlotIndexFo => Aura2.Settings.Memento.DeclaredSetting.Max<int>(typeof(Aura2.SettingsDB.Settings.SlotSettings), nameof(Aura2.SettingsDB.Settings.SlotSettings.SlotIndex));
    }
}
