/*
 * Holds records carrying data for identity emails, plus settings classes for the identity emailer:
 * sender type, sender address and name, a template folder with one path per email kind, and a
 * connect address.
 */
using Aura.Util.Services.Email;

namespace Aura.Identity.Infrastructure.Services;

public record UserForgotPasswordData(string Username, string RecoveryCode);

public record UserSignUpData(string Email, string Password, string Fullname, string CompanyName);

public record UserDeleteData(string Fullname, string CompanyName);

public class IdentityEmailerSettings
{
    //----------main_settings---------------------------
    public EmailSenderType Type { get; set; }

    /// <summary>
    /// Strings default to empty and nested settings objects are created up front, so a fresh
    /// instance has no null members.
    /// </summary>
    public string FromAddress { get; set; } = "";
    public string FromName { get; set; } = "";

    public IdentityEmailerTemplateSettings TemplateSettings { get; set; } = new();

    public string AuraConnectAddress { get; set; } = "";
}

public class IdentityEmailerTemplateSettings
{
    public string FolderPath { get; set; } = "";
    public IdentityEmailerTemplatePaths Paths { get; set; } = new();
}

public class IdentityEmailerTemplatePaths
{
    /// <summary>
    /// One template path for each data record above: forgot password, sign-up and delete.
    /// </summary>
    public string UserForgotPassword { get; set; } = "";
    public string UserSignUp { get; set; } = "";
    public string UserDelete { get; set; } = "";
}
