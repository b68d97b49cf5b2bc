/*
 * Maps one row of the SQLite "Media" table onto an entity whose base-class identity and stamp
 * properties (Id, TimeStampDatas, TimeStamp, UserStamp) read and write the MediaId, MediaTs,
 * MediaDt and MediaUs columns. The copy constructor clones every column value. InitWith copies
 * only the values that differ and reports whether anything changed. Merge reconciles a historical,
 * an updated and an edited copy field by field, and IsSame compares two instances. The type
 * declares no navigation collections or references, so only the scalar columns take part in these
 * operations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;
using Selvolia.Imaging;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Properties marked [Ignore] are left out of the SQLite column mapping, so the wrappers below
    /// do not create duplicate columns for the values they forward.
    /// </summary>
    [Table("Media")]
    public class Media : AlbusAirMobileObject<Media>, IMediaFile, IMediaFilePath
    {
        #region IStructuredEntity properties

        /// <summary>
        /// Reads and writes MediaId directly, so assigning Id changes the primary key column.
        /// </summary>
        [Ignore]
        public override Guid Id { get { return MediaId; } set { MediaId = value; } }

        [Ignore]
        public override Byte[] TimeStampDatas { get { return MediaTs; } set { MediaTs = value; } }

        [Ignore]
        public override DateTime TimeStamp { get { return MediaDt; } set { MediaDt = value; } }

        [Ignore]
        public override Guid UserStamp { get { return MediaUs; } set { MediaUs = value; } }

        /// <summary>
        /// Fixed for this type and has no setter, so it never comes from stored data.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.Media; } }

        /// <summary>
        /// Constant false; this entity never reports health data, whatever its owner or contents
        /// are.
        /// </summary>
        [Ignore]
        public override Boolean ContainsHealthData { get { return false; } }

        #endregion

        #region IMediaFile Interface

        /// <summary>
        /// Recomputed from Extension on every read; nothing is cached, so changing Extension
        /// changes Format at once.
        /// </summary>
        public eDocFormat Format { get { return eDocFormatHelper.FromExtension(Extension); } }

        /// <summary>
        /// Media instances are always reported as non-static.
        /// </summary>
        public bool IsStatic { get { return false; } }

        #endregion

        #region Constructors, finalizers and cloning operations

        public Media()
        {
            // Starts as an empty string rather than null, so string comparisons in InitWith and
            // IsSame see "" for a new instance.
            Extension = "";
            // Gives CreationDate a fixed value instead of DateTime.MinValue; copies and
            // comparisons below start from this value.
            CreationDate = new DateTime(1899, 12, 31);
        }

        /// <summary>
        /// Runs the default constructor first, then overwrites every column with the source's
        /// values.
        /// </summary>
        public Media(Media _rhs)
            : this()
        {
            // AlbusAir instance properties
            MediaId = _rhs.MediaId;
            // this() never sets MediaTs, so here it is null and any non-null source array takes
            // this branch; the array reference is shared with the source, not duplicated.
            if ((MediaTs == null && _rhs.MediaTs != null) || (MediaTs != null && _rhs.MediaTs == null))
            {
                MediaTs = _rhs.MediaTs;
            }
            else if (_rhs.MediaTs != null && MediaTs != null && !MediaTs.SequenceEqual(_rhs.MediaTs))
            {
                MediaTs = _rhs.MediaTs;
            }
            MediaUs = _rhs.MediaUs;
            MediaDt = _rhs.MediaDt;

            // Table properties
            OwnerId = _rhs.OwnerId;
            FileName = _rhs.FileName;
            Extension = _rhs.Extension;
            State = _rhs.State;
            CreationDate = _rhs.CreationDate;
            Purpose = _rhs.Purpose;
            CreatorId = _rhs.CreatorId;
        }

        #endregion

        #region Some members implementation

        /// <summary>
        /// Returns true when at least one value was changed or the base reported a change. Identity
        /// and stamp columns are only touched when _includeMedicalProperties is set, and dates are
        /// compared with their milliseconds removed.
        /// </summary>
        protected override Boolean InitWith(Media _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            // Starts from the base result, so a change found by the base is kept even if no column
            // here differs.
            bool result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                // AlbusAir instance properties
                if (MediaId != _rhs.MediaId)
                {
                    MediaId = _rhs.MediaId;
                    result = true;
                }
                if ((MediaTs == null && _rhs.MediaTs != null) || (MediaTs != null && _rhs.MediaTs == null))
                {
                    MediaTs = _rhs.MediaTs;
                    // A timestamp-only difference is copied but only counts as a change when
                    // _includeTimeStampChanges is true; with it false the method can update
                    // MediaTs and still return false.
                    result |= _includeTimeStampChanges;
                }
                else if (_rhs.MediaTs != null && MediaTs != null && !MediaTs.SequenceEqual(_rhs.MediaTs))
                {
                    MediaTs = _rhs.MediaTs;
                    result |= _includeTimeStampChanges;
                }
                // An empty user stamp on the source never overwrites the current one and is not
                // treated as a change.
                if (MediaUs != _rhs.MediaUs && _rhs.MediaUs != Guid.Empty)
                {
                    MediaUs = _rhs.MediaUs;
                    result = true;
                }
                // Subtracting the Millisecond component drops whole milliseconds before comparing.
                // For example, 10:00:00.250 and 10:00:00.900 compare equal, so nothing is copied.
                // Ticks below one millisecond remain, so values that differ only there still
                // compare unequal.
                if (MediaDt.AddMilliseconds(-MediaDt.Millisecond) != _rhs.MediaDt.AddMilliseconds(-_rhs.MediaDt.Millisecond))
                {
                    MediaDt = _rhs.MediaDt;
                    result = true;
                }
            }

            // Table properties
            if (OwnerId != _rhs.OwnerId)
            {
                OwnerId = _rhs.OwnerId;
                result = true;
            }
            if (FileName != _rhs.FileName)
            {
                FileName = _rhs.FileName;
                result = true;
            }
            if (Extension != _rhs.Extension)
            {
                Extension = _rhs.Extension;
                result = true;
            }
            if (State != _rhs.State)
            {
                State = _rhs.State;
                result = true;
            }
            // Uses the same millisecond-dropping comparison as MediaDt, so a CreationDate that
            // differs only in milliseconds is neither copied nor reported.
            if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
            {
                CreationDate = _rhs.CreationDate;
                result = true;
            }
            if (Purpose != _rhs.Purpose)
            {
                Purpose = _rhs.Purpose;
                result = true;
            }
            if (CreatorId != _rhs.CreatorId)
            {
                CreatorId = _rhs.CreatorId;
                result = true;
            }

            // No navigation properties
            if (_includeNavigationProperties)
            {
                // Media has no navigation properties, yet requesting them always makes the method
                // return true.
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Three-way merge: _historycalEntity is the common starting point, _updatedEntity the
        /// incoming copy and _editedEntity the local copy. A field takes the edited value only when
        /// the edit changed it and the update did not; otherwise it takes the updated value.
        /// Example: historical State A, edited B, updated A gives B; if updated is C, C wins.
        /// </summary>
        protected override void Merge(Media _historycalEntity, Media _updatedEntity, Media _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Properties
            if (_historycalEntity.OwnerId.CompareTo(_editedEntity.OwnerId) != 0)
            {
                // Guid CompareTo returns 0 only for equal values, so this is an equality test like
                // the ones on the other fields.
                if (_historycalEntity.OwnerId.CompareTo(_updatedEntity.OwnerId) == 0)
                    OwnerId = _editedEntity.OwnerId;
                else
                    OwnerId = _updatedEntity.OwnerId;
            }
            else
                OwnerId = _updatedEntity.OwnerId;
            // FileName is a nullable Guid; two nulls compare equal, and null never equals a value.
            if (_historycalEntity.FileName != _editedEntity.FileName)
            {
                if (_historycalEntity.FileName == (_updatedEntity.FileName))
                    FileName = _editedEntity.FileName;
                else
                    FileName = _updatedEntity.FileName;
            }
            else
                FileName = _updatedEntity.FileName;
            if (_historycalEntity.Extension != _editedEntity.Extension)
            {
                if (_historycalEntity.Extension == (_updatedEntity.Extension))
                    Extension = _editedEntity.Extension;
                else
                    Extension = _updatedEntity.Extension;
            }
            else
                Extension = _updatedEntity.Extension;
            if (_historycalEntity.State != _editedEntity.State)
            {
                if (_historycalEntity.State == (_updatedEntity.State))
                    State = _editedEntity.State;
                else
                    State = _updatedEntity.State;
            }
            else
                State = _updatedEntity.State;
            // Unlike InitWith and IsSame, this comparison is exact, so a difference of only
            // milliseconds counts as a local edit.
            if (_historycalEntity.CreationDate != _editedEntity.CreationDate)
            {
                if (_historycalEntity.CreationDate == (_updatedEntity.CreationDate))
                    CreationDate = _editedEntity.CreationDate;
                else
                    CreationDate = _updatedEntity.CreationDate;
            }
            else
                CreationDate = _updatedEntity.CreationDate;
            if (_historycalEntity.Purpose != _editedEntity.Purpose)
            {
                if (_historycalEntity.Purpose == (_updatedEntity.Purpose))
                    Purpose = _editedEntity.Purpose;
                else
                    Purpose = _updatedEntity.Purpose;
            }
            else
                Purpose = _updatedEntity.Purpose;
            if (_historycalEntity.CreatorId != _editedEntity.CreatorId)
            {
                if (_historycalEntity.CreatorId == (_updatedEntity.CreatorId))
                    CreatorId = _editedEntity.CreatorId;
                else
                    CreatorId = _updatedEntity.CreatorId;
            }
            else
                CreatorId = _updatedEntity.CreatorId;

            // No navigation properties
        }

        /// <summary>
        /// Returns false at the first mismatch, after first requiring the base to agree. Stamp and
        /// identity columns are only checked when _includeMedicalProperties is set.
        /// </summary>
        public override bool IsSame(Media _rhs, bool _includeMedicalProperties)
        {
            bool result = base.IsSame(_rhs, _includeMedicalProperties);
            if (!result) return false;

            if (_includeMedicalProperties)
            {
                // AlbusAir properties
                if (MediaId != _rhs.MediaId) return false;
                // Two null timestamps are equal, and exactly one null means a mismatch; the next
                // line compares two non-null arrays byte by byte.
                if ((MediaTs == null && _rhs.MediaTs != null) || (MediaTs != null && _rhs.MediaTs == null)) return false;
                if (MediaTs != null && _rhs.MediaTs != null && !MediaTs.SequenceEqual(_rhs.MediaTs)) return false;
                // Compared strictly, including Guid.Empty. After InitWith skips an empty source
                // stamp, the two instances can still fail this test.
                if (MediaUs != _rhs.MediaUs) return false;
                if (MediaDt.AddMilliseconds(-MediaDt.Millisecond) != _rhs.MediaDt.AddMilliseconds(-_rhs.MediaDt.Millisecond)) return false;
            }

            // Table properties
            if (OwnerId != _rhs.OwnerId) return false;
            if (FileName != _rhs.FileName) return false;
            // String == is ordinal and case-sensitive, so "JPG" and "jpg" are reported as
            // different.
            if (Extension != _rhs.Extension) return false;
            if (State != _rhs.State) return false;
            if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond)) return false;
            if (Purpose != _rhs.Purpose) return false;
            if (CreatorId != _rhs.CreatorId) return false;

            return true;
        }

        #endregion

        #region Medical properties

        /// <summary>
        /// Media Identifier (table primary key)
        /// </summary>
        public System.Guid MediaId { get; set; }

        /// <summary>
        /// Media TimeStamp (table internal use only)
        /// </summary>
        public byte[] MediaTs { get; set; }

        /// <summary>
        /// Media's last update user stamp
        /// </summary>
        public System.Guid MediaUs { get; set; }

        /// <summary>
        /// Media's last update date time stamp
        /// </summary>
        public System.DateTime MediaDt { get; set; }

        /// <summary>
        /// Media's owner object identifier
        /// </summary>
        public System.Guid OwnerId { get; set; }

        /// <summary>
        /// Media's common file name, if set
        /// </summary>
        public System.Guid? FileName { get; set; }

        /// <summary>
        /// Media's extension on physical file, without starting '.', or null if unknown
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Extension { get; set; }

        /// <summary>
        /// Media's state
        /// </summary>
        public eMediaState State { get; set; }

        /// <summary>
        /// Creation date of media contents (time stamp of physical file contents)
        /// </summary>
        public System.DateTime CreationDate { get; set; }

        /// <summary>
        /// Media's purpose
        /// </summary>
        public eMediaPurpose Purpose { get; set; }

        /// <summary>
        /// Media's owner's creator identifier
        /// </summary>
        public System.Guid? CreatorId { get; set; }

        #endregion

        #region Medical navigation collections

        /// <summary>
        /// Returns a new empty array on each read, so enumerating navigation collections yields
        /// nothing for this type.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { };
            }
        }

        #endregion

        #region Medical navigation properties

        /// <summary>
        /// Also empty, so no navigation reference is ever resolved or assigned through this type.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[] { };
            }
        }

        #endregion
    }
}
