namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The date formats of the pinned timeline entry and of the errors list.
    /// </summary>
    public static class DateFormat
    {
        public const string PinnedTimelineEvent = "'Le' dd/MM/yyyy 'à' HH:mm";
        public const string ErrorLogSticky = "dd/MM/yyyy";
        public const string ErrorLogShort = "HH:mm:ss";
    }
}
