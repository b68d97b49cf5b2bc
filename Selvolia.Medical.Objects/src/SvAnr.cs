/*
 * Defines a SQLite-mapped record tied by a required id to one SvFileIn and by an optional id to
 * one SvMessageOut, carrying six text fields and a ComplementaryText byte array. The Id,
 * TimeStampDatas, TimeStamp and UserStamp overrides share storage with the SvAnrId, SvAnrTs,
 * SvAnrDt and SvAnrUs columns. InitWith copies another instance and reports whether anything
 * changed, IsSame compares with the same field rules, and Merge chooses between an edited and an
 * updated version using a historical one as reference. Each runs its base version first; the two
 * links are exposed through NavigationProperties and there are no navigation collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;
using Selvolia;
using Selvolia.Data.Entity;


namespace Selvolia.Medical.Objects
{
	#region SvAnr

    /// <summary>
    /// Ignore-marked properties are left out of the SvAnr table; the four stamp columns and the
    /// fields from SvFileInId through ComplementaryText are stored.
    /// </summary>
    [Table("SvAnr")]
    public class SvAnr : AlbusAirMobileObject<SvAnr>
    {
        #region Values

		/// <summary>
		/// Forwarders onto the SvAnr columns below; setting TimeStamp, for instance, writes
		/// SvAnrDt.
		/// </summary>
		[Ignore]
		public override Guid Id { get { return SvAnrId; } set { SvAnrId = value; } }
		[Ignore]
		public override byte[] TimeStampDatas { get { return SvAnrTs; } set { SvAnrTs = value; } }
		[Ignore]
		public override DateTime TimeStamp { get { return SvAnrDt; } set { SvAnrDt = value; } }
		[Ignore]
		public override Guid UserStamp { get { return SvAnrUs; } set { SvAnrUs = value; } }

		/// <summary>
		/// Fixed per type: eMedicalType.SvAnr and no health data, whatever the field values.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.SvAnr; } }

		[Ignore]
		public override bool ContainsHealthData { get { return false; } }

        public Guid SvAnrId { get; set; }
        public byte[] SvAnrTs { get; set; }
        public Guid SvAnrUs { get; set; }
        public DateTime SvAnrDt { get; set; }
        
        /// <summary>
        /// SvFileInId is a non-nullable Guid, so an unset link reads as Guid.Empty, while
        /// SvMessageOutId can be null.
        /// </summary>
        public Guid SvFileInId { get; set; }
        public Guid? SvMessageOutId { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Mta { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string OriginalSubject { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string OriginalRecipient { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FinalRecipient { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Action { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Status { get; set; }
        /// <summary>
        /// Raw bytes, compared by content in InitWith, Merge and IsSame; it starts null because the
        /// constructor does not set it.
        /// </summary>
        public byte[] ComplementaryText { get; set; }
        
        /// <summary>
        /// Not stored; the matching id fields above are what persist.
        /// </summary>
        [Ignore]
        public SvFileIn SvFileIn { get; set; }
        [Ignore]
        public SvMessageOut SvMessageOut { get; set; }

		#endregion

		#region Construction

		/// <summary>
		/// The six strings start empty, so two fresh instances match field by field;
		/// ComplementaryText, SvAnrTs and both navigation links stay null.
		/// </summary>
		public SvAnr()
		{
			Mta = String.Empty;
			OriginalSubject = String.Empty;
			OriginalRecipient = String.Empty;
			FinalRecipient = String.Empty;
			Action = String.Empty;
			Status = String.Empty;
		}

		/// <summary>
		/// Copies every stored field, including both link ids, but not the SvFileIn and
		/// SvMessageOut objects.
		/// </summary>
		public SvAnr(SvAnr _rhs) 
			: this()
		{
			SvAnrId = _rhs.SvAnrId;
			// SvAnrTs is null after this(), so this ends with SvAnrTs referring to the same array
			// as _rhs, or null when _rhs has none.
			if((SvAnrTs == null && _rhs.SvAnrTs != null) || (SvAnrTs != null && _rhs.SvAnrTs == null))
			{
				SvAnrTs = _rhs.SvAnrTs;
			}
			else
				if((_rhs.SvAnrTs != null && SvAnrTs != null) && (SvAnrTs.SequenceEqual(_rhs.SvAnrTs) == false))
			{
				SvAnrTs = _rhs.SvAnrTs; 
			}
			SvAnrUs = _rhs.SvAnrUs;
			SvAnrDt = _rhs.SvAnrDt;

			SvFileInId = _rhs.SvFileInId;
			SvMessageOutId = _rhs.SvMessageOutId;
			Mta = _rhs.Mta;
			OriginalSubject = _rhs.OriginalSubject;
			OriginalRecipient = _rhs.OriginalRecipient;
			FinalRecipient = _rhs.FinalRecipient;
			Action = _rhs.Action;
			Status = _rhs.Status;
			// The array reference is shared with _rhs, so later changes to its bytes show in both
			// instances.
			ComplementaryText = _rhs.ComplementaryText;
		} 

		#endregion

        #region Operations

		/// <summary>
		/// Copies _rhs into this instance and returns whether anything differed; stamp fields take
		/// part only with _includeMedicalProperties, and a timestamp-only difference counts only
		/// with _includeTimeStampChanges.
		/// </summary>
		protected override bool InitWith(SvAnr _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
			bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if(_includeMedicalProperties)
			{
				if(SvAnrId != _rhs.SvAnrId) { SvAnrId = _rhs.SvAnrId; changed = true; }
				if((SvAnrTs == null && _rhs.SvAnrTs != null) || (SvAnrTs != null && _rhs.SvAnrTs == null))
				{
					SvAnrTs = _rhs.SvAnrTs; 
					changed |= _includeTimeStampChanges;
				}
				else
					if((_rhs.SvAnrTs != null && SvAnrTs != null) && (SvAnrTs.SequenceEqual(_rhs.SvAnrTs) == false))
				{
					SvAnrTs = _rhs.SvAnrTs; 
					changed |= _includeTimeStampChanges;
				}
				// Guid.Empty on _rhs is skipped, so an incoming empty user stamp leaves the
				// current one in place.
				if(SvAnrUs != _rhs.SvAnrUs && _rhs.SvAnrUs != Guid.Empty) { SvAnrUs = _rhs.SvAnrUs; changed = true;}
				// Whole milliseconds are removed from both dates before comparing: 08:15:30.120
				// against 08:15:30.999 compares equal, and SvAnrDt keeps its value.
				if(SvAnrDt.AddMilliseconds(-SvAnrDt.Millisecond) != _rhs.SvAnrDt.AddMilliseconds(-_rhs.SvAnrDt.Millisecond)) { SvAnrDt = _rhs.SvAnrDt; changed = true;}
			}

			if(SvFileInId != _rhs.SvFileInId) { SvFileInId = _rhs.SvFileInId; changed = true;}
			// Nullable Guid comparison: null equals null, and null differs from any value,
			// including Guid.Empty.
			if(SvMessageOutId != _rhs.SvMessageOutId) { SvMessageOutId = _rhs.SvMessageOutId; changed = true;}
			if(Mta != _rhs.Mta) { Mta = _rhs.Mta; changed = true;}
			if(OriginalSubject != _rhs.OriginalSubject) { OriginalSubject = _rhs.OriginalSubject; changed = true;}
			if(OriginalRecipient != _rhs.OriginalRecipient) { OriginalRecipient = _rhs.OriginalRecipient; changed = true;}
			if(FinalRecipient != _rhs.FinalRecipient) { FinalRecipient = _rhs.FinalRecipient; changed = true;}
			if(Action != _rhs.Action) { Action = _rhs.Action; changed = true;}
			if(Status != _rhs.Status) { Status = _rhs.Status; changed = true;}
			// && binds tighter than ||, so this catches three cases: only this side null, only
			// _rhs null, or both present with different bytes. Two nulls or equal contents leave
			// the field and the flag alone.
			if(ComplementaryText == null && _rhs.ComplementaryText != null || ComplementaryText != null && _rhs.ComplementaryText == null || ComplementaryText != null && _rhs.ComplementaryText != null && ComplementaryText.SequenceEqual(_rhs.ComplementaryText) == false) { ComplementaryText = _rhs.ComplementaryText; changed = true;}
			
			// Any call that includes navigation links reports a change, and the links are taken
			// over as references.
			if(_includeNavigationProperties)
			{
				changed = true;
                SvFileIn = _rhs.SvFileIn;
                SvMessageOut = _rhs.SvMessageOut;
			}

			return changed;
        }

        /// <summary>
        /// For each field the edited value wins only if it differs from the historical value and
        /// the updated value still equals it; otherwise the updated value is taken. With historical
        /// Status A, edited B and updated A the result is B; with updated C it is C. Nullable ids
        /// follow the same rule.
        /// </summary>
        protected override void Merge(SvAnr _historycalEntity, SvAnr _updatedEntity, SvAnr _editedEntity)
        {
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if(_historycalEntity.SvFileInId != _editedEntity.SvFileInId) { if(_historycalEntity.SvFileInId == _updatedEntity.SvFileInId) SvFileInId = _editedEntity.SvFileInId; else SvFileInId = _updatedEntity.SvFileInId; } else SvFileInId = _updatedEntity.SvFileInId ;
			if(_historycalEntity.SvMessageOutId != _editedEntity.SvMessageOutId) { if(_historycalEntity.SvMessageOutId == _updatedEntity.SvMessageOutId) SvMessageOutId = _editedEntity.SvMessageOutId; else SvMessageOutId = _updatedEntity.SvMessageOutId; } else SvMessageOutId = _updatedEntity.SvMessageOutId ;
			if(_historycalEntity.Mta != _editedEntity.Mta) { if(_historycalEntity.Mta == _updatedEntity.Mta) Mta = _editedEntity.Mta; else Mta = _updatedEntity.Mta; } else Mta = _updatedEntity.Mta ;
			if(_historycalEntity.OriginalSubject != _editedEntity.OriginalSubject) { if(_historycalEntity.OriginalSubject == _updatedEntity.OriginalSubject) OriginalSubject = _editedEntity.OriginalSubject; else OriginalSubject = _updatedEntity.OriginalSubject; } else OriginalSubject = _updatedEntity.OriginalSubject ;
			if(_historycalEntity.OriginalRecipient != _editedEntity.OriginalRecipient) { if(_historycalEntity.OriginalRecipient == _updatedEntity.OriginalRecipient) OriginalRecipient = _editedEntity.OriginalRecipient; else OriginalRecipient = _updatedEntity.OriginalRecipient; } else OriginalRecipient = _updatedEntity.OriginalRecipient ;
			if(_historycalEntity.FinalRecipient != _editedEntity.FinalRecipient) { if(_historycalEntity.FinalRecipient == _updatedEntity.FinalRecipient) FinalRecipient = _editedEntity.FinalRecipient; else FinalRecipient = _updatedEntity.FinalRecipient; } else FinalRecipient = _updatedEntity.FinalRecipient ;
			if(_historycalEntity.Action != _editedEntity.Action) { if(_historycalEntity.Action == _updatedEntity.Action) Action = _editedEntity.Action; else Action = _updatedEntity.Action; } else Action = _updatedEntity.Action ;
			if(_historycalEntity.Status != _editedEntity.Status) { if(_historycalEntity.Status == _updatedEntity.Status) Status = _editedEntity.Status; else Status = _updatedEntity.Status; } else Status = _updatedEntity.Status ;
			// Here the byte[] values are compared by content, like the comparison in
			// InitWith and IsSame.
			if(!SameBytes(_historycalEntity.ComplementaryText, _editedEntity.ComplementaryText)) { if(SameBytes(_historycalEntity.ComplementaryText, _updatedEntity.ComplementaryText)) ComplementaryText = _editedEntity.ComplementaryText; else ComplementaryText = _updatedEntity.ComplementaryText; } else ComplementaryText = _updatedEntity.ComplementaryText ;
		}

		/// <summary>
		/// Stops at the first differing field; unlike InitWith, an empty SvAnrUs on _rhs still
		/// counts as different, and the SvFileIn and SvMessageOut objects are not compared.
		/// </summary>
		public override bool IsSame(SvAnr _rhs, bool _includeMedicalProperties)
		{
			if(base.IsSame(_rhs, _includeMedicalProperties) == false) return false;

			if(_includeMedicalProperties)
			{
				if(SvAnrId != _rhs.SvAnrId) return false;
				// A null timestamp on one side only, or two arrays with different content, makes
				// the instances unequal; two nulls pass.
				if((SvAnrTs == null && _rhs.SvAnrTs != null) || (SvAnrTs != null && _rhs.SvAnrTs == null))
				{
					return false;
				}
				else
					if((_rhs.SvAnrTs != null && SvAnrTs != null) && (SvAnrTs.SequenceEqual(_rhs.SvAnrTs) == false))
				{
					return false;
				}
				if(SvAnrUs != _rhs.SvAnrUs) return false;
				// Compares the dates with their millisecond component removed, as InitWith does.
				if(SvAnrDt.AddMilliseconds(-SvAnrDt.Millisecond) != _rhs.SvAnrDt.AddMilliseconds(-_rhs.SvAnrDt.Millisecond)) return false;
			}

			if(SvFileInId != _rhs.SvFileInId) return false;
			if(SvMessageOutId != _rhs.SvMessageOutId) return false;
			if(Mta != _rhs.Mta) return false;
			if(OriginalSubject != _rhs.OriginalSubject) return false;
			if(OriginalRecipient != _rhs.OriginalRecipient) return false;
			if(FinalRecipient != _rhs.FinalRecipient) return false;
			if(Action != _rhs.Action) return false;
			if(Status != _rhs.Status) return false;
			// Same three-case byte comparison as in InitWith.
			if(ComplementaryText == null && _rhs.ComplementaryText != null || ComplementaryText != null && _rhs.ComplementaryText == null || ComplementaryText != null && _rhs.ComplementaryText != null && ComplementaryText.SequenceEqual(_rhs.ComplementaryText) == false) return false;
			
			return true;
		}

		#endregion

		#region Navigation

		/// <summary>
		/// Always an empty list, built anew on each read.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections 
		{ 
			get 
			{ 
				List<IEnumerable<IStructuredEntity>> navigationCollections = new List<IEnumerable<IStructuredEntity>>(); 
 
				// There is no navigation collection for now 
				
				return navigationCollections; 
			} 
		}

		/// <summary>
		/// Lists two links, SvFileIn then SvMessageOut; each entry has a setter that casts the
		/// entity to the link's type, a getter returning the current object, and an id setter
		/// writing the matching id field.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties 
		{ 
			get
			{ 
				List<NavigationProperty> navProperties = new List<NavigationProperty>();

				navProperties.Add(new NavigationProperty((e) => { SvFileIn = (SvFileIn)e; }, () => { return (IStructuredEntity)SvFileIn; }, (id) => { SvFileInId = id; })); 
				navProperties.Add(new NavigationProperty((e) => { SvMessageOut = (SvMessageOut)e; }, () => { return (IStructuredEntity)SvMessageOut; }, (id) => { SvMessageOutId = id; })); 
				
				return navProperties;
			}
		}

		#endregion
	}

	#endregion
}
