/*
 * Rewrites and fills the builder's shared `blocks` list for plastic move paths. PlanTravelBlocks
 * walks Move, Cut and Retract blocks from a start index. It trims each Move by an offset and puts
 * connection blocks, or a raised hop, in front of it. PlanInsetMoves walks the same kind of run
 * and sets each Move's speed from the corner angle it makes with the previous move, splitting
 * moves where a slowdown ends or where a move is long. The AddMovePolygons methods pass each
 * non-empty polygon to an emitter chosen by its role, reading limits and speeds from the settings
 * of `sessionSet`.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.PrintSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Aura2.LayersStruct.PPBlocksCollection
{
	public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder,
		IModelPathBlockEmitterD, IModelPathPolygonEmitterD
	{
		/// <summary>
		/// Each Move is replaced by optional connection blocks plus a rebuilt move whose start lies
		/// `offset` along the segment. Its end is pulled back by `offset`, except on the last block
		/// in the list. A Cut switches the offset to cutOffset until recoveryLength of move length
		/// has passed, then it returns to defaultOffset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private void PlanTravelBlocks(int startIndex, int defaultOffset, int cutOffset,
			int recoverySpan, bool enabled, double overrideValue, double factor)
		{
			// The same context struct is passed by ref to every connection builder call, so any
			// change one call makes is seen by the next.
			BlockContext context;
			context.Enabled = enabled;
			context.OverrideValue = overrideValue;
			context.Factor = factor;
			context.Builder = this;
			// The run must begin with a Move; its segment start is where the first connection is
			// drawn from.
			Move firstMove = blocks[startIndex] as Move;
			if (firstMove == null) {
				throw new Exception(StringTable.GetFormatString(71145));
			}
			ScaledPoint position = SegmentStartPoint.GetStart(
				MoveTargetReader.GetSegment(firstMove));
			int offset = defaultOffset;
			// Example: defaultOffset 4 and cutOffset 2 give 16 + 4 − 8 = 12 as the distance a jump
			// must reach before it hops.
			int hopThreshold = defaultOffset * defaultOffset +
				cutOffset * cutOffset - cutOffset * defaultOffset;
			// Hops stay off until the first Cut reads the Z-hop setting, so jumps before any Cut
			// are never raised.
			bool hopEnabled = false;
			int hopHeight = ConstantProvider.GetConstant(9);
			// Example: recoverySpan 20 and cutOffset 2 give 16. At zero or below, the first move
			// after a Cut ends recovery, provided its length is not negative.
			int recoveryLength = recoverySpan - cutOffset - cutOffset;
			int travelled = 0;
			bool recovering = false;
			int index = startIndex;
			// Count is read on each pass because Replace changes the list's size.
			while (index < blocks.Count) {
				var block = blocks[index];
				var move = block as Move;
				if (move != null) {
					List<PPBlock> replacement = new List<PPBlock>();
					ScaledPoint start = SegmentPointSampler.PointFromStart(
						MoveTargetReader.GetSegment(move), offset);
					// No connection is added when the previous end already matches the trimmed
					// start.
					if (SingletonHolder1254.IsDifferent(position, start)) {
						// The hop lifts straight up by hopHeight, connects at the raised height,
						// then lowers onto start; both vertical travels use the total travel
						// speed.
						if (hopEnabled &&
							Holder5022.MeasureDistance(position, start) >= hopThreshold) {
							ScaledPoint raisedPosition = position;
							raisedPosition.Z += hopHeight;
							ScaledPoint raisedStart = start;
							raisedStart.Z += hopHeight;
							Travel lift = TravelCreator.Create(blockFactory,
								position, raisedPosition, TravelSpeedReader.Read(
								SessionMapper.Map(sessionSet)).Total
							);
							PPBlock connection = ConnectionBuilder.Build(this,
								raisedPosition, raisedStart,
								MoveHeightProvider.GetHeight(move), ref context);
							Travel lower = TravelCreator.Create(blockFactory,
								raisedStart, start, TravelSpeedReader.Read(
								SessionMapper.Map(sessionSet)).Total
							);
							replacement.Add(lift);
							replacement.Add(connection);
							replacement.Add(lower);
						} else {
							// Only the very first move hands the whole Move to the connection
							// builder; later moves pass just their height.
							var connection = index == startIndex ?
								FirstConnectionBuilder.Build(
								this, position, start, move, ref context) :
								ConnectionBuilder.Build(this,
								position, start, MoveHeightProvider.GetHeight(move), ref context);
							replacement.Add(connection);
						}
					}
					// Recovery sums the untrimmed segment lengths. It runs after start was taken,
					// so the move that ends recovery keeps its cut-offset start but gets its end
					// from defaultOffset.
					if (recovering) {
						travelled += SingletonHolder1345.GetLength(
							MoveTargetReader.GetSegment(move));
						if (travelled >= recoveryLength) {
							offset = defaultOffset;
							recovering = false;
						}
					}
					// The last block keeps its full endpoint, so the path still reaches its real
					// end.
					ScaledPoint end = index == blocks.Count - 1 ?
						ScaledPointConverter2.CreateScaledPoint(MoveTargetReader.GetSegment(move)) :
						SegmentEndSampler.PointFromEnd(MoveTargetReader.GetSegment(move), -offset);
					// The rebuilt move copies the original's arc data, extrusion, height, flags
					// and extra data, with only its endpoints changed.
					Move trimmedMove = MoveCreator.Create(blockFactory, start, end,
						ArcMoveLengthReader.Read(move), ArcMoveSecondaryReader.Read(move),
						MoveHeightProvider.GetHeight(move),
						ConstantProvider.NumericConstants(2),
						ConstantProvider.NumericConstants(2),
						MoveFlagReader.Read(move), MoveExtraReader.Read(move));
					replacement.Add(trimmedMove);
					// The index jumps past every inserted block, so no connection or rebuilt move
					// is visited again.
					Extensions.Replace(blocks, index, replacement);
					index += replacement.Count;
					position = end;
					PositionEmitter.SetPosition(this, end);
					continue;
				}
				// Only Move, Cut and Retract may follow the start index; a Retract passes through
				// unchanged.
				if (!(block is Cut) && !(block is Retract)) {
					throw new Exception(StringTable.GetFormatString(71145));
				}
				if (block is Cut) {
					offset = cutOffset;
					hopEnabled = ZHopSetting.IsEnabled(SingletonHolder2975.GetSettings(sessionSet));
					recovering = true;
					travelled = 0;
				}
				index += 1;
			}
		}
		/// <summary>
		/// Speeds come from three profiles, each scaled by speedFactor while their limits are not:
		/// cut speeds after a Cut, primary speeds while remainingLength is large, and secondary
		/// speeds near the end. A speed drop is held for slowdownLength after a sharp corner, and a
		/// move that crosses that boundary is split there.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private void PlanInsetMoves(int startIndex, double speedFactor)
		{
			double lowSpeed = PrimaryLowSpeed.Get(SingletonHolder2975.GetSettings(sessionSet)) * speedFactor;
			double highSpeed = PrimaryHighSpeed.Get(
				SingletonHolder2975.GetSettings(sessionSet)) * speedFactor;
			double speedLimit = PrimaryLimit.Get(SingletonHolder2975.GetSettings(sessionSet));
			double feedLowSpeed = SingletonHolder2268.ComputeFeed(
				SingletonHolder2975.GetSettings(sessionSet)) * speedFactor;
			double feedHighSpeed = SecondaryHighSpeed.Get(
				SingletonHolder2975.GetSettings(sessionSet)) * speedFactor;
			double feedLimit = SecondaryLimit.Get(
				SingletonHolder2975.GetSettings(sessionSet));
			double cutLowSpeed = CutLowSpeed.Get(
				SingletonHolder2975.GetSettings(sessionSet)) * speedFactor;
			double cutHighSpeed = CutHighSpeed.Get(
				SingletonHolder2975.GetSettings(sessionSet)) * speedFactor;
			double cutLimit = CutLimit.Get(
				SingletonHolder2975.GetSettings(sessionSet));
			double curveScale = CurveScale.Get(
				SingletonHolder2975.GetSettings(sessionSet));
			double shortSegmentLength = SegmentLengthSetting.Get(
				SingletonHolder2975.GetSettings(sessionSet)) * ConstantProvider.NumericConstants(9);
			double segmentLength = SegmentLengthSetting.Get(
				SingletonHolder2975.GetSettings(sessionSet));
			double remainingBase = RemainingLengthSetting.Get(
				SingletonHolder2975.GetSettings(sessionSet)) * ConstantProvider.NumericConstants(9);
			int splitLength = (int)(
				SplitLengthSetting.Get(SingletonHolder2975.GetSettings(sessionSet)) * ConstantProvider.NumericConstants(9));
			int slowdownLength = (int)(
				SlowdownLengthSetting.Get(SingletonHolder2975.GetSettings(sessionSet)) * ConstantProvider.NumericConstants(9));
			double angleThreshold = ConstantProvider.NumericConstants(232);
			double currentSpeed = ConstantProvider.NumericConstants(52);
			Move previousMove = null;
			int slowdownRemaining = 0;
			// Every move's length is subtracted, the first one included. Once the rest falls below
			// the threshold, the secondary profile takes over for the closing stretch.
			double remainingLength = remainingBase + ConstantProvider.NumericConstants(2);
			bool afterCut = false;
			for (int index = startIndex;
				index < blocks.Count;
				index++) {
				var block = blocks[index];
				Move move = block as Move;
				if (move != null) {
					int moveLength = SingletonHolder1345.GetLength(MoveTargetReader.GetSegment(move));
					remainingLength -= moveLength;
					// The first move only gets lowSpeed and serves as the reference for the next
					// move's angle.
					if (previousMove == null) {
						MoveSpeedSetter.SetSpeed(move, lowSpeed);
						previousMove = move;
						continue;
					}
					ScaledPoint previousStart = SegmentStartPoint.GetStart(
						MoveTargetReader.GetSegment(previousMove));
					ScaledPoint start = SegmentStartPoint.GetStart(
						MoveTargetReader.GetSegment(move));
					ScaledPoint end = ScaledPointConverter2.CreateScaledPoint(
						MoveTargetReader.GetSegment(move));
					// Angles below angleThreshold take the profile's low speed. Larger ones pass
					// angle per reference length to the interpolator.
					double angle = Math.Abs(
						SingletonHolder3285.ComputeAngle(previousStart, start, end));
					double appliedSpeed = currentSpeed;
					// Short moves divide by their own computed length; longer ones divide by a
					// fixed segmentLength.
					double referenceLength = moveLength < shortSegmentLength ?
						SingletonHolder0715.ComputeLength(
						MoveTargetReader.GetSegment(move)) : segmentLength;
					double targetSpeed;
					if (afterCut) {
						targetSpeed = angle < angleThreshold ? cutLowSpeed : SpeedInterpolator.Interpolate(
							angle / referenceLength, cutLowSpeed, cutHighSpeed, curveScale, cutLimit);
					} else if (remainingLength >= ConstantProvider.NumericConstants(7)) {
						targetSpeed = angle < angleThreshold ? lowSpeed : SpeedInterpolator.Interpolate(
							angle / referenceLength, lowSpeed, highSpeed, curveScale, speedLimit);
					} else {
						targetSpeed = angle < angleThreshold ? feedLowSpeed : SpeedInterpolator.Interpolate(
							angle / referenceLength, feedLowSpeed, feedHighSpeed, curveScale, feedLimit);
					}
					// A target is taken only when it is no higher than the current speed and the
					// move is long enough. Otherwise appliedSpeed stays at currentSpeed, so speeds
					// never rise while a slowdown is active.
					if (targetSpeed <= currentSpeed &&
						SingletonHolder0715.ComputeLength(
						MoveTargetReader.GetSegment(move)) > ConstantProvider.NumericConstants(76)) {
						appliedSpeed = targetSpeed;
						if (angle > angleThreshold) {
							slowdownRemaining = slowdownLength;
						}
					}
					// Example: slowdownRemaining 5 and moveLength 8 give −3, so the move is split
					// 8 − 3 = 5 along and only the first 5 gets appliedSpeed.
					if (slowdownRemaining > 0) {
						slowdownRemaining -= moveLength;
						if (slowdownRemaining < 0) {
							// Small speed changes skip the split, and the whole move takes
							// appliedSpeed.
							if (Math.Abs(
								currentSpeed - targetSpeed) > ConstantProvider.NumericConstants(10)) {
								(Move firstPart, Move secondPart) = MoveSplitter.Split(
									helperWrapper, index,
									moveLength + slowdownRemaining,
									true, true,
									builderView);
								if (firstPart != null) {
									MoveSpeedSetter.SetSpeed(firstPart, appliedSpeed);
								}
								// With both parts present, the loop's increment lands on the
								// second part, so it is given its speed on the next pass.
								List<PPBlock> parts = new List<PPBlock> { firstPart, secondPart }
									.Where(part => part != null).ToList();
								Extensions.Replace(blocks, index, parts);
								currentSpeed = targetSpeed;
								// A sharp corner restarts the slowdown less the part already
								// covered; a remainder below the constant is dropped to zero.
								if (angle > angleThreshold) {
									if (firstPart != null) {
										slowdownRemaining = slowdownLength - SingletonHolder1345.GetLength(
											MoveTargetReader.GetSegment(firstPart));
										if (slowdownRemaining < ConstantProvider.GetConstant(2)) {
											slowdownRemaining = 0;
										}
									} else {
										slowdownRemaining = slowdownLength;
									}
								} else {
									slowdownRemaining = 0;
								}
							} else {
								MoveSpeedSetter.SetSpeed(move, appliedSpeed);
								if (angle > angleThreshold) {
									slowdownRemaining = slowdownLength;
									if (slowdownRemaining <
										SingletonHolder1345.GetLength(
										MoveTargetReader.GetSegment(move))) {
										// Stepping back makes the loop revisit this same move with
										// the restarted slowdown, so it can be split at that
										// length.
										index--;
									} else {
										slowdownRemaining -= SingletonHolder1345.GetLength(
											MoveTargetReader.GetSegment(move));
									}
								} else {
									slowdownRemaining = 0;
								}
							}
						} else {
							MoveSpeedSetter.SetSpeed(move, appliedSpeed);
							currentSpeed = appliedSpeed;
						}
					} else {
						// Outside a slowdown the target is applied directly, which is the only
						// place speed can rise.
						currentSpeed = targetSpeed;
						MoveSpeedSetter.SetSpeed(move, currentSpeed);
						// Before any Cut, moves longer than the scaled splitLength plus a margin
						// are split into head, middle and tail, with splitLength at each end.
						if (!afterCut &&
							splitLength > 0 &&
							SingletonHolder1345.GetLength(MoveTargetReader.GetSegment(move)) >
							ConstantProvider.GetConstant(5) * splitLength + ConstantProvider.GetConstant(226)) {
							(Move head, Move middle, Move tail) = TripleMoveSplitter.Split(
								helperWrapper, index, splitLength, splitLength, true,
								true, true, builderView);
							if (head != null && middle != null && tail != null) {
								// The head keeps only its start ratio of its extrusion, and the
								// tail gains its end ratio of what was removed. If both ratios
								// equal the divisor, the head is unchanged and nothing moves to
								// the tail.
								double headExtrusion = ArcMoveSecondaryReader.Read(head) *
									StartExtrusionRatio.Get(SingletonHolder2975.GetSettings(
									sessionSet)) / ConstantProvider.NumericConstants(27);
								double removedExtrusion = ArcMoveSecondaryReader.Read(
									head) - headExtrusion;
								double tailExtrusion = ArcMoveSecondaryReader.Read(
									tail) + removedExtrusion *
									EndExtrusionRatio.Get(
									SingletonHolder2975.GetSettings(
									sessionSet)) / ConstantProvider.NumericConstants(27);
								if (head != null) {
									ExtrusionSetter.SetExtrusion(head, headExtrusion);
								}
								if (tail != null) {
									ExtrusionSetter.SetExtrusion(tail, tailExtrusion);
								}
								List<PPBlock> splitBlocks = new List<PPBlock>
									{ head, middle, tail }
									.Where(part => part != null).ToList();
								Extensions.Replace(blocks, index, splitBlocks);
								// The index skips past middle and tail so they are not split
								// again.
								index += splitBlocks.Count - 1;
							}
						}
					}
					// The original move object, not a split part, becomes the reference for the
					// next angle.
					previousMove = move;
					continue;
				}
				if (!(block is Cut) && !(block is Retract)) {
					throw new Exception(StringTable.GetFormatString(71024));
				}
				// After a Cut the cut profile applies to the rest of the run. Speed restarts from
				// the rounded cut limit with a full slowdown.
				if (block is Cut) {
					afterCut = true;
					currentSpeed = (int)Math.Round(cutLimit);
					slowdownRemaining = slowdownLength;
				}
			}
		}
		/// <summary>
		/// A null or empty list returns at once; empty polygons are skipped, and the rest go to the
		/// plain move emitter with the given nominal width and height.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public void AddMovePolygons(
			ISEMPPPlastic slotP,
			List<List<Segment>> polygons,
			double filamentPerMM, int moveSpeed,
			double nominalLineWidthMM = 0,
			double nominalLineHeightMM = 0)
		{
			if (polygons == null || !polygons.Any()) {
				return;
			}
			foreach (List<Segment> polygon in polygons) {
				if (polygon.Any()) {
					MovePolygonEmitter.Emit(this, slotP, polygon,
						filamentPerMM, moveSpeed,
						nominalLineWidthMM, null,
						null, nominalLineHeightMM);
				}
			}
		}
		/// <summary>
		/// Roles are matched to polygons by index, and missing ones fall back to the default role.
		/// Roles 1 and the constant role use the seam emitter, unless islands are enabled and the
		/// inset count has reached its limit. Role 0 on an active extruder index above zero takes
		/// its speed from settings.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public void AddMovePolygonsForInset0Plastic(
			ISEMPPPlastic slotP,
			List<List<Segment>> polygons,
			List<PolygonRoleType> polygonRoles,
			double filamentPerMM, int moveSpeed,
			double nominalLineHeightMM = 0)
		{
			if (polygons == null || !polygons.Any()) {
				return;
			}
			bool islandsEnabled = IslandFlags.IsEnabled(SingletonHolder2975.GetSettings(sessionSet));
			int insetLimit = Holder1763.GetLimit(
				SingletonHolder2975.GetSettings(sessionSet));
			bool forceSimple = islandsEnabled &&
				InsetCounter.GetCount(this) >= insetLimit;
			for (int index = 0; index < polygons.Count; index += 1) {
				var polygon = polygons[index];
				if (polygon.Any()) {
					PolygonRoleType role =
						index < polygonRoles.Count ?
						polygonRoles[index] :
						default(PolygonRoleType);
					bool useSeam = (int)role == 1 ||
						(int)role == ConstantProvider.GetConstant(5);
					int speed = ExtruderState.GetActiveIndex(this) > 0 && (int)role == 0 ?
						SingletonHolder0169.GetSpeed(
						SingletonHolder2975.GetSettings(sessionSet)) : moveSpeed;
					if (forceSimple) {
						useSeam = false;
					}
					if (useSeam) {
						SeamPolygonEmitter.Emit(this, slotP, polygon,
							filamentPerMM, speed, null,
							role,
							nominalLineHeightMM);
					} else {
						MovePolygonEmitter.Emit(this, slotP, polygon,
							filamentPerMM, speed, ConstantProvider.NumericConstants(7),
							null, role,
							nominalLineHeightMM);
					}
				}
			}
		}
		/// <summary>
		/// Like the inset-0 variant, but with no island limit or speed override; the seam emitter
		/// gets a null role here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public void AddMovePolygonsForInsetXPlastic(
			ISEMPPPlastic slotP,
			List<List<Segment>> polygons,
			List<PolygonRoleType> polygonRoles,
			double filamentPerMM, int moveSpeed,
			double nominalLineHeightMM = 0)
		{
			if (polygons == null || !polygons.Any()) {
				return;
			}
			for (int index = 0; index < polygons.Count; index += 1) {
				var polygon = polygons[index];
				if (polygon.Any()) {
					PolygonRoleType role =
						index < polygonRoles.Count ?
						polygonRoles[index] :
						default(PolygonRoleType);
					if ((int)role == 1 ||
						(int)role == ConstantProvider.GetConstant(5)) {
						SeamPolygonEmitter.Emit(this, slotP, polygon,
							filamentPerMM, moveSpeed, null, null,
							nominalLineHeightMM);
					} else {
						MovePolygonEmitter.Emit(this, slotP, polygon,
							filamentPerMM, moveSpeed,
							ConstantProvider.NumericConstants(7), null,
							null, nominalLineHeightMM);
					}
				}
			}
		}
		/// <summary>
		/// The tool state is read and written back before and after emitting, and the first write
		/// happens even when there are no polygons.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public void AddMovePolygonsForWipeTower(
			ISEMPPPlastic slotP,
			List<List<Segment>> polygons, double filamentPerMM, int moveSpeed)
		{
			ToolStateWriter.Apply(this, ToolStateReader.Read(this));
			if (polygons == null || !polygons.Any()) {
				return;
			}
			foreach (List<Segment> polygon in polygons) {
				if (polygon.Any()) {
					WipeTowerPolygonEmitter.Emit(this, slotP, polygon,
						filamentPerMM, moveSpeed);
				}
			}
			ToolStateWriter.Apply(this, ToolStateReader.Read(this));
		}
	}
}
