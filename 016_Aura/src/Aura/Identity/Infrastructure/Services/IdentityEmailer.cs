/*
 * Builds and sends three kinds of account email: sign-up, password reset and account deletion.
 * Each public send method passes its data to ReadTemplate, which picks a reader by the data's
 * runtime type. The reader loads an HTML template file from under the application base directory
 * and swaps placeholders for HTML-encoded values. The filled body then goes to the email sender
 * with the configured sender address and a fixed subject per message.
 */
using Aura.Util.Services;
using Aura.Util.Services.Email;
using Microsoft.Extensions.Options;
using System.Net;

namespace Aura.Identity.Infrastructure.Services;

public class IdentityEmailer : IIdentityEmailer
{
    private readonly IdentityEmailerSettings _settings;
    private readonly IBaseFileService _baseFileService;
    private readonly IEmailSender _emailSender;
    public IdentityEmailer(IOptions<IdentityEmailerSettings> options, IBaseFileService baseFileService, IEmailSender emailSender)
    {
        // The settings object is captured once at construction and reused for every email this
        // instance sends.
        _settings = options.Value;
        _baseFileService = baseFileService;
        _emailSender = emailSender;
    }

    public async Task UserDelete(UserDeleteData data, string sendTo)
    {
        var html = ReadTemplate(data);
        var emailData = new EmailData(_settings.FromAddress, _settings.FromName, "[Aura.Connect] Delete account", sendTo, html);
        await _emailSender.SendEmailAsync(emailData);
    }

    public async Task UserForgotPassword(UserForgotPasswordData data, string sendTo)
    {
        var html = ReadTemplate(data);
        var emailData = new EmailData(_settings.FromAddress, _settings.FromName, "[Aura.Connect] Reset password", sendTo, html);
        await _emailSender.SendEmailAsync(emailData);
    }

    public async Task UserSignUp(UserSignUpData data, string sendTo)
    {
        var html = ReadTemplate(data);
        var emailData = new EmailData(_settings.FromAddress, _settings.FromName, "[Aura.Connect] Sign up", sendTo, html);
        await _emailSender.SendEmailAsync(emailData);
    }

    /// <summary>
    /// Dispatch uses the runtime type of data, not T, so a subtype of one of the three data types
    /// also matches its branch. Null and any other type throw ArgumentException.
    /// </summary>
    public virtual string ReadTemplate<T>(T data)
    {
        if (data == null)
        {
            throw new ArgumentException("Emailer cannot read template for null");
        }
        if (data is UserForgotPasswordData userForgotPasswordData)
        {
            return ReadUserForgotPasswordTemplate(userForgotPasswordData);
        }
        if (data is UserSignUpData userSignUpData)
        {
            return ReadUserSignUpDataTemplate(userSignUpData);
        }
        if (data is UserDeleteData userDeleteData)
        {
            return ReadUserDeleteTemplate(userDeleteData);
        }
        throw new ArgumentException($"Reading template failure, type {data.GetType().Name} is not supported by emailer");

    }

    public virtual string ReadUserForgotPasswordTemplate(UserForgotPasswordData data)
    {
        // Path.Combine discards earlier parts when a later part is rooted, so an absolute
        // FolderPath bypasses the base directory.
        var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _settings.TemplateSettings.FolderPath, _settings.TemplateSettings.Paths.UserForgotPassword);
        // Only the per-user values are HTML-encoded; the connect address from settings is inserted
        // as is. Replace is literal and replaces every occurrence of each placeholder.
        return _baseFileService.ReadText(path)
            .Replace("{0}", WebUtility.HtmlEncode(data.Username))
            .Replace("{1}", WebUtility.HtmlEncode(data.RecoveryCode))
            .Replace("{Aura_Connect_Address}", _settings.AuraConnectAddress)
            ;
    }

    public virtual string ReadUserSignUpDataTemplate(UserSignUpData data)
    {
        var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _settings.TemplateSettings.FolderPath, _settings.TemplateSettings.Paths.UserSignUp);
        // Replacements run in sequence on the growing string, and HtmlEncode leaves braces alone.
        // A Fullname containing "{1}" would therefore be overwritten by the CompanyName step.
        return _baseFileService.ReadText(path)
            .Replace("{0}", WebUtility.HtmlEncode(data.Fullname))
            .Replace("{1}", WebUtility.HtmlEncode(data.CompanyName))
            .Replace("{2}", WebUtility.HtmlEncode(data.Email))
            .Replace("{Aura_Connect_Address}", _settings.AuraConnectAddress)
            ;
    }

    public virtual string ReadUserDeleteTemplate(UserDeleteData data)
    {
        var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _settings.TemplateSettings.FolderPath, _settings.TemplateSettings.Paths.UserDelete);
        // This template gets no {Aura_Connect_Address} substitution, so that token would stay
        // literal if the file contains it.
        return _baseFileService.ReadText(path)
            .Replace("{0}", WebUtility.HtmlEncode(data.Fullname))
            .Replace("{1}", WebUtility.HtmlEncode(data.CompanyName));
    }
}
