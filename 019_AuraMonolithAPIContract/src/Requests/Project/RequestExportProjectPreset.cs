/*
 * Request and response types for exporting a project's preset to a zip file. The request names the
 * project, its owner scope, an export path, a mode and four optional lists of source-to-target
 * Guid pairs; the handler answers with the path and file name of the zip it produced. Both classes
 * are immutable after construction.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Project
{
    /// <summary>
    /// ID translation pair for the preset export.
    /// </summary>
    public record ProjectPresetIdMapItem(Guid SourceId, Guid TargetId);

    /// <summary>
    /// Export a project's preset.
    /// </summary>
    public class ExportProjectPresetRequest : IRequest<BaseResponse<ExportProjectPresetResponse>>
    {
        /// <summary>
        /// The user and company ids together with ProjectId identify which project's preset is
        /// exported.
        /// </summary>
        public Guid UserId { get; }
        public Guid CompanyId { get; }
        public Guid ProjectId { get; }
        /// <summary>
        /// Stored unchanged; the constructor does not check whether it is null or empty.
        /// </summary>
        public string ExportPath { get; }
        /// <summary>
        /// Defaults to AddNewAp when the JSON omits it.
        /// </summary>
        public ProjectPresetExportMode Mode { get; }
        /// <summary>
        /// Each of the four map lists is null rather than empty when its argument is omitted, so
        /// readers must check for null before iterating.
        /// </summary>
        public List<ProjectPresetIdMapItem> PlasticIdMaps { get; }
        public List<ProjectPresetIdMapItem> CompositeIdMaps { get; }
        public List<ProjectPresetIdMapItem> PrinterIdMaps { get; }
        public List<ProjectPresetIdMapItem> ProfileGroupIdMaps { get; }

        /// <summary>
        /// Lets System.Text.Json fill the get-only properties; only the first four parameters are
        /// required.
        /// </summary>
        [JsonConstructor]
        public ExportProjectPresetRequest(
            Guid userId,
            Guid companyId,
            Guid projectId,
            string exportPath,
            ProjectPresetExportMode mode = ProjectPresetExportMode.AddNewAp,
            List<ProjectPresetIdMapItem>? plasticIdMaps = null,
            List<ProjectPresetIdMapItem>? compositeIdMaps = null,
            List<ProjectPresetIdMapItem>? printerIdMaps = null,
            List<ProjectPresetIdMapItem>? profileGroupIdMaps = null)
        {
            UserId = userId;
            CompanyId = companyId;
            ProjectId = projectId;
            ExportPath = exportPath;
            Mode = mode;
            // The lists are stored by reference, so any later change the caller makes to a list is
            // visible through these properties.
            PlasticIdMaps = plasticIdMaps;
            CompositeIdMaps = compositeIdMaps;
            PrinterIdMaps = printerIdMaps;
            ProfileGroupIdMaps = profileGroupIdMaps;
        }
    }

    /// <summary>Result: path and file name of the produced zip.</summary>
    public class ExportProjectPresetResponse
    {
        /// <summary>
        /// Response holding the produced zip's path and its file name as two separate strings, both
        /// stored exactly as passed in.
        /// </summary>
        public string ZipPath { get; }
        public string FileName { get; }
        public ExportProjectPresetResponse(string zipPath, string fileName)
        {
            ZipPath = zipPath;
            FileName = fileName;
        }
    }
}
