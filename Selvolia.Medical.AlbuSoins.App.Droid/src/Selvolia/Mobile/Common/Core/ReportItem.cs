namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// One entry of a report: a title and its text (several lines, or none).
    /// </summary>
    public class ReportItem
    {
        public ReportItem(string _title, string _text)
        {
            Title = _title;
            Text = _text;
        }

        public string Title { get; }
        public string Text { get; }
    }
}
