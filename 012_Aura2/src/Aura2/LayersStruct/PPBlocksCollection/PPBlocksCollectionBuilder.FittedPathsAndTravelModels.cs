/*
 * Builds motion blocks from model path segments and sets up the geometry used to plan travel
 * moves. EmitSegmentsWithTravel and EmitFittedPath turn segment lists into blocks through the
 * emitter helpers. Both pass lastPoint by ref, so each emit continues from the point the previous
 * one left. MergeTrailingBlocks rewrites the tail of blocks in place, splitting one move where a
 * length threshold is crossed. SetTravelLayerModels rebuilds bizc, bizd and bize and clears bizg.
 * SetTravelTargetEntity then sets bizg from bizc, so it finds an entity only after
 * SetTravelLayerModels has registered it.
 */
namespace Aura2.LayersStruct.PPBlocksCollection
{
    using Aura.Engine.Util.GeometryBasics;
    using Clipper2Lib;
    using LayersStruct.PrintLayer.ModelPrintLayer;
    using PostProcessors.Blocks;
    using SettingsDB.Settings.PrintSettings;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Object for building and handling blocks collection.</summary>
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, IModelPathPolygonEmitterD
    {
        #region Private methods

        /// <summary>
        /// Either hands the whole path to ybo.dnrq, or adds lift and descent segments around the
        /// path relative to breakDistance and emits the result in runs.
        /// </summary>
        private void EmitSegmentsWithTravel(ISEMPPPlastic printSettings, List<ModelPathSegmentD> path, bool isBreaking, double breakDistance,
            ref ModelPathPointD lastPoint)
        {
            // A null path and an empty path are treated alike: nothing is emitted and lastPoint is
            // left unchanged.
            var path_List_Pn = (path == null) || (path.Count == 0) ? null : path;
            if (path_List_Pn == null) return; // No path => no drawings

            // This branch passes only segment end points (SingletonHolder1244.bwpf) to ybo.dnrq
            // and returns, so none of the lift, descent or run-splitting steps below apply.
            if (isBreaking == true && ybn.dnro(PlasticPropsReader.dhty(printSettings)) > ConstantProvider.GetConstant(3))
            {
                ybo.dnrq(this, path_List_Pn.Select(e => SingletonHolder1244.bwpf(e)).ToList(), breakDistance,
                    ybn.dnro(PlasticPropsReader.dhty(printSettings)) / ConstantProvider.NumericConstants(9),
                    wwm.dlho(SessionMapper.cuuu(sessionSet)).Total, ref lastPoint);
                return;
            }

            // ToList makes a new list, so the Insert and Add calls below never touch the caller's
            // list.
            var path_List_Pn_2 = path_List_Pn.Select(e => SingletonHolder0625.byal(e)).ToList(); // Create clone path

            var segm_First = path_List_Pn_2[ConstantProvider.GetConstant(3)];
            ModelPathPointD point_Start = SingletonHolder0545.bxzz(segm_First);
            // The two differences have opposite signs, and Math.Max keeps each one only above the
            // NumericConstants(7) floor. With breakDistance 5 and start Z 3, the lift difference
            // is 2 and the descent difference is -2.
            double lift_Value = Math.Max(breakDistance - ModelPathZ.bwdx(ref point_Start), ConstantProvider.NumericConstants(7));
            double descent_Value = Math.Max(ModelPathZ.bwdx(ref point_Start) - breakDistance, ConstantProvider.NumericConstants(7));

            // Raising the path up to the travel height
            if (lift_Value > ConstantProvider.NumericConstants(7))
            {
                // In this branch lift_Value is breakDistance minus the start Z, so travel_Z equals
                // breakDistance: 3 + 2 = 5.
                double travel_Z = ModelPathZ.bwdx(ref point_Start) + lift_Value;
                ModelPathPointD point_Lifted = SingletonHolder0545.bxzz(segm_First);
                Holder4442.cavh(ref point_Lifted, travel_Z);
                // The lift segment is built before the loop below rewrites heights, so its start
                // is read while segm_First still has its original Z.
                var segm_Lift = SingletonHolder0625.byap(SingletonHolder0545.bxzz(segm_First), point_Lifted);

                // Every segment of the cloned list, segm_First included, is moved to travel_Z.
                foreach (var segm in path_List_Pn_2)
                {
                    wwl.dlhm(segm, travel_Z);
                }

                // The lift is inserted at the same index the start segment was read from, so it
                // comes before the raised segments.
                path_List_Pn_2.Insert(ConstantProvider.GetConstant(3), segm_Lift);
            }

            // Lowering the path end down to the travel height
            if (descent_Value > ConstantProvider.NumericConstants(7))
            {
                ModelPathPointD point_Last = SingletonHolder1244.bwpf(path_List_Pn_2[path_List_Pn_2.Count - ConstantProvider.GetConstant(0)]);
                ModelPathPointD point_Lowered = point_Last;
                Holder4442.cavh(ref point_Lowered, ModelPathZ.bwdx(ref point_Last) - descent_Value);
                path_List_Pn_2.Add(SingletonHolder0625.byap(point_Last, point_Lowered));
            }

            // i jumps to j after each run, so each segment of the cloned list lands in exactly one
            // run.
            int i = ConstantProvider.GetConstant(3);
            while (i < path_List_Pn_2.Count)
            {
                ModelPathPointD point_Prev = SingletonHolder0545.bxzz(path_List_Pn_2[i]);
                ModelPathPointD point_Next = SingletonHolder1244.bwpf(path_List_Pn_2[i]);
                // Runs are groups of consecutive segments that give the same value of this flag,
                // which is built from comparing the start and end Z of a segment.
                bool isChangingZ = (ModelPathZ.bwdx(ref point_Prev) == ModelPathZ.bwdx(ref point_Next) ? 1 : 0) == ConstantProvider.GetConstant(3);

                int j = i + ConstantProvider.GetConstant(0);
                while (j < path_List_Pn_2.Count)
                {
                    point_Prev = SingletonHolder0545.bxzz(path_List_Pn_2[j]);
                    point_Next = SingletonHolder1244.bwpf(path_List_Pn_2[j]);
                    if (((ModelPathZ.bwdx(ref point_Prev) == ModelPathZ.bwdx(ref point_Next) ? 1 : 0) == ConstantProvider.GetConstant(3)) != isChangingZ)
                    {
                        break;
                    }

                    j += ConstantProvider.GetConstant(0);
                }

                // GetRange takes the run that starts at i and ends just before the first segment
                // whose flag differs.
                var path_Collection_Part = path_List_Pn_2.GetRange(i, j - i);

                if (isChangingZ)
                {
                    foreach (var segm in path_Collection_Part)
                    {
                        // Flagged runs are emitted one segment at a time, by end point, through
                        // ybq.dnru. They use ybp.dnrs(...).Total where the other linear emits in
                        // this document use wwm.dlho(...).Total.
                        ybq.dnru(this, SingletonHolder1244.bwpf(segm), ybp.dnrs(SessionMapper.cuuu(sessionSet)).Total, ref lastPoint);
                    }
                }
                else
                {
                    // Unflagged runs go to ycz.dnum whole, together with printSettings.
                    ycz.dnum(this, printSettings, path_Collection_Part, ref lastPoint);
                }

                i = j;
            }
        }

        /// <summary>
        /// Emits a path as fitted arcs and lines through ycg.dnta when possible. It falls back to
        /// emitting each segment end point through ybq.dnru when the session flag is off, there are
        /// too few points, fitting yields nothing, or fitting throws.
        /// </summary>
        private void EmitFittedPath(ISEMPPPlastic printSettings, List<ModelPathSegmentD> path, ref ModelPathPointD lastPoint)
        {
            // The point list is the start of one segment followed by the end of every segment, so
            // it holds one more entry than path.
            var path_Points = new List<ModelPathPointD>() { SingletonHolder0545.bxzz(path[ConstantProvider.GetConstant(3)]) };
            path_Points.AddRange(path.Select(e => SingletonHolder1244.bwpf(e)));

            if (SessionFlagReader.dhle(SingletonHolder2975.GetSettings(sessionSet)) == false || path_Points.Count < ConstantProvider.GetConstant(8))
            {
                // Only simple 'linear' cut
                foreach (var pathSegm in path)
                {
                    ybq.dnru(this, SingletonHolder1244.bwpf(pathSegm), wwm.dlho(SessionMapper.cuuu(sessionSet)).Total, ref lastPoint);
                }

                return;
            }

            var path_Polygons = new List<ModelPathFittingDataD>();
            try
            {
                // path_Points is passed by ref, so ycg.dnta may replace it. Every index read from
                // fittingData below refers to the list it leaves behind.
                ycg.dnta(ref path_Points, path_Polygons, ConstantProvider.NumericConstants(47));

                if ((path_Polygons.Count == 0) || (path_Points.Count == 0))
                {
                    // No fitting => simple 'linear'
                    foreach (var pathSegm in path)
                    {
                        ybq.dnru(this, SingletonHolder1244.bwpf(pathSegm), wwm.dlho(SessionMapper.cuuu(sessionSet)).Total, ref lastPoint);
                    }

                    return;
                }

                // Items whose bxwb index lies outside path_Points, or whose bxvz index is below
                // the bound, are skipped. Items of a kind matched by neither branch below emit
                // nothing.
                foreach (var fittingData in path_Polygons)
                {
                    if (SingletonHolder0035.bxwb(fittingData) >= path_Points.Count) continue;
                    if (SingletonHolder0025.bxvz(fittingData) < ConstantProvider.GetConstant(3)) continue;

                    if ((byte)SingletonHolder5474.bxvt(fittingData) == ConstantProvider.GetConstant(0))
                    {
                        // This kind emits the points after bxvz up to and including bxwb as
                        // straight moves.
                        for (int j = SingletonHolder0025.bxvz(fittingData) + ConstantProvider.GetConstant(0);
                            j <= SingletonHolder0035.bxwb(fittingData); j += ConstantProvider.GetConstant(0))
                        {
                            ybq.dnru(this, path_Points[j], wwm.dlho(SessionMapper.cuuu(sessionSet)).Total, ref lastPoint);
                        }

                        continue;
                    }

                    if ((byte)SingletonHolder5474.bxvt(fittingData) == ConstantProvider.GetConstant(5) ||
                        (byte)SingletonHolder5474.bxvt(fittingData) == ConstantProvider.GetConstant(8))
                    {
                        // The arc direction comes from which of the two kinds matched.
                        ArcMoveType arcType = (ArcMoveType)((byte)SingletonHolder5474.bxvt(fittingData) == ConstantProvider.GetConstant(5) ?
                            ConstantProvider.GetConstant(3) : ConstantProvider.GetConstant(0));
                        // The arc starts at the current lastPoint, so the emits before it in this
                        // loop must leave lastPoint at the arc's start.
                        ycj.dntg(this, printSettings, lastPoint, path_Points[SingletonHolder0035.bxwb(fittingData)],
                            SingletonHolder0285.bxxz(ych.dntc(fittingData)), arcType, ConstantProvider.NumericConstants(7),
                            wwm.dlho(SessionMapper.cuuu(sessionSet)).Total, ref lastPoint, ConstantProvider.NumericConstants(7),
                            ConstantProvider.NumericConstants(7), ConstantProvider.GetConstant(0) != 0);
                    }
                }

                return;
            }
            catch (Exception)
            {
                // Exception => simple 'linear'
                foreach (var pathSegm in path)
                {
                    ybq.dnru(this, SingletonHolder1244.bwpf(pathSegm), wwm.dlho(SessionMapper.cuuu(sessionSet)).Total, ref lastPoint);
                }
            }
        }

        /// <summary>
        /// Walks the move list from yda.dnuo backwards, summing lengths until the threshold is
        /// reached. The move that crosses the threshold is split, and it and every move after it in
        /// blocks are replaced by new blocks. For example, with a threshold of 10 and lengths 4, 3,
        /// 5 from the end, the sums are 4, 7 and 12. The 5-long move is split at 2/5 = 0.4, and
        /// path_1's value is ydf.dnuy times 0.4.
        /// </summary>
        private void MergeTrailingBlocks(ISEMPPPlastic printSettings)
        {
            double length_Sum_Pn = ConstantProvider.NumericConstants(7);
            int path_Move_List_Index_Pn = -1;
            List<BlockSegmentKey> path_Move_List = yda.dnuo(blocks);

            for (int i = path_Move_List.Count - ConstantProvider.GetConstant(0); i >= ConstantProvider.GetConstant(3); i -= ConstantProvider.GetConstant(0))
            {
                length_Sum_Pn += ydb.dnuq(path_Move_List[i]);
                if (length_Sum_Pn < ydc.dnus(PlasticPropsReader.dhty(printSettings)) / ConstantProvider.NumericConstants(9)) continue;
                path_Move_List_Index_Pn = i; // Path Move index for cut

                break;
            }

            // If the whole list sums below the threshold, the index stays -1 and this check
            // returns.
            if (path_Move_List_Index_Pn < ConstantProvider.GetConstant(3)) return; // Path shorter than the required length

            double path_Length_Add_Pn = length_Sum_Pn - (ydc.dnus(PlasticPropsReader.dhty(printSettings)) / ConstantProvider.NumericConstants(9)); // Excess over the required length
            // This is an exact floating-point comparison, so only an excess of exactly this value
            // skips the split.
            if (path_Length_Add_Pn == ConstantProvider.NumericConstants(7)) return; // No excess
            BlockSegmentKey path_Move_Pn = path_Move_List[path_Move_List_Index_Pn]; // Excess move

            List<PPBlock> path_Move_List_2 = new List<PPBlock>();
            (var path_1, var path_2) = SingletonHolder0585.byah(ydd.dnuu(path_Move_Pn), path_Length_Add_Pn / ydb.dnuq(path_Move_Pn));

            if (SingletonHolder0525.bxzv(path_1) > ConstantProvider.NumericConstants(7))
            {
                path_Move_List_2.Add(ydg.dnva(yde.dnuw(path_Move_Pn), path_1,
                    ydf.dnuy(yde.dnuw(path_Move_Pn)) * path_Length_Add_Pn / ydb.dnuq(path_Move_Pn)));
            }

            if (SingletonHolder0525.bxzv(path_2) > ConstantProvider.NumericConstants(7))
            {
                // Only path_1 keeps a value scaled from the original move. path_2 and the later
                // moves get NumericConstants(7).
                path_Move_List_2.Add(ydg.dnva(yde.dnuw(path_Move_Pn), path_2, ConstantProvider.NumericConstants(7)));
            }

            for (int j = path_Move_List_Index_Pn + ConstantProvider.GetConstant(0); j < path_Move_List.Count; j += ConstantProvider.GetConstant(0))
            {
                path_Move_List_2.Add(ydg.dnva(yde.dnuw(path_Move_List[j]), ydd.dnuu(path_Move_List[j]), ConstantProvider.NumericConstants(7)));
            }

            // This relies on the split move and all later listed moves sitting in consecutive
            // positions in blocks, starting at ydh.dnvc.
            blocks.RemoveRange(ydh.dnvc(path_Move_Pn), path_Move_List.Count - path_Move_List_Index_Pn);
            // Inserting at the same position puts the rebuilt blocks where the removed ones were.
            blocks.InsertRange(ydh.dnvc(path_Move_Pn), path_Move_List_2);
        }

        /// <summary>
        /// ModelMoveD blocks use their own distance reader; every other block is cast to Move, so a
        /// block that is neither throws InvalidCastException.
        /// </summary>
        private static double GetBlockLength(PPBlock pp_block)
        {
            if (!(pp_block is ModelMoveD))
            {
                return ArcMoveLengthReader.bwcb((Move)pp_block);
            }

            return ModelMoveDistanceReader.bwfh((ModelMoveD)pp_block);
        }

        /// <summary>
        /// Builds a ModelMoveD for modelPath at the given speed, copying three values from the
        /// source block through the readers for its type. The same Move cast rule as GetBlockLength
        /// applies.
        /// </summary>
        private static ModelMoveD CreateMoveFromBlock(PPBlock pp_block, ModelPathSegmentD modelPath, double speed)
        {
            if (pp_block is ModelMoveD)
            {
                return SingletonHolder0615.byan(modelPath, SingletonHolder1214.bwoz((ModelMoveD)pp_block), speed, ConstantProvider.NumericConstants(7),
                    chb.bwfj((ModelMoveD)pp_block), chc.bwfl((ModelMoveD)pp_block));
            }

            return SingletonHolder0615.byan(modelPath, MoveHeightProvider.bwch((Move)pp_block), speed, ConstantProvider.NumericConstants(7),
                MoveFlagReader.bwcj((Move)pp_block), MoveExtraReader.bwcl((Move)pp_block));
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Groups models by layer Number and unites each group's island geometry into bizd. It
        /// records, for each entity, its layer Number in bizc, gathers outline and inset travel
        /// paths, and finally builds bize from them.
        /// </summary>
        public void SetTravelLayerModels(IReadOnlyList<IModelPrintLayer> models)
        {
            bizc.Clear();
            var travelPaths = new List<List<ModelPathSegmentD>>();
            bizd.Clear();
            // The previous target layer is cleared because it refers to the mapping being rebuilt.
            bizg = null;

            // Models that share a Number are merged into one group before their islands are
            // united.
            using (IEnumerator<IGrouping<int, IModelPrintLayer>> enumerator_IGrouping_Int32_IModelPrintLayer_Pn = models.GroupBy(e => e.Number).GetEnumerator())
            {
                while (enumerator_IGrouping_Int32_IModelPrintLayer_Pn.MoveNext() == true)
                {
                    var IGrouping_K_Int32_IModelPrintLayer_V_Pn = enumerator_IGrouping_Int32_IModelPrintLayer_Pn.Current;
                    var modelIslandCollection = IGrouping_K_Int32_IModelPrintLayer_V_Pn.SelectMany(ehq => ehq.Islands).ToList();
                    var island_Geometry = SelfInstanceHolder249.cbyx(SelfInstanceHolder217.cbwl(modelIslandCollection.Select(eer => eer.Geometry)), Holder2342.cafc());

                    bizd.Add(IGrouping_K_Int32_IModelPrintLayer_V_Pn.Key, island_Geometry);

                    foreach (var polygon in Holder3502.caoa(island_Geometry))
                    {
                        travelPaths.Add(ydi.dnve(polygon));
                    }

                    foreach (var printIsland in modelIslandCollection)
                    {
                        foreach (var entity in ydj.dnvg(printIsland))
                        {
                            bizc.Add(entity, IGrouping_K_Int32_IModelPrintLayer_V_Pn.Key);
                        }

                        if (wul.dldm(printIsland) != null)
                        {
                            foreach (var inset_Pn in wul.dldm(printIsland))
                            {
                                // Inset entries are added through ydl.dnvk, which gets the whole
                                // travelPaths list rather than one path.
                                ydl.dnvk(travelPaths, ydk.dnvi(inset_Pn), xrp.dmxs(inset_Pn));
                            }
                        }

                        if (xrn.dmxo(printIsland) != null)
                        {
                            foreach (var inset_Pn_2 in xrn.dmxo(printIsland))
                            {
                                ydl.dnvk(travelPaths, ydm.dnvm(inset_Pn_2), ydn.dnvo(inset_Pn_2));
                            }
                        }
                    }
                }
            }

            // The geometry stored in biys at xtd.dnau(this) is added after every layer group, and
            // its polygons are added to the same travel path list.
            foreach (var microLayerGeometry in ydo.dnvq(biys[xtd.dnau(this)]))
            {
                foreach (var polygon in Holder3502.caoa(microLayerGeometry))
                {
                    travelPaths.Add(ydi.dnve(polygon));
                }
            }

            bize = ydp.dnvs(travelPaths);
        }

        public void SetTravelTargetEntity(IGenerateBlocks entity)
        {
            var isValidEntity = entity != null;
            // A null entity, or one that SetTravelLayerModels did not register, leaves bizg null.
            bizg = isValidEntity && bizc.TryGetValue(entity!, out var layerIndex) ? layerIndex : null;
        }
        #endregion
    }
}
