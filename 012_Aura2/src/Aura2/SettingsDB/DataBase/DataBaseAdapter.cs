/*
 * Keeps an in-memory DataTable copy of the SQLite table that stores settings of type T and writes
 * every change back through the adapter wrapper. The table name comes from the TableNameAttribute
 * on T. A constructor builds the connection string, checks it, fills the table once and caches T's
 * properties. AddToDb, WriteToDb and Update copy each property into a row through SetValueToRow,
 * and Delete marks matching rows. Each of these mutations, like
 * FillDefaultValueForMigratedColumns, then pushes the whole table through TableUpdater. GetAll
 * rebuilds objects from the cached rows with the settings factory, and Dispose releases the
 * adapter before the table.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Globalization;
using System.Reflection;
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB.DataBase;

/// <summary>
/// Holds the rows and the reflected property list shared by every read and write; nothing is
/// reloaded from the file after construction.
/// </summary>
public class DataBaseAdapter<T> 
    : IDataBaseAdapter<T>, IDisposable 
    where T : class, IBaseSettings
{
    private readonly string _path;
    private readonly DataTable _dataTable = new();
    private readonly List<PropertyInfo> _properties;
    private readonly ISettingsFactory<T> _settingsFactory;
    private readonly ISQLiteDataAdapterWrapper _adapter;

    public DataBaseAdapter(ISettingsFactory<T> settingsFactory, ISQLiteDataAdapterWrapper adapter)
    {
        // The database file sits under a system special folder chosen by a numeric constant, then
        // an application folder, a company folder and the file name.
        _path = Path.Combine(Environment.GetFolderPath((Environment.SpecialFolder)ConstantProvider.GetConstant(7)), AppFolderNames.Get(), CompanyFolderName.Get(), DatabaseFileName.Get());
        var connectionString = StringTable.GetFormatString(170040) + _path + StringTable.GetFormatString(170027);
        // Sets the invariant culture for the current thread, and the setting stays in effect after
        // construction, so later number formatting on this thread does not follow the user's
        // culture.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // tableName is null when T has no TableNameAttribute, and it is handed to the checker as
        // is.
        string? tableName = (TableNameAttribute?)Attribute.GetCustomAttribute(typeof(T), typeof(TableNameAttribute)) is { } table ? TableNameReader.Read(table) : default;
        _settingsFactory = settingsFactory;
        _adapter = adapter;
        // The table is filled and _properties assigned only when the check passes; otherwise the
        // DataTable stays empty and _properties keeps its default.
        if (ConnectionStringChecker.Check(tableName!, connectionString))
        {
            TableFiller.Fill(_adapter, connectionString, StringTable.GetFormatString(170023) + tableName, _dataTable);
            _properties = [.. typeof(T).GetProperties()];
        }
    }

    /// <summary>
    /// Same steps as the other constructor, but the file path is supplied by the caller and the
    /// connection string and query text come from other string table entries.
    /// </summary>
    public DataBaseAdapter(ISettingsFactory<T> settingsFactory, ISQLiteDataAdapterWrapper adapter, string path) 
    {
        _path = path;
        var connectionString = StringTable.GetFormatString(170975) + _path + StringTable.GetFormatString(170800);
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        string? tableName = (TableNameAttribute?)Attribute.GetCustomAttribute(typeof(T), typeof(TableNameAttribute)) is { } table ? TableNameReader.Read(table) : default;
        _settingsFactory = settingsFactory;
        _adapter = adapter;
        if (ConnectionStringChecker.Check(tableName!, connectionString))
        {
            TableFiller.Fill(_adapter, connectionString, StringTable.GetFormatString(170763) + tableName, _dataTable);
            _properties = [.. typeof(T).GetProperties()];
        }
    }

    /// <summary>
    /// Gives columns added by a migration a default value that later NewRow calls fill in, then
    /// saves the table.
    /// </summary>
    public void FillDefaultValueForMigratedColumns()
    {
        var migratedValue = ConstantProvider.GetConstant(8);
        var firstColumn = StringTable.GetFormatString(170853);
        var firstIndex = _dataTable.Columns.IndexOf(firstColumn);
        var secondColumn = StringTable.GetFormatString(170756);
        var secondIndex = _dataTable.Columns.IndexOf(secondColumn);
        // When neither marker column exists there is nothing to migrate, so no defaults are set
        // and no update is sent.
        if (firstIndex < 0 && secondIndex < 0)
        {
            return;
        }
        // IndexOf returns -1 for an absent column, and this check and those below only act on
        // columns found after position zero.
        if (firstIndex > 0)
        {
            _dataTable.Columns[firstIndex].DefaultValue = migratedValue;
        }
        if (secondIndex > 0)
        {
            _dataTable.Columns[secondIndex].DefaultValue = migratedValue;
        }

        // Default values for the remaining migrated columns; fourthDouble reads the same numeric
        // constant index (23) as firstDouble, so both columns get the same default.
        var zero = 0;
        var intValue = ConstantProvider.GetConstant(79);
        double firstDouble = ConstantProvider.NumericConstants(23);
        double secondDouble = ConstantProvider.NumericConstants(3);
        double thirdDouble = ConstantProvider.NumericConstants(128);
        double fourthDouble = ConstantProvider.NumericConstants(23);
        var lastValue = 0;
        string firstZeroColumn = StringTable.GetFormatString(165175);
        string secondZeroColumn = StringTable.GetFormatString(165159);
        string intColumn = StringTable.GetFormatString(165327);
        string firstDoubleColumn = StringTable.GetFormatString(165017);
        string secondDoubleColumn = StringTable.GetFormatString(165227);
        string thirdDoubleColumn = StringTable.GetFormatString(170671);
        string fourthDoubleColumn = StringTable.GetFormatString(165048);
        string lastColumn = StringTable.GetFormatString(165193);

        if (_dataTable.Columns.IndexOf(firstZeroColumn) > 0)
        {
            _dataTable.Columns[firstZeroColumn].DefaultValue = zero;
        }
        if (_dataTable.Columns.IndexOf(secondZeroColumn) > 0)
        {
            _dataTable.Columns[secondZeroColumn].DefaultValue = zero;
        }
        if (_dataTable.Columns.IndexOf(intColumn) > 0)
        {
            _dataTable.Columns[intColumn].DefaultValue = intValue;
        }
        if (_dataTable.Columns.IndexOf(firstDoubleColumn) > 0)
        {
            _dataTable.Columns[firstDoubleColumn].DefaultValue = firstDouble;
        }
        if (_dataTable.Columns.IndexOf(secondDoubleColumn) > 0)
        {
            _dataTable.Columns[secondDoubleColumn].DefaultValue = secondDouble;
        }
        if (_dataTable.Columns.IndexOf(thirdDoubleColumn) > 0)
        {
            _dataTable.Columns[thirdDoubleColumn].DefaultValue = thirdDouble;
        }
        if (_dataTable.Columns.IndexOf(fourthDoubleColumn) > 0)
        {
            _dataTable.Columns[fourthDoubleColumn].DefaultValue = fourthDouble;
        }
        if (_dataTable.Columns.IndexOf(lastColumn) > 0)
        {
            _dataTable.Columns[lastColumn].DefaultValue = lastValue;
        }
        TableUpdater.Update(_adapter, _dataTable);
    }

    /// <summary>
    /// A null argument is ignored without error; WriteToDb itself does no null check.
    /// </summary>
    public void AddToDb(T settings)
    {
        if (!(settings is null))
        {
            WriteToDb(settings);
        }
    }

    /// <summary>
    /// Builds a new row from every cached property, appends it and immediately saves the whole
    /// table.
    /// </summary>
    public void WriteToDb(T settings)
    {
        T newSettings = settings;
        var row = _dataTable.NewRow();
        foreach (var property in _properties)
        {
            SetValueToRow(property, newSettings, row);
        }
        _dataTable.Rows.Add(row);
        TableUpdater.Update(_adapter, _dataTable);
    }

    /// <summary>
    /// Returns a new collection on each call, with one factory-built object per row currently held
    /// in the DataTable.
    /// </summary>
    public ObservableCollection<T> GetAll()
    {
        ObservableCollection<T> set = [];
        foreach (DataRow row in _dataTable.Rows)
        {
            set.Add(_settingsFactory.CreateSettings(row));
        }
        return set;
    }

    public void Delete(Guid guid)
    {
        // The filter text is a prefix, the Guid in a format read from the string table, and a
        // suffix; when no row matches, the update still runs with nothing to delete.
        DataRow[] rows = _dataTable.Select(StringTable.GetFormatString(165678) + guid.ToString(StringTable.GetFormatString(165423)) + StringTable.GetFormatString(165386));
        for (var index = 0; index < rows.Length; index++)
        {
            DataRow row = rows[index];
            row.Delete();
        }
        TableUpdater.Update(_adapter, _dataTable);
    }

    public void Update(T obj)
    {
        // First() throws InvalidOperationException when no row matches the object's id, so Update
        // works only on rows that are already stored.
        var row = _dataTable.Select(StringTable.GetFormatString(164283) + GuidConverter.GetId(obj).ToString(StringTable.GetFormatString(164329)) + StringTable.GetFormatString(164309)).First();
        foreach (var property in _properties)
        {
            SetValueToRow(property, obj, row);
        }
        TableUpdater.Update(_adapter, _dataTable);
    }

    /// <summary>
    /// Copies one property of obj into the column named by its DataNameAttribute; properties
    /// without that attribute are skipped.
    /// </summary>
    public void SetValueToRow(PropertyInfo property, object obj, DataRow row)
    {
        string? value = (DataNameAttribute?)Attribute.GetCustomAttribute(property, typeof(DataNameAttribute)) is { } dataName ? DataNameReader.Read(dataName) : default;
        if (value != null)
        {
            var isProfile = obj is ProfileSettings;
            // For ProfileSettings a missing column is skipped; for other types the column is
            // expected to exist, and the row indexer throws when it does not.
            if (!isProfile || row.Table.Columns.Contains(value))
            {
                var value2 = property.GetValue(obj);
                if (Attribute.GetCustomAttribute(property, typeof(KeyAttribute)) != null)
                {
                    // Key properties must hold a Guid and are stored as text in the string table
                    // format.
                    row[value] = ((Guid)value2!).ToString(StringTable.GetFormatString(164146));
                }
                else if (Attribute.GetCustomAttribute(property, typeof(ForeignKeyAttribute)) != null)
                {
                    // A null foreign key is written as DBNull so the column stays empty rather
                    // than holding text.
                    if (value2 is null)
                    {
                        row[value] = DBNull.Value;
                    }
                    else
                    {
                        row[value] = ((Guid?)value2)!.Value.ToString(StringTable.GetFormatString(164146));
                    }
                }
                else
                {
                    var dataNameOver = (DataNameOverAttribute?)Attribute.GetCustomAttribute(property, typeof(DataNameOverAttribute)) is { } over ? DataNameReader.Read(over) : default;
                    object? converted;
                    switch (value2)
                    {
                        case int integer:
                            converted = integer;
                            break;
                        case double doubleValue:
                            converted = doubleValue;
                            break;
                        case DateTime time:
                            converted = time.ToString(StringTable.GetFormatString(164125), new CultureInfo(StringTable.GetFormatString(164107)));
                            break;
                        case bool boolean:
                            converted = boolean;
                            break;
                        case EditionPackage package:
                            // Both enum cases parse the value's own name back into the same enum
                            // value, so the stored value equals the original.
                            converted = (EditionPackage)Enum.Parse(typeof(EditionPackage), package.ToString());
                            break;
                        case RepeatQuestion question:
                            converted = (RepeatQuestion)Enum.Parse(typeof(RepeatQuestion), question.ToString());
                            break;
                        default:
                            // Values that are not strings must implement IValueDB here; any other
                            // type fails the cast.
                            converted = value2 is string stringValue ? stringValue : ValueDBConverter.Convert((IValueDB)value2!);
                            break;
                    }
                    row[value] = converted;
                    // IValueDB values are also written to a second column named by
                    // DataNameOverAttribute; for ProfileSettings this happens only when that
                    // column exists.
                    if (value2 is IValueDB db && (!isProfile || (dataNameOver != null && row.Table.Columns.Contains(dataNameOver))))
                    {
                        // ValueConverter's result is used first, and ValueDBConverter's conversion
                        // is the fallback when it returns null.
                        row[dataNameOver!] = ValueConverter.Convert(db) ?? ValueDBConverter.Convert(db);
                    }
                }
            }
        }
    }

    public void Dispose()
    {
        // Releases the adapter first, then disposes the DataTable.
        if (_adapter != null)
        {
            AdapterReleaser.Release(_adapter);
        }
        if (_dataTable is null)
        {
            return;
        }
        _dataTable.Dispose();
    }
}
