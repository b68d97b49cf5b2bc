/*
 * Defines the SQLite-mapped link entity for the BalSvHp table, which ties one BalSv record to one
 * Hp record by their Guid keys and carries a Deactivated flag. Its copy constructor, InitWith,
 * Merge and IsSame follow the same pattern as BalSv. The foreign keys and the flag are treated as
 * ordinary columns. Instead of child collections, it exposes its two parent references through
 * NavigationProperties, which let the base class attach each parent object and its key together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Selvolia.Data.Entity;
using Selvolia.Medical.WebApp;

using SQLite;


namespace Selvolia.Medical.Objects
{
  [SQLite.Table("BalSvHp")]
	/// <summary>
	/// Client class for [BalSvHp]
	/// </summary>
	public class BalSvHp: AlbusAirMobileObject<BalSvHp>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public BalSvHp(): base()
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="_rhs">Source</param>
		public BalSvHp(BalSvHp _rhs):
			this()
		{
			// Only columns are copied; the BalSv and Hp references stay null in the new object.
			BalSvHpId = _rhs.BalSvHpId;
			if ( (BalSvHpTs == null && _rhs.BalSvHpTs != null) || (BalSvHpTs != null && _rhs.BalSvHpTs == null) )
			{
				BalSvHpTs = _rhs.BalSvHpTs;
			}
			else if ( _rhs.BalSvHpTs != null && BalSvHpTs != null && !BalSvHpTs.SequenceEqual(_rhs.BalSvHpTs) )
			{
				BalSvHpTs = _rhs.BalSvHpTs;
			}
			BalSvHpUs = _rhs.BalSvHpUs;
			BalSvHpDt = _rhs.BalSvHpDt;
			BalSvId = _rhs.BalSvId;
			HpId = _rhs.HpId;
			Deactivated = _rhs.Deactivated;
		}
		/// <summary>
		/// Returns true when any column differs from _rhs after copying it. Medical columns follow
		/// the same flag rules as in BalSv. An empty user stamp on _rhs is never taken, and a
		/// timestamp difference counts only when _includeTimeStampChanges is set.
		/// </summary>
		protected override bool InitWith(BalSvHp _rhs, bool _includeNavigationProperties , bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool lModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if (_includeMedicalProperties)
			{
				if (BalSvHpId != _rhs.BalSvHpId)
				{
					BalSvHpId = _rhs.BalSvHpId;
					lModified = true;
				}
				if ( (BalSvHpTs == null && _rhs.BalSvHpTs != null) || (BalSvHpTs != null && _rhs.BalSvHpTs == null) )
				{
					BalSvHpTs = _rhs.BalSvHpTs;
					lModified |= _includeTimeStampChanges;
				}
				else if ( _rhs.BalSvHpTs != null && BalSvHpTs != null && !BalSvHpTs.SequenceEqual(_rhs.BalSvHpTs) )
				{
					BalSvHpTs = _rhs.BalSvHpTs;
					lModified |= _includeTimeStampChanges;
				}
				if (BalSvHpUs != _rhs.BalSvHpUs && _rhs.BalSvHpUs != Guid.Empty)
				{
					BalSvHpUs = _rhs.BalSvHpUs;
					lModified = true;
				}
				if (BalSvHpDt.AddMilliseconds(-BalSvHpDt.Millisecond) != _rhs.BalSvHpDt.AddMilliseconds(-_rhs.BalSvHpDt.Millisecond))
				{
					BalSvHpDt = _rhs.BalSvHpDt;
					lModified = true;
				}
			}
			// Foreign keys are synced as plain columns. Changing BalSvId or HpId here does not
			// update the BalSv or Hp references unless navigation properties are also requested.
			if (BalSvId != _rhs.BalSvId)
			{
				BalSvId = _rhs.BalSvId;
				lModified = true;
			}
			if (HpId != _rhs.HpId)
			{
				HpId = _rhs.HpId;
				lModified = true;
			}
			if (Deactivated != _rhs.Deactivated)
			{
				Deactivated = _rhs.Deactivated;
				lModified = true;
			}
			// Requesting navigation properties always marks the object modified and copies both
			// parent references from _rhs.
			if (_includeNavigationProperties)
			{
				lModified = true;
                BalSv = _rhs.BalSv;
                Hp = _rhs.Hp;
			}
			return(lModified);
		}

		/// <summary>
		/// Three-way merge of the two foreign keys and the flag. For example, with ancestor
		/// Deactivated false, edited true and updated false, the result is true; if updated were
		/// also changed, the updated value would win.
		/// </summary>
		protected override void Merge( BalSvHp _historycalEntity, BalSvHp _updatedEntity, BalSvHp _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			if (_historycalEntity.BalSvId != _editedEntity.BalSvId)
			{
				if (_historycalEntity.BalSvId == _updatedEntity.BalSvId)
					BalSvId = _editedEntity.BalSvId;
				else BalSvId = _updatedEntity.BalSvId;
			}
			else BalSvId = _updatedEntity.BalSvId;
			if (_historycalEntity.HpId != _editedEntity.HpId)
			{
				if (_historycalEntity.HpId == _updatedEntity.HpId)
					HpId = _editedEntity.HpId;
				else HpId = _updatedEntity.HpId;
			}
			else HpId = _updatedEntity.HpId;
			if (_historycalEntity.Deactivated != _editedEntity.Deactivated)
			{
				if (_historycalEntity.Deactivated == _updatedEntity.Deactivated)
					Deactivated = _editedEntity.Deactivated;
				else Deactivated = _updatedEntity.Deactivated;
			}
			else Deactivated = _updatedEntity.Deactivated;
		}

		/// <summary>
		/// Checks object equality with possible exclusion of medical properties
		/// </summary>
		/// <param name="_rhs">Object to compare with</param>
		/// <param name="_includeMedicalProperties">True if medical properties are included</param>
		public override bool IsSame(BalSvHp _rhs, bool _includeMedicalProperties)
		{
			// Medical columns are compared only on request. The parent object references are never
			// compared, only the key columns.
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return(false);
			if (_includeMedicalProperties)
			{
				if (BalSvHpId != _rhs.BalSvHpId)
					return(false);
				if ( (BalSvHpTs == null && _rhs.BalSvHpTs != null) || (BalSvHpTs != null && _rhs.BalSvHpTs == null) )
					return(false);
				else if ( _rhs.BalSvHpTs != null && BalSvHpTs != null && !BalSvHpTs.SequenceEqual(_rhs.BalSvHpTs) )
					return(false);
				if (BalSvHpUs != _rhs.BalSvHpUs)
					return(false);
				if (BalSvHpDt.AddMilliseconds(-BalSvHpDt.Millisecond) != _rhs.BalSvHpDt.AddMilliseconds(-_rhs.BalSvHpDt.Millisecond))
					return(false);
			}
			if (BalSvId != _rhs.BalSvId)
				return(false);
			if (HpId != _rhs.HpId)
				return(false);
			if (Deactivated != _rhs.Deactivated)
				return(false);
			return(true);
		}

#region Properties
        public Guid BalSvHpId { get; set; }
        public byte[] BalSvHpTs { get; set; } 
        public Guid BalSvHpUs { get; set; }
        public DateTime BalSvHpDt { get; set; }
        /// <summary>
        /// Foreign keys to the parent BalSv and Hp rows; NavigationProperties sets them through
        /// SetForeignKey.
        /// </summary>
        public Guid BalSvId { get; set; }
        public Guid HpId { get; set; }
        public bool Deactivated { get; set; }
		[Ignore]
		public BalSv BalSv { get; set; }
		[Ignore]
		public Hp Hp { get; set; }
#endregion // Properties
		protected override IEnumerable<IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
		{
			get
			{
				// The link entity owns no child collections, so it returns an empty sequence.
				return(new IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[] {  });
			}
		}
		protected override IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
		{
			get
			{
				// Each entry lets the base class set or read one parent object and set its
				// matching key. The setters cast their argument to BalSv or Hp, so passing an
				// entity of another type throws InvalidCastException.
				NavigationProperty[] lNavigationProperties =
				{
					new NavigationProperty(SetNavigationEntity: (Selvolia.Data.Entity.IStructuredEntity e) => BalSv = (BalSv)e,
                                        GetNavigationEntity: () => BalSv,
                                        SetForeignKey: id => BalSvId = id),
					new NavigationProperty(SetNavigationEntity: (Selvolia.Data.Entity.IStructuredEntity e) => Hp = (Hp)e,
                                        GetNavigationEntity: () => Hp,
                                        SetForeignKey: id => HpId = id)
				};
				return (lNavigationProperties);
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			get
			{
				// Id maps onto BalSvHpId, the primary key of the link row.
				return(BalSvHpId);
			}
			set
			{
				BalSvHpId = value;
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override byte[] TimeStampDatas
		{
			get
			{
				return(BalSvHpTs);
			}
			set
			{
				BalSvHpTs = value;
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override DateTime TimeStamp
		{
			get
			{
				return(BalSvHpDt);
			}
			set
			{
				BalSvHpDt = value;
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override Guid UserStamp
		{
			get
			{
				return(BalSvHpUs);
			}
			set
			{
				BalSvHpUs = value;
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get
			{
				// Identifies every instance as the BalSvHp medical type.
				return(eMedicalType.BalSvHp);
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData
		{
			get
			{
				// Always reports that link rows carry no health data.
				return(false);
			}
		}
	}
}
