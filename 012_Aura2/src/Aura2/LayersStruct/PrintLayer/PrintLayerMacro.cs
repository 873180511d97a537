/*
 * Holds one numbered layer step: its index, its Z level and height in the scaled units, and the
 * print layers that share it. ZLevelUM and HeightUM multiply by 1E+9 and truncate toward zero, so
 * 2.5 gives 2500000000.
 */
using System;
using System.Collections.Generic;

namespace Aura2.LayersStruct.PrintLayer
{
    public class PrintLayerMacro
    {
        public int Index { get; protected set; }
        public double ZLevel { get; protected set; }
        public long ZLevelUM => (long)(ZLevel * 1E+9);
        public double Height { get; protected set; }
        public long HeightUM => (long)(Height * 1E+9);
        public List<IPrintLayer> PrintLayers { get; protected set; }
        public PrintLayerMacro(int layerIndex, double height, double zLevel, List<IPrintLayer> printLayers)
        {
            Index = layerIndex;
            Height = height;
            ZLevel = zLevel;
            PrintLayers = printLayers;
        }
    }
}
