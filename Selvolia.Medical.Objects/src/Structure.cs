/*
 * Defines a SQLite-mapped record holding a name, two address lines, phone, fax, email, an
 * identifier and an optional locality id, plus in-memory links to invoices, patients and a
 * locality. The Id, TimeStampDatas, TimeStamp and UserStamp overrides read and write the
 * StructureId, StructureTs, StructureDt and StructureUs columns, so both sets of names share one
 * storage. InitWith copies another instance into this one and reports whether anything changed,
 * IsSame tests equality with the same field rules, and Merge resolves three versions field by
 * field. Each of these runs its base version first: InitWith starts from the base result, and
 * IsSame stops when the base returns false.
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
	#region Structure

    /// <summary>
    /// The Table attribute names the SQLite table; properties marked Ignore are left out of it, so
    /// only the plain properties become columns.
    /// </summary>
    [Table("Structure")]
    public class Structure : AlbusAirMobileObject<Structure>
    {
        #region Values

		/// <summary>
		/// These overrides keep no state of their own; setting Id, for example, writes StructureId,
		/// which is the value SQLite stores.
		/// </summary>
		[Ignore]
		public override Guid Id { get { return StructureId; } set { StructureId = value; } }
		[Ignore]
		public override byte[] TimeStampDatas { get { return StructureTs; } set { StructureTs = value; } }
		[Ignore]
		public override DateTime TimeStamp { get { return StructureDt; } set { StructureDt = value; } }
		[Ignore]
		public override Guid UserStamp { get { return StructureUs; } set { StructureUs = value; } }

		/// <summary>
		/// Constant per type: every instance reports eMedicalType.Structure and no health data,
		/// whatever its field values.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.Structure; } }

		[Ignore]
		public override bool ContainsHealthData { get { return false; } }

        public Guid StructureId { get; set; }
        public byte[] StructureTs { get; set; }
        public Guid StructureUs { get; set; }
        public DateTime StructureDt { get; set; }
        
        /// <summary>
        /// ConvertEmptyStringToNull = false asks data-annotation-aware binding to keep an empty
        /// string as empty rather than turn it into null; the same applies to each string below.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Name { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address1 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address2 { get; set; }
        /// <summary>
        /// Null means no locality; the id callback in NavigationProperties writes this value.
        /// </summary>
        public Guid? LocalityId { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PhoneNumber { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FaxNumber { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Email { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Identifier { get; set; }
        
        /// <summary>
        /// Ignore keeps these links out of the table; the two collections have private setters, so
        /// only the constructor and InitWith replace them.
        /// </summary>
        [Ignore]
		public ICollection<Invoice> Invoices { get; private set; }
        [Ignore]
        public Locality Locality { get; set; }
        [Ignore]
		public ICollection<Patient> Patients { get; private set; }

		#endregion

		#region Construction

		/// <summary>
		/// Name, Email and Identifier start empty while Address1, Address2, PhoneNumber, FaxNumber
		/// and StructureTs start null, and the comparisons below treat null and empty as different.
		/// </summary>
		public Structure()
		{
			Name = String.Empty;
			Email = String.Empty;
			Identifier = String.Empty;

			// Each new instance gets its own empty sets; the copy constructor does not copy links,
			// so a copy keeps these empty sets and a null Locality.
			Invoices = new HashSet<Invoice>();
			Patients = new HashSet<Patient>();
		}

		public Structure(Structure _rhs) 
			: this()
		{
			StructureId = _rhs.StructureId;
			// Because this() leaves StructureTs null, this test reduces to whether _rhs has a
			// timestamp; either way StructureTs ends up referring to the same array as _rhs, or
			// null, not to a copy.
			if((StructureTs == null && _rhs.StructureTs != null) || (StructureTs != null && _rhs.StructureTs == null))
			{
				StructureTs = _rhs.StructureTs;
			}
			else
				if((_rhs.StructureTs != null && StructureTs != null) && (StructureTs.SequenceEqual(_rhs.StructureTs) == false))
			{
				StructureTs = _rhs.StructureTs; 
			}
			StructureUs = _rhs.StructureUs;
			StructureDt = _rhs.StructureDt;

			Name = _rhs.Name;
			Address1 = _rhs.Address1;
			Address2 = _rhs.Address2;
			LocalityId = _rhs.LocalityId;
			PhoneNumber = _rhs.PhoneNumber;
			FaxNumber = _rhs.FaxNumber;
			Email = _rhs.Email;
			Identifier = _rhs.Identifier;
		} 

		#endregion

        #region Operations

		/// <summary>
		/// Copies _rhs into this instance and returns true when any copied value differed or
		/// navigation links were included; the id, stamp and date fields take part only when
		/// _includeMedicalProperties is set.
		/// </summary>
		protected override bool InitWith(Structure _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
			bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if(_includeMedicalProperties)
			{
				if(StructureId != _rhs.StructureId) { StructureId = _rhs.StructureId; changed = true; }
				// A null on one side only counts as a difference; two arrays are otherwise
				// compared by content with SequenceEqual. A differing timestamp is always copied
				// but marks the result changed only when _includeTimeStampChanges is true.
				if((StructureTs == null && _rhs.StructureTs != null) || (StructureTs != null && _rhs.StructureTs == null))
				{
					StructureTs = _rhs.StructureTs; 
					changed |= _includeTimeStampChanges;
				}
				else
					if((_rhs.StructureTs != null && StructureTs != null) && (StructureTs.SequenceEqual(_rhs.StructureTs) == false))
				{
					StructureTs = _rhs.StructureTs; 
					changed |= _includeTimeStampChanges;
				}
				// An empty user stamp on _rhs never overwrites the current one, so StructureUs
				// keeps its last non-empty value.
				if(StructureUs != _rhs.StructureUs && _rhs.StructureUs != Guid.Empty) { StructureUs = _rhs.StructureUs; changed = true;}
				// Subtracting each value's Millisecond component makes whole milliseconds
				// irrelevant: 10:00:00.250 and 10:00:00.900 both become 10:00:00.000, compare
				// equal, and nothing is copied. Ticks finer than a millisecond remain in the
				// comparison.
				if(StructureDt.AddMilliseconds(-StructureDt.Millisecond) != _rhs.StructureDt.AddMilliseconds(-_rhs.StructureDt.Millisecond)) { StructureDt = _rhs.StructureDt; changed = true;}
			}

			// String != compares ordinally by value, so a case difference counts and null differs
			// from an empty string.
			if(Name != _rhs.Name) { Name = _rhs.Name; changed = true;}
			if(Address1 != _rhs.Address1) { Address1 = _rhs.Address1; changed = true;}
			if(Address2 != _rhs.Address2) { Address2 = _rhs.Address2; changed = true;}
			if(LocalityId != _rhs.LocalityId) { LocalityId = _rhs.LocalityId; changed = true;}
			if(PhoneNumber != _rhs.PhoneNumber) { PhoneNumber = _rhs.PhoneNumber; changed = true;}
			if(FaxNumber != _rhs.FaxNumber) { FaxNumber = _rhs.FaxNumber; changed = true;}
			if(Email != _rhs.Email) { Email = _rhs.Email; changed = true;}
			if(Identifier != _rhs.Identifier) { Identifier = _rhs.Identifier; changed = true;}
			
			// Including navigation links always reports a change, even for identical references,
			// and the collections become shared with _rhs rather than copied.
			if(_includeNavigationProperties)
			{
				changed = true;
                Invoices = _rhs.Invoices;
                Locality = _rhs.Locality;
                Patients = _rhs.Patients;
			}

			return changed;
        }

        /// <summary>
        /// For each field the edited value wins only when it differs from the historical value and
        /// the updated value still equals it; otherwise the updated value is taken. With historical
        /// Name A, edited B and updated A the result is B, but with updated C it is C, so a
        /// conflicting update beats the edit.
        /// </summary>
        protected override void Merge(Structure _historycalEntity, Structure _updatedEntity, Structure _editedEntity)
        {
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if(_historycalEntity.Name != _editedEntity.Name) { if(_historycalEntity.Name == _updatedEntity.Name) Name = _editedEntity.Name; else Name = _updatedEntity.Name; } else Name = _updatedEntity.Name ;
			if(_historycalEntity.Address1 != _editedEntity.Address1) { if(_historycalEntity.Address1 == _updatedEntity.Address1) Address1 = _editedEntity.Address1; else Address1 = _updatedEntity.Address1; } else Address1 = _updatedEntity.Address1 ;
			if(_historycalEntity.Address2 != _editedEntity.Address2) { if(_historycalEntity.Address2 == _updatedEntity.Address2) Address2 = _editedEntity.Address2; else Address2 = _updatedEntity.Address2; } else Address2 = _updatedEntity.Address2 ;
			if(_historycalEntity.LocalityId != _editedEntity.LocalityId) { if(_historycalEntity.LocalityId == _updatedEntity.LocalityId) LocalityId = _editedEntity.LocalityId; else LocalityId = _updatedEntity.LocalityId; } else LocalityId = _updatedEntity.LocalityId ;
			if(_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber) { if(_historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber) PhoneNumber = _editedEntity.PhoneNumber; else PhoneNumber = _updatedEntity.PhoneNumber; } else PhoneNumber = _updatedEntity.PhoneNumber ;
			if(_historycalEntity.FaxNumber != _editedEntity.FaxNumber) { if(_historycalEntity.FaxNumber == _updatedEntity.FaxNumber) FaxNumber = _editedEntity.FaxNumber; else FaxNumber = _updatedEntity.FaxNumber; } else FaxNumber = _updatedEntity.FaxNumber ;
			if(_historycalEntity.Email != _editedEntity.Email) { if(_historycalEntity.Email == _updatedEntity.Email) Email = _editedEntity.Email; else Email = _updatedEntity.Email; } else Email = _updatedEntity.Email ;
			if(_historycalEntity.Identifier != _editedEntity.Identifier) { if(_historycalEntity.Identifier == _updatedEntity.Identifier) Identifier = _editedEntity.Identifier; else Identifier = _updatedEntity.Identifier; } else Identifier = _updatedEntity.Identifier ;
		}

		/// <summary>
		/// Returns false at the first difference; unlike InitWith, an empty StructureUs on _rhs
		/// counts as a difference here, and navigation links are not compared.
		/// </summary>
		public override bool IsSame(Structure _rhs, bool _includeMedicalProperties)
		{
			if(base.IsSame(_rhs, _includeMedicalProperties) == false) return false;

			if(_includeMedicalProperties)
			{
				if(StructureId != _rhs.StructureId) return false;
				// Same null and content rules as InitWith, but here any timestamp difference makes
				// the instances unequal.
				if((StructureTs == null && _rhs.StructureTs != null) || (StructureTs != null && _rhs.StructureTs == null))
				{
					return false;
				}
				else
					if((_rhs.StructureTs != null && StructureTs != null) && (StructureTs.SequenceEqual(_rhs.StructureTs) == false))
				{
					return false;
				}
				if(StructureUs != _rhs.StructureUs) return false;
				// Same millisecond-insensitive date comparison as InitWith.
				if(StructureDt.AddMilliseconds(-StructureDt.Millisecond) != _rhs.StructureDt.AddMilliseconds(-_rhs.StructureDt.Millisecond)) return false;
			}

			if(Name != _rhs.Name) return false;
			if(Address1 != _rhs.Address1) return false;
			if(Address2 != _rhs.Address2) return false;
			if(LocalityId != _rhs.LocalityId) return false;
			if(PhoneNumber != _rhs.PhoneNumber) return false;
			if(FaxNumber != _rhs.FaxNumber) return false;
			if(Email != _rhs.Email) return false;
			if(Identifier != _rhs.Identifier) return false;
			
			return true;
		}

		#endregion

		#region Navigation

		/// <summary>
		/// Built afresh on every read, listing Invoices then Patients; the list holds the live
		/// collections, not copies.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections 
		{ 
			get 
			{ 
				List<IEnumerable<IStructuredEntity>> navigationCollections = new List<IEnumerable<IStructuredEntity>>(); 

				navigationCollections.Add(Invoices);
				navigationCollections.Add(Patients);
				
				return navigationCollections; 
			} 
		}

		protected override IEnumerable<NavigationProperty> NavigationProperties 
		{ 
			get
			{ 
				List<NavigationProperty> navProperties = new List<NavigationProperty>();

				// The first callback casts an entity to Locality and stores it, throwing
				// InvalidCastException for a non-null entity of another type; the second returns
				// the current Locality; the third writes an id into LocalityId.
				navProperties.Add(new NavigationProperty((e) => { Locality = (Locality)e; }, () => { return (IStructuredEntity)Locality; }, (id) => { LocalityId = id; })); 
				
				return navProperties;
			}
		}

		#endregion
	}

	#endregion
}
