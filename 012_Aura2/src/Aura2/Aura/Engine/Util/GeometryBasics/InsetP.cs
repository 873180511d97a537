/*
 * Wraps a list of Segment values behind a property over a private field.
 */
using System.Collections.Generic;
	
	namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public struct InsetP
    {
        /// <summary>
        /// Starts null by default; copies of this struct share the same list.
        /// </summary>
        public List<Segment> MiddleSegments { get => middle_segments; set => middle_segments = value; }

        private List<Segment> middle_segments;
    }
}
