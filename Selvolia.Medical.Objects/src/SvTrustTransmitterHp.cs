/*
 * Defines a SQLite-mapped link entity that pairs one SvTrustTransmitter with one Hp through the
 * Guid keys SvTrustTransmitterId and HpId. It also holds the id, timestamp bytes, user stamp and
 * date columns, which the base class reaches through the overridden Id, TimeStampDatas, UserStamp
 * and TimeStamp. InitWith copies another instance's values and reports whether anything changed,
 * Merge settles a three-way conflict between historical, updated and edited copies, and IsSame
 * compares two instances. NavigationProperties exposes the Hp and SvTrustTransmitter references
 * with callbacks that write their ids back into the key columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;

using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The overridden base properties carry [Ignore], so SQLite maps only the prefixed properties
    /// they forward to and does not create duplicate columns.
    /// </summary>
    [TableAttribute("SvTrustTransmitterHp")]
    public class SvTrustTransmitterHp : AlbusAirMobileObject<SvTrustTransmitterHp>
    {

		#region Override Properties

        // Id
        [IgnoreAttribute]
		public override Guid Id { get { return SvTrustTransmitterHpId; } set { SvTrustTransmitterHpId = value; } }
        // TimeStampDatas
        [IgnoreAttribute]
		public override byte[] TimeStampDatas { get { return SvTrustTransmitterHpTs; } set { SvTrustTransmitterHpTs = value; } }
        // TimeStamp
        [IgnoreAttribute]
		public override DateTime TimeStamp { get { return SvTrustTransmitterHpDt; } set { SvTrustTransmitterHpDt = value; } }
        // UserStamp
        [IgnoreAttribute]
		public override Guid UserStamp { get { return SvTrustTransmitterHpUs; } set { SvTrustTransmitterHpUs = value; } }
        // MedicalType
        [IgnoreAttribute]
        public override eMedicalType MedicalType { get { return eMedicalType.SvTrustTransmitterHP; } }
        // ContainsHealthData
        [IgnoreAttribute]
        public override bool ContainsHealthData { get { return false; } }

        #endregion
		
		#region Constructors

		public SvTrustTransmitterHp() : base()
		{
		}

        /// <summary>
        /// Copies every column value but not the Hp and SvTrustTransmitter references. The
        /// timestamp array is assigned by reference, so both instances share the same bytes. It is
        /// assigned only when its nullness or content differs from the fresh instance's.
        /// </summary>
        public SvTrustTransmitterHp(SvTrustTransmitterHp _rhs)
            : this()
		{
            this.SvTrustTransmitterHpId = _rhs.SvTrustTransmitterHpId;
            if ((this.SvTrustTransmitterHpTs == null && _rhs.SvTrustTransmitterHpTs != null) || (this.SvTrustTransmitterHpTs != null && _rhs.SvTrustTransmitterHpTs == null))
            {
                this.SvTrustTransmitterHpTs = _rhs.SvTrustTransmitterHpTs;
            }
            else if (_rhs.SvTrustTransmitterHpTs != null && this.SvTrustTransmitterHpTs != null && !this.SvTrustTransmitterHpTs.SequenceEqual(_rhs.SvTrustTransmitterHpTs))
            {
                this.SvTrustTransmitterHpTs = _rhs.SvTrustTransmitterHpTs;
            }
            this.SvTrustTransmitterHpUs = _rhs.SvTrustTransmitterHpUs;
            this.SvTrustTransmitterHpDt = _rhs.SvTrustTransmitterHpDt;
            this.SvTrustTransmitterId = _rhs.SvTrustTransmitterId;
            this.HpId = _rhs.HpId;

		}

		#endregion
		
		#region Methods

		/// <summary>
		/// Returns true when any copied value differed. The id, timestamp, user stamp and date
		/// columns are touched only when _includeMedicalProperties is set. The two keys are always
		/// compared and copied.
		/// </summary>
		protected override bool InitWith(SvTrustTransmitterHp _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
            bool lIsModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            
            
            if (_includeMedicalProperties)
            {
                if (this.SvTrustTransmitterHpId != _rhs.SvTrustTransmitterHpId) { this.SvTrustTransmitterHpId = _rhs.SvTrustTransmitterHpId; lIsModified = true; }
                if((this.SvTrustTransmitterHpTs == null && _rhs.SvTrustTransmitterHpTs != null) || (this.SvTrustTransmitterHpTs != null && _rhs.SvTrustTransmitterHpTs == null)) 
                { 
                    this.SvTrustTransmitterHpTs = _rhs.SvTrustTransmitterHpTs; 
                    // The new bytes are copied in every case, but the change counts as a
                    // modification only when _includeTimeStampChanges is true.
                    lIsModified |= _includeTimeStampChanges;
                }
                else if (_rhs.SvTrustTransmitterHpTs != null && this.SvTrustTransmitterHpTs != null && !this.SvTrustTransmitterHpTs.SequenceEqual(_rhs.SvTrustTransmitterHpTs))
                { 
                    this.SvTrustTransmitterHpTs = _rhs.SvTrustTransmitterHpTs;
                    lIsModified |= _includeTimeStampChanges;
                } 
                // An empty incoming user stamp never overwrites the current one.
                if (this.SvTrustTransmitterHpUs != _rhs.SvTrustTransmitterHpUs && _rhs.SvTrustTransmitterHpUs != System.Guid.Empty) { this.SvTrustTransmitterHpUs = _rhs.SvTrustTransmitterHpUs; lIsModified = true; }
                // Both dates lose their millisecond component before the comparison. 10:00:00.250
                // against 10:00:00.900 counts as equal and nothing is copied, while 10:00:01.000
                // against 10:00:00.900 differs.
                if(this.SvTrustTransmitterHpDt.AddMilliseconds(-this.SvTrustTransmitterHpDt.Millisecond) != _rhs.SvTrustTransmitterHpDt.AddMilliseconds(-_rhs.SvTrustTransmitterHpDt.Millisecond)) { this.SvTrustTransmitterHpDt = _rhs.SvTrustTransmitterHpDt; lIsModified = true; }
            }    
            if (this.SvTrustTransmitterId != _rhs.SvTrustTransmitterId) { this.SvTrustTransmitterId = _rhs.SvTrustTransmitterId; lIsModified = true; }
            if (this.HpId != _rhs.HpId) { this.HpId = _rhs.HpId; lIsModified = true; }

			// Navigation references are replaced without comparison, so this branch always reports
			// a modification.
			if (_includeNavigationProperties)
			{
                lIsModified = true;
				this.Hp = _rhs.Hp;
                this.SvTrustTransmitter = _rhs.SvTrustTransmitter;
			}

            return lIsModified;
		}

		/// <summary>
		/// Each key gets a three-way merge. The edited value wins only if the edited copy changed
		/// it and the updated copy still holds the historical value; otherwise the updated value is
		/// taken. Example: historical A, updated A, edited B gives B; historical A, updated C,
		/// edited B gives C.
		/// </summary>
		protected override void Merge(SvTrustTransmitterHp _historycalEntity, SvTrustTransmitterHp _updatedEntity, SvTrustTransmitterHp _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            
            if (_historycalEntity.SvTrustTransmitterId != _editedEntity.SvTrustTransmitterId)
            {
                if (_historycalEntity.SvTrustTransmitterId == _updatedEntity.SvTrustTransmitterId) this.SvTrustTransmitterId = _editedEntity.SvTrustTransmitterId;
                else this.SvTrustTransmitterId = _updatedEntity.SvTrustTransmitterId;
            }
            else this.SvTrustTransmitterId = _updatedEntity.SvTrustTransmitterId;
            if (_historycalEntity.HpId != _editedEntity.HpId)
            {
                if (_historycalEntity.HpId == _updatedEntity.HpId) this.HpId = _editedEntity.HpId;
                else this.HpId = _updatedEntity.HpId;
            }
            else this.HpId = _updatedEntity.HpId;
            
		}

        public override bool IsSame(SvTrustTransmitterHp _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false) return false;

            if (_includeMedicalProperties)
            {
                if (this.SvTrustTransmitterHpId != _rhs.SvTrustTransmitterHpId) return false;
                // Timestamps match when both are null or both hold identical bytes; one null and
                // one not is a mismatch.
                if (this.SvTrustTransmitterHpTs != null || _rhs.SvTrustTransmitterHpTs!=null) if (this.SvTrustTransmitterHpTs == null || _rhs.SvTrustTransmitterHpTs == null || _rhs.SvTrustTransmitterHpTs != null && !this.SvTrustTransmitterHpTs.SequenceEqual(_rhs.SvTrustTransmitterHpTs)) return false;
                // Unlike InitWith, an empty user stamp on _rhs still counts as a difference here.
                if (this.SvTrustTransmitterHpUs != _rhs.SvTrustTransmitterHpUs) return false;
                if (this.SvTrustTransmitterHpDt.AddMilliseconds(-this.SvTrustTransmitterHpDt.Millisecond) != _rhs.SvTrustTransmitterHpDt.AddMilliseconds(-_rhs.SvTrustTransmitterHpDt.Millisecond)) return false;
            }

            // Foreign keys are compared regardless of _includeMedicalProperties; the navigation
            // references are never compared.
            if (this.SvTrustTransmitterId != _rhs.SvTrustTransmitterId) return false;
            else if (this.HpId != _rhs.HpId) return false;

            return true;
        }

		#endregion
		
		#region Properties

        public Guid SvTrustTransmitterHpId { get; set; }
        public byte[] SvTrustTransmitterHpTs { get; set; }
        public Guid SvTrustTransmitterHpUs { get; set; }
        public DateTime SvTrustTransmitterHpDt { get; set; }
        public Guid SvTrustTransmitterId { get; set; }
        public Guid HpId { get; set; }
        
        [Ignore]
        public Hp Hp { get; set; }
        [Ignore]
        public SvTrustTransmitter SvTrustTransmitter { get; set; }

		#endregion 

		/// <summary>
		/// No child collections hang off this entity, so an empty sequence is returned.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[]{};
			}
		}

		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// Each entry supplies a setter for the referenced entity, a getter, and a callback
				// that stores that entity's id in the matching key column.
				return new NavigationProperty[] {
					new NavigationProperty((e) => this.Hp = (Hp)e, () => this.Hp, (id) => HpId = id),
					new NavigationProperty((e) => this.SvTrustTransmitter = (SvTrustTransmitter)e, () => this.SvTrustTransmitter, (id) => SvTrustTransmitterId = id),
				};
			}
		}
    }
}
