/*
 * Base for settings linked to a parent through ParentGUID. A child matches a parent only when its
 * ParentGUID equals the parent's GUID and both share IsTemp. Equality additionally requires equal
 * ParentGUID.
 */
using Aura2.SettingsDB.Attributes;
using System;

using System.Data;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace Aura2.SettingsDB.Settings;
public abstract class BaseSettingsWithParent<TParent> : BaseSettings, IBaseSettingsWithParent
    where TParent : IBaseSettings
{
    protected Guid _parentGuid;

    [JsonIgnore]
    public abstract Guid ParentGUID { get; set; }

    public bool IsChildOf(TParent parent) => ParentGUID == parent.GUID && parent.IsTemp == this.IsTemp;

    public BaseSettingsWithParent(Guid parentGuid, bool isTemp) : base(isTemp)
    {
        // This calls the derived ParentGUID setter before the derived constructor body runs.
        ParentGUID = parentGuid;
    }

    public BaseSettingsWithParent(DataRow row) : base(row) { }

    public BaseSettingsWithParent(BaseSettingsWithParent<TParent> settings) : base(settings) { }

    public BaseSettingsWithParent() { }

    public override bool EqualsWithoutTemp(object obj)
    {
        if (base.EqualsWithoutTemp(obj))
            return ((BaseSettingsWithParent<TParent>)obj).ParentGUID.Equals(ParentGUID);

        return false;
    }
}
