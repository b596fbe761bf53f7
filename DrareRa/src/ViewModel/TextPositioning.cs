namespace DrareRa.ViewModel
{
    /// <summary>
    /// Describes constants used for positioning text in Drarera.
    /// </summary>
    public enum TextPositioning
    {
        /// <summary>
        /// Members are row by row, top to bottom and left to right, so value / 3 gives the row and
        /// value % 3 the column.
        /// </summary>
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
