namespace Dorbevia.Utilities
{
    /// <summary>
    /// The DDS formats the compressor can write, in the order the program lists them.
    /// </summary>
    public enum CompressFormat
    {
        DXT1,
        DXT1a,
        DXT1nm,
        DXT3,
        DXT5,
        DXT5nm,
        ATI1,
        ATI2,
        RGBA,
    }
}
