/*
 * Value-typed point sample with timestamp and rank; IsClosed defaults to false.
 */
using Aura2.Geometry;

internal readonly record struct PointRecord( ScaledPoint Position, long Timestamp, int Rank, bool IsClosed = false );
