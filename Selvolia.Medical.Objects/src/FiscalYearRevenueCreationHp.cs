/*
 * Maps one row of the FiscalYearRevenueCreationHp SQLite table, tying a fiscal year to an Hp
 * through FiscalYearId and RevenueCreationHpId and owning a set of
 * FiscalYearRevenueCreationHpDefaultAccount children. The base entity code reaches the row's key,
 * timestamp bytes, user stamp and date through the overridden Id, TimeStampDatas, UserStamp and
 * TimeStamp properties. InitWith copies another instance and reports whether anything changed,
 * Merge settles a three-way edit per field, and IsSame compares two instances. Each of them calls
 * the base version first. NavigationCollections and NavigationProperties expose the child set and
 * the two references to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using SQLite;
using SQL = SQLite;
using Selvolia.Medical.WebApp.Core.Portable;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// [Table] names the SQLite table; the [Ignore] properties are kept out of the column mapping,
	/// so only the unmarked local fields become columns.
	/// </summary>
	[Table("FiscalYearRevenueCreationHp")]
	public class FiscalYearRevenueCreationHp : AlbusAirMobileObject<FiscalYearRevenueCreationHp>
	{
        /// <summary>
        /// These overrides read and write the prefixed local fields, so the base class and the
        /// columns share one storage.
        /// </summary>
        [Ignore]
		public override Guid Id { get { return this.FiscalYearRevenueCreationHpId; } set { this.FiscalYearRevenueCreationHpId = value;  } }

        [Ignore]
        public override DateTime TimeStamp { get { return this.FiscalYearRevenueCreationHpDt; } set { this.FiscalYearRevenueCreationHpDt = value; } }

        [Ignore]
        public override byte[] TimeStampDatas { get { return this.FiscalYearRevenueCreationHpTs; } set { this.FiscalYearRevenueCreationHpTs = value; } }
        
        [Ignore]
        public override System.Guid UserStamp { get { return this.FiscalYearRevenueCreationHpUs; } set { this.FiscalYearRevenueCreationHpUs = value; } }

        /// <summary>
        /// Fixed answers: no health data, and the type identifies itself as
        /// eMedicalType.FiscalYearRevenueCreationHp.
        /// </summary>
        [Ignore]
        public override Boolean ContainsHealthData { get { return false; } }

        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.FiscalYearRevenueCreationHp; } }

		#region Constructors
        /// <summary>
        /// Starts the child set empty so it can be filled without null checks; FiscalYear and Hp
        /// stay null.
        /// </summary>
        public FiscalYearRevenueCreationHp()
        {
			this.FiscalYearRevenueCreationHpDefaultAccounts = new HashSet<FiscalYearRevenueCreationHpDefaultAccount>();
        }

        /// <summary>
        /// Copies the key, stamps and both foreign keys from _rhs; the references are not copied
        /// and the child set stays the empty one made by this().
        /// </summary>
        public FiscalYearRevenueCreationHp(FiscalYearRevenueCreationHp _rhs):this()
        {
        	this.FiscalYearRevenueCreationHpId = _rhs.FiscalYearRevenueCreationHpId;
        	// this() leaves the timestamp null, so any non-null source array is taken by reference
        	// here and the else branch cannot run.
        	if (this.FiscalYearRevenueCreationHpTs == null && _rhs.FiscalYearRevenueCreationHpTs != null || this.FiscalYearRevenueCreationHpTs != null && _rhs.FiscalYearRevenueCreationHpTs == null)
        	{
        	    this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
        	}
        	else if (_rhs.FiscalYearRevenueCreationHpTs != null && this.FiscalYearRevenueCreationHpTs != null && !this.FiscalYearRevenueCreationHpTs.SequenceEqual(_rhs.FiscalYearRevenueCreationHpTs))
        	{
			    this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
        	}
        	this.FiscalYearRevenueCreationHpUs = _rhs.FiscalYearRevenueCreationHpUs;
        	this.FiscalYearRevenueCreationHpDt = _rhs.FiscalYearRevenueCreationHpDt;
        	this.FiscalYearId = _rhs.FiscalYearId;
        	this.RevenueCreationHpId = _rhs.RevenueCreationHpId;
        }
		#endregion Constructors

		/// <summary>
		/// Returns true when anything changed, starting from the result of base.InitWith; the key
		/// and stamps are handled only under _includeMedicalProperties.
		/// </summary>
		protected override bool InitWith(FiscalYearRevenueCreationHp _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (this.FiscalYearRevenueCreationHpId != _rhs.FiscalYearRevenueCreationHpId)
                {
                    this.FiscalYearRevenueCreationHpId = _rhs.FiscalYearRevenueCreationHpId;
                    hasChanged = true;
                }

                // Differing timestamp bytes are always copied but mark a change only when
                // _includeTimeStampChanges is true.
                if (this.FiscalYearRevenueCreationHpTs == null && _rhs.FiscalYearRevenueCreationHpTs != null || this.FiscalYearRevenueCreationHpTs != null && _rhs.FiscalYearRevenueCreationHpTs == null)
                {
                    this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.FiscalYearRevenueCreationHpTs != null && this.FiscalYearRevenueCreationHpTs != null && !this.FiscalYearRevenueCreationHpTs.SequenceEqual(_rhs.FiscalYearRevenueCreationHpTs))
                {
                    this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An empty user stamp in _rhs is never copied over the one held here.
                if (this.FiscalYearRevenueCreationHpUs != _rhs.FiscalYearRevenueCreationHpUs && _rhs.FiscalYearRevenueCreationHpUs != System.Guid.Empty)
                {
                    this.FiscalYearRevenueCreationHpUs = _rhs.FiscalYearRevenueCreationHpUs;
                    hasChanged = true;
                }
                // Dates equal apart from their millisecond component, such as 08:30:00.010 and
                // 08:30:00.990, count as unchanged.
                if (this.FiscalYearRevenueCreationHpDt.AddMilliseconds(-this.FiscalYearRevenueCreationHpDt.Millisecond) != _rhs.FiscalYearRevenueCreationHpDt.AddMilliseconds(-_rhs.FiscalYearRevenueCreationHpDt.Millisecond))
                {
                    this.FiscalYearRevenueCreationHpDt = _rhs.FiscalYearRevenueCreationHpDt;
                    hasChanged = true;
                }
            }
            // Both foreign keys are synchronised whatever the flags.
            if (this.FiscalYearId != _rhs.FiscalYearId)
            {
                this.FiscalYearId = _rhs.FiscalYearId;
            	hasChanged = true;
            }
            if (this.RevenueCreationHpId != _rhs.RevenueCreationHpId)
            {
                this.RevenueCreationHpId = _rhs.RevenueCreationHpId;
            	hasChanged = true;
            }
            // Takes the references and the child set instance from _rhs, so both objects share
            // that set afterwards; hasChanged becomes true without any comparison.
            if(_includeNavigationProperties)
            {
	            hasChanged = true;
                this.FiscalYear = _rhs.FiscalYear;
                this.Hp = _rhs.Hp;
	            this.FiscalYearRevenueCreationHpDefaultAccounts = _rhs.FiscalYearRevenueCreationHpDefaultAccounts;
			}
            return hasChanged;
        }

		/// <summary>
		/// Per-field three-way merge into this: the edited value is kept only if it changed from
		/// _historycalEntity while _updatedEntity did not; otherwise the updated value wins,
		/// including when both changed.
		/// </summary>
		protected override void Merge(FiscalYearRevenueCreationHp _historycalEntity, FiscalYearRevenueCreationHp _updatedEntity, FiscalYearRevenueCreationHp _editedEntity)
        {
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.FiscalYearId != _editedEntity.FiscalYearId)
            {
                if (_historycalEntity.FiscalYearId == _updatedEntity.FiscalYearId) this.FiscalYearId = _editedEntity.FiscalYearId;
                else this.FiscalYearId = _updatedEntity.FiscalYearId;
            }
            else this.FiscalYearId = _updatedEntity.FiscalYearId;
            if (_historycalEntity.RevenueCreationHpId != _editedEntity.RevenueCreationHpId)
            {
                if (_historycalEntity.RevenueCreationHpId == _updatedEntity.RevenueCreationHpId) this.RevenueCreationHpId = _editedEntity.RevenueCreationHpId;
                else this.RevenueCreationHpId = _updatedEntity.RevenueCreationHpId;
            }
            else this.RevenueCreationHpId = _updatedEntity.RevenueCreationHpId;
        }

        #region IsSame
        /// <summary>
        /// After the base comparison, returns false at the first differing field; the references
        /// and the child set are not compared.
        /// </summary>
        public override Boolean IsSame(FiscalYearRevenueCreationHp _rhs, Boolean _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
		    if(_includeMedicalProperties)
            {
                if (this.FiscalYearRevenueCreationHpId != _rhs.FiscalYearRevenueCreationHpId) return false;
	        	// Null on exactly one side or different bytes means not the same; two null arrays
	        	// are equal.
	        	if (this.FiscalYearRevenueCreationHpTs == null && _rhs.FiscalYearRevenueCreationHpTs != null || this.FiscalYearRevenueCreationHpTs != null && _rhs.FiscalYearRevenueCreationHpTs == null || this.FiscalYearRevenueCreationHpTs != null && _rhs.FiscalYearRevenueCreationHpTs != null && !this.FiscalYearRevenueCreationHpTs.SequenceEqual(_rhs.FiscalYearRevenueCreationHpTs)) return false;
	            if (this.FiscalYearRevenueCreationHpUs != _rhs.FiscalYearRevenueCreationHpUs) return false;
                if (this.FiscalYearRevenueCreationHpDt.AddMilliseconds(-this.FiscalYearRevenueCreationHpDt.Millisecond) != _rhs.FiscalYearRevenueCreationHpDt.AddMilliseconds(-_rhs.FiscalYearRevenueCreationHpDt.Millisecond)) return false;
			}
            if (this.FiscalYearId != _rhs.FiscalYearId) return false;
            if (this.RevenueCreationHpId != _rhs.RevenueCreationHpId) return false;
            return true;
} 
        #endregion IsSame

		#region local Fields
		public System.Guid FiscalYearRevenueCreationHpId { get; set; }
	
		public byte[] FiscalYearRevenueCreationHpTs { get; set; }
	
		public System.Guid FiscalYearRevenueCreationHpUs { get; set; }

		public DateTime FiscalYearRevenueCreationHpDt { get; set; }
	
        public System.Guid FiscalYearId { get; set; }
	
        /// <summary>
        /// Foreign key set through the Hp entry in NavigationProperties, even though its name
        /// differs from the Hp property's.
        /// </summary>
        public System.Guid RevenueCreationHpId { get; set; }
        #endregion local Fields

		#region Navigation Properties
        [Ignore]
		public FiscalYear FiscalYear { get; set; }
		
        [Ignore]
		public Hp Hp { get; set; }
		#region Collections

        /// <summary>
        /// Private setter: only the constructor and InitWith replace this set.
        /// </summary>
        [Ignore]
		public ICollection<FiscalYearRevenueCreationHpDefaultAccount> FiscalYearRevenueCreationHpDefaultAccounts { get; private set; }
		#endregion Collections

        #region NavigationHelpers
        /// <summary>
        /// Builds a new one-element array on each read, exposing the child set as IStructuredEntity
        /// items.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] 
                {
					this.FiscalYearRevenueCreationHpDefaultAccounts, 
                };
            }
        }
        /// <summary>
        /// Each entry joins a reference setter, getter and foreign-key setter, pairing FiscalYear
        /// with FiscalYearId and Hp with RevenueCreationHpId; the setter casts, so an entity of the
        /// wrong type throws InvalidCastException.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[] 
                {
                    new NavigationProperty(e => this.FiscalYear = (FiscalYear)e, () => this.FiscalYear, id => this.FiscalYearId = id),
                    new NavigationProperty(e => this.Hp = (Hp)e, () => this.Hp, id => this.RevenueCreationHpId = id),
                };
            }
        }
        #endregion NavigationHelpers
		#endregion Navigation Properties
	}
}
