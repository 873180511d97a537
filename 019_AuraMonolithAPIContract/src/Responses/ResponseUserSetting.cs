/*
 * Holds the read-only settings of one user within a company. These are guide and operate-mode
 * integers, a default language, undo and redo key strings, and optional machine, plastic and
 * composite identifiers.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponseUserSetting
{
    public Guid Id { get; }
    public Guid UserId { get; }
    public Guid CompanyId { get; }
    /// <summary>
    /// This is an int, not a bool, so callers see whatever numeric value the constructor received.
    /// </summary>
    public int IsGuide { get; }
    public int OperateMode { get; }
    public string DefaultLanguage { get; }
    public string UndoFastKey { get; }
    public string RedoFastKey { get; }
    /// <summary>
    /// All three identifiers are nullable, so a setting can leave any of them unselected.
    /// </summary>
    public Guid? MachineId { get; }
    public Guid? PlasticId { get; }
    public Guid? CompositeId { get; }

    public ResponseUserSetting(Guid id, Guid userId, Guid companyId, int isGuide, int operateMode,string defaultLanguage
        , string undoFastKey, string redoFastKey, Guid? machineId, Guid? plasticId, Guid? compositeId)
    {
        Id = id;
        UserId = userId;
        CompanyId = companyId;
        IsGuide = isGuide;
        OperateMode = operateMode;
        DefaultLanguage = defaultLanguage;
        UndoFastKey = undoFastKey;
        RedoFastKey = redoFastKey;
        MachineId = machineId;
        PlasticId = plasticId;
        CompositeId = compositeId;
    }
}
