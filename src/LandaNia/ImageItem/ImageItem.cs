namespace LandaNia.ImageItem
{
    /// <summary>
    /// Progress of reading a file's atom data: not yet read, failed or done.
    /// </summary>
    public enum AtomReadState
    {
        AtomReadNotYet,
        AtomReadError,
        AtomReadDone
    }

    public enum ImageItemImageState
    {
        ImageItemNoImage,
        ImageItemThumbnailImage,
        ImageItemNoThumbnail,
        ImageItemHQImage,
        ImageItemNoHQImage
    }
}
