/*
 * Enums for image compression method and for layer section type and subtype.
 */
namespace PhotoshopFile
{
    public enum ImageCompression
    {
        Raw = 0,
        Rle = 1,
        Zip = 2,
        ZipPrediction = 3,
    }

    public enum LayerSectionSubtype
    {
        Normal = 0,
        SceneGroup = 1,
    }

    /// <summary>
    /// Four section kinds numbered 0 to 3, with Layer as zero.
    /// </summary>
    public enum LayerSectionType
    {
        Layer = 0,
        OpenFolder = 1,
        ClosedFolder = 2,
        SectionDivider = 3,
    }
}
