/*
 * Plain settings record holding one integer slot index for each kind of printed entity, with no
 * checks on the values.
 */
namespace Aura2.SettingsDB.Models
{
    public class EntitiesSlotIndexes
    {
        public int Inset0Slot { get; set; }
        public int InsetPlasticSlot { get; set; }
        public int InfillSolidSlot { get; set; }
        public int InfillPlasticCellularSlot { get; set; }
        public int SupportSlot { get; set; }
        public int InterfaceSupportSlot { get; set; }
        public int BrimSlot { get; set; }
        public int SkirtSlot { get; set; }

        /// <summary>
        /// Only these two fiber slots are nullable, so they can stay unset, while every other slot
        /// defaults to zero.
        /// </summary>
        public int? InsetFiberSlot { get; set; }
        public int? InfillFiberSlot { get; set; }

    }
}
