namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// The edition of the app (set by the edition's application class).
    /// </summary>
    public enum eSoftwareMark
    {
        Albudoc
    }

    /// <summary>
    /// The edition's sub-mark (set by the edition's application class).
    /// </summary>
    public enum eSubSoftwareMark
    {
        Albudoc
    }
}
