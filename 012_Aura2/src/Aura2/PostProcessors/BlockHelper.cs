/*
 * Splits a path block into two consecutive blocks at a fraction of its way along. The public entry
 * point inspects the block's concrete type and forwards the block and ratio to the matching
 * overload. Straight moves and travels find the split point along their segment. Arc overloads
 * find it by rotating around the center by the chosen fraction of the sweep. Moves and arcs divide
 * plastic and fiber extrusion in the same proportion, so the two pieces add back to the original
 * amounts.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Aura2.PostProcessors
{
    public static partial class BlockHelper
    {
        public static List<PPBlock> SplitBlock(ISplitBlock block, double ratio)
        {
            // The pattern match picks the overload from the runtime type, and any other type
            // throws. The ratio is passed on unchecked, so each overload validates it.
            switch (block)
            {
                case ModelMoveD modelMove: return SplitBlock(modelMove, ratio);
                case ModelArcMoveD modelArcMove: return SplitBlock(modelArcMove, ratio);
                case ModelTravelD modelTravel: return SplitBlock(modelTravel, ratio);
                case Move move: return SplitBlock(move, ratio);
                case ArcMove arcMove: return SplitBlock(arcMove, ratio);
                case Travel travel: return SplitBlock(travel, ratio);
                default: throw new Exception("Unknown block");
            }
        }

        private static List<PPBlock> SplitBlock(Move block, double ratio)
        {
            // A ratio outside [0, 1] returns the original block alone in a one-item list. Ratios
            // of exactly 0 or 1 still split and yield one zero-length piece.
            if (ratio > 1 || ratio < 0) return new List<PPBlock>() { block };

            var blocks = new List<PPBlock>();

            // The split point lies at that fraction of the segment length measured from Start. For
            // example, ratio 0.25 on a 40-long segment gives the point 10 from Start.
            ScaledPoint middle = block.Segment.GetPointFrom(block.Segment.Length * ratio);
            double fiberFlow = block.ExtrusionDeltaFiber * ratio;
            double lengthFlow = block.ExtrusionDeltaPlastic * ratio;
            // The second part takes the remainder rather than multiplying by (1 - ratio), so the
            // two flows sum back to the block's total.
            double lengthFlowRem = block.ExtrusionDeltaPlastic - lengthFlow;

            // First part
            blocks.Add(new Move(block.Segment.Start, middle, block.RequiredSpeed, lengthFlow, fiberFlow, 1, 1, block.LineWidthMM, block.EntityLineHeightMM));

            // Second part
            blocks.Add(new Move(middle, block.Segment.End, block.RequiredSpeed, lengthFlowRem, block.ExtrusionDeltaFiber - fiberFlow, 1, 1, block.LineWidthMM, block.EntityLineHeightMM));

            return blocks;
        }

        public static List<PPBlock> SplitBlock(ArcMove block, double ratio)
        {
            if (ratio > 1 || ratio < 0) return new List<PPBlock>() { block };

            // The radius is measured from the start point only; the end point is assumed to lie on
            // the same circle.
            double radius = Math.Sqrt(Math.Pow(block.Start.X - block.Center.X, 2) + Math.Pow(block.Start.Y - block.Center.Y, 2));
            // Arcs with a radius below 1 unit are returned whole instead of split.
            if (radius < 1) return new List<PPBlock>() { block };
            double startRotation = Math.Atan2(block.Start.Y - block.Center.Y, block.Start.X - block.Center.X);
            double rotationChange;
            if (block.End.X != block.Start.X || block.End.Y != block.Start.Y)
            {
                rotationChange = Math.Atan2(block.End.Y - block.Center.Y, block.End.X - block.Center.X) - startRotation;
                // The sweep is forced to [-2π, 0) when ClockDir is true and to (0, 2π] when it is
                // false. Example: start angle 0, end angle π/2 and ClockDir true give -3π/2.
                if (block.ClockDir) { if (rotationChange >= 0) rotationChange -= 2 * Math.PI; }
                else if (rotationChange <= 0) rotationChange += 2 * Math.PI;
            }
            else rotationChange = block.ClockDir ? -2 * Math.PI : 2 * Math.PI;
            // Example: start (10,0), center (0,0), end (0,10), with ClockDir false, give a sweep
            // of π/2. A ratio of 0.5 puts the split at π/4.
            double rotationAtSplit = startRotation + rotationChange * ratio;

            // The long casts truncate toward zero, so the π/4 example above lands at (7,7) instead
            // of about (7.07,7.07).
            long xMiddle = block.Center.X + (long)(radius * Math.Cos(rotationAtSplit));
            long yMiddle = block.Center.Y + (long)(radius * Math.Sin(rotationAtSplit));
            // Z is interpolated linearly, so a helical arc keeps a constant climb rate across both
            // pieces.
            long zMiddle = (long)(block.Start.Z + (block.End.Z - block.Start.Z) * ratio);
            ScaledPoint middle = new ScaledPoint(xMiddle, yMiddle, zMiddle);

            double length = block.Length * ratio;
            double remainingLength = block.Length - length;
            double lengthFlow = block.LengthFlow * ratio;
            double lengthFlowRem = block.LengthFlow - lengthFlow;

            // Both halves keep the original center, so they stay on the same circle.
            return new List<PPBlock>() {
                new ArcMove(block.Start, middle, block.Center, block.MoveType, block.RequiredSpeed, lengthFlow, block.ExtrusionDeltaFiber * ratio, block.LineWidthMM, block.EntityLineHeightMM),
                new ArcMove(middle, block.End, block.Center, block.MoveType, block.RequiredSpeed, lengthFlowRem, block.ExtrusionDeltaFiber - block.ExtrusionDeltaFiber * ratio, block.LineWidthMM, block.EntityLineHeightMM)
            };
        }

        public static List<PPBlock> SplitBlock(ModelArcMoveD block, double ratio)
        {
            if (ratio > 1 || ratio < 0) return new List<PPBlock>() { block };

            var center = block.ModelPathCenter;
            var start = block.StartPoint;
            var end = block.EndPoint;

            double radius = Math.Sqrt(Math.Pow(start.X - center.X, 2) + Math.Pow(start.Y - center.Y, 2));
            if (radius < 1) return new List<PPBlock>() { block };
            double startRotation = Math.Atan2(start.Y - center.Y, start.X - center.X);
            double rotationChange;
            if (end.X != start.X || end.Y != start.Y)
            {
                rotationChange = Math.Atan2(end.Y - center.Y, end.X - center.X) - startRotation;
                // The same sweep-direction rule as the ArcMove overload applies here to double
                // model coordinates.
                if (block.ClockDir) { if (rotationChange >= 0) rotationChange -= 2 * Math.PI; }
                else if (rotationChange <= 0) rotationChange += 2 * Math.PI;
            }
            else rotationChange = block.ClockDir ? -2 * Math.PI : 2 * Math.PI;
            double rotationAtSplit = startRotation + rotationChange * ratio;

            // The coordinates stay as doubles, so the middle point has no integer truncation.
            double xMiddle = center.X + radius * Math.Cos(rotationAtSplit);
            double yMiddle = center.Y + radius * Math.Sin(rotationAtSplit);
            double zMiddle = start.Z + (end.Z - start.Z) * ratio;
            ModelPathPointD middle = new ModelPathPointD(xMiddle, yMiddle, zMiddle);

            double length = block.Length * ratio;
            double remainingLength = block.Length - length;
            double lengthFlow = block.LengthFlow * ratio;
            double lengthFlowRem = block.LengthFlow - lengthFlow;

            return new List<PPBlock>() {
                new ModelArcMoveD(start, middle, center, block.MoveType, block.RequiredSpeed, lengthFlow, block.ExtrusionDeltaFiber * ratio, block.LineWidthMM, block.EntityLineHeightMM),
                new ModelArcMoveD(middle, end, center, block.MoveType, block.RequiredSpeed, lengthFlowRem, block.ExtrusionDeltaFiber - block.ExtrusionDeltaFiber * ratio, block.LineWidthMM, block.EntityLineHeightMM)
            };
        }

        private static List<PPBlock> SplitBlock(Travel block, double ratio)
        {
            if (ratio > 1 || ratio < 0) return new List<PPBlock>() { block };

            var blocks = new List<PPBlock>();

            // The point is found the same way as in the Move overload; the piece lengths come from
            // the segment endpoints.
            ScaledPoint middle = block.Segment.GetPointFrom(block.Segment.Length * ratio);
            // Travels carry no length or flow to divide. Both pieces keep the speed and the
            // interpolation mode.
            blocks.Add(new Travel(block.Segment.Start, middle, block.RequiredSpeed) { UseLinearInterpolation = block.UseLinearInterpolation });
            blocks.Add(new Travel(middle, block.Segment.End, block.RequiredSpeed) { UseLinearInterpolation = block.UseLinearInterpolation });

            return blocks;
        }
    }
}
