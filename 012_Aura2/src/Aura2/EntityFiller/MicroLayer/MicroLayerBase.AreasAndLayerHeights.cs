/*
 * Holds the micro layer's three-level area buckets (section, then bucket, then point list),
 * replaces the processed area and the macro-layer template, and records per-SessionSet layer
 * heights and entity-to-SessionSet bindings. Layer heights are kept in two places: scalar caches
 * that belong to the layer's own SessionSet, and the ringMasksBySessionSet table of CachedEntry
 * records, which is keyed by any SessionSet. Both setters write the cache and the table together,
 * and CopyPerimeterLayerHeightsTo carries the table over and then refreshes the target's caches. A
 * second table, sessionSetByObject, binds entity templates to their source SessionSet, and lookups
 * fall back to the layer's own SessionSet.
 */
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Models;
using System.Collections.Generic;
using System.Linq;

using Aura2.EntityFiller.Mask;

namespace Aura2.EntityFiller.MicroLayer
{
    /// <summary>
    /// 微观层基类。
    ///
    /// <para><b>微观层 <see cref="AreaRes"/> 内存布局（三层嵌套列表）</b>为由外到内：
    /// 外层 = 每个<b>截面</b>对应一项；
    /// 中间层 = 该截面上的分桶；
    /// 内层 = 每桶的点序列。</para></summary>
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>外轮廓 Inset0 笛卡尔积可行桶（与 <see cref="AreaRes"/> 同形状）。</summary>
        public List<List<List<ScaledPoint>>> BorderInset0
        {
            get { return borderInset0; }
            private set { borderInset0 = value; }
        }

        /// <summary>外轮廓塑料覆盖桶。</summary>
        public List<List<List<ScaledPoint>>> Inset0PlasticCoverage
        {
            get { return inset0PlasticCoverage; }
            private set { inset0PlasticCoverage = value; }
        }

        /// <summary>内轮廓 InsetX 塑料覆盖桶。</summary>
        public List<List<List<ScaledPoint>>> InsetXPlasticCoverage
        {
            get { return insetXPlasticCoverage; }
            private set { insetXPlasticCoverage = value; }
        }

        private List<List<List<ScaledPoint>>> bfta;
        /// <summary>接口连续圈 InsetX 塑料覆盖桶。</summary>
        public List<List<List<ScaledPoint>>> JointInsetXPlasticCoverage
        {
            // Backed by the bfta field declared just above, so reads and writes of bfta and of
            // this property are the same thing.
            get { return bfta; }
            private set { bfta = value; }
        }

        /// <summary>接口第二阶段输出，供填充层读取。</summary>
        public List<List<List<ScaledPoint>>> AreaAfterJointInsetX
        {
            get { return areaAfterJointInsetX; }
            private set { areaAfterJointInsetX = value; }
        }

        /// <summary>接口第一阶段可承载区域。</summary>
        public List<List<List<ScaledPoint>>> JointFirstPhaseInsetXHandledArea
        {
            get { return jointFirstPhaseInsetXHandledArea; }
            private set { jointFirstPhaseInsetXHandledArea = value; }
        }

        /// <summary>当前截面是否已完成接口第一阶段展开。</summary>
        public bool HasJointFirstPhaseInsetXPlan
        {
            get { return hasJointFirstPhaseInsetXPlan; }
            private set { hasJointFirstPhaseInsetXPlan = value; }
        }

        private List<List<List<ScaledPoint>>> bfte;
        /// <summary>主动纤维层专用 InsetX 塑料覆盖桶。</summary>
        public List<List<List<ScaledPoint>>> InsetXFiberCoverage
        {
            get { return bfte; }
            // Backed by the bfte field declared just above this property.
            private set { bfte = value; }
        }

        /// <summary>输出周长纤维最终可用区。</summary>
        public List<List<List<ScaledPoint>>> FiberPerimeterPlanningArea
        {
            get { return areaBufferF; }
            private set { areaBufferF = value; }
        }

        /// <summary>输出填充纤维最终可用区。</summary>
        public List<List<List<ScaledPoint>>> FiberInfillPlanningArea
        {
            get { return areaBufferG; }
            private set { areaBufferG = value; }
        }

        /// <summary>本微观层的主控工位。</summary>
        public SessionSet SessionSet
        {
            get { return sessionSet; }
            private set { sessionSet = value; }
        }

        /// <summary>内部掩膜。</summary>
        public List<InternalMask> InternalMasks
        {
            get { return internalMasks; }
            private set { internalMasks = value; }
        }

        /// <summary>阻止支撑掩膜。</summary>
        public List<BlockSupportMask> SupportBlockMasks
        {
            get { return blockSupportMasks; }
            private set { blockSupportMasks = value; }
        }

        /// <summary>强制支撑掩膜。</summary>
        public List<EnforceSupportMask> SupportEnforceMasks
        {
            get { return enforceSupportMasks; }
            private set { enforceSupportMasks = value; }
        }

        /// <summary>当前微观层已处理的面积集合。</summary>
        public List<List<List<ScaledPoint>>> AreaRes
        {
            get { return areaRes; }
            protected set { areaRes = value; }
        }

        internal bool IsRecalculationNeeded
        {
            get { return isRecalculationNeeded; }
            private set { isRecalculationNeeded = value; }
        }

        // ── 真实层面积替换 ─────────────────────────────────────────────

        /// <summary>
        /// 强制替换微观层的 <c>AreaRes</c> 为新的三维结构（由外到内为截面 → 桶 → 多边形）。
        /// </summary>
        /// <param name="areaRes">替换后的面积结构；若为 <c>null</c>，则视为空。</param>
        public void ChangeAreaRes(IEnumerable<List<List<ScaledPoint>>> areaRes)
        {
            // 浅拷贝外层与各层 inner/outer，避免与源层共享引用导致后续意外串改
            var cloned = areaRes?
                .Select(section => section.ToList()) // 外层浅拷贝
                .ToList();

            // The query creates a new outer list and a new bucket list for each section, but every
            // innermost point list is the same object as in areaRes, so editing points in place
            // shows through both structures. A null areaRes leaves cloned null, which becomes an
            // empty list here.
            if (cloned == null)
            {
                cloned = new List<List<List<ScaledPoint>>>();
            }

            if (AreaRes == null)
            {
                AreaRes = new List<List<List<ScaledPoint>>>();
            }
            else
            {
                // The existing list object is cleared and refilled rather than swapped, so anyone
                // holding it from the getter sees the new contents. Because the copy was built
                // before Clear, passing this layer's own AreaRes as the argument still works.
                AreaRes.Clear();
            }

            AreaRes.AddRange(cloned);
            // This is set even when the replacement is empty.
            IsRecalculationNeeded = true;
        }

        /// <summary>
        /// 设置宏观层面积模板，供当前微观层的 <c>GetAreaCore</c> 作为掩膜或可用区来源。
        /// </summary>
        /// <param name="areaMacroLayer">主控宏观层面积；为 <c>null</c> 时会被清空为空列表。</param>
        public void SetAreaMacroLayer(List<List<List<ScaledPoint>>> areaMacroLayer)
        {
            // Both a null argument and a null result from the aligner end as an empty list, so
            // _areaMacroLayer and AreaForSolid never return null from this setter.
            _areaMacroLayer = (areaMacroLayer != null
                ? MacroLayerSectionStructureAligner.TryAlignSectionStructureToSearchStructureForMacroLayer(areaMacroLayer)
                : null) ?? new List<List<List<ScaledPoint>>>();
        }

        /// <summary>
        /// 填充求解优先使用的"实体面积"。
        /// 默认返回宏观层面积。
        /// </summary>
        public virtual List<List<List<ScaledPoint>>> AreaForSolid => _areaMacroLayer;

        public int LayerIndex => layerIndex;

        public int MacroLayerIndex => macroLayerIndex;

        public int AbsoluteZUM => absoluteZLevel;

        /// <summary>
        /// 记录本微观层在指定 session 下的内/外周层高。
        /// </summary>
        /// <param name="sessionSet">实体工位对应的参数快照；<c>null</c> 时忽略。</param>
        public void SetPerimeterLayerHeights(SessionSet sessionSet,
            int? inset0LayerHeightUM,
            int? insetXPLayerHeightUM)
        {
            // With a null sessionSet, neither the caches nor the table are touched.
            if (sessionSet == null)
            {
                return;
            }

            // This is a reference comparison through object. Only the layer's own SessionSet
            // updates the scalar caches, and only with positive values, so null or 0 leaves each
            // cache as it was.
            if ((object)sessionSet == SessionSet)
            {
                if (inset0LayerHeightUM is > 0)
                {
                    inset0LayerHeightCache = inset0LayerHeightUM;
                }

                if (insetXPLayerHeightUM is > 0)
                {
                    insetXLayerHeightUm = insetXPLayerHeightUM;
                }
            }

            // The entry is rebuilt, not mutated, and any height that is not positive keeps the old
            // value. For example, (ss, 200, null) sets Inset0UM to 200 and keeps InsetXPUM and
            // StoredInfillPUM from the previous entry for ss.
            ringMasksBySessionSet.TryGetValue(sessionSet, out var old);
            ringMasksBySessionSet[sessionSet] = new CachedEntry(
                inset0LayerHeightUM is > 0 ? inset0LayerHeightUM : old.Inset0UM,
                insetXPLayerHeightUM is > 0 ? insetXPLayerHeightUM : old.InsetXPUM,
                old.StoredInfillPUM);
        }

        /// <summary>
        /// 记录本微观层在指定 session 下的填充周层高。
        /// </summary>
        /// <param name="sessionSet">实体工位；<c>null</c> 忽略。</param>
        public void SetInfillLayerHeight(SessionSet sessionSet, int? infillPLayerHeightUM)
        {
            // Unlike the perimeter setter, a null or non-positive infill height returns before
            // anything is written.
            if (sessionSet == null || infillPLayerHeightUM is not > 0)
            {
                return;
            }

            if ((object)sessionSet == SessionSet)
            {
                fillLayerHeightCache = infillPLayerHeightUM;
            }

            ringMasksBySessionSet.TryGetValue(sessionSet, out var old);
            // Only the infill height is replaced; both perimeter heights are carried over from the
            // old entry.
            ringMasksBySessionSet[sessionSet] = new CachedEntry(
                old.Inset0UM,
                old.InsetXPUM,
                infillPLayerHeightUM);
        }

        /// <summary>
        /// 将本层各 SessionSet 维度的层高表复制到 <paramref name="target"/>。
        /// </summary>
        public void CopyPerimeterLayerHeightsTo(MicroLayerBase target)
        {
            if (target == null)
            {
                return;
            }

            foreach (var kv in ringMasksBySessionSet)
            {
                // Keys already in the target are overwritten, and keys present only in the target
                // are kept.
                target.ringMasksBySessionSet[kv.Key] = kv.Value;
            }

            // A target that shares this layer's SessionSet object takes the three caches directly.
            // Otherwise its caches come from this layer's entry for the target's SessionSet, and a
            // null in that entry overwrites the target's cache with null. With no entry, the
            // target's caches stay unchanged.
            if ((object)target.SessionSet == SessionSet)
            {
                target.inset0LayerHeightCache = inset0LayerHeightCache;
                target.insetXLayerHeightUm = insetXLayerHeightUm;
                target.fillLayerHeightCache = fillLayerHeightCache;
            }
            else if (ringMasksBySessionSet.TryGetValue(target.SessionSet, out var h))
            {
                target.inset0LayerHeightCache = h.Inset0UM;
                target.insetXLayerHeightUm = h.InsetXPUM;
                target.fillLayerHeightCache = h.StoredInfillPUM;
            }
        }

        internal bool HasInfillLayerHeightFor(SessionSet sessionSet)
        {
            // The own-session cache is checked first, then the table. Either source counts only if
            // it holds a positive infill height.
            if ((object)sessionSet == SessionSet && fillLayerHeightCache is > 0)
            {
                return true;
            }

            return sessionSet != null
                   && ringMasksBySessionSet.TryGetValue(sessionSet, out var h)
                   && h.StoredInfillPUM is > 0;
        }

        // ── MacroLayer Skin 延迟计算 ──

        /// <summary>
        /// MacroLayer 内 Bottom Skin 分组首物理层的 SourceMacroLayerIndex。
        /// </summary>
        public int BottomSkinSourceMacroLayerIndex
        {
            get { return bottomSkinSourceMacroLayerIndex; }
            set { bottomSkinSourceMacroLayerIndex = value; }
        }

        /// <summary>
        /// MacroLayer 内 Bottom Intermediate 分组首物理层的 SourceMacroLayerIndex。
        /// </summary>
        public int BottomIntermediateSkinSourceMacroLayerIndex
        {
            get { return bottomIntermediateSkinSourceMacroLayerIndex; }
            set { bottomIntermediateSkinSourceMacroLayerIndex = value; }
        }

        /// <summary>
        /// MacroLayer 内 Top Intermediate 首物理层的 SourceMacroLayerIndex。
        /// </summary>
        public int TopIntermediateSkinSourceMacroLayerIndex
        {
            // Backed by currentIslandIndex, so any write to that field changes this value too.
            get { return currentIslandIndex; }
            set { currentIslandIndex = value; }
        }

        /// <summary>
        /// Returns the field's list itself, so callers can change the layer's auxiliary area
        /// through it.
        /// </summary>
        internal List<List<List<ScaledPoint>>> AuxiliaryArea => auxiliaryArea;

        /// <summary>将指定 Entity 添加到模板列表，并登记其来源工位。</summary>
        protected void AddMacroTemplate<T>(ref List<T> entities, T entity, SessionSet sourceSession) where T : class
        {
            // Passing the list by ref lets a null list be created here and handed back to the
            // caller's variable.
            if (entities == null)
            {
                entities = new List<T>();
            }

            entities.Add(entity);
            // Adding the same entity twice puts it in the list twice but keeps a single binding,
            // and the later sourceSession wins.
            SetSessionSetFor(entity, sourceSession);
        }

        /// <summary>
        /// 将实体绑定到 <paramref name="sessionSet"/>。
        /// </summary>
        internal void SetSessionSetFor(object macroLayerEntity, SessionSet sessionSet)
        {
            // The indexer replaces any earlier binding for the same entity.
            sessionSetByObject[macroLayerEntity] = sessionSet;
        }

        /// <summary>
        /// 未登记的实体回退到本层的主控工位。
        /// </summary>
        internal SessionSet GetSessionSetFor(object macroLayerEntity)
        {
            // An unregistered entity resolves to the layer's own SessionSet, which may itself be
            // null.
            return sessionSetByObject.TryGetValue(macroLayerEntity, out var ss)
                ? ss
                : SessionSet;
        }

        /// <summary>枚举本微观层宏观实体模板对应的各工序 SessionSet。</summary>
        internal IEnumerable<SessionSet> EnumerateSessionSets<TEntity>(IEnumerable<TEntity> entities)
            where TEntity : class
        {
            // As an iterator, this does not read entities until enumeration starts, and each
            // lookup reflects the bindings at the moment it is made.
            foreach (var e in entities)
            {
                yield return GetSessionSetFor(e);
            }
        }

        /// <summary>判断是否有宏观实体模板与指定工位匹配；<paramref name="entities"/> 为 <c>null</c> 时返回 false。</summary>
        internal bool AnyEntityMatches<TEntity>(IEnumerable<TEntity> entities, SessionSet sessionSet)
            where TEntity : class
        {
            if (entities == null)
            {
                return false;
            }

            foreach (var e in entities)
            {
                var ss = GetSessionSetFor(e);
                // A null sessionSet argument, or an entity that resolves to null, matches at once;
                // otherwise the match is by reference. An empty sequence returns false.
                if (sessionSet == null || ss == null || (object)ss == (object)sessionSet)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
