/*
 * Client payload for creating a source; its only field, GroupId, may be null.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestCreateSource
{
    public Guid? GroupId { get; set; }
}
