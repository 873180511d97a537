using System;
using System.Collections.Generic;

namespace Aura.Printing.Domain.Entities;

/// <summary>
/// A named group of sources owned by a company and optionally by one user.
/// </summary>
public class SourceGroup
{
    /// <summary>
    /// Nothing in this class adds to this list, so Sources stays empty unless it is filled from
    /// outside, and FileCount is not kept equal to its count.
    /// </summary>
    private readonly List<Source> _sources = [];

    private readonly Guid _id;
    private readonly Guid _companyId;
    /// <summary>
    /// Nullable; a null user means the group is not tied to a single user.
    /// </summary>
    private readonly Guid? _userId;
    private readonly DateTime _creationDateTime;
    private string _name;
    private DateTime? _lastUpdated;
    private int _fileCount;
    private bool _isVoid;

    public SourceGroup(Guid id, Guid companyId, Guid? userId, DateTime creationDateTime, string name, DateTime? lastUpdated, int fileCount,
        bool isVoid)
    {
        _id = id;
        _companyId = companyId;
        _userId = userId;
        _creationDateTime = creationDateTime;
        _name = name;
        _lastUpdated = lastUpdated;
        _fileCount = fileCount;
        _isVoid = isVoid;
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

    public virtual Guid? UserId
    {
        get => _userId;
        init => _userId = value;
    }

    /// <summary>
    /// When was it created? Don't update the creation time in case of update.
    /// </summary>
    public virtual DateTime CreationDateTime
    {
        get => _creationDateTime;
        init => _creationDateTime = value;
    }

    public virtual string Name
    {
        get => _name;
        set => _name = value;
    }

    /// <summary>
    /// Not set by the constructor, so it stays null until assigned.
    /// </summary>
    public virtual string? Description { get; set; }
    
    /// <summary>
    /// List of sources that are in this group
    /// </summary>
    public virtual IReadOnlyCollection<Source> Sources => _sources.AsReadOnly();

    /// <summary>
    /// Whenever any change happens like adding new souce, adding new photo, renaming it will be updated
    /// </summary>
    public virtual DateTime? LastUpdated
    {
        get => _lastUpdated;
        set => _lastUpdated = value;
    }

    /// <summary>
    /// Stored separately from Sources and set by callers; nothing here keeps the two in step.
    /// </summary>
    public virtual int FileCount
    {
        get => _fileCount;
        set => _fileCount = value;
    }

    
    /// <summary>
    /// Init-only, so whether a group is void is fixed at creation.
    /// </summary>
    public virtual bool IsVoid
    {
        get => _isVoid;
        init => _isVoid = value;
    }
}
