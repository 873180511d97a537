/*
 * Builds per-layer polygon sets for the sliced model from the aggregated sliced parts, a per-layer
 * border and the macroLayers field, which sets the layer count that every input list must match.
 * ComputeMicroLayerSlices makes one pass and returns a SlicePair. BuildSlicesWithProgress makes
 * three passes over the layers that share one SliceContext. The Holder helpers receive that
 * context by ref, and the method returns four of its lists as a GeometryQuad. Cancellation is
 * checked at each layer, and inside the inner loops of the longer passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util;

namespace Aura2.EntityFiller
{
    public partial class SlicedModel: ISlicedModel
	{
		#region InnerData

		/// <summary>
		/// Returns two lists with one entry per layer. Entry 0 of the first list holds layer 0's
		/// ResSlicedParts combined with its border. For every later layer, the second list holds
		/// the combined area when that layer has any source geometry.
		/// </summary>
		private SlicePair ComputeMicroLayerSlices(
			int procCnt, LayerSet q_AgrBufferSlicedParts, IReadOnlyList<List<List<List<ScaledPoint>>>> borderLayer, CancellationToken buffToken)
		{
			// Every input list must have exactly this many entries, or the method throws before
			// doing any work.
			int cntEndS = macroLayers.Count;
			List<List<List<List<ScaledPoint>>>> agrLayers_NewParts2;
			List<List<List<List<ScaledPoint>>>> agrLayers_ResSlicedParts2;

			// варианты, когда данные некорректны
			if (q_AgrBufferSlicedParts.ResSlicedParts.Count != cntEndS || q_AgrBufferSlicedParts.NewSlicedParts.Count != cntEndS
				|| borderLayer.Count != cntEndS)
				throw new InvalidOperationException("MultiThreadingLayerIrrel_WorkFunction: incorrect quantity of data NewSlicedParts");

			// Each layer gets its own empty list, so layers that are skipped come back as empty
			// entries rather than null.
			agrLayers_NewParts2 = Enumerable.Range(0, cntEndS).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();
			agrLayers_ResSlicedParts2 = Enumerable.Range(0, cntEndS).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();

			// бежим по слоям моделей
			for (int i = 0; i < cntEndS; i += 1)
			{
				buffToken.ThrowIfCancellationRequested();

				// With procCnt of zero or less, both returned lists stay fully empty, for example
				// 5 empty entries each for 5 layers.
				if (procCnt > 0)
				{
					if (i == 0) // первый слой
						agrLayers_NewParts2[i] = GeometryAlgorithms.UnionOfPolygons(q_AgrBufferSlicedParts.ResSlicedParts[i], borderLayer[i]);
					else // все остальные слои
					{
						List<List<List<ScaledPoint>>> buffModel;
						// ResSlicedParts takes priority over NewSlicedParts whenever it has any
						// content, so for such a layer NewSlicedParts only contributes through
						// layerParts.
						if (q_AgrBufferSlicedParts.ResSlicedParts[i].TrueAny()) // если резонатор хоть чуточку"видимый", то заливаем все области резонатора
							buffModel = q_AgrBufferSlicedParts.ResSlicedParts[i];
						else // иначе только область модели
							buffModel = q_AgrBufferSlicedParts.NewSlicedParts[i];

						if (buffModel.TrueAny())
						{
							// The result starts from NewSlicedParts combined with the border. Each
							// piece of buffModel is then merged into it, one at a time.
							List<List<List<ScaledPoint>>> layerParts = GeometryAlgorithms.UnionOfPolygons(q_AgrBufferSlicedParts.NewSlicedParts[i], borderLayer[i]);

							foreach (var part in Holder2233.SplitIntoParts(buffModel))
							{
								foreach (var z in Holder2233.SplitIntoParts(part))
								{
									buffToken.ThrowIfCancellationRequested();

									var buff = GeometryAlgorithms.UnionOfPolygons(z, macroLayers[i].ToList());
									// While layerParts is still empty, the first non-empty piece
									// is copied in. After that, each piece is merged through
									// BooleanOperationsCalculator.Union.
									if (buff.TrueAny())
										layerParts = layerParts.TrueAny() ?
											BooleanOperationsCalculator.Union(layerParts.Concat(buff).ToList()) : buff.ToList();
								}
							}

							agrLayers_ResSlicedParts2[i] = layerParts;
						}
					}
				}
			}

			return new SlicePair(agrLayers_NewParts2, agrLayers_ResSlicedParts2);
		}

		/// <summary>
		/// Pass one fills context.Merged, pass two fills Infill and collects per-layer pieces, and
		/// pass three processes those pieces from layer 1 upward. reportProgressAction runs once
		/// per layer in each pass except for layer 0 of pass three, so 4 layers give 4 + 4 + 3 = 11
		/// calls.
		/// </summary>
		private GeometryQuad BuildSlicesWithProgress(
			int procCnt, LayerSet q_AgrBufferSlicedParts, IReadOnlyList<List<List<List<ScaledPoint>>>> borderLayer,
			CancellationToken buffToken = default, Action reportProgressAction = null)
		{
			// The context fields are assigned right after default, which requires SliceContext to
			// be a struct. Passing it by ref lets the helpers change it in place.
			SliceContext context = default;
			List<List<List<ScaledPoint>>> unitedParts = default;
			context.Token = buffToken;
			context.Owner = this;

			context.LayerCount = macroLayers.Count;
			context.IsClosed = SessionSettingsCounter.Count(SingletonHolder2975.GetSettings(sessionSet)) > 0;

			context.Outlines = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();
			context.Border = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();
			context.Infill = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();
			context.Bottoms = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();
			// Holds the pieces from pass two, grouped per layer, for pass three to read.
			List<List<List<List<List<ScaledPoint>>>>> layerPieces = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<List<ScaledPoint>>>>()).
				ToList();
			context.Support = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();

			// варианты, когда данные некорректны
			if (q_AgrBufferSlicedParts.ResSlicedParts.Count != context.LayerCount || q_AgrBufferSlicedParts.NewSlicedParts.Count != context.LayerCount)
				throw new InvalidOperationException("incorrect quantity of data NewSlicedParts, ResSlicedParts");
			if (q_AgrBufferSlicedParts.MicroLayerBorder.Count != context.LayerCount)
				throw new InvalidOperationException("incorrect quantity of data borderLayer");

			List<List<List<List<ScaledPoint>>>> resParts = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();
			List<List<List<List<ScaledPoint>>>> newParts = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();
			List<List<List<List<ScaledPoint>>>> microBorders = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();
			context.Merged = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();
			context.Residuals = Enumerable.Range(0, context.LayerCount).Select(j => new List<List<List<ScaledPoint>>>()).
				ToList();

			// бежим по слоям моделей
			for (int i = 0; i < context.LayerCount; i += 1)
			{
				context.Token.ThrowIfCancellationRequested();

				// borderLayer is indexed for every layer as well, so it needs at least LayerCount
				// entries.
				resParts[i] = GeometryAlgorithms.UnionOfPolygons(q_AgrBufferSlicedParts.ResSlicedParts[i], borderLayer[i]);
				newParts[i] = GeometryAlgorithms.UnionOfPolygons(q_AgrBufferSlicedParts.NewSlicedParts[i], borderLayer[i]);
				microBorders[i] = q_AgrBufferSlicedParts.MicroLayerBorder[i].ToList();
				unitedParts = newParts[i].Concat(resParts[i]).Concat(microBorders[i]).ToList();

				// Merged is the border minus all combined parts. When nothing is combined, it is a
				// copy of the border, so the input list is never shared.
				context.Merged[i] = unitedParts.TrueAny() ?
					BooleanOperationsCalculator.Difference(borderLayer[i], unitedParts) : borderLayer[i].ToList();

				if (reportProgressAction != null)
					reportProgressAction();
			}

			for (int i = 0; i < context.LayerCount; i += 1)
			{
				context.Token.ThrowIfCancellationRequested();

				// Layer 0 builds on the resonator parts, and every later layer builds on the model
				// parts.
				List<List<List<ScaledPoint>>> layerBase = i == 0 ? resParts[i].ToList() : newParts[i].ToList();

				List<List<List<ScaledPoint>>> buffModel;
				if (q_AgrBufferSlicedParts.ResSlicedParts[i].TrueAny()) // если резонатор хоть чуточку"видимый", то заливаем все области резонатора
					buffModel = q_AgrBufferSlicedParts.ResSlicedParts[i];
				else // иначе только область модели
					buffModel = q_AgrBufferSlicedParts.NewSlicedParts[i];

				// Layer 0 goes to FillFirstLayer whatever the value of procCnt. Later layers are
				// only filled when procCnt is positive.
				if (i == 0) // первый слой
					Holder2343.FillFirstLayer(this, layerBase, buffModel, i, procCnt, ref context);
				else if (procCnt > 0) // все остальные слои
				{
					// The whole layerBase goes into Infill once per layer. The pieces are then
					// added one by one.
					if (buffModel.TrueAny())
						Holder2353.AddToLayer(context.Infill, i, layerBase);

					foreach (var part in Holder2233.SplitIntoParts(buffModel))
					{
						foreach (var z in Holder2233.SplitIntoParts(part))
						{
							// Only non-empty results are kept, so layerPieces[i] holds no empty
							// entries.
							List<List<List<ScaledPoint>>> calcArea = GeometryAlgorithms.UnionOfPolygons(z, macroLayers[i].ToList());
							if (calcArea.TrueAny()) // не пустой ли result?
							{
								Holder2353.AddToLayer(context.Infill, i, calcArea);
								layerPieces[i].Add(calcArea.ToList());
							}
						}
					}
				}

				if (reportProgressAction != null)
					reportProgressAction();
			}

			// Starts at 1 because layer 0 never receives pieces in pass two.
			for (int i = 1; i < context.LayerCount; i += 1)
			{
				context.Token.ThrowIfCancellationRequested();

				foreach (var piece in layerPieces[i])
				{
					context.Token.ThrowIfCancellationRequested();

					var cutPiece = piece;
					// Support lists start empty here, so anything subtracted was written through
					// the context earlier in this method.
					if (context.Support[i].TrueAny())
						cutPiece = BooleanOperationsCalculator.Difference(piece, context.Support[i]);

					foreach (var z in Holder2233.SplitIntoParts(cutPiece))
					{
						context.Token.ThrowIfCancellationRequested();

						// Called once per split sub-part of each cut piece, so one piece can
						// trigger several calls.
						Holder2363.ProcessSlicePiece(this, z, i, procCnt, ref context);
					}
				}

				if (reportProgressAction != null)
					reportProgressAction();
			}

			// Merged, Support and Residuals are not part of the returned quad.
			return new GeometryQuad(context.Outlines, context.Border, context.Infill, context.Bottoms);
		}

		/// <summary>
		/// An empty first list gives an empty result even when second has content. An empty second
		/// gives a copy of first, for example (A, empty) gives a copy of A and (empty, B) gives an
		/// empty list.
		/// </summary>
		private static List<List<List<ScaledPoint>>> MergeSliceLists(List<List<List<ScaledPoint>>> first, List<List<List<ScaledPoint>>> second)
		{
			if (!first.TrueAny())
				return new List<List<List<ScaledPoint>>>();
			if (!second.TrueAny())
				return first.ToList();

			// The combine step only runs when both lists are non-empty.
			return Holder1952.ApplyBooleanArea(first, second, 0, true, true);
		}
		#endregion
	}
}
