/*
 * Writes one plastic to a JSON file and returns the path together with the data that was written.
 * The request's plastic is wrapped with the template type "Plastic" and the path is worked out
 * from ExportPath and the plastic's Id. Missing folders are created and the file is written as
 * indented JSON. Failures, including a blank ExportPath, come back as a failed response instead of
 * a throw.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic;

public class ExportPlasticHandler : IRequestHandler<RequestExportPlastic, BaseResponse<ExportPlasticResponse>>
{
    public async Task<BaseResponse<ExportPlasticResponse>> Handle(RequestExportPlastic request, CancellationToken cancellationToken)
    {
        try
        {
            if (request.Plastic == null)
            {
                // A null plastic is rejected before any path is resolved or anything touches the
                // disk.
                return new BaseResponse<ExportPlasticResponse>(false, null, "Plastic must be provided");
            }

            var data = new ExportPlasticData("Plastic", request.Plastic);

            var filePath = ResolveExportPath(request.ExportPath, request.Plastic.Id);
            var directory = Path.GetDirectoryName(filePath);
            // A bare file name such as "a.json" has an empty directory part, so no folder is
            // created and the path is resolved against the working directory.
            if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            var options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            var json = JsonSerializer.Serialize(data, options);
            await File.WriteAllTextAsync(filePath, json, cancellationToken);

            return new BaseResponse<ExportPlasticResponse>(true, new ExportPlasticResponse(filePath, data));
        }
        catch (Exception e)
        {
            return new BaseResponse<ExportPlasticResponse>(false, null, e.Message);
        }
    }

    /// <summary>
    /// Examples: "out" has no extension and gives "out/{id}.json"; "out.txt" gives "out.txt.json";
    /// "out.JSON" is returned unchanged because the check ignores case.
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
            return $"{exportPath}.json";
        }

        return exportPath;
    }
}
