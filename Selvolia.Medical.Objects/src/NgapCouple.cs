/*
 * Holds one row of the SQLite table "NgapCouple", which links a parent Ngap to a child Ngap by
 * their ids together with a numeric CoupleFunction, alongside identity and stamp columns. The copy
 * constructor duplicates the columns. InitWith pulls values from another instance and reports
 * whether anything changed, Merge settles the link fields from three versions, and IsSame compares
 * two instances. The two navigation property descriptors let the base class set ParentNgap and
 * ChildNgap objects and keep their id columns in step.
 */
namespace Selvolia.Medical.Objects
{
    using Selvolia.Portable;
    using Selvolia.Data.Entity;
    using Selvolia.Diagnostics.Contract;
    using Selvolia.Medical.Objects.About;
    using Selvolia.Medical.Contract;
    using Selvolia.Medical.Mobile.Contract;
    using System;
    using System.Linq;
    using System.ComponentModel.DataAnnotations;
    using System.Collections.Generic;
    using SQLite;

    #region NgapCouple

    [TableAttribute("NgapCouple")]
    public class NgapCouple : AlbusAirMobileObject<NgapCouple>
    {
        /// <summary>
        /// No defaults are set here, so ParentNgap and ChildNgap start null and the ids start as
        /// Guid.Empty until assigned.
        /// </summary>
        public NgapCouple()
        {
        }

        /// <summary>
        /// Copies the columns only; ParentNgap and ChildNgap are not copied and stay null on the
        /// new instance.
        /// </summary>
        public NgapCouple(NgapCouple _rhs)
            : this()
        {
            NgapCoupleId = _rhs.NgapCoupleId;
            // Assigns the array when exactly one side is null or the bytes differ. Equal contents
            // or two nulls leave the current reference in place.
            if (ReferenceEquals(NgapCoupleTs, null) != ReferenceEquals(_rhs.NgapCoupleTs, null)
                ||
                !ReferenceEquals(NgapCoupleTs, null) && ReferenceEquals(_rhs.NgapCoupleTs, null)
                )
            {
                NgapCoupleTs = _rhs.NgapCoupleTs;
            }
            else if (!ReferenceEquals(_rhs.NgapCoupleTs, null)
                    && !ReferenceEquals(NgapCoupleTs, null)
                    && !NgapCoupleTs.SequenceEqual(_rhs.NgapCoupleTs)
                    )
            {
                NgapCoupleTs = _rhs.NgapCoupleTs;
            }
            NgapCoupleUs = _rhs.NgapCoupleUs;
            NgapCoupleDt = _rhs.NgapCoupleDt;
            ParentNgapId = _rhs.ParentNgapId;
            CoupleFunction = _rhs.CoupleFunction;
            ChildNgapId = _rhs.ChildNgapId;
        }

        /// <summary>
        /// Returns true when any value was taken from _rhs. Identity and stamp columns are only
        /// considered when _includeMedicalProperties is set, and a timestamp difference only counts
        /// when _includeTimeStampChanges is set.
        /// </summary>
        protected override bool InitWith(NgapCouple _rhs
                                        , bool _includeNavigationProperties
                                        , bool _includeMedicalProperties
                                        , bool _includeTimeStampChanges
                                        )
        {
            var hasChange = base.InitWith(_rhs
                                         , _includeNavigationProperties
                                         , _includeMedicalProperties
                                         , _includeTimeStampChanges
                                         );
            if (_includeMedicalProperties)
            {
                if (NgapCoupleId != _rhs.NgapCoupleId)
                {
                    NgapCoupleId = _rhs.NgapCoupleId;
                    hasChange = true;
                }
                if (ReferenceEquals(NgapCoupleTs, null) != ReferenceEquals(_rhs.NgapCoupleTs, null)
                    ||
                    !ReferenceEquals(NgapCoupleTs, null) && ReferenceEquals(_rhs.NgapCoupleTs, null)
                    )
                {
                    NgapCoupleTs = _rhs.NgapCoupleTs;
                    hasChange |= _includeTimeStampChanges;
                }
                else if (!ReferenceEquals(_rhs.NgapCoupleTs, null)
                        && !ReferenceEquals(NgapCoupleTs, null)
                        && !NgapCoupleTs.SequenceEqual(_rhs.NgapCoupleTs)
                        )
                {
                    NgapCoupleTs = _rhs.NgapCoupleTs;
                    hasChange |= _includeTimeStampChanges;
                }
                // A Guid.Empty user stamp in _rhs is ignored, so it can never clear an existing
                // one.
                if (NgapCoupleUs != _rhs.NgapCoupleUs
                    &&
                    _rhs.NgapCoupleUs != Guid.Empty
                    )
                {
                    NgapCoupleUs = _rhs.NgapCoupleUs;
                    hasChange = true;
                }
                // Compares with whole milliseconds removed: 08:15:30.100 and 08:15:30.750 are
                // treated as the same time.
                if (NgapCoupleDt.AddMilliseconds(-NgapCoupleDt.Millisecond)
                    !=
                    _rhs.NgapCoupleDt.AddMilliseconds(-_rhs.NgapCoupleDt.Millisecond)
                    )
                {
                    NgapCoupleDt = _rhs.NgapCoupleDt;
                    hasChange = true;
                }
            }
            if (ParentNgapId != _rhs.ParentNgapId)
            {
                ParentNgapId = _rhs.ParentNgapId;
                hasChange = true;
            }
            // Equals boxes the two shorts and compares their values, giving the same result as the
            // != used in Merge.
            if (!Equals(CoupleFunction, _rhs.CoupleFunction))
            {
                CoupleFunction = _rhs.CoupleFunction;
                hasChange = true;
            }
            if (ChildNgapId != _rhs.ChildNgapId)
            {
                ChildNgapId = _rhs.ChildNgapId;
                hasChange = true;
            }
            // Always reports a change when navigation is requested, and the parent and child
            // objects are shared with _rhs, not copied.
            if (_includeNavigationProperties)
            {
                hasChange = true;
                ParentNgap = _rhs.ParentNgap;
                ChildNgap = _rhs.ChildNgap;
            }
            return hasChange;
        }

        /// <summary>
        /// For each link field, a local edit (edited differs from historical) is kept only when the
        /// updated version still matches historical. Otherwise the updated value is taken. Example:
        /// historical parent X, edited Y, updated X gives Y; historical X, edited Y, updated Z
        /// gives Z. When nothing was edited, the updated value is always used.
        /// </summary>
        protected override void Merge(NgapCouple _historycalEntity, NgapCouple _updatedEntity, NgapCouple _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.ParentNgapId != _editedEntity.ParentNgapId)
            {
                if (_historycalEntity.ParentNgapId == _updatedEntity.ParentNgapId)
                    ParentNgapId = _editedEntity.ParentNgapId;
                else
                    ParentNgapId = _updatedEntity.ParentNgapId;
            }
            else
                ParentNgapId = _updatedEntity.ParentNgapId;
            if (_historycalEntity.CoupleFunction != _editedEntity.CoupleFunction)
            {
                if (_historycalEntity.CoupleFunction == _updatedEntity.CoupleFunction)
                    CoupleFunction = _editedEntity.CoupleFunction;
                else
                    CoupleFunction = _updatedEntity.CoupleFunction;
            }
            else
                CoupleFunction = _updatedEntity.CoupleFunction;
            if (_historycalEntity.ChildNgapId != _editedEntity.ChildNgapId)
            {
                if (_historycalEntity.ChildNgapId == _updatedEntity.ChildNgapId)
                    ChildNgapId = _editedEntity.ChildNgapId;
                else
                    ChildNgapId = _updatedEntity.ChildNgapId;
            }
            else
                ChildNgapId = _updatedEntity.ChildNgapId;
        }

        /// <summary>
        /// Identity and stamp columns are compared only with _includeMedicalProperties; the user
        /// stamp must match exactly here, unlike in InitWith. ParentNgap and ChildNgap objects are
        /// not compared, only their ids.
        /// </summary>
        public override bool IsSame(NgapCouple _rhs
                                   , bool _includeMedicalProperties
                                   )
        {
            if (!base.IsSame(_rhs
                            , _includeMedicalProperties
                            ))
                return false;
            if (_includeMedicalProperties)
            {
                if (NgapCoupleId != _rhs.NgapCoupleId)
                    return false;
                // Two null arrays count as equal, null against non-null does not, and two arrays
                // are compared element by element.
                if ((ReferenceEquals(NgapCoupleTs, null) != ReferenceEquals(_rhs.NgapCoupleTs, null))
                    ||
                    (
                        !ReferenceEquals(NgapCoupleTs, null)
                        &&
                        !ReferenceEquals(_rhs.NgapCoupleTs, null)
                        &&
                        !NgapCoupleTs.SequenceEqual(_rhs.NgapCoupleTs)
                    )
                    )
                    return false;
                if (NgapCoupleUs != _rhs.NgapCoupleUs)
                    return false;
                if (NgapCoupleDt.AddMilliseconds(-NgapCoupleDt.Millisecond)
                    !=
                    _rhs.NgapCoupleDt.AddMilliseconds(-_rhs.NgapCoupleDt.Millisecond)
                    )
                    return false;
            }
            if (ParentNgapId != _rhs.ParentNgapId)
                return false;
            if (!Equals(CoupleFunction, _rhs.CoupleFunction))
                return false;
            if (ChildNgapId != _rhs.ChildNgapId)
                return false;
            return true;
        }

        #region IStructuredEntity Members

        /// <summary>
        /// Maps the base class's generic key onto NgapCoupleId so shared code can read and set it.
        /// </summary>
        public override Guid Id
        {
            get
            {
                return NgapCoupleId;
            }
            set
            {
                NgapCoupleId = value;
            }
        }

        public override byte[] TimeStampDatas
        {
            get
            {
                return NgapCoupleTs;
            }
            set
            {
                NgapCoupleTs = value;
            }
        }

        public override DateTime TimeStamp
        {
            get
            {
                return NgapCoupleDt;
            }
            set
            {
                NgapCoupleDt = value;
            }
        }

        public override Guid UserStamp
        {
            get
            {
                return NgapCoupleUs;
            }
            set
            {
                NgapCoupleUs = value;
            }
        }

        #endregion

        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.NgapCouple;
            }
        }

        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }

        public Guid NgapCoupleId { get; set; }
        public byte[] NgapCoupleTs { get; set; }
        public Guid NgapCoupleUs { get; set; }
        public DateTime NgapCoupleDt { get; set; }
        public Guid ParentNgapId { get; set; }
        /// <summary>
        /// Kept as a plain short. InitWith and Merge compare it by value only.
        /// </summary>
        public short CoupleFunction { get; set; }
        public Guid ChildNgapId { get; set; }

        #region Navigation properties

        /// <summary>
        /// Not stored as a column; only ParentNgapId is persisted, and this object is attached
        /// through the navigation descriptor below.
        /// </summary>
        [Ignore]
        public Ngap ParentNgap { get; set; }

        [Ignore]
        public Ngap ChildNgap { get; set; }

        #endregion

        #region NavigationProperties

        /// <summary>
        /// This type owns no child collections, so the base class gets an empty list.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[0]
                   ;
            }
        }

        /// <summary>
        /// Two descriptors, parent first and child second. Each pairs an entity setter, a getter
        /// and an id setter so the base class can attach an Ngap object and write the matching id
        /// column.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                    {
                        new NavigationProperty((IStructuredEntity e)=>ParentNgap=(Ngap)e
                                              ,()=>ParentNgap
                                              ,id=>ParentNgapId=id
                                              )
                       ,new NavigationProperty((IStructuredEntity e)=>ChildNgap=(Ngap)e
                                              ,()=>ChildNgap
                                              ,id=>ChildNgapId=id
                                              )
                    }
                   ;
            }
        }

        #endregion
    }

    #endregion
}
