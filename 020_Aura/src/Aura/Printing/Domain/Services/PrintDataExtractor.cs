/*
 * Reads an uploaded gzip-compressed print file line by line and extracts the estimated print time,
 * the per-extruder material consumption and the printer model name. The ";PRINTINFO:" line carries
 * JSON mapped onto PrintJobInfo, ExtruderInfo and MaterialConsumptionInfo. The ";SESSION:" line is
 * scanned as plain text for the printer name. If no print-info line exists, all three results are
 * null.
 */
using System.Text;
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Util.Services;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Aura.Printing.Domain.Services;

public class PrintDataExtractor : IPrintDataExtractor
{
    private readonly IBaseFileService _baseFileService;

    public PrintDataExtractor(IBaseFileService baseFileService)
    {
        _baseFileService = baseFileService;
    }

    /// <summary>
    /// The decompressed lines are materialized into a list because they are searched twice, once
    /// for each tag.
    /// </summary>
    public async Task<(TimeSpan? estimatedPrintTime, IEnumerable<MCData>? printedCoordonates, string? PrinterModel)> GetPrintData(
        IFormFile formFile)
    {
        // 解压文件流
        List<string> lines = _baseFileService
            .ReadLines(() => GZipService.ToUncompressedStream(formFile.OpenReadStream()), Encoding.UTF8).ToList();
        string printInfoTag = ";PRINTINFO:";
        // Only the first line that begins exactly with the tag is used.
        string? printInfoLine = lines.FirstOrDefault(a => a.StartsWith(printInfoTag));
        if (printInfoLine == null)
            return (null, null, null);

        printInfoLine = printInfoLine.Substring(printInfoTag.Length);

        PrintJobInfo printInfo = JsonConvert.DeserializeObject<PrintJobInfo>(printInfoLine)!;
        // The time is read as whole seconds; for example, 3725 becomes 1 h 2 min 5 s.
        TimeSpan printTime = new TimeSpan(0, 0, printInfo!.PrintTime);
        List<MCData> consumptions = new List<MCData>();
        // Each extruder key becomes the string index on MCData, and one extruder can add both a
        // plastic entry and a fiber entry.
        foreach ((int extruderStr, ExtruderInfo extruderInfo) in printInfo.ExtruderInfos)
        {
            string index = extruderStr.ToString();
            if (extruderInfo.Plastic != null)
            {
                double quantity = extruderInfo.Plastic.Consumption;
                MCData conf = new MCData(extruderInfo.Plastic.MaterialName, index, quantity, MaterialType.PLASTIC);
                consumptions.Add(conf);
            }

            if (extruderInfo.Fiber != null)
            {
                double quantity = extruderInfo.Fiber.Consumption;
                MCData conf = new MCData(extruderInfo.Fiber.MaterialName, index, quantity, MaterialType.FIBER);
                consumptions.Add(conf);
            }
        }
        
        // 提取SESSION数据
        string sessionFlag = ";SESSION:";
        string? sessionLine = lines.FirstOrDefault(a => a.StartsWith(sessionFlag));
        string sourceModel = "";
        if (sessionLine != null && sessionLine.Any())
        {
            // The name is taken from just after the text "Printer":{"Name":" up to the next double
            // quote; for example, ..."Printer":{"Name":"X1"}... yields X1.
            string prefix = "\"Printer\":{\"Name\":\"";
            int startIndex = sessionLine.IndexOf(prefix, StringComparison.InvariantCulture);
            if (startIndex >= 0)
                sourceModel = new string(sessionLine.Skip(startIndex + prefix.Length).TakeWhile(c => c != '"').ToArray());
        }
        
        // An empty consumption list is returned as null, while a missing printer name comes back
        // as an empty string rather than null.
        return (printTime, consumptions.Any() ? consumptions : null,sourceModel);
    }
}

public class PrintJobInfo
{
    [JsonProperty("time")] public int PrintTime { get; set; }

    [JsonProperty("extruders")] public Dictionary<int, ExtruderInfo> ExtruderInfos { get; set; }

    /// <summary>
    /// Starting with an empty dictionary means JSON without an "extruders" key simply produces no
    /// consumption entries.
    /// </summary>
    public PrintJobInfo() => ExtruderInfos = new Dictionary<int, ExtruderInfo>();
}

public class ExtruderInfo
{
    /// <summary>
    /// Either entry may be absent and left null; the extraction loop checks each one before use.
    /// </summary>
    [JsonProperty("p")] public MaterialConsumptionInfo Plastic { get; set; }
    [JsonProperty("f")] public MaterialConsumptionInfo Fiber { get; set; }
}

public class MaterialConsumptionInfo
{
    [JsonProperty("cons")] public double Consumption { get; set; }
    [JsonProperty("name")] public string MaterialName { get; set; } = "";
}
