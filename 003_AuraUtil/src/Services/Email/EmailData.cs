/*
 * Carries the sender address and name, subject, single recipient address and HTML body that the
 * email senders take.
 */
namespace Aura.Util.Services.Email;

public record EmailData(string FromAddress, string FromName, string Subject, string To, string HTML);
