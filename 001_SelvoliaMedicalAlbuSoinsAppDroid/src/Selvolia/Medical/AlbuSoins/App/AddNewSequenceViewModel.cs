namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Saves the timeline's selected entries as a routine; the routines bring its screen and the
    /// rest of it. The timeline reads the name saved.
    /// </summary>
    public partial class AddNewSequenceViewModel : ViewModel
    {
        public string TypeName { get; set; }
    }
}
