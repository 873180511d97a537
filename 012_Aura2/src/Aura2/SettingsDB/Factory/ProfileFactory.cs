using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.SettingsDB.Factory;

/// <summary>
/// Builds the calculated profile of a session set: from the session's profile settings, or from
/// a set's profile narrowed by a mask or a layup rule.
/// </summary>
public static class ProfileFactory
{
    public static ProfilePP GetProfile(ISessionPP session, ProfileSettings profile) => new ProfilePP(session, profile);

    public static ProfilePP GetProfile(SessionSet set, MaskRule mask) => new ProfilePP(set, mask);

    public static ProfilePP GetProfile(SessionSet set, LayupRule layupRule) => new ProfilePP(set, layupRule);
}
