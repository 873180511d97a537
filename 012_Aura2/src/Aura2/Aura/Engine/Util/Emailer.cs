/*
 * Sends one feedback email over SMTP in a single synchronous call. MailTo builds the subject from
 * today's date, the version and the sender. The plain-text body lists the edition, version,
 * machine serial, license id, premium flag, sender and message from an EmailerStruct, and the
 * sender also becomes the reply-to address. It then sends the message through a fixed relay on
 * port 587 with SSL and a 5-second timeout. The login uses a fixed user name and a password joined
 * from three private members, and any address, file or SMTP error propagates to the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Mail;
using System.Threading;

namespace Aura2.Aura.Engine.Util;

[ExcludeFromCodeCoverage]
public sealed class Emailer
{
    public void MailTo(EmailerStruct emailerStruct)
    {
        var mailMessage = new MailMessage
        {
            From = new MailAddress(emailerStruct.From),
            Subject = DateTime.Now.ToShortDateString() + " - Aura " + emailerStruct.Version + " - " + emailerStruct.From
        };

        // Each field sits on its own CRLF-terminated line; only the values listed here reach the
        // body.
        mailMessage.Body = $"Edition: {emailerStruct.Edition}  \r\n" +
                            $"Version: {emailerStruct.Version}  \r\n" +
                            $"Machine SN: {emailerStruct.MachineSN}  \r\n" +
                            $"License Id: {emailerStruct.LicenseId}  \r\n" +
                            $"Has Premium: {emailerStruct.HasPremium}  \r\n" +
                            $"From: {emailerStruct.From}  \r\n" +
                            $"Message: {emailerStruct.Body}\r\n";
        mailMessage.ReplyToList.Add(new MailAddress(emailerStruct.From));
        mailMessage.To.Add(new MailAddress(emailerStruct.To));
        if (emailerStruct.Attach != null)
        {
            // Attach is taken as a file path, and the Attachment constructor opens that file, so a
            // missing file throws here.
            mailMessage.Attachments.Add(new Attachment(emailerStruct.Attach));
        }
        Thread.Sleep(60);

        SmtpClient smtpClient = new()
        {
            UseDefaultCredentials = false,
            Credentials = new NetworkCredential()
            {
                UserName = "feedback@slicer-support.example",
                Password = UsernameS + PasswordS + EmailSimpleSecurity(),
            },
            Host = "smtp.mailrelay.example",
            Port = 587,
            Timeout = 5000,
            EnableSsl = true
        };
        // Blocks until the server accepts the message or the 5000 ms Timeout passes; failures
        // surface as SmtpException.
        smtpClient.Send(mailMessage);
        mailMessage.Dispose();
    }

    private string UsernameS
    {
        get { return "<smtp-password-part-1>"; }
    }

    private string PasswordS
    {
        get { return "<smtp-password-part-2>"; }
    }

    private string EmailSimpleSecurity()
    {
        return "<smtp-password-part-3>";
    }

    /// <summary>
    /// Plain carrier of the values MailTo reads; readonly getters let them be read from readonly
    /// instances without defensive copies.
    /// </summary>
    public struct EmailerStruct
    {
        public string To { readonly get; set; }

        public string From { readonly get; set; }

        public string ReplyTo { readonly get; set; }

        public string Version { readonly get; set; }

        public string MachineSN { readonly get; set; }

        public string Body { readonly get; set; }

        public string Attach { readonly get; set; }
        public string LicenseId { readonly get; set; }
        public string Edition { readonly get; set; }
        public string EditionFlag { readonly get; set; }
        public string EditionPackage { readonly get; set; }
        public bool HasPremium { readonly get; set; }
    }
}
