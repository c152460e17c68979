namespace Lormemex.Cogs.Resources
{
    /// <summary>
    /// A typed view of a <see cref="Buffer"/> mapped from the engine.
    /// </summary>
    /// <typeparam name="T">Element type of the buffer.</typeparam>
    public class BufferView<T> : Buffer where T : struct
    {
    }
}
