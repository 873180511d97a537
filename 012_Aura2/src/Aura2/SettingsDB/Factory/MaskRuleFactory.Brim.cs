using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.SettingsDB.Factory
{
    public partial class MaskRuleFactory
    {
        /// <summary>
        /// The plastic slot a model's brim is printed with, as the brim (ModelBrim) reads it from
        /// its session set: the set's BrimSlot.
        /// </summary>
        public static ISEMPPPlastic GetPlasticSettingsMuterFiberCC(SessionSet sessionSet) => sessionSet.BrimSlot;
    }
}
