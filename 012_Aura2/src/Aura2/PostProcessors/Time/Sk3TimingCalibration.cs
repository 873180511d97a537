/*
 * Holds calibration data read from a zip archive: AddXml walks a text entry line by line, follows
 * include lines into other entries, and stores each assignment in one flat, case-insensitive
 * dictionary keyed by group and name. GetDouble and GetString then read from that dictionary.
 * Separately, temperature samples are reduced to a per-heater starting temperature and target by
 * InitializeThermalStateAtSample. AssertHash lets an entry be checked against an expected SHA-256
 * value before it is read.
 */
using System.IO.Compression;
using System.Globalization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace Aura2.PostProcessors.Time;

public sealed class Sk3TimingCalibration
{
    internal readonly List<CalibrationEntry> Samples = new();
    /// <summary>
    /// Flat store filled by AddXml; a later assignment to the same group and name overwrites an
    /// earlier one, including one from an included entry.
    /// </summary>
    private readonly Dictionary<string, string> xml = new(StringComparer.OrdinalIgnoreCase);
    private readonly List<Sk3TemperatureSample> temperatureSamples = new();
    private readonly Dictionary<string, double> initialTemperatures = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, double> initialTargets = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, double> initialCoordinates = new(StringComparer.OrdinalIgnoreCase);

    public IReadOnlyList<Sk3TemperatureSample> TemperatureSamples => temperatureSamples.AsReadOnly();
    /// <summary>
    /// These properties hand out the live dictionaries, so a caller's changes are seen here and are
    /// lost on the next InitializeThermalStateAtSample.
    /// </summary>
    public Dictionary<string, double> InitialTemperatures => initialTemperatures;
    public Dictionary<string, double> InitialTargets => initialTargets;
    public Dictionary<string, double> InitialCoordinates => initialCoordinates;

    public string Source { get; private set; }
    public DateTime SampleStart { get; private set; }
    public DateTime SampleEnd { get; private set; }
    public int SampleCount { get; private set; }

    public void InitializeThermalStateAtSample(DateTime timestamp)
    {
        // Keeps every sample at or before the timestamp, in list order, so for each heater the
        // last such row in the list wins, not necessarily the latest time. Example: heater A at
        // t=1 with 20 and at t=2 with 25, timestamp 2, gives A = 25.
        var selected = temperatureSamples.Where(row => row.Time <= timestamp).ToArray();
        // The check comes before the Clear calls, so a failed call leaves the previous state in
        // place.
        if (selected.Length == 0)
            throw new ArgumentException(StringTable.GetFormatString(2095));
        initialTemperatures.Clear();
        initialTargets.Clear();
        foreach (var row in selected)
        {
            initialTemperatures[row.Heater] = row.Temperature;
            initialTargets[row.Heater] = row.Target;
        }
    }

    internal double GetDouble(string system, string name, double? fallback = null)
    {
        // A value that is present but not a finite number still throws in Number; the fallback
        // only covers a missing key.
        if (xml.TryGetValue(system + StringTable.GetFormatString(2127) + name, out var text))
            return Number(text);
        if (fallback.HasValue)
            return fallback.Value;
        throw new InvalidDataException(StringTable.GetFormatString(2125) + system + StringTable.GetFormatString(2996) + name + StringTable.GetFormatString(2985));
    }

    internal string GetString(string system, string name)
    {
        if (xml.TryGetValue(system + StringTable.GetFormatString(2988) + name, out var value))
            return value;
        throw new InvalidDataException(StringTable.GetFormatString(3036) + system + StringTable.GetFormatString(2904) + name + StringTable.GetFormatString(2906));
    }

    private static void AssertHash(ZipArchive archive, string entry, string expected)
    {
        var item = archive.GetEntry(entry) ?? throw new InvalidDataException(StringTable.GetFormatString(2909) + entry);
        using var source = item.Open();
        // Convert.ToHexString yields uppercase hex and the comparison is ordinal, so expected must
        // be uppercase.
        if (Convert.ToHexString(SHA256.HashData(source)) != expected) throw new NotSupportedException(StringTable.GetFormatString(2751) + entry + StringTable.GetFormatString(2714));
    }

    private void AddXml(ZipArchive archive, string entry, HashSet<string> visited)
    {
        // visited holds only the current include chain, because the entry is removed again on
        // exit. A cycle therefore throws, while the same entry may still be included from two
        // separate branches.
        if (!visited.Add(entry)) throw new InvalidDataException(StringTable.GetFormatString(2779) + entry);
        var source = archive.GetEntry(entry) ?? throw new InvalidDataException(StringTable.GetFormatString(13732) + entry);
        string? group = null;
        using var reader = new StreamReader(source.Open());
        for (string? line = reader.ReadLine(); line != null; line = reader.ReadLine())
        {
            var value = line.Trim();
            // A marked line has its marker stripped, so its content is parsed like any other line.
            if (value.StartsWith(StringTable.GetFormatString(13708), (StringComparison)ConstantProvider.GetConstant(12))) value = value.Substring(ConstantProvider.GetConstant(8)).Trim();
            var separator = value.IndexOfAny(new[] { (char)ConstantProvider.GetConstant(7), (char)ConstantProvider.GetConstant(73) });
            // Cuts the line at the first of two characters, discarding the rest.
            if (separator >= 0) value = value.Substring(0, separator).Trim();
            if (value.StartsWith(StringTable.GetFormatString(13696), (StringComparison)ConstantProvider.GetConstant(13)))
            {
                if (value.EndsWith(StringTable.GetFormatString(13822)))
                {
                    var include = value.Substring(ConstantProvider.GetConstant(43), value.Length - ConstantProvider.GetConstant(2)).Trim();
                    // Includes resolve relative to this entry's folder. If the separator is
                    // absent, LastIndexOf gives -1 and the folder is empty.
                    var directory = entry.Substring(0, entry.LastIndexOf((char)ConstantProvider.GetConstant(81)) + 1);
                    var pattern = StringTable.GetFormatString(13820)
                        + Regex.Escape(directory + include)
                            .Replace(StringTable.GetFormatString(13810), StringTable.GetFormatString(13815))
                            .Replace(StringTable.GetFormatString(13812), StringTable.GetFormatString(13801))
                        + StringTable.GetFormatString(13807);
                    // The escaped path, with two sequences rewritten, is matched against every
                    // entry name. Sorting ordinally fixes the include order and so which value
                    // wins on duplicate keys.
                    var matches = archive.Entries
                        .Where(item => Regex.IsMatch(item.FullName, pattern))
                        .OrderBy(item => item.FullName, StringComparer.Ordinal)
                        .ToArray();
                    // An empty match is an error only when the include contains neither '?' nor
                    // the other checked character.
                    if (matches.Length == 0 && !include.Contains((char)ConstantProvider.GetConstant(68)) && !include.Contains('?'))
                        throw new InvalidDataException(StringTable.GetFormatString(13805) + include);
                    foreach (var match in matches)
                        AddXml(archive, match.FullName, visited);
                    // Group is reset so that assignments after an include are not filed under a
                    // group from before it.
                    group = null;
                    continue;
                }
            }
            if (value.StartsWith(StringTable.GetFormatString(13773)) && value.EndsWith(StringTable.GetFormatString(13822)))
            {
                // Drops the first and last character, leaving the group name.
                group = value.Substring(1, value.Length - 2);
                continue;
            }
            if (group != null)
            {
                var assignment = value.IndexOfAny(new[] { (char)ConstantProvider.GetConstant(83), (char)ConstantProvider.GetConstant(47) });
                // Only unindented lines count as assignments here. Line is not empty, since
                // assignment > 0 means value has text.
                if (assignment > 0 && !char.IsWhiteSpace(line[0]))
                {
                    xml[group + StringTable.GetFormatString(13763) + value.Substring(0, assignment).Trim()] = value.Substring(assignment + 1).Trim();
                    continue;
                }
                // An indented line is also accepted when it carries the marker stripped earlier.
                if (assignment > 0 && line.TrimStart().StartsWith(StringTable.GetFormatString(13708), (StringComparison)ConstantProvider.GetConstant(12)))
                    xml[group + StringTable.GetFormatString(13763) + value.Substring(0, assignment).Trim()] = value.Substring(assignment + 1).Trim();
            }
        }
        visited.Remove(entry);
    }

    private static double Number(string value)
    {
        var result = double.Parse(value, CultureInfo.InvariantCulture);
        // double.Parse rejects non-numeric text itself; this also rejects NaN and infinities,
        // which it would otherwise accept.
        if (!double.IsFinite(result)) throw new InvalidDataException(StringTable.GetFormatString(13691));
        return result;
    }

    internal sealed record CalibrationEntry(string Name, double Temperature, double Target, double Coordinate, double Offset);
}
