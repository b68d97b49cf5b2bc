namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// What the picture screen shows: the picture (a file path, an url or a drawable's name) and its comments.
    /// </summary>
    public interface IDisplayPictureViewModel
    {
        string PicturePath { get; }
        string PictureComments { get; }
    }
}
