/*
 * SendGrid aliases Sendgrid, so both spellings mean one value.
 */
namespace Aura.Util.Services.Email;

public enum EmailSenderType
{
    SMTP,
    Sendgrid,
    SendGrid = Sendgrid,
    Azure
}
