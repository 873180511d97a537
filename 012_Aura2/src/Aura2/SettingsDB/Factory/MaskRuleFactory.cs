/*
 * Creates MaskRule settings objects for the settings database layer. Its DataRow overload hands
 * the row to the MaskRule constructor, which does all reading of column values.
 */
using Aura2.SettingsDB.Settings;
using System;
using System.Data;

namespace Aura2.SettingsDB.Factory
{
    public partial class MaskRuleFactory : ISettingsFactory<MaskRule>
    {
        public MaskRule CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public MaskRule CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public MaskRule CreateSettings(DataRow row)
        {
            // Nothing is checked here, so a null or mismatched row reaches the constructor
            // unchanged.
            return new MaskRule(row);
        }

        public MaskRule CreateSettings(MaskRule settings)
        {
            throw new Exception();
        }

        public MaskRule CreateSettings(MaskRule settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}
