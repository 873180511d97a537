namespace Aura2.Aura.Models.Enums
{
    /// <summary>
    /// Explicit values keep stored print modes stable.
    /// </summary>
    public enum PrintModes
    { 
        SPEEDY = 0,  //Быстро
        REINFORCED = 1,  //Усиленн (четыре стенки и 25% заполнение)
        FORTIFIED = 2  //Фиброукреплено (четыре стенки и 50% непрерывным волокном)
    }
}
