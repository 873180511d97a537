namespace Aura2.SettingsDB.Attributes;

/// <summary>
/// Аттрибут класса, указывающий имя таблицы, в которую будет записана коллекция объектов данного класса.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class TableNameAttribute : Attribute
{
    /// <summary>
    /// Allowed only on classes; the name is stored exactly as given, with no check for null or
    /// empty.
    /// </summary>
    public TableNameAttribute(string valueName)
    {
        ValueName = valueName;
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public string ValueName { get; set; }
    public string TableName => ValueName;
}
