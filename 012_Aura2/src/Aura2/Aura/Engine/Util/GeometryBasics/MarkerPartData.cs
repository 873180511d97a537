/*
 * Plain data for a marker: its kind and its list of 3D positions.
 */
using System.Collections.Generic;
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public struct Position
    {
        public double X { readonly get; set; }
        public double Y { readonly get; set; }
        public double Z { readonly get; set; }
    }

    public class MarkerPartData
    {
        public MarkerDataType Type { get; set; }
        /// <summary>
        /// Not initialized here, so it stays null until assigned.
        /// </summary>
        public List<Position> Positions { get; set; }
    }
}
