/*
 * Holds authentication options: the key source and path, and token, refresh token and
 * password-reset lifetimes and attempt limit.
 */
namespace Aura.Identity.Domain.Configurations;

public class AuthenticationSettings
{
    /// <summary>
    /// Unset, this is RELATIVE_PATH, the enum's zero value.
    /// </summary>
    public KeySource KeySource { get; set; }

    public string PrivateKeyPath { get; set; } = "";

    public int ExpirationSecondsToken { get; set; }

    public int ExpirationDaysRefreshToken { get; set; }
    
    public int ForgotPasswordExpirationMinutes { get; set; }
    
    public int ForgotPasswordMaxAttempt { get; set; }
}
