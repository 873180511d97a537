/*
 * Positional record that carries only two counts: profiles overwritten and profiles skipped.
 */
using Aura.Models.DTO.Settings.TypedProfiles;

namespace Aura.Monolith.API.Contract.Responses
{
    public record OverwriteApProfileGroupProfilesResponse(
        int OverwrittenProfileCount,
        int SkippedProfileCount);
}
