/*
 * Holds one row of the SQLite table HpSmartcard: four stamp columns that back the base class's Id,
 * TimeStampDatas, TimeStamp and UserStamp, plus the card fields. The copy constructor, InitWith,
 * Merge and IsSame each walk the same card-field list in the same order. InitWith copies from
 * another instance and reports whether anything changed, Merge resolves a three-way merge field by
 * field, and IsSame compares two instances. InitWith and IsSame touch the stamp columns only when
 * their medical-properties flag is set, while card fields are always handled, so a new column has
 * to be added to all four methods to take part in copying, merging and comparison.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Medical.WebApp.Core;
using Selvolia.Data.Portable.Model.Models;

using SQLite;

using Selvolia.Data.Entity;


namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Represents a HP smartcard.
	/// </summary>
	[Table("HpSmartcard")]
    public partial class HpSmartcard : AlbusAirMobileObject<HpSmartcard>
	{
		#region Properties

		#region Identifier

		/// <summary>
		/// Id is only a view onto HpSmartcardId; [Ignore] stops the SQLite mapper from creating a
		/// second column for it, and the same holds for the other three overrides below.
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			get
			{
				return HpSmartcardId;
			}
			set
			{
				HpSmartcardId = value;
			}
		}

		/// <summary>
		/// The getter hands out the very array stored in HpSmartcardTs, so writing into the
		/// returned bytes changes the stamp itself.
		/// </summary>
		[Ignore]
		public override byte[] TimeStampDatas
		{
			get
			{
				return HpSmartcardTs;
			}
			set
			{
				HpSmartcardTs = value;
			}
		}

		/// <summary>
		/// Reads and writes HpSmartcardDt, which InitWith and IsSame compare with whole
		/// milliseconds removed.
		/// </summary>
		[Ignore]
		public override DateTime TimeStamp
		{
			get
			{
				return HpSmartcardDt;
			}
			set
			{
				HpSmartcardDt = value;
			}
		}

		/// <summary>
		/// Backed by HpSmartcardUs; InitWith never overwrites it with Guid.Empty, but IsSame still
		/// treats Guid.Empty as a different value.
		/// </summary>
		[Ignore]
		public override Guid UserStamp
		{
			get
			{
				return HpSmartcardUs;
			}
			set
			{
				HpSmartcardUs = value;
			}
		}

		#endregion

		/// <summary>
		/// Fixed per type, so every HpSmartcard instance reports the same kind whatever its field
		/// values.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get
			{
				return eMedicalType.HpSmartcard;
			}
		}

		/// <summary>
		/// Constant false for every instance, independent of the card fields it holds.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region Construction & Copy

		/// <summary>
		/// The listed strings start as "" rather than null; SmartcardPinCode and
		/// SubstituteIdentifier are not set and start null, which the value comparisons in InitWith
		/// and IsSame treat as different from "".
		/// </summary>
		public HpSmartcard()
		{
			// Initialisations
			SmartcardNumber = "";
			SmartcardChecksum = "";
			FamilyName = "";
			NamePrefix = "";
			GivenName1 = "";
			StructureName = "";
			InvoicingNumber = "";
		}

		/// <summary>
		/// Copies the stamp columns and every card field from _rhs; HpSmartcardContexts is not
		/// copied and stays null on the new instance.
		/// </summary>
		public HpSmartcard(HpSmartcard _rhs)
			: this()
		{
			HpSmartcardId = _rhs.HpSmartcardId;
			// this() leaves HpSmartcardTs null, so the result is either null or the source's own
			// array reference, shared rather than cloned.
			if (HpSmartcardTs == null && _rhs.HpSmartcardTs != null ||
				HpSmartcardTs != null && _rhs.HpSmartcardTs == null) HpSmartcardTs = _rhs.HpSmartcardTs;
			else if (_rhs.HpSmartcardTs != null && HpSmartcardTs != null) if (!HpSmartcardTs.SequenceEqual(_rhs.HpSmartcardTs)) HpSmartcardTs = _rhs.HpSmartcardTs;
			HpSmartcardUs = _rhs.HpSmartcardUs;
			HpSmartcardDt = _rhs.HpSmartcardDt;
			SmartcardNumber = _rhs.SmartcardNumber;
			SmartcardChecksum = _rhs.SmartcardChecksum;
			SmartcardExpiration = _rhs.SmartcardExpiration;
			SmartcardPinCode = _rhs.SmartcardPinCode;
			GenderCode = _rhs.GenderCode;
			FamilyName = _rhs.FamilyName;
			NamePrefix = _rhs.NamePrefix;
			GivenName1 = _rhs.GivenName1;
			ProfessionalCode = _rhs.ProfessionalCode;
			CivilityCode = _rhs.CivilityCode;
			AuthorityCode = _rhs.AuthorityCode;
			StructureIdentifierType = _rhs.StructureIdentifierType;
			StructureName = _rhs.StructureName;
			InvoicingNumber = _rhs.InvoicingNumber;
			SubstituteIdentifier = _rhs.SubstituteIdentifier;
			SubstituteIdentifierKey = _rhs.SubstituteIdentifierKey;
			LockedCode = _rhs.LockedCode;
			InvoiceSignatureAllowed = _rhs.InvoiceSignatureAllowed;
			LotSignatureAllowed = _rhs.LotSignatureAllowed;
			ExemptionAfterHospital = _rhs.ExemptionAfterHospital;
			MaternityExemption = _rhs.MaternityExemption;
			DefaultLogicalContextNumber = _rhs.DefaultLogicalContextNumber;
		}

		/// <summary>
		/// Brings this instance in line with _rhs and returns true when a counted change was made;
		/// a false return means no field change was counted, though timestamp bytes may still have
		/// been replaced.
		/// </summary>
		protected override bool InitWith(HpSmartcard _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			// Runs the base class first so its change flag seeds the result, and any later
			// difference can only turn it to true.
			var modified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			// Check medical properties
			if (_includeMedicalProperties)
			{
				// The id and stamp columns are synchronised only on request; with
				// _includeMedicalProperties false they keep their current values.
				if (HpSmartcardId != _rhs.HpSmartcardId)
				{
					HpSmartcardId = _rhs.HpSmartcardId;
					modified = true;
				}
				// A null on exactly one side, or two arrays with different bytes, replaces the
				// array, but only counts as a change when _includeTimeStampChanges is true; for
				// example {1,2} against {1,3} with the flag false updates the bytes and leaves
				// modified as it was.
				if (HpSmartcardTs == null && _rhs.HpSmartcardTs != null ||
					HpSmartcardTs != null && _rhs.HpSmartcardTs == null)
				{
					HpSmartcardTs = _rhs.HpSmartcardTs;
					modified |= _includeTimeStampChanges;
				}
				else if (_rhs.HpSmartcardTs != null && HpSmartcardTs != null) if (!HpSmartcardTs.SequenceEqual(_rhs.HpSmartcardTs))
					{
						HpSmartcardTs = _rhs.HpSmartcardTs;
						modified |= _includeTimeStampChanges;
					}
				// An empty user stamp on the source never clears a known one, so a source with
				// Guid.Empty leaves HpSmartcardUs unchanged and uncounted.
				if (HpSmartcardUs != _rhs.HpSmartcardUs &&
					_rhs.HpSmartcardUs != Guid.Empty)
				{
					HpSmartcardUs = _rhs.HpSmartcardUs;
					modified = true;
				}
				// Both sides drop their whole milliseconds before comparing: 10:00:00.123 and
				// 10:00:00.987 both become 10:00:00.000 and count as equal, so the stored value is
				// kept; ticks finer than a millisecond still take part.
				if (HpSmartcardDt.AddMilliseconds(-HpSmartcardDt.Millisecond) != _rhs.HpSmartcardDt.AddMilliseconds(-_rhs.HpSmartcardDt.Millisecond))
				{
					HpSmartcardDt = _rhs.HpSmartcardDt;
					modified = true;
				}
			}
			// Card fields are compared and copied regardless of the flags; strings compare by
			// value, so "" and null differ, and for the nullable fields null differs from any
			// value.
			if (SmartcardNumber != _rhs.SmartcardNumber)
			{
				SmartcardNumber = _rhs.SmartcardNumber;
				modified = true;
			}
			if (SmartcardChecksum != _rhs.SmartcardChecksum)
			{
				SmartcardChecksum = _rhs.SmartcardChecksum;
				modified = true;
			}
			if (SmartcardExpiration != _rhs.SmartcardExpiration)
			{
				SmartcardExpiration = _rhs.SmartcardExpiration;
				modified = true;
			}
			if (SmartcardPinCode != _rhs.SmartcardPinCode)
			{
				SmartcardPinCode = _rhs.SmartcardPinCode;
				modified = true;
			}
			if (GenderCode != _rhs.GenderCode)
			{
				GenderCode = _rhs.GenderCode;
				modified = true;
			}
			if (FamilyName != _rhs.FamilyName)
			{
				FamilyName = _rhs.FamilyName;
				modified = true;
			}
			if (NamePrefix != _rhs.NamePrefix)
			{
				NamePrefix = _rhs.NamePrefix;
				modified = true;
			}
			if (GivenName1 != _rhs.GivenName1)
			{
				GivenName1 = _rhs.GivenName1;
				modified = true;
			}
			if (ProfessionalCode != _rhs.ProfessionalCode)
			{
				ProfessionalCode = _rhs.ProfessionalCode;
				modified = true;
			}
			if (CivilityCode != _rhs.CivilityCode)
			{
				CivilityCode = _rhs.CivilityCode;
				modified = true;
			}
			if (AuthorityCode != _rhs.AuthorityCode)
			{
				AuthorityCode = _rhs.AuthorityCode;
				modified = true;
			}
			if (StructureIdentifierType != _rhs.StructureIdentifierType)
			{
				StructureIdentifierType = _rhs.StructureIdentifierType;
				modified = true;
			}
			if (StructureName != _rhs.StructureName)
			{
				StructureName = _rhs.StructureName;
				modified = true;
			}
			if (InvoicingNumber != _rhs.InvoicingNumber)
			{
				InvoicingNumber = _rhs.InvoicingNumber;
				modified = true;
			}
			if (SubstituteIdentifier != _rhs.SubstituteIdentifier)
			{
				SubstituteIdentifier = _rhs.SubstituteIdentifier;
				modified = true;
			}
			if (SubstituteIdentifierKey != _rhs.SubstituteIdentifierKey)
			{
				SubstituteIdentifierKey = _rhs.SubstituteIdentifierKey;
				modified = true;
			}
			if (LockedCode != _rhs.LockedCode)
			{
				LockedCode = _rhs.LockedCode;
				modified = true;
			}
			if (InvoiceSignatureAllowed != _rhs.InvoiceSignatureAllowed)
			{
				InvoiceSignatureAllowed = _rhs.InvoiceSignatureAllowed;
				modified = true;
			}
			if (LotSignatureAllowed != _rhs.LotSignatureAllowed)
			{
				LotSignatureAllowed = _rhs.LotSignatureAllowed;
				modified = true;
			}
			if (ExemptionAfterHospital != _rhs.ExemptionAfterHospital)
			{
				ExemptionAfterHospital = _rhs.ExemptionAfterHospital;
				modified = true;
			}
			if (MaternityExemption != _rhs.MaternityExemption)
			{
				MaternityExemption = _rhs.MaternityExemption;
				modified = true;
			}
			if (DefaultLogicalContextNumber != _rhs.DefaultLogicalContextNumber)
			{
				DefaultLogicalContextNumber = _rhs.DefaultLogicalContextNumber;
				modified = true;
			}
			return modified;
		}

		/// <summary>
		/// Three-way merge of card fields: _historycalEntity is the common starting point,
		/// _editedEntity one changed copy and _updatedEntity the other; the stamp columns are not
		/// touched here.
		/// </summary>
		protected override void Merge(HpSmartcard _historycalEntity, HpSmartcard _updatedEntity, HpSmartcard _editedEntity)
		{
			// Call base merge: handle MedicalObject base (Medical properties for instance)
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			// An edit wins only when the updated side left the field alone; otherwise the updated
			// value wins, including when both sides changed it. With history "A": edited "B",
			// updated "A" gives "B"; edited "B", updated "C" gives "C"; edited "A" gives the
			// updated value.
			if (_historycalEntity.SmartcardNumber != _editedEntity.SmartcardNumber)
			{
				if (_historycalEntity.SmartcardNumber == _updatedEntity.SmartcardNumber) SmartcardNumber = _editedEntity.SmartcardNumber;
				else SmartcardNumber = _updatedEntity.SmartcardNumber;
			}
			else SmartcardNumber = _updatedEntity.SmartcardNumber;
			if (_historycalEntity.SmartcardChecksum != _editedEntity.SmartcardChecksum)
			{
				if (_historycalEntity.SmartcardChecksum == _updatedEntity.SmartcardChecksum) SmartcardChecksum = _editedEntity.SmartcardChecksum;
				else SmartcardChecksum = _updatedEntity.SmartcardChecksum;
			}
			else SmartcardChecksum = _updatedEntity.SmartcardChecksum;
			if (_historycalEntity.SmartcardExpiration != _editedEntity.SmartcardExpiration)
			{
				if (_historycalEntity.SmartcardExpiration == _updatedEntity.SmartcardExpiration) SmartcardExpiration = _editedEntity.SmartcardExpiration;
				else SmartcardExpiration = _updatedEntity.SmartcardExpiration;
			}
			else SmartcardExpiration = _updatedEntity.SmartcardExpiration;
			if (_historycalEntity.SmartcardPinCode != _editedEntity.SmartcardPinCode)
			{
				if (_historycalEntity.SmartcardPinCode == _updatedEntity.SmartcardPinCode) SmartcardPinCode = _editedEntity.SmartcardPinCode;
				else SmartcardPinCode = _updatedEntity.SmartcardPinCode;
			}
			else SmartcardPinCode = _updatedEntity.SmartcardPinCode;
			if (_historycalEntity.GenderCode != _editedEntity.GenderCode)
			{
				if (_historycalEntity.GenderCode == _updatedEntity.GenderCode) GenderCode = _editedEntity.GenderCode;
				else GenderCode = _updatedEntity.GenderCode;
			}
			else GenderCode = _updatedEntity.GenderCode;
			if (_historycalEntity.FamilyName != _editedEntity.FamilyName)
			{
				if (_historycalEntity.FamilyName == _updatedEntity.FamilyName) FamilyName = _editedEntity.FamilyName;
				else FamilyName = _updatedEntity.FamilyName;
			}
			else FamilyName = _updatedEntity.FamilyName;
			if (_historycalEntity.NamePrefix != _editedEntity.NamePrefix)
			{
				if (_historycalEntity.NamePrefix == _updatedEntity.NamePrefix) NamePrefix = _editedEntity.NamePrefix;
				else NamePrefix = _updatedEntity.NamePrefix;
			}
			else NamePrefix = _updatedEntity.NamePrefix;
			if (_historycalEntity.GivenName1 != _editedEntity.GivenName1)
			{
				if (_historycalEntity.GivenName1 == _updatedEntity.GivenName1) GivenName1 = _editedEntity.GivenName1;
				else GivenName1 = _updatedEntity.GivenName1;
			}
			else GivenName1 = _updatedEntity.GivenName1;
			if (_historycalEntity.ProfessionalCode != _editedEntity.ProfessionalCode)
			{
				if (_historycalEntity.ProfessionalCode == _updatedEntity.ProfessionalCode) ProfessionalCode = _editedEntity.ProfessionalCode;
				else ProfessionalCode = _updatedEntity.ProfessionalCode;
			}
			else ProfessionalCode = _updatedEntity.ProfessionalCode;
			if (_historycalEntity.CivilityCode != _editedEntity.CivilityCode)
			{
				if (_historycalEntity.CivilityCode == _updatedEntity.CivilityCode) CivilityCode = _editedEntity.CivilityCode;
				else CivilityCode = _updatedEntity.CivilityCode;
			}
			else CivilityCode = _updatedEntity.CivilityCode;
			if (_historycalEntity.AuthorityCode != _editedEntity.AuthorityCode)
			{
				if (_historycalEntity.AuthorityCode == _updatedEntity.AuthorityCode) AuthorityCode = _editedEntity.AuthorityCode;
				else AuthorityCode = _updatedEntity.AuthorityCode;
			}
			else AuthorityCode = _updatedEntity.AuthorityCode;
			if (_historycalEntity.StructureIdentifierType != _editedEntity.StructureIdentifierType)
			{
				if (_historycalEntity.StructureIdentifierType == _updatedEntity.StructureIdentifierType) StructureIdentifierType = _editedEntity.StructureIdentifierType;
				else StructureIdentifierType = _updatedEntity.StructureIdentifierType;
			}
			else StructureIdentifierType = _updatedEntity.StructureIdentifierType;
			if (_historycalEntity.StructureName != _editedEntity.StructureName)
			{
				if (_historycalEntity.StructureName == _updatedEntity.StructureName) StructureName = _editedEntity.StructureName;
				else StructureName = _updatedEntity.StructureName;
			}
			else StructureName = _updatedEntity.StructureName;
			if (_historycalEntity.InvoicingNumber != _editedEntity.InvoicingNumber)
			{
				if (_historycalEntity.InvoicingNumber == _updatedEntity.InvoicingNumber) InvoicingNumber = _editedEntity.InvoicingNumber;
				else InvoicingNumber = _updatedEntity.InvoicingNumber;
			}
			else InvoicingNumber = _updatedEntity.InvoicingNumber;
			if (_historycalEntity.SubstituteIdentifier != _editedEntity.SubstituteIdentifier)
			{
				if (_historycalEntity.SubstituteIdentifier == _updatedEntity.SubstituteIdentifier) SubstituteIdentifier = _editedEntity.SubstituteIdentifier;
				else SubstituteIdentifier = _updatedEntity.SubstituteIdentifier;
			}
			else SubstituteIdentifier = _updatedEntity.SubstituteIdentifier;
			if (_historycalEntity.SubstituteIdentifierKey != _editedEntity.SubstituteIdentifierKey)
			{
				if (_historycalEntity.SubstituteIdentifierKey == _updatedEntity.SubstituteIdentifierKey) SubstituteIdentifierKey = _editedEntity.SubstituteIdentifierKey;
				else SubstituteIdentifierKey = _updatedEntity.SubstituteIdentifierKey;
			}
			else SubstituteIdentifierKey = _updatedEntity.SubstituteIdentifierKey;
			if (_historycalEntity.LockedCode != _editedEntity.LockedCode)
			{
				if (_historycalEntity.LockedCode == _updatedEntity.LockedCode) LockedCode = _editedEntity.LockedCode;
				else LockedCode = _updatedEntity.LockedCode;
			}
			else LockedCode = _updatedEntity.LockedCode;
			if (_historycalEntity.InvoiceSignatureAllowed != _editedEntity.InvoiceSignatureAllowed)
			{
				if (_historycalEntity.InvoiceSignatureAllowed == _updatedEntity.InvoiceSignatureAllowed) InvoiceSignatureAllowed = _editedEntity.InvoiceSignatureAllowed;
				else InvoiceSignatureAllowed = _updatedEntity.InvoiceSignatureAllowed;
			}
			else InvoiceSignatureAllowed = _updatedEntity.InvoiceSignatureAllowed;
			if (_historycalEntity.LotSignatureAllowed != _editedEntity.LotSignatureAllowed)
			{
				if (_historycalEntity.LotSignatureAllowed == _updatedEntity.LotSignatureAllowed) LotSignatureAllowed = _editedEntity.LotSignatureAllowed;
				else LotSignatureAllowed = _updatedEntity.LotSignatureAllowed;
			}
			else LotSignatureAllowed = _updatedEntity.LotSignatureAllowed;
			if (_historycalEntity.ExemptionAfterHospital != _editedEntity.ExemptionAfterHospital)
			{
				if (_historycalEntity.ExemptionAfterHospital == _updatedEntity.ExemptionAfterHospital) ExemptionAfterHospital = _editedEntity.ExemptionAfterHospital;
				else ExemptionAfterHospital = _updatedEntity.ExemptionAfterHospital;
			}
			else ExemptionAfterHospital = _updatedEntity.ExemptionAfterHospital;
			if (_historycalEntity.MaternityExemption != _editedEntity.MaternityExemption)
			{
				if (_historycalEntity.MaternityExemption == _updatedEntity.MaternityExemption) MaternityExemption = _editedEntity.MaternityExemption;
				else MaternityExemption = _updatedEntity.MaternityExemption;
			}
			else MaternityExemption = _updatedEntity.MaternityExemption;
			if (_historycalEntity.DefaultLogicalContextNumber != _editedEntity.DefaultLogicalContextNumber)
			{
				if (_historycalEntity.DefaultLogicalContextNumber == _updatedEntity.DefaultLogicalContextNumber) DefaultLogicalContextNumber = _editedEntity.DefaultLogicalContextNumber;
				else DefaultLogicalContextNumber = _updatedEntity.DefaultLogicalContextNumber;
			}
			else DefaultLogicalContextNumber = _updatedEntity.DefaultLogicalContextNumber;
		}

		#endregion

		#region Comparing

		/// <summary>
		/// Returns false as soon as the base comparison or a stamp test fails, then requires every
		/// card field to match by value.
		/// </summary>
		public override bool IsSame(HpSmartcard _rhs, bool _includeMedicalProperties)
		{
			// Check base (generic properties)
			if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
			// Check Medical properties if necessary
			if (_includeMedicalProperties)
			{
				if (HpSmartcardId != _rhs.HpSmartcardId) return false;
				if (HpSmartcardTs == null && _rhs.HpSmartcardTs != null ||
					HpSmartcardTs != null && _rhs.HpSmartcardTs == null) return false;
				// With both arrays present they must hold the same bytes in the same order; two
				// null arrays count as equal.
				if (_rhs.HpSmartcardTs != null && HpSmartcardTs != null) if (!HpSmartcardTs.SequenceEqual(_rhs.HpSmartcardTs)) return false;
				// Unlike InitWith, an empty user stamp on either side is not skipped, so
				// Guid.Empty against a real user counts as different.
				if (HpSmartcardUs != _rhs.HpSmartcardUs) return false;
				// Uses the same millisecond stripping as InitWith, so two stamps inside one second
				// that differ only in whole milliseconds compare equal.
				if (HpSmartcardDt.AddMilliseconds(-HpSmartcardDt.Millisecond) != _rhs.HpSmartcardDt.AddMilliseconds(-_rhs.HpSmartcardDt.Millisecond)) return false;
			}
			// OK
			return true
				&& SmartcardNumber == _rhs.SmartcardNumber
				&& SmartcardChecksum == _rhs.SmartcardChecksum
				&& SmartcardExpiration == _rhs.SmartcardExpiration
				&& SmartcardPinCode == _rhs.SmartcardPinCode
				&& GenderCode == _rhs.GenderCode
				&& FamilyName == _rhs.FamilyName
				&& NamePrefix == _rhs.NamePrefix
				&& GivenName1 == _rhs.GivenName1
				&& ProfessionalCode == _rhs.ProfessionalCode
				&& CivilityCode == _rhs.CivilityCode
				&& AuthorityCode == _rhs.AuthorityCode
				&& StructureIdentifierType == _rhs.StructureIdentifierType
				&& StructureName == _rhs.StructureName
				&& InvoicingNumber == _rhs.InvoicingNumber
				&& SubstituteIdentifier == _rhs.SubstituteIdentifier
				&& SubstituteIdentifierKey == _rhs.SubstituteIdentifierKey
				&& LockedCode == _rhs.LockedCode
				&& InvoiceSignatureAllowed == _rhs.InvoiceSignatureAllowed
				&& LotSignatureAllowed == _rhs.LotSignatureAllowed
				&& ExemptionAfterHospital == _rhs.ExemptionAfterHospital
				&& MaternityExemption == _rhs.MaternityExemption
				&& DefaultLogicalContextNumber == _rhs.DefaultLogicalContextNumber
				;
		}

		#endregion

		#region Medical Properties

		/// <summary>
		/// Stored columns behind Id, TimeStampDatas, UserStamp and TimeStamp; InitWith and IsSame
		/// include them only when their medical-properties flag is set.
		/// </summary>
		public Guid HpSmartcardId { get; set; }
		public byte[] HpSmartcardTs { get; set; }
		public Guid HpSmartcardUs { get; set; }
		public System.DateTime HpSmartcardDt { get; set; }

		#endregion

		#region Non-Medical Properties

		public System.String SmartcardNumber { get; set; } // 16 chars
		public System.String SmartcardChecksum { get; set; } // 2 chars
		public System.DateTime? SmartcardExpiration { get; set; } // expiration date
		public System.String SmartcardPinCode { get; set; } // 3 chars
		public System.Int16 GenderCode { get; set; } // 0-2
		public System.String FamilyName { get; set; } // <30 chars
		public System.String NamePrefix { get; set; } // <20 chars
		public System.String GivenName1 { get; set; } // <30 chars
		public System.Int16 ProfessionalCode { get; set; } // 00-40
		public System.Int16 CivilityCode { get; set; } // 0-4
		public System.Int16 AuthorityCode { get; set; } // 00-20
		public System.Int16 StructureIdentifierType { get; set; } // 0-15
		/// <summary>
		/// With ConvertEmptyStringToNull false, DataAnnotations-aware binding keeps an empty value
		/// as "" instead of turning it into null, which keeps the value comparisons in InitWith and
		/// IsSame consistent.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String StructureName { get; set; } // <55 chars
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String InvoicingNumber { get; set; } // 9 digits
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String SubstituteIdentifier { get; set; } // 9 chars
		public System.Int16 SubstituteIdentifierKey { get; set; } // numeric
		public System.Int16 LockedCode { get; set; } // bitmask
		public System.Boolean InvoiceSignatureAllowed { get; set; }
		public System.Boolean LotSignatureAllowed { get; set; }
		/// <summary>
		/// Null is a distinct state here, so InitWith and Merge treat null against false as a
		/// change.
		/// </summary>
		public System.Boolean? ExemptionAfterHospital { get; set; } // Sent to NUPS from 25/11/17 in response to NUPS request
		public short? MaternityExemption { get; set; } // Sent to NUPS from 25/11/17 in response to NUPS request
		public System.Int16 DefaultLogicalContextNumber { get; set; } // numeric

		#endregion

		#region Major Navigation Properties

		/// <summary>
		/// Not a column; nothing in this class fills it, so it stays null until a caller assigns
		/// it.
		/// </summary>
		[Ignore]
		public System.Collections.Generic.IEnumerable<Selvolia.Medical.Objects.HpSmartcardContext> HpSmartcardContexts { get; set; }

		#endregion

		#region Collection and Reference Handling

		/// <summary>
		/// Yields a one-element array holding HpSmartcardContexts; that element is null whenever
		/// the collection has not been assigned.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new[]{
				HpSmartcardContexts}; } }

		#endregion
	}
}
