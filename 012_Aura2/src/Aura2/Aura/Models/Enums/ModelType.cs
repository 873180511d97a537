namespace Aura2.Aura.Models.Enums
{
    // Добавляем enum для типов моделей
    public enum ModelType
    {
        STL,
        STEP,
        ThreeDS,
        OBJ,
        TOOLPATH
    }

}
