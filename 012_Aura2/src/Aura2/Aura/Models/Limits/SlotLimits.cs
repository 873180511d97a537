using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Limits
{
    public class SlotLimits
    {
        /// <summary>
        /// The limits every new slot starts from (Slot.Create).
        /// </summary>
        public static SlotLimits ForAll => new SlotLimits();

        /// <summary>
        /// The default and the minimum are the same value, so a Professional slot starts at the
        /// lowest allowed index.
        /// </summary>
        private ValueInfoLimit<int> index = new ValueInfoLimit<int>(
            Edition.PROFESSIONAL,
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
            SlotType.CLASSIC);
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
}
