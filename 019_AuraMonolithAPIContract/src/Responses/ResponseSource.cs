/*
 * Describes one code source owned by a company and a user. It gives the code file's name, path and
 * size, optional project file details, print duration and load time. It also gives the printer
 * model, a list of material consumptions and the print history as a last print time and a count.
 */
using System;
using System.Collections.Generic;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponseSource
{
    public Guid Id { get; }
    public Guid CompanyId { get; }
    /// <summary>
    /// This property has a setter and the constructor does not take it, like the project id, path
    /// and name below, so it stays null unless assigned afterwards.
    /// </summary>
    public Guid? GroupId { get; set; }
    public Guid UserId { get; }
    public string CodeFileName { get; }
    public string CodePath { get; }
    public long CodeFileSize { get; }
    public string? ProjectId { get; set; }
    public string? ProjectPath { get; set; }
    public string? ProjectFileName { get; set; }
    /// <summary>
    /// Get-only but nullable, and set by the constructor, while the other project fields can only
    /// be filled through their setters.
    /// </summary>
    public long? ProjectFileSize { get; }
    public TimeSpan? PrintDuration { get; }
    public DateTime LoadTime { get; }
    /// <summary>
    /// Holds the list passed in, not a copy, so later changes to that list show up here.
    /// </summary>
    public List<ResponseMaterialConsumption> MaterialConsumptions { get; }
    public string PrinterModel { get; }
    public DateTime? LastPrint { get; }
    public int PrintCount { get; }

    
    /// <summary>
    /// The parameter order differs from the property order: both file sizes come last, after the
    /// print count.
    /// </summary>
    public ResponseSource(Guid id, Guid companyId, Guid userId, string codeFileName, string codePath,
        TimeSpan? printDuration, DateTime loadTime, string printerModel,
        List<ResponseMaterialConsumption> materialConsumptions, DateTime? lastPrint, int printCount, long codeFileSize, long? projectFileSize)
    {
        Id = id;
        CompanyId = companyId;
        UserId = userId;
        CodeFileName = codeFileName;
        CodePath = codePath;
        PrintDuration = printDuration;
        LoadTime = loadTime;
        PrinterModel = printerModel;
        MaterialConsumptions = materialConsumptions;
        LastPrint = lastPrint;
        PrintCount = printCount;
        CodeFileSize = codeFileSize;
        ProjectFileSize = projectFileSize;
    }
}
