/*
 * Exports a profile group, its materials and its profile lists to an indented JSON file, then
 * returns the written path together with the exported data. Handle checks the request and
 * normalizes the data with ProfileGroupProfileJsonNormalizer. It then resolves the target path
 * with ResolveExportPath, creates any missing directory, and serializes and writes the file. Every
 * failure, including an empty export path, comes back as an unsuccessful BaseResponse that carries
 * the exception message.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Mappers;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ProfileGroup
{
    public class ExportProfileGroupHandler : IRequestHandler<RequestExportProfileGroup, BaseResponse<ExportProfileGroupResponse>>
    {
        public async Task<BaseResponse<ExportProfileGroupResponse>> Handle(RequestExportProfileGroup request,
            CancellationToken cancellationToken)
        {
            try
            {
                // ProfileGroup is also needed later for its Id when the export path has no
                // extension; the three profile lists are passed on without a null check.
                if (request.ProfileGroup == null)
                {
                    return new BaseResponse<ExportProfileGroupResponse>(false, null, "ProfileGroup must be provided");
                }

                if (request.ProfileMaterials == null)
                {
                    return new BaseResponse<ExportProfileGroupResponse>(false, null, "ProfileMaterials must be provided");
                }

                var exportData = new ProfileGroupProfileJsonNormalizer().Normalize(new ExportProfileGroupData(
                    "ProfileGroup",
                    request.ProfileGroup,
                    request.ProfileMaterials,
                    request.SpeedyProfiles,
                    request.ReinForcedProfiles,
                    request.FortifiedProfiles));

                var filePath = ResolveExportPath(request.ExportPath, request.ProfileGroup.Id);
                var directory = Path.GetDirectoryName(filePath);

                // A bare file name such as "out.json" gives an empty directory, so nothing is
                // created and the file is written relative to the current working directory.
                if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                var options = new JsonSerializerOptions
                {
                    WriteIndented = true,
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
                };

                var json = JsonSerializer.Serialize(exportData, options);
                await File.WriteAllTextAsync(filePath, json, cancellationToken);

                return new BaseResponse<ExportProfileGroupResponse>(
                    true,
                    new ExportProfileGroupResponse(filePath, exportData));
            }
            catch (Exception ex)
            {
                return new BaseResponse<ExportProfileGroupResponse>(false, null, ex.Message);
            }
        }

        /// <summary>
        /// Examples: "exports" becomes "exports" combined with "{id}.json" as a file inside it,
        /// "report.txt" becomes "report.txt.json", and "data.JSON" is kept unchanged. A folder name
        /// containing a dot counts as having an extension.
        /// </summary>
        private static string ResolveExportPath(string exportPath, Guid id)
        {
            if (string.IsNullOrWhiteSpace(exportPath))
            {
                throw new ArgumentException("ExportPath must be provided", nameof(exportPath));
            }

            var extension = Path.GetExtension(exportPath);

            if (string.IsNullOrEmpty(extension))
            {
                return Path.Combine(exportPath, $"{id}.json");
            }

            if (!extension.Equals(".json", StringComparison.OrdinalIgnoreCase))
            {
                return exportPath + ".json";
            }

            return exportPath;
        }
    }
}
