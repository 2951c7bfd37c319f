namespace AldaVio.Core.Network
{
    /// <summary>
    /// The order matches the suffixes of the DataSize.Sizes and DataSize.Speeds texts.
    /// </summary>
    public enum SizeMeasure
    {
        Bytes,
        KiloBytes,
        MegaBytes,
        GigaBytes
    }

    public enum SizeFormat
    {
        Regular,
        Speed
    }
}
