/*
 * Stores a model entity's layup and mask settings as one row of the EntityWithLayupData table. The
 * row holds the model name, the model type as an enum name, the model string and three flags. The
 * two enable flags are coupled: turning one on while its own rule list is empty also turns the
 * other on. The result therefore depends on the order in which flags and lists are assigned.
 * EqualsWithoutTemp compares the stored values field by field.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Data;
using System.Linq;
using System;
using System.Diagnostics.CodeAnalysis;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Factory;
namespace Aura2.SettingsDB.Settings.ProjectSettings;

[TableName("EntityWithLayupData")]
public class EntityWithLayupData : BaseSettings
{
    /// <summary>
    /// The rule lists carry no DataName, so they are not read from the row and start empty when
    /// built from a DataRow. They are created before any constructor runs, because the flag setters
    /// read their Count.
    /// </summary>
    private List<LayupRule> _layupRules = new List<LayupRule>();
    private List<MaskRule> _maskRules = new List<MaskRule>();
    private string _modelName;
    private string _modelType;
    private string _model;
    protected bool _isEnabled;
    private bool _enableLayupData;
    private bool _enableMaskData;
    public List<LayupRule> LayupRules { get => _layupRules; protected set => _layupRules = value;  }
    public List<MaskRule> MaskRules { get => _maskRules; protected set => _maskRules = value;  }
    [DataName("ModelName")] public string ModelName { get => _modelName; protected set => _modelName = value; }
    [DataName("ModelType")] public string ModelType { get => _modelType; protected set => _modelType = value;  }
    [DataName("Model")] public string Model { get => _model; protected set => _model = value;  }
    [DataName("IsEnabled")] public bool IsEnabled
    {
        get => _isEnabled; set
        {
            _isEnabled = value;
            Dirty(nameof(IsEnabled));
        }
    }
    [DataName("EnableLayupData")] public bool EnableLayupData 
    { 
        get => _enableLayupData; 
        set
        {
            _enableLayupData = value;
            // The coupling writes _enableMaskData directly, so only EnableLayupData is marked
            // dirty and the mask setter's own check does not run; setting this flag false leaves
            // the mask flag as it was.
            if(_enableLayupData)
            {
                if(LayupRules.Count == 0) 
                {
                    _enableMaskData = true;
                }
            }
            Dirty(nameof(EnableLayupData));
        }
    }
    [DataName("EnableMaskData")] public bool EnableMaskData 
    { 
        get => _enableMaskData; 
        set
        {
            _enableMaskData = value;
            if(_enableMaskData)
            {
                if(MaskRules.Count == 0)
                {
                    _enableLayupData = true;
                }
            }
            
            Dirty(nameof(EnableMaskData));
        }
    }
    public EntityWithLayupData(DataRow row) : base(row)
    {
    }

    /// <summary>
    /// The rule lists are still empty here and the flags are applied layup first, so order decides
    /// the result: (true, false, true) forces mask on and then sets it false, giving layup on and
    /// mask off; (true, true, false) finds no mask rules and forces layup on, giving both on.
    /// </summary>
    public EntityWithLayupData(bool isEnabled, bool enabledMaskData, bool enabledLayupData) : base(true)
    {
        IsEnabled = isEnabled;
        EnableLayupData = enabledLayupData;
        EnableMaskData = enabledMaskData;
    }

    public EntityWithLayupData(Guid guid, List<LayupRule> layupRules, List<MaskRule> maskRules, string modelName,
        string model, ModelType modelType, bool enabled, bool enabledLayupData, bool enabledMaskData, bool isTemp) :
        base(isTemp)
    {
        GUID = guid;
        // The lists are assigned before the flags so that the Count checks see the given rules;
        // with a null list, setting its flag true throws on Count.
        LayupRules = layupRules;
        MaskRules = maskRules;
        IsEnabled = enabled;
        EnableLayupData = enabledLayupData;
        EnableMaskData = enabledMaskData;
        ModelName = modelName;
        // Enum.GetName keeps the member's name, or null for a value the enum does not define.
        ModelType = Enum.GetName(typeof(ModelType), modelType);
        Model = model;
        IsTemp = isTemp;
    }

    public override bool EqualsWithoutTemp(object obj)
    {
        // Any other type of obj makes this cast throw. When Equals(obj) is false, the rule lists
        // are compared in order with SequenceEqual and the other values one by one; GUID and
        // IsTemp are not compared.
        var setting = (EntityWithLayupData)obj;
        if (Equals(obj)) return true;
        if (IsEnabled != setting.IsEnabled) return false;
        if (LayupRules.SequenceEqual(setting.LayupRules) != true) return false;
        if (MaskRules.SequenceEqual(setting.MaskRules) != true) return false;
        if (EnableLayupData != setting.EnableLayupData) return false;
        if (EnableMaskData != setting.EnableMaskData) return false;
        if (ModelName != setting.ModelName) return false;
        if (ModelType != setting.ModelType) return false;
        if (Model != setting.Model) return false;
        return true;
    }
}
