/*
 * Writes a printer template to a JSON file. It checks that the printer and five related
 * collections are present, packs them into an ExportPrinterData record tagged "Printer", resolves
 * the target path, creates any missing folder and serializes the record there. ResolveExportPath
 * turns the caller's path into a concrete .json file name. Its ArgumentException for a blank path
 * is caught like any other error and returned as a failed response.
 */
using System;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Printer;
using Aura.Monolith.API.Contract.Responses;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer
{
    public class ExportPrinterHandler : IRequestHandler<RequestExportPrinter, BaseResponse<ExportPrinterResponse>>
    {
        public ExportPrinterHandler()
        {
        }

        public async Task<BaseResponse<ExportPrinterResponse>> Handle(RequestExportPrinter request, CancellationToken cancellationToken)
        {
            try
            {
                // The checks run in a fixed order, and the first missing input decides the error
                // message. Printer must be present because its Id can name the output file.
                if (request.Printer == null)
                {
                    return new BaseResponse<ExportPrinterResponse>(false, null, "Printer must be provided", null, null);
                }

                if (request.Slots == null)
                {
                    return new BaseResponse<ExportPrinterResponse>(false, null, "Slots must be provided", null, null);
                }

                if (request.ExtruderPs == null)
                {
                    return new BaseResponse<ExportPrinterResponse>(false, null, "ExtruderPs must be provided", null, null);
                }

                if (request.ExtruderCs == null)
                {
                    return new BaseResponse<ExportPrinterResponse>(false, null, "ExtruderCs must be provided", null, null);
                }

                if (request.SettingSets == null)
                {
                    return new BaseResponse<ExportPrinterResponse>(false, null, "SettingSets must be provided", null, null);
                }

                if (request.SlotExtruderMaterials == null)
                {
                    return new BaseResponse<ExportPrinterResponse>(false, null, "SlotExtruderMaterials must be provided", null, null);
                }

                var data = new ExportPrinterData(
                    TemplateType: "Printer",
                    Printer: request.Printer,
                    Slots: request.Slots,
                    ExtruderPs: request.ExtruderPs,
                    ExtruderCs: request.ExtruderCs,
                    SettingSets: request.SettingSets,
                    SlotExtruderMaterials: request.SlotExtruderMaterials);

                // For a folder-style ExportPath such as out/printers this yields
                // out/printers/{Id}.json. GetDirectoryName is empty for a bare file name, and then
                // no folder is created.
                var filePath = ResolveExportPath(request.ExportPath, request.Printer.Id);
                var directory = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // The output is indented, and the relaxed encoder leaves non-ASCII text and
                // HTML-sensitive characters unescaped in the file.
                var options = new JsonSerializerOptions
                {
                    WriteIndented = true,
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
                };

                var json = JsonSerializer.Serialize(data, options);
                // Any existing file at the path is overwritten. A cancelled token throws here and
                // ends up as a failure response.
                await File.WriteAllTextAsync(filePath, json, cancellationToken);

                // The response returns both the final path and the same data object that was
                // serialized.
                var response = new ExportPrinterResponse(filePath, data);
                return new BaseResponse<ExportPrinterResponse>(true, response);
            }
            catch (Exception ex)
            {
                return new BaseResponse<ExportPrinterResponse>(false, null, ex.Message, null, null);
            }
        }

        /// <summary>
        /// Maps the caller's export path to the file to write, throwing for a null, empty or
        /// whitespace path.
        /// </summary>
        internal static string ResolveExportPath(string exportPath, Guid printerId)
        {
            if (string.IsNullOrWhiteSpace(exportPath))
            {
                throw new ArgumentException("ExportPath must be provided", nameof(exportPath));
            }

            var extension = Path.GetExtension(exportPath);
            // With no extension the path is treated as a folder. A last segment containing a dot,
            // such as exports.v2, has an extension and so counts as a file name.
            if (string.IsNullOrEmpty(extension))
            {
                return Path.Combine(exportPath, $"{printerId}.json");
            }

            // The comparison is case-insensitive, so report.txt becomes report.txt.json while
            // report.JSON is kept as is.
            if (!extension.Equals(".json", StringComparison.OrdinalIgnoreCase))
            {
                return exportPath + ".json";
            }

            return exportPath;
        }
    }
}
