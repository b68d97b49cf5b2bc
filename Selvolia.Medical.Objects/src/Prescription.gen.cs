/*
 * Defines the Prescription record as it is stored in a SQLite table, and the field-by-field logic
 * that keeps two in-memory copies of one record in step. Scalar properties become table columns.
 * The Id, stamp and navigation properties are ignored by SQLite: the first group forwards to the
 * stored columns, and the navigation properties hold related objects in memory. The copy
 * constructor duplicates the scalar fields. InitWith takes over differing fields from another
 * instance and reports whether anything changed. Merge settles each field from a historical, an
 * updated and an edited copy, and IsSame compares two instances. These methods walk the columns
 * one at a time, so a new column must be added to each of them by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Selvolia.Medical.Objects
{
    using Selvolia.Data.Entity;
    using System.ComponentModel.DataAnnotations;

#pragma warning disable 1591

    /// <summary>
    /// The table attribute maps this class onto a SQLite table named "Prescription". Each public
    /// property without IgnoreAttribute becomes a column, so the columns are exactly the properties
    /// in the Primitive Properties region that carry no ignore marker. Everything marked ignored is
    /// computed or held only in memory and is not read back from the table.
    /// </summary>
    [global::SQLite.TableAttribute("Prescription")]
    public class Prescription : AlbusAirMobileObject<Prescription>
    {
        #region Primitive Properties

        /// <summary>
        /// Id maps onto PrescriptionId and is ignored by SQLite, so the column is stored only once.
        /// </summary>
        [global::SQLite.IgnoreAttribute]
        public override System.Guid Id { get { return PrescriptionId; } set { PrescriptionId = value; } }


        /// <summary>
        /// TimeStampDatas, TimeStamp and UserStamp are likewise kept only as views over the
        /// Prescription stamp columns.
        /// </summary>
        [global::SQLite.IgnoreAttribute]
        public override byte[] TimeStampDatas { get { return PrescriptionTs; } set { PrescriptionTs = value; } }


        /// <summary>
        /// Writing TimeStamp writes PrescriptionDt. A value set through the base class therefore
        /// takes part in the whole-second comparison in InitWith and IsSame.
        /// </summary>
        [global::SQLite.IgnoreAttribute]
        public override System.DateTime TimeStamp { get { return PrescriptionDt; } set { PrescriptionDt = value; } }


        [global::SQLite.IgnoreAttribute]
        public override System.Guid UserStamp { get { return PrescriptionUs; } set { PrescriptionUs = value; } }


        /// <summary>
        /// There is no setter, so every instance reports the Prescription type whatever it was
        /// loaded from. Because the property is ignored, no column stores it.
        /// </summary>
        [global::SQLite.IgnoreAttribute]
        public override eMedicalType MedicalType { get { return eMedicalType.Prescription; } }


        /// <summary>
        /// Always true: every record of this type is treated as holding health data.
        /// </summary>
        [global::SQLite.IgnoreAttribute]
        public override bool ContainsHealthData { get { return true; } }


        /// <summary>
        /// This is the stored identity column behind Id. The copy constructor copies it
        /// unconditionally, while InitWith and IsSame look at it only when
        /// _includeMedicalProperties is set, and Merge never touches it.
        /// </summary>
        public System.Guid PrescriptionId { get; set; }

        /// <summary>
        /// A nullable link to another prescription. Null and Guid.Empty are different values here,
        /// so a record holding null and one holding an empty Guid count as different in InitWith,
        /// IsSame and Merge.
        /// </summary>
        public Nullable<System.Guid> OriginalPrescriptionId { get; set; }
        /// <summary>
        /// A byte array stored in a single column. Every method in this class compares it by
        /// content with SequenceEqual after checking for null, but assigns it by reference, so two
        /// records can end up holding the same array instance.
        /// </summary>
        public byte[] PrescriptionTs { get; set; }

        /// <summary>
        /// InitWith treats Guid.Empty in an incoming record as carrying no user and keeps the local
        /// value. IsSame and the copy constructor do not make that exception.
        /// </summary>
        public System.Guid PrescriptionUs { get; set; }

        /// <summary>
        /// The write time of the record. InitWith and IsSame strip its millisecond part before
        /// comparing, but they store the incoming value whole.
        /// </summary>
        public System.DateTime PrescriptionDt { get; set; }

        /// <summary>
        /// A non-nullable id that is kept in step with the Patient reference through
        /// NavigationProperties. InitWith copies it whenever it differs, even when the incoming
        /// value is Guid.Empty.
        /// </summary>
        public System.Guid PatientId { get; set; }

        public System.Guid AmoSupportId { get; set; }

        /// <summary>
        /// Unlike AmoSupportId this id is nullable, so a prescription can exist with no linked
        /// record of this kind. Null against any value, including Guid.Empty, counts as a
        /// difference everywhere in this class.
        /// </summary>
        public Nullable<System.Guid> AmcSupportId { get; set; }

        public Nullable<System.Guid> TreatmentWorkAccidentId { get; set; }

        public Nullable<System.Guid> PrescriberId { get; set; }

        /// <summary>
        /// Enum fields such as this one are compared by their underlying value with == and are
        /// copied directly.
        /// </summary>
        public eSecureType SecureType { get; set; }

        /// <summary>
        /// Nullable, so a prescription may carry no date. InitWith and IsSame compare it at
        /// whole-second precision, while Merge compares it at full precision.
        /// </summary>
        public Nullable<System.DateTime> PrescriptionDate { get; set; }

        public eRightsSupportType AmcSupportSourceType { get; set; }

        /// <summary>
        /// A three-state flag: null, false and true are all distinct. For example, null against
        /// false is reported as a change by InitWith and as a difference by IsSame.
        /// </summary>
        public Nullable<bool> IsolatedCare { get; set; }

        /// <summary>
        /// The plain bool columns from here on each get their own compare-and-copy step in
        /// InitWith, their own three-way step in Merge and their own check in IsSame. A new flag
        /// left out of any of these is silently ignored by that operation.
        /// </summary>
        public bool TreatmentToRenew { get; set; }

        public bool TreatmentToRenewAsked { get; set; }

        public bool TreatmentRenewed { get; set; }

        public bool SncfPrescriber { get; set; }

        public bool SncfPrescriberAsked { get; set; }

        public bool AldForcing { get; set; }

        public bool AmoRightsForcing { get; set; }

        public bool AmoRightsForcingAsked { get; set; }

        public bool AmcRightsForcing { get; set; }

        public bool AmcRightsForcingAsked { get; set; }

        public bool AmoPayingThird { get; set; }

        public bool AmcPayingThird { get; set; }

        public bool PreventionFlag { get; set; }

        /// <summary>
        /// The constructor sets this string to an empty string. A copied or merged value, however,
        /// can be null if the source held null.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PreventionQualifier { get; set; }

        public bool PrescriptionAld { get; set; }

        public bool PrescriptionAldAsked { get; set; }

        public bool SpecificExemption { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SpecificExemptionCode { get; set; }

        /// <summary>
        /// An enum compared and merged by value like SecureType.
        /// </summary>
        public eRiskType RiskType { get; set; }

        /// <summary>
        /// Like PrescriptionDate: nullable, and compared at whole-second precision in InitWith and
        /// IsSame.
        /// </summary>
        public Nullable<System.DateTime> PrivacyAccidentDate { get; set; }

        public Nullable<System.DateTime> MaternityDate { get; set; }

        public bool CheckBeforeInvoicing { get; set; }

        /// <summary>
        /// The constructor does not set this string, so it starts as null on a new record, whereas
        /// the two other string columns start empty. Null and an empty string compare as different.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CheckComment { get; set; }

        /// <summary>
        /// A nullable link to another prescription that has no entry in NavigationProperties, so no
        /// reference property is kept in step with it automatically.
        /// </summary>
        public Nullable<System.Guid> PrescriptionSourceId { get; set; }

        /// <summary>
        /// Kept in step with the PathologyHistory reference through NavigationProperties.
        /// </summary>
        public Nullable<System.Guid> PathologyHistoryId { get; set; }

        /// <summary>
        /// Another three-state flag. Null, false and true are handled as distinct values in every
        /// comparison.
        /// </summary>
        public Nullable<bool> UseVitaleCoverage { get; set; }

        /// <summary>
        /// A second link to an AmcSupport record, separate from AmcSupportId. It has its own
        /// reference property, ADRiAmcSupport, and its own entry in NavigationProperties, so the
        /// two links can point to different records.
        /// </summary>
        public Nullable<System.Guid> ADRiAmcSupportId { get; set; }

        public bool IsParallelPrescriptionHadAuthorized { get; set; }

        public Nullable<bool> IgnoreADRiDatas { get; set; }


        /// <summary>
        /// An enum column that InitWith, Merge and IsSame handle like any other scalar column, with
        /// no special rule for particular states.
        /// </summary>
        public ePrescriptionState State { get; set; }

        /// <summary>
        /// Checked and merged last among the flags, just before OriginalPrescriptionId.
        /// </summary>
        public bool IsRemoteInspection { get; set; }

        #endregion
        #region Navigation Properties

        /// <summary>
        /// The reference properties are ignored by SQLite, so only their ids reach the table. The
        /// objects themselves exist only in memory, and they are null until something assigns them,
        /// since neither constructor sets them.
        /// </summary>
        [global::SQLite.IgnoreAttribute]
        public AmcSupport AmcSupport { get; set; }

        [global::SQLite.IgnoreAttribute]
        public AmoSupport AmoSupport { get; set; }

        [global::SQLite.IgnoreAttribute]
        public Patient Patient { get; set; }

        [global::SQLite.IgnoreAttribute]
        public Prescriber Prescriber { get; set; }

        [global::SQLite.IgnoreAttribute]
        public TreatmentWorkAccident TreatmentWorkAccident { get; set; }

        /// <summary>
        /// The setter is private, so these sets are replaced only within this class, through the
        /// constructor or InitWith.
        /// </summary>
        [global::SQLite.IgnoreAttribute]
        public ICollection<Treatment> Treatments { get; private set; }

        /// <summary>
        /// CopyPrescription and SourcePrescription hold other instances of this same class. The
        /// copy constructor does not copy them, and InitWith takes them over only as shared
        /// references.
        /// </summary>
        [global::SQLite.IgnoreAttribute]
        public ICollection<Prescription> CopyPrescription { get; private set; }

        [global::SQLite.IgnoreAttribute]
        public ICollection<Prescription> SourcePrescription { get; private set; }

        [global::SQLite.IgnoreAttribute]
        public PathologyHistory PathologyHistory { get; set; }

        /// <summary>
        /// Dsis and RdvAssociations follow the same pattern as Treatments: a private setter, an
        /// empty set at construction, and replacement only by InitWith.
        /// </summary>
        [global::SQLite.IgnoreAttribute]
        public ICollection<Dsi> Dsis { get; private set; }

        [global::SQLite.IgnoreAttribute]
        public AmcSupport ADRiAmcSupport { get; set; }

        [global::SQLite.IgnoreAttribute]
        public ICollection<RdvAssociation> RdvAssociations { get; private set; }

        /// <summary>
        /// Lists every child collection for the base class. A collection added to this class must
        /// also be added here, or the base class will not see it.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // A new array is built on every read from the current collection references. After
                // InitWith replaces a collection, the next read therefore returns the new set and
                // not the one that existed before.
                return new IEnumerable<IStructuredEntity>[] { Treatments, CopyPrescription, SourcePrescription, Dsis, RdvAssociations };
            }
        }

        /// <summary>
        /// Each entry ties a navigation property to its setter, its getter and the setter of its id
        /// field. When a reference is set, its foreign key can be updated along with it.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // A new array is built on every read, and each lambda captures this instance. A
                // setter given an entity of the wrong type fails at its cast with an
                // InvalidCastException. There are seven entries, one for each single-object
                // navigation property declared above.
                return new NavigationProperty[]
                {
                    new NavigationProperty(e => AmcSupport = (AmcSupport)e, () => AmcSupport, id => AmcSupportId = id),
                    new NavigationProperty(e => AmoSupport = (AmoSupport)e, () => AmoSupport, id => AmoSupportId = id),
                    new NavigationProperty(e => Patient = (Patient)e, () => Patient, id => PatientId = id),
                    new NavigationProperty(e => Prescriber = (Prescriber)e, () => Prescriber, id => PrescriberId = id),
                    new NavigationProperty(e => TreatmentWorkAccident = (TreatmentWorkAccident)e, () => TreatmentWorkAccident, id => TreatmentWorkAccidentId = id),
                    new NavigationProperty(e => PathologyHistory = (PathologyHistory)e, () => PathologyHistory, id => PathologyHistoryId = id),
                    new NavigationProperty(e => ADRiAmcSupport = (AmcSupport)e, () => ADRiAmcSupport, id => ADRiAmcSupportId = id)
                };
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// The two string fields start out empty rather than null, and every collection starts as
        /// an empty set. Code that walks the collections can therefore rely on them never being
        /// null after construction.
        /// </summary>
        public Prescription()
        {
            // Left empty, not null, so that a new record compares equal to a stored one holding an
            // empty string. The DisplayFormat attribute on these fields keeps empty strings from
            // being turned into null.
            PreventionQualifier = "";
            // The constructor leaves CheckComment unset, so it stays null until something assigns
            // it.
            SpecificExemptionCode = "";
            // Every collection is a HashSet. Adding an item the set already holds, as judged by
            // the element type's Equals and GetHashCode, leaves the set unchanged.
            Treatments = new HashSet<Treatment>();
            CopyPrescription = new HashSet<Prescription>();
            SourcePrescription = new HashSet<Prescription>();
            Dsis = new HashSet<Dsi>();
            RdvAssociations = new HashSet<RdvAssociation>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Copy constructor. It copies the scalar fields, including the id and the stamps, but not
        /// the navigation properties. The collections start out as new empty sets from this().
        /// </summary>
        public Prescription(Prescription _rhs) : this()
        {
            // The copy keeps the source's identity, so both instances describe the same stored
            // row.
            PrescriptionId = _rhs.PrescriptionId;
            // On a new instance PrescriptionTs is always null here, so this test reduces to
            // copying _rhs.PrescriptionTs whenever it is not null. The array reference is shared
            // with _rhs and not duplicated, so writing into its bytes affects both records.
            if ((PrescriptionTs == null && _rhs.PrescriptionTs != null) || (PrescriptionTs != null && _rhs.PrescriptionTs == null)) {
                PrescriptionTs = _rhs.PrescriptionTs;
            } else if ((_rhs.PrescriptionTs != null && PrescriptionTs != null && ! PrescriptionTs.SequenceEqual(_rhs.PrescriptionTs))) {
                PrescriptionTs = _rhs.PrescriptionTs;
            }
            // Unlike InitWith, the copy constructor copies the user stamp even when it is
            // Guid.Empty.
            PrescriptionUs = _rhs.PrescriptionUs;
            PrescriptionDt = _rhs.PrescriptionDt;
            // Guids, enums, bools and nullable values are value types, so these assignments give
            // the copy its own values, and later edits on either instance do not affect the other.
            PatientId = _rhs.PatientId;
            AmoSupportId = _rhs.AmoSupportId;
            AmcSupportId = _rhs.AmcSupportId;
            TreatmentWorkAccidentId = _rhs.TreatmentWorkAccidentId;
            PrescriberId = _rhs.PrescriberId;
            SecureType = _rhs.SecureType;
            PrescriptionDate = _rhs.PrescriptionDate;
            AmcSupportSourceType = _rhs.AmcSupportSourceType;
            IsolatedCare = _rhs.IsolatedCare;
            TreatmentToRenew = _rhs.TreatmentToRenew;
            TreatmentToRenewAsked = _rhs.TreatmentToRenewAsked;
            TreatmentRenewed = _rhs.TreatmentRenewed;
            SncfPrescriber = _rhs.SncfPrescriber;
            SncfPrescriberAsked = _rhs.SncfPrescriberAsked;
            AldForcing = _rhs.AldForcing;
            AmoRightsForcing = _rhs.AmoRightsForcing;
            AmoRightsForcingAsked = _rhs.AmoRightsForcingAsked;
            AmcRightsForcing = _rhs.AmcRightsForcing;
            AmcRightsForcingAsked = _rhs.AmcRightsForcingAsked;
            AmoPayingThird = _rhs.AmoPayingThird;
            AmcPayingThird = _rhs.AmcPayingThird;
            PreventionFlag = _rhs.PreventionFlag;
            // Strings are shared by reference, but because .NET strings are immutable, later edits
            // to either record cannot affect the other.
            PreventionQualifier = _rhs.PreventionQualifier;
            PrescriptionAld = _rhs.PrescriptionAld;
            PrescriptionAldAsked = _rhs.PrescriptionAldAsked;
            SpecificExemption = _rhs.SpecificExemption;
            SpecificExemptionCode = _rhs.SpecificExemptionCode;
            RiskType = _rhs.RiskType;
            PrivacyAccidentDate = _rhs.PrivacyAccidentDate;
            MaternityDate = _rhs.MaternityDate;
            CheckBeforeInvoicing = _rhs.CheckBeforeInvoicing;
            // CheckComment is copied as is, so a null in the source stays null in the copy even
            // though the other two strings start out empty.
            CheckComment = _rhs.CheckComment;
            PrescriptionSourceId = _rhs.PrescriptionSourceId;
            PathologyHistoryId = _rhs.PathologyHistoryId;
            UseVitaleCoverage = _rhs.UseVitaleCoverage;
            ADRiAmcSupportId = _rhs.ADRiAmcSupportId;
            IsParallelPrescriptionHadAuthorized = _rhs.IsParallelPrescriptionHadAuthorized;
            IgnoreADRiDatas = _rhs.IgnoreADRiDatas;
            State = _rhs.State;
            IsRemoteInspection = _rhs.IsRemoteInspection;
            // OriginalPrescriptionId comes last here, but every step is an independent assignment,
            // so the order has no effect.
            OriginalPrescriptionId = _rhs.OriginalPrescriptionId;
        }

        /// <summary>
        /// Copies each field of _rhs that differs and returns true if anything changed. The result
        /// includes whatever the base class reports, so a change found there alone is enough to
        /// return true.
        /// </summary>
        protected override bool InitWith(Prescription _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base fields are settled before this class's fields. changed starts out as the
            // base result and can only move from false to true after that.
            bool changed = base.InitWith(_rhs
                                        ,_includeNavigationProperties 
                                        ,_includeMedicalProperties
                                        ,_includeTimeStampChanges);

            // Identity and stamp fields are taken over only when _includeMedicalProperties is set.
            // All fields below this block are compared and copied every time.
            if( _includeMedicalProperties)
            {
                // Changing PrescriptionId also changes Id, because Id reads and writes this
                // property.
                if (PrescriptionId != _rhs.PrescriptionId)
                {
                    // Changing the identity reports a change.
                    PrescriptionId = _rhs.PrescriptionId;
                    changed = true;
                }
                // The byte stamps are compared by content and not by reference. Two arrays holding
                // the same bytes therefore count as equal, and the null check comes first because
                // SequenceEqual cannot be called on a null array.
                if ((PrescriptionTs == null && _rhs.PrescriptionTs != null) || (PrescriptionTs != null && _rhs.PrescriptionTs == null)) {
                    PrescriptionTs = _rhs.PrescriptionTs;
                    // A timestamp difference alone reports a change only when
                    // _includeTimeStampChanges is set. The bytes are taken over either way, so the
                    // record follows the source even when the caller does not want a refresh of
                    // the stamp to count as an edit.
                    changed |= _includeTimeStampChanges;
                } else if ((_rhs.PrescriptionTs != null && PrescriptionTs != null && ! PrescriptionTs.SequenceEqual(_rhs.PrescriptionTs))) {
                    PrescriptionTs = _rhs.PrescriptionTs;
                    changed |= _includeTimeStampChanges;
                }
                // An empty incoming user stamp never overwrites the local one. Without the second
                // test, a source record that carries no user would blank out the stamp this record
                // already holds.
                if (PrescriptionUs != _rhs.PrescriptionUs && _rhs.PrescriptionUs != System.Guid.Empty)
                {
                    PrescriptionUs = _rhs.PrescriptionUs;
                    changed = true;
                }
                // PrescriptionDt is compared with its milliseconds removed, so two stamps that
                // differ only below the second count as equal and do not flag a change. For
                // example 10:15:30.250 and 10:15:30.900 both reduce to 10:15:30.000. A difference
                // of a whole second or more is still seen, and in that case the incoming value is
                // kept with its own milliseconds.
                if (PrescriptionDt.AddMilliseconds(-PrescriptionDt.Millisecond) != _rhs.PrescriptionDt.AddMilliseconds(-_rhs.PrescriptionDt.Millisecond))
                {
                    PrescriptionDt = _rhs.PrescriptionDt;
                    changed = true;
                }
            }

            // Unlike PrescriptionUs, an incoming Guid.Empty is copied here and reported as a
            // change.
            if (PatientId != _rhs.PatientId)
            {
                PatientId = _rhs.PatientId;
                changed = true;
            }
            if (AmoSupportId != _rhs.AmoSupportId)
            {
                AmoSupportId = _rhs.AmoSupportId;
                changed = true;
            }
            // Nullable Guid comparison: null against null is equal, and null against any value,
            // including Guid.Empty, differs.
            if (AmcSupportId != _rhs.AmcSupportId)
            {
                AmcSupportId = _rhs.AmcSupportId;
                changed = true;
            }
            if (TreatmentWorkAccidentId != _rhs.TreatmentWorkAccidentId)
            {
                TreatmentWorkAccidentId = _rhs.TreatmentWorkAccidentId;
                changed = true;
            }
            if (PrescriberId != _rhs.PrescriberId)
            {
                PrescriberId = _rhs.PrescriberId;
                changed = true;
            }
            // Enums are compared by value. Changing SecureType from one member to another reports
            // a change even if both map to the same behaviour elsewhere.
            if (SecureType != _rhs.SecureType)
            {
                SecureType = _rhs.SecureType;
                changed = true;
            }
            // Nullable dates are reduced to whole seconds only when they hold a value. Null stays
            // null, so null against null counts as equal and null against any date counts as a
            // change.
            if ((PrescriptionDate.HasValue ? (Nullable<System.DateTime>)PrescriptionDate.Value.AddMilliseconds(-PrescriptionDate.Value.Millisecond) : default(System.DateTime?)) != (_rhs.PrescriptionDate.HasValue ? (Nullable<System.DateTime>)_rhs.PrescriptionDate.Value.AddMilliseconds(-_rhs.PrescriptionDate.Value.Millisecond) : default(System.DateTime?)))
            {
                // The stored date keeps the incoming milliseconds. If 10:15:30.250 was compared
                // with 10:15:31.100, the record now holds 10:15:31.100, and not the
                // second-truncated value.
                PrescriptionDate = _rhs.PrescriptionDate;
                changed = true;
            }
            if (AmcSupportSourceType != _rhs.AmcSupportSourceType)
            {
                AmcSupportSourceType = _rhs.AmcSupportSourceType;
                changed = true;
            }
            // Example: with the local value null and the incoming value false, the two nullable
            // values differ, so false is copied and a change is reported.
            if (IsolatedCare != _rhs.IsolatedCare)
            {
                IsolatedCare = _rhs.IsolatedCare;
                changed = true;
            }
            // Each bool flag from here on follows the same pattern. Only a flag whose value
            // actually differs is written, so equal values leave changed untouched.
            if (TreatmentToRenew != _rhs.TreatmentToRenew)
            {
                TreatmentToRenew = _rhs.TreatmentToRenew;
                changed = true;
            }
            if (TreatmentToRenewAsked != _rhs.TreatmentToRenewAsked)
            {
                TreatmentToRenewAsked = _rhs.TreatmentToRenewAsked;
                changed = true;
            }
            if (TreatmentRenewed != _rhs.TreatmentRenewed)
            {
                TreatmentRenewed = _rhs.TreatmentRenewed;
                changed = true;
            }
            if (SncfPrescriber != _rhs.SncfPrescriber)
            {
                SncfPrescriber = _rhs.SncfPrescriber;
                changed = true;
            }
            if (SncfPrescriberAsked != _rhs.SncfPrescriberAsked)
            {
                SncfPrescriberAsked = _rhs.SncfPrescriberAsked;
                changed = true;
            }
            if (AldForcing != _rhs.AldForcing)
            {
                AldForcing = _rhs.AldForcing;
                changed = true;
            }
            if (AmoRightsForcing != _rhs.AmoRightsForcing)
            {
                AmoRightsForcing = _rhs.AmoRightsForcing;
                changed = true;
            }
            if (AmoRightsForcingAsked != _rhs.AmoRightsForcingAsked)
            {
                AmoRightsForcingAsked = _rhs.AmoRightsForcingAsked;
                changed = true;
            }
            if (AmcRightsForcing != _rhs.AmcRightsForcing)
            {
                AmcRightsForcing = _rhs.AmcRightsForcing;
                changed = true;
            }
            if (AmcRightsForcingAsked != _rhs.AmcRightsForcingAsked)
            {
                AmcRightsForcingAsked = _rhs.AmcRightsForcingAsked;
                changed = true;
            }
            if (AmoPayingThird != _rhs.AmoPayingThird)
            {
                AmoPayingThird = _rhs.AmoPayingThird;
                changed = true;
            }
            if (AmcPayingThird != _rhs.AmcPayingThird)
            {
                AmcPayingThird = _rhs.AmcPayingThird;
                changed = true;
            }
            if (PreventionFlag != _rhs.PreventionFlag)
            {
                PreventionFlag = _rhs.PreventionFlag;
                changed = true;
            }
            // String == is an ordinal, case-sensitive comparison. For example, "ab" against "AB"
            // is reported as a change, and so is null against an empty string.
            if (PreventionQualifier != _rhs.PreventionQualifier)
            {
                PreventionQualifier = _rhs.PreventionQualifier;
                changed = true;
            }
            if (PrescriptionAld != _rhs.PrescriptionAld)
            {
                PrescriptionAld = _rhs.PrescriptionAld;
                changed = true;
            }
            if (PrescriptionAldAsked != _rhs.PrescriptionAldAsked)
            {
                PrescriptionAldAsked = _rhs.PrescriptionAldAsked;
                changed = true;
            }
            if (SpecificExemption != _rhs.SpecificExemption)
            {
                SpecificExemption = _rhs.SpecificExemption;
                changed = true;
            }
            if (SpecificExemptionCode != _rhs.SpecificExemptionCode)
            {
                SpecificExemptionCode = _rhs.SpecificExemptionCode;
                changed = true;
            }
            if (RiskType != _rhs.RiskType)
            {
                RiskType = _rhs.RiskType;
                changed = true;
            }
            // Same rule as PrescriptionDate: milliseconds are ignored, and null differs from any
            // set date.
            if ((PrivacyAccidentDate.HasValue ? (Nullable<System.DateTime>)PrivacyAccidentDate.Value.AddMilliseconds(-PrivacyAccidentDate.Value.Millisecond) : default(System.DateTime?)) != (_rhs.PrivacyAccidentDate.HasValue ? (Nullable<System.DateTime>)_rhs.PrivacyAccidentDate.Value.AddMilliseconds(-_rhs.PrivacyAccidentDate.Value.Millisecond) : default(System.DateTime?)))
            {
                PrivacyAccidentDate = _rhs.PrivacyAccidentDate;
                changed = true;
            }
            // Same rule as PrescriptionDate: milliseconds are ignored, and null differs from any
            // set date.
            if ((MaternityDate.HasValue ? (Nullable<System.DateTime>)MaternityDate.Value.AddMilliseconds(-MaternityDate.Value.Millisecond) : default(System.DateTime?)) != (_rhs.MaternityDate.HasValue ? (Nullable<System.DateTime>)_rhs.MaternityDate.Value.AddMilliseconds(-_rhs.MaternityDate.Value.Millisecond) : default(System.DateTime?)))
            {
                MaternityDate = _rhs.MaternityDate;
                changed = true;
            }
            if (CheckBeforeInvoicing != _rhs.CheckBeforeInvoicing)
            {
                CheckBeforeInvoicing = _rhs.CheckBeforeInvoicing;
                changed = true;
            }
            // CheckComment can be null on either side. Null against null counts as equal, and null
            // against an empty string as a change.
            if (CheckComment != _rhs.CheckComment)
            {
                CheckComment = _rhs.CheckComment;
                changed = true;
            }
            if (PrescriptionSourceId != _rhs.PrescriptionSourceId)
            {
                PrescriptionSourceId = _rhs.PrescriptionSourceId;
                changed = true;
            }
            if (PathologyHistoryId != _rhs.PathologyHistoryId)
            {
                PathologyHistoryId = _rhs.PathologyHistoryId;
                changed = true;
            }
            if (UseVitaleCoverage != _rhs.UseVitaleCoverage)
            {
                UseVitaleCoverage = _rhs.UseVitaleCoverage;
                changed = true;
            }
            if (ADRiAmcSupportId != _rhs.ADRiAmcSupportId)
            {
                ADRiAmcSupportId = _rhs.ADRiAmcSupportId;
                changed = true;
            }
            if (IsParallelPrescriptionHadAuthorized != _rhs.IsParallelPrescriptionHadAuthorized)
            {
                IsParallelPrescriptionHadAuthorized = _rhs.IsParallelPrescriptionHadAuthorized;
                changed = true;
            }
            // A nullable bool compared with the same three-state rule as IsolatedCare.
            if (IgnoreADRiDatas != _rhs.IgnoreADRiDatas)
            {
                IgnoreADRiDatas = _rhs.IgnoreADRiDatas;
                changed = true;
            }
            if (State != _rhs.State)
            {
                State = _rhs.State;
                changed = true;
            }
            if (IsRemoteInspection != _rhs.IsRemoteInspection)
            {
                IsRemoteInspection = _rhs.IsRemoteInspection;
                changed = true;
            }
            // OriginalPrescriptionId is the last scalar column handled. It is taken over whatever
            // _includeMedicalProperties says, unlike PrescriptionId.
            if (OriginalPrescriptionId != _rhs.OriginalPrescriptionId)
            {
                OriginalPrescriptionId = _rhs.OriginalPrescriptionId;
                changed = true;
            }



            // Taking over navigation always reports a change, even when the references are already
            // identical. The collections are taken by reference, so after this call both records
            // share the same sets.
            if (_includeNavigationProperties)
            {
                // changed is set before any reference is compared, so the return value is true
                // even if every reference below is already the same object.
                changed = true;
                AmcSupport = _rhs.AmcSupport;
                AmoSupport = _rhs.AmoSupport;
                Patient = _rhs.Patient;
                Prescriber = _rhs.Prescriber;
                TreatmentWorkAccident = _rhs.TreatmentWorkAccident;
                // The private setters allow this reassignment. Afterwards, adding a treatment
                // through either record changes the set that both records hold.
                Treatments = _rhs.Treatments;
                CopyPrescription = _rhs.CopyPrescription;
                SourcePrescription = _rhs.SourcePrescription;
                PathologyHistory = _rhs.PathologyHistory;
                Dsis = _rhs.Dsis;
                ADRiAmcSupport = _rhs.ADRiAmcSupport;
                RdvAssociations = _rhs.RdvAssociations;
            }
            // The result includes the base class result, every field that differed, timestamp
            // differences only when _includeTimeStampChanges is set, and unconditionally true when
            // navigation was taken over.
            return changed;
        }

        /// <summary>
        /// Three-way merge of every field. If the edited copy changed a field from the historical
        /// value and the updated copy did not, the edit is kept. In every other case the updated
        /// value wins, including when both sides changed the same field. For example, with history
        /// A, updated A and edited B the result is B, but with history A, updated C and edited B
        /// the result is C. PrescriptionId, the stamps and the navigation properties are not merged
        /// here.
        /// </summary>
        protected override void Merge(Prescription _historycalEntity, Prescription _updatedEntity, Prescription _editedEntity)
        {
            // The base class merges its own fields first; the fields of this class are settled
            // afterwards.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Edited wins only when it alone moved away from the historical value; otherwise the
            // updated value is taken.
            if (_historycalEntity.PatientId != _editedEntity.PatientId)
            {
                // Example with ids H, U and E: if history is H, updated is H and edited is E, the
                // result is E. If history is H, updated is U and edited is E, the result is U. If
                // edited is still H, the result is U whatever it holds. This instance's own
                // earlier value never enters the choice; every branch writes the field.
                if (_historycalEntity.PatientId == _updatedEntity.PatientId)
                    PatientId = _editedEntity.PatientId;
                else
                    PatientId = _updatedEntity.PatientId;
            }
            else
                PatientId = _updatedEntity.PatientId;
            // The same rule applies to each field below. Edited is taken only when it differs from
            // history and updated equals history; in every other case updated is taken.
            if (_historycalEntity.AmoSupportId != _editedEntity.AmoSupportId)
            {
                if (_historycalEntity.AmoSupportId == _updatedEntity.AmoSupportId)
                    AmoSupportId = _editedEntity.AmoSupportId;
                else
                    AmoSupportId = _updatedEntity.AmoSupportId;
            }
            else
                AmoSupportId = _updatedEntity.AmoSupportId;
            if (_historycalEntity.AmcSupportId != _editedEntity.AmcSupportId)
            {
                if (_historycalEntity.AmcSupportId == _updatedEntity.AmcSupportId)
                    AmcSupportId = _editedEntity.AmcSupportId;
                else
                    AmcSupportId = _updatedEntity.AmcSupportId;
            }
            else
                AmcSupportId = _updatedEntity.AmcSupportId;
            if (_historycalEntity.TreatmentWorkAccidentId != _editedEntity.TreatmentWorkAccidentId)
            {
                if (_historycalEntity.TreatmentWorkAccidentId == _updatedEntity.TreatmentWorkAccidentId)
                    TreatmentWorkAccidentId = _editedEntity.TreatmentWorkAccidentId;
                else
                    TreatmentWorkAccidentId = _updatedEntity.TreatmentWorkAccidentId;
            }
            else
                TreatmentWorkAccidentId = _updatedEntity.TreatmentWorkAccidentId;
            if (_historycalEntity.PrescriberId != _editedEntity.PrescriberId)
            {
                if (_historycalEntity.PrescriberId == _updatedEntity.PrescriberId)
                    PrescriberId = _editedEntity.PrescriberId;
                else
                    PrescriberId = _updatedEntity.PrescriberId;
            }
            else
                PrescriberId = _updatedEntity.PrescriberId;
            // Enums use the same rule. If both updated and edited chose the same new value, that
            // value comes from updated and the outcome is the same either way.
            if (_historycalEntity.SecureType != _editedEntity.SecureType)
            {
                if (_historycalEntity.SecureType == _updatedEntity.SecureType)
                    SecureType = _editedEntity.SecureType;
                else
                    SecureType = _updatedEntity.SecureType;
            }
            else
                SecureType = _updatedEntity.SecureType;
            // Merge compares dates with full precision, milliseconds included, unlike InitWith and
            // IsSame. Two dates that differ only in milliseconds therefore count as an edit in
            // this method.
            if (_historycalEntity.PrescriptionDate != _editedEntity.PrescriptionDate)
            {
                if (_historycalEntity.PrescriptionDate == _updatedEntity.PrescriptionDate)
                    PrescriptionDate = _editedEntity.PrescriptionDate;
                else
                    PrescriptionDate = _updatedEntity.PrescriptionDate;
            }
            else
                PrescriptionDate = _updatedEntity.PrescriptionDate;
            if (_historycalEntity.AmcSupportSourceType != _editedEntity.AmcSupportSourceType)
            {
                if (_historycalEntity.AmcSupportSourceType == _updatedEntity.AmcSupportSourceType)
                    AmcSupportSourceType = _editedEntity.AmcSupportSourceType;
                else
                    AmcSupportSourceType = _updatedEntity.AmcSupportSourceType;
            }
            else
                AmcSupportSourceType = _updatedEntity.AmcSupportSourceType;
            // Nullable values go through the same rule, with null as a real value. For example,
            // history null, updated null and edited true gives true, while history null, updated
            // false and edited true gives false.
            if (_historycalEntity.IsolatedCare != _editedEntity.IsolatedCare)
            {
                if (_historycalEntity.IsolatedCare == _updatedEntity.IsolatedCare)
                    IsolatedCare = _editedEntity.IsolatedCare;
                else
                    IsolatedCare = _updatedEntity.IsolatedCare;
            }
            else
                IsolatedCare = _updatedEntity.IsolatedCare;
            if (_historycalEntity.TreatmentToRenew != _editedEntity.TreatmentToRenew)
            {
                if (_historycalEntity.TreatmentToRenew == _updatedEntity.TreatmentToRenew)
                    TreatmentToRenew = _editedEntity.TreatmentToRenew;
                else
                    TreatmentToRenew = _updatedEntity.TreatmentToRenew;
            }
            else
                TreatmentToRenew = _updatedEntity.TreatmentToRenew;
            if (_historycalEntity.TreatmentToRenewAsked != _editedEntity.TreatmentToRenewAsked)
            {
                if (_historycalEntity.TreatmentToRenewAsked == _updatedEntity.TreatmentToRenewAsked)
                    TreatmentToRenewAsked = _editedEntity.TreatmentToRenewAsked;
                else
                    TreatmentToRenewAsked = _updatedEntity.TreatmentToRenewAsked;
            }
            else
                TreatmentToRenewAsked = _updatedEntity.TreatmentToRenewAsked;
            if (_historycalEntity.TreatmentRenewed != _editedEntity.TreatmentRenewed)
            {
                if (_historycalEntity.TreatmentRenewed == _updatedEntity.TreatmentRenewed)
                    TreatmentRenewed = _editedEntity.TreatmentRenewed;
                else
                    TreatmentRenewed = _updatedEntity.TreatmentRenewed;
            }
            else
                TreatmentRenewed = _updatedEntity.TreatmentRenewed;
            if (_historycalEntity.SncfPrescriber != _editedEntity.SncfPrescriber)
            {
                if (_historycalEntity.SncfPrescriber == _updatedEntity.SncfPrescriber)
                    SncfPrescriber = _editedEntity.SncfPrescriber;
                else
                    SncfPrescriber = _updatedEntity.SncfPrescriber;
            }
            else
                SncfPrescriber = _updatedEntity.SncfPrescriber;
            if (_historycalEntity.SncfPrescriberAsked != _editedEntity.SncfPrescriberAsked)
            {
                if (_historycalEntity.SncfPrescriberAsked == _updatedEntity.SncfPrescriberAsked)
                    SncfPrescriberAsked = _editedEntity.SncfPrescriberAsked;
                else
                    SncfPrescriberAsked = _updatedEntity.SncfPrescriberAsked;
            }
            else
                SncfPrescriberAsked = _updatedEntity.SncfPrescriberAsked;
            if (_historycalEntity.AldForcing != _editedEntity.AldForcing)
            {
                if (_historycalEntity.AldForcing == _updatedEntity.AldForcing)
                    AldForcing = _editedEntity.AldForcing;
                else
                    AldForcing = _updatedEntity.AldForcing;
            }
            else
                AldForcing = _updatedEntity.AldForcing;
            if (_historycalEntity.AmoRightsForcing != _editedEntity.AmoRightsForcing)
            {
                if (_historycalEntity.AmoRightsForcing == _updatedEntity.AmoRightsForcing)
                    AmoRightsForcing = _editedEntity.AmoRightsForcing;
                else
                    AmoRightsForcing = _updatedEntity.AmoRightsForcing;
            }
            else
                AmoRightsForcing = _updatedEntity.AmoRightsForcing;
            if (_historycalEntity.AmoRightsForcingAsked != _editedEntity.AmoRightsForcingAsked)
            {
                if (_historycalEntity.AmoRightsForcingAsked == _updatedEntity.AmoRightsForcingAsked)
                    AmoRightsForcingAsked = _editedEntity.AmoRightsForcingAsked;
                else
                    AmoRightsForcingAsked = _updatedEntity.AmoRightsForcingAsked;
            }
            else
                AmoRightsForcingAsked = _updatedEntity.AmoRightsForcingAsked;
            if (_historycalEntity.AmcRightsForcing != _editedEntity.AmcRightsForcing)
            {
                if (_historycalEntity.AmcRightsForcing == _updatedEntity.AmcRightsForcing)
                    AmcRightsForcing = _editedEntity.AmcRightsForcing;
                else
                    AmcRightsForcing = _updatedEntity.AmcRightsForcing;
            }
            else
                AmcRightsForcing = _updatedEntity.AmcRightsForcing;
            if (_historycalEntity.AmcRightsForcingAsked != _editedEntity.AmcRightsForcingAsked)
            {
                if (_historycalEntity.AmcRightsForcingAsked == _updatedEntity.AmcRightsForcingAsked)
                    AmcRightsForcingAsked = _editedEntity.AmcRightsForcingAsked;
                else
                    AmcRightsForcingAsked = _updatedEntity.AmcRightsForcingAsked;
            }
            else
                AmcRightsForcingAsked = _updatedEntity.AmcRightsForcingAsked;
            if (_historycalEntity.AmoPayingThird != _editedEntity.AmoPayingThird)
            {
                if (_historycalEntity.AmoPayingThird == _updatedEntity.AmoPayingThird)
                    AmoPayingThird = _editedEntity.AmoPayingThird;
                else
                    AmoPayingThird = _updatedEntity.AmoPayingThird;
            }
            else
                AmoPayingThird = _updatedEntity.AmoPayingThird;
            if (_historycalEntity.AmcPayingThird != _editedEntity.AmcPayingThird)
            {
                if (_historycalEntity.AmcPayingThird == _updatedEntity.AmcPayingThird)
                    AmcPayingThird = _editedEntity.AmcPayingThird;
                else
                    AmcPayingThird = _updatedEntity.AmcPayingThird;
            }
            else
                AmcPayingThird = _updatedEntity.AmcPayingThird;
            if (_historycalEntity.PreventionFlag != _editedEntity.PreventionFlag)
            {
                if (_historycalEntity.PreventionFlag == _updatedEntity.PreventionFlag)
                    PreventionFlag = _editedEntity.PreventionFlag;
                else
                    PreventionFlag = _updatedEntity.PreventionFlag;
            }
            else
                PreventionFlag = _updatedEntity.PreventionFlag;
            // String fields are compared by value with ==, so a null and an empty string count as
            // different.
            if (_historycalEntity.PreventionQualifier != _editedEntity.PreventionQualifier)
            {
                if (_historycalEntity.PreventionQualifier == _updatedEntity.PreventionQualifier)
                    PreventionQualifier = _editedEntity.PreventionQualifier;
                else
                    PreventionQualifier = _updatedEntity.PreventionQualifier;
            }
            else
                PreventionQualifier = _updatedEntity.PreventionQualifier;
            if (_historycalEntity.PrescriptionAld != _editedEntity.PrescriptionAld)
            {
                if (_historycalEntity.PrescriptionAld == _updatedEntity.PrescriptionAld)
                    PrescriptionAld = _editedEntity.PrescriptionAld;
                else
                    PrescriptionAld = _updatedEntity.PrescriptionAld;
            }
            else
                PrescriptionAld = _updatedEntity.PrescriptionAld;
            if (_historycalEntity.PrescriptionAldAsked != _editedEntity.PrescriptionAldAsked)
            {
                if (_historycalEntity.PrescriptionAldAsked == _updatedEntity.PrescriptionAldAsked)
                    PrescriptionAldAsked = _editedEntity.PrescriptionAldAsked;
                else
                    PrescriptionAldAsked = _updatedEntity.PrescriptionAldAsked;
            }
            else
                PrescriptionAldAsked = _updatedEntity.PrescriptionAldAsked;
            if (_historycalEntity.SpecificExemption != _editedEntity.SpecificExemption)
            {
                if (_historycalEntity.SpecificExemption == _updatedEntity.SpecificExemption)
                    SpecificExemption = _editedEntity.SpecificExemption;
                else
                    SpecificExemption = _updatedEntity.SpecificExemption;
            }
            else
                SpecificExemption = _updatedEntity.SpecificExemption;
            // Example with strings: history "", updated "" and edited "X1" gives "X1". History
            // null, updated "" and edited "X1" gives "", because null and "" differ, so updated
            // counts as changed.
            if (_historycalEntity.SpecificExemptionCode != _editedEntity.SpecificExemptionCode)
            {
                if (_historycalEntity.SpecificExemptionCode == _updatedEntity.SpecificExemptionCode)
                    SpecificExemptionCode = _editedEntity.SpecificExemptionCode;
                else
                    SpecificExemptionCode = _updatedEntity.SpecificExemptionCode;
            }
            else
                SpecificExemptionCode = _updatedEntity.SpecificExemptionCode;
            if (_historycalEntity.RiskType != _editedEntity.RiskType)
            {
                if (_historycalEntity.RiskType == _updatedEntity.RiskType)
                    RiskType = _editedEntity.RiskType;
                else
                    RiskType = _updatedEntity.RiskType;
            }
            else
                RiskType = _updatedEntity.RiskType;
            // Full precision applies here too. History 10:00:00.000, updated 10:00:00.400 and
            // edited 11:00:00.000 gives 10:00:00.400, because a difference of milliseconds alone
            // marks the updated side as changed.
            if (_historycalEntity.PrivacyAccidentDate != _editedEntity.PrivacyAccidentDate)
            {
                if (_historycalEntity.PrivacyAccidentDate == _updatedEntity.PrivacyAccidentDate)
                    PrivacyAccidentDate = _editedEntity.PrivacyAccidentDate;
                else
                    PrivacyAccidentDate = _updatedEntity.PrivacyAccidentDate;
            }
            else
                PrivacyAccidentDate = _updatedEntity.PrivacyAccidentDate;
            if (_historycalEntity.MaternityDate != _editedEntity.MaternityDate)
            {
                if (_historycalEntity.MaternityDate == _updatedEntity.MaternityDate)
                    MaternityDate = _editedEntity.MaternityDate;
                else
                    MaternityDate = _updatedEntity.MaternityDate;
            }
            else
                MaternityDate = _updatedEntity.MaternityDate;
            if (_historycalEntity.CheckBeforeInvoicing != _editedEntity.CheckBeforeInvoicing)
            {
                if (_historycalEntity.CheckBeforeInvoicing == _updatedEntity.CheckBeforeInvoicing)
                    CheckBeforeInvoicing = _editedEntity.CheckBeforeInvoicing;
                else
                    CheckBeforeInvoicing = _updatedEntity.CheckBeforeInvoicing;
            }
            else
                CheckBeforeInvoicing = _updatedEntity.CheckBeforeInvoicing;
            // CheckComment can be null in any of the three inputs. Null only equals null, so it
            // behaves as a value of its own.
            if (_historycalEntity.CheckComment != _editedEntity.CheckComment)
            {
                if (_historycalEntity.CheckComment == _updatedEntity.CheckComment)
                    CheckComment = _editedEntity.CheckComment;
                else
                    CheckComment = _updatedEntity.CheckComment;
            }
            else
                CheckComment = _updatedEntity.CheckComment;
            if (_historycalEntity.PrescriptionSourceId != _editedEntity.PrescriptionSourceId)
            {
                if (_historycalEntity.PrescriptionSourceId == _updatedEntity.PrescriptionSourceId)
                    PrescriptionSourceId = _editedEntity.PrescriptionSourceId;
                else
                    PrescriptionSourceId = _updatedEntity.PrescriptionSourceId;
            }
            else
                PrescriptionSourceId = _updatedEntity.PrescriptionSourceId;
            if (_historycalEntity.PathologyHistoryId != _editedEntity.PathologyHistoryId)
            {
                if (_historycalEntity.PathologyHistoryId == _updatedEntity.PathologyHistoryId)
                    PathologyHistoryId = _editedEntity.PathologyHistoryId;
                else
                    PathologyHistoryId = _updatedEntity.PathologyHistoryId;
            }
            else
                PathologyHistoryId = _updatedEntity.PathologyHistoryId;
            if (_historycalEntity.UseVitaleCoverage != _editedEntity.UseVitaleCoverage)
            {
                if (_historycalEntity.UseVitaleCoverage == _updatedEntity.UseVitaleCoverage)
                    UseVitaleCoverage = _editedEntity.UseVitaleCoverage;
                else
                    UseVitaleCoverage = _updatedEntity.UseVitaleCoverage;
            }
            else
                UseVitaleCoverage = _updatedEntity.UseVitaleCoverage;
            if (_historycalEntity.ADRiAmcSupportId != _editedEntity.ADRiAmcSupportId)
            {
                if (_historycalEntity.ADRiAmcSupportId == _updatedEntity.ADRiAmcSupportId)
                    ADRiAmcSupportId = _editedEntity.ADRiAmcSupportId;
                else
                    ADRiAmcSupportId = _updatedEntity.ADRiAmcSupportId;
            }
            else
                ADRiAmcSupportId = _updatedEntity.ADRiAmcSupportId;
            if (_historycalEntity.IsParallelPrescriptionHadAuthorized != _editedEntity.IsParallelPrescriptionHadAuthorized)
            {
                if (_historycalEntity.IsParallelPrescriptionHadAuthorized == _updatedEntity.IsParallelPrescriptionHadAuthorized)
                    IsParallelPrescriptionHadAuthorized = _editedEntity.IsParallelPrescriptionHadAuthorized;
                else
                    IsParallelPrescriptionHadAuthorized = _updatedEntity.IsParallelPrescriptionHadAuthorized;
            }
            else
                IsParallelPrescriptionHadAuthorized = _updatedEntity.IsParallelPrescriptionHadAuthorized;
            if (_historycalEntity.IgnoreADRiDatas != _editedEntity.IgnoreADRiDatas)
            {
                if (_historycalEntity.IgnoreADRiDatas == _updatedEntity.IgnoreADRiDatas)
                    IgnoreADRiDatas = _editedEntity.IgnoreADRiDatas;
                else
                    IgnoreADRiDatas = _updatedEntity.IgnoreADRiDatas;
            }
            else
                IgnoreADRiDatas = _updatedEntity.IgnoreADRiDatas;
            if (_historycalEntity.State != _editedEntity.State)
            {
                if (_historycalEntity.State == _updatedEntity.State)
                    State = _editedEntity.State;
                else
                    State = _updatedEntity.State;
            }
            else
                State = _updatedEntity.State;
            if (_historycalEntity.IsRemoteInspection != _editedEntity.IsRemoteInspection)
            {
                if (_historycalEntity.IsRemoteInspection == _updatedEntity.IsRemoteInspection)
                    IsRemoteInspection = _editedEntity.IsRemoteInspection;
                else
                    IsRemoteInspection = _updatedEntity.IsRemoteInspection;
            }
            else
                IsRemoteInspection = _updatedEntity.IsRemoteInspection;
            // OriginalPrescriptionId is merged even though PrescriptionId and the stamps are left
            // alone. After this step every scalar column outside the identity and stamp group has
            // been written from one of the three inputs.
            if (_historycalEntity.OriginalPrescriptionId != _editedEntity.OriginalPrescriptionId)
            {
                if (_historycalEntity.OriginalPrescriptionId == _updatedEntity.OriginalPrescriptionId)
                    OriginalPrescriptionId = _editedEntity.OriginalPrescriptionId;
                else
                    OriginalPrescriptionId = _updatedEntity.OriginalPrescriptionId;
            }
            else
                OriginalPrescriptionId = _updatedEntity.OriginalPrescriptionId;
        }

        /// <summary>
        /// Returns false at the first field that differs. The identity and stamp fields are checked
        /// only when _includeMedicalProperties is set. Navigation properties are never compared.
        /// </summary>
        public override bool IsSame(Prescription _rhs, bool _includeMedicalProperties)
        {
            // The base comparison runs first, and a difference there ends the check before any
            // field of this class is looked at.
            if (! base.IsSame(_rhs, _includeMedicalProperties)) return false;
            if( _includeMedicalProperties)
            {
                // The identity and stamps count only when _includeMedicalProperties is set. Two
                // records with different ids but identical content compare as the same when it is
                // false.
                if (PrescriptionId != _rhs.PrescriptionId) return false;
                // Null against non-null differs, and two non-null stamps are compared byte by
                // byte.
                if ((PrescriptionTs == null && _rhs.PrescriptionTs != null) || (PrescriptionTs != null && _rhs.PrescriptionTs == null) || (PrescriptionTs != null && _rhs.PrescriptionTs != null && ! PrescriptionTs.SequenceEqual(_rhs.PrescriptionTs))) return false;
                // Unlike InitWith, an empty user stamp is not skipped here. An empty stamp against
                // a set one makes the records differ.
                if (PrescriptionUs != _rhs.PrescriptionUs) return false;
                // Stamps that differ only in milliseconds pass. For example, 10:15:30.100 and
                // 10:15:30.800 are treated as the same.
                if (PrescriptionDt.AddMilliseconds(-PrescriptionDt.Millisecond) != _rhs.PrescriptionDt.AddMilliseconds(-_rhs.PrescriptionDt.Millisecond)) return false;
            }
            // From here on, fields are compared whatever the flag says, in the same order InitWith
            // copies them. The first difference returns false, and the remaining checks are
            // skipped.
            if (PatientId != _rhs.PatientId) return false;
            if (AmoSupportId != _rhs.AmoSupportId) return false;
            if (AmcSupportId != _rhs.AmcSupportId) return false;
            if (TreatmentWorkAccidentId != _rhs.TreatmentWorkAccidentId) return false;
            if (PrescriberId != _rhs.PrescriberId) return false;
            if (SecureType != _rhs.SecureType) return false;
            // Dates are compared at whole-second precision here, matching InitWith, so IsSame and
            // the change report from InitWith agree on what counts as equal.
            if ((PrescriptionDate.HasValue ? (Nullable<System.DateTime>)PrescriptionDate.Value.AddMilliseconds(-PrescriptionDate.Value.Millisecond) : default(System.DateTime?)) != (_rhs.PrescriptionDate.HasValue ? (Nullable<System.DateTime>)_rhs.PrescriptionDate.Value.AddMilliseconds(-_rhs.PrescriptionDate.Value.Millisecond) : default(System.DateTime?))) return false;
            if (AmcSupportSourceType != _rhs.AmcSupportSourceType) return false;
            // null, false and true are three different values, so null against false returns
            // false.
            if (IsolatedCare != _rhs.IsolatedCare) return false;
            if (TreatmentToRenew != _rhs.TreatmentToRenew) return false;
            if (TreatmentToRenewAsked != _rhs.TreatmentToRenewAsked) return false;
            if (TreatmentRenewed != _rhs.TreatmentRenewed) return false;
            if (SncfPrescriber != _rhs.SncfPrescriber) return false;
            if (SncfPrescriberAsked != _rhs.SncfPrescriberAsked) return false;
            if (AldForcing != _rhs.AldForcing) return false;
            if (AmoRightsForcing != _rhs.AmoRightsForcing) return false;
            if (AmoRightsForcingAsked != _rhs.AmoRightsForcingAsked) return false;
            if (AmcRightsForcing != _rhs.AmcRightsForcing) return false;
            if (AmcRightsForcingAsked != _rhs.AmcRightsForcingAsked) return false;
            if (AmoPayingThird != _rhs.AmoPayingThird) return false;
            if (AmcPayingThird != _rhs.AmcPayingThird) return false;
            if (PreventionFlag != _rhs.PreventionFlag) return false;
            // Ordinal, case-sensitive string comparison, with null differing from an empty string.
            if (PreventionQualifier != _rhs.PreventionQualifier) return false;
            if (PrescriptionAld != _rhs.PrescriptionAld) return false;
            if (PrescriptionAldAsked != _rhs.PrescriptionAldAsked) return false;
            if (SpecificExemption != _rhs.SpecificExemption) return false;
            if (SpecificExemptionCode != _rhs.SpecificExemptionCode) return false;
            if (RiskType != _rhs.RiskType) return false;
            if ((PrivacyAccidentDate.HasValue ? (Nullable<System.DateTime>)PrivacyAccidentDate.Value.AddMilliseconds(-PrivacyAccidentDate.Value.Millisecond) : default(System.DateTime?)) != (_rhs.PrivacyAccidentDate.HasValue ? (Nullable<System.DateTime>)_rhs.PrivacyAccidentDate.Value.AddMilliseconds(-_rhs.PrivacyAccidentDate.Value.Millisecond) : default(System.DateTime?))) return false;
            if ((MaternityDate.HasValue ? (Nullable<System.DateTime>)MaternityDate.Value.AddMilliseconds(-MaternityDate.Value.Millisecond) : default(System.DateTime?)) != (_rhs.MaternityDate.HasValue ? (Nullable<System.DateTime>)_rhs.MaternityDate.Value.AddMilliseconds(-_rhs.MaternityDate.Value.Millisecond) : default(System.DateTime?))) return false;
            if (CheckBeforeInvoicing != _rhs.CheckBeforeInvoicing) return false;
            // A new record starts with CheckComment null. It therefore differs from a stored
            // record whose comment is an empty string.
            if (CheckComment != _rhs.CheckComment) return false;
            if (PrescriptionSourceId != _rhs.PrescriptionSourceId) return false;
            if (PathologyHistoryId != _rhs.PathologyHistoryId) return false;
            if (UseVitaleCoverage != _rhs.UseVitaleCoverage) return false;
            if (ADRiAmcSupportId != _rhs.ADRiAmcSupportId) return false;
            if (IsParallelPrescriptionHadAuthorized != _rhs.IsParallelPrescriptionHadAuthorized) return false;
            if (IgnoreADRiDatas != _rhs.IgnoreADRiDatas) return false;
            if (State != _rhs.State) return false;
            if (IsRemoteInspection != _rhs.IsRemoteInspection) return false;
            // OriginalPrescriptionId is the last field checked. A record that reaches the end
            // matches on every scalar column compared here, while its navigation properties may
            // still differ.
            if (OriginalPrescriptionId != _rhs.OriginalPrescriptionId) return false;

            // Reached only if the base class and every field checked above agree.
            return true;
        }
        #endregion

    #pragma warning restore 1591
    }
}
