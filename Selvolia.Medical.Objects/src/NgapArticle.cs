/*
 * Holds one row of the SQLite table "NgapArticle": identity and stamp columns, a speciality code,
 * chapter, article number and designation, plus an in-memory set of Ngap items. The copy
 * constructor duplicates the scalar columns. InitWith pulls values from another instance and
 * reports whether anything changed. Merge settles each business field from three versions, and
 * IsSame compares two instances with largely the same rules InitWith uses to detect change. The
 * IStructuredEntity overrides route the base class's generic id and stamp members to this type's
 * own columns, and the navigation overrides expose Ngaps to the base class.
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

    #region NgapArticle

    [TableAttribute("NgapArticle")]
    public class NgapArticle : AlbusAirMobileObject<NgapArticle>
    {
        /// <summary>
        /// Strings start as "" rather than null, matching the DisplayFormat settings below, and
        /// Ngaps starts as an empty set so callers can add to it at once.
        /// </summary>
        public NgapArticle()
        {
            NgapChapter = "";
            Designation = "";
            Ngaps = new HashSet<Ngap>();
        }

        /// <summary>
        /// Copies every scalar column but not Ngaps, which keeps the empty set created by this(),
        /// so the copy has no navigation items.
        /// </summary>
        public NgapArticle(NgapArticle _rhs)
            : this()
        {
            NgapArticleId = _rhs.NgapArticleId;
            // The array is assigned when exactly one side is null or when both hold different
            // bytes. When the contents are equal, or both are null, the current reference is kept.
            if (ReferenceEquals(NgapArticleTs, null) != ReferenceEquals(_rhs.NgapArticleTs, null)
                ||
                !ReferenceEquals(NgapArticleTs, null) && ReferenceEquals(_rhs.NgapArticleTs, null)
                )
            {
                NgapArticleTs = _rhs.NgapArticleTs;
            }
            else if (!ReferenceEquals(_rhs.NgapArticleTs, null)
                    && !ReferenceEquals(NgapArticleTs, null)
                    && !NgapArticleTs.SequenceEqual(_rhs.NgapArticleTs)
                    )
            {
                NgapArticleTs = _rhs.NgapArticleTs;
            }
            NgapArticleUs = _rhs.NgapArticleUs;
            NgapArticleDt = _rhs.NgapArticleDt;
            SpecialityCode = _rhs.SpecialityCode;
            NgapChapter = _rhs.NgapChapter;
            NgapArticleNumber = _rhs.NgapArticleNumber;
            Designation = _rhs.Designation;
        }

        /// <summary>
        /// Returns true if any value was taken over from _rhs. Identity and stamp columns are only
        /// touched when _includeMedicalProperties is set.
        /// </summary>
        protected override bool InitWith(NgapArticle _rhs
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
                if (NgapArticleId != _rhs.NgapArticleId)
                {
                    NgapArticleId = _rhs.NgapArticleId;
                    hasChange = true;
                }
                // A timestamp difference is copied either way, but it only counts as a change when
                // _includeTimeStampChanges is set, so a caller can refresh the stamp without
                // marking the entity modified.
                if (ReferenceEquals(NgapArticleTs, null) != ReferenceEquals(_rhs.NgapArticleTs, null)
                    ||
                    !ReferenceEquals(NgapArticleTs, null) && ReferenceEquals(_rhs.NgapArticleTs, null)
                    )
                {
                    NgapArticleTs = _rhs.NgapArticleTs;
                    hasChange |= _includeTimeStampChanges;
                }
                else if (!ReferenceEquals(_rhs.NgapArticleTs, null)
                        && !ReferenceEquals(NgapArticleTs, null)
                        && !NgapArticleTs.SequenceEqual(_rhs.NgapArticleTs)
                        )
                {
                    NgapArticleTs = _rhs.NgapArticleTs;
                    hasChange |= _includeTimeStampChanges;
                }
                // An empty user stamp from _rhs never overwrites a known one and is not reported
                // as a change.
                if (NgapArticleUs != _rhs.NgapArticleUs
                    &&
                    _rhs.NgapArticleUs != Guid.Empty
                    )
                {
                    NgapArticleUs = _rhs.NgapArticleUs;
                    hasChange = true;
                }
                // Whole milliseconds are stripped before comparing, so 10:00:00.250 and
                // 10:00:00.900 compare equal and the stored date is left unchanged.
                if (NgapArticleDt.AddMilliseconds(-NgapArticleDt.Millisecond)
                    !=
                    _rhs.NgapArticleDt.AddMilliseconds(-_rhs.NgapArticleDt.Millisecond)
                    )
                {
                    NgapArticleDt = _rhs.NgapArticleDt;
                    hasChange = true;
                }
            }
            if (!Equals(SpecialityCode, _rhs.SpecialityCode))
            {
                SpecialityCode = _rhs.SpecialityCode;
                hasChange = true;
            }
            if (NgapChapter != _rhs.NgapChapter)
            {
                NgapChapter = _rhs.NgapChapter;
                hasChange = true;
            }
            // Null and 0 are told apart by the null check first. A null article number against 0
            // counts as a change even though the ?? fallbacks would make them equal.
            if ((NgapArticleNumber == null) != (_rhs.NgapArticleNumber == null)
                ||
                (NgapArticleNumber ?? default(short)) != (_rhs.NgapArticleNumber ?? default(short))
                )
            {
                NgapArticleNumber = _rhs.NgapArticleNumber;
                hasChange = true;
            }
            if (Designation != _rhs.Designation)
            {
                Designation = _rhs.Designation;
                hasChange = true;
            }
            // Taking navigation properties always counts as a change, and Ngaps then refers to the
            // same collection instance as _rhs rather than a copy.
            if (_includeNavigationProperties)
            {
                hasChange = true;
                Ngaps = _rhs.Ngaps;
            }
            return hasChange;
        }

        /// <summary>
        /// Three-way merge per business field: a field edited locally (differs from
        /// _historycalEntity) keeps the edited value only if _updatedEntity left it untouched.
        /// Otherwise the updated value wins. Example: historical "A", edited "B", updated "A" gives
        /// "B"; historical "A", edited "B", updated "C" gives "C". Identity and stamp columns are
        /// left to base.Merge.
        /// </summary>
        protected override void Merge(NgapArticle _historycalEntity, NgapArticle _updatedEntity, NgapArticle _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
            {
                if (_historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode)
                    SpecialityCode = _editedEntity.SpecialityCode;
                else
                    SpecialityCode = _updatedEntity.SpecialityCode;
            }
            else
                SpecialityCode = _updatedEntity.SpecialityCode;
            if (_historycalEntity.NgapChapter != _editedEntity.NgapChapter)
            {
                if (_historycalEntity.NgapChapter == _updatedEntity.NgapChapter)
                    NgapChapter = _editedEntity.NgapChapter;
                else
                    NgapChapter = _updatedEntity.NgapChapter;
            }
            else
                NgapChapter = _updatedEntity.NgapChapter;
            if (_historycalEntity.NgapArticleNumber != _editedEntity.NgapArticleNumber)
            {
                if (_historycalEntity.NgapArticleNumber == _updatedEntity.NgapArticleNumber)
                    NgapArticleNumber = _editedEntity.NgapArticleNumber;
                else
                    NgapArticleNumber = _updatedEntity.NgapArticleNumber;
            }
            else
                NgapArticleNumber = _updatedEntity.NgapArticleNumber;
            if (_historycalEntity.Designation != _editedEntity.Designation)
            {
                if (_historycalEntity.Designation == _updatedEntity.Designation)
                    Designation = _editedEntity.Designation;
                else
                    Designation = _updatedEntity.Designation;
            }
            else
                Designation = _updatedEntity.Designation;
        }

        /// <summary>
        /// Unlike InitWith, any user stamp difference fails, including an empty one. A timestamp
        /// difference fails regardless of how InitWith would have counted it. Navigation items are
        /// not compared.
        /// </summary>
        public override bool IsSame(NgapArticle _rhs
                                   , bool _includeMedicalProperties
                                   )
        {
            if (!base.IsSame(_rhs
                            , _includeMedicalProperties
                            ))
                return false;
            if (_includeMedicalProperties)
            {
                if (NgapArticleId != _rhs.NgapArticleId)
                    return false;
                // Two null arrays are equal; a null against a non-null array is not; two non-null
                // arrays are compared byte by byte.
                if ((ReferenceEquals(NgapArticleTs, null) != ReferenceEquals(_rhs.NgapArticleTs, null))
                    ||
                    (
                        !ReferenceEquals(NgapArticleTs, null)
                        &&
                        !ReferenceEquals(_rhs.NgapArticleTs, null)
                        &&
                        !NgapArticleTs.SequenceEqual(_rhs.NgapArticleTs)
                    )
                    )
                    return false;
                if (NgapArticleUs != _rhs.NgapArticleUs)
                    return false;
                if (NgapArticleDt.AddMilliseconds(-NgapArticleDt.Millisecond)
                    !=
                    _rhs.NgapArticleDt.AddMilliseconds(-_rhs.NgapArticleDt.Millisecond)
                    )
                    return false;
            }
            // Equals is used on the enum values, so the comparison goes through object equality of
            // the two speciality codes.
            if (!Equals(SpecialityCode, _rhs.SpecialityCode))
                return false;
            if (NgapChapter != _rhs.NgapChapter)
                return false;
            if ((NgapArticleNumber == null) != (_rhs.NgapArticleNumber == null)
                ||
                (NgapArticleNumber ?? default(short)) != (_rhs.NgapArticleNumber ?? default(short))
                )
                return false;
            if (Designation != _rhs.Designation)
                return false;
            return true;
        }

        #region IStructuredEntity Members

        /// <summary>
        /// Lets the base class read and assign the key through a common member; it maps straight
        /// onto the NgapArticleId column.
        /// </summary>
        public override Guid Id
        {
            get
            {
                return NgapArticleId;
            }
            set
            {
                NgapArticleId = value;
            }
        }

        public override byte[] TimeStampDatas
        {
            get
            {
                return NgapArticleTs;
            }
            set
            {
                NgapArticleTs = value;
            }
        }

        public override DateTime TimeStamp
        {
            get
            {
                return NgapArticleDt;
            }
            set
            {
                NgapArticleDt = value;
            }
        }

        public override Guid UserStamp
        {
            get
            {
                return NgapArticleUs;
            }
            set
            {
                NgapArticleUs = value;
            }
        }

        #endregion

        /// <summary>
        /// Fixed tag the base class can use to tell this entity type apart from others.
        /// </summary>
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.NgapArticle;
            }
        }

        /// <summary>
        /// Reports that this entity carries no health data.
        /// </summary>
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }

        public Guid NgapArticleId { get; set; }
        public byte[] NgapArticleTs { get; set; }
        public Guid NgapArticleUs { get; set; }
        public DateTime NgapArticleDt { get; set; }
        public eSpecialityCode SpecialityCode { get; set; }

        /// <summary>
        /// Keeps an empty chapter as "" instead of turning it into null, in line with the
        /// constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string NgapChapter { get; set; }
        public short? NgapArticleNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Designation { get; set; }

        #region Navigation properties

        /// <summary>
        /// Not mapped to a column; the set is filled in memory, and its setter is private so only
        /// this class can replace it, as InitWith does.
        /// </summary>
        [Ignore]
        public ICollection<Ngap> Ngaps { get; private set; }

        #endregion

        #region NavigationProperties

        /// <summary>
        /// Exposes exactly one collection, Ngaps, wrapped as structured entities so the base class
        /// can walk the child items.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                    {
                        CollectionAsStructuredEntity(Ngaps)
                    }
                   ;
            }
        }

        /// <summary>
        /// No single-entity references: the array is empty, so the base class has no id/entity
        /// pairs to resolve for this type.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[0]
                   ;
            }
        }

        #endregion
    }

    #endregion
}
