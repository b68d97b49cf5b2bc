/*
 * Maps a patient record onto a SQLite table and gives a generic entity base class the hooks it
 * needs to copy, compare and merge that record. The scalar properties are the stored columns.
 * Every [Ignore] member is left out of the table: the base-class overrides, the name helpers and
 * the related-entity references and collections. InitWith copies fields from another instance and
 * reports whether anything changed. Merge resolves a three-way conflict field by field. IsSame
 * compares field by field, and the NavigationCollections and NavigationProperties lists describe
 * the related entities. Date comparisons in InitWith and IsSame drop the millisecond part, so
 * values that differ only below one second still count as equal.
 */
using SQLite;
using Selvolia;
using Selvolia.Data.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// sqlite-net maps this class to the "Patient" table, and each member marked [Ignore] gets no
    /// column.
    /// </summary>
    [Table("Patient")]
    public class Patient
        : AlbusAirMobileWithLocality<Patient>
        , IGender
        , IWithSocialSecurityNumber
        , IWithBirthday
    {
        #region AlbusAirMobileEntity Overrides

        /// <summary>
        /// The generic key is routed to the stored PatientId column, so base-class code reading or
        /// writing Id works on the real key. [Ignore] stops sqlite-net from creating a second
        /// column for it.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return PatientId;
            }

            set
            {
                PatientId = value;
            }
        }

        /// <summary>
        /// The row-version bytes live in PatientTs. Code working through the base type sees them
        /// under this name.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return PatientTs;
            }

            set
            {
                PatientTs = value;
            }
        }

        /// <summary>
        /// Backed by PatientDt, which InitWith and IsSame compare to the whole second rather than
        /// exactly.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return PatientDt;
            }

            set
            {
                PatientDt = value;
            }
        }

        /// <summary>
        /// Backed by PatientUs. InitWith never overwrites it with an empty Guid, but IsSame still
        /// compares it strictly.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return PatientUs;
            }

            set
            {
                PatientUs = value;
            }
        }

        /// <summary>
        /// Getter only: every Patient reports the same medical type, whatever its stored data
        /// holds.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.Patient;
            }
        }

        /// <summary>
        /// A constant true flag with no backing column, so it reads the same for every instance.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return true; }}

        #endregion // AlbusAirMobileEntity Overrides

        /// <summary>
        /// The last name is used as stored and the first name goes through Proper(). Trim removes
        /// the separator when one part is empty: with LastName "" the format yields " X", which
        /// Trim turns into "X".
        /// </summary>
        [Ignore]
        public string FullName { get { return string.Format("{0} {1}", LastName, FirstName.Proper()).Trim(); } }

        /// <summary>
        /// Both parts go through Proper() and there is no Trim, so an empty name leaves a leading
        /// or trailing space in the result.
        /// </summary>
        [Ignore]
        public string FullNameWithFirstNameFirst { get { return string.Format("{0} {1}", FirstName.Proper(), LastName.Proper()); } }

        /// <summary>
        /// Passes this entity's IsMan() result and current names to the static overload, so the
        /// image changes whenever the gender or either name changes.
        /// </summary>
        public string GetAvatarName()
        {
            return GetAvatarName(this.IsMan(), LastName, FirstName);
        }

        /// <summary>
        /// Picks one of five male or three female image names from a hash of the two names, so the
        /// same names always map to the same file. For a non-negative hash of 12, a man gets 12 % 5
        /// = 2, plus 1, giving "man3.png", and a woman gets 12 % 3 = 0, plus 1, giving
        /// "woman1.png".
        /// </summary>
        public static string GetAvatarName ( bool _isMan, string _lastName, string _firstName )
        {
            int l_hash = _lastName.GetAvatarHash(_firstName);

            if (_isMan)
            {
                return "man" + ((l_hash%5)+1) + ".png";
            }

            return "woman" + ((l_hash%3)+1) + ".png";
        }

#region Selvolia entities properties

        /// <summary>
        /// Primary key, exposed to the base class through Id. InitWith and IsSame only look at it
        /// when medical properties are included.
        /// </summary>
        public Guid PatientId { get; set; }

        /// <summary>
        /// Row-version bytes. They are compared by content with SequenceEqual, not by array
        /// reference, and a null value differs from any non-null one.
        /// </summary>
        public byte[] PatientTs { get; set; }

        /// <summary>
        /// Stamp exposed as UserStamp. InitWith skips an empty rhs value instead of copying it.
        /// </summary>
        public Guid PatientUs { get; set; }

        /// <summary>
        /// Exposed as TimeStamp. InitWith and IsSame compare it after removing the millisecond
        /// component.
        /// </summary>
        public DateTime PatientDt { get; set; }

        /// <summary>
        /// The nullable Id columns that follow each pair with a navigation reference in
        /// NavigationProperties, whose id setter writes back into them.
        /// </summary>
        public Guid? StructureId { get; set; }

        public Guid? FavoritePrescriberId { get; set; }

        public Guid? AmoSupportId { get; set; }

        public Guid? AttestationAmcSupportId { get; set; }

        public Guid? VitaleAmcSupportId { get; set; }

        public eKindType KindType { get; set; }

        /// <summary>
        /// Asks data-annotation binding to keep an empty string as "" instead of turning it into
        /// null. The constructor sets this field to "" for the same reason.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FirstName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string LastName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address1 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address2 { get; set; }

        public Guid? LocalityId { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PhoneNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CellNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SocialSecurityNumber { get; set; }

        /// <summary>
        /// Held as text, so InitWith, Merge and IsSame compare it as an exact, case-sensitive
        /// string and not as a date.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Birthday { get; set; }

        public short BirthRank { get; set; }

        public eBeneficiaryType BeneficiaryType { get; set; }

        /// <summary>
        /// Key of the Insurer reference, which is another Patient; NavigationProperties links the
        /// two.
        /// </summary>
        public Guid? ParentId { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Comment { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Notes { get; set; }

        public bool VitaleRead { get; set; }

        /// <summary>
        /// InitWith and IsSame ignore its millisecond part, while Merge compares it exactly.
        /// </summary>
        public DateTime CreationDt { get; set; }

        public Guid? ZoneId { get; set; }

        /// <summary>
        /// Longitude and Latitude are nullable decimals, so two nulls are equal and a null differs
        /// from any value, including 0.
        /// </summary>
        public decimal? Longitude { get; set; }

        public decimal? Latitude { get; set; }

        public bool IsVulnerable { get; set; }

        /// <summary>
        /// DeathDate and the two invalidity dates are nullable. InitWith and IsSame compare them
        /// with the millisecond part removed, treat two nulls as equal, and treat null versus a
        /// value as a change.
        /// </summary>
        public DateTime? DeathDate { get; set; }
        
        public bool Invalid { get; set; }
        
        public DateTime? InvalidityStartDate { get; set; }
        
        public DateTime? InvalidityEndDate { get; set; }
        
        public eGender Gender { get; set; }
        
        public ePatientSituation Situation { get; set; }
        
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CertifiedNir { get; set; }

        public Guid? AlbuSoinsPatientId { get; set; }

        /// <summary>
        /// The [Ignore] references and collections below are not stored. InitWith only copies them
        /// when navigation properties are requested, and Merge and IsSame never touch them.
        /// </summary>
        [Ignore]
        public AmcSupport VitaleAmcSupport { get; set; }

        [Ignore]
        public AmcSupport AttestationAmcSupport { get; set; }

        [Ignore]
        public AmoSupport AmoSupport { get; set; }

        /// <summary>
        /// The collections have private setters, so outside code cannot replace them. The
        /// constructor gives each one an empty HashSet, and InitWith may swap in another entity's
        /// instance.
        /// </summary>
        [Ignore]
        public ICollection<Invoice> Invoices { get; private set; }

        [Ignore]
        public ICollection<Invoice> Invoices1 { get; private set; }

        [Ignore]
        public ICollection<Patient> Beneficiaries { get; private set; }

        [Ignore]
        public Patient Insurer { get; set; }

        [Ignore]
        public Prescriber Prescriber { get; set; }

        [Ignore]
        public Structure Structure { get; set; }

        [Ignore]
        public ICollection<Rdv> Rdvs { get; private set; }

        [Ignore]
        public ICollection<Prescription> Prescriptions { get; private set; }

        [Ignore]
        public ICollection<Vitale> Vitales { get; private set; }

        [Ignore]
        public Zone Zone { get; set; }

        [Ignore]
        public ICollection<Dsi> Dsis { get; private set; }

        [Ignore]
        public ICollection<Absence> Absences { get; private set; }

        [Ignore]
        public ICollection<PathologyHistory> PathologyHistories { get; private set; }

        [Ignore]
        public ICollection<ConsentPatient> ConsentPatients { get; private set; }

        [Ignore]
        public ICollection<AccountancyWriting> AccountancyWritings { get; private set; }

        [Ignore]
        public ICollection<AccountancyWritingGuide> AccountancyWritingGuides { get; private set; }

#endregion // Selvolia entities properties

        /// <summary>
        /// Sets six text fields to "" so comparisons and the name helpers start from non-null
        /// values. Address1, Address2, PhoneNumber, CellNumber and CertifiedNir stay null. The
        /// HashSet instances give every collection an empty, writable container from the start.
        /// </summary>
        public Patient()
        {
            FirstName = "";
            LastName = "";
            SocialSecurityNumber = "";
            Birthday = "";
            Comment = "";
            Notes = "";

            Invoices = new HashSet<Invoice>();
            Invoices1 = new HashSet<Invoice>();
            Beneficiaries = new HashSet<Patient>();
            Rdvs = new HashSet<Rdv>();
            Prescriptions = new HashSet<Prescription>();
            Vitales = new HashSet<Vitale>();
            Dsis = new HashSet<Dsi>();
            Absences = new HashSet<Absence>();
            PathologyHistories = new HashSet<PathologyHistory>();
            ConsentPatients = new HashSet<ConsentPatient>();
            AccountancyWritings = new HashSet<AccountancyWriting>();
            AccountancyWritingGuides = new HashSet<AccountancyWritingGuide>();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public Patient(Patient _rhs) : this()
        {
            // Chaining to this() means the navigation collections stay new and empty, and
            // references such as Insurer or Structure stay unset. Only stored scalar fields are
            // taken from _rhs.
            this.PatientId = _rhs.PatientId;

            // this() never assigns PatientTs, so it is null here and this branch takes
            // _rhs.PatientTs whenever that is non-null. The array reference is assigned as is, so
            // both entities hold the same array.
            if ( this.PatientTs == null && _rhs.PatientTs != null || this.PatientTs != null && _rhs.PatientTs == null )
            {
                this.PatientTs = _rhs.PatientTs;
            }
            else if ( _rhs.PatientTs != null && this.PatientTs != null && !_rhs.PatientTs.SequenceEqual(this.PatientTs ) )
            {
                this.PatientTs = _rhs.PatientTs;
            }
            // The remaining stored fields are assigned unconditionally, with no change tracking,
            // unlike InitWith.
            this.PatientUs = _rhs.PatientUs;
            this.PatientDt = _rhs.PatientDt;
            this.StructureId = _rhs.StructureId;
            this.FavoritePrescriberId = _rhs.FavoritePrescriberId;
            this.AmoSupportId = _rhs.AmoSupportId;
            this.AttestationAmcSupportId = _rhs.AttestationAmcSupportId;
            this.VitaleAmcSupportId = _rhs.VitaleAmcSupportId;
            this.KindType = _rhs.KindType;
            this.FirstName = _rhs.FirstName;
            this.LastName = _rhs.LastName;
            this.Address1 = _rhs.Address1;
            this.Address2 = _rhs.Address2;
            this.LocalityId = _rhs.LocalityId;
            this.PhoneNumber = _rhs.PhoneNumber;
            this.CellNumber = _rhs.CellNumber;
            this.SocialSecurityNumber = _rhs.SocialSecurityNumber;
            this.Birthday = _rhs.Birthday;
            this.BirthRank = _rhs.BirthRank;
            this.BeneficiaryType = _rhs.BeneficiaryType;
            this.ParentId = _rhs.ParentId;
            this.Comment = _rhs.Comment;
            this.Notes = _rhs.Notes;
            this.VitaleRead = _rhs.VitaleRead;
            this.CreationDt = _rhs.CreationDt;
            this.ZoneId = _rhs.ZoneId;
            this.Longitude = _rhs.Longitude;
            this.Latitude = _rhs.Latitude;
            this.IsVulnerable = _rhs.IsVulnerable;
            this.DeathDate = _rhs.DeathDate;
            this.Invalid = _rhs.Invalid;
            this.InvalidityStartDate = _rhs.InvalidityStartDate;
            this.InvalidityEndDate = _rhs.InvalidityEndDate;
            this.Gender = _rhs.Gender;
            this.Situation = _rhs.Situation;
            this.CertifiedNir = _rhs.CertifiedNir;
            this.AlbuSoinsPatientId = _rhs.AlbuSoinsPatientId;
        }

        /// <summary>
        /// Returns true when any field was changed, starting from what the base implementation
        /// reports. PatientId, PatientTs, PatientUs and PatientDt are only handled when
        /// _includeMedicalProperties is set. A timestamp difference is copied but only counts as a
        /// change when _includeTimeStampChanges is set. Related entities are only taken over when
        /// _includeNavigationProperties is set.
        /// </summary>
        protected override bool InitWith(Patient _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base runs first and its result seeds the flag, so a change it detects is never
            // lost by the checks below.
            bool l_hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                // The key is copied and counted as a change like any ordinary field.
                if (PatientId != _rhs.PatientId) { PatientId = _rhs.PatientId; l_hasChanged = true; }
                // This branch handles one side null and the other not. Comparing by content below
                // would throw on a null array, so this case must be checked first.
                if (this.PatientTs == null && _rhs.PatientTs != null || this.PatientTs != null && _rhs.PatientTs == null)
                {
                    this.PatientTs = _rhs.PatientTs;
                    // The |= keeps an earlier true. A new timestamp alone returns true only when
                    // the caller asks for timestamp changes.
                    l_hasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.PatientTs != null && this.PatientTs != null && !_rhs.PatientTs.SequenceEqual(this.PatientTs))
                {
                    this.PatientTs = _rhs.PatientTs;
                    l_hasChanged |= _includeTimeStampChanges;
                }
                // An empty rhs stamp never replaces the current one, so merging in a partially
                // filled entity keeps the existing user stamp.
                if (PatientUs != _rhs.PatientUs && _rhs.PatientUs != System.Guid.Empty) { PatientUs = _rhs.PatientUs; l_hasChanged = true; }
                // AddMilliseconds(-Millisecond) removes the millisecond component, so 10:00:00.250
                // and 10:00:00.900 both become 10:00:00 and nothing is copied. Ticks finer than
                // one millisecond are not removed and still take part in the comparison.
                if (PatientDt.AddMilliseconds(-PatientDt.Millisecond) != _rhs.PatientDt.AddMilliseconds(-_rhs.PatientDt.Millisecond)) { PatientDt = _rhs.PatientDt; l_hasChanged = true; }
            }
            // The ordinary stored fields that follow are compared and copied whatever flags are
            // passed.
            if (StructureId != _rhs.StructureId) { StructureId = _rhs.StructureId; l_hasChanged = true; }
            if (FavoritePrescriberId != _rhs.FavoritePrescriberId) { FavoritePrescriberId = _rhs.FavoritePrescriberId; l_hasChanged = true; }
            if (AmoSupportId != _rhs.AmoSupportId) { AmoSupportId = _rhs.AmoSupportId; l_hasChanged = true; }
            if (AttestationAmcSupportId != _rhs.AttestationAmcSupportId) { AttestationAmcSupportId = _rhs.AttestationAmcSupportId; l_hasChanged = true; }
            if (VitaleAmcSupportId != _rhs.VitaleAmcSupportId) { VitaleAmcSupportId = _rhs.VitaleAmcSupportId; l_hasChanged = true; }
            if (KindType != _rhs.KindType) { KindType = _rhs.KindType; l_hasChanged = true; }
            // String == is an ordinal, case-sensitive comparison, so "dupont" versus "Dupont"
            // counts as a change. A null versus "" also counts as a change.
            if (FirstName != _rhs.FirstName) { FirstName = _rhs.FirstName; l_hasChanged = true; }
            if (LastName != _rhs.LastName) { LastName = _rhs.LastName; l_hasChanged = true; }
            if (Address1 != _rhs.Address1) { Address1 = _rhs.Address1; l_hasChanged = true; }
            if (Address2 != _rhs.Address2) { Address2 = _rhs.Address2; l_hasChanged = true; }
            if (LocalityId != _rhs.LocalityId) { LocalityId = _rhs.LocalityId; l_hasChanged = true; }
            if (PhoneNumber != _rhs.PhoneNumber) { PhoneNumber = _rhs.PhoneNumber; l_hasChanged = true; }
            if (CellNumber != _rhs.CellNumber) { CellNumber = _rhs.CellNumber; l_hasChanged = true; }
            if (SocialSecurityNumber != _rhs.SocialSecurityNumber) { SocialSecurityNumber = _rhs.SocialSecurityNumber; l_hasChanged = true; }
            if (Birthday != _rhs.Birthday) { Birthday = _rhs.Birthday; l_hasChanged = true; }
            if (BirthRank != _rhs.BirthRank) { BirthRank = _rhs.BirthRank; l_hasChanged = true; }
            if (BeneficiaryType != _rhs.BeneficiaryType) { BeneficiaryType = _rhs.BeneficiaryType; l_hasChanged = true; }
            if (ParentId != _rhs.ParentId) { ParentId = _rhs.ParentId; l_hasChanged = true; }
            if (Comment != _rhs.Comment) { Comment = _rhs.Comment; l_hasChanged = true; }
            if (Notes != _rhs.Notes) { Notes = _rhs.Notes; l_hasChanged = true; }
            if (VitaleRead != _rhs.VitaleRead) { VitaleRead = _rhs.VitaleRead; l_hasChanged = true; }
            // Uses the same millisecond-dropping comparison as PatientDt, here outside the medical
            // block.
            if (CreationDt.AddMilliseconds(-CreationDt.Millisecond) != _rhs.CreationDt.AddMilliseconds(-_rhs.CreationDt.Millisecond)) { CreationDt = _rhs.CreationDt; l_hasChanged = true; }
            if (ZoneId != _rhs.ZoneId) { ZoneId = _rhs.ZoneId; l_hasChanged = true; }
            if (Longitude != _rhs.Longitude) { Longitude = _rhs.Longitude; l_hasChanged = true; }
            if (Latitude != _rhs.Latitude) { Latitude = _rhs.Latitude; l_hasChanged = true; }
            if (IsVulnerable != _rhs.IsVulnerable) { IsVulnerable = _rhs.IsVulnerable; l_hasChanged = true; }
            // When both dates are null, the ?. chains give null == null and nothing happens. When
            // only one is null, they differ and the value (possibly null) is copied.
            if (DeathDate?.AddMilliseconds(-DeathDate.Value.Millisecond) != _rhs.DeathDate?.AddMilliseconds(-_rhs.DeathDate.Value.Millisecond)) { DeathDate = _rhs.DeathDate; l_hasChanged = true; }
            if (Invalid != _rhs.Invalid) { Invalid = _rhs.Invalid; l_hasChanged = true; }
            if (InvalidityStartDate?.AddMilliseconds(-InvalidityStartDate.Value.Millisecond) != _rhs.InvalidityStartDate?.AddMilliseconds(-_rhs.InvalidityStartDate.Value.Millisecond)) { InvalidityStartDate = _rhs.InvalidityStartDate; l_hasChanged = true; }
            if (InvalidityEndDate?.AddMilliseconds(-InvalidityEndDate.Value.Millisecond) != _rhs.InvalidityEndDate?.AddMilliseconds(-_rhs.InvalidityEndDate.Value.Millisecond)) { InvalidityEndDate = _rhs.InvalidityEndDate; l_hasChanged = true; }
            if (Gender != _rhs.Gender) { Gender = _rhs.Gender; l_hasChanged = true; }
            if (Situation != _rhs.Situation) { Situation = _rhs.Situation; l_hasChanged = true; }
            if (CertifiedNir != _rhs.CertifiedNir) { CertifiedNir = _rhs.CertifiedNir; l_hasChanged = true; }
            if (AlbuSoinsPatientId != _rhs.AlbuSoinsPatientId) { AlbuSoinsPatientId = _rhs.AlbuSoinsPatientId; l_hasChanged = true; }

            // The flag is set to true without comparing anything. The references and collection
            // instances are assigned from _rhs, so afterwards both entities share the same
            // collection objects.
            if (_includeNavigationProperties)
            {
                l_hasChanged = true;
                VitaleAmcSupport = _rhs.VitaleAmcSupport;
                AttestationAmcSupport = _rhs.AttestationAmcSupport;
                AmoSupport = _rhs.AmoSupport;
                Invoices = _rhs.Invoices;
                Invoices1 = _rhs.Invoices1;
                // Locality is not declared in this class but is assigned here along with the
                // others.
                Locality = _rhs.Locality;
                Beneficiaries = _rhs.Beneficiaries;
                Insurer = _rhs.Insurer;
                Prescriber = _rhs.Prescriber;
                Structure = _rhs.Structure;
                Rdvs = _rhs.Rdvs;
                Prescriptions = _rhs.Prescriptions;
                Vitales = _rhs.Vitales;
                Zone = _rhs.Zone;
                Dsis = _rhs.Dsis;
                Absences = _rhs.Absences;
                PathologyHistories = _rhs.PathologyHistories;
                ConsentPatients = _rhs.ConsentPatients;
                AccountancyWritings = _rhs.AccountancyWritings;
                AccountancyWritingGuides = _rhs.AccountancyWritingGuides;
            }

            // The caller gets true if the base or any of the checks above changed something.
            return l_hasChanged;
        }

        /// <summary>
        /// Three-way merge of the stored non-medical fields. For each field, if the edited copy
        /// differs from the historical one, the edit is kept unless the updated copy also changed,
        /// in which case the updated value wins. If the edited copy left the field alone, the
        /// updated value is taken. PatientId, PatientTs, PatientUs and PatientDt are left to the
        /// base call, and related entities are not merged here.
        /// </summary>
        protected override void Merge (Patient _historycalEntity, Patient _updatedEntity, Patient _editedEntity)
        {
            // The base merge runs first. Every field below is then assigned unconditionally, so
            // each one ends with a value from either the edited or the updated entity.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Example: historical A, edited B, updated A gives B. Historical A, edited B, updated
            // C gives C. Historical A, edited A gives the updated value.
            if (_historycalEntity.StructureId != _editedEntity.StructureId)
                StructureId = _historycalEntity.StructureId == _updatedEntity.StructureId ? _editedEntity.StructureId : _updatedEntity.StructureId;
            else
                StructureId = _updatedEntity.StructureId;
            if (_historycalEntity.FavoritePrescriberId != _editedEntity.FavoritePrescriberId)
                FavoritePrescriberId = _historycalEntity.FavoritePrescriberId == _updatedEntity.FavoritePrescriberId ? _editedEntity.FavoritePrescriberId : _updatedEntity.FavoritePrescriberId;
            else
                FavoritePrescriberId = _updatedEntity.FavoritePrescriberId;
            if (_historycalEntity.AmoSupportId != _editedEntity.AmoSupportId)
                AmoSupportId = _historycalEntity.AmoSupportId == _updatedEntity.AmoSupportId ? _editedEntity.AmoSupportId : _updatedEntity.AmoSupportId;
            else
                AmoSupportId = _updatedEntity.AmoSupportId;
            if (_historycalEntity.AttestationAmcSupportId != _editedEntity.AttestationAmcSupportId)
                AttestationAmcSupportId = _historycalEntity.AttestationAmcSupportId == _updatedEntity.AttestationAmcSupportId ? _editedEntity.AttestationAmcSupportId : _updatedEntity.AttestationAmcSupportId;
            else
                AttestationAmcSupportId = _updatedEntity.AttestationAmcSupportId;
            if (_historycalEntity.VitaleAmcSupportId != _editedEntity.VitaleAmcSupportId)
                VitaleAmcSupportId = _historycalEntity.VitaleAmcSupportId == _updatedEntity.VitaleAmcSupportId ? _editedEntity.VitaleAmcSupportId : _updatedEntity.VitaleAmcSupportId;
            else
                VitaleAmcSupportId = _updatedEntity.VitaleAmcSupportId;
            if (_historycalEntity.KindType != _editedEntity.KindType)
                KindType = _historycalEntity.KindType == _updatedEntity.KindType ? _editedEntity.KindType : _updatedEntity.KindType;
            else
                KindType = _updatedEntity.KindType;
            // Name comparisons are ordinal and case-sensitive, so changing only the letter case
            // counts as an edit.
            if (_historycalEntity.FirstName != _editedEntity.FirstName)
                FirstName = _historycalEntity.FirstName == _updatedEntity.FirstName ? _editedEntity.FirstName : _updatedEntity.FirstName;
            else
                FirstName = _updatedEntity.FirstName;
            if (_historycalEntity.LastName != _editedEntity.LastName)
                LastName = _historycalEntity.LastName == _updatedEntity.LastName ? _editedEntity.LastName : _updatedEntity.LastName;
            else
                LastName = _updatedEntity.LastName;
            if (_historycalEntity.Address1 != _editedEntity.Address1)
                Address1 = _historycalEntity.Address1 == _updatedEntity.Address1 ? _editedEntity.Address1 : _updatedEntity.Address1;
            else
                Address1 = _updatedEntity.Address1;
            if (_historycalEntity.Address2 != _editedEntity.Address2)
                Address2 = _historycalEntity.Address2 == _updatedEntity.Address2 ? _editedEntity.Address2 : _updatedEntity.Address2;
            else
                Address2 = _updatedEntity.Address2;
            if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
                LocalityId = _historycalEntity.LocalityId == _updatedEntity.LocalityId ? _editedEntity.LocalityId : _updatedEntity.LocalityId;
            else
                LocalityId = _updatedEntity.LocalityId;
            if (_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber)
                PhoneNumber = _historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber ? _editedEntity.PhoneNumber : _updatedEntity.PhoneNumber;
            else
                PhoneNumber = _updatedEntity.PhoneNumber;
            if (_historycalEntity.CellNumber != _editedEntity.CellNumber)
                CellNumber = _historycalEntity.CellNumber == _updatedEntity.CellNumber ? _editedEntity.CellNumber : _updatedEntity.CellNumber;
            else
                CellNumber = _updatedEntity.CellNumber;
            if (_historycalEntity.SocialSecurityNumber != _editedEntity.SocialSecurityNumber)
                SocialSecurityNumber = _historycalEntity.SocialSecurityNumber == _updatedEntity.SocialSecurityNumber ? _editedEntity.SocialSecurityNumber : _updatedEntity.SocialSecurityNumber;
            else
                SocialSecurityNumber = _updatedEntity.SocialSecurityNumber;
            if (_historycalEntity.Birthday != _editedEntity.Birthday)
                Birthday = _historycalEntity.Birthday == _updatedEntity.Birthday ? _editedEntity.Birthday : _updatedEntity.Birthday;
            else
                Birthday = _updatedEntity.Birthday;
            if (_historycalEntity.BirthRank != _editedEntity.BirthRank)
                BirthRank = _historycalEntity.BirthRank == _updatedEntity.BirthRank ? _editedEntity.BirthRank : _updatedEntity.BirthRank;
            else
                BirthRank = _updatedEntity.BirthRank;
            if (_historycalEntity.BeneficiaryType != _editedEntity.BeneficiaryType)
                BeneficiaryType = _historycalEntity.BeneficiaryType == _updatedEntity.BeneficiaryType ? _editedEntity.BeneficiaryType : _updatedEntity.BeneficiaryType;
            else
                BeneficiaryType = _updatedEntity.BeneficiaryType;
            if (_historycalEntity.ParentId != _editedEntity.ParentId)
                ParentId = _historycalEntity.ParentId == _updatedEntity.ParentId ? _editedEntity.ParentId : _updatedEntity.ParentId;
            else
                ParentId = _updatedEntity.ParentId;
            if (_historycalEntity.Comment != _editedEntity.Comment)
                Comment = _historycalEntity.Comment == _updatedEntity.Comment ? _editedEntity.Comment : _updatedEntity.Comment;
            else
                Comment = _updatedEntity.Comment;
            if (_historycalEntity.Notes != _editedEntity.Notes)
                Notes = _historycalEntity.Notes == _updatedEntity.Notes ? _editedEntity.Notes : _updatedEntity.Notes;
            else
                Notes = _updatedEntity.Notes;
            if (_historycalEntity.VitaleRead != _editedEntity.VitaleRead)
                VitaleRead = _historycalEntity.VitaleRead == _updatedEntity.VitaleRead ? _editedEntity.VitaleRead : _updatedEntity.VitaleRead;
            else
                VitaleRead = _updatedEntity.VitaleRead;
            // Unlike InitWith and IsSame, this comparison is exact to the tick, so a difference of
            // a few milliseconds counts as an edit here.
            if (_historycalEntity.CreationDt != _editedEntity.CreationDt)
                CreationDt = _historycalEntity.CreationDt == _updatedEntity.CreationDt ? _editedEntity.CreationDt : _updatedEntity.CreationDt;
            else
                CreationDt = _updatedEntity.CreationDt;
            if (_historycalEntity.ZoneId != _editedEntity.ZoneId)
                ZoneId = _historycalEntity.ZoneId == _updatedEntity.ZoneId ? _editedEntity.ZoneId : _updatedEntity.ZoneId;
            else
                ZoneId = _updatedEntity.ZoneId;
            if (_historycalEntity.Longitude != _editedEntity.Longitude)
                Longitude = _historycalEntity.Longitude == _updatedEntity.Longitude ? _editedEntity.Longitude : _updatedEntity.Longitude;
            else
                Longitude = _updatedEntity.Longitude;
            if (_historycalEntity.Latitude != _editedEntity.Latitude)
                Latitude = _historycalEntity.Latitude == _updatedEntity.Latitude ? _editedEntity.Latitude : _updatedEntity.Latitude;
            else
                Latitude = _updatedEntity.Latitude;
            if (_historycalEntity.IsVulnerable != _editedEntity.IsVulnerable)
                IsVulnerable = _historycalEntity.IsVulnerable == _updatedEntity.IsVulnerable ? _editedEntity.IsVulnerable : _updatedEntity.IsVulnerable;
            else
                IsVulnerable = _updatedEntity.IsVulnerable;
            // Lifted nullable equality: two nulls are equal, and a null versus a date counts as a
            // change in either direction.
            if (_historycalEntity.DeathDate != _editedEntity.DeathDate)
                DeathDate = _historycalEntity.DeathDate == _updatedEntity.DeathDate ? _editedEntity.DeathDate : _updatedEntity.DeathDate;
            else
                DeathDate = _updatedEntity.DeathDate;
            if (_historycalEntity.Invalid != _editedEntity.Invalid)
                Invalid = _historycalEntity.Invalid == _updatedEntity.Invalid ? _editedEntity.Invalid : _updatedEntity.Invalid;
            else
                Invalid = _updatedEntity.Invalid;
            if (_historycalEntity.InvalidityStartDate != _editedEntity.InvalidityStartDate)
                InvalidityStartDate = _historycalEntity.InvalidityStartDate == _updatedEntity.InvalidityStartDate ? _editedEntity.InvalidityStartDate : _updatedEntity.InvalidityStartDate;
            else
                InvalidityStartDate = _updatedEntity.InvalidityStartDate;
            if (_historycalEntity.InvalidityEndDate != _editedEntity.InvalidityEndDate)
                InvalidityEndDate = _historycalEntity.InvalidityEndDate == _updatedEntity.InvalidityEndDate ? _editedEntity.InvalidityEndDate : _updatedEntity.InvalidityEndDate;
            else
                InvalidityEndDate = _updatedEntity.InvalidityEndDate;
            if (_historycalEntity.Gender != _editedEntity.Gender)
                Gender = _historycalEntity.Gender == _updatedEntity.Gender ? _editedEntity.Gender : _updatedEntity.Gender;
            else
                Gender = _updatedEntity.Gender;
            if (_historycalEntity.Situation != _editedEntity.Situation)
                Situation = _historycalEntity.Situation == _updatedEntity.Situation ? _editedEntity.Situation : _updatedEntity.Situation;
            else
                Situation = _updatedEntity.Situation;
            if (_historycalEntity.CertifiedNir != _editedEntity.CertifiedNir)
                CertifiedNir = _historycalEntity.CertifiedNir == _updatedEntity.CertifiedNir ? _editedEntity.CertifiedNir : _updatedEntity.CertifiedNir;
            else
                CertifiedNir = _updatedEntity.CertifiedNir;
            if (_historycalEntity.AlbuSoinsPatientId != _editedEntity.AlbuSoinsPatientId)
                AlbuSoinsPatientId = _historycalEntity.AlbuSoinsPatientId == _updatedEntity.AlbuSoinsPatientId ? _editedEntity.AlbuSoinsPatientId : _updatedEntity.AlbuSoinsPatientId;
            else
                AlbuSoinsPatientId = _updatedEntity.AlbuSoinsPatientId;
        }

        /// <summary>
        /// Returns false at the first difference, after the base comparison passes. The key and
        /// stamp fields are only compared with _includeMedicalProperties, and dates are compared
        /// with milliseconds dropped, the same way as in InitWith.
        /// </summary>
        public override bool IsSame (Patient _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            if (_includeMedicalProperties)
            {
                if (PatientId != _rhs.PatientId) return false;
                // One null array and one non-null array differ. Two non-null arrays are compared
                // by content. Two nulls are equal.
                if (PatientTs == null && _rhs.PatientTs != null || PatientTs != null && _rhs.PatientTs == null || PatientTs != null && _rhs.PatientTs != null && !_rhs.PatientTs.SequenceEqual(PatientTs)) return false;
                // Unlike InitWith, an empty rhs stamp is not skipped here, so it differs from any
                // non-empty current stamp.
                if (PatientUs != _rhs.PatientUs) return false;
                if (PatientDt.AddMilliseconds(-PatientDt.Millisecond) != _rhs.PatientDt.AddMilliseconds(-_rhs.PatientDt.Millisecond)) return false;
            }
            // Only stored scalar fields are compared below; navigation references and collections
            // never affect the result.
            if (StructureId != _rhs.StructureId) return false;
            if (FavoritePrescriberId != _rhs.FavoritePrescriberId) return false;
            if (AmoSupportId != _rhs.AmoSupportId) return false;
            if (AttestationAmcSupportId != _rhs.AttestationAmcSupportId) return false;
            if (VitaleAmcSupportId != _rhs.VitaleAmcSupportId) return false;
            if (KindType != _rhs.KindType) return false;
            // Compared ordinally and case-sensitively, so null and "" are not the same.
            if (FirstName != _rhs.FirstName) return false;
            if (LastName != _rhs.LastName) return false;
            if (Address1 != _rhs.Address1) return false;
            if (Address2 != _rhs.Address2) return false;
            if (LocalityId != _rhs.LocalityId) return false;
            if (PhoneNumber != _rhs.PhoneNumber) return false;
            if (CellNumber != _rhs.CellNumber) return false;
            if (SocialSecurityNumber != _rhs.SocialSecurityNumber) return false;
            if (Birthday != _rhs.Birthday) return false;
            if (BirthRank != _rhs.BirthRank) return false;
            if (BeneficiaryType != _rhs.BeneficiaryType) return false;
            if (ParentId != _rhs.ParentId) return false;
            if (Comment != _rhs.Comment) return false;
            if (Notes != _rhs.Notes) return false;
            if (VitaleRead != _rhs.VitaleRead) return false;
            if (CreationDt.AddMilliseconds(-CreationDt.Millisecond) != _rhs.CreationDt.AddMilliseconds(-_rhs.CreationDt.Millisecond)) return false;
            if (ZoneId != _rhs.ZoneId) return false;
            if (Longitude != _rhs.Longitude) return false;
            if (Latitude != _rhs.Latitude) return false;
            if (IsVulnerable != _rhs.IsVulnerable) return false;
            // A null date is only equal to another null, and two non-null dates are equal when
            // they match once milliseconds are dropped.
            if (DeathDate?.AddMilliseconds(-DeathDate.Value.Millisecond) != _rhs.DeathDate?.AddMilliseconds(-_rhs.DeathDate.Value.Millisecond)) return false;
            if (Invalid != _rhs.Invalid) return false;
            if (InvalidityStartDate?.AddMilliseconds(-InvalidityStartDate.Value.Millisecond) != _rhs.InvalidityStartDate?.AddMilliseconds(-_rhs.InvalidityStartDate.Value.Millisecond)) return false;
            if (InvalidityEndDate?.AddMilliseconds(-InvalidityEndDate.Value.Millisecond) != _rhs.InvalidityEndDate?.AddMilliseconds(-_rhs.InvalidityEndDate.Value.Millisecond)) return false;
            if (Gender != _rhs.Gender) return false;
            if (Situation != _rhs.Situation) return false;
            if (CertifiedNir != _rhs.CertifiedNir) return false;
            if (AlbuSoinsPatientId != _rhs.AlbuSoinsPatientId) return false;

            // Reached only when no check above found a difference.
            return true;
        }

        #region Navigation Definitions

        /// <summary>
        /// Lists the twelve collections in a fixed order, each seen as
        /// IEnumerable&lt;IStructuredEntity&gt; through covariance. A new array is built on every
        /// read, so it reflects any collection instances InitWith has swapped in.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new IEnumerable<IStructuredEntity>[] { Invoices, Invoices1, Beneficiaries, Rdvs, Prescriptions, Vitales, Dsis, Absences, PathologyHistories, ConsentPatients, AccountancyWritings, AccountancyWritingGuides }; } }

        /// <summary>
        /// Each entry pairs a setter that casts an untyped entity to the property's type, a getter,
        /// and a setter for the matching foreign key. Insurer writes ParentId and Prescriber writes
        /// FavoritePrescriberId, which are not same-named keys. Passing an entity of the wrong type
        /// makes the cast throw InvalidCastException. The eight entries are rebuilt on each read.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties { get { return new NavigationProperty[]
            {
                new NavigationProperty(e => VitaleAmcSupport = (AmcSupport)e, () => VitaleAmcSupport, id => VitaleAmcSupportId = id),
                new NavigationProperty(e => AttestationAmcSupport = (AmcSupport)e, () => AttestationAmcSupport, id => AttestationAmcSupportId = id),
                new NavigationProperty(e => AmoSupport = (AmoSupport)e, () => AmoSupport, id => AmoSupportId = id),
                new NavigationProperty(e => Locality = (Locality)e, () => Locality, id => LocalityId = id),
                new NavigationProperty(e => Insurer = (Patient)e, () => Insurer, id => ParentId = id),
                new NavigationProperty(e => Prescriber = (Prescriber)e, () => Prescriber, id => FavoritePrescriberId = id),
                new NavigationProperty(e => Structure = (Structure)e, () => Structure, id => StructureId = id),
                new NavigationProperty(e => Zone = (Zone)e, () => Zone, id => ZoneId = id),
            };
        } }

        #endregion // Navigation Definitions
    } // Patient
}
