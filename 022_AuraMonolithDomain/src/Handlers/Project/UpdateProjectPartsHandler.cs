/*
 * Replaces a project's parts. The request's part DTOs are mapped into parts, mask parts and layup
 * rules, and all three collections go to the project service's UpdateProjectPartsAsync with the
 * project id. Part and mask part mapping is asynchronous and awaited in bulk, while layup rules
 * are mapped synchronously. Any exception, from a mapper or the service, is logged to the console
 * and returned as a failed response with its message.
 */
namespace Aura.Monolith.Domain.Handlers.Project;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Mappers;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Util;
using MediatR;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public class UpdateProjectPartsHandler : IRequestHandler<UpdateProjectPartsRequest, BaseResponse>
{
    /// <summary>
    /// Dependencies are protected virtual get-only properties, set by the public constructor and
    /// open to override in a subclass.
    /// </summary>
    protected virtual IProjectService _projectService { get; }
    protected virtual IProjectRepository _projectRepository { get; }
    protected virtual ProjectMapper _projectMapper { get; }
    protected virtual PartMapper _partMapper { get; }
    protected virtual MaskPartMapper _maskPartMapper { get; }
    protected virtual LayupRuleMapper _layupRuleMapper { get; }

    /// <summary>
    /// Leaves every dependency null; a derived type constructed this way must supply the properties
    /// by overriding them.
    /// </summary>
    protected UpdateProjectPartsHandler() { }

    public UpdateProjectPartsHandler(
        IProjectService projectService,
        IProjectRepository projectRepository,
        ProjectMapper projectMapper,
        PartMapper partMapper,
        MaskPartMapper maskPartMapper,
        LayupRuleMapper layupRuleMapper)
    {
        _projectService = projectService;
        _projectRepository = projectRepository;
        _projectMapper = projectMapper;
        _partMapper = partMapper;
        _maskPartMapper = maskPartMapper;
        _layupRuleMapper = layupRuleMapper;
    }

    public async Task<BaseResponse> Handle(UpdateProjectPartsRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Task.WhenAll runs every part mapping concurrently and returns the results in the
            // same order as request.Parts.
            var parts = await Task.WhenAll(request.Parts.Select(a => _partMapper.MapAsync(a)));
            // Mask parts of all parts are flattened into one array without grouping by owning
            // part; a part with an empty MaskParts list contributes nothing.
            var maskParts = await Task.WhenAll(request.Parts.SelectMany(a => a.MaskParts.Select(b => _maskPartMapper.MapAsync(b))));
            // This stays a deferred sequence, so layup rule mapping runs when
            // UpdateProjectPartsAsync enumerates it, and a mapper exception surfaces from inside
            // that call.
            var layupRules = request.Parts.SelectMany(a => a.LayupRules.Select(b => _layupRuleMapper.Map(b)));
            var result = await _projectService.UpdateProjectPartsAsync(request.ProjectId, parts, maskParts, layupRules);
            // Only the success flag of the service result is returned; no payload reaches the
            // caller.
            return new BaseResponse(result.IsOk());
        }
        catch (Exception ex)
        {
            // Because every mapper runs inside the try, one part that fails to map fails the whole
            // request.
            Console.WriteLine($"UpdateProjectPartsHandler exception: {ex.Message}");
            return new BaseResponse(false, errorMessage: ex.Message);
        }
    }

    /// <summary>
    /// Exposes the protected property names as strings through nameof, so the strings follow any
    /// rename of the properties.
    /// </summary>
    public static class PrivateNames
    {
        public static string _projectService => nameof(_projectService);
        public static string _projectRepository => nameof(_projectRepository);
        public static string _projectMapper => nameof(_projectMapper);
        public static string _partMapper => nameof(_partMapper);
        public static string _maskPartMapper => nameof(_maskPartMapper);
        public static string _layupRuleMapper => nameof(_layupRuleMapper);
    }
}
