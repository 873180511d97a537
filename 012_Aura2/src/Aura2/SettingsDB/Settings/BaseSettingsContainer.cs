/*
 * Base class for settings objects whose stored values are the public properties marked with
 * DataNameAttribute. Reflection over those properties drives loading from a DataRow, copying from
 * another settings object, resetting values to null and equality checks. A GUID key identifies
 * each instance, and an IsTemp flag separates temporary copies from stored ones. Changes made
 * through property setters raise PropertyChanged, which Dirty reuses to mark a stored property for
 * saving. An instance is either built fresh with a new GUID or filled from a row through the same
 * property setters.
 */
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Aura2.SettingsDB.Settings;
public abstract class BaseSettingsContainer : IBaseSettings, INotifyPropertyChanged
{
    private Guid _GUID;

    [Key]
    [DataName("GUID")]
    public Guid GUID
    {
        get
        {
            return _GUID;
        }
        protected set
        {
            // Assigning the current value again raises no PropertyChanged, so listeners only see
            // real changes.
            if (this._GUID == value)
                return;

            _GUID = value;
            this.OnPropertyChanged("GUID");
        }
    }

    /// <summary>
    /// Writes the field directly, so unlike the GUID setter it raises no PropertyChanged; the Guid
    /// alias property also goes through here.
    /// </summary>
    public void SetGuid(Guid guid)
    {
        _GUID = guid;
    }

    private bool _isTemp = false;
    [JsonIgnore]
    public bool IsTemp
    {
        get => _isTemp;
        set
        {
            if (this._isTemp == value) return;

            _isTemp = value;
            this.OnPropertyChanged("IsTemp");
        }
    }

    public BaseSettingsContainer(bool isTemp)
    {
        // The IsTemp setter raises PropertyChanged, though a new instance has no subscribers yet;
        // the new GUID is then written straight to the field, also without notification.
        IsTemp = isTemp;
        SyncEdition();
        _GUID = Guid.NewGuid();
    }

    protected BaseSettingsContainer() { }

    /// <summary>
    /// Sets every DataName property except those marked with KeyAttribute to null, so the GUID
    /// survives while all other stored values are cleared.
    /// </summary>
    protected void SetDefaultValues()
    {
        var nullables = GetType().GetProperties()
            .Where(a => a.GetCustomAttributes(typeof(DataNameAttribute), false).Any())
            .ToList();

        foreach (var prop in nullables)
        {
            var dataName = (DataNameAttribute)prop.GetCustomAttribute(typeof(DataNameAttribute));
            var dataNameString = dataName?.Name;

            var key = (KeyAttribute)prop.GetCustomAttribute(typeof(KeyAttribute));

            if (dataNameString != null)
            {
                if (key == null) prop.SetValue(this, null);
            }
        }
    }

    /// <summary>
    /// The row these settings were loaded from, if any.
    /// </summary>
    [JsonIgnore]
    public DataRow? Row { get; private set; }

    public DataRow? GetDataRow() => Row;

    [JsonIgnore]
    public Guid Guid { get => GUID; set => SetGuid(value); }

    /// <summary>
    /// Marks a stored property as changed, so it is saved.
    /// </summary>
    protected void Dirty(string propertyName) => OnPropertyChanged(propertyName);

    public BaseSettingsContainer(DataRow row)
    {
        // Keeps the source row, reachable through GetDataRow, and then copies its columns into the
        // matching properties.
        Row = row;
        SetDataFromRow(row);
    }

    private void SetDataFromRow(DataRow row)
    {
        var propList = GetType().GetProperties()
            .Where(a => a.GetCustomAttributes(typeof(DataNameAttribute), false).Any())
            .ToList();

        foreach (var prop in propList)
        {
            var dataName = (DataNameAttribute)prop.GetCustomAttribute(typeof(DataNameAttribute));
            var dataNameString = dataName?.Name;

            if (dataNameString != null)
            {
                // Each DataName must be a column of the row; a DBNull cell becomes null on the
                // property.
                if (row[dataNameString] == DBNull.Value)
                {
                    prop.SetValue(this, null);
                    continue;
                }

                // Guid properties get the cell's text form parsed, so a column holding either a
                // Guid or its string form fills them; other cells are assigned as they are, so the
                // column type must fit the property type.
                if (prop.PropertyType == typeof(Guid) || prop.PropertyType == typeof(Guid?))
                    prop.SetValue(this, Guid.Parse(row[dataNameString].ToString()));
                else
                    prop.SetValue(this, row[dataNameString]);
            }
        }

        return;
    }

    /// <summary>
    /// Заполняет значения свойств на основе свойств объекта переданного в метод
    /// </summary>
    public void FillFrom(IBaseSettings settings)
    {
        // Foreign-key properties are left out, so this object keeps its own links, while the key
        // property is still selected. The getters come from this type and are invoked on settings,
        // so settings must be of this type or derive from it.
        var propertieInfos = GetType().GetProperties()
            .Where(a => a.GetCustomAttributes(typeof(DataNameAttribute), false).Any() &&
                        !a.GetCustomAttributes(typeof(ForeignKeyAttribute), false).Any())
            .ToList();

        foreach (var propertyInfo in propertieInfos)
        {
            var value = propertyInfo.GetValue(settings);
            propertyInfo.SetValue(this, value);
        }

        // An empty property name tells listeners that every property may have changed.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
    }

    /// <summary>
    /// Equal only when the stored properties match and both have the same IsTemp; the cast holds
    /// because EqualsWithoutTemp has already rejected objects of another type.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!EqualsWithoutTemp(obj)) return false;
        if (this.IsTemp != ((BaseSettingsContainer)obj).IsTemp) return false;
        return true;
    }

    /// <summary>
    /// Compares two objects of exactly the same runtime type. The key is compared by value, and
    /// every other stored property is compared as a Guid, where null matches only null. A non-key
    /// stored property without ForeignKeyAttribute raises an exception.
    /// </summary>
    public virtual bool EqualsWithoutTemp(object obj)
    {
        if (obj == null) return false;
        if (this == obj) return true;
        if (obj.GetType() != this.GetType()) return false;

        var propertieInfos = GetType().GetProperties()
            .Where(a => a.GetCustomAttributes(typeof(DataNameAttribute), false).Any())
            .ToList();
        foreach (var propertyInfo in propertieInfos)
        {
            var dataName = (DataNameAttribute)propertyInfo.GetCustomAttribute(typeof(DataNameAttribute));
            if (dataName?.Name == null) continue;

            dynamic objValue = propertyInfo.GetValue(obj);

            if (propertyInfo.GetCustomAttribute(typeof(KeyAttribute)) != null)
            {
                dynamic thisValue = propertyInfo.GetValue(this);

                if (thisValue != objValue) return false;

                continue;
            }

            if (propertyInfo.GetCustomAttribute(typeof(ForeignKeyAttribute))
                is not ForeignKeyAttribute)
                throw new Exception();

            var property = this.GetType().GetProperty(propertyInfo.Name);
            dynamic value = property.GetValue(this);

            if (value == null && objValue != null) return false;
            if (value != null && objValue == null) return false;
            if (value != null && objValue != null && (Guid)value != (Guid)objValue) return false;
        }
        return true;
    }
    public void SyncEdition()
    {
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName fills in the calling property's name when none is passed.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string caller = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
    }
}
