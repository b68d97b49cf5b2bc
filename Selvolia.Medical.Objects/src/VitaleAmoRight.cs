/*
 * Represents one row of the VitaleAmoRight SQLite table: an entity holding a beneficiary id and an
 * optional rights begin and end date, plus its own id, timestamp bytes, user stamp and date stamp.
 * The base-class Id, TimeStampDatas, TimeStamp and UserStamp overrides read and write these stored
 * columns. InitWith copies values from another instance and reports whether anything changed,
 * Merge resolves three versions field by field, and IsSame compares two instances. The beneficiary
 * object is linked through VitaleBeneficiaryId via the single NavigationProperties entry.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	[TableAttribute("VitaleAmoRight")]
    public class VitaleAmoRight : AlbusAirMobileObject<VitaleAmoRight>
    {
        #region IMedical implementation
        /// <summary>
        /// The overrides below are marked Ignore so they get no columns of their own; each one
        /// forwards to a stored property, so Id reads and writes VitaleAmoRightId.
        /// </summary>
        [IgnoreAttribute]
        public override Guid Id
        {
            get { return (VitaleAmoRightId); }
            set { VitaleAmoRightId = value; }
        }

        [IgnoreAttribute]
        public override byte[] TimeStampDatas
        {
            get { return (VitaleAmoRightTs); }
            set { VitaleAmoRightTs = value; }
        }

        [IgnoreAttribute]
        public override DateTime TimeStamp
        {
            get { return (VitaleAmoRightDt); }
            set { VitaleAmoRightDt = value; }
        }

        [IgnoreAttribute]
        public override Guid UserStamp
        {
            get { return (VitaleAmoRightUs); }
            set { VitaleAmoRightUs = value; }
        }

        /// <summary>
        /// Fixed type tag and health-data flag; neither is stored.
        /// </summary>
        [IgnoreAttribute]
        public override eMedicalType MedicalType => eMedicalType.VitaleAmoRight;

        [IgnoreAttribute]
        public override bool ContainsHealthData => true;
        #endregion

        #region Constructors
        public VitaleAmoRight() : base() { }

        /// <summary>
        /// Copies every stored column but not the VitaleBeneficiary object. The timestamp array is
        /// assigned by reference, so both instances share one array.
        /// </summary>
        public VitaleAmoRight(VitaleAmoRight _rhs) : this()
        {
            VitaleAmoRightId = _rhs.VitaleAmoRightId;
            // The timestamp array is replaced only when exactly one side is null or when both are
            // non-null and their bytes differ; arrays with equal bytes leave the current reference
            // in place.
            if (((VitaleAmoRightTs == null) && (_rhs.VitaleAmoRightTs != null)) || ((VitaleAmoRightTs != null) && (_rhs.VitaleAmoRightTs == null)))
            {
                VitaleAmoRightTs = _rhs.VitaleAmoRightTs;
            }
            else if ((_rhs.VitaleAmoRightTs != null) && (VitaleAmoRightTs != null))
            {
                if (!VitaleAmoRightTs.SequenceEqual(_rhs.VitaleAmoRightTs))
                {
                    VitaleAmoRightTs = _rhs.VitaleAmoRightTs;
                }
            }
            VitaleAmoRightUs = _rhs.VitaleAmoRightUs;
            VitaleAmoRightDt = _rhs.VitaleAmoRightDt;
            VitaleBeneficiaryId = _rhs.VitaleBeneficiaryId;
            RightsBegin = _rhs.RightsBegin;
            RightsEnd = _rhs.RightsEnd;
        }
        #endregion

        #region Duplication
        /// <summary>
        /// Returns true when any value was changed, combined with the result of the base InitWith.
        /// VitaleBeneficiaryId and the rights dates are copied whatever the flags are.
        /// </summary>
        protected override bool InitWith(VitaleAmoRight _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // If including medical properties
            if (_includeMedicalProperties)
            {
                if (VitaleAmoRightId != _rhs.VitaleAmoRightId)
                {
                    VitaleAmoRightId = _rhs.VitaleAmoRightId;
                    result = true;
                }
                // A differing timestamp is still copied, but it makes the result true only when
                // _includeTimeStampChanges is set.
                if (((VitaleAmoRightTs == null) && (_rhs.VitaleAmoRightTs != null)) || ((VitaleAmoRightTs != null) && (_rhs.VitaleAmoRightTs == null)))
                {
                    VitaleAmoRightTs = _rhs.VitaleAmoRightTs;
                    result |= _includeTimeStampChanges;
                }
                else if ((_rhs.VitaleAmoRightTs != null) && (VitaleAmoRightTs != null))
                {
                    if (!VitaleAmoRightTs.SequenceEqual(_rhs.VitaleAmoRightTs))
                    {
                        VitaleAmoRightTs = _rhs.VitaleAmoRightTs;
                        result |= _includeTimeStampChanges;
                    }
                }
                // An empty user stamp from the source never overwrites the current one and does
                // not mark a change.
                if (VitaleAmoRightUs != _rhs.VitaleAmoRightUs)
                {
                    if (_rhs.VitaleAmoRightUs != Guid.Empty)
                    {
                        VitaleAmoRightUs = _rhs.VitaleAmoRightUs;
                        result = true;
                    }
                }
                // The millisecond component is removed from both dates before comparing, so
                // 10:00:00.250 and 10:00:00.900 compare equal and nothing is copied.
                if (VitaleAmoRightDt.AddMilliseconds(-VitaleAmoRightDt.Millisecond) != _rhs.VitaleAmoRightDt.AddMilliseconds(-_rhs.VitaleAmoRightDt.Millisecond))
                {
                    VitaleAmoRightDt = _rhs.VitaleAmoRightDt;
                    result = true;
                }
            }

            // Including all
            if (VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId)
            {
                VitaleBeneficiaryId = _rhs.VitaleBeneficiaryId;
                result = true;
            }
            // With the null-conditional operator, two null dates compare equal and a null date
            // never equals a set one; set dates are compared without their millisecond component.
            if ((RightsBegin?.AddMilliseconds(-RightsBegin.Value.Millisecond)) != (_rhs.RightsBegin?.AddMilliseconds(-_rhs.RightsBegin.Value.Millisecond)))
            {
                RightsBegin = _rhs.RightsBegin;
                result = true;
            }
            if ((RightsEnd?.AddMilliseconds(-RightsEnd.Value.Millisecond)) != (_rhs.RightsEnd?.AddMilliseconds(-_rhs.RightsEnd.Value.Millisecond)))
            {
                RightsEnd = _rhs.RightsEnd;
                result = true;
            }

            // If including navigation properties
            if (_includeNavigationProperties)
            {
                // Requesting navigation properties always reports a change, even when the same
                // beneficiary object is assigned again.
                result = true;
                VitaleBeneficiary = _rhs.VitaleBeneficiary;
            }
            return (result);
        }
        #endregion

        #region Merge
        /// <summary>
        /// Three-way merge after the base merge: for each field, if the edited value differs from
        /// the historical one and the updated value does not, the edit is kept; otherwise the
        /// updated value wins. Example: historical RightsEnd A, updated A, edited B gives B;
        /// updated C, edited B gives C. Dates here are compared exactly, milliseconds included.
        /// </summary>
        protected override void Merge(VitaleAmoRight _historycalEntity, VitaleAmoRight _updatedEntity, VitaleAmoRight _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.VitaleBeneficiaryId != _editedEntity.VitaleBeneficiaryId)
            {
                if (_historycalEntity.VitaleBeneficiaryId == _updatedEntity.VitaleBeneficiaryId)
                    VitaleBeneficiaryId = _editedEntity.VitaleBeneficiaryId;
                else VitaleBeneficiaryId = _updatedEntity.VitaleBeneficiaryId;
            }
            else VitaleBeneficiaryId = _updatedEntity.VitaleBeneficiaryId;
            if (_historycalEntity.RightsBegin != _editedEntity.RightsBegin)
            {
                if (_historycalEntity.RightsBegin == _updatedEntity.RightsBegin)
                    RightsBegin = _editedEntity.RightsBegin;
                else RightsBegin = _updatedEntity.RightsBegin;
            }
            else RightsBegin = _updatedEntity.RightsBegin;
            if (_historycalEntity.RightsEnd != _editedEntity.RightsEnd)
            {
                if (_historycalEntity.RightsEnd == _updatedEntity.RightsEnd)
                    RightsEnd = _editedEntity.RightsEnd;
                else RightsEnd = _updatedEntity.RightsEnd;
            }
            else RightsEnd = _updatedEntity.RightsEnd;
        }
        #endregion

        #region Same
        /// <summary>
        /// Uses the same comparisons as InitWith, except that a timestamp difference always returns
        /// false and the user stamp must match exactly, Guid.Empty included.
        /// </summary>
        public override bool IsSame(VitaleAmoRight _rhs, bool _includeMedicalProperties)
        {
            // Comparing base
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return (false);
            // If including medical properties
            if (_includeMedicalProperties)
            {
                if (VitaleAmoRightId != _rhs.VitaleAmoRightId)
                    return (false);
                // Two null timestamps count as the same; one null and one set do not.
                if ((VitaleAmoRightTs != null) || (_rhs.VitaleAmoRightTs != null))
                {
                    if ((VitaleAmoRightTs == null) || (_rhs.VitaleAmoRightTs == null))
                        return (false);
                    if ((VitaleAmoRightTs != null) && (_rhs.VitaleAmoRightTs != null))
                        if (!VitaleAmoRightTs.SequenceEqual(_rhs.VitaleAmoRightTs))
                            return (false);
                }
                if (VitaleAmoRightUs != _rhs.VitaleAmoRightUs)
                    return (false);
                if (VitaleAmoRightDt.AddMilliseconds(-VitaleAmoRightDt.Millisecond) != _rhs.VitaleAmoRightDt.AddMilliseconds(-_rhs.VitaleAmoRightDt.Millisecond))
                    return (false);
            }

            // Including all properties
            if (VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId)
                return (false);
            if ((RightsBegin?.AddMilliseconds(-RightsBegin.Value.Millisecond)) != (_rhs.RightsBegin?.AddMilliseconds(-_rhs.RightsBegin.Value.Millisecond)))
                return (false);
            if ((RightsEnd?.AddMilliseconds(-RightsEnd.Value.Millisecond)) != (_rhs.RightsEnd?.AddMilliseconds(-_rhs.RightsEnd.Value.Millisecond)))
                return (false);

            // Yes, they are the same
            return (true);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Stored column behind Id.
        /// </summary>
        public Guid VitaleAmoRightId { get; set; }

        /// <summary>
        /// Stored column behind TimeStampDatas; it is compared by its bytes, not by reference.
        /// </summary>
        public byte[] VitaleAmoRightTs { get; set; }

        public Guid VitaleAmoRightUs { get; set; }

        public DateTime VitaleAmoRightDt { get; set; }

        /// <summary>
        /// Foreign key to the beneficiary; the id setter in NavigationProperties assigns it.
        /// </summary>
        public Guid VitaleBeneficiaryId { get; set; }

        /// <summary>
        /// Nullable rights dates; InitWith and IsSame ignore their millisecond component, Merge
        /// does not.
        /// </summary>
        public DateTime? RightsBegin { get; set; }

        public DateTime? RightsEnd { get; set; }
        #endregion

        #region Navigation Properties
        /// <summary>
        /// Not stored; it is filled through the NavigationProperties entry or copied by InitWith
        /// when navigation properties are included.
        /// </summary>
        [IgnoreAttribute]
        public VitaleBeneficiary VitaleBeneficiary { get; set; }
        #endregion

        #region Navigation lists
        /// <summary>
        /// This entity has no child collections, so the list is empty.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return (new IEnumerable<IStructuredEntity>[]
                {
                });
            }
        }
        #endregion

        #region Navigation Properties
        /// <summary>
        /// The one entry links VitaleBeneficiary: the setter casts the given entity to
        /// VitaleBeneficiary, which throws InvalidCastException for another type, and the id setter
        /// writes VitaleBeneficiaryId.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return (new NavigationProperty[]
                {
                        new NavigationProperty(e => VitaleBeneficiary = (VitaleBeneficiary) e, () => VitaleBeneficiary, i => VitaleBeneficiaryId = i)
                });
            }
        }
        #endregion
    }
}
