/*
 * Maps one row of the HpSmartcard SQLite table: a set of card fields tied to one Hp through HpId,
 * namely the card type, the national identifier with its type and key, a civility code, the names
 * and a ReadDate. It follows the same entity pattern as the other objects. The overrides route Id
 * and the Ts, Dt and Us stamps to its own columns, InitWith copies and reports changes, IsSame
 * compares, and Merge resolves a three-way edit field by field. An HpSmartcardContext shares this
 * entity's key. The Id setter pushes the key into a loaded context, and the context's navigation
 * id setter does nothing, so keys flow only from the card to its context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.SesamVitale.Objects;
using SQLite;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// POCO for HpSmartcard table
    /// </summary>
    [Table("HpSmartcard")]
    public class HpSmartcard : AlbusAirMobileObject<HpSmartcard>
    {
        #region Indexer

        [Ignore]
        public override Guid Id
        {
            get { return HpSmartcardId; }
            // Setting Id also writes the new key into HpSmartcardContext, but only if one is
            // loaded at that moment. Assigning HpSmartcardId directly, as the copy constructor and
            // InitWith do, does not reach the context.
            set { HpSmartcardId = value; if (HpSmartcardContext != null) HpSmartcardContext.Id = value; }
        }

        [Ignore]
        public override byte[] TimeStampDatas
        {
            // Returns the HpSmartcardTs array itself, so callers share the stored stamp bytes.
            get { return HpSmartcardTs; }
            set { HpSmartcardTs = value; }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get { return HpSmartcardDt; }
            set { HpSmartcardDt = value; }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get { return HpSmartcardUs; }
            set { HpSmartcardUs = value; }
        }

        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                // A fixed tag, the same for every instance, that identifies this entity type to
                // shared code.
                return eMedicalType.HpSmartcard;
            }
        }

        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                // Constant for every card, whatever its fields hold.
                return false;
            }
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Sets the three strings to empty rather than null and gives ReadDate a fixed early date
        /// instead of DateTime.MinValue. The Int16 fields start at 0 and the enums at their default
        /// members.
        /// </summary>
        public HpSmartcard()
        {
            NationalIdentifier = "";
            LastName = "";
            FirstName = "";
            ReadDate = new DateTime(1899, 12, 31);
        }

        /// <summary>
        /// Copies every column but neither Hp nor HpSmartcardContext, so the copy starts with both
        /// unloaded.
        /// </summary>
        public HpSmartcard(HpSmartcard _rhs) :
            this()
        {
            HpSmartcardId = _rhs.HpSmartcardId;
            // this() leaves HpSmartcardTs null, so only the first branch can run: a non-null
            // source array is taken by reference.
            if ((HpSmartcardTs == null && _rhs.HpSmartcardTs != null) || (HpSmartcardTs != null && _rhs.HpSmartcardTs == null))
            {
                HpSmartcardTs = _rhs.HpSmartcardTs;
            }
            else
                if (_rhs.HpSmartcardTs != null && HpSmartcardTs != null && HpSmartcardTs.SequenceEqual(_rhs.HpSmartcardTs) == false)
                {
                    HpSmartcardTs = _rhs.HpSmartcardTs;
                }

            HpSmartcardUs = _rhs.HpSmartcardUs;
            HpSmartcardDt = _rhs.HpSmartcardDt;
            HpId = _rhs.HpId;
            ReadDate = _rhs.ReadDate;
            SmartcardType = _rhs.SmartcardType;
            NationalIdentifierType = _rhs.NationalIdentifierType;
            NationalIdentifier = _rhs.NationalIdentifier;
            NationalIdentifierKey = _rhs.NationalIdentifierKey;
            CivilityCode = _rhs.CivilityCode;
            LastName = _rhs.LastName;
            FirstName = _rhs.FirstName;
        }

        /// <summary>
        /// Init with.
        /// </summary>
        /// <param name="_rhs">The rhs.</param>
        /// <returns></returns>
        protected override bool InitWith(HpSmartcard _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            // Starts from the base result, so a change found by the base class stays reported.
            Boolean _isModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // The id and stamps are handled only when medical properties are requested; the card
            // fields below are always compared.
            if (_includeMedicalProperties)
            {
                if (HpSmartcardId != _rhs.HpSmartcardId)
                {
                    HpSmartcardId = _rhs.HpSmartcardId;
                    _isModified = true;
                }
                // A stamp difference is always copied, but it marks the card modified only when
                // _includeTimeStampChanges is set.
                if ((HpSmartcardTs == null && _rhs.HpSmartcardTs != null) || (HpSmartcardTs != null && _rhs.HpSmartcardTs == null))
                {
                    HpSmartcardTs = _rhs.HpSmartcardTs;
                    _isModified |= _includeTimeStampChanges;
                }
                else
                    if (_rhs.HpSmartcardTs != null && HpSmartcardTs != null && HpSmartcardTs.SequenceEqual(_rhs.HpSmartcardTs) == false)
                    {
                        HpSmartcardTs = _rhs.HpSmartcardTs;
                        _isModified |= _includeTimeStampChanges;
                    }
                // An empty source Us is ignored instead of clearing the stored user stamp.
                if ((HpSmartcardUs != _rhs.HpSmartcardUs) && (_rhs.HpSmartcardUs != Guid.Empty)) { HpSmartcardUs = _rhs.HpSmartcardUs; _isModified = true; }
                // Whole milliseconds are removed before comparing, so stamps that differ only
                // below the second count as unchanged.
                if (HpSmartcardDt.AddMilliseconds(-HpSmartcardDt.Millisecond) != _rhs.HpSmartcardDt.AddMilliseconds(-_rhs.HpSmartcardDt.Millisecond)) { HpSmartcardDt = _rhs.HpSmartcardDt; _isModified = true; }
            }
            if (HpId != _rhs.HpId)
            {
                HpId = _rhs.HpId;
                _isModified = true;
            }
            // Uses the same truncation: a ReadDate of 09:15:00.400 against 09:15:00.999 is not a
            // change.
            if (ReadDate.AddMilliseconds(-ReadDate.Millisecond) != _rhs.ReadDate.AddMilliseconds(-_rhs.ReadDate.Millisecond))
            {
                ReadDate = _rhs.ReadDate;
                _isModified = true;
            }
            if (SmartcardType != _rhs.SmartcardType)
            {
                SmartcardType = _rhs.SmartcardType;
                _isModified = true;
            }
            if (NationalIdentifierType != _rhs.NationalIdentifierType)
            {
                NationalIdentifierType = _rhs.NationalIdentifierType;
                _isModified = true;
            }
            // String inequality here compares by value, so null and an empty string count as
            // different and overwrite each other.
            if (NationalIdentifier != _rhs.NationalIdentifier)
            {
                NationalIdentifier = _rhs.NationalIdentifier;
                _isModified = true;
            }
            if (NationalIdentifierKey != _rhs.NationalIdentifierKey)
            {
                NationalIdentifierKey = _rhs.NationalIdentifierKey;
                _isModified = true;
            }
            if (CivilityCode != _rhs.CivilityCode)
            {
                CivilityCode = _rhs.CivilityCode;
                _isModified = true;
            }
            if (LastName != _rhs.LastName)
            {
                LastName = _rhs.LastName;
                _isModified = true;
            }
            if (FirstName != _rhs.FirstName)
            {
                FirstName = _rhs.FirstName;
                _isModified = true;
            }
            // Including navigations always reports a change and takes the source's Hp and context
            // references as they are.
            if (_includeNavigationProperties)
            {
                _isModified = true;
                Hp = _rhs.Hp;
                HpSmartcardContext = _rhs.HpSmartcardContext;
            }
            return _isModified;
        }

        /// <summary>
        /// Merges the specified _historycal entity.
        /// </summary>
        /// <param name="_historycalEntity">The _historycal entity.</param>
        /// <param name="_updatedEntity">The _updated entity.</param>
        /// <param name="_editedEntity">The _edited entity.</param>
        protected override void Merge(HpSmartcard _historycalEntity, HpSmartcard _updatedEntity, HpSmartcard _editedEntity)
        {
            // Runs the base merge before the card fields are resolved.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Applies a three-way rule. If only the edit changed HpId, the edit is kept. If the
            // other side changed it too, the updated value wins. Otherwise the updated value is
            // taken.
            if (_historycalEntity.HpId != _editedEntity.HpId)
            {
                if (_historycalEntity.HpId == _updatedEntity.HpId)
                    HpId = _editedEntity.HpId;
                else
                    // Conflict resolution!
                    HpId = _updatedEntity.HpId;
            }
            else
                HpId = _updatedEntity.HpId;

            // This check compares ReadDate exactly, milliseconds included, unlike InitWith and
            // IsSame, so a difference of a few milliseconds counts as an edit here.
            if (_historycalEntity.ReadDate != _editedEntity.ReadDate)
            {
                if (_historycalEntity.ReadDate == _updatedEntity.ReadDate)
                    ReadDate = _editedEntity.ReadDate;
                else
                    // Conflict resolution!
                    ReadDate = _updatedEntity.ReadDate;
            }
            else
                ReadDate = _updatedEntity.ReadDate;

            if (_historycalEntity.SmartcardType != _editedEntity.SmartcardType)
            {
                if (_historycalEntity.SmartcardType == _updatedEntity.SmartcardType)
                    SmartcardType = _editedEntity.SmartcardType;
                else
                    // Conflict resolution!
                    SmartcardType = _updatedEntity.SmartcardType;
            }
            else
                SmartcardType = _updatedEntity.SmartcardType;

            if (_historycalEntity.NationalIdentifierType != _editedEntity.NationalIdentifierType)
            {
                if (_historycalEntity.NationalIdentifierType == _updatedEntity.NationalIdentifierType)
                    NationalIdentifierType = _editedEntity.NationalIdentifierType;
                else
                    // Conflict resolution!
                    NationalIdentifierType = _updatedEntity.NationalIdentifierType;
            }
            else
                NationalIdentifierType = _updatedEntity.NationalIdentifierType;

            // Applies the same three-way rule to the identifier string, by value.
            if (_historycalEntity.NationalIdentifier != _editedEntity.NationalIdentifier)
            {
                if (_historycalEntity.NationalIdentifier == _updatedEntity.NationalIdentifier)
                    NationalIdentifier = _editedEntity.NationalIdentifier;
                else
                    // Conflict resolution!
                    NationalIdentifier = _updatedEntity.NationalIdentifier;
            }
            else
                NationalIdentifier = _updatedEntity.NationalIdentifier;

            if (_historycalEntity.NationalIdentifierKey != _editedEntity.NationalIdentifierKey)
            {
                if (_historycalEntity.NationalIdentifierKey == _updatedEntity.NationalIdentifierKey)
                    NationalIdentifierKey = _editedEntity.NationalIdentifierKey;
                else
                    // Conflict resolution!
                    NationalIdentifierKey = _updatedEntity.NationalIdentifierKey;
            }
            else
                NationalIdentifierKey = _updatedEntity.NationalIdentifierKey;

            if (_historycalEntity.CivilityCode != _editedEntity.CivilityCode)
            {
                if (_historycalEntity.CivilityCode == _updatedEntity.CivilityCode)
                    CivilityCode = _editedEntity.CivilityCode;
                else
                    // Conflict resolution!
                    CivilityCode = _updatedEntity.CivilityCode;
            }
            else
                CivilityCode = _updatedEntity.CivilityCode;

            // Applies the same three-way rule as above. When the two sides disagree, the updated
            // name wins over the edited one.
            if (_historycalEntity.LastName != _editedEntity.LastName)
            {
                if (_historycalEntity.LastName == _updatedEntity.LastName)
                    LastName = _editedEntity.LastName;
                else
                    // Conflict resolution!
                    LastName = _updatedEntity.LastName;
            }
            else
                LastName = _updatedEntity.LastName;

            if (_historycalEntity.FirstName != _editedEntity.FirstName)
            {
                if (_historycalEntity.FirstName == _updatedEntity.FirstName)
                    FirstName = _editedEntity.FirstName;
                else
                    // Conflict resolution!
                    FirstName = _updatedEntity.FirstName;
            }
            else
                FirstName = _updatedEntity.FirstName;
        }


        /// <summary>
        /// Determines whether the specified _rhs is same.
        /// </summary>
        /// <param name="_rhs">The _rhs.</param>
        /// <returns>
        ///   <c>true</c> if the specified _rhs is same; otherwise, <c>false</c>.
        /// </returns>
        public override Boolean IsSame(HpSmartcard _rhs, Boolean _includeMedicalProperties)
        {
            // Returns false at the first mismatch, beginning with the base checks.
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return false;
            if (_includeMedicalProperties)
            {
                if (HpSmartcardId != _rhs.HpSmartcardId) return false;
                if ((HpSmartcardTs == null && _rhs.HpSmartcardTs != null) || (HpSmartcardTs != null && _rhs.HpSmartcardTs == null)) return false;
                if (HpSmartcardTs != null && _rhs.HpSmartcardTs != null && HpSmartcardTs.SequenceEqual(_rhs.HpSmartcardTs) == false) return false;
                // An empty source Us counts as a difference here, although InitWith would skip it.
                if (HpSmartcardUs != _rhs.HpSmartcardUs) return false;
                if (HpSmartcardDt.AddMilliseconds(-HpSmartcardDt.Millisecond) != _rhs.HpSmartcardDt.AddMilliseconds(-_rhs.HpSmartcardDt.Millisecond)) return false;
            }
            if (HpId != _rhs.HpId)
                return false;
            // Truncates milliseconds the same way InitWith does, so the two agree on ReadDate
            // equality.
            if (ReadDate.AddMilliseconds(-ReadDate.Millisecond) != _rhs.ReadDate.AddMilliseconds(-_rhs.ReadDate.Millisecond))
                return false;
            if (SmartcardType != _rhs.SmartcardType)
                return false;
            if (NationalIdentifierType != _rhs.NationalIdentifierType)
                return false;
            if (NationalIdentifier != _rhs.NationalIdentifier)
                return false;
            if (NationalIdentifierKey != _rhs.NationalIdentifierKey)
                return false;
            if (CivilityCode != _rhs.CivilityCode)
                return false;
            if (LastName != _rhs.LastName)
                return false;
            if (FirstName != _rhs.FirstName)
                return false;
            return true;
        }

        #endregion

        #region Properties
        /// <summary>
        /// The primary key, which Id also reads and writes. HpSmartcardContext uses the same value
        /// as its key.
        /// </summary>
        public Guid HpSmartcardId { get; set; }

        public byte[] HpSmartcardTs { get; set; }

        public Guid HpSmartcardUs { get; set; }

        public DateTime HpSmartcardDt { get; set; }

        /// <summary>
        /// The foreign key to Hp. It is written directly or through the Hp navigation entry's id
        /// setter.
        /// </summary>
        public Guid HpId { get; set; }

        /// <summary>
        /// Compared without whole milliseconds in InitWith and IsSame, but exactly in Merge.
        /// </summary>
        public DateTime ReadDate { get; set; }

        public eHpSmartcardType SmartcardType { get; set; }

        public eNationalIdentificationType NationalIdentifierType { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String NationalIdentifier { get; set; }

        /// <summary>
        /// Stored as a 16-bit number. It starts at 0 and is copied and compared like the other
        /// fields.
        /// </summary>
        public Int16 NationalIdentifierKey { get; set; }

        public Int16 CivilityCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String LastName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String FirstName { get; set; }

        /// <summary>
        /// Not a column. It stays null until a navigation setter or InitWith assigns it.
        /// </summary>
        [Ignore]
        public Hp Hp { get; set; }

        /// <summary>
        /// Not a column. While it is loaded, the Id setter keeps its Id equal to this card's key.
        /// </summary>
        [Ignore]
        public HpSmartcardContext HpSmartcardContext { get; set; }

        #endregion

        #region structuredEntity
        /// <summary>
        /// Gets the navigation collections.
        /// </summary>
        /// <value>
        /// The navigation collections.
        /// </value>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // Returns an empty array: this entity owns no child collections.
                return new IEnumerable<IStructuredEntity>[] {
                                    };
            }
        }

        /// <summary>
        /// Gets the navigation properties.
        /// </summary>
        /// <value>
        /// The navigation properties.
        /// </value>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // The first entry links Hp to HpId. The second loads or reads the context but
                // leaves every key unchanged.
                return new[] {
                                    new NavigationProperty(
                                        _entity => Hp = (Hp)_entity,
                                        () => Hp,
                                        _id => HpId=_id
                                    ),
                                    new NavigationProperty(
                                        _entity => HpSmartcardContext = (HpSmartcardContext)_entity,
                                        () => HpSmartcardContext,
                                        _id => {} // Don't set 1-0 primary key! Hide with empty implementation!
                                    ),
                                                                    };
            }
        }
        #endregion
    }
}
