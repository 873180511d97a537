/*
 * Groups the settings for checking tokens: a key source, a public key file path, an audience and
 * an issuer.
 */
namespace Aura.Util.Auth;

public class AuthenticationSettingsBase
{
    public KeySource KeySource { get; set; }
    public string PublicKeyPath { get; set; }
    public string Audience { get; set; }
    public string Issuer { get; set; }
}
