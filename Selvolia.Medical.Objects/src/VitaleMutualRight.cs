/*
 * Maps a period of complementary-insurer rights to an SQLite table and supplies the hooks its
 * generic base entity calls for copying, syncing, three-way merging and comparing instances. Id,
 * TimeStampDatas, TimeStamp and UserStamp are unstored aliases, so the base reads and writes the
 * bookkeeping columns through them. InitWith, Merge and IsSame each call their base version first
 * and then handle this type's own columns. In InitWith and IsSame the bookkeeping columns are
 * gated by a flag, and dates are compared with their millisecond part removed. The single
 * navigation property ties the row to its VitaleMutual through VitaleMutualId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// A period of rights with a complementary insurer ("Vitale Mutual")
    /// </summary>
    [SQLite.Table("VitaleMutualRight")]
    public class VitaleMutualRight
        : AlbusAirMobileObject<VitaleMutualRight>
    {
        #region Overrides

        /// <summary>
        /// Ignore keeps SQLite from storing a second key column; reads and writes go straight to
        /// VitaleMutualRightId.
        /// </summary>
        [SQLite.Ignore()]
        public override Guid Id
        {
            get
            {
                return VitaleMutualRightId;
            }
            set
            {
                VitaleMutualRightId = value;
            }
        }

        /// <summary>
        /// Byte timestamp alias for the base type, stored only as VitaleMutualRightTs.
        /// </summary>
        [SQLite.Ignore()]
        public override byte[] TimeStampDatas
        {
            get
            {
                return VitaleMutualRightTs;
            }
            set
            {
                VitaleMutualRightTs = value;
            }
        }

        [SQLite.Ignore()]
        public override DateTime TimeStamp
        {
            get
            {
                return VitaleMutualRightDt;
            }
            set
            {
                VitaleMutualRightDt = value;
            }
        }

        /// <summary>
        /// User alias; InitWith below never overwrites it with an empty Guid.
        /// </summary>
        [SQLite.Ignore()]
        public override Guid UserStamp
        {
            get
            {
                return VitaleMutualRightUs;
            }
            set
            {
                VitaleMutualRightUs = value;
            }
        }

        /// <summary>
        /// Getter-only type tag, so every instance reports VitaleMutualRight.
        /// </summary>
        [SQLite.Ignore()]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.VitaleMutualRight; }

        }

        /// <summary>
        /// Nothing in the class varies this, so every row is treated as holding health data.
        /// </summary>
        [SQLite.Ignore()]
        public override bool ContainsHealthData
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// A new one-element array is built on each read. The setter delegate casts an untyped
        /// entity to VitaleMutual, so a different type throws InvalidCastException. The key
        /// delegate stores the received id in VitaleMutualId.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new[] { new NavigationProperty((e) => VitaleMutual = ((VitaleMutual)e), () => VitaleMutual, (id) => this.VitaleMutualId = id) };
            }
        }


        /// <summary>
        /// No child collections: an empty array on every read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { };
            }
        }

        #endregion

        #region constructors

        public VitaleMutualRight()
            : base()
        {
        }


        /// <summary>
        /// Copies every column from _rhs but not the VitaleMutual object. The timestamp array is
        /// shared by reference, not cloned, so byte changes made through one instance show in the
        /// other. As this() leaves the timestamp null, the check only skips the assignment when
        /// _rhs's timestamp is null too.
        /// </summary>
        public VitaleMutualRight(VitaleMutualRight _rhs)
            : this()
        {
            this.VitaleMutualRightId = _rhs.VitaleMutualRightId;
            if ((VitaleMutualRightTs == null && _rhs.VitaleMutualRightTs == null) || (_rhs.VitaleMutualRightTs != null && VitaleMutualRightTs != null && _rhs.VitaleMutualRightTs.SequenceEqual(VitaleMutualRightTs)))
            { }
            else
            {
                if (_rhs.VitaleMutualRightTs == null)
                {
                    this.VitaleMutualRightTs = null;
                }
                else
                {
                    this.VitaleMutualRightTs = _rhs.VitaleMutualRightTs;
                }
            }
            this.VitaleMutualRightUs = _rhs.VitaleMutualRightUs;
            this.VitaleMutualRightDt = _rhs.VitaleMutualRightDt;
            this.VitaleMutualId = _rhs.VitaleMutualId;
            this.RightsBegin = _rhs.RightsBegin;
            this.RightsEnd = _rhs.RightsEnd;
        }

        #endregion

        /// <summary>
        /// Copies differing values from _rhs and returns true if anything counted as a change,
        /// starting from whatever the base reported. The key, timestamp, user and date columns are
        /// only looked at when _includeMedicalProperties is set; the data columns are compared in
        /// every call.
        /// </summary>
        protected override bool InitWith(VitaleMutualRight _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var modified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (VitaleMutualRightId != _rhs.VitaleMutualRightId)
                {
                    VitaleMutualRightId = _rhs.VitaleMutualRightId;
                    modified = true;
                }
                if ((VitaleMutualRightTs == null && _rhs.VitaleMutualRightTs == null) || (_rhs.VitaleMutualRightTs != null && VitaleMutualRightTs != null && _rhs.VitaleMutualRightTs.SequenceEqual(VitaleMutualRightTs)))
                { }
                else
                {
                    if (_rhs.VitaleMutualRightTs == null)
                    {
                        this.VitaleMutualRightTs = null;
                    }
                    else
                    {
                        this.VitaleMutualRightTs = _rhs.VitaleMutualRightTs;
                    }

                    // A different timestamp is stored either way, but it marks the row modified
                    // only when _includeTimeStampChanges is set.
                    modified |= _includeTimeStampChanges;
                }
                // An empty user Guid coming from _rhs leaves the current user in place and adds no
                // change.
                if (VitaleMutualRightUs != _rhs.VitaleMutualRightUs && _rhs.VitaleMutualRightUs != Guid.Empty)
                {
                    VitaleMutualRightUs = _rhs.VitaleMutualRightUs;
                    modified = true;
                }
                // Removing Millisecond makes 10:15:30.250 and 10:15:30.900 count as equal, so the
                // local value is kept; 10:15:31.000 differs and is copied.
                if (VitaleMutualRightDt.AddMilliseconds(-VitaleMutualRightDt.Millisecond) != _rhs.VitaleMutualRightDt.AddMilliseconds(-_rhs.VitaleMutualRightDt.Millisecond))
                {
                    VitaleMutualRightDt = _rhs.VitaleMutualRightDt;
                    modified = true;
                }
            }

            if (VitaleMutualId != _rhs.VitaleMutualId) { VitaleMutualId = _rhs.VitaleMutualId; modified = true; }
            // Nullable dates: null matches only null, and two values compare with milliseconds
            // removed as above; the unstripped value from _rhs is what gets stored.
            if ((RightsBegin.HasValue ? RightsBegin.Value.AddMilliseconds(-RightsBegin.Value.Millisecond) : new DateTime?()) != (_rhs.RightsBegin.HasValue ? _rhs.RightsBegin.Value.AddMilliseconds(-_rhs.RightsBegin.Value.Millisecond) : new DateTime?())) { RightsBegin = _rhs.RightsBegin; modified = true; }
            if ((RightsEnd.HasValue ? RightsEnd.Value.AddMilliseconds(-RightsEnd.Value.Millisecond) : new DateTime?()) != (_rhs.RightsEnd.HasValue ? _rhs.RightsEnd.Value.AddMilliseconds(-_rhs.RightsEnd.Value.Millisecond) : new DateTime?())) { RightsEnd = _rhs.RightsEnd; modified = true; }
            // Navigation is copied whenever the flag is set, and it counts as a change even when
            // it is the same object.
            if (_includeNavigationProperties)
            {
                modified = true;
                this.VitaleMutual = _rhs.VitaleMutual;
            }

            return modified;
        }

        /// <summary>
        /// Three-way merge per column. _historycalEntity is the common starting point,
        /// _editedEntity is the local edit and _updatedEntity is the incoming version. The edited
        /// value is kept only when it changed and the updated one did not; otherwise the updated
        /// value wins, including when both changed. Example: history 1 Jan, edited 5 Jan and
        /// updated 1 Jan gives 5 Jan; with updated at 3 Jan the result is 3 Jan.
        /// </summary>
        protected override void Merge(VitaleMutualRight _historycalEntity, VitaleMutualRight _updatedEntity, VitaleMutualRight _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.VitaleMutualId != _editedEntity.VitaleMutualId)
            {
                if (_historycalEntity.VitaleMutualId == _updatedEntity.VitaleMutualId) this.VitaleMutualId = _editedEntity.VitaleMutualId; else this.VitaleMutualId = _updatedEntity.VitaleMutualId;
            }
            else this.VitaleMutualId = _updatedEntity.VitaleMutualId;
            // Unlike InitWith and IsSame, these dates compare at full precision, so a difference
            // of milliseconds only counts as an edit here.
            if (_historycalEntity.RightsBegin != _editedEntity.RightsBegin)
            {
                if (_historycalEntity.RightsBegin == _updatedEntity.RightsBegin) this.RightsBegin = _editedEntity.RightsBegin; else this.RightsBegin = _updatedEntity.RightsBegin;
            }
            else this.RightsBegin = _updatedEntity.RightsBegin;
            if (_historycalEntity.RightsEnd != _editedEntity.RightsEnd)
            {
                if (_historycalEntity.RightsEnd == _updatedEntity.RightsEnd) this.RightsEnd = _editedEntity.RightsEnd; else this.RightsEnd = _updatedEntity.RightsEnd;
            }
            else this.RightsEnd = _updatedEntity.RightsEnd;
        }

        /// <summary>
        /// True only if the base agrees and every compared column matches; with
        /// _includeMedicalProperties false, the key, timestamp, user and date columns are skipped.
        /// The navigation object is not compared here.
        /// </summary>
        public override bool IsSame(VitaleMutualRight _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties))
            {
                if (_includeMedicalProperties)
                {
                    if (VitaleMutualRightId != _rhs.VitaleMutualRightId) return false;
                    // Timestamps differ when exactly one is null, or when both are set and their
                    // bytes differ; two nulls match.
                    if (((VitaleMutualRightTs != null || _rhs.VitaleMutualRightTs != null) && (VitaleMutualRightTs == null || _rhs.VitaleMutualRightTs == null)) || (VitaleMutualRightTs != null && _rhs.VitaleMutualRightTs != null && !_rhs.VitaleMutualRightTs.SequenceEqual(VitaleMutualRightTs))) return false;
                    if (VitaleMutualRightUs != _rhs.VitaleMutualRightUs) return false;
                    if (VitaleMutualRightDt.AddMilliseconds(-VitaleMutualRightDt.Millisecond) != _rhs.VitaleMutualRightDt.AddMilliseconds(-_rhs.VitaleMutualRightDt.Millisecond)) return false;
                }
                if (VitaleMutualId != _rhs.VitaleMutualId) return false;
                if ((RightsBegin.HasValue ? RightsBegin.Value.AddMilliseconds(-RightsBegin.Value.Millisecond) : new DateTime?()) != (_rhs.RightsBegin.HasValue ? _rhs.RightsBegin.Value.AddMilliseconds(-_rhs.RightsBegin.Value.Millisecond) : new DateTime?())) return false;
                if ((RightsEnd.HasValue ? RightsEnd.Value.AddMilliseconds(-RightsEnd.Value.Millisecond) : new DateTime?()) != (_rhs.RightsEnd.HasValue ? _rhs.RightsEnd.Value.AddMilliseconds(-_rhs.RightsEnd.Value.Millisecond) : new DateTime?())) return false;
                return true;
            }
            else return false;
        }

        #region Properties

        #region Medical-Database Table Fields

        /// <summary>
        /// Primary key (unique identifier for a VitaleMutualRight)
        /// </summary>
        public Guid VitaleMutualRightId { get; set; }
        /// <summary>
        /// Timestamp of the last record change
        /// </summary>
        public byte[] VitaleMutualRightTs { get; set; }
        /// <summary>
        /// User of the last update
        /// </summary>
        public Guid VitaleMutualRightUs { get; set; }
        /// <summary>
        /// DateTime of the last update
        /// </summary>
        public DateTime VitaleMutualRightDt { get; set; }
        /// <summary>
        /// Foreign key to the "Vitale Mutual"
        /// </summary>
        public Guid VitaleMutualId { get; set; }
        /// <summary>
        /// Rights begin with this day
        /// </summary>
        public DateTime? RightsBegin { get; set; }
        /// <summary>
        /// Rights end with this day
        /// </summary>
        public DateTime? RightsEnd { get; set; }


        #endregion

        #region Navigation Properties

        /// <summary>
        /// Ignore keeps the object out of the table; it is reached through NavigationProperties and
        /// VitaleMutualId.
        /// </summary>
        [SQLite.Ignore()]
        public VitaleMutual VitaleMutual { get; set; }

        #endregion

        #endregion
    }
}
