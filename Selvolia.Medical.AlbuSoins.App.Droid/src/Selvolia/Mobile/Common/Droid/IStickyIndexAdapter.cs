namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A list whose rows fall into sections: the section of a row, and the fast-scroll bubble's text.
    /// </summary>
    public interface IStickyIndexAdapter
    {
        string GetSectionText(int _position);
        string GetFastScrollBubleText(int _position);
    }
}
