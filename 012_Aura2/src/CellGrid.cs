internal static class CellGrid
{
    /// <summary>
    /// This is the largest number of cells allowed, kept as a long so that a row count times a
    /// column count does not overflow.
    /// </summary>
    private const long MaxCellCount = 200000L;

    /// <summary>
    /// Identifies a cell by its row and column.
    /// </summary>
    internal readonly record struct GridCell
    {
        /// <summary>
        /// The struct is a record, so two cells are equal when both their Row and their Column
        /// match, which lets them serve as dictionary keys.
        /// </summary>
        public GridCell(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; init; }
        public int Column { get; init; }
    }
}
