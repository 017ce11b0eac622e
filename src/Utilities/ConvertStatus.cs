namespace Dorbevia.Utilities
{
    /// <summary>
    /// Where one conversion job stands; the name is printed in the result log.
    /// </summary>
    public enum ConvertStatus
    {
        Yet,
        Converting,
        Success,
        Faild,
        Skipped,
    }
}
