namespace JalsaTor
{
    /// <summary>
    /// Imported with "using static" only; none of its members is used, so it has none.
    /// </summary>
    public class Serial_io
    {
    }
}
