namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The export's choice of entries; named here by ExportTimelineSelectionAdapter, which holds the
    /// timeline's ImageTag. The export brings its screen and its members.
    /// </summary>
    public partial class ExportTimelineSelectionViewModel : ViewModel
    {
    }
}
