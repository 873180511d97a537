/*
 * Holds the contours of one layer with no logic of its own. Callers fill and read its properties.
 * The index is fixed at creation and the Z value can change. Three nullable sets share the same
 * three-level nesting of point lists. Two geometry members start with non-null defaults.
 */
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

[ExcludeFromCodeCoverage]
public class MicroLayerContours
    {
        private readonly int _index;
        public int Index
        {
            get => _index;
            // Init-only, so the index can be set only in a constructor or object initializer.
            init => _index = value;
        }

        private int _absoluteZUM;
        public int AbsoluteZUM
        {
            get => _absoluteZUM;
            set => _absoluteZUM = value;
        }

        /// <summary>
        /// Three levels: outer groups, each holding point lists; null until assigned.
        /// </summary>
        private List<List<List<ScaledPoint>>>? _islands;
        public List<List<List<ScaledPoint>>>? Islands
        {
            get => _islands;
            set => _islands = value;
        }

        private List<List<List<ScaledPoint>>>? _islandsExpanded;
        public List<List<List<ScaledPoint>>>? IslandsExpanded
        {
            get => _islandsExpanded;
            set => _islandsExpanded = value;
        }

        /// <summary>
        /// Stays null unless set, like the expanded set.
        /// </summary>
        private List<List<List<ScaledPoint>>>? _islandsShrinked;

        public List<List<List<ScaledPoint>>>? IslandsShrinked
        {
            get => _islandsShrinked;
            set => _islandsShrinked = value;
        }

        private SurfaceGeometryD _modelIslands = Holder2342.cafc();

        public SurfaceGeometryD ModelIslands
        {
            get => _modelIslands;
            set => _modelIslands = value;
        }

        /// <summary>
        /// Starts as an empty array, so callers can enumerate it before anything is assigned.
        /// </summary>
        private IReadOnlyList<SurfaceGeometryD> _supportRetractionRegions = Array.Empty<SurfaceGeometryD>();

        public IReadOnlyList<SurfaceGeometryD> SupportRetractionRegions
        {
            get => _supportRetractionRegions;
            set => _supportRetractionRegions = value;
        }
    }
