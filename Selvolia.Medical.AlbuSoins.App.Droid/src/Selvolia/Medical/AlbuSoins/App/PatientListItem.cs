using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A row of the patients lists: a patient, or the header of a day's section.
    /// </summary>
    public class PatientListItem
    {
        public PatientListItem(string _sectionText)
        {
            SectionText = _sectionText;
        }

        public PatientListItem(Patient _patient, DateTime _latestEventDate = default)
        {
            Patient = _patient;
            AvatarImgPath = _patient.GetAvatar(false);
            LatestEventDate = _latestEventDate;
            IsContent = true;
        }

        public Patient Patient { get; }
        public string AvatarImgPath { get; }
        public string SectionText { get; }
        public DateTime LatestEventDate { get; }
        public bool IsContent { get; }
    }
}
