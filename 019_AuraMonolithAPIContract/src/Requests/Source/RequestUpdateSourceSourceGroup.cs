/*
 * MediatR request that moves a source to a group, answered with a ResponseSource.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestUpdateSourceSourceGroup : IRequest<BaseResponse<ResponseSource>>
{
    public Guid Id { get; }
	
    /// <summary>
    /// This is not a constructor parameter, so the deserializer sets it after construction; it
    /// stays null when the body omits it.
    /// </summary>
    public Guid? GroupId { get; set; }

    [JsonConstructor]
    public RequestUpdateSourceSourceGroup(Guid id)
    {
        Id = id;
    }
}
