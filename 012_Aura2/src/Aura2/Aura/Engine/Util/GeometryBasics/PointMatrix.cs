/*
 * A 2D rotation stored in a 3x3 array, of which only indices 0, 1, 3 and 4 are used. Apply
 * multiplies points or segment endpoints by that 2x2 block, and Unapply multiplies by its
 * transpose, which undoes a pure rotation. The default constructor builds the identity; the others
 * build a rotation from degrees or from a direction point.
 */
using System;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0090:Use 'new(...)'", Justification = "<Pending>")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PointMatrix
    {
        /// <summary>
        /// Row-major; indices 2, 5, 6, 7 and 8 are never written and stay 0.
        /// </summary>
        public double[] Matrix = new double[9];

        //*****
        // Constructors.
        //*****

        public PointMatrix()
        {
            Matrix[0] = Matrix[4] = 1.0;
        }

        public PointMatrix(double rotation)
        {
            // Degrees are converted to radians; at 90 degrees, Apply maps (1,0) to approximately
            // (0,1), a counter-clockwise turn.
            rotation = rotation / 180.0 * Math.PI;
            Matrix[0] = Math.Cos(rotation);
            Matrix[1] = -Math.Sin(rotation);
            Matrix[4] = Matrix[0];
            Matrix[3] = -Matrix[1];
        }

        /// <summary>
        /// Builds the rotation that turns p onto the positive X axis: for p = (3,4), hyp is 5 and
        /// Apply(p) gives (5,0). p must not be (0,0), since that divides by zero.
        /// </summary>
        public PointMatrix(ScaledPoint p)
        {
            Matrix[0] = p.X;
            Matrix[1] = p.Y;
            double hyp = Math.Sqrt(Matrix[0] * Matrix[0] + Matrix[1] * Matrix[1]);
            Matrix[0] /= hyp;
            Matrix[1] /= hyp;
            Matrix[4] = Matrix[0];
            Matrix[3] = -Matrix[1];
        }

        //*****
        // PointMatrix.apply()
        //*****
        public ScaledPoint Apply(ScaledPoint p)
        {
            return new ScaledPoint(p.X * Matrix[0] + p.Y * Matrix[1], p.X * Matrix[3] + p.Y * Matrix[4]);
        }

        //*****
        // PointMatrix.applySegment()
        //*****
        public Segment Apply(Segment segment)
        {
            return new Segment(new ScaledPoint(segment.Start.X * Matrix[0] + segment.Start.Y * Matrix[1], segment.Start.X * Matrix[3] + segment.Start.Y * Matrix[4]), new ScaledPoint(segment.End.X * Matrix[0] + segment.End.Y * Matrix[1], segment.End.X * Matrix[3] + segment.End.Y * Matrix[4]));
        }

        //*****
        // PointMatrix.unapply()
        //*****
        public ScaledPoint Unapply(ScaledPoint p)
        {
            // Transposed multiply: with the matrix built from (3,4), Unapply((5,0)) gives (3,4)
            // back.
            return new ScaledPoint(p.X * Matrix[0] + p.Y * Matrix[3], p.X * Matrix[1] + p.Y * Matrix[4]);
        }
    }
}
