/*
 * Defines the types the micro-layer fill code passes around, plus a height-keyed surface cache.
 * The types are a three-slot index entry, per-island path data with a print order, and a bundle of
 * fill paths with its outer, inner, infill and support surfaces. CacheSurface adds a surface to a
 * cache keyed by height, so a second surface at the same height is combined with the one already
 * stored. A bundle's nested enumerator picks one surface for the bundle. It then yields either the
 * bundle itself or one new bundle for each surface that Holder3822.caqm produces from that
 * surface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using PrintIsland = Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.PrintIsland;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Surfaces for which Holder2392.cafm returns true are not cached at all. Otherwise a new
        /// height gets the surface as is, and a height that is already present gets the result of
        /// SelfInstanceHolder249.cbyx applied to the stored surface and the new one. The cache is
        /// passed by ref, so the caller's own variable sees the update.
        /// </summary>
        internal static void CacheSurface(double height, SurfaceGeometryD surface, ref SurfaceCache cache)
        {
            if (!Holder2392.cafm(surface))
            {
                // The indexer assignment either adds or overwrites, so the height ends up holding
                // exactly one surface whether or not it was present before.
                cache.SurfaceByHeight[height] = cache.SurfaceByHeight.TryGetValue(height, out SurfaceGeometryD existing)
                    ? SelfInstanceHolder249.cbyx(existing, surface)
                    : surface;
            }
        }

        /// <summary>
        /// Passes the surface and the value BottomLayerCounter.dgzo computes for this layer to
        /// InfillBuilder.divs and returns that key unchanged.
        /// </summary>
        private SurfaceKey ResolveSurface(SurfaceGeometryD surface)
        {
            return InfillBuilder.divs(surface, BottomLayerCounter.dgzo(this));
        }

        /// <summary>
        /// Immutable value type holding three optional indices; a slot left null means that index
        /// is absent, which is distinct from index 0.
        /// </summary>
        internal readonly struct CachedEntry : IEquatable<CachedEntry>
        {
            private readonly int? firstIndex;

            private readonly int? secondIndex;

            private readonly int? thirdIndex;

            /// <summary>
            /// Any slot may be null, and no range check is made on the values.
            /// </summary>
            public CachedEntry(int? first, int? second, int? third)
            {
                firstIndex = first;
                secondIndex = second;
                thirdIndex = third;
            }

            /// <summary>
            /// The init accessors only allow a slot to be set while the entry is being created, for
            /// example in an object initializer or a with expression.
            /// </summary>
            public int? FirstIndex
            {
                get { return firstIndex; }
                init { firstIndex = value; }
            }

            public int? SecondIndex
            {
                get { return secondIndex; }
                init { secondIndex = value; }
            }

            public int? ThirdIndex
            {
                get { return thirdIndex; }
                init { thirdIndex = value; }
            }

            // The callers (MicroLayerBase.AreasAndLayerHeights) name the three slots by the heights they hold.
            public int? Inset0UM => firstIndex;
            public int? InsetXPUM => secondIndex;
            public int? StoredInfillPUM => thirdIndex;

            /// <summary>
            /// Builds the text from two fixed table strings and whatever KeyFormatter2.divu
            /// appends, then adds a space when divu returns true, and finally a closing brace.
            /// </summary>
            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(StringTable.GetFormatString(65222));
                builder.Append(StringTable.GetFormatString(65055));
                if (KeyFormatter2.divu(this, builder))
                {
                    builder.Append(' ');
                }
                builder.Append('}');
                return builder.ToString();
            }

            /// <summary>
            /// These operators delegate to KeyComparer.divw and KeyEquality.divy rather than to the
            /// Equals(CachedEntry) overload below.
            /// </summary>
            public static bool operator !=(CachedEntry left, CachedEntry right)
            {
                return !KeyComparer.divw(left, right);
            }

            public static bool operator ==(CachedEntry left, CachedEntry right)
            {
                return KeyEquality.divy(left, right);
            }

            /// <summary>
            /// Combines the three slot hashes in order, multiplying the running value by a fixed
            /// constant before adding the next one. The order matters: (1, 2, null) and (2, 1,
            /// null) hash differently. A null slot contributes 0.
            /// </summary>
            public override int GetHashCode()
            {
                return ((EqualityComparer<int?>.Default.GetHashCode(firstIndex) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(secondIndex)) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(thirdIndex));
            }

            /// <summary>
            /// Any object that is not a boxed CachedEntry, including null, is unequal.
            /// </summary>
            public override bool Equals(object? obj)
            {
                if (!(obj is CachedEntry other))
                {
                    return false;
                }
                return KeyEquality.divy(this, other);
            }

            /// <summary>
            /// Compares slot by slot and stops at the first mismatch. Two nulls match, but null
            /// never matches a value, so (1, null, 3) does not equal (1, 0, 3).
            /// </summary>
            public bool Equals(CachedEntry other)
            {
                if (EqualityComparer<int?>.Default.Equals(firstIndex, other.firstIndex))
                {
                    if (EqualityComparer<int?>.Default.Equals(secondIndex, other.secondIndex))
                    {
                        return EqualityComparer<int?>.Default.Equals(thirdIndex, other.thirdIndex);
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Per-island record holding the island's paths and bounding box, the island itself, and a
        /// print order that callers assign later.
        /// </summary>
        internal sealed class IslandData
        {
            /// <summary>
            /// The constructor stores the caller's list reference, so later changes to that list
            /// show through IslandPaths.
            /// </summary>
            private readonly List<List<ScaledPoint>> islandPaths;

            private readonly BoundingBox islandBounds;

            private readonly PrintIsland island;

            /// <summary>
            /// Stays 0 until a caller sets PrintOrder.
            /// </summary>
            private int printOrder;

            public IslandData(List<List<ScaledPoint>> paths, BoundingBox bounds, PrintIsland printIsland)
            {
                islandPaths = paths;
                islandBounds = bounds;
                island = printIsland;
            }

            public List<List<ScaledPoint>> IslandPaths
            {
                get { return islandPaths; }
            }

            public BoundingBox IslandBounds
            {
                get { return islandBounds; }
            }

            public PrintIsland Island
            {
                get { return island; }
            }

            public int PrintOrder
            {
                get { return printOrder; }
                set { printOrder = value; }
            }
        }

        internal sealed partial class FillPathBundle : IEquatable<FillPathBundle>
        {
            /// <summary>
            /// Three levels of nesting: an outer list of path groups, each a list of paths, each
            /// path a list of points.
            /// </summary>
            private readonly List<List<List<ScaledPoint>>> layerPaths;

            private readonly SurfaceGeometryD outerSurface;

            private readonly SurfaceGeometryD innerSurface;

            /// <summary>
            /// This is the only surface with a public setter, so it can change after construction.
            /// Because it feeds GetHashCode and Equals, changing it alters the bundle's hash and
            /// equality.
            /// </summary>
            private SurfaceGeometryD infillSurface;

            /// <summary>
            /// The public constructor does not set this field, so it is null unless it is given
            /// through the SupportSurface initializer.
            /// </summary>
            private readonly SurfaceGeometryD supportSurface;

            /// <summary>
            /// Leaves infillSurface and supportSurface null. InfillSurface can be assigned
            /// afterwards, while SupportSurface can only be set in an initializer.
            /// </summary>
            public FillPathBundle(List<List<List<ScaledPoint>>> paths, SurfaceGeometryD outer, SurfaceGeometryD inner)
            {
                layerPaths = paths;
                outerSurface = outer;
                innerSurface = inner;
            }

            private Type KeyType
            {
                get { return typeof(FillPathBundle); }
            }

            public List<List<List<ScaledPoint>>> LayerPaths
            {
                get { return layerPaths; }
                init { layerPaths = value; }
            }

            public SurfaceGeometryD OuterSurface
            {
                get { return outerSurface; }
                init { outerSurface = value; }
            }

            public SurfaceGeometryD InnerSurface
            {
                get { return innerSurface; }
                init { innerSurface = value; }
            }

            public SurfaceGeometryD InfillSurface
            {
                get { return infillSurface; }
                set { infillSurface = value; }
            }

            public SurfaceGeometryD SupportSurface
            {
                get { return supportSurface; }
                init { supportSurface = value; }
            }

            /// <summary>
            /// Same layout as CachedEntry.ToString, with the body written by SurfaceFormatter.diwc.
            /// </summary>
            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(StringTable.GetFormatString(63966));
                builder.Append(StringTable.GetFormatString(63857));
                if (SurfaceFormatter.diwc(this, builder))
                {
                    builder.Append(' ');
                }
                builder.Append('}');
                return builder.ToString();
            }

            public static bool operator !=(FillPathBundle left, FillPathBundle right)
            {
                return !SurfaceComparer.diwm(left, right);
            }

            /// <summary>
            /// Returns true when both sides are the same reference, including when both are null. A
            /// null left side with a non-null right side gives false. Otherwise the result comes
            /// from SurfaceEquality.diwo.
            /// </summary>
            public static bool operator ==(FillPathBundle left, FillPathBundle right)
            {
                if ((object?)left != (object?)right)
                {
                    if ((object?)left != null)
                    {
                        return SurfaceEquality.diwo(left, right);
                    }
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Hashes a type value from TypeProvider.diwq, then the path list and the four
            /// surfaces, in the same order Equals compares them. The path list hashes by reference,
            /// because List does not override GetHashCode.
            /// </summary>
            public override int GetHashCode()
            {
                return (((((EqualityComparer<Type>.Default.GetHashCode(TypeProvider.diwq(this)) * -1521134295 + EqualityComparer<List<List<List<ScaledPoint>>>>.Default.GetHashCode(layerPaths)) * -1521134295 + EqualityComparer<SurfaceGeometryD>.Default.GetHashCode(outerSurface)) * -1521134295 + EqualityComparer<SurfaceGeometryD>.Default.GetHashCode(innerSurface)) * -1521134295 + EqualityComparer<SurfaceGeometryD>.Default.GetHashCode(infillSurface)) * -1521134295 + EqualityComparer<SurfaceGeometryD>.Default.GetHashCode(supportSurface));
            }

            public override bool Equals(object? obj)
            {
                return EqualityBridge.diws(this, obj as FillPathBundle);
            }

            /// <summary>
            /// The same reference, or null as the argument, short-circuits the comparison. After
            /// that, the two type values must match and every field must be equal under its default
            /// comparer. For the path list this means the same list instance, so two bundles with
            /// identical points in separate lists are unequal.
            /// </summary>
            public bool Equals(FillPathBundle? other)
            {
                if ((object)this != (object?)other)
                {
                    if ((object?)other != null)
                    {
                        if (TypeProvider.diwq(this) == SurfaceIdProvider.diwu(other))
                        {
                            if (EqualityComparer<List<List<List<ScaledPoint>>>>.Default.Equals(layerPaths, other.layerPaths))
                            {
                                if (EqualityComparer<SurfaceGeometryD>.Default.Equals(outerSurface, other.outerSurface))
                                {
                                    if (EqualityComparer<SurfaceGeometryD>.Default.Equals(innerSurface, other.innerSurface))
                                    {
                                        if (EqualityComparer<SurfaceGeometryD>.Default.Equals(infillSurface, other.infillSurface))
                                        {
                                            return EqualityComparer<SurfaceGeometryD>.Default.Equals(supportSurface, other.supportSurface);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Shallow copy: the new bundle shares the original's path list and surface objects
            /// instead of duplicating them.
            /// </summary>
            private FillPathBundle(FillPathBundle original)
            {
                layerPaths = original.layerPaths;
                outerSurface = original.outerSurface;
                infillSurface = original.infillSurface;
                innerSurface = original.innerSurface;
                supportSurface = original.supportSurface;
            }

            internal sealed partial class LayerSurfaceEnumerator : IEnumerable<FillPathBundle>, IEnumerable, IEnumerator<FillPathBundle>, IEnumerator, IDisposable
            {
                /// <summary>
                /// State values: -2 means created but not yet handed out, 0 means ready to start, 1
                /// means the bundle itself was yielded, 2 means a derived bundle was yielded, -3
                /// means the inner enumerator is open, and -1 means finished.
                /// </summary>
                private int state;

                private FillPathBundle current;

                /// <summary>
                /// GetEnumerator reuses this instance only on the thread that created it.
                /// </summary>
                private readonly int initialThreadId;

                /// <summary>
                /// Must be set before the first MoveNext, because case 0 reads it to choose the
                /// surface.
                /// </summary>
                public FillPathBundle source;

                private IEnumerator<SurfaceGeometryD> surfaceEnumerator;

                [DebuggerHidden]
                public LayerSurfaceEnumerator(int initialState)
                {
                    state = initialState;
                    initialThreadId = Environment.CurrentManagedThreadId;
                }

                /// <summary>
                /// Releases through EnumeratorRelease.diwy only while the inner enumerator may be
                /// open (state -3 or 2). Disposing in any other state does nothing.
                /// </summary>
                [DebuggerHidden]
                void IDisposable.Dispose()
                {
                    int num = state;
                    if (num == -3 || num == 2)
                    {
                        try
                        {
                        }
                        finally
                        {
                            EnumeratorRelease.diwy(this);
                        }
                    }
                }

                bool IEnumerator.MoveNext()
                {
                    try
                    {
                        FillPathBundle bundle = source;
                        switch (state)
                        {
                            case 0:
                                state = -1;
                                // Takes the first non-null of three sources. A non-null
                                // RegionOrigin.dioh result wins outright; otherwise the choice
                                // falls to LayerLookup.diwi, and then to the value converted by
                                // SurfaceConverter.cgsu.
                                SurfaceGeometryD surface = RegionOrigin.dioh(bundle) ?? LayerLookup.diwi(bundle) ?? SurfaceConverter.cgsu(LayerSourceSelector.diwe(bundle));
                                // When Holder2392.cafm is true, the same check that CacheSurface
                                // uses to skip caching, the bundle is yielded once unchanged and
                                // the next call ends the sequence.
                                if (Holder2392.cafm(surface))
                                {
                                    current = bundle;
                                    state = 1;
                                    return true;
                                }
                                // State -3 marks the inner enumerator as open, so Dispose and the
                                // catch block know it needs releasing.
                                surfaceEnumerator = Holder3822.caqm(surface).GetEnumerator();
                                state = -3;
                                break;
                            case 1:
                                state = -1;
                                return false;
                            // Resuming after a derived bundle was yielded just continues the inner
                            // enumeration below.
                            case 2:
                                state = -3;
                                break;
                            default:
                                return false;
                        }

                        if (surfaceEnumerator.MoveNext())
                        {
                            SurfaceGeometryD part = surfaceEnumerator.Current;
                            // Each derived bundle gets paths built from its own part but the outer
                            // surface found for the source bundle.
                            List<List<List<ScaledPoint>>> list = GeometryKeyBuilder.dbik(part);
                            SurfaceGeometryD outer = LayerFinder.diwg(bundle);
                            // Where the part goes depends on the source: with no RegionOrigin.dioh
                            // value the part becomes the new bundle's inner surface, and otherwise
                            // inner is null and the part is handed to LayerLinker.dhsa instead.
                            // RegionOrigin.dioh is evaluated again on every step.
                            FillPathBundle next = LayerBuilder2.dhry(list, outer, RegionOrigin.dioh(bundle) != null ? null : part);
                            LayerLinker.dhsa(next, RegionOrigin.dioh(bundle) != null ? part : null);
                            current = next;
                            state = 2;
                            return true;
                        }
                        // The inner enumerator is exhausted, so it is released and cleared here,
                        // before false is returned.
                        EnumeratorRelease.diwy(this);
                        surfaceEnumerator = null;
                        return false;
                    }
                    catch
                    {
                        EnumeratorDisposer.dixa(this);
                        throw;
                    }
                }

                FillPathBundle IEnumerator<FillPathBundle>.Current
                {
                    [DebuggerHidden]
                    get { return current; }
                }

                [DebuggerHidden]
                void IEnumerator.Reset()
                {
                    // The sequence cannot be restarted; call GetEnumerator again instead.
                    throw new NotSupportedException();
                }

                object IEnumerator.Current
                {
                    [DebuggerHidden]
                    get
                    {
                        return current;
                    }
                }

                [DebuggerHidden]
                IEnumerator<FillPathBundle> IEnumerable<FillPathBundle>.GetEnumerator()
                {
                    LayerSurfaceEnumerator result;
                    // A fresh instance (state -2) used on its creating thread is returned as
                    // itself. Any other call gets a new enumerator from EnumeratorFactory3.diwa(0)
                    // with the same source, so concurrent or repeated enumerations do not share
                    // state.
                    if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                    {
                        state = 0;
                        result = this;
                    }
                    else
                    {
                        result = EnumeratorFactory3.diwa(0);
                        result.source = source;
                    }
                    return result;
                }

                [DebuggerHidden]
                IEnumerator IEnumerable.GetEnumerator()
                {
                    return EnumeratorWrapper.dixc(this);
                }
            }
        }
    }
}
