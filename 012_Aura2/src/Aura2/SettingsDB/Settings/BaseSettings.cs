/*
 * Builds, loads, copies and compares settings records by reflecting over every public property
 * marked with DataNameAttribute, which are its stored values. An instance is created new (rule
 * array, defaults and a fresh GUID unless it is temporary), from a DataRow (column values plus an
 * optional override column), or from another instance (cloned values and a new key). Each of those
 * three constructors ends in SetValues(), which hooks the change events of DataNameOver values
 * into this object's PropertyChanged and then applies the licensed edition through SyncEdition.
 * The Fill methods copy values from another settings object, and EqualsWithoutTemp compares stored
 * values while skipping the key.
 */
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Aura2.SettingsDB.Helpers;

namespace Aura2.SettingsDB.Settings
{
    // all settings must inherit this class!
    public abstract partial class BaseSettings : IBaseSettings, INotifyPropertyChanged, IBaseSettingsUpdate
    {
        /// <summary>
        /// Backing field of GUID; SetGuid and the constructors write it directly, so those writes
        /// raise no PropertyChanged.
        /// </summary>
        private Guid mGuid;

        /// <summary>
        /// The Key attribute also drives the reflection loops: SetPropertyResolve gives this
        /// property a new Guid, and the Fill methods and EqualsWithoutTemp skip it.
        /// </summary>
        [Key] // primary key for EF
        [DataName("GUID")]
        [JsonProperty]
        public Guid GUID
        {
            get => mGuid;
            // Raises PropertyChanged only when the value really changes.
            protected set
            {
                if (mGuid == value) return;
                mGuid = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Writes the field and not the property, so no change event fires; the Guid setter and
        /// SetBaseGuid both end here.
        /// </summary>
        public void SetGuid(Guid guid)
        {
            mGuid = guid;
        }

        /// <summary>
        /// Has no DataName attribute, so none of the reflection loops see it; it is only an alias
        /// of GUID.
        /// </summary>
        [JsonIgnore]
        public Guid Guid { get => GUID; set => SetGuid(value); }

        private bool mIsTemp;
        /// <summary>
        /// A temporary instance skips rules, defaults and a new GUID in the bool constructor;
        /// Equals compares this flag, EqualsWithoutTemp does not.
        /// </summary>
        [JsonIgnore]
        public bool IsTemp
        {
            get => mIsTemp;
            set
            {
                if (mIsTemp == value) return;
                mIsTemp = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only the DataRow constructor sets this, from CalculteIsOverriden, right after the row
        /// has been read.
        /// </summary>
        private bool mIsOverriden;
        [JsonIgnore]
        public bool IsOverriden
        {
            get => mIsOverriden;
            private set
            {
                if (mIsOverriden == value) return;
                mIsOverriden = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns true at the first DataName property whose value is an IValue reporting
        /// IsOverriden; non-IValue values such as the Guid key are ignored, and no stored values
        /// gives false.
        /// </summary>
        protected virtual bool CalculteIsOverriden()
        {
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                var value = property.GetValue(this);

                if (value is IValue valueV)
                {
                    if (valueV != null && valueV.IsOverriden)
                        return true;
                }
            }

            return false;
        }

        // only for EF
        protected BaseSettings() { }

        /// <summary>
        /// For a non-temporary instance the rule array is set up, defaults are applied and a new
        /// GUID is made; a temporary one gets none of these and keeps Guid.Empty until a GUID is
        /// set.
        /// </summary>
        public BaseSettings(bool isTemp)
        {
            IsTemp = isTemp;

            if (!isTemp)
            {
                // for rules
                RulesV2Factory.InitializeRuleArray(this);

                // set default values
                SetDefaultValues();

                // Assigned to the field so creating an instance raises no PropertyChanged for the
                // key.
                mGuid = Guid.NewGuid();
            }

            // set values for item
            SetValues();
        }

        /// <summary>
        /// Each DataName property with a DefaultAttribute whose DefaultObject() returns non-null is
        /// assigned; properties without one, or with a null default, keep whatever they held.
        /// </summary>
        protected void SetDefaultValues()
        {
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                var defaultAttr = (DefaultAttribute)property.GetCustomAttribute(typeof(DefaultAttribute));

                object? defaultValue = defaultAttr?.DefaultObject();

                if (defaultValue != null)
                    property.SetValue(this, defaultValue, (object?)null);
            }
        }

        // creates settings instance from sql
        public BaseSettings(DataRow row)
        {
            // Order here: read the row, compute IsOverriden from the loaded values, migrate rules,
            // then bind events and sync the edition.
            SetValues(row);

            IsOverriden = CalculteIsOverriden();

            // for rules
            RulesV2Factory.MigrateRuleArray(this);

            SetValues();
        }

        // creates settings instance from json
        public BaseSettings(BaseSettings settings)
        {
            // Copies IsTemp, then copies the stored values with a new key (see
            // SetPropertyResolve).
            IsTemp = settings.IsTemp;

            SetPropertyResolve(settings);

            // for rules
            RulesV2Factory.MigrateRuleArray(this);

            IBelmetoApproved? approved = this as IBelmetoApproved;

            // If this type implements IBelmetoApproved and its ToSet.Total is false, ToSet is run
            // through TryFlipFlapFlop(false) and Apply before events are bound.
            if (approved != null && !approved.ToSet.Total)
            {
                approved.ToSet.TryFlipFlapFlop(false);
                approved.ToSet.Apply();
            }

            SetValues();
        }

        /// <summary>
        /// Finishes an instance once its values are in place: binds the change events of its
        /// values and applies the current edition to them.
        /// </summary>
        protected void SetValues()
        {
            // Binding comes first, so the value changes made by SyncEdition can already reach this
            // object's PropertyChanged.
            SetPropertyChangedReference();
            SyncEdition();
        }

        /// <summary>
        /// Throws ArgumentNullException on a null row; any failure while assigning one property is
        /// rethrown wrapped with its column, type and property names.
        /// </summary>
        protected virtual void SetValues(DataRow? row)
        {
            if (row == null)
            {
                throw new ArgumentNullException(nameof(row));
            }

            // ProfileSettings does not get its rule array initialized here.
            if (this is not ProfileSettings)
                // for rules
                RulesV2Factory.InitializeRuleArray(this);

            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                string? nameAttribute = ((DataNameAttribute?)property.GetCustomAttribute(typeof(DataNameAttribute)))?.Name;
                string? nameAttributeOver = ((DataNameOverAttribute?)property.GetCustomAttribute(typeof(DataNameOverAttribute)))?.Name;

                if (this is not ProfileSettings)
                {
                    if (nameAttribute == null) continue;
                    // For other types a property with no matching column or a DBNull cell is
                    // skipped and keeps its current value; ProfileSettings reads every column
                    // without these checks.
                    if (!row.Table.Columns.Contains(nameAttribute) || row.IsNull(nameAttribute)) continue;
                }

                try
                {
                    // This three-argument SetValue call is given the main column's value and, as
                    // third argument, the override column's value when the property has a
                    // DataNameOver name, this is not ProfileSettings, the column exists and is not
                    // DBNull; otherwise null.
                    property.SetValue(this,
                        row[nameAttribute],
                        nameAttributeOver != null && this is not ProfileSettings && row.Table.Columns.Contains(nameAttributeOver) && !row.IsNull(nameAttributeOver) ? row[nameAttributeOver] : null);
                }
                catch (Exception ex)
                {
                    throw new Exception($"Error in Value Setting! name:{nameAttribute} - type:{GetType().Name} - property:{property.Name}", ex);
                }
            }
        }

        /// <summary>
        /// Copies each DataName property from a by type: Key gets a new Guid, ForeignKey is kept as
        /// is, ICloneable values are cloned, an EditionPackage is reset to EditionFree, int and
        /// double are copied, and anything else throws, including a null value outside the key
        /// cases.
        /// </summary>
        private void SetPropertyResolve(BaseSettings a)
        {
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                var nameAttribute = ((DataNameAttribute?)property.GetCustomAttribute(typeof(DataNameAttribute)))?.Name;

                if (nameAttribute == null) continue;

                var aValue = property.GetValue(a);

                if (property.GetCustomAttribute(typeof(KeyAttribute)) != null)
                {
                    property.SetValue(this, Guid.NewGuid());
                }
                else if (property.GetCustomAttribute(typeof(ForeignKeyAttribute)) != null)
                {
                    // Checked before the ICloneable case, so a foreign key is always copied by
                    // value and never cloned.
                    property.SetValue(this, aValue);
                }
                else if (aValue is ICloneable aValueClone)
                {
                    property.SetValue(this, aValueClone.Clone());
                }
                else if (aValue is LM.Enums.EditionPackage edition)
                {
                    property.SetValue(this, LM.Enums.EditionPackageHelper.EditionFree);
                }
                else if (aValue is int)
                {
                    property.SetValue(this, aValue);
                }
                else if (aValue is double)
                {
                    property.SetValue(this, aValue);
                }
                else
                {
                    throw new Exception();
                }
            }
        }

        /// <summary>
        /// Exposes the names of non-public members as strings for reflection; OnPropertyChangedName
        /// is used by SetPropertyChangedReference to create its delegate.
        /// </summary>
        public static class PrivateNames
        {
            public static string CalculteIsOverridenName { get => nameof(CalculteIsOverriden); }
            public static string SetValuesName { get => nameof(SetValues); }
            public static string SetPropertyChangedReferenceName { get => nameof(SetPropertyChangedReference); }
            public static string OnPropertyChangedName { get => nameof(OnPropertyChanged); }
        }

        // binds propertychanged event
        protected void SetPropertyChangedReference()
        {
            // Only properties marked DataNameOver have their change events bound.
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameOverAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                var nameOverAttribute = ((DataNameOverAttribute?)property.GetCustomAttribute(typeof(DataNameOverAttribute)))?.Name;

                if (nameOverAttribute == null) continue;

                // A temporary record starts without values (no defaults are set for it), so a
                // property still null has nothing to bind.
                var valueV = property.GetValue(this);
                if (valueV == null) continue;

                // Finds the PropertyChanged event on the value's runtime type and binds it to this
                // instance's OnPropertyChanged overload that matches the event's handler type;
                // each run adds a handler without removing earlier ones, so a second run on the
                // same values would raise each inner change twice.
                var eventInfo = valueV.GetType().GetEvent(nameof(IValue.PropertyChanged));
                var method = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, PrivateNames.OnPropertyChangedName);
                eventInfo.AddEventHandler(valueV, method);
            }
        }

        /// <summary>
        /// Marks a stored property as changed, so it is saved.
        /// </summary>
        protected void Dirty(string propertyName) => OnPropertyChanged(propertyName);

        /// <summary>
        /// CallerMemberName fills in the calling property's name when none is passed.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string? propertyName = null) => OnPropertyChanged(propertyName);

        /// <summary>
        /// Same as SetGuid: sets the key without a change event.
        /// </summary>
        public void SetBaseGuid(Guid guid) => SetGuid(guid);

        /// <summary>
        /// A hash of every stored value in effect, in property order.
        /// </summary>
        public ValueSimple<int> GetSettingsHash()
        {
            // For each stored value, if its runtime type has a public Total property, that is
            // hashed, otherwise the value itself; System.HashCode is seeded per process, so the
            // result is only comparable within one run.
            var hash = new HashCode();
            foreach (var property in GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()))
            {
                var value = property.GetValue(this);
                hash.Add(value?.GetType().GetProperty("Total")?.GetValue(value) ?? value);
            }
            return new ValueSimple<int>(hash.ToHashCode());
        }

        /// <summary>
        /// Each DataNameOver value that is an IValue is reset to its base, and a change is raised
        /// by name for every DataNameOver property, IValue or not.
        /// </summary>
        public virtual void ResetAllToBase()
        {
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameOverAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                var valueV = property.GetValue(this);
                if (valueV is IValue valueVi)
                {
                    valueVi.ResetToBase();
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property.Name));
            }
        }

        /// <summary>
        /// Calls Fix on each DataNameOver IValue, then raises one PropertyChanged with an empty
        /// name, the INotifyPropertyChanged signal that all properties may have changed.
        /// </summary>
        public virtual void FixChanges()
        {
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameOverAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                var valueV = property.GetValue(this);
                if (valueV is IValue valueVi)
                {
                    valueVi.Fix();
                }
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
        }

        /// <summary>
        /// settings must be a non-null object with these same properties, since
        /// PropertyInfo.GetValue throws otherwise; key and foreign key are skipped and one change
        /// event for all properties is raised at the end.
        /// </summary>
        public void FillFrom(IBaseSettings? settings)
        {
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                if (property.GetCustomAttribute(typeof(KeyAttribute)) != null
                   || property.GetCustomAttribute(typeof(ForeignKeyAttribute)) != null)
                {
                    continue;
                }

                var valueVDb = property.GetValue(settings) as IValueDB;

                // When both sides hold an IValueDB, ValueBaseDB.Fill copies source into target and
                // the property is done.
                if (valueVDb != null)
                {
                    var valueVToDb = property.GetValue(this) as IValueDB;
                    if (valueVToDb != null)
                    {
                        ValueBaseDB.Fill(valueVToDb, valueVDb); continue;
                    }
                }

                // for edition
                var editionPackage = property.GetValue(settings);
                // When both sides hold an EditionPackage, the source edition replaces this one.
                if (editionPackage is LM.Enums.EditionPackage)
                {
                    var editionFrom = (LM.Enums.EditionPackage)editionPackage;
                    editionPackage = property.GetValue(this);
                    if (editionPackage is LM.Enums.EditionPackage)
                    {
                        var editionTo = (LM.Enums.EditionPackage)editionPackage;
                        property.SetValue(this, editionFrom);
                        continue;
                    }
                }

                // Any other property, including one holding an IValueDB on only one side, stops
                // the fill with an exception, leaving earlier properties already filled.
                throw new Exception();
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
        }

        /// <summary>
        /// Like FillFrom, but also skips CantBeFilledFrom properties, follows each Fill with
        /// ValueBaseDB.FillFromAndSetToOverride, and raises no PropertyChanged itself.
        /// </summary>
        public virtual void FillFromAndSetToBaseAndOverride(IBaseSettings? settings)
        {
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                if (property.GetCustomAttribute(typeof(KeyAttribute)) != null
                    || property.GetCustomAttribute(typeof(ForeignKeyAttribute)) != null
                    || property.GetCustomAttribute(typeof(CantBeFilledFromAttribute)) != null)
                {
                    continue;
                }

                var valueVDb = property.GetValue(settings) as IValueDB;

                if (valueVDb != null)
                {
                    var valueVToDb = property.GetValue(this) as IValueDB;
                    if (valueVToDb != null)
                    {
                        ValueBaseDB.Fill(valueVToDb, valueVDb);
                        ValueBaseDB.FillFromAndSetToOverride(valueVToDb, valueVDb);

                        continue;
                    }
                }

                // for edition
                var editionPackage = property.GetValue(settings);
                if (editionPackage is LM.Enums.EditionPackage)
                {
                    var editionFrom = (LM.Enums.EditionPackage)editionPackage;
                    editionPackage = property.GetValue(this);
                    if (editionPackage is LM.Enums.EditionPackage)
                    {
                        var editionTo = (LM.Enums.EditionPackage)editionPackage;
                        property.SetValue(this, editionFrom);
                        continue;
                    }
                }
                throw new Exception();
            }
        }

        /// <summary>
        /// Only IValueDB pairs are handled; every other property is passed over silently, so,
        /// unlike the two methods above, it never throws on them and never copies the edition.
        /// </summary>
        public virtual void FillFromAndSetToOverride(IBaseSettings? settings)
        {
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                if (property.GetCustomAttribute(typeof(KeyAttribute)) != null
                    || property.GetCustomAttribute(typeof(ForeignKeyAttribute)) != null
                    || property.GetCustomAttribute(typeof(CantBeFilledFromAttribute)) != null)
                {
                    continue;
                }

                var valueVDb = property.GetValue(settings) as IValueDB;

                if (valueVDb != null)
                {
                    var valueVToDb = property.GetValue(this) as IValueDB;
                    if (valueVToDb != null)
                    {
                        ValueBaseDB.FillFromAndSetToOverride(valueVToDb, valueVDb);
                    }
                }
            }
        }

        // syncs values to edition changes
        public virtual void SyncEdition()
        {
            // Properties with an EditionAttribute are told whether the current license edition is
            // enabled for them; every other IValue is updated with false.
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                // for edition
                if (property.GetCustomAttributes(typeof(EditionAttribute), false).Any())
                {
                    var attr = ((EditionAttribute?)property.GetCustomAttribute(typeof(EditionAttribute)))?.Edition;

                    if (attr == null) continue;

                    var editionEnum = attr.Value;

                    // An Edition-marked property must hold a non-null IValue, otherwise this cast
                    // or call fails.
                    var editionValue = (IValue)property.GetValue(this)!;

                    // HasFlag is true when every bit of the license edition is set in the
                    // attribute; with attribute flags X|Y and license Y it passes true, with
                    // license Z false.
                    editionValue.OnEditionUpdate(editionEnum.HasFlag(LM.License.Edition));
                    continue;
                }

                var valueV = property.GetValue(this) as IValue;

                if (valueV != null)
                {
                    valueV.OnEditionUpdate(false);
                    continue;
                }
            }
        }

        /// <summary>
        /// Returns true at the first DataNameOver value without an EditionAttribute that Exists and
        /// is overridden; such properties must hold a non-null IValue.
        /// </summary>
        public virtual bool CheckDowngradeSettings() // must be override if there is possible downgrade
        {
            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                if (property.GetCustomAttribute(typeof(EditionAttribute)) != null)
                {
                    continue;
                }

                var attr = ((DataNameOverAttribute?)property.GetCustomAttribute(typeof(DataNameOverAttribute)))?.Name;

                if (attr == null) continue;

                var value = (IValue)property.GetValue(this);

                if (value.Exists)
                {
                    if (value.IsOverriden)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The base returns -1.
        /// </summary>
        public virtual int GetVersion()
        {
            return -1;
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string? caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }

        /// <summary>
        /// A change inside one of the stored values (bound by SetPropertyChangedReference) is raised
        /// as a change of these settings.
        /// </summary>
        protected void OnPropertyChanged(object? sender, PropertyChangedEventArgs e) => OnPropertyChanged(e.PropertyName);

        public override string ToString()
        {
            return $"Name: {GetType().Name} - GUID({GUID})";
        }

        /// <summary>
        /// Equal only if EqualsWithoutTemp agrees and, when obj is an IBaseSettings, both have the
        /// same IsTemp.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (!EqualsWithoutTemp(obj))
            {
                return false;
            }

            var settings = obj as IBaseSettings;
            if (settings != null && IsTemp != settings.IsTemp)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// null gives false, the same reference true, and a different runtime type false; after
        /// that the stored values decide.
        /// </summary>
        public virtual bool EqualsWithoutTemp(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            var values = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any()).ToList();

            foreach (var property in values)
            {
                var nameAttribute = ((DataNameAttribute?)property.GetCustomAttribute(typeof(DataNameAttribute)))?.Name;

                if (nameAttribute == null) continue;

                var aValue = property.GetValue(this);
                var objValue = property.GetValue(obj);

                // The key is never compared, so a copy made by the settings constructor, which has
                // a new GUID, can still be equal.
                if (property.GetCustomAttribute(typeof(KeyAttribute)) != null)
                {
                    continue;
                }
                else if (property.GetCustomAttribute(typeof(ForeignKeyAttribute)) != null)
                {
                    // Foreign keys must be Guids; they count as equal when either is null,
                    // otherwise they must match.
                    if (aValue == null || objValue == null) continue;
                    if ((Guid)aValue! == (Guid)objValue!) continue;
                    return false;
                }
                else if (aValue is IValue iValue)
                {
                    // IValue properties use IValue.Equals and are skipped when the other side does
                    // not hold an IValue.
                    var iValueObj = objValue as IValue;
                    if (iValueObj == null) continue;
                    if (!iValue.Equals(iValueObj)) return false;
                }
                else if (aValue is LM.Enums.EditionPackage)
                {
                    // The edition package is ignored; any other kind of stored value makes the
                    // comparison throw.
                    continue;
                }
                else
                {
                    throw new Exception();
                }
            }

            return true;
        }
    }
}
