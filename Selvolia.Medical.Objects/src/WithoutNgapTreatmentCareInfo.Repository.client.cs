/*
 * Maps the base entity's generic Id, TimeStamp, TimeStampDatas and UserStamp members onto this
 * type's own Id, Ts, Dt and Us columns, and fixes its medical type tag. The copy constructor,
 * InitWith, Merge and IsSame all follow the same field order, with the four stamp fields first and
 * then Quantity and Coefficient. InitWith copies values from another instance and reports whether
 * anything changed. Merge resolves Quantity and Coefficient from three versions of the entity.
 * IsSame compares two instances using the same rules InitWith uses to detect changes.
 */
using System;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using System.Runtime.CompilerServices;

namespace Selvolia.Medical.Objects
{
    [SQLite.Table("WithoutNgapTreatmentCareInfo")]
    public partial class WithoutNgapTreatmentCareInfo
    {
        #region SQLite

        /// <summary>
        /// SQLite.Ignore keeps this property out of the table mapping, so the value is stored only
        /// once, through WithoutNgapTreatmentCareInfoId, which this property reads and writes.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get
            {
                return WithoutNgapTreatmentCareInfoId;
            }
            set
            {
                WithoutNgapTreatmentCareInfoId = value;
            }
        }

        [SQLite.Ignore]
        public override Byte[] TimeStampDatas
        {
            get
            {
                return WithoutNgapTreatmentCareInfoTs;
            }
            set
            {
                WithoutNgapTreatmentCareInfoTs = value;
            }
        }

        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return WithoutNgapTreatmentCareInfoDt;
            }
            set
            {
                WithoutNgapTreatmentCareInfoDt = value;
            }
        }

        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get
            {
                return WithoutNgapTreatmentCareInfoUs;
            }
            set
            {
                WithoutNgapTreatmentCareInfoUs = value;
            }
        }

        /// <summary>
        /// The value is a constant for this type and has no setter, so nothing stored can change
        /// it.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.WithoutNgapTreatmentCareInfo;
            }
        }

        /// <summary>
        /// The value is fixed at false for every instance of this type, whatever its Quantity or
        /// Coefficient.
        /// </summary>
        [SQLite.Ignore]
        public override Boolean ContainsHealthData
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Constructor
        public WithoutNgapTreatmentCareInfo()
        {
        }
        #endregion

        #region Copy constructor
        /// <summary>
        /// Takes a field-by-field copy of the id, the stamps, Quantity and Coefficient. The Ts
        /// array is assigned by reference, so both instances share the same byte array.
        /// </summary>
        public WithoutNgapTreatmentCareInfo(WithoutNgapTreatmentCareInfo _rhs)
            : this()
        {
            WithoutNgapTreatmentCareInfoId = _rhs.WithoutNgapTreatmentCareInfoId;
            // After this(), Ts is still null, so this branch runs whenever _rhs has a Ts array.
            // When _rhs.Ts is null, neither branch runs and Ts stays null.
            if (WithoutNgapTreatmentCareInfoTs == null && _rhs.WithoutNgapTreatmentCareInfoTs != null || WithoutNgapTreatmentCareInfoTs != null && _rhs.WithoutNgapTreatmentCareInfoTs == null)
            {
                WithoutNgapTreatmentCareInfoTs = _rhs.WithoutNgapTreatmentCareInfoTs;
            }
            else if (_rhs.WithoutNgapTreatmentCareInfoTs != null && WithoutNgapTreatmentCareInfoTs != null && !WithoutNgapTreatmentCareInfoTs.SequenceEqual(_rhs.WithoutNgapTreatmentCareInfoTs))
            {
                WithoutNgapTreatmentCareInfoTs = _rhs.WithoutNgapTreatmentCareInfoTs;
            }
            WithoutNgapTreatmentCareInfoUs = _rhs.WithoutNgapTreatmentCareInfoUs;
            WithoutNgapTreatmentCareInfoDt = _rhs.WithoutNgapTreatmentCareInfoDt;
            Quantity = _rhs.Quantity;
            Coefficient = _rhs.Coefficient;
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Starts from the base result and sets lChanged to true on any real difference. The id and
        /// stamp fields are handled only when _includeMedicalProperties is true, but Quantity and
        /// Coefficient are always synced.
        /// </summary>
        protected override bool InitWith(WithoutNgapTreatmentCareInfo _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            Boolean lChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (WithoutNgapTreatmentCareInfoId != _rhs.WithoutNgapTreatmentCareInfoId)
                {
                    WithoutNgapTreatmentCareInfoId = _rhs.WithoutNgapTreatmentCareInfoId;
                    lChanged = true;
                }
                // A difference in Ts is detected by null mismatch or by byte content, not by
                // reference. It is still copied either way, but it counts as a change only when
                // _includeTimeStampChanges is true.
                if (WithoutNgapTreatmentCareInfoTs == null && _rhs.WithoutNgapTreatmentCareInfoTs != null || WithoutNgapTreatmentCareInfoTs != null && _rhs.WithoutNgapTreatmentCareInfoTs == null)
                {
                    WithoutNgapTreatmentCareInfoTs = _rhs.WithoutNgapTreatmentCareInfoTs;
                    lChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.WithoutNgapTreatmentCareInfoTs != null && WithoutNgapTreatmentCareInfoTs != null && !WithoutNgapTreatmentCareInfoTs.SequenceEqual(_rhs.WithoutNgapTreatmentCareInfoTs))
                {
                    WithoutNgapTreatmentCareInfoTs = _rhs.WithoutNgapTreatmentCareInfoTs;
                    lChanged |= _includeTimeStampChanges;
                }
                if (WithoutNgapTreatmentCareInfoUs != _rhs.WithoutNgapTreatmentCareInfoUs)
                {
                    // An empty Guid in _rhs never overwrites the local user stamp, and in that
                    // case no change is reported.
                    if (_rhs.WithoutNgapTreatmentCareInfoUs != System.Guid.Empty)
                    {
                        WithoutNgapTreatmentCareInfoUs = _rhs.WithoutNgapTreatmentCareInfoUs;
                        lChanged = true;
                    }
                }
                // Removes the millisecond component from both sides before comparing. For example,
                // 10:00:00.250 and 10:00:00.900 both become 10:00:00.000, so they count as equal
                // and nothing is copied.
                if (WithoutNgapTreatmentCareInfoDt.AddMilliseconds(- WithoutNgapTreatmentCareInfoDt.Millisecond) != _rhs.WithoutNgapTreatmentCareInfoDt.AddMilliseconds(-_rhs.WithoutNgapTreatmentCareInfoDt.Millisecond))
                {
                    WithoutNgapTreatmentCareInfoDt = _rhs.WithoutNgapTreatmentCareInfoDt;
                    lChanged = true;
                }
            }
            if (Quantity != _rhs.Quantity)
            {
                Quantity = _rhs.Quantity;
                lChanged = true;
            }
            if (Coefficient != _rhs.Coefficient)
            {
                Coefficient = _rhs.Coefficient;
                lChanged = true;
            }

            // Asking for navigation properties forces a true result, even when no values differed.
            if (_includeNavigationProperties)
            {
                lChanged = true;
            }

            return lChanged;
        }

        /// <summary>
        /// Performs a three-way merge for each field. If the edited value left the historical value
        /// while the updated one did not, the edit is kept; otherwise the updated value wins. For
        /// example, with historical 2, updated 2 and edited 3, the result is 3; with historical 2,
        /// updated 4 and edited 3, the result is 4.
        /// </summary>
        protected override void Merge(WithoutNgapTreatmentCareInfo _historycalEntity, WithoutNgapTreatmentCareInfo _updatedEntity, WithoutNgapTreatmentCareInfo _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.Quantity != _editedEntity.Quantity)
            {
                if (_historycalEntity.Quantity == _updatedEntity.Quantity)
                    Quantity = _editedEntity.Quantity;
                else
                    Quantity = _updatedEntity.Quantity; // Conflict !
            }
            else
                Quantity = _updatedEntity.Quantity;
            if (_historycalEntity.Coefficient != _editedEntity.Coefficient)
            {
                if (_historycalEntity.Coefficient == _updatedEntity.Coefficient)
                    Coefficient = _editedEntity.Coefficient;
                else
                    Coefficient = _updatedEntity.Coefficient; // Conflict !
            }
            else
                Coefficient = _updatedEntity.Coefficient;
        }

        /// <summary>
        /// Runs the base check first and stops at the first difference. Ts is compared by content,
        /// and two nulls count as equal. Unlike InitWith, an empty Us in _rhs is still a difference
        /// here.
        /// </summary>
        public override Boolean IsSame(WithoutNgapTreatmentCareInfo _rhs, Boolean _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (WithoutNgapTreatmentCareInfoId != _rhs.WithoutNgapTreatmentCareInfoId)
                    return false;
                if (WithoutNgapTreatmentCareInfoTs == null && _rhs.WithoutNgapTreatmentCareInfoTs != null || WithoutNgapTreatmentCareInfoTs != null && _rhs.WithoutNgapTreatmentCareInfoTs == null || WithoutNgapTreatmentCareInfoTs != null && _rhs.WithoutNgapTreatmentCareInfoTs != null && !WithoutNgapTreatmentCareInfoTs.SequenceEqual(_rhs.WithoutNgapTreatmentCareInfoTs))
                    return false;
                if (WithoutNgapTreatmentCareInfoUs != _rhs.WithoutNgapTreatmentCareInfoUs)
                    return false;
                // Uses the same millisecond-dropping rule as InitWith, so values that InitWith
                // would leave alone also count as the same here.
                if (WithoutNgapTreatmentCareInfoDt.AddMilliseconds(- WithoutNgapTreatmentCareInfoDt.Millisecond) != _rhs.WithoutNgapTreatmentCareInfoDt.AddMilliseconds(-_rhs.WithoutNgapTreatmentCareInfoDt.Millisecond))
                    return false;
            }
            if (Quantity != _rhs.Quantity)
                return false;
            if (Coefficient != _rhs.Coefficient)
                return false;
            return true;
        }
        #endregion
    }
}
