namespace Aura2.Aura.Models.Enums
{
    /// <summary>
    /// Style of normal support.
    /// </summary>
    public enum NormalSupportStyle
    {
        DEFAULT, //по умолчанию
        GRID,  //сетка
        SNUG   //вплотную к детали
    }
}
