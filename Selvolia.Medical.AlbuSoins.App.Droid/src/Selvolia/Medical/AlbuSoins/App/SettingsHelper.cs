/*
 * Exposes the app's settings as typed static properties, each of which reads and writes
 * SettingsStore under a key equal to its own name, taken through nameof. Renaming such a property
 * therefore changes the key, and values saved under the old name are no longer read. DeviceId is
 * the only getter that writes: it stores a new Guid when it finds Guid.Empty. The last export date
 * is kept per patient, under a key built from the patient's id. HasNetworkVersion never reaches
 * the store and lives only in memory.
 */
using System;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The app's settings, typed, over the settings store (one key per property).
    /// </summary>
    public static class SettingsHelper
    {
        public static Guid UserId
        {
            get
            {
                // The key is the text "UserId", so the stored value stays tied to this property's
                // name.
                return SettingsStore.Get<Guid>(nameof(UserId));
            }
            set
            {
                SettingsStore.Set(nameof(UserId), value);
            }
        }

        /// <summary>
        /// This install's id, made on first use: the server tells devices apart by it in syncs.
        /// </summary>
        public static Guid DeviceId
        {
            get
            {
                // Guid.Empty stands for no id yet. The first read stores a fresh Guid, and later
                // reads find that one, so the id stays the same for as long as the store keeps it.
                if (SettingsStore.Get<Guid>(nameof(DeviceId)) == Guid.Empty)
                {
                    SettingsStore.Set(nameof(DeviceId), Guid.NewGuid());
                }
                // Reads the store again instead of returning the Guid made just above, so the
                // caller gets the value as the store holds it.
                return SettingsStore.Get<Guid>(nameof(DeviceId));
            }
        }

        public static eAppCompteType LoginType
        {
            get
            {
                // The enum goes through the same generic Get and Set as the other values, under
                // the key "LoginType".
                return SettingsStore.Get<eAppCompteType>(nameof(LoginType));
            }
            set
            {
                SettingsStore.Set(nameof(LoginType), value);
            }
        }

        /// <summary>
        /// The login shown again on the login screen when the user asked to be remembered.
        /// </summary>
        public static string RememberedLogin
        {
            get
            {
                return SettingsStore.Get<string>(nameof(RememberedLogin));
            }
            set
            {
                SettingsStore.Set(nameof(RememberedLogin), value);
            }
        }

        public static bool RememberUser
        {
            get
            {
                return SettingsStore.Get<bool>(nameof(RememberUser));
            }
            set
            {
                SettingsStore.Set(nameof(RememberUser), value);
            }
        }

        public static bool DisclaimerAccepted
        {
            get
            {
                return SettingsStore.Get<bool>(nameof(DisclaimerAccepted));
            }
            set
            {
                SettingsStore.Set(nameof(DisclaimerAccepted), value);
            }
        }

        /// <summary>
        /// The paid network version; only the in-app purchase manager sets it, from the store's answer
        /// (asked at each start, never kept in the settings file).
        /// </summary>
        public static bool HasNetworkVersion { get; internal set; }

        /// <summary>
        /// Each of these promotion flags is its own bool key, so setting one leaves the others as
        /// they are.
        /// </summary>
        public static bool SequencesPromShowed
        {
            get
            {
                return SettingsStore.Get<bool>(nameof(SequencesPromShowed));
            }
            set
            {
                SettingsStore.Set(nameof(SequencesPromShowed), value);
            }
        }

        public static bool AlbuSoinsReseauPromShowed
        {
            get
            {
                return SettingsStore.Get<bool>(nameof(AlbuSoinsReseauPromShowed));
            }
            set
            {
                SettingsStore.Set(nameof(AlbuSoinsReseauPromShowed), value);
            }
        }

        public static bool ExportPromShowed
        {
            get
            {
                return SettingsStore.Get<bool>(nameof(ExportPromShowed));
            }
            set
            {
                SettingsStore.Set(nameof(ExportPromShowed), value);
            }
        }

        /// <summary>
        /// When the patient's timeline was last exported; null when never.
        /// </summary>
        public static DateTime? GetLastExportDate(Guid _patientId)
        {
            // The key holds the patient's id in its default text form, for example
            // "LastExportDate_" followed by the 36-character hyphenated Guid. Each patient
            // therefore has a separate entry.
            return SettingsStore.Get<DateTime?>("LastExportDate_" + _patientId);
        }

        public static void SetLastExportDate(Guid _patientId, DateTime _date)
        {
            // The setter takes a non-nullable DateTime, so a date once stored can be replaced but
            // not set back to null through this method.
            SettingsStore.Set("LastExportDate_" + _patientId, _date);
        }

        /// <summary>
        /// The patient a link asked to open; Guid.Empty when none.
        /// </summary>
        public static Guid DeepLinkPatientId
        {
            get
            {
                return SettingsStore.Get<Guid>(nameof(DeepLinkPatientId));
            }
            set
            {
                // Storing Guid.Empty brings the property back to its "no link" meaning, which is
                // how a handled link can be cleared.
                SettingsStore.Set(nameof(DeepLinkPatientId), value);
            }
        }

        /// <summary>
        /// Each tutorial flag is a separate key, so one screen's tutorial state can change without
        /// touching another's.
        /// </summary>
        public static bool TutoPatientsAdd
        {
            get
            {
                return SettingsStore.Get<bool>(nameof(TutoPatientsAdd));
            }
            set
            {
                SettingsStore.Set(nameof(TutoPatientsAdd), value);
            }
        }

        public static bool TutoPatientsTabs
        {
            get
            {
                return SettingsStore.Get<bool>(nameof(TutoPatientsTabs));
            }
            set
            {
                SettingsStore.Set(nameof(TutoPatientsTabs), value);
            }
        }

        public static bool TutoTimelineAdd
        {
            get
            {
                return SettingsStore.Get<bool>(nameof(TutoTimelineAdd));
            }
            set
            {
                SettingsStore.Set(nameof(TutoTimelineAdd), value);
            }
        }

        public static bool TutoTimelinePatient
        {
            get
            {
                return SettingsStore.Get<bool>(nameof(TutoTimelinePatient));
            }
            set
            {
                SettingsStore.Set(nameof(TutoTimelinePatient), value);
            }
        }
    }
}
