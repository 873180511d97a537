/*
 * Writes a composite from the request to an indented JSON file tagged "Composite", the same tag
 * the import handler checks when reading. It resolves the target path, creates the missing folder,
 * serializes, and returns the written path together with the data. A missing composite, a blank
 * path and IO errors all come back as failed responses.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite;

public class ExportCompositeHandler : IRequestHandler<RequestExportComposite, BaseResponse<ExportCompositeResponse>>
{
    public async Task<BaseResponse<ExportCompositeResponse>> Handle(RequestExportComposite request,
        CancellationToken cancellationToken)
    {
        try
        {
            if (request.Composite == null)
            {
                return new BaseResponse<ExportCompositeResponse>(false, null, "Composite must be provided");
            }

            var exportData = new ExportCompositeData("Composite", request.Composite);

            var filePath = ResolveExportPath(request.ExportPath, request.Composite.Id);
            var directory = Path.GetDirectoryName(filePath);
            // A bare name such as "a.json" has an empty directory, so nothing is created.
            // CreateDirectory also creates any missing parent folders.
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
            // An existing file at that path is overwritten.
            await File.WriteAllTextAsync(filePath, json, cancellationToken);

            return new BaseResponse<ExportCompositeResponse>(true,
                new ExportCompositeResponse(filePath, exportData));
        }
        catch (Exception exception)
        {
            return new BaseResponse<ExportCompositeResponse>(false, null, exception.Message);
        }
    }

    /// <summary>
    /// With no extension the path is treated as a folder, so "out" becomes "out/{id}.json". Any
    /// other extension gets ".json" appended, so "c.txt" becomes "c.txt.json". ".json" in any case
    /// is kept. A blank path throws, and Handle turns that into a failure.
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
