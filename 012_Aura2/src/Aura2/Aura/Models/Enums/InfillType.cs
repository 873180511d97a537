/*
 * Plastic infill patterns. Members take implicit values from 0 in listed order, so inserting one
 * shifts every later value. The cellular producer creators of the filler factory take this type to
 * pick a pattern.
 */
namespace Aura2.Aura.Models.Enums
{
    // Добавляем enum для типов заполнения
    public enum InfillType
    {
        LINE,
        GRID,
        TRIANGLES,
        ZIGZAG,
        CONCENTRIC,
        HONEYCOMB,
        TRIHEXAGON,
        GYROID,
        THREEDHONEYCOMB,
        CUBIC,
        CROSSHATCH,
        DIAMOND,
        TPMSFK,
        PRIMITIVE,
        NEOVIUS,
        LIDINOID,
        HILBERTCURVE,
        ARCHIMEDEANCHORDS,
        OCTAGRAMSPIRAL,
        LATERALGRID,
        LATERALTRIANGLES,
        LATERALHONEYCOMB,
        OCTAHEDRALCELLS,
        CUBOIDALCELLS,
        LATERALZIGZAG,
        LATERALDIAGONAL,
        ADAPTIVECUBIC,
        SUPPORTCUBIC,
        ALTERNATINGLINE,
        LIGHTNING
    }

}
