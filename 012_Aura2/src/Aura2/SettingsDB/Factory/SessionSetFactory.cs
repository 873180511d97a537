using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Models;
using Edition = Aura2.LM.Enums.Edition;

namespace Aura2.SettingsDB.Factory;

/// <summary>
/// Builds the inner slot and printer settings that a SessionSet forwards to.
/// </summary>
public static class SessionSetFactory
{
    public static ISessionPP GetSessionSet(ISessionModel session, Edition edition, PrintModes currentSliceType) =>
        new SessionPP(session, edition, currentSliceType);
}
