/*
 * Three MediatR requests that each answer with a bare BaseResponse, narrowing scope step by step.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace
    Aura.Monolith.API.Contract.Requests.Settings.CompanyDefaults;

/// <summary>
/// Has no parameters, so it names no company or user.
/// </summary>
public record RequestEnsureDefaults :
    IRequest<BaseResponse>;

public record RequestEnsureCompanyDefaults(Guid CompanyId) :
    IRequest<BaseResponse>;

public record RequestEnsureCompanyUserDefaults(Guid CompanyId, Guid UserId) :
    IRequest<BaseResponse>;
