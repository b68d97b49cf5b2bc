/*
 * Maps a planning record onto the SQLite "Planning" table and plugs it into the shared entity
 * machinery of AlbusAirMobileObject. The four stamp overrides route the base class's generic Id,
 * timestamp, user and date members to the Planning-prefixed columns. InitWith copies values from
 * another instance and reports whether anything changed. Merge does a three-way merge against a
 * historical snapshot, and IsSame compares two instances field by field. Both InitWith and IsSame
 * ignore milliseconds on dates. NavigationProperties exposes the HpExecute and Zone links so the
 * base class can resolve and assign them.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Compta.Data.Entity;

namespace Selvolia.Medical.Objects
{
    [Table("Planning")]
    public class Planning : AlbusAirMobileObject<Planning>
    {
        /// <summary>
        /// Ignored so the key is persisted only once, under PlanningId; reads and writes pass
        /// straight through.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return this.PlanningId; }
            set { this.PlanningId = value; }
        }

        /// <summary>
        /// Same pass-through as Id: the base class sees the row-version bytes stored in PlanningTs.
        /// </summary>
        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return this.PlanningTs; }
            set { this.PlanningTs = value; }
        }
        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return this.PlanningUs; }
            set { this.PlanningUs = value; }
        }
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return this.PlanningDt; }
            set { this.PlanningDt = value; }
        }

        /// <summary>
        /// Fixed per type, so every instance reports eMedicalType.Planning whatever its contents.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.Planning;
            }
        }

        /// <summary>
        /// Always false, so a planning record is never treated as holding health data.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }

        public Planning()
            : base()
        {
            // A new record starts with 1899-12-31 as its Date, not DateTime.MinValue; callers set
            // the real date afterwards.
            this.Date = new DateTime(1899, 12, 31);
        }


        /// <summary>
        /// Copy constructor. It runs this() first, so Date begins at the default and is then
        /// overwritten from _rhs.
        /// </summary>
        public Planning(Planning _rhs)
            : this()
        {
            this.PlanningId = _rhs.PlanningId;

            // PlanningTs is replaced when exactly one side is null, or when both are set but their
            // bytes differ. The array reference from _rhs is assigned, so both objects then share
            // one byte array.
            if ((this.PlanningTs == null) && (_rhs.PlanningTs != null) || this.PlanningTs != null && _rhs.PlanningTs == null)
            {
                this.PlanningTs = _rhs.PlanningTs;
            }
            else if (_rhs.PlanningTs != null && this.PlanningTs != null)
            {
                if (!this.PlanningTs.SequenceEqual<byte>(_rhs.PlanningTs))
                {
                    this.PlanningTs = _rhs.PlanningTs;
                }
            }
            this.PlanningUs = _rhs.PlanningUs;
            this.PlanningDt = _rhs.PlanningDt;
            this.Date = _rhs.Date;
            this.Type = _rhs.Type;
            this.HpExecuteId = _rhs.HpExecuteId;
            this.ZoneId = _rhs.ZoneId;
            this.AllZone = _rhs.AllZone;
        }

        #region Methods
        /// <summary>
        /// Copies _rhs into this and returns true if any tracked value changed. Id and stamp fields
        /// are touched only when _includeMedicalProperties is set. Date, Type, HpExecuteId, ZoneId
        /// and AllZone are always compared and copied.
        /// </summary>
        protected override bool InitWith(Planning _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool isModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.PlanningId != _rhs.PlanningId)
                {
                    this.PlanningId = _rhs.PlanningId;
                    isModified = true;
                }

                if ((this.PlanningTs == null) && (_rhs.PlanningTs != null) || this.PlanningTs != null && _rhs.PlanningTs == null)
                {
                    this.PlanningTs = _rhs.PlanningTs;
                    // A timestamp difference is still copied, but it counts as a modification only
                    // when the caller asked for timestamp changes.
                    isModified |= _includeTimeStampChanges;
                }
                else if (_rhs.PlanningTs != null && this.PlanningTs != null)
                {
                    if (!this.PlanningTs.SequenceEqual<byte>(_rhs.PlanningTs))
                    {
                        this.PlanningTs = _rhs.PlanningTs;
                        isModified |= _includeTimeStampChanges;
                    }
                }

                // An empty user stamp on _rhs never overwrites a known one here, even though
                // IsSame treats that case as a difference.
                if ((this.PlanningUs != _rhs.PlanningUs) && (_rhs.PlanningUs != Guid.Empty))
                {
                    this.PlanningUs = _rhs.PlanningUs;
                    isModified = true;
                }

                // Both sides drop their milliseconds before comparing. For example, 10:00:05.250
                // and 10:00:05.900 both become 10:00:05.000, so they count as equal and nothing is
                // copied.
                if (this.PlanningDt.AddMilliseconds(-this.PlanningDt.Millisecond) != _rhs.PlanningDt.AddMilliseconds(-_rhs.PlanningDt.Millisecond))
                {
                    this.PlanningDt = _rhs.PlanningDt;
                    isModified = true;
                }
            }

            // Same millisecond-insensitive rule for the business date.
            if (this.Date.AddMilliseconds(-this.Date.Millisecond) != _rhs.Date.AddMilliseconds(-_rhs.Date.Millisecond))
            {
                this.Date = _rhs.Date;
                isModified = true;
            }
            if (this.Type != _rhs.Type)
            {
                this.Type = _rhs.Type;
                isModified = true;
            }
            if (this.HpExecuteId != _rhs.HpExecuteId)
            {
                this.HpExecuteId = _rhs.HpExecuteId;
                isModified = true;
            }
            if (this.ZoneId != _rhs.ZoneId)
            {
                this.ZoneId = _rhs.ZoneId;
                isModified = true;
            }
            if (this.AllZone != _rhs.AllZone)
            {
                this.AllZone = _rhs.AllZone;
                isModified = true;
            }

            // Navigation references are copied without comparison, so asking for them always makes
            // the result true.
            if (_includeNavigationProperties)
            {
                isModified = true;
                this.HpExecute = _rhs.HpExecute;
                this.Zone = _rhs.Zone;
            }
            return isModified;
        }

        /// <summary>
        /// Three-way merge per field. If the edited value left the history but the updated value
        /// did not, the edit is kept. Otherwise the updated value wins, including when both sides
        /// changed. Example: history Type A, updated A, edited B gives B; history A, updated C,
        /// edited B gives C.
        /// </summary>
        protected override void Merge(Planning _historycalEntity, Planning _updatedEntity, Planning _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.Date != _editedEntity.Date)
            {
                if (_historycalEntity.Date == _updatedEntity.Date)
                    this.Date = _editedEntity.Date;
                else
                    this.Date = _updatedEntity.Date;
            }
            else
                this.Date = _updatedEntity.Date;

            if (_historycalEntity.Type != _editedEntity.Type)
            {
                if (_historycalEntity.Type == _updatedEntity.Type)
                    this.Type = _editedEntity.Type;
                else
                    this.Type = _updatedEntity.Type;
            }
            else
                this.Type = _updatedEntity.Type;

            if (_historycalEntity.HpExecuteId != _editedEntity.HpExecuteId)
            {
                if (_historycalEntity.HpExecuteId == _updatedEntity.HpExecuteId)
                    this.HpExecuteId = _editedEntity.HpExecuteId;
                else
                    this.HpExecuteId = _updatedEntity.HpExecuteId;
            }
            else
                this.HpExecuteId = _updatedEntity.HpExecuteId;

            if (_historycalEntity.ZoneId != _editedEntity.ZoneId)
            {
                if (_historycalEntity.ZoneId == _updatedEntity.ZoneId)
                    this.ZoneId = _editedEntity.ZoneId;
                else
                    this.ZoneId = _updatedEntity.ZoneId;
            }
            else
                this.ZoneId = _updatedEntity.ZoneId;

            if (_historycalEntity.AllZone != _editedEntity.AllZone)
            {
                if (_historycalEntity.AllZone == _updatedEntity.AllZone)
                    this.AllZone = _editedEntity.AllZone;
                else
                    this.AllZone = _updatedEntity.AllZone;
            }
            else
                this.AllZone = _updatedEntity.AllZone;
        }

        /// <summary>
        /// Returns false on the first differing field. It uses the same optional medical block and
        /// millisecond trimming as InitWith.
        /// </summary>
        public override bool IsSame(Planning _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (this.PlanningId != _rhs.PlanningId)
                    return false;

                // Unequal when exactly one timestamp is null, or when both are present with
                // different bytes. Two nulls count as equal.
                if ((this.PlanningTs == null) && (_rhs.PlanningTs != null) || this.PlanningTs != null && _rhs.PlanningTs == null || this.PlanningTs != null && _rhs.PlanningTs != null && this.PlanningTs.SequenceEqual<byte>(_rhs.PlanningTs) == false)
                    return false;

                // Strict comparison, so an empty user stamp differs from a set one here.
                if (this.PlanningUs != _rhs.PlanningUs)
                    return false;

                if (this.PlanningDt.AddMilliseconds(-this.PlanningDt.Millisecond) != _rhs.PlanningDt.AddMilliseconds(-_rhs.PlanningDt.Millisecond))
                    return false;
            }

            if (this.Date.AddMilliseconds(-this.Date.Millisecond) != _rhs.Date.AddMilliseconds(-_rhs.Date.Millisecond))
                return false;
            if (this.Type != _rhs.Type)
                return false;
            if (this.HpExecuteId != _rhs.HpExecuteId)
                return false;
            if (this.ZoneId != _rhs.ZoneId)
                return false;
            if (this.AllZone != _rhs.AllZone)
                return false;

            return true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Stored columns. PlanningId, PlanningTs, PlanningUs and PlanningDt back the overridden Id
        /// and stamp members above.
        /// </summary>
        public Guid PlanningId { get; set; }
        public byte[] PlanningTs { get; set; }
        public Guid PlanningUs { get; set; }
        public DateTime PlanningDt { get; set; }
        public DateTime Date { get; set; }
        public ePlanningType Type { get; set; }
        public Guid HpExecuteId { get; set; }
        /// <summary>
        /// Nullable, unlike HpExecuteId, so a planning can exist without a zone. AllZone is a
        /// separate flag compared and merged on its own.
        /// </summary>
        public Guid? ZoneId { get; set; }
        public bool AllZone { get; set; }

        #region Navigation proeprties
        /// <summary>
        /// Not stored. These references are filled through NavigationProperties or through InitWith
        /// with navigation enabled.
        /// </summary>
        [Ignore]
        public HpExecute HpExecute { get; set; }
        [Ignore]
        public Zone Zone { get; set; }
        #endregion
        #endregion

        #region Navigation properties
        #region Navigation collections
        /// <summary>
        /// Planning has no child collections, so this always yields an empty sequence.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return (new List<IEnumerable<IStructuredEntity>>()).ToArray();
            }
        }
        #endregion

        #region Navigation properties
        /// <summary>
        /// Each entry pairs a setter, a getter and an id setter for one link. The first entry
        /// handles HpExecute and HpExecuteId, the second handles Zone and ZoneId. A new array is
        /// built on every read, and the lambdas capture this instance.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return (new List<NavigationProperty>() 
                {
                    new NavigationProperty(
                        (IStructuredEntity e) => this.HpExecute = (HpExecute)e,
                        () => this.HpExecute,
                        (Guid id) => this.HpExecuteId = id
                        ),
                    new NavigationProperty(
                        (IStructuredEntity e) => this.Zone = (Zone)e,
                        () => this.Zone,
                        (Guid id) => this.ZoneId = id
                        )
                }).ToArray();
            }
        }
        #endregion
        #endregion
    }
}
