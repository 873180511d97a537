/*
 * Where the public key file path comes from in configuration.
 */
namespace Aura.Util.Auth;

public enum KeySource
{
    RELATIVE_PATH,
    ABSOLUTE_PATH,
    RUNFILES_PATH,
    AZURE_KEY_VAULT
}
