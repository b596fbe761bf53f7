namespace DrareRa.Core
{
    /// <summary>
    /// Specifies the state of a tri-state attached property.
    /// </summary>
    public enum TriState : byte
    {
        /// <summary>
        /// Zero is Unset, so a default or uninitialized value reads as neither true nor false.
        /// </summary>
        Unset = 0,
        False = 1,
        True = 2
    }
}
