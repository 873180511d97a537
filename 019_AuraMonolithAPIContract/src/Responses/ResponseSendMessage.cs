/*
 * Empty response type with no members, so it carries no data.
 */
namespace Aura.Monolith.API.Contract.Responses;

public class ResponseSendMessage
{
}
