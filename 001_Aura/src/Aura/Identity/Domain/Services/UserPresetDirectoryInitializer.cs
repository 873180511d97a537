using System;
using System.IO;

namespace Aura.Identity.Domain.Services;

/// <summary>
/// Ensures the user's preset directory exists.
/// The directory lives at $ELECTRON_USER_DATA/UserData/{cloudUserId}/Presets/ and is pre-populated
/// with the shared defaults from $ELECTRON_USER_DATA/Templates/Presets/ when it is first created.
/// </summary>
internal static class UserPresetDirectoryInitializer
{
    public static void EnsureCreated(string cloudUserId)
    {
        if (string.IsNullOrWhiteSpace(cloudUserId))
        {
            return;
        }

        var sysDataDir = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");

        if (string.IsNullOrWhiteSpace(sysDataDir))
        {
            return;
        }

        var defaultsDir = Path.Combine(sysDataDir, "Templates", "Presets");
        var userPresetDir = Path.Combine(sysDataDir, "UserData", cloudUserId, "Presets");

        // An existing folder is left untouched, so defaults are copied only on first creation and
        // user edits survive.
        if (Directory.Exists(userPresetDir))
        {
            return;
        }

        // The folder is created before checking for defaults, so a user gets an empty Presets
        // folder when no templates exist.
        Directory.CreateDirectory(userPresetDir);

        if (!Directory.Exists(defaultsDir))
        {
            return;
        }

        // Only top-level files are copied; subfolders of the templates are skipped.
        foreach (var sourceFile in Directory.GetFiles(defaultsDir))
        {
            var destFile = Path.Combine(userPresetDir, Path.GetFileName(sourceFile));
            // If the copy fails partway, the folder already exists and later calls will not retry.
            File.Copy(sourceFile, destFile, overwrite: false);
        }
    }
}
