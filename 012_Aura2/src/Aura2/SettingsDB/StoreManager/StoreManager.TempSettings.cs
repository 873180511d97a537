/*
 * Removes temporary settings, meaning those whose ModifyingDate is null. Profiles go first, then
 * plastics, then composites. Before a temporary plastic or composite is removed, any SEM models
 * that point to it are repointed to a saved item with the same name, if one exists.
 */
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using System.Linq;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        public virtual void ClearTempSettings()
        {
            RemoveTempProfiles();
            RemoveTempPlastics();
            RemoveTempComposites();
        }

        protected virtual void RemoveTempPlastics()
        {
            // The query is turned into a list first so the loop runs over a fixed snapshot taken
            // before any removal.
            foreach (PlasticSettings plasticSettings in Factory().GetSettingStore<PlasticSettings>().Settings.Where(x => x.ModifyingDate == null).ToList())
            {
                PlasticSettings plastic = plasticSettings;
                // The saved match is the first item with a ModifyingDate and an equal Name. If
                // there is none, the models keep the temporary id.
                PlasticSettings savedPlastic = Factory().GetSettingStore<PlasticSettings>().Settings.FirstOrDefault(x => x.ModifyingDate != null && x.Name == plastic.Name);
                if (savedPlastic != null)
                {
                    Context.SEMModels.Where(model => model.PlasticId == plastic.Id).ForEach(model =>
                    {
                        model.PlasticId = savedPlastic.Id;
                    });
                }
                RemoveItemSettings(plastic);
            }
        }

        protected virtual void RemoveTempComposites()
        {
            // Same steps as for plastics, with CompositeId on the models.
            foreach (CompositeSettings compositeSettings in Factory().GetSettingStore<CompositeSettings>().Settings.Where(x => x.ModifyingDate == null).ToList())
            {
                CompositeSettings composite = compositeSettings;
                CompositeSettings savedComposite = Factory().GetSettingStore<CompositeSettings>().Settings.FirstOrDefault(x => x.ModifyingDate != null && x.Name == composite.Name);
                if (savedComposite != null)
                {
                    Context.SEMModels.Where(model => model.CompositeId == composite.Id).ForEach(model =>
                    {
                        model.CompositeId = savedComposite.Id;
                    });
                }
                RemoveItemSettings(composite);
            }
        }
    }
}
