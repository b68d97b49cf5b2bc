using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A row of the lists that pick patients (share, import): a patient, selected or not.
    /// </summary>
    public class CheckablePatientListItem
    {
        public CheckablePatientListItem(Patient _patient, bool _selected)
        {
            Patient = _patient;
            AvatarImgPath = _patient.GetAvatar(false);
            Selected = _selected;
        }

        public Patient Patient { get; }
        public string AvatarImgPath { get; }
        public bool Selected { get; set; }
    }
}
