namespace Lormemex.Cogs
{
    /// <summary>
    /// Defines how an overlay or text position is interpreted.
    /// </summary>
    public enum PositionMode : int
    {
        /// <summary>
        /// Members count up from 0 in order, so inserting one shifts every value after it.
        /// </summary>
        World = 0,
        Pixels,
        Relative,
    }

    /// <summary>
    /// Defines how an overlay size is interpreted.
    /// </summary>
    public enum SizeMode : int
    {
        Pixels = 0,
        Relative,
    }
}
