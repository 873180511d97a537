namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// Role of a prepared wall polygon; the default None marks a polygon with no role.
    /// </summary>
    public enum PolygonRoleType
    {
        None,
        Outer,
        Inner,
        Other,
        Inset0,
        Perimeter,
        OverhangPerimeter
    }
}
