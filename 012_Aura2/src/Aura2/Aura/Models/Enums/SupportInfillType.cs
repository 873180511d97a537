/*
 * Support infill patterns: grid, zigzag, tree, hexagon; GRID is zero.
 */
namespace Aura2.Aura.Models.Enums
{
    public enum SupportInfillType
    {
        GRID,  //Сетка 
        ZIGZAG,  //Зигзаг 
        TREE, //Дерево
        Hexagon
    }
}
