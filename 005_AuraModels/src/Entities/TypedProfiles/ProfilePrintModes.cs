/*
 * Print mode names as string constants; nameof makes each value equal its identifier, so Speedy is
 * "Speedy".
 */
namespace Aura.Models.Entities.TypedProfiles;

public static class ProfilePrintModes
{
    public const string Speedy = nameof(Speedy);
    public const string ReinForced = nameof(ReinForced);
    public const string Fortified = nameof(Fortified);
}
