/*
 * Rewrites support profile JSON text before it is deserialized, through two independent public
 * entry points that each parse the text and walk every nested object and array. One pass renames
 * earlier infill type property keys to their current names, matching keys regardless of case. The
 * other finds support interface density and shell loop keys, base or "Over", whose values are
 * non-integer numbers and replaces them. Each pass returns the input string untouched unless it
 * changed something; only then is the tree written back out. The limits object supplies the
 * defaults used for fractional values.
 */
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Aura.Models.Limits;

namespace Aura.Models.Serialization;

/// <summary>
/// Provides read-time compatibility for support profile JSON saved with
/// earlier property names or value formats.
/// </summary>
public static class SupportProfileJsonCompatibility
{
    /// <summary>
    /// Previously shipped infill type property names and the names that replace them.
    /// </summary>
    private static readonly (string CompatibilityName, string CurrentName)[] PatternNames =
    [
        ("ClassicSupportBasePattern", "ClassicSupportBodyInfillType"),
        ("ClassicSupportInterfaceFillType", "ClassicInterfaceSupportInfillType"),
        ("TreeSupportBodyFillType", "TreeSupportBodyInfillType"),
        ("TreeSupportInterfaceFillType", "TreeInterfaceSupportInfillType"),
        ("HybridClassicSupportBasePattern", "HybridClassicSupportBodyInfillType"),
        ("HybridClassicSupportInterfaceFillType", "HybridClassicInterfaceSupportInfillType"),
        ("HybridTreeSupportBodyFillType", "HybridTreeSupportBodyInfillType"),
        ("HybridTreeSupportInterfaceFillType", "HybridTreeInterfaceSupportInfillType"),
        ("OrganicTreeSupportBodyFillType", "OrganicTreeSupportBodyInfillType"),
        ("OrganicTreeSupportInterfaceFillType", "OrganicTreeInterfaceSupportInfillType")
    ];

    /// <summary>
    /// Renames previously shipped infill type properties in support profile JSON.
    /// Returns the original text when nothing was changed.
    /// </summary>
    public static string NormalizeReadJson(string json)
    {
        ArgumentNullException.ThrowIfNull(json);

        // Trailing commas and comments are accepted so that hand-edited files still parse. A JSON
        // text of just null gives a null root, which the walk treats as unchanged, so the original
        // string is returned.
        var root = JsonNode.Parse(json, documentOptions: new() { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip })!;
        // Reserializing only on change keeps the original formatting and comments when nothing was
        // renamed; once written out, comments are gone.
        return NormalizeNode(root) ? root.ToJsonString() : json;
    }

    /// <summary>
    /// Converts non-integer support interface density and shell loop values:
    /// whole numbers become integers, fractional values fall back to the default
    /// (or are cleared for overrides). Returns the original text when nothing was changed.
    /// </summary>
    public static string NormalizeLegacyInterfaceUnitsReadJson(string json)
    {
        ArgumentNullException.ThrowIfNull(json);

        var root = JsonNode.Parse(json, documentOptions: new() { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip })!;
        // A fresh ProfileLimits supplies the default interface density and shell loop count used
        // for fractional values.
        var limits = new ProfileLimits();
        return NormalizeLegacyInterfaceUnitsNode(root, limits) ? root.ToJsonString() : json;
    }

    /// <summary>
    /// Depth first: nested values are renamed before this object's own keys, and a change anywhere
    /// in the subtree makes the whole call return true.
    /// </summary>
    private static bool NormalizeNode(JsonNode? node)
    {
        var changed = false;
        if (node is JsonArray array)
            foreach (var item in array)
                changed |= NormalizeNode(item);
        else if (node is JsonObject value)
        {
            foreach (var pair in value.ToArray())
                changed |= NormalizeNode(pair.Value);
            foreach (var (previous, current) in PatternNames)
            {
                changed |= Rename(value, previous, current);
                // Each override key is renamed alongside its base key, e.g.
                // ClassicSupportBasePatternOver becomes ClassicSupportBodyInfillTypeOver.
                changed |= Rename(value, previous + "Over", current + "Over");
            }
        }
        return changed;
    }

    private static bool Rename(JsonObject value, string previous, string current)
    {
        // Only the first key matching the old name in any casing is handled per call.
        var actual = value.Select(pair => pair.Key).FirstOrDefault(key => string.Equals(key, previous, StringComparison.OrdinalIgnoreCase));
        if (actual is null)
            return false;
        // If the current name is already present in any casing, its value wins and the old key is
        // just removed, yet the call still reports a change.
        if (!value.Any(pair => string.Equals(pair.Key, current, StringComparison.OrdinalIgnoreCase)))
        {
            // Keeps the first-letter casing of the found key, so treeSupportBodyFillType becomes
            // treeSupportBodyInfillType. The value is deep-cloned because a JsonNode can belong to
            // only one parent while the old key still holds it.
            var output = char.IsLower(actual[0]) ? char.ToLowerInvariant(current[0]) + current[1..] : current;
            value[output] = value[actual]?.DeepClone();
        }
        value.Remove(actual);
        return true;
    }

    private static bool NormalizeLegacyInterfaceUnitsNode(JsonNode? node, ProfileLimits limits)
    {
        var changed = false;
        if (node is JsonArray array)
        {
            foreach (var item in array)
                changed |= NormalizeLegacyInterfaceUnitsNode(item, limits);
        }
        else if (node is JsonObject value)
        {
            // The snapshot is needed because entries of this object are reassigned inside the
            // loop.
            foreach (var pair in value.ToArray())
            {
                changed |= NormalizeLegacyInterfaceUnitsNode(pair.Value, limits);
                // Strips a four-character "Over" suffix so an override key and its base share one
                // check; for example, SupportInterfaceFillDensityOver gives
                // SupportInterfaceFillDensity.
                var baseName = pair.Key.EndsWith("Over", StringComparison.OrdinalIgnoreCase)
                    ? pair.Key[..^4]
                    : pair.Key;
                int replacement;
                if (string.Equals(baseName, "SupportInterfaceFillDensity", StringComparison.OrdinalIgnoreCase))
                {
                    replacement = limits.SupportInterfaceFillDensity.DefaultValue;
                }
                else if (string.Equals(baseName, "SupportInterfaceShellLoopsCount", StringComparison.OrdinalIgnoreCase))
                {
                    replacement = limits.SupportInterfaceShellLoopsCount.DefaultValue;
                }
                else
                {
                    continue;
                }

                // Only JSON values that cannot be read as int but can be read as decimal are
                // touched, so plain integers, strings, booleans and nulls pass through unchanged.
                if (pair.Value is JsonValue jsonValue &&
                    !jsonValue.TryGetValue<int>(out _) &&
                    jsonValue.TryGetValue<decimal>(out var decimalValue))
                {
                    // A whole number written with a fraction part, such as 3.0, becomes the
                    // integer 3.
                    if (decimalValue == decimal.Truncate(decimalValue))
                    {
                        // A whole value outside the int range is left as it is and does not count
                        // as a change.
                        if (decimalValue < int.MinValue || decimalValue > int.MaxValue)
                            continue;
                        value[pair.Key] = (int)decimalValue;
                    }
                    else
                    {
                        // A fractional value such as 2.5 is cleared to JSON null on an "Over" key,
                        // keeping the key. On the base key it becomes the limits default.
                        value[pair.Key] = pair.Key.EndsWith("Over", StringComparison.OrdinalIgnoreCase)
                            ? null
                            : JsonValue.Create(replacement);
                    }
                    changed = true;
                }
            }
        }

        // True whenever any value in this subtree was rewritten, which makes the public method
        // reserialize.
        return changed;
    }
}
