namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Comes into the build with TimelineViewModel (its header opens the card).
    /// </summary>
    public partial class SeePatientViewModel
    {
        partial void AddTimelineInitiator()
        {
            AddInitiator<TimelineViewModel>(vm => Load(vm.PatientId));
        }
    }
}
