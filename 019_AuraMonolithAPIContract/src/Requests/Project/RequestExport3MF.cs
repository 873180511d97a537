using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Project
{
    /// <summary>
    /// Request to export a project to 3MF format
    /// </summary>
    public class Export3MFRequest : IRequest<Export3MFResponse>
    {
        /// <summary>
        /// Gets the user ID
        /// </summary>
        public Guid UserId { get; }

        /// <summary>
        /// Gets the company ID
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// Gets the project ID to export
        /// </summary>
        public Guid ProjectId { get; }

        /// <summary>
        /// Gets whether to include thumbnail
        /// </summary>
        public bool IncludeThumbnail { get; }

        /// <summary>
        /// Gets vertex precision, clamped to the range 4 to 6
        /// </summary>
        public int VertexPrecision { get; }

        /// <summary>
        /// Custom export path (optional)
        /// </summary>
        public string? ExportPath { get; }

        /// <summary>
        /// Whether to save to file (true) or return as bytes only (false)
        /// </summary>
        public bool SaveFile { get; set; }

        /// <summary>
        /// VertexPrecision is clamped, so 2 becomes 4 and 9 becomes 6; the default of 4 is the
        /// lowest allowed value.
        /// </summary>
        [JsonConstructor]
        public Export3MFRequest(
            Guid userId,
            Guid companyId,
            Guid projectId,
            bool includeThumbnail = true,
            int vertexPrecision = 4,
            bool saveFile = true,
            string? exportPath = null)
        {
            UserId = userId;
            CompanyId = companyId;
            ProjectId = projectId;
            IncludeThumbnail = includeThumbnail;
            VertexPrecision = Math.Clamp(vertexPrecision, 4, 6);
            SaveFile = saveFile;
            ExportPath = exportPath;
        }
    }

    /// <summary>
    /// Response from 3MF export operation
    /// </summary>
    public class Export3MFResponse
    {
        /// <summary>
        /// This type is the MediatR result directly, not wrapped in BaseResponse, so failure is
        /// signalled by Success and ErrorMessage.
        /// </summary>
        public bool Success { get; }
        public string? ErrorMessage { get; }
        public byte[]? FileData { get; }
        public string? FileName { get; }
        public int ObjectCount { get; }
        public int TriangleCount { get; }
        public bool FileSaved { get; }

        /// <summary>
        /// FileSaved defaults to true, so a failure response must pass false explicitly if nothing
        /// was written.
        /// </summary>
        public Export3MFResponse(
            bool Success,
            string? ErrorMessage = null,
            byte[]? FileData = null,
            string? FileName = null,
            int ObjectCount = 0,
            int TriangleCount = 0,
            bool FileSaved = true)
        {
            this.Success = Success;
            this.ErrorMessage = ErrorMessage;
            this.FileData = FileData;
            this.FileName = FileName;
            this.ObjectCount = ObjectCount;
            this.TriangleCount = TriangleCount;
            this.FileSaved = FileSaved;
        }
    }
}
