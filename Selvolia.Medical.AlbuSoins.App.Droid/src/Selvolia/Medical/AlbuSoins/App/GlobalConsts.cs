using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Fixed values of the app: features it can hide, the sample patient and the edition's name.
    /// </summary>
    public static class GlobalConsts
    {
        /// <summary>
        /// Hides routine (sequence) creation on the timeline.
        /// </summary>
        public static readonly bool DisableSequence = false;

        /// <summary>
        /// Hides patient deletion and event date changes.
        /// </summary>
        public static readonly bool RestrictForAAAndDate = false;

        /// <summary>
        /// The sample patient shipped with the app, read-only.
        /// </summary>
        public static readonly Guid PatientSampleId = new Guid("00000000-0000-0000-0000-000000000001");

        /// <summary>
        /// The edition's name, as shown in texts.
        /// </summary>
        public static string SoftwareName
        {
            get
            {
                return Factory.Singleton.SoftwareMark.ToString();
            }
        }
    }
}
