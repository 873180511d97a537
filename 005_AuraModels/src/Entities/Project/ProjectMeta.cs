namespace Aura.Models.Entities.Project;

/// <summary>
///     Проект
/// </summary>
public class ProjectMeta
{
    /// <summary>
    ///     Конструктор
    /// </summary>
    /// <param name="id">Id</param>
    /// <param name="name">Имя</param>
    /// <param name="thumbnail56">Миниатюра для истории (уменьшен на 56px)</param>
    /// <param name="thumbnail80">Миниатюра для истории (уменьшен на 80px)</param>
    /// <param name="thumbnail256">Миниатюра для превью (уменьшен на 256px)</param>
    /// <param name="isBelmetoApproved">Утвержден ли проект производителем</param>
    public ProjectMeta(Guid id, string name, string thumbnail56, string thumbnail80, string thumbnail256, bool isBelmetoApproved)
    {
        // Name and thumbnails are nullable properties but the constructor takes non-nullable
        // strings, so null here only passes with a warning.
        Id = id;
        Name = name;
        Thumbnail56 = thumbnail56;
        Thumbnail80 = thumbnail80;
        Thumbnail256 = thumbnail256;
        // IsBelmetoApproved has only a getter, so this constructor is the only place it is ever
        // set; objects built any other way keep false.
        IsBelmetoApproved = isBelmetoApproved;
    }

    /// <summary>
    /// Parameterless constructor leaves Id as Guid.Empty, every string null and IsBelmetoApproved
    /// false.
    /// </summary>
    public ProjectMeta()
    {
    }

    /// <summary>
    ///     Id
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    ///     Имя
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    ///     Миниатюра для истории (маленькая)
    /// </summary>
    public string? Thumbnail56 { get; set; }

    /// <summary>
    ///     Миниатюра для истории (маленькая)
    /// </summary>
    public string? Thumbnail80 { get; set; }

    /// <summary>
    ///     Миниатюра для превью (большая)
    /// </summary>
    public string? Thumbnail256 { get; set; }

    /// <summary>
    ///     Утвержден ли проект производителем
    /// </summary>
    public bool IsBelmetoApproved { get; }

    /// <summary>
    ///     Данные в сериализованном сжатом виде
    /// </summary>
    public string? Data { get; set; }
}
