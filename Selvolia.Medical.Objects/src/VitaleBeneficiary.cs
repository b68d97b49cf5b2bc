/*
 * Models one beneficiary read from a Vitale card as a row of a SQLite table, with in-memory links
 * to its rights, coverages, mutual, AMC and RUF records and to a Vitale record. The class
 * overrides the base entity hooks: InitWith copies values from another instance and reports
 * whether anything changed, IsSame compares two instances field by field, and Merge resolves a
 * three-way merge between a historical, an updated and a locally edited copy. InitWith and IsSame
 * compare dates with their Millisecond component dropped, while Merge compares them exactly. The
 * base class reaches the linked records through NavigationCollections and NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using Selvolia.Medical.Contract.Pex;
using Selvolia.Medical.SesamVitale.Objects;
using SQLite;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selvolia.Medical.Objects 
{
	/// <summary>
	/// SQLite-net maps the class to the VitaleBeneficiary table. Members marked [Ignore] get no
	/// column, so the base-class overrides below are stored through the VitaleBeneficiary-prefixed
	/// properties, and linked records are held only in memory.
	/// </summary>
	[Table("VitaleBeneficiary")]
    public class VitaleBeneficiary : AlbusAirMobileObject<VitaleBeneficiary>
    {
        #region Medical entity properties

        /// <summary>
        /// Maps the base entity key onto the VitaleBeneficiaryId column. Setting it also pushes the
        /// same value into the Id of the linked AMC, mutual and RUF records that are present, so
        /// those records share this key. The Vitale link is not touched, and assigning
        /// VitaleBeneficiaryId directly skips this propagation.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return VitaleBeneficiaryId;
            }
            set
            {
                VitaleBeneficiaryId = value;
                // Each link may be null until loaded; null links are skipped and keep whatever Id
                // they had.
                if (VitaleAmc != null)
                    VitaleAmc.Id = value;
                if (VitaleMutual != null)
                    VitaleMutual.Id = value;
                if (VitaleBeneficiaryRuf != null)
                    VitaleBeneficiaryRuf.Id = value;
            }
        }

        /// <summary>
        /// Row-version bytes for the base class, stored in VitaleBeneficiaryTs; InitWith and IsSame
        /// compare them by content, not by reference.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return VitaleBeneficiaryTs;
            }
            set
            {
                VitaleBeneficiaryTs = value;
            }
        }

        /// <summary>
        /// Base timestamp backed by the VitaleBeneficiaryDt column.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return VitaleBeneficiaryDt;
            }
            set
            {
                VitaleBeneficiaryDt = value;
            }
        }

        /// <summary>
        /// Base user stamp backed by VitaleBeneficiaryUs; InitWith never overwrites it with
        /// Guid.Empty.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return VitaleBeneficiaryUs;
            }
            set
            {
                VitaleBeneficiaryUs = value;
            }
        }

        /// <summary>
        /// Constant type tag for this entity, the same for every instance.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.VitaleBeneficiary; } }

        /// <summary>
        /// Always true: beneficiary records are flagged as holding health data.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return true; } }
        #region Medical object properties

        /// <summary>
        /// Stored columns behind the four base overrides above; InitWith and IsSame handle them
        /// only when _includeMedicalProperties is set.
        /// </summary>
        public Guid VitaleBeneficiaryId { get; set; }

        public byte[] VitaleBeneficiaryTs { get; set; }

        public Guid VitaleBeneficiaryUs { get; set; }

        public DateTime VitaleBeneficiaryDt { get; set; }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Plain values taken from the card. InitWith, IsSame, Merge and the copy constructor each
        /// handle every one of them, so a new column has to be added to all four to stay compared,
        /// copied and merged.
        /// </summary>
        public bool VirtualCard { get; set; }
        /// <summary>
        /// Asks DataAnnotations-aware binding to keep empty strings instead of turning them into
        /// null; the string comparisons below treat "" and null as different values.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string UsualLastName { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string LastName { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FirstName { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address1 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address2 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address3 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address4 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address5 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CertifiedNirNumber { get; set; }

        public short CertifiedNirKey { get; set; }
        /// <summary>
        /// Nullable dates: InitWith and IsSame treat null against a value as a difference and two
        /// nulls as equal.
        /// </summary>
        public DateTime? CertifiedNirDate { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Birthday { get; set; }
        public short BirthRank { get; set; }
        public short BeneficiaryType { get; set; }
        public eBeneficiaryAmoService BeneficiaryAmoServiceCode { get; set; }
        public DateTime? BeneficiaryAmoServiceBegin { get; set; }
        public DateTime? BeneficiaryAmoServiceEnd { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string BeneficiaryAmoRufData { get; set; }
        /// <summary>
        /// Navigation collections have no column; the private setter means only the constructor and
        /// InitWith replace them.
        /// </summary>
        [Ignore]
        public ICollection<VitaleAmoRight> VitaleAmoRights { get; private set; }
        [Ignore]
        public ICollection<VitaleCoverage> VitaleCoverages { get; private set; }
        /// <summary>
        /// One-to-one links filled through NavigationProperties; they receive this entity's key
        /// whenever Id is set.
        /// </summary>
        [Ignore]
        public VitaleMutual VitaleMutual { get; set; }
        [Ignore]
        public VitaleAmc VitaleAmc { get; set; }
        [Ignore]
        public VitaleBeneficiaryRuf VitaleBeneficiaryRuf { get; set; }
        /// <summary>
        /// Link to the Vitale record; its NavigationProperty entry is the only one whose id
        /// callback writes VitaleBeneficiaryId.
        /// </summary>
        [Ignore]
        public Vitale Vitale { get; set; }

        /// <summary>
        /// Starts every string column at "" so a fresh instance never compares null against "" in
        /// InitWith, IsSame or Merge, and gives both collections empty HashSets.
        /// </summary>
        public VitaleBeneficiary()
        {
            UsualLastName = "";
            LastName = "";
            FirstName = "";
            Address1 = "";
            Address2 = "";
            Address3 = "";
            Address4 = "";
            Address5 = "";
            CertifiedNirNumber = "";
            Birthday = "";
            BeneficiaryAmoRufData = "";
            // HashSet drops duplicate elements according to the element type's equality.
            VitaleAmoRights = new HashSet<VitaleAmoRight>();
            VitaleCoverages = new HashSet<VitaleCoverage>();

        }

        /// <summary>
        /// Copies the stored columns and plain values of _rhs but no links, so the copy keeps the
        /// empty collections and null one-to-one links set up by this().
        /// </summary>
        public VitaleBeneficiary(VitaleBeneficiary _rhs)
            : this()
        {
            // this() leaves VitaleBeneficiaryTs null, so the timestamp block below takes its first
            // branch whenever _rhs has a timestamp and leaves it null otherwise. In both cases the
            // array reference is shared with _rhs rather than copied, so changing its bytes
            // affects both instances.
            VitaleBeneficiaryId = _rhs.VitaleBeneficiaryId;

            // TimeStamp byte array 
            if ((VitaleBeneficiaryTs == null && _rhs.VitaleBeneficiaryTs != null)
              || (VitaleBeneficiaryTs != null && _rhs.VitaleBeneficiaryTs == null))
            {
                // one vitalebeneficiary's timestamp is null, so assign VitaleBeneficiaryTs 
                VitaleBeneficiaryTs = _rhs.VitaleBeneficiaryTs;
            }
            else if (_rhs.VitaleBeneficiaryTs != null && VitaleBeneficiaryTs != null
              && !VitaleBeneficiaryTs.SequenceEqual(_rhs.VitaleBeneficiaryTs))
            {
                // clone VitaleBeneficiaryTs
                VitaleBeneficiaryTs = _rhs.VitaleBeneficiaryTs;
            }

            // UserStamp and TimeStamp are copied as they are, Guid.Empty included, unlike in
            // InitWith.
            VitaleBeneficiaryUs = _rhs.VitaleBeneficiaryUs;
            VitaleBeneficiaryDt = _rhs.VitaleBeneficiaryDt;
            // Strings are immutable, so sharing their references with _rhs is enough for an
            // independent copy of the plain values.
            VirtualCard = _rhs.VirtualCard;
            UsualLastName = _rhs.UsualLastName;
            LastName = _rhs.LastName;
            FirstName = _rhs.FirstName;
            Address1 = _rhs.Address1;
            Address2 = _rhs.Address2;
            Address3 = _rhs.Address3;
            Address4 = _rhs.Address4;
            Address5 = _rhs.Address5;
            CertifiedNirNumber = _rhs.CertifiedNirNumber;
            CertifiedNirKey = _rhs.CertifiedNirKey;
            CertifiedNirDate = _rhs.CertifiedNirDate;
            Birthday = _rhs.Birthday;
            BirthRank = _rhs.BirthRank;
            BeneficiaryType = _rhs.BeneficiaryType;
            BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;
            BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;
            BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;
            BeneficiaryAmoRufData = _rhs.BeneficiaryAmoRufData;
        }

        /// <summary>
        /// Overwrites this instance with the values of _rhs and returns true if anything changed,
        /// starting from the base result. Stored columns are touched only with
        /// _includeMedicalProperties, plain values are always compared and copied, and links are
        /// taken only with _includeNavigationProperties.
        /// </summary>
        protected override bool InitWith(
            VitaleBeneficiary _rhs,
            bool _includeNavigationProperties,
            bool _includeMedicalProperties,
            bool _includeTimeStampChanges)
        {
            // A change found by the base makes the result true even if no field handled here
            // differs.
            bool isMedicalEntityChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                // The key is assigned through the backing column, so linked records do not receive
                // the new value here.
                if (VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId)
                {
                    VitaleBeneficiaryId = _rhs.VitaleBeneficiaryId;
                    isMedicalEntityChanged = true;
                }
               
                // TimeStamp byte array 
                if ((VitaleBeneficiaryTs == null && _rhs.VitaleBeneficiaryTs != null)
                  || (VitaleBeneficiaryTs != null && _rhs.VitaleBeneficiaryTs == null))
                {
                    // one vitalebeneficiary's timestamp is null, so assign VitaleBeneficiaryTs 
                    VitaleBeneficiaryTs = _rhs.VitaleBeneficiaryTs;
                    // A timestamp difference is always copied but counts as a change only when
                    // _includeTimeStampChanges is set. For example, {1,2} against {1,3} with the
                    // flag false updates the bytes and leaves the result as it was.
                    isMedicalEntityChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.VitaleBeneficiaryTs != null && VitaleBeneficiaryTs != null
                  && !VitaleBeneficiaryTs.SequenceEqual(_rhs.VitaleBeneficiaryTs))
                {
                    // clone VitaleBeneficiaryTs
                    VitaleBeneficiaryTs = _rhs.VitaleBeneficiaryTs;
                    isMedicalEntityChanged |= _includeTimeStampChanges;
                }
                  

                // A Guid.Empty user stamp in _rhs never overwrites the current one and is not
                // reported as a change.
                if (VitaleBeneficiaryUs != _rhs.VitaleBeneficiaryUs && _rhs.VitaleBeneficiaryUs != Guid.Empty)
                {
                    VitaleBeneficiaryUs = _rhs.VitaleBeneficiaryUs;
                    isMedicalEntityChanged = true;
                }
                // Drops the Millisecond part on both sides first: 10:00:00.250 and 10:00:00.900
                // both become 10:00:00, so no change is reported and the current value,
                // milliseconds included, stays.
                if (VitaleBeneficiaryDt.AddMilliseconds(-VitaleBeneficiaryDt.Millisecond)
                    != _rhs.VitaleBeneficiaryDt.AddMilliseconds(-_rhs.VitaleBeneficiaryDt.Millisecond))
                {
                    VitaleBeneficiaryDt = _rhs.VitaleBeneficiaryDt;
                    isMedicalEntityChanged = true;
                }
            }
            // From here on values are compared regardless of the flags. Strings use ordinal ==, so
            // "" against null or a difference only in letter case counts as a change.
            if (VirtualCard != _rhs.VirtualCard)
            {
                VirtualCard = _rhs.VirtualCard;
                isMedicalEntityChanged = true;
            }
            if (UsualLastName != _rhs.UsualLastName)
            {
                UsualLastName = _rhs.UsualLastName;
                isMedicalEntityChanged = true;
            }
            if (LastName != _rhs.LastName)
            {
                LastName = _rhs.LastName;
                isMedicalEntityChanged = true;
            }
            if (FirstName != _rhs.FirstName)
            {
                FirstName = _rhs.FirstName;
                isMedicalEntityChanged = true;
            }
            if (Address1 != _rhs.Address1)
            {
                Address1 = _rhs.Address1;
                isMedicalEntityChanged = true;
            }
            if (Address2 != _rhs.Address2)
            {
                Address2 = _rhs.Address2;
                isMedicalEntityChanged = true;
            }
            if (Address3 != _rhs.Address3)
            {
                Address3 = _rhs.Address3;
                isMedicalEntityChanged = true;
            }
            if (Address4 != _rhs.Address4)
            {
                Address4 = _rhs.Address4;
                isMedicalEntityChanged = true;
            }
            if (Address5 != _rhs.Address5)
            {
                Address5 = _rhs.Address5;
                isMedicalEntityChanged = true;
            }
            if (CertifiedNirNumber != _rhs.CertifiedNirNumber)
            {
                CertifiedNirNumber = _rhs.CertifiedNirNumber;
                isMedicalEntityChanged = true;
            }
            if (CertifiedNirKey != _rhs.CertifiedNirKey)
            {
                CertifiedNirKey = _rhs.CertifiedNirKey;
                isMedicalEntityChanged = true;
            }
            // Nullable date rule: null against a value is a change, two nulls are equal, and two
            // values are equal when they differ only in their Millisecond part.
            if ((CertifiedNirDate == null && _rhs.CertifiedNirDate != null)
                || (CertifiedNirDate != null && _rhs.CertifiedNirDate == null) 
                || ((CertifiedNirDate != null && _rhs.CertifiedNirDate != null) 
                    && ((((DateTime)CertifiedNirDate).AddMilliseconds(-((DateTime)CertifiedNirDate).Millisecond)
                        != ((DateTime)_rhs.CertifiedNirDate).AddMilliseconds(-((DateTime)_rhs.CertifiedNirDate).Millisecond)))))
            {
                CertifiedNirDate = _rhs.CertifiedNirDate;
                isMedicalEntityChanged = true;
            }
            if (Birthday != _rhs.Birthday)
            {
                Birthday = _rhs.Birthday;
                isMedicalEntityChanged = true;
            }
            if (BirthRank != _rhs.BirthRank)
            {
                BirthRank = _rhs.BirthRank;
                isMedicalEntityChanged = true;
            }
            if (BeneficiaryType != _rhs.BeneficiaryType)
            {
                BeneficiaryType = _rhs.BeneficiaryType;
                isMedicalEntityChanged = true;
            }
            if (BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode)
            {
                BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;
                isMedicalEntityChanged = true;
            }

            // Same nullable, millisecond-free rule as CertifiedNirDate.
            if ((BeneficiaryAmoServiceBegin == null && _rhs.BeneficiaryAmoServiceBegin != null)
                || (BeneficiaryAmoServiceBegin != null && _rhs.BeneficiaryAmoServiceBegin == null)
                || ((BeneficiaryAmoServiceBegin != null && _rhs.BeneficiaryAmoServiceBegin != null)
                    && ((((DateTime)BeneficiaryAmoServiceBegin).AddMilliseconds(-((DateTime)BeneficiaryAmoServiceBegin).Millisecond)
                        != ((DateTime)_rhs.BeneficiaryAmoServiceBegin).AddMilliseconds(-((DateTime)_rhs.BeneficiaryAmoServiceBegin).Millisecond)))))
            {
                BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;
                isMedicalEntityChanged = true;
            }

            // Same rule again for the end of the AMO service period.
            if ((BeneficiaryAmoServiceEnd == null && _rhs.BeneficiaryAmoServiceEnd != null)
                || (BeneficiaryAmoServiceEnd != null && _rhs.BeneficiaryAmoServiceEnd == null)
                || ((BeneficiaryAmoServiceEnd != null && _rhs.BeneficiaryAmoServiceEnd != null)
                    && ((((DateTime)BeneficiaryAmoServiceEnd).AddMilliseconds(-((DateTime)BeneficiaryAmoServiceEnd).Millisecond)
                        != ((DateTime)_rhs.BeneficiaryAmoServiceEnd).AddMilliseconds(-((DateTime)_rhs.BeneficiaryAmoServiceEnd).Millisecond)))))
            {
                BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;
                isMedicalEntityChanged = true;
            }
            if (BeneficiaryAmoRufData != _rhs.BeneficiaryAmoRufData)
            {
                BeneficiaryAmoRufData = _rhs.BeneficiaryAmoRufData;
                isMedicalEntityChanged = true;
            }
            // With navigation properties requested, the result is always true whatever the links
            // held before.
            if (_includeNavigationProperties)
            {
                isMedicalEntityChanged = true;
                // Collections and linked objects are taken by reference, so both instances then
                // share the same sets and objects.
                VitaleAmoRights = _rhs.VitaleAmoRights;
                VitaleCoverages = _rhs.VitaleCoverages;
                VitaleMutual = _rhs.VitaleMutual;
                VitaleAmc = _rhs.VitaleAmc;
                VitaleBeneficiaryRuf = _rhs.VitaleBeneficiaryRuf;
                Vitale = _rhs.Vitale;
            }
            return isMedicalEntityChanged;
        }
        /// <summary>
        /// Three-way merge into this instance, with _historycalEntity as the common starting point.
        /// For each field, a value the edited copy did not change takes the updated value. A value
        /// the edited copy did change keeps the edit only if the updated copy still equals the
        /// historical value; otherwise the updated value wins.
        /// </summary>
        protected override void Merge(VitaleBeneficiary _historycalEntity, VitaleBeneficiary _updatedEntity, VitaleBeneficiary _editedEntity)
        {
            // Base fields are merged first; this override merges only the plain values and leaves
            // the stored columns and links as they are.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // LastName traced below: historical "A", edited "B", updated "A" gives "B"; historical
            // "A", edited "B", updated "C" gives "C"; historical "A", edited "A", updated "C"
            // gives "C".
            if (_historycalEntity.VirtualCard != _editedEntity.VirtualCard)
                VirtualCard = _historycalEntity.VirtualCard == _updatedEntity.VirtualCard ? _editedEntity.VirtualCard : _updatedEntity.VirtualCard;
            else
                VirtualCard = _updatedEntity.VirtualCard;
            if (_historycalEntity.UsualLastName != _editedEntity.UsualLastName)
                UsualLastName = _historycalEntity.UsualLastName == _updatedEntity.UsualLastName ? _editedEntity.UsualLastName : _updatedEntity.UsualLastName;
            else
                UsualLastName = _updatedEntity.UsualLastName;
            if (_historycalEntity.LastName != _editedEntity.LastName)
                LastName = _historycalEntity.LastName == _updatedEntity.LastName ? _editedEntity.LastName : _updatedEntity.LastName;
            else
                LastName = _updatedEntity.LastName;
            if (_historycalEntity.FirstName != _editedEntity.FirstName)
                FirstName = _historycalEntity.FirstName == _updatedEntity.FirstName ? _editedEntity.FirstName : _updatedEntity.FirstName;
            else
                FirstName = _updatedEntity.FirstName;
            if (_historycalEntity.Address1 != _editedEntity.Address1)
                Address1 = _historycalEntity.Address1 == _updatedEntity.Address1 ? _editedEntity.Address1 : _updatedEntity.Address1;
            else
                Address1 = _updatedEntity.Address1;
            if (_historycalEntity.Address2 != _editedEntity.Address2)
                Address2 = _historycalEntity.Address2 == _updatedEntity.Address2 ? _editedEntity.Address2 : _updatedEntity.Address2;
            else
                Address2 = _updatedEntity.Address2;
            if (_historycalEntity.Address3 != _editedEntity.Address3)
                Address3 = _historycalEntity.Address3 == _updatedEntity.Address3 ? _editedEntity.Address3 : _updatedEntity.Address3;
            else
                Address3 = _updatedEntity.Address3;
            if (_historycalEntity.Address4 != _editedEntity.Address4)
                Address4 = _historycalEntity.Address4 == _updatedEntity.Address4 ? _editedEntity.Address4 : _updatedEntity.Address4;
            else
                Address4 = _updatedEntity.Address4;
            if (_historycalEntity.Address5 != _editedEntity.Address5)
                Address5 = _historycalEntity.Address5 == _updatedEntity.Address5 ? _editedEntity.Address5 : _updatedEntity.Address5;
            else
                Address5 = _updatedEntity.Address5;
            if (_historycalEntity.CertifiedNirNumber != _editedEntity.CertifiedNirNumber)
                CertifiedNirNumber = _historycalEntity.CertifiedNirNumber == _updatedEntity.CertifiedNirNumber ? _editedEntity.CertifiedNirNumber : _updatedEntity.CertifiedNirNumber;
            else
                CertifiedNirNumber = _updatedEntity.CertifiedNirNumber;
            if (_historycalEntity.CertifiedNirKey != _editedEntity.CertifiedNirKey)
                CertifiedNirKey = _historycalEntity.CertifiedNirKey == _updatedEntity.CertifiedNirKey ? _editedEntity.CertifiedNirKey : _updatedEntity.CertifiedNirKey;
            else
                CertifiedNirKey = _updatedEntity.CertifiedNirKey;
            // Nullable dates are compared exactly here, milliseconds included, unlike in InitWith
            // and IsSame, so a date edited only in milliseconds counts as an edit.
            if (_historycalEntity.CertifiedNirDate != _editedEntity.CertifiedNirDate)
                CertifiedNirDate = _historycalEntity.CertifiedNirDate == _updatedEntity.CertifiedNirDate ? _editedEntity.CertifiedNirDate : _updatedEntity.CertifiedNirDate;
            else
                CertifiedNirDate = _updatedEntity.CertifiedNirDate;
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
            if (_historycalEntity.BeneficiaryAmoServiceCode != _editedEntity.BeneficiaryAmoServiceCode)
                BeneficiaryAmoServiceCode = _historycalEntity.BeneficiaryAmoServiceCode == _updatedEntity.BeneficiaryAmoServiceCode ? _editedEntity.BeneficiaryAmoServiceCode : _updatedEntity.BeneficiaryAmoServiceCode;
            else
                BeneficiaryAmoServiceCode = _updatedEntity.BeneficiaryAmoServiceCode;
            if (_historycalEntity.BeneficiaryAmoServiceBegin != _editedEntity.BeneficiaryAmoServiceBegin)
                BeneficiaryAmoServiceBegin = _historycalEntity.BeneficiaryAmoServiceBegin == _updatedEntity.BeneficiaryAmoServiceBegin ? _editedEntity.BeneficiaryAmoServiceBegin : _updatedEntity.BeneficiaryAmoServiceBegin;
            else
                BeneficiaryAmoServiceBegin = _updatedEntity.BeneficiaryAmoServiceBegin;
            if (_historycalEntity.BeneficiaryAmoServiceEnd != _editedEntity.BeneficiaryAmoServiceEnd)
                BeneficiaryAmoServiceEnd = _historycalEntity.BeneficiaryAmoServiceEnd == _updatedEntity.BeneficiaryAmoServiceEnd ? _editedEntity.BeneficiaryAmoServiceEnd : _updatedEntity.BeneficiaryAmoServiceEnd;
            else
                BeneficiaryAmoServiceEnd = _updatedEntity.BeneficiaryAmoServiceEnd;
            if (_historycalEntity.BeneficiaryAmoRufData != _editedEntity.BeneficiaryAmoRufData)
                BeneficiaryAmoRufData = _historycalEntity.BeneficiaryAmoRufData == _updatedEntity.BeneficiaryAmoRufData ? _editedEntity.BeneficiaryAmoRufData : _updatedEntity.BeneficiaryAmoRufData;
            else
                BeneficiaryAmoRufData = _updatedEntity.BeneficiaryAmoRufData;
             
        }

        /// <summary>
        /// Returns true only when every compared field matches, stopping at the first difference
        /// after the base check. Stored columns are compared only with _includeMedicalProperties,
        /// and links are never compared here.
        /// </summary>
        public override bool IsSame(VitaleBeneficiary _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId)
                    return false;
                // False when exactly one timestamp is null or both are set with different bytes;
                // two null timestamps count as equal.
                if ((VitaleBeneficiaryTs != null || _rhs.VitaleBeneficiaryTs != null)
                  && (VitaleBeneficiaryTs == null || _rhs.VitaleBeneficiaryTs == null 
                   || (VitaleBeneficiaryTs != null && _rhs.VitaleBeneficiaryTs != null
                    && !VitaleBeneficiaryTs.SequenceEqual(_rhs.VitaleBeneficiaryTs))))
                    return false;
                // Exact comparison here, so Guid.Empty against a set stamp is a difference,
                // although InitWith would not copy the empty value.
                if (VitaleBeneficiaryUs != _rhs.VitaleBeneficiaryUs)
                    return false;
                // Same millisecond-free rule as InitWith, so two values differing only in their
                // Millisecond part compare as the same.
                if (VitaleBeneficiaryDt.AddMilliseconds(-VitaleBeneficiaryDt.Millisecond)
                    != _rhs.VitaleBeneficiaryDt.AddMilliseconds(-_rhs.VitaleBeneficiaryDt.Millisecond))
                    return false;
            }
            // Plain values are compared whatever _includeMedicalProperties says.
            if (VirtualCard != _rhs.VirtualCard)
                return false;
            if (UsualLastName != _rhs.UsualLastName)
                return false;
            if (LastName != _rhs.LastName)
                return false;
            if (FirstName != _rhs.FirstName)
                return false;
            if (Address1 != _rhs.Address1)
                return false;
            if (Address2 != _rhs.Address2)
                return false;
            if (Address3 != _rhs.Address3)
                return false;
            if (Address4 != _rhs.Address4)
                return false;
            if (Address5 != _rhs.Address5)
                return false;
            if (CertifiedNirNumber != _rhs.CertifiedNirNumber)
                return false;
            if (CertifiedNirKey != _rhs.CertifiedNirKey)
                return false;
            // Same nullable, millisecond-free date rule as in InitWith.
            if ((CertifiedNirDate == null && _rhs.CertifiedNirDate != null)
                || (CertifiedNirDate != null && _rhs.CertifiedNirDate == null)
                || ((CertifiedNirDate != null && _rhs.CertifiedNirDate != null)
                    && ((((DateTime)CertifiedNirDate).AddMilliseconds(-((DateTime)CertifiedNirDate).Millisecond)
                        != ((DateTime)_rhs.CertifiedNirDate).AddMilliseconds(-((DateTime)_rhs.CertifiedNirDate).Millisecond)))))
                return false;
            if (Birthday != _rhs.Birthday)
                return false;
            if (BirthRank != _rhs.BirthRank)
                return false;
            if (BeneficiaryType != _rhs.BeneficiaryType)
                return false;
            if (BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode)
                return false;

            if ((BeneficiaryAmoServiceBegin == null && _rhs.BeneficiaryAmoServiceBegin != null)
                || (BeneficiaryAmoServiceBegin != null && _rhs.BeneficiaryAmoServiceBegin == null)
                || ((BeneficiaryAmoServiceBegin != null && _rhs.BeneficiaryAmoServiceBegin != null)
                    && ((((DateTime)BeneficiaryAmoServiceBegin).AddMilliseconds(-((DateTime)BeneficiaryAmoServiceBegin).Millisecond)
                        != ((DateTime)_rhs.BeneficiaryAmoServiceBegin).AddMilliseconds(-((DateTime)_rhs.BeneficiaryAmoServiceBegin).Millisecond)))))
                return false;

            if ((BeneficiaryAmoServiceEnd == null && _rhs.BeneficiaryAmoServiceEnd != null)
                || (BeneficiaryAmoServiceEnd != null && _rhs.BeneficiaryAmoServiceEnd == null)
                || ((BeneficiaryAmoServiceEnd != null && _rhs.BeneficiaryAmoServiceEnd != null)
                    && ((((DateTime)BeneficiaryAmoServiceEnd).AddMilliseconds(-((DateTime)BeneficiaryAmoServiceEnd).Millisecond)
                        != ((DateTime)_rhs.BeneficiaryAmoServiceEnd).AddMilliseconds(-((DateTime)_rhs.BeneficiaryAmoServiceEnd).Millisecond)))))
                return false;
            if (BeneficiaryAmoRufData != _rhs.BeneficiaryAmoRufData)
                return false;
            return true;
        }
        #endregion

        #region Entity properties

        #region NavigationCollection(s)

        /// <summary>
        /// Hands the two collections to the base class. The array is rebuilt on each read, so it
        /// reflects whichever sets InitWith last assigned.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] 
                {
                    VitaleAmoRights,
                    VitaleCoverages,
                };
            }
        }
        #endregion

        #region NavigationProperty(ies)
        /// <summary>
        /// One entry per one-to-one link, each with a setter that casts the given entity to the
        /// link's type, a getter and an id callback. The cast throws InvalidCastException when it
        /// is handed an entity of another type.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Only the Vitale entry's callback stores the id, and it writes
                // VitaleBeneficiaryId rather than Id, so the three other links do not receive it;
                // their own callbacks ignore the id they are given.
                return new NavigationProperty[] {
                    new NavigationProperty(
                        e => VitaleMutual = (VitaleMutual)e, 
                        () => VitaleMutual,  
                        id => { }),
                    new NavigationProperty(
                        e => VitaleAmc = (VitaleAmc)e, 
                        () => VitaleAmc,  
                        id => { }),
                    new NavigationProperty(
                        e => VitaleBeneficiaryRuf = (VitaleBeneficiaryRuf)e, 
                        () => VitaleBeneficiaryRuf,  
                        id => { }),
                    new NavigationProperty(
                        e => Vitale = (Vitale)e, 
                        () => Vitale,  
                        id => VitaleBeneficiaryId = id)
                    };
            }
        }
        #endregion

        #endregion
    }
}
