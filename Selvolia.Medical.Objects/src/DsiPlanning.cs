/*
 * Holds one planning row tied to a Dsi by DsiId and stored in the SQLite table "DsiPlanning", with
 * its own id, byte timestamp, user stamp, date, line number and six text fields. The copy
 * constructor copies every stored column, InitWith pulls values from another instance and reports
 * whether anything changed, Merge does a three-way merge of the editable columns, and IsSame
 * compares two instances. Each override calls the base version first. The base-class members Id,
 * TimeStampDatas, TimeStamp and UserStamp read and write the DsiPlanning-prefixed columns, so base
 * logic and this class share the same state.
 */
using Selvolia.Data.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using SQLite;

namespace Selvolia.Medical.Objects
{
    [Table("DsiPlanning")]
    public class DsiPlanning : AlbusAirMobileObject<DsiPlanning>
    {
        /// <summary>
        /// Only Need starts as an empty string; the other text fields stay null until set.
        /// </summary>
        public DsiPlanning()
            : base()
        {
            this.Need = "";
        }
        /// <summary>
        /// Copies all stored columns but not the Dsi navigation reference. When the timestamp is
        /// assigned, the array reference is shared with the source, not cloned.
        /// </summary>
        public DsiPlanning(DsiPlanning _rhs)
            : this()
        {
            this.DsiPlanningId = _rhs.DsiPlanningId;
            // Assigns when exactly one side is null, or when both exist with different bytes; when
            // both are null or hold equal bytes the current array is kept, so the result always
            // matches the source by content.
            if ((this.DsiPlanningTs == null) && (_rhs.DsiPlanningTs != null)
                || ((this.DsiPlanningTs != null) && (_rhs.DsiPlanningTs == null)))
            {
                this.DsiPlanningTs = _rhs.DsiPlanningTs;
            }
            else if ((_rhs.DsiPlanningTs != null) && (this.DsiPlanningTs != null)
                && !this.DsiPlanningTs.SequenceEqual(_rhs.DsiPlanningTs))
            {
                this.DsiPlanningTs = _rhs.DsiPlanningTs;
            }
            this.DsiPlanningUs = _rhs.DsiPlanningUs;
            this.DsiPlanningDt = _rhs.DsiPlanningDt;
            this.LineNumber = _rhs.LineNumber;
            this.Need = _rhs.Need;
            this.Diagnostic = _rhs.Diagnostic;
            this.Etiology = _rhs.Etiology;
            this.ClinicalManifestation = _rhs.ClinicalManifestation;
            this.Goal = _rhs.Goal;
            this.Action = _rhs.Action;
            this.DsiId = _rhs.DsiId;
        }
        /// <summary>
        /// Returns true when at least one column changed. Id, timestamp, user stamp and date are
        /// only looked at when _includeMedicalProperties is set; all other columns are always
        /// compared and copied.
        /// </summary>
        protected override bool InitWith(DsiPlanning _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool retvalue = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (this.DsiPlanningId != _rhs.DsiPlanningId)
                {
                    this.DsiPlanningId = _rhs.DsiPlanningId;
                    retvalue = true;
                }
                if ((this.DsiPlanningTs == null) && (_rhs.DsiPlanningTs != null)
                    || ((this.DsiPlanningTs != null) && (_rhs.DsiPlanningTs == null)))
                {
                    this.DsiPlanningTs = _rhs.DsiPlanningTs;
                    // A timestamp change is applied in every case but only counts as a change when
                    // _includeTimeStampChanges is true.
                    retvalue |= _includeTimeStampChanges;
                }
                else if ((_rhs.DsiPlanningTs != null) && (this.DsiPlanningTs != null)
                    && !this.DsiPlanningTs.SequenceEqual(_rhs.DsiPlanningTs))
                {
                    this.DsiPlanningTs = _rhs.DsiPlanningTs;
                    retvalue |= _includeTimeStampChanges;
                }
                // An empty Guid from the source never overwrites the current user stamp, so an
                // unset stamp cannot erase a known one.
                if ((this.DsiPlanningUs != _rhs.DsiPlanningUs)
                    && (_rhs.DsiPlanningUs != Guid.Empty))
                {
                    this.DsiPlanningUs = _rhs.DsiPlanningUs;
                    retvalue = true;
                }
                // Subtracting each value's Millisecond drops the millisecond part before
                // comparing: 10:00:00.250 and 10:00:00.900 both become 10:00:00 and count as
                // equal. Ticks finer than a millisecond are not removed.
                if (this.DsiPlanningDt.AddMilliseconds(-this.DsiPlanningDt.Millisecond) != _rhs.DsiPlanningDt.AddMilliseconds(-_rhs.DsiPlanningDt.Millisecond))
                {
                    this.DsiPlanningDt = _rhs.DsiPlanningDt;
                    retvalue = true;
                }

            }
            // String comparisons below use ordinal value equality, so null and "" count as
            // different and trigger a copy.
            if (this.LineNumber != _rhs.LineNumber)
            {
                this.LineNumber = _rhs.LineNumber;
                retvalue = true;
            }
            if (this.Need != _rhs.Need)
            {
                this.Need = _rhs.Need;
                retvalue = true;
            }
            if (this.Diagnostic != _rhs.Diagnostic)
            {
                this.Diagnostic = _rhs.Diagnostic;
                retvalue = true;
            }
            if (this.Etiology != _rhs.Etiology)
            {
                this.Etiology = _rhs.Etiology;
                retvalue = true;
            }
            if (this.ClinicalManifestation != _rhs.ClinicalManifestation)
            {
                this.ClinicalManifestation = _rhs.ClinicalManifestation;
                retvalue = true;
            }
            if (this.Goal != _rhs.Goal)
            {
                this.Goal = _rhs.Goal;
                retvalue = true;
            }
            if (this.Action != _rhs.Action)
            {
                this.Action = _rhs.Action;
                retvalue = true;
            }
            if (this.DsiId != _rhs.DsiId)
            {
                this.DsiId = _rhs.DsiId;
                retvalue = true;
            }
            // With navigation included, the Dsi reference is always copied and the result is
            // forced to true, even if the reference was already the same.
            if (_includeNavigationProperties)
            {
                retvalue = true;
                this.Dsi = _rhs.Dsi;
            }
            return retvalue;
        }
        /// <summary>
        /// Three-way merge: _historycalEntity is the shared starting point, _updatedEntity the
        /// other side's version, _editedEntity the local one. For each column the edited value wins
        /// only if it differs from the starting point and the updated value does not; in every
        /// other case the updated value is taken. Example: start Goal "A", updated "A", edited "B"
        /// gives "B"; start "A", updated "C", edited "B" gives "C". Id, timestamp, user stamp and
        /// date are not merged here.
        /// </summary>
        protected override void Merge(DsiPlanning _historycalEntity, DsiPlanning _updatedEntity, DsiPlanning _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.LineNumber != _editedEntity.LineNumber)
            {
                if (_historycalEntity.LineNumber == _updatedEntity.LineNumber)
                    this.LineNumber = _editedEntity.LineNumber;
                else
                    this.LineNumber = _updatedEntity.LineNumber;
            }
            else
                this.LineNumber = _updatedEntity.LineNumber;
            if (_historycalEntity.Need != _editedEntity.Need)
            {
                if (_historycalEntity.Need == _updatedEntity.Need)
                    this.Need = _editedEntity.Need;
                else
                    this.Need = _updatedEntity.Need;
            }
            else
                this.Need = _updatedEntity.Need;
            if (_historycalEntity.Diagnostic != _editedEntity.Diagnostic)
            {
                if (_historycalEntity.Diagnostic == _updatedEntity.Diagnostic)
                    this.Diagnostic = _editedEntity.Diagnostic;
                else
                    this.Diagnostic = _updatedEntity.Diagnostic;
            }
            else
                this.Diagnostic = _updatedEntity.Diagnostic;
            if (_historycalEntity.Etiology != _editedEntity.Etiology)
            {
                if (_historycalEntity.Etiology == _updatedEntity.Etiology)
                    this.Etiology = _editedEntity.Etiology;
                else
                    this.Etiology = _updatedEntity.Etiology;
            }
            else
                this.Etiology = _updatedEntity.Etiology;
            if (_historycalEntity.ClinicalManifestation != _editedEntity.ClinicalManifestation)
            {
                if (_historycalEntity.ClinicalManifestation == _updatedEntity.ClinicalManifestation)
                    this.ClinicalManifestation = _editedEntity.ClinicalManifestation;
                else
                    this.ClinicalManifestation = _updatedEntity.ClinicalManifestation;
            }
            else
                this.ClinicalManifestation = _updatedEntity.ClinicalManifestation;
            if (_historycalEntity.Goal != _editedEntity.Goal)
            {
                if (_historycalEntity.Goal == _updatedEntity.Goal)
                    this.Goal = _editedEntity.Goal;
                else
                    this.Goal = _updatedEntity.Goal;
            }
            else
                this.Goal = _updatedEntity.Goal;
            if (_historycalEntity.Action != _editedEntity.Action)
            {
                if (_historycalEntity.Action == _updatedEntity.Action)
                    this.Action = _editedEntity.Action;
                else
                    this.Action = _updatedEntity.Action;
            }
            else
                this.Action = _updatedEntity.Action;
            if (_historycalEntity.DsiId != _editedEntity.DsiId)
            {
                if (_historycalEntity.DsiId == _updatedEntity.DsiId)
                    this.DsiId = _editedEntity.DsiId;
                else
                    this.DsiId = _updatedEntity.DsiId;
            }
            else
                this.DsiId = _updatedEntity.DsiId;
        }
        /// <summary>
        /// Checks the same columns as InitWith. Unlike InitWith, the user stamp is compared
        /// strictly, so an empty Guid on one side makes them differ; the Dsi navigation is not
        /// compared.
        /// </summary>
        public override bool IsSame(DsiPlanning _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (this.DsiPlanningId != _rhs.DsiPlanningId)
                    return false;

                // Both null counts as equal; exactly one null counts as different; otherwise the
                // bytes are compared.
                if ((this.DsiPlanningTs != null) && (_rhs.DsiPlanningTs == null)
                    || ((this.DsiPlanningTs == null) && (_rhs.DsiPlanningTs != null)))
                {
                    return false;
                }
                else if ((this.DsiPlanningTs != null) && (_rhs.DsiPlanningTs != null)
                    && !this.DsiPlanningTs.SequenceEqual(_rhs.DsiPlanningTs))
                {
                    return false;
                }

                if (this.DsiPlanningUs != _rhs.DsiPlanningUs)
                    return false;
                // Same millisecond-dropping comparison as in InitWith, so both methods agree on
                // when dates match.
                if (this.DsiPlanningDt.AddMilliseconds(-this.DsiPlanningDt.Millisecond) != _rhs.DsiPlanningDt.AddMilliseconds(-_rhs.DsiPlanningDt.Millisecond))
                    return false;
            }
            if (this.LineNumber != _rhs.LineNumber)
                return false;
            if (this.Need != _rhs.Need)
                return false;
            if (this.Diagnostic != _rhs.Diagnostic)
                return false;
            if (this.Etiology != _rhs.Etiology)
                return false;
            if (this.ClinicalManifestation != _rhs.ClinicalManifestation)
                return false;
            if (this.Goal != _rhs.Goal)
                return false;
            if (this.Action != _rhs.Action)
                return false;
            if (this.DsiId != _rhs.DsiId)
                return false;
            return true;
        }


        /// <summary>
        /// Primary key value; base code reaches it through the Id property.
        /// </summary>
        public Guid DsiPlanningId { get; set; }
        /// <summary>
        /// Row version bytes, always compared by content with SequenceEqual, not by reference.
        /// </summary>
        public byte[] DsiPlanningTs { get; set; }
        public Guid DsiPlanningUs { get; set; }
        public DateTime DsiPlanningDt { get; set; }
        public int LineNumber { get; set; }
        /// <summary>
        /// Keeps empty strings as empty instead of turning them into null when data-annotation
        /// aware binding is applied; the same holds for the other text columns.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Need { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Diagnostic { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Etiology { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ClinicalManifestation { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Goal { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Action { get; set; }
        /// <summary>
        /// Foreign key of the owning Dsi; the NavigationProperty entry also writes it.
        /// </summary>
        public Guid DsiId { get; set; }
        /// <summary>
        /// Ignore keeps this reference out of the SQLite columns; only DsiId is stored.
        /// </summary>
        [Ignore]
        public Dsi Dsi { get; set; }
        /// <summary>
        /// No child collections: a new empty array is returned on each read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                {
                };
            }
        }      
        /// <summary>
        /// The single navigation entry pairs a setter that casts the value to Dsi, a getter, and a
        /// delegate that writes a Guid into DsiId. Passing an object that is not a Dsi to the
        /// setter throws InvalidCastException.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(p => this.Dsi = (Dsi)p, () => this.Dsi, p => DsiId = p),
                };
            }
        }
        /// <summary>
        /// Computed members marked Ignore are not stored as columns.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.DsiPlanning; } }
        [Ignore]
        public override bool ContainsHealthData { get { return false; } }
        /// <summary>
        /// Reads and writes go straight to DsiPlanningId, so setting Id changes the stored key.
        /// </summary>
        [Ignore]
        public override Guid Id { get { return this.DsiPlanningId; } set { this.DsiPlanningId = value; } }
        /// <summary>
        /// Forwards to DsiPlanningTs, so base-class timestamp logic works on the same array.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas { get { return this.DsiPlanningTs; } set { this.DsiPlanningTs = value; } }
        [Ignore]
        public override DateTime TimeStamp { get { return this.DsiPlanningDt; } set { this.DsiPlanningDt = value; } }
        [Ignore]
        public override Guid UserStamp { get { return this.DsiPlanningUs; } set { this.DsiPlanningUs = value; } }
    }
}
