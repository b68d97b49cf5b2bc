namespace Selvolia.Medical.AlbuSoins.App
{
    public static class DateFormat
    {
        public const string PinnedTimelineEvent = "'Le' dd/MM/yyyy 'à' HH:mm";
        public const string ErrorLogSticky = "dd/MM/yyyy";
        public const string ErrorLogShort = "HH:mm:ss";
    }
}
