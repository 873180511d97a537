/*
 * Picks and sorts the stored profiles that can be used with a chosen set of plastics and
 * composites. GetAppropriateProfiles runs each stored profile through IsProfileAppropriate, which
 * calls HasUnsupportedMaterials to check the selected ids against the PM settings the profile
 * supports. GetProfileBySession reads one profile by a session's id and vendor source, or returns
 * null.
 */
using Aura2.Aura.Util.Extensions;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {

        public virtual IEnumerable<ProfileSettings> GetAppropriateProfiles(IEnumerable<PlasticSettings> plastics, IEnumerable<CompositeSettings> composites)
        {
            // The inputs are turned into lists once because they are read more than once below.
            var selectedPlastics = plastics.ToList();
            var selectedComposites = composites.ToList();

            if (!selectedPlastics.TrueAny() && !selectedComposites.TrueAny())
            {
                return new List<ProfileSettings>();
            }

            var plasticGuids = selectedPlastics.Select(x => x.Id).ToList();
            var compositeGuids = selectedComposites.Select(x => x.Id).ToList();

            var result = new List<ProfileSettings>();
            foreach (var profile in Factory().GetSettingStore<ProfileSettings>().Settings)
            {
                if (IsProfileAppropriate(profile, plasticGuids, compositeGuids))
                {
                    result.Add(profile);
                }
            }

            // Descending order on a bool puts true first. Profiles with ParameterInfo.Total come
            // first, then those with MaterialsInfo.Total, and ties are ordered by ProfileType
            // ascending.
            return result
                .OrderByDescending(x => x.ParameterInfo.Total)
                .ThenByDescending(x => x.ParameterInfo.MaterialsInfo.Total)
                .ThenBy(x => x.ProfileType);
        }

        protected virtual bool IsProfileAppropriate(ProfileSettings profile, List<Guid> plasticGuids, List<Guid> compositeGuids)
        {
            if (profile.ParameterInfo.Total)
            {
                return true;
            }

            if (!profile.ParameterInfo.MaterialsInfo.Total)
            {
                // On this branch MaterialsInfo.Total is false, so the comparison is true only when
                // every selected plastic is supported. Composites are not checked here.
                return HasUnsupportedMaterials(profile, plasticGuids) == profile.ParameterInfo.MaterialsInfo.Total;
            }

            // With MaterialsInfo.Total set, both the selected plastics and the selected composites
            // must be supported.
            if (!HasUnsupportedMaterials(profile, plasticGuids))
            {
                return !HasUnsupportedMaterials(profile, compositeGuids);
            }

            return false;
        }

        protected virtual bool HasUnsupportedMaterials(ProfileSettings profile, List<Guid> materialGuids)
        {
            var pms = Factory().GetSettingStore<PMSettings>().Settings.Where(profile.IsSupportableMaterial);
            // Any selected id that is not among the supportable ids makes this true. For example,
            // a selection {A, B} with supportable {A} leaves B, so it returns true. An empty
            // selection returns false.
            return materialGuids.Except(pms.Select(x => x.Id)).Any();
        }

        protected virtual ProfileSettings GetProfileBySession(SessionSettings sessionSettings)
        {
            if (sessionSettings.ProfileId is Guid pguid)
            {
                return Factory().GetSettingStore<ProfileSettings>().Read(pguid, sessionSettings.PrinterVendorSource);
            }
            return null;
        }
    }
}
