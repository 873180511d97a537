/*
 * Lists the places a key can be loaded from.
 */
namespace Aura.Identity.Domain.Configurations;

public enum KeySource
{
    /// <summary>
    /// Zero, so an unset KeySource holds this value.
    /// </summary>
    RELATIVE_PATH = 0,
    ABSOLUTE_PATH = 1,
    RUNFILES_PATH = 2,
    AZURE_KEY_VAULT = 3
}
