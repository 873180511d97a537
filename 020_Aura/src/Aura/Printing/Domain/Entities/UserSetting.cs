/*
 * Stores one user's preferences within a company: an operate mode, a guide state, optional
 * machine, plastic and composite selections, a language, and undo and redo key strings. The three
 * identifiers are fixed after construction, while every preference has a public setter that stores
 * the value without checks.
 */
using System;

namespace Aura.Printing.Domain.Entities;

public class UserSetting
{
    private readonly Guid _id;
    private readonly Guid _userId;
    private readonly Guid _companyId;
    private int _operateMode;
    private int _isGuide;
    private Guid? _machineId;
    private Guid? _plasticId;
    private Guid? _compositeId;
    private string _defaultLanguage;
    private string _undoFastKey;
    private string _redoFastKey;

    /// <summary>
    /// The parameter order is isGuide fourth and operateMode fifth, the reverse of the field and
    /// property order, so a positional caller that swaps them stores each value in the other's
    /// place.
    /// </summary>
    public UserSetting(Guid id, Guid userId, Guid companyId, int isGuide, int operateMode, Guid? machineId, Guid? plasticId, Guid? compositeId,
        string defaultLanguage, string undoFastKey, string redoFastKey)
    {
        _id = id;
        _userId = userId;
        _companyId = companyId;
        _operateMode = operateMode;
        _isGuide = isGuide;
        _machineId = machineId;
        _plasticId = plasticId;
        _compositeId = compositeId;
        _defaultLanguage = defaultLanguage;
        _undoFastKey = undoFastKey;
        _redoFastKey = redoFastKey;
    }

    public virtual Guid Id
    {
        get => _id;
        init => _id = value;
    }

    public virtual Guid UserId
    {
        get => _userId;
        init => _userId = value;
    }

    public virtual Guid CompanyId
    {
        get => _companyId;
        init => _companyId = value;
    }

    public virtual int OperateMode
    {
        get => _operateMode;
        set => _operateMode = value;
    }

    /// <summary>
    /// 0: Not a guide user
    /// 1: Guide user (not finished)
    /// 2: Guide user (finished)
    /// </summary>
    public virtual int IsGuide
    {
        // Any int is accepted here; nothing limits the value to the three states listed above.
        get => _isGuide;
        set => _isGuide = value;
    }

    /// <summary>
    /// MachineId, PlasticId and CompositeId are nullable and may be left null by the constructor or
    /// the setters.
    /// </summary>
    public virtual Guid? MachineId
    {
        get => _machineId;
        set => _machineId = value;
    }

    public virtual Guid? PlasticId
    {
        get => _plasticId;
        set => _plasticId = value;
    }

    public virtual Guid? CompositeId
    {
        get => _compositeId;
        set => _compositeId = value;
    }

    /// <summary>
    /// The language that is set for this user like English, German, etc.
    /// </summary>
    public virtual string DefaultLanguage
    {
        get => _defaultLanguage;
        set => _defaultLanguage = value;
    }

    /// <summary>
    /// Undo and redo keys are kept as plain strings; their format is not parsed or validated here.
    /// </summary>
    public virtual string UndoFastKey
    {
        get => _undoFastKey;
        set => _undoFastKey = value;
    }

    public virtual string RedoFastKey
    {
        get => _redoFastKey;
        set => _redoFastKey = value;
    }
}
