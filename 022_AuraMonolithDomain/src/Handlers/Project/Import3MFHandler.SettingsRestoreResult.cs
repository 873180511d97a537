/*
 * Extends Import3MFHandler with PrivateNames, whose properties each return a fixed string, and a
 * private SettingsRestoreResult that holds ten Guid-to-Guid dictionaries, each created empty along
 * with its instance.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Project;

public partial class Import3MFHandler : IRequestHandler<Import3MFRequest, BaseResponse<OpenProjectResponse?>>
{
    public static partial class PrivateNames
    {
        /// <summary>
        /// Each property returns its own identifier through nameof, so the string follows any
        /// rename, for example _compositeRepository yields "_compositeRepository".
        /// </summary>
        public static string _compositeRepository => nameof(_compositeRepository);
        public static string _printerPropertiesRepository => nameof(_printerPropertiesRepository);
        public static string _profileRepository => nameof(_profileRepository);
        public static string _profileGroupRepository => nameof(_profileGroupRepository);
        public static string _projectFileStore => nameof(_projectFileStore);
    }

    /// <summary>
    /// Being private and nested, only code inside Import3MFHandler can create or use it.
    /// </summary>
    private sealed class SettingsRestoreResult
    {
        /// <summary>
        /// Get-only properties let callers add and look up entries but never replace a dictionary;
        /// each key holds one Guid, and Add with an existing key throws.
        /// </summary>
        public Dictionary<Guid, Guid> PlasticIdMap { get; } = new();
        public Dictionary<Guid, Guid> CompositeIdMap { get; } = new();
        public Dictionary<Guid, Guid> PrinterIdMap { get; } = new();
        public Dictionary<Guid, Guid> ExtruderPIdMap { get; } = new();
        public Dictionary<Guid, Guid> ExtruderCIdMap { get; } = new();
        public Dictionary<Guid, Guid> SlotIdMap { get; } = new();
        public Dictionary<Guid, Guid> ProfileGroupIdMap { get; } = new();
        public Dictionary<Guid, Guid> ProfileIdMap { get; } = new();
        public Dictionary<Guid, Guid> SlotExtruderMaterialIdMap { get; } = new();
        public Dictionary<Guid, Guid> SettingSetIdMap { get; } = new();
    }
}
