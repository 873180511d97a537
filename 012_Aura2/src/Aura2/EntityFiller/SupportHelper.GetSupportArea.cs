/*
 * Computes per-layer support areas and folds side areas into roof areas, fanning the work out as
 * one task per layer and collecting the results once every task has finished. GetSupportArea
 * queues one worker per eligible layer of each partition and returns a dictionary keyed by layer.
 * SetSideAreaToRoofAreaBy runs SetSideAreaToRoofArea for every micro-layer item in parallel, then
 * applies each result to that item's areas on the awaiting thread.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller;

/// <summary>
/// 支撑相关的辅助方法
/// </summary>
public static partial class SupportHelper
{
    /// <summary>
    /// 获取支撑面积
    /// </summary>
    public static async Task< Dictionary< SupportLayerData , ( List< List< List< ScaledPoint > > > , List< List< List< ScaledPoint > > > ) > > GetSupportArea( Dictionary< SupportLayerData , SupportMicroLayerAreas > AreasByLayer , List< ( List< SupportLayerData > , List< List< List< ScaledPoint > > > , List< List< List< ScaledPoint > > > ) > LayerPairs , SessionSet Session , CancellationToken CancelToken )
    {
        var Results = new Dictionary< SupportLayerData , ( List< List< List< ScaledPoint > > > , List< List< List< ScaledPoint > > > ) >();
        // When TrueAny reports nothing in either input, an empty dictionary is returned and no
        // tasks start.
        if ( !LayerPairs.TrueAny() || !AreasByLayer.TrueAny() ) return Results;

        int budget = 0;
        // The budget stays 0 unless support quality is 1; then it is cross spacing plus the UV
        // extra spacing, for example 3 plus 2 gives 5.
        if ( ( int ) SessionFactory.GetSupportQuality( Session ) == 1 ) budget = SupportFactory.GetSupportCrossSpacing( Session , SupportFactory.GetSupportRegionType( Session ) ) + ( int ) SupportFactory.GetSupportUvExtraSpacing( Session );
        var tasks = new List< Task< ( SupportLayerData , List< List< List< ScaledPoint > > > , List< List< List< ScaledPoint > > > ) > >();
        foreach ( var partition in LayerPairs )
        {
            var job = new { AreaByLayer = AreasByLayer , Budget = budget , Partition = partition };
            // Layers whose SupportIndex is at or above DefaultCapacity are skipped, so they get no
            // entry in the result.
            foreach ( var layer in partition.Item1.Where( item => item.SupportIndex < SupportLayerDataContainerUtility.DefaultCapacity ).ToList() )
            {
                // A token cancelled before a task starts makes WhenAll throw instead of returning
                // partial results.
                tasks.Add( Task.Run( () => GetSupportAreaWorkItemForSingleLayer( job.AreaByLayer , layer , job.Budget , job.Partition ) , CancelToken ) );
            }
        }

        var layerAreas = await Task.WhenAll( tasks );
        for ( int index = 0; index < layerAreas.Length; index++ )
        {
            var ( layer , first , second ) = layerAreas[ index ];
            // Add throws if the same layer appears in more than one partition.
            Results.Add( layer , ( first , second ) );
        }

        return Results;
    }

    /// <summary>
    /// 将侧面积合并到顶面积
    /// </summary>
    public static async Task SetSideAreaToRoofAreaBy( List< ( SupportLayerData , SupportMicroLayerAreas ) > MicroLayerItems , long SpacingA , long SpacingB , IReadOnlyList< ( SupportLayerData , SupportMicroLayerAreas ) > ReadOnlyItems , CancellationToken CancelToken )
    {
        var context = new { Areas = MicroLayerItems , MinTicks = SpacingA , Range = SpacingB , ReadOnlyItems };
        // Returning here means a null ReadOnlyItems is only rejected when there are items to
        // process.
        if ( !context.Areas.TrueAny() ) return;

        ArgumentNullException.ThrowIfNull( ReadOnlyItems );
        var tasks = new List< Task< ( int , bool , List< List< List< ScaledPoint > > > , List< List< List< ScaledPoint > > > , List< List< List< ScaledPoint > > > , List< List< List< ScaledPoint > > > , List< List< List< ScaledPoint > > > , List< List< List< ScaledPoint > > > , List< List< List< ScaledPoint > > > ) > >();
        for ( int layerIndex = 0; layerIndex < context.Areas.Count; layerIndex++ )
        {
            // Copying the loop variable gives each lambda its own index; otherwise tasks could
            // read the final Count.
            int index = layerIndex;
            tasks.Add( Task.Run( () => SetSideAreaToRoofArea( index , context.Areas[ index ] , context.Areas , context.MinTicks , context.Range , context.ReadOnlyItems ) , CancelToken ) );
        }

        var results = await Task.WhenAll( tasks );
        for ( int resultIndex = 0; resultIndex < results.Length; resultIndex++ )
        {
            var result = results[ resultIndex ];
            // Item1 carries the index each worker was given, tying the result back to its own
            // areas.
            var areas = context.Areas[ result.Item1 ].Item2;
            // Item2 selects the full fill, offset, extend and trim sequence; otherwise only
            // AreaFiller2 runs before the merge and setters.
            if ( result.Item2 )
            {
                AreaFiller.Fill( areas , result.Item3 );
                AreaOffsetSetter.Set( areas , result.Item4 );
                AreaExtender.Extend( areas , result.Item6 );
                AreaTrimmer.Trim( areas , result.Item7 );
                AreaFiller2.Fill( areas , result.Item8 );
            }
            else
            {
                AreaFiller2.Fill( areas , result.Item8 );
            }

            AreaMerger.Merge( areas , result.Item9 );
            AreaSetter9.Set( areas , result.Item5 );
            AreaSetter8.Set( areas , result.Item5 );
        }
    }

}
