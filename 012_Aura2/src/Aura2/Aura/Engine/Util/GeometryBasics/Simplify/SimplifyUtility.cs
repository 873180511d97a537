using System;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.Simplify
{
	public static class SimplifyUtility
	{
		#region Private methods

		/// <summary>
		///     Выполняем рекурсивно для пары точек поиск в сете точек самой отдаленной от отрезка между ними. Если расстояние до
		///     нее больше точности, то точка добавляется в результат и процесс повторяется для дочерних фрагментов.
		/// </summary>
		private static void Simplify( IReadOnlyList<ScaledPoint> points, ICollection<ScaledPoint> simplifyPoints, long tolerance, int start, int end )
		{
			// Adjacent indices have no interior point to test, which ends the recursion.
			if ( start + 1 == end )
			{
				return;
			}

			var maxDistance = 0.0;
			var indexFarthest = -1;

			for ( var i = start + 1; i < end; i++ )
			{
				var distance = CalculateDistance( points[i], points[start], points[end] );
				if ( distance <= maxDistance )
				{
					continue;
				}

				maxDistance = distance;
				indexFarthest = i;
			}

			// When every interior point lies within tolerance, all of them are dropped; a zero
			// distance from a short chord also lands here.
			if ( maxDistance <= tolerance )
			{
				return;
			}

			// Left half first, then the pivot, then the right half, so points are appended in
			// source order.
			Simplify( points, simplifyPoints, tolerance, start, indexFarthest );
			simplifyPoints.Add( points[indexFarthest] );
			Simplify( points, simplifyPoints, tolerance, indexFarthest, end );
		}

		/// <summary>
		///     Рассчет расстояния
		/// </summary>
		/// <param name="point">текущая точка отсчета</param>
		/// <param name="start">точка начала фрагмента</param>
		/// <param name="end">точка конца фрагмента</param>
		private static double CalculateDistance( ScaledPoint point, ScaledPoint start, ScaledPoint end )
		{
			double chordLength;
			// Twice the triangle area; divided by the chord length it gives the perpendicular
			// distance to the line.
			var abs = Math.Abs( ( end.Y - start.Y ) * point.X - ( end.X - start.X ) * point.Y + end.X * start.Y - end.Y * start.X );

			// A chord of length 10 or less counts as degenerate and every point scores zero, which
			// also avoids dividing by zero.
			if ( ( chordLength = Math.Sqrt( Math.Pow( end.X - start.X, 2.0 ) + Math.Pow( end.Y - start.Y, 2.0 ) ) ) - 10.0 <= 0.0 )
			{
				return 0.0;
			}

			return abs / chordLength;
		}

		#endregion

		#region Public methods

		/// <summary>
		///     Суть упрощения алгоритма разбиения точек заключается в определении граничного условия при котором точка будет
		///     включена в результирующий набор.
		/// </summary>
		/// <param name="srcPoints">Набор исходных точек</param>
		/// <param name="tolerance">точность</param>
		public static List<ScaledPoint> DuglasPeucker( List<ScaledPoint> srcPoints, long tolerance )
		{
			// A non-positive tolerance returns the same list instance, not a copy.
			if ( tolerance <= 0 )
			{
				return srcPoints;
			}

			// Needs at least one point; an empty list throws here. A single point comes back
			// twice.
			var points = new List<ScaledPoint> {srcPoints[0]};

			Simplify( srcPoints, points, tolerance, 0, srcPoints.Count - 1 );
			points.Add( srcPoints[srcPoints.Count - 1] );

			return points;
		}

		#endregion
	}
}
