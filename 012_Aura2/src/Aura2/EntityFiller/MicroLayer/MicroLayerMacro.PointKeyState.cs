/*
 * Mutable nested holder pairing a list of long pairs with an integer cursor.
 */
using System;
using System.Collections.Generic;
using static System.Math;
using Newtonsoft.Json;
using Paths = System.Collections.Generic.List<System.Collections.Generic.List<g3.Vector2d>>;
using System.Numerics;

namespace Aura2.EntityFiller.MicroLayer
{
    public partial class MicroLayerMacro : MicroLayerBase
    {
        internal sealed class PointKeyState
        {
            /// <summary>
            /// Null until a caller assigns a list.
            /// </summary>
            public List<(long, long)> Ranges;
            /// <summary>
            /// Defaults to zero.
            /// </summary>
            public int Cursor;
        }
    }
}
