using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Aura.Printing.Domain.Entities;

/// <summary>
/// Entity for one uploaded print file. Fields hold its state so that the properties stay virtual
/// while the constructor and init accessors write the backing fields directly.
/// </summary>
public class Source
{
    private List<MaterialConsumption> _materialConsumptions = [];

    private readonly Guid _id;
    private readonly Guid _companyId;
    private Guid _userId;
    private DateTime _creationDateTime;
    private string _codePath;
    private string _codeFileName;
    private long _codeFileSize;
    private long? _projectFileSize;
    private DateTime? _lastPrint;
    private int _printCount;

    public Source(Guid id, Guid companyId, Guid userId, DateTime creationDateTime, string codePath, string codeFileName, long codeFileSize,
        DateTime? lastPrint, int printCount)
    {
        _id = id;
        _companyId = companyId;
        _userId = userId;
        _creationDateTime = creationDateTime;
        _codePath = codePath;
        _codeFileName = codeFileName;
        _codeFileSize = codeFileSize;
        _lastPrint = lastPrint;
        _printCount = printCount;
    }

    public virtual Guid Id
    {
        get => _id;
        init => _id = value;
    }

    /// <summary>
    /// User their source belongs to
    /// </summary>
    public virtual Guid CompanyId
    {
        get => _companyId;
        init => _companyId = value;
    }
    
    /// <summary>
    /// Null when the source belongs to no group; SourceGroup is the matching navigation.
    /// </summary>
    public virtual Guid? GroupId { get; set; }
    public virtual SourceGroup? SourceGroup { get; set; }

    /// <summary>
    /// Settable, unlike Id and CompanyId, so a source can be reassigned to another user within the
    /// same company.
    /// </summary>
    public virtual Guid UserId
    {
        get => _userId;
        set => _userId = value;
    }

    /// <summary>
    /// When was it created? Don't update the creation time in case of update.
    /// </summary>
    public virtual DateTime CreationDateTime
    {
        get => _creationDateTime;
        set => _creationDateTime = value;
    }

    /// <summary>
    /// If Path is like d:\a\b\c.g then path would be d:\a\b.
    /// </summary>
    public virtual string CodePath
    {
        get => _codePath;
        set => _codePath = value;
    }

    /// <summary>
    /// If Path is like d:\a.b\c.g then filename would be c.g.
    /// </summary>
    public virtual string CodeFileName
    {
        get => _codeFileName;
        set => _codeFileName = value;
    }

    /// <summary>
    /// Path to the project that this code was sliced from.
    /// </summary>
    public virtual string? ProjectPath { get; set; }
    /// <summary>
    /// File name of the project that this file was sliced from.
    /// </summary>
    public virtual string? ProjectFileName { get; set; }

    public virtual TimeSpan? PrintDuration { get; set; }
    public virtual string? PrinterModel { get; set; }

    /// <summary>
    /// Wraps the current list in a read-only view on each call; callers can't add to it, but the
    /// view reflects later changes to the list.
    /// </summary>
    public virtual IReadOnlyCollection<MaterialConsumption> MaterialConsumptions =>
        _materialConsumptions.AsReadOnly();

    /// <summary>
    /// Stores the given list itself rather than a copy, so the caller's later changes to that list
    /// show through MaterialConsumptions.
    /// </summary>
    public virtual void SetMaterialConsumptions(List<MaterialConsumption> materialConsumptions) => 
        _materialConsumptions = materialConsumptions;

    /// <summary>
    /// Size of code file in bytes.
    /// </summary>
    public virtual long CodeFileSize
    {
        get => _codeFileSize;
        set => _codeFileSize = value;
    }

    /// <summary>
    /// Size of project file in bytes.
    /// </summary>
    public virtual long? ProjectFileSize
    {
        get => _projectFileSize;
        set => _projectFileSize = value;
    }

    /// <summary>
    /// The last time this source was used to start a print.
    /// </summary>
    public virtual DateTime? LastPrint
    {
        get => _lastPrint;
        set => _lastPrint = value;
    }

    /// <summary>
    /// Number of printing jobs that used this source for printing.
    /// </summary>
    public virtual int PrintCount
    {
        get => _printCount;
        set => _printCount = value;
    }

    [ExcludeFromCodeCoverage]
    public override string ToString()
    {
        // Returns the last segment of CodePath, not CodeFileName; CodePath is documented as the
        // folder, so this gives the folder name, e.g. "b" for d:\a\b.
        return Path.GetFileName(CodePath);
    }
}
