using System;
using System.Collections.Generic;

namespace Aura2.SettingsDB.Models;

/// <summary>
/// Thrown when profile data required by the slicing engine is missing or incomplete.
/// </summary>
public class ProfileDataIncompleteException : Exception
{
    /// <summary>
    /// Names of settings absent from the profile data.
    /// </summary>
    public IReadOnlyList<string> MissingProperties { get; }
    public IReadOnlyList<string> NullValueProperties { get; }
    public IReadOnlyList<string> ErrorDetails { get; }

    public ProfileDataIncompleteException(
        string message,
        List<string>? missing,
        List<string>? nullValues,
        List<string>? errors)
        : base(message)
    {
        // A null list becomes empty, so callers can enumerate these properties without null
        // checks. Passed lists are kept as given, not copied.
        MissingProperties = missing ?? new List<string>();
        NullValueProperties = nullValues ?? new List<string>();
        ErrorDetails = errors ?? new List<string>();
    }
}
