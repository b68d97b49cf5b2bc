/*
 * Holds one row of the SQLite table HpSmartcardContext, with four stamp columns behind the base
 * class's Id, TimeStampDatas, TimeStamp and UserStamp, practice and structure fields, and an
 * unstored reference to its HpSmartcard. The copy constructor, InitWith, Merge and IsSame walk the
 * same field list: InitWith copies from another instance and reports changes, Merge settles a
 * three-way merge field by field, and IsSame compares. InitWith and IsSame touch the stamp columns
 * only when asked for medical properties. The parent reference takes no part in copying, merging
 * or comparing; InitWith assigns it when navigation properties are included, and
 * NavigationProperties exposes it to the base class through delegates.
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
	/// Represents a HP smartcard context.
	/// </summary>
	[Table("HpSmartcardContext")]
    public class HpSmartcardContext : AlbusAirMobileObject<HpSmartcardContext>
	{
		#region Properties

		#region Identifier

		/// <summary>
		/// Id is only a view onto HpSmartcardContextId; [Ignore] keeps the SQLite mapper from
		/// making a column for it or for the other three overrides below.
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			get
			{
				return HpSmartcardContextId;
			}
			set
			{
				HpSmartcardContextId = value;
			}
		}

		/// <summary>
		/// Returns the same array stored in HpSmartcardContextTs, so changes to its bytes change
		/// the stamp.
		/// </summary>
		[Ignore]
		public override byte[] TimeStampDatas
		{
			get
			{
				return HpSmartcardContextTs;
			}
			set
			{
				HpSmartcardContextTs = value;
			}
		}

		/// <summary>
		/// Reads and writes HpSmartcardContextDt, which InitWith and IsSame compare with whole
		/// milliseconds removed.
		/// </summary>
		[Ignore]
		public override DateTime TimeStamp
		{
			get
			{
				return HpSmartcardContextDt;
			}
			set
			{
				HpSmartcardContextDt = value;
			}
		}

		/// <summary>
		/// Backed by HpSmartcardContextUs, which InitWith never overwrites with Guid.Empty.
		/// </summary>
		[Ignore]
		public override Guid UserStamp
		{
			get
			{
				return HpSmartcardContextUs;
			}
			set
			{
				HpSmartcardContextUs = value;
			}
		}

		#endregion

		/// <summary>
		/// Fixed per type, whatever the instance's field values.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get
			{
				return eMedicalType.HpSmartcardContext;
			}
		}

		/// <summary>
		/// Constant false for every instance of this type.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData
		{
			get
			{
				return false;
			}
		}

		#region ...

		/// <summary>
		/// The full invoicing number.
		/// </summary>
		/// <returns>The invoicing number and invoicing key number concatenated.</returns>
		public string GetInvoicingNumber()
		{
			// Appends the key's decimal text to the number: InvoicingNumber "123456789" with
			// InvoicingNumberKey 7 gives "1234567897". A null InvoicingNumber adds nothing, so
			// only "7" is returned, and a key of 0 still adds "0".
			return InvoicingNumber + System.Convert.ToString(InvoicingNumberKey);
		}

		#endregion

		#endregion

		#region Construction & Copy

		/// <summary>
		/// These four strings start as "" rather than null, so a fresh instance compares equal to a
		/// source that also holds "".
		/// </summary>
		public HpSmartcardContext()
		{
			// Initialisations
			StructureIdentifier = "";
			StructureName = "";
			InvoicingNumber = "";
			SubstituteIdentifier = "";
		}

		/// <summary>
		/// Copies the stamp columns and every practice field from _rhs; the HpSmartcard reference
		/// is not copied and stays null.
		/// </summary>
		public HpSmartcardContext(HpSmartcardContext _rhs)
			: this()
		{
			HpSmartcardContextId = _rhs.HpSmartcardContextId;
			// HpSmartcardContextTs is still null after this(), so it ends as the source's array
			// reference itself, shared and not cloned, or as null.
			if (HpSmartcardContextTs == null && _rhs.HpSmartcardContextTs != null ||
				HpSmartcardContextTs != null && _rhs.HpSmartcardContextTs == null) HpSmartcardContextTs = _rhs.HpSmartcardContextTs;
			else if (_rhs.HpSmartcardContextTs != null && HpSmartcardContextTs != null) if (!HpSmartcardContextTs.SequenceEqual(_rhs.HpSmartcardContextTs)) HpSmartcardContextTs = _rhs.HpSmartcardContextTs;
			HpSmartcardContextUs = _rhs.HpSmartcardContextUs;
			HpSmartcardContextDt = _rhs.HpSmartcardContextDt;
			LogicalContextNumber = _rhs.LogicalContextNumber;
			PracticeMode = _rhs.PracticeMode;
			PracticeStatus = _rhs.PracticeStatus;
			PracticeSector = _rhs.PracticeSector;
			StructureIdentifierType = _rhs.StructureIdentifierType;
			StructureIdentifier = _rhs.StructureIdentifier;
			StructureIdentifierKey = _rhs.StructureIdentifierKey;
			StructureName = _rhs.StructureName;
			InvoicingNumber = _rhs.InvoicingNumber;
			InvoicingNumberKey = _rhs.InvoicingNumberKey;
			SubstituteIdentifier = _rhs.SubstituteIdentifier;
			SubstituteIdentifierKey = _rhs.SubstituteIdentifierKey;
			ConventionalCode = _rhs.ConventionalCode;
			SpecialityCode = _rhs.SpecialityCode;
			ZidCode = _rhs.ZidCode;
			ZikCode = _rhs.ZikCode;
			AgreementCode1 = _rhs.AgreementCode1;
			AgreementCode2 = _rhs.AgreementCode2;
			AgreementCode3 = _rhs.AgreementCode3;
			InvoiceSignatureAllowed = _rhs.InvoiceSignatureAllowed;
			LotSignatureAllowed = _rhs.LotSignatureAllowed;
		}

		/// <summary>
		/// Makes this instance match _rhs and returns true when a counted change was made;
		/// timestamp replacements count only with _includeTimeStampChanges, and navigation updates
		/// always count.
		/// </summary>
		protected override bool InitWith(HpSmartcardContext _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			// The base class runs first and its result starts the change flag, which later steps
			// can only set to true.
			var modified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			// Check medical properties
			if (_includeMedicalProperties)
			{
				// The id and stamp columns are synchronised only when _includeMedicalProperties is
				// true; otherwise they keep their values.
				if (HpSmartcardContextId != _rhs.HpSmartcardContextId)
				{
					HpSmartcardContextId = _rhs.HpSmartcardContextId;
					modified = true;
				}
				// A null on one side only, or differing bytes, replaces the array; this marks a
				// change only when _includeTimeStampChanges is true, so with the flag false the
				// stamp moves silently.
				if (HpSmartcardContextTs == null && _rhs.HpSmartcardContextTs != null ||
					HpSmartcardContextTs != null && _rhs.HpSmartcardContextTs == null)
				{
					HpSmartcardContextTs = _rhs.HpSmartcardContextTs;
					modified |= _includeTimeStampChanges;
				}
				else if (_rhs.HpSmartcardContextTs != null && HpSmartcardContextTs != null) if (!HpSmartcardContextTs.SequenceEqual(_rhs.HpSmartcardContextTs))
					{
						HpSmartcardContextTs = _rhs.HpSmartcardContextTs;
						modified |= _includeTimeStampChanges;
					}
				// A source holding Guid.Empty leaves the current user stamp in place and counts no
				// change.
				if (HpSmartcardContextUs != _rhs.HpSmartcardContextUs &&
					_rhs.HpSmartcardContextUs != Guid.Empty)
				{
					HpSmartcardContextUs = _rhs.HpSmartcardContextUs;
					modified = true;
				}
				// Whole milliseconds are removed on both sides first: 09:15:30.250 and
				// 09:15:30.999 both reduce to 09:15:30.000 and are treated as equal, so the stored
				// value is kept.
				if (HpSmartcardContextDt.AddMilliseconds(-HpSmartcardContextDt.Millisecond) != _rhs.HpSmartcardContextDt.AddMilliseconds(-_rhs.HpSmartcardContextDt.Millisecond))
				{
					HpSmartcardContextDt = _rhs.HpSmartcardContextDt;
					modified = true;
				}
			}
			// Practice and structure fields are synchronised regardless of the flags; strings
			// compare by value, so "" and null count as different.
			if (LogicalContextNumber != _rhs.LogicalContextNumber)
			{
				LogicalContextNumber = _rhs.LogicalContextNumber;
				modified = true;
			}
			if (PracticeMode != _rhs.PracticeMode)
			{
				PracticeMode = _rhs.PracticeMode;
				modified = true;
			}
			if (PracticeStatus != _rhs.PracticeStatus)
			{
				PracticeStatus = _rhs.PracticeStatus;
				modified = true;
			}
			if (PracticeSector != _rhs.PracticeSector)
			{
				PracticeSector = _rhs.PracticeSector;
				modified = true;
			}
			if (StructureIdentifierType != _rhs.StructureIdentifierType)
			{
				StructureIdentifierType = _rhs.StructureIdentifierType;
				modified = true;
			}
			if (StructureIdentifier != _rhs.StructureIdentifier)
			{
				StructureIdentifier = _rhs.StructureIdentifier;
				modified = true;
			}
			if (StructureIdentifierKey != _rhs.StructureIdentifierKey)
			{
				StructureIdentifierKey = _rhs.StructureIdentifierKey;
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
			if (InvoicingNumberKey != _rhs.InvoicingNumberKey)
			{
				InvoicingNumberKey = _rhs.InvoicingNumberKey;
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
			if (ConventionalCode != _rhs.ConventionalCode)
			{
				ConventionalCode = _rhs.ConventionalCode;
				modified = true;
			}
			if (SpecialityCode != _rhs.SpecialityCode)
			{
				SpecialityCode = _rhs.SpecialityCode;
				modified = true;
			}
			if (ZidCode != _rhs.ZidCode)
			{
				ZidCode = _rhs.ZidCode;
				modified = true;
			}
			if (ZikCode != _rhs.ZikCode)
			{
				ZikCode = _rhs.ZikCode;
				modified = true;
			}
			if (AgreementCode1 != _rhs.AgreementCode1)
			{
				AgreementCode1 = _rhs.AgreementCode1;
				modified = true;
			}
			if (AgreementCode2 != _rhs.AgreementCode2)
			{
				AgreementCode2 = _rhs.AgreementCode2;
				modified = true;
			}
			if (AgreementCode3 != _rhs.AgreementCode3)
			{
				AgreementCode3 = _rhs.AgreementCode3;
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

			// Handle navigation properties
			if (_includeNavigationProperties)
			{
				// Set without comparing references, so including navigation properties always
				// yields true even when the parent reference is already the same.
				modified = true;
				// Assigns the source's parent object itself, so both contexts then point to one
				// shared HpSmartcard instance.
				this.HpSmartcard = _rhs.HpSmartcard;
			}

			return modified;
		}

		/// <summary>
		/// Three-way merge of the practice fields: _historycalEntity is the common base,
		/// _editedEntity one changed copy and _updatedEntity the other; stamp columns and the
		/// HpSmartcard reference are not merged here.
		/// </summary>
		protected override void Merge(HpSmartcardContext _historycalEntity, HpSmartcardContext _updatedEntity, HpSmartcardContext _editedEntity)
		{
			// Call base merge: handle MedicalObject base (Medical properties for instance)
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			// An edited value is kept only when the updated side still holds the historical value;
			// in all other cases the updated value is taken. With history 3: edited 5, updated 3
			// gives 5; edited 5, updated 7 gives 7; edited 3, updated 7 gives 7.
			if (_historycalEntity.LogicalContextNumber != _editedEntity.LogicalContextNumber)
			{
				if (_historycalEntity.LogicalContextNumber == _updatedEntity.LogicalContextNumber) LogicalContextNumber = _editedEntity.LogicalContextNumber;
				else LogicalContextNumber = _updatedEntity.LogicalContextNumber;
			}
			else LogicalContextNumber = _updatedEntity.LogicalContextNumber;
			if (_historycalEntity.PracticeMode != _editedEntity.PracticeMode)
			{
				if (_historycalEntity.PracticeMode == _updatedEntity.PracticeMode) PracticeMode = _editedEntity.PracticeMode;
				else PracticeMode = _updatedEntity.PracticeMode;
			}
			else PracticeMode = _updatedEntity.PracticeMode;
			if (_historycalEntity.PracticeStatus != _editedEntity.PracticeStatus)
			{
				if (_historycalEntity.PracticeStatus == _updatedEntity.PracticeStatus) PracticeStatus = _editedEntity.PracticeStatus;
				else PracticeStatus = _updatedEntity.PracticeStatus;
			}
			else PracticeStatus = _updatedEntity.PracticeStatus;
			if (_historycalEntity.PracticeSector != _editedEntity.PracticeSector)
			{
				if (_historycalEntity.PracticeSector == _updatedEntity.PracticeSector) PracticeSector = _editedEntity.PracticeSector;
				else PracticeSector = _updatedEntity.PracticeSector;
			}
			else PracticeSector = _updatedEntity.PracticeSector;
			if (_historycalEntity.StructureIdentifierType != _editedEntity.StructureIdentifierType)
			{
				if (_historycalEntity.StructureIdentifierType == _updatedEntity.StructureIdentifierType) StructureIdentifierType = _editedEntity.StructureIdentifierType;
				else StructureIdentifierType = _updatedEntity.StructureIdentifierType;
			}
			else StructureIdentifierType = _updatedEntity.StructureIdentifierType;
			if (_historycalEntity.StructureIdentifier != _editedEntity.StructureIdentifier)
			{
				if (_historycalEntity.StructureIdentifier == _updatedEntity.StructureIdentifier) StructureIdentifier = _editedEntity.StructureIdentifier;
				else StructureIdentifier = _updatedEntity.StructureIdentifier;
			}
			else StructureIdentifier = _updatedEntity.StructureIdentifier;
			if (_historycalEntity.StructureIdentifierKey != _editedEntity.StructureIdentifierKey)
			{
				if (_historycalEntity.StructureIdentifierKey == _updatedEntity.StructureIdentifierKey) StructureIdentifierKey = _editedEntity.StructureIdentifierKey;
				else StructureIdentifierKey = _updatedEntity.StructureIdentifierKey;
			}
			else StructureIdentifierKey = _updatedEntity.StructureIdentifierKey;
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
			if (_historycalEntity.InvoicingNumberKey != _editedEntity.InvoicingNumberKey)
			{
				if (_historycalEntity.InvoicingNumberKey == _updatedEntity.InvoicingNumberKey) InvoicingNumberKey = _editedEntity.InvoicingNumberKey;
				else InvoicingNumberKey = _updatedEntity.InvoicingNumberKey;
			}
			else InvoicingNumberKey = _updatedEntity.InvoicingNumberKey;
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
			if (_historycalEntity.ConventionalCode != _editedEntity.ConventionalCode)
			{
				if (_historycalEntity.ConventionalCode == _updatedEntity.ConventionalCode) ConventionalCode = _editedEntity.ConventionalCode;
				else ConventionalCode = _updatedEntity.ConventionalCode;
			}
			else ConventionalCode = _updatedEntity.ConventionalCode;
			if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
			{
				if (_historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode) SpecialityCode = _editedEntity.SpecialityCode;
				else SpecialityCode = _updatedEntity.SpecialityCode;
			}
			else SpecialityCode = _updatedEntity.SpecialityCode;
			if (_historycalEntity.ZidCode != _editedEntity.ZidCode)
			{
				if (_historycalEntity.ZidCode == _updatedEntity.ZidCode) ZidCode = _editedEntity.ZidCode;
				else ZidCode = _updatedEntity.ZidCode;
			}
			else ZidCode = _updatedEntity.ZidCode;
			if (_historycalEntity.ZikCode != _editedEntity.ZikCode)
			{
				if (_historycalEntity.ZikCode == _updatedEntity.ZikCode) ZikCode = _editedEntity.ZikCode;
				else ZikCode = _updatedEntity.ZikCode;
			}
			else ZikCode = _updatedEntity.ZikCode;
			if (_historycalEntity.AgreementCode1 != _editedEntity.AgreementCode1)
			{
				if (_historycalEntity.AgreementCode1 == _updatedEntity.AgreementCode1) AgreementCode1 = _editedEntity.AgreementCode1;
				else AgreementCode1 = _updatedEntity.AgreementCode1;
			}
			else AgreementCode1 = _updatedEntity.AgreementCode1;
			if (_historycalEntity.AgreementCode2 != _editedEntity.AgreementCode2)
			{
				if (_historycalEntity.AgreementCode2 == _updatedEntity.AgreementCode2) AgreementCode2 = _editedEntity.AgreementCode2;
				else AgreementCode2 = _updatedEntity.AgreementCode2;
			}
			else AgreementCode2 = _updatedEntity.AgreementCode2;
			if (_historycalEntity.AgreementCode3 != _editedEntity.AgreementCode3)
			{
				if (_historycalEntity.AgreementCode3 == _updatedEntity.AgreementCode3) AgreementCode3 = _editedEntity.AgreementCode3;
				else AgreementCode3 = _updatedEntity.AgreementCode3;
			}
			else AgreementCode3 = _updatedEntity.AgreementCode3;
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
		}

		#endregion

		#region Comparing

		/// <summary>
		/// Returns false at the first difference in the base check or the stamp columns, then
		/// requires every practice field to match; the HpSmartcard reference is not compared.
		/// </summary>
		public override bool IsSame(HpSmartcardContext _rhs, bool _includeMedicalProperties)
		{
			// Check base (generic properties)
			if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
			// Check Medical properties if necessary
			if (_includeMedicalProperties)
			{
				if (HpSmartcardContextId != _rhs.HpSmartcardContextId) return false;
				if (HpSmartcardContextTs == null && _rhs.HpSmartcardContextTs != null ||
					HpSmartcardContextTs != null && _rhs.HpSmartcardContextTs == null) return false;
				// Both arrays present must hold equal bytes in order; two null arrays pass.
				if (_rhs.HpSmartcardContextTs != null && HpSmartcardContextTs != null) if (!HpSmartcardContextTs.SequenceEqual(_rhs.HpSmartcardContextTs)) return false;
				// A Guid.Empty stamp on one side is a difference here, although InitWith skips
				// copying it.
				if (HpSmartcardContextUs != _rhs.HpSmartcardContextUs) return false;
				// Same millisecond stripping as InitWith, so stamps differing only in whole
				// milliseconds within one second compare equal.
				if (HpSmartcardContextDt.AddMilliseconds(-HpSmartcardContextDt.Millisecond) != _rhs.HpSmartcardContextDt.AddMilliseconds(-_rhs.HpSmartcardContextDt.Millisecond)) return false;
			}
			// OK
			return true
				&& LogicalContextNumber == _rhs.LogicalContextNumber
				&& PracticeMode == _rhs.PracticeMode
				&& PracticeStatus == _rhs.PracticeStatus
				&& PracticeSector == _rhs.PracticeSector
				&& StructureIdentifierType == _rhs.StructureIdentifierType
				&& StructureIdentifier == _rhs.StructureIdentifier
				&& StructureIdentifierKey == _rhs.StructureIdentifierKey
				&& StructureName == _rhs.StructureName
				&& InvoicingNumber == _rhs.InvoicingNumber
				&& InvoicingNumberKey == _rhs.InvoicingNumberKey
				&& SubstituteIdentifier == _rhs.SubstituteIdentifier
				&& SubstituteIdentifierKey == _rhs.SubstituteIdentifierKey
				&& ConventionalCode == _rhs.ConventionalCode
				&& SpecialityCode == _rhs.SpecialityCode
				&& ZidCode == _rhs.ZidCode
				&& ZikCode == _rhs.ZikCode
				&& AgreementCode1 == _rhs.AgreementCode1
				&& AgreementCode2 == _rhs.AgreementCode2
				&& AgreementCode3 == _rhs.AgreementCode3
				&& InvoiceSignatureAllowed == _rhs.InvoiceSignatureAllowed
				&& LotSignatureAllowed == _rhs.LotSignatureAllowed
				;
		}

		#endregion

		#region Medical Properties

		/// <summary>
		/// Stored columns behind Id, TimeStampDatas, UserStamp and TimeStamp; they are handled by
		/// InitWith and IsSame only when the medical-properties flag is set.
		/// </summary>
		public Guid HpSmartcardContextId { get; set; }
		public byte[] HpSmartcardContextTs { get; set; }
		public Guid HpSmartcardContextUs { get; set; }
		public System.DateTime HpSmartcardContextDt { get; set; }

		#endregion

		#region Non-Medical Properties

		public System.Int16 LogicalContextNumber { get; set; } // 01-99
		public System.Int16 PracticeMode { get; set; } // numeric (0-21)
		public System.Int16 PracticeStatus { get; set; } // numeric (0-8)
		public System.Int16 PracticeSector { get; set; } // numeric (0-2)
		public System.Int16 StructureIdentifierType { get; set; } // numeric (0-15)
		/// <summary>
		/// With ConvertEmptyStringToNull false, DataAnnotations-aware binding keeps an empty value
		/// as "" instead of null, matching the "" the constructor sets.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String StructureIdentifier { get; set; } // 9 chars (alpha-numeric)
		public System.Int16 StructureIdentifierKey { get; set; } // numeric
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String StructureName { get; set; } // <55 chars
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String InvoicingNumber { get; set; } // 9 digits
		/// <summary>
		/// GetInvoicingNumber appends this value's decimal text to InvoicingNumber.
		/// </summary>
		public System.Int16 InvoicingNumberKey { get; set; } // numeric
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String SubstituteIdentifier { get; set; } // 9 chars (alpha-numeric)
		public System.Int16 SubstituteIdentifierKey { get; set; } // numeric
		public System.Int16 ConventionalCode { get; set; } // numeric (01-05)
		public System.Int16 SpecialityCode { get; set; } // numeric (01-50)
		public System.Int16 ZidCode { get; set; } // numeric (1-2)
		public System.Int16 ZikCode { get; set; } // numeric (1-2)
		public System.Int16 AgreementCode1 { get; set; } // numeric
		public System.Int16 AgreementCode2 { get; set; } // numeric
		public System.Int16 AgreementCode3 { get; set; } // numeric
		public System.Boolean InvoiceSignatureAllowed { get; set; }
		public System.Boolean LotSignatureAllowed { get; set; }

		#endregion

		#region Major Navigation Properties

		/// <summary>
		/// Not a column; it is set by InitWith when navigation properties are included, by a
		/// caller, or through the setter delegate in NavigationProperties.
		/// </summary>
		[Ignore]
		public Selvolia.Medical.Objects.HpSmartcard HpSmartcard { get; set; }

		#endregion

		#region Collection and Reference Handling

		/// <summary>
		/// Returns an empty sequence: this type owns no child collections.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new IEnumerable<IStructuredEntity>[]{
			};
			} }

		/// <summary>
		/// Exposes one navigation entry: the first delegate stores an object into HpSmartcard with
		/// a cast, which throws if the object is not an HpSmartcard; the second reads HpSmartcard
		/// back, and the third stores the received key value into HpSmartcardContextId, the column
		/// that Id also reads.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties { get { return new[]{
				new NavigationProperty((navigationProperty) => HpSmartcard = ((Selvolia.Medical.Objects.HpSmartcard)navigationProperty),
					() => HpSmartcard,
					(foreignKeyValue) => HpSmartcardContextId = foreignKeyValue ), };
		} }

		#endregion
	}
}
