/*
 * Holds one stored AmoSupport row, plus helpers that copy, sync, merge and compare it column by
 * column against another instance of the same type. InitWith pulls values from another record and
 * reports whether anything changed. Merge settles a three-way conflict between a base, an edited
 * and an updated record. IsSame checks equality under the same per-column rules. The override
 * blocks at the end map the base class's generic identity, stamp and navigation hooks onto this
 * table's own columns. GetSecondaryEndPoint builds a routing string from the linked Amo's three
 * codes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Portable;
using Selvolia.Data.Entity;
using Selvolia.Web.Portable;
using Selvolia.Medical.WebApp.Core.Portable;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using SQLite;

namespace Selvolia.Medical.Objects
{
   /// <summary>
   /// Persisted by sqlite-net under the table name "AmoSupport". Copy, compare and merge work field
   /// by field, and the DateTime fields are compared with their millisecond part dropped. Any new
   /// column has to be added to the copy constructor, InitWith, Merge and IsSame, or it is silently
   /// skipped by copying, change detection and merging.
   /// </summary>
   [TableAttribute("AmoSupport")]
	public class AmoSupport : AlbusAirMobileObject< AmoSupport >
	{
		#region « Constructor »
		/// <summary>
		/// The string fields start as "" rather than null, to match the DisplayFormat attributes
		/// that keep empty strings. The collections start empty, so callers can add to them without
		/// a null check.
		/// </summary>
		public AmoSupport() 
		{ 
			// Each of these fields is assigned exactly once here. The copy constructor calls
			// this() first and then overwrites only the scalar columns, so the empty collections
			// below survive into every copy.
			AmoCoverageText = "";
			AmoManagementCode = "";
			// The three collections have private setters. Outside this class nobody can replace
			// them, so callers can only add to or remove from these HashSet instances. Inside the
			// class, InitWith can swap them out for _rhs's collections.
			Invoices = new HashSet<Invoice>();
			Patients = new HashSet<Patient>();
			Prescriptions = new HashSet<Prescription>();
		}

		/// <summary>
		/// Copies scalar columns only. Amo and the three collections keep the empty values set by
		/// this(). The timestamp array is assigned by reference, not cloned, so both instances
		/// share one byte[].
		/// </summary>
		public AmoSupport(AmoSupport _rhs) : this()
		{
			// The copy reports the same Id as _rhs, because Id reads AmoSupportId. Callers that
			// need a new identity have to set Id afterwards.
			this.AmoSupportId = _rhs.AmoSupportId;		
			// After this(), AmoSupportTs is always null here. The net effect of both branches is
			// to take _rhs's array whenever the two differ, including a null on either side.
			if (this.AmoSupportTs == null && _rhs.AmoSupportTs != null || this.AmoSupportTs != null && _rhs.AmoSupportTs == null) {
				this.AmoSupportTs = _rhs.AmoSupportTs;	
			}
			else if (_rhs.AmoSupportTs != null && this.AmoSupportTs != null && !this.AmoSupportTs.SequenceEqual(_rhs.AmoSupportTs)) { 
            this.AmoSupportTs = _rhs.AmoSupportTs;	
			} 
			// The user stamp is copied as is, even when it is Guid.Empty. InitWith, by contrast,
			// refuses to overwrite with Guid.Empty.
			this.AmoSupportUs = _rhs.AmoSupportUs;		
			// The date is copied with its milliseconds intact. Dropping milliseconds happens only
			// in the comparisons, never in the stored value.
			this.AmoSupportDt = _rhs.AmoSupportDt;		
			// Only the key is copied, not the Amo object. On a fresh copy, Amo stays null until it
			// is filled separately, so GetSecondaryEndPoint on the copy returns "".
			this.AmoId = _rhs.AmoId;		
			// String references are shared with _rhs. .NET strings are immutable, so a later
			// assignment on either instance replaces its own reference and does not alter the
			// other instance.
			this.AmoCoverageText = _rhs.AmoCoverageText;		
			this.AmoCoverageEnd = _rhs.AmoCoverageEnd;		
			this.AmoManagementCode = _rhs.AmoManagementCode;		
			this.LocalPlan = _rhs.LocalPlan;		
			this.WarPensioner = _rhs.WarPensioner;		
			this.AldBeneficiary = _rhs.AldBeneficiary;		
			this.AldBeneficiaryBegin = _rhs.AldBeneficiaryBegin;		
			this.AldBeneficiaryEnd = _rhs.AldBeneficiaryEnd;		
			this.BeneficiaryAmoService = _rhs.BeneficiaryAmoService;		
			this.BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;		
			this.BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;		
			this.BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;		
			this.SmgSupport = _rhs.SmgSupport;		
			// Decimal is copied exactly, scale included. A value of 12.50m stays 12.50m and is not
			// normalized to 12.5m.
			this.SmgAmount = _rhs.SmgAmount;		
			this.ChildBirthAtOtherDate = _rhs.ChildBirthAtOtherDate;		
			this.ChildBirthRealDate = _rhs.ChildBirthRealDate;		
			this.MaternityRiskEndDate = _rhs.MaternityRiskEndDate;		
			// The enum value is copied as is, whether or not it is a named member of
			// eAmoRightsDocumentType.
			this.AmoRightsDocumentType = _rhs.AmoRightsDocumentType;		
			this.ADRiQueryDate = _rhs.ADRiQueryDate;		
			this.ADRiRightsSupportCode = _rhs.ADRiRightsSupportCode;		
			this.ADRiBeneficiaryAmoRightsSupportCode = _rhs.ADRiBeneficiaryAmoRightsSupportCode;		
			this.ADRiQueryResponseDate = _rhs.ADRiQueryResponseDate;		
			this.ADRiRightsPeriodBegin = _rhs.ADRiRightsPeriodBegin;		
			// All the copied members are auto-properties with no setter logic, so the order of
			// these assignments does not matter.
			this.ADRiRightsPeriodEnd = _rhs.ADRiRightsPeriodEnd;		
		}
		#endregion

		#region « Protected methods »
		/// <summary>
		/// Returns true when any compared value actually changed. Identity and stamp columns are
		/// only synced when _includeMedicalProperties is set. The base class runs first, and its
		/// result seeds the flag.
		/// </summary>
		protected override bool InitWith(AmoSupport _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges) 
		{ 
			// The base class sees _rhs and this instance before any column below is touched. The
			// three flags are passed to it unchanged.
			bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			// When this flag is false, Id and all three stamp columns keep this instance's own
			// values. Syncing content from a record with a different Id therefore leaves the local
			// Id in place.
			if (_includeMedicalProperties)
			{
				// Guids are compared by value, so two separately created but equal Guids do not
				// count as a change.
				if (this.AmoSupportId != _rhs.AmoSupportId ) { 
					this.AmoSupportId = _rhs.AmoSupportId;
					changed = true; 
				}
				// A timestamp difference is copied either way. It only counts as a change when
				// _includeTimeStampChanges is true, so a row-version refresh alone can report
				// "unchanged".
				if (this.AmoSupportTs == null && _rhs.AmoSupportTs != null || this.AmoSupportTs != null && _rhs.AmoSupportTs == null) {
					// As in the copy constructor, the array reference is taken over from _rhs, so
					// both instances then share one byte[].
					this.AmoSupportTs = _rhs.AmoSupportTs;	
					changed |= _includeTimeStampChanges;
				}
				else if (_rhs.AmoSupportTs != null && this.AmoSupportTs != null && !this.AmoSupportTs.SequenceEqual(_rhs.AmoSupportTs)) { 
					this.AmoSupportTs = _rhs.AmoSupportTs;	
					changed |= _includeTimeStampChanges;
				} 
				// Guid.Empty from _rhs never overwrites a known user stamp. An incoming record
				// with no user stamp keeps the local one.
				if (this.AmoSupportUs != _rhs.AmoSupportUs  && _rhs.AmoSupportUs != Guid.Empty) { 
					this.AmoSupportUs = _rhs.AmoSupportUs;
					changed = true; 
				}
				// Only the millisecond component is removed before comparing, so stores that round
				// milliseconds do not cause false changes. For example, 10:15:30.456 and
				// 10:15:30.000 compare equal. Ticks below one millisecond are not removed.
				if (this.AmoSupportDt.AddMilliseconds(- this.AmoSupportDt.Millisecond) != _rhs.AmoSupportDt.AddMilliseconds(- _rhs.AmoSupportDt.Millisecond) ) { 
					// When the values differ beyond the millisecond part, the full incoming value
					// is stored. For example, local 10:15:30.000 and incoming 10:15:31.200 leave
					// 10:15:31.200 here.
					this.AmoSupportDt = _rhs.AmoSupportDt;
					changed = true; 
				}
			}
			// Nullable equality is lifted. Null equals null, and null against any Guid counts as a
			// change.
			if (this.AmoId != _rhs.AmoId ) 
			{ 
				this.AmoId = _rhs.AmoId;
				changed = true; 
			}
			// C# string != compares contents ordinally and case-sensitively. "abc" against "ABC"
			// is a change, and so is "" against null.
			if (this.AmoCoverageText != _rhs.AmoCoverageText ) 
			{ 
				this.AmoCoverageText = _rhs.AmoCoverageText;
				changed = true; 
			}
			// Same millisecond-insensitive rule for a nullable date. Null equals only null, and
			// null against any date counts as a change. When the values differ, the original value
			// from _rhs is stored, with its milliseconds intact.
			if ((this.AmoCoverageEnd.HasValue ? (Nullable<DateTime>)(this.AmoCoverageEnd.Value.AddMilliseconds(- this.AmoCoverageEnd.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.AmoCoverageEnd.HasValue ? (Nullable<DateTime>)(_rhs.AmoCoverageEnd.Value.AddMilliseconds(- _rhs.AmoCoverageEnd.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.AmoCoverageEnd = _rhs.AmoCoverageEnd;
				changed = true; 
			}
			if (this.AmoManagementCode != _rhs.AmoManagementCode ) 
			{ 
				this.AmoManagementCode = _rhs.AmoManagementCode;
				changed = true; 
			}
			// The boolean flags are plain value comparisons with no special cases.
			if (this.LocalPlan != _rhs.LocalPlan ) 
			{ 
				this.LocalPlan = _rhs.LocalPlan;
				changed = true; 
			}
			if (this.WarPensioner != _rhs.WarPensioner ) 
			{ 
				this.WarPensioner = _rhs.WarPensioner;
				changed = true; 
			}
			if (this.AldBeneficiary != _rhs.AldBeneficiary ) 
			{ 
				this.AldBeneficiary = _rhs.AldBeneficiary;
				changed = true; 
			}
			if ((this.AldBeneficiaryBegin.HasValue ? (Nullable<DateTime>)(this.AldBeneficiaryBegin.Value.AddMilliseconds(- this.AldBeneficiaryBegin.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.AldBeneficiaryBegin.HasValue ? (Nullable<DateTime>)(_rhs.AldBeneficiaryBegin.Value.AddMilliseconds(- _rhs.AldBeneficiaryBegin.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.AldBeneficiaryBegin = _rhs.AldBeneficiaryBegin;
				changed = true; 
			}
			if ((this.AldBeneficiaryEnd.HasValue ? (Nullable<DateTime>)(this.AldBeneficiaryEnd.Value.AddMilliseconds(- this.AldBeneficiaryEnd.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.AldBeneficiaryEnd.HasValue ? (Nullable<DateTime>)(_rhs.AldBeneficiaryEnd.Value.AddMilliseconds(- _rhs.AldBeneficiaryEnd.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.AldBeneficiaryEnd = _rhs.AldBeneficiaryEnd;
				changed = true; 
			}
			if (this.BeneficiaryAmoService != _rhs.BeneficiaryAmoService ) 
			{ 
				this.BeneficiaryAmoService = _rhs.BeneficiaryAmoService;
				changed = true; 
			}
			// A short code compares by numeric value, so 0 against 0 is unchanged whatever its
			// meaning.
			if (this.BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode ) 
			{ 
				this.BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;
				changed = true; 
			}
			if ((this.BeneficiaryAmoServiceBegin.HasValue ? (Nullable<DateTime>)(this.BeneficiaryAmoServiceBegin.Value.AddMilliseconds(- this.BeneficiaryAmoServiceBegin.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.BeneficiaryAmoServiceBegin.HasValue ? (Nullable<DateTime>)(_rhs.BeneficiaryAmoServiceBegin.Value.AddMilliseconds(- _rhs.BeneficiaryAmoServiceBegin.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;
				changed = true; 
			}
			if ((this.BeneficiaryAmoServiceEnd.HasValue ? (Nullable<DateTime>)(this.BeneficiaryAmoServiceEnd.Value.AddMilliseconds(- this.BeneficiaryAmoServiceEnd.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.BeneficiaryAmoServiceEnd.HasValue ? (Nullable<DateTime>)(_rhs.BeneficiaryAmoServiceEnd.Value.AddMilliseconds(- _rhs.BeneficiaryAmoServiceEnd.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;
				changed = true; 
			}
			if (this.SmgSupport != _rhs.SmgSupport ) 
			{ 
				this.SmgSupport = _rhs.SmgSupport;
				changed = true; 
			}
			// Decimal equality ignores scale. Local 12.5m and incoming 12.50m compare equal, so
			// the local value and its scale are kept and changed stays as it was.
			if (this.SmgAmount != _rhs.SmgAmount ) 
			{ 
				this.SmgAmount = _rhs.SmgAmount;
				changed = true; 
			}
			if (this.ChildBirthAtOtherDate != _rhs.ChildBirthAtOtherDate ) 
			{ 
				this.ChildBirthAtOtherDate = _rhs.ChildBirthAtOtherDate;
				changed = true; 
			}
			if ((this.ChildBirthRealDate.HasValue ? (Nullable<DateTime>)(this.ChildBirthRealDate.Value.AddMilliseconds(- this.ChildBirthRealDate.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.ChildBirthRealDate.HasValue ? (Nullable<DateTime>)(_rhs.ChildBirthRealDate.Value.AddMilliseconds(- _rhs.ChildBirthRealDate.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.ChildBirthRealDate = _rhs.ChildBirthRealDate;
				changed = true; 
			}
			if ((this.MaternityRiskEndDate.HasValue ? (Nullable<DateTime>)(this.MaternityRiskEndDate.Value.AddMilliseconds(- this.MaternityRiskEndDate.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.MaternityRiskEndDate.HasValue ? (Nullable<DateTime>)(_rhs.MaternityRiskEndDate.Value.AddMilliseconds(- _rhs.MaternityRiskEndDate.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.MaternityRiskEndDate = _rhs.MaternityRiskEndDate;
				changed = true; 
			}
			// Enums compare by their underlying value.
			if (this.AmoRightsDocumentType != _rhs.AmoRightsDocumentType ) 
			{ 
				this.AmoRightsDocumentType = _rhs.AmoRightsDocumentType;
				changed = true; 
			}
			if ((this.ADRiQueryDate.HasValue ? (Nullable<DateTime>)(this.ADRiQueryDate.Value.AddMilliseconds(- this.ADRiQueryDate.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.ADRiQueryDate.HasValue ? (Nullable<DateTime>)(_rhs.ADRiQueryDate.Value.AddMilliseconds(- _rhs.ADRiQueryDate.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.ADRiQueryDate = _rhs.ADRiQueryDate;
				changed = true; 
			}
			// Both rights-support codes follow the same ordinal rule as the other strings, so ""
			// against null counts as a change.
			if (this.ADRiRightsSupportCode != _rhs.ADRiRightsSupportCode ) 
			{ 
				this.ADRiRightsSupportCode = _rhs.ADRiRightsSupportCode;
				changed = true; 
			}
			if (this.ADRiBeneficiaryAmoRightsSupportCode != _rhs.ADRiBeneficiaryAmoRightsSupportCode ) 
			{ 
				this.ADRiBeneficiaryAmoRightsSupportCode = _rhs.ADRiBeneficiaryAmoRightsSupportCode;
				changed = true; 
			}
			if ((this.ADRiQueryResponseDate.HasValue ? (Nullable<DateTime>)(this.ADRiQueryResponseDate.Value.AddMilliseconds(- this.ADRiQueryResponseDate.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.ADRiQueryResponseDate.HasValue ? (Nullable<DateTime>)(_rhs.ADRiQueryResponseDate.Value.AddMilliseconds(- _rhs.ADRiQueryResponseDate.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.ADRiQueryResponseDate = _rhs.ADRiQueryResponseDate;
				changed = true; 
			}
			if ((this.ADRiRightsPeriodBegin.HasValue ? (Nullable<DateTime>)(this.ADRiRightsPeriodBegin.Value.AddMilliseconds(- this.ADRiRightsPeriodBegin.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.ADRiRightsPeriodBegin.HasValue ? (Nullable<DateTime>)(_rhs.ADRiRightsPeriodBegin.Value.AddMilliseconds(- _rhs.ADRiRightsPeriodBegin.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.ADRiRightsPeriodBegin = _rhs.ADRiRightsPeriodBegin;
				changed = true; 
			}
			if ((this.ADRiRightsPeriodEnd.HasValue ? (Nullable<DateTime>)(this.ADRiRightsPeriodEnd.Value.AddMilliseconds(- this.ADRiRightsPeriodEnd.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.ADRiRightsPeriodEnd.HasValue ? (Nullable<DateTime>)(_rhs.ADRiRightsPeriodEnd.Value.AddMilliseconds(- _rhs.ADRiRightsPeriodEnd.Value.Millisecond)) : (Nullable<DateTime>)null) ) 
			{ 
				this.ADRiRightsPeriodEnd = _rhs.ADRiRightsPeriodEnd;
				changed = true; 
			}
			// Navigation links always report a change, even when they are identical. The
			// collections are assigned by reference, so afterwards this instance and _rhs share
			// the same collection objects.
			if (_includeNavigationProperties)
			{		
				changed = true;
				// AmoId was already synced from _rhs above, whatever the flags. Taking Amo from
				// the same _rhs keeps the object and the stored key consistent with each other.
				this.Amo = _rhs.Amo;		
				// This is the only place the private collection setters are used after
				// construction. From here on, adding to Invoices on either instance is visible on
				// both.
				this.Invoices = _rhs.Invoices;		
				this.Patients = _rhs.Patients;		
				this.Prescriptions = _rhs.Prescriptions;		
			}
			// The result ORs together the base result, every column difference and the navigation
			// flag. It does not tell the caller which columns changed.
			return changed;
		}		
		/// <summary>
		/// Three-way merge into this instance. _historycalEntity is the common base, _editedEntity
		/// the local edit, and _updatedEntity the newer stored version. A field takes the edited
		/// value only if the edit changed it and the update did not. In every other case, including
		/// both sides changing it, the updated value wins. For example, base A, edit B, update A
		/// gives B; base A, edit B, update C gives C.
		/// </summary>
		protected override void Merge(AmoSupport _historycalEntity, AmoSupport _updatedEntity, AmoSupport _editedEntity) 
		{
			// Every branch below assigns its field, so each merged column ends up with a value
			// taken from _editedEntity or _updatedEntity. This instance's previous values for
			// these columns never survive. Identity, stamp and navigation members are not touched
			// by this override.
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			// Trace for the nullable key: base null, edit G1, update null gives G1. Base null,
			// edit null, update G2 goes to the else branch and gives G2.
			if (_historycalEntity.AmoId != _editedEntity.AmoId ) 
			{ 
				if (_historycalEntity.AmoId == _updatedEntity.AmoId )
					this.AmoId = _editedEntity.AmoId;
				else
					this.AmoId = _updatedEntity.AmoId;
			} 
			else 
			{ 
				this.AmoId = _updatedEntity.AmoId;
			}
			// The edit test uses ordinal string comparison. An edit that only changes "" to null
			// counts as an edit, and it wins if the update left the base value alone.
			if (_historycalEntity.AmoCoverageText != _editedEntity.AmoCoverageText ) 
			{ 
				if (_historycalEntity.AmoCoverageText == _updatedEntity.AmoCoverageText )
					this.AmoCoverageText = _editedEntity.AmoCoverageText;
				else
					this.AmoCoverageText = _updatedEntity.AmoCoverageText;
			} 
			else 
			{ 
				this.AmoCoverageText = _updatedEntity.AmoCoverageText;
			}
			// Dates are compared here with plain nullable equality, milliseconds included, unlike
			// InitWith and IsSame.
			if (_historycalEntity.AmoCoverageEnd != _editedEntity.AmoCoverageEnd ) 
			{ 
				// Nullable lifted equality applies here. If the base is null and the edit sets a
				// date while the update stays null, the edited date is taken.
				if (_historycalEntity.AmoCoverageEnd == _updatedEntity.AmoCoverageEnd )
					this.AmoCoverageEnd = _editedEntity.AmoCoverageEnd;
				else
					this.AmoCoverageEnd = _updatedEntity.AmoCoverageEnd;
			} 
			else 
			{ 
				this.AmoCoverageEnd = _updatedEntity.AmoCoverageEnd;
			}
			if (_historycalEntity.AmoManagementCode != _editedEntity.AmoManagementCode ) 
			{ 
				if (_historycalEntity.AmoManagementCode == _updatedEntity.AmoManagementCode )
					this.AmoManagementCode = _editedEntity.AmoManagementCode;
				else
					this.AmoManagementCode = _updatedEntity.AmoManagementCode;
			} 
			else 
			{ 
				this.AmoManagementCode = _updatedEntity.AmoManagementCode;
			}
			// For a flag, base false, edit true, update false gives true. Base false, edit true,
			// update true gives true from the update, which is the same value.
			if (_historycalEntity.LocalPlan != _editedEntity.LocalPlan ) 
			{ 
				if (_historycalEntity.LocalPlan == _updatedEntity.LocalPlan )
					this.LocalPlan = _editedEntity.LocalPlan;
				else
					this.LocalPlan = _updatedEntity.LocalPlan;
			} 
			else 
			{ 
				this.LocalPlan = _updatedEntity.LocalPlan;
			}
			if (_historycalEntity.WarPensioner != _editedEntity.WarPensioner ) 
			{ 
				if (_historycalEntity.WarPensioner == _updatedEntity.WarPensioner )
					this.WarPensioner = _editedEntity.WarPensioner;
				else
					this.WarPensioner = _updatedEntity.WarPensioner;
			} 
			else 
			{ 
				this.WarPensioner = _updatedEntity.WarPensioner;
			}
			if (_historycalEntity.AldBeneficiary != _editedEntity.AldBeneficiary ) 
			{ 
				if (_historycalEntity.AldBeneficiary == _updatedEntity.AldBeneficiary )
					this.AldBeneficiary = _editedEntity.AldBeneficiary;
				else
					this.AldBeneficiary = _updatedEntity.AldBeneficiary;
			} 
			else 
			{ 
				this.AldBeneficiary = _updatedEntity.AldBeneficiary;
			}
			// With milliseconds included, base 10:00:00.000 and edit 10:00:00.500 count as an edit
			// here, even though IsSame would treat the two as equal.
			if (_historycalEntity.AldBeneficiaryBegin != _editedEntity.AldBeneficiaryBegin ) 
			{ 
				if (_historycalEntity.AldBeneficiaryBegin == _updatedEntity.AldBeneficiaryBegin )
					this.AldBeneficiaryBegin = _editedEntity.AldBeneficiaryBegin;
				else
					this.AldBeneficiaryBegin = _updatedEntity.AldBeneficiaryBegin;
			} 
			else 
			{ 
				this.AldBeneficiaryBegin = _updatedEntity.AldBeneficiaryBegin;
			}
			if (_historycalEntity.AldBeneficiaryEnd != _editedEntity.AldBeneficiaryEnd ) 
			{ 
				if (_historycalEntity.AldBeneficiaryEnd == _updatedEntity.AldBeneficiaryEnd )
					this.AldBeneficiaryEnd = _editedEntity.AldBeneficiaryEnd;
				else
					this.AldBeneficiaryEnd = _updatedEntity.AldBeneficiaryEnd;
			} 
			else 
			{ 
				this.AldBeneficiaryEnd = _updatedEntity.AldBeneficiaryEnd;
			}
			if (_historycalEntity.BeneficiaryAmoService != _editedEntity.BeneficiaryAmoService ) 
			{ 
				if (_historycalEntity.BeneficiaryAmoService == _updatedEntity.BeneficiaryAmoService )
					this.BeneficiaryAmoService = _editedEntity.BeneficiaryAmoService;
				else
					this.BeneficiaryAmoService = _updatedEntity.BeneficiaryAmoService;
			} 
			else 
			{ 
				this.BeneficiaryAmoService = _updatedEntity.BeneficiaryAmoService;
			}
			// Short codes follow the same rule. Base 3, edit 4, update 3 gives 4, while base 3,
			// edit 4, update 5 gives 5.
			if (_historycalEntity.BeneficiaryAmoServiceCode != _editedEntity.BeneficiaryAmoServiceCode ) 
			{ 
				if (_historycalEntity.BeneficiaryAmoServiceCode == _updatedEntity.BeneficiaryAmoServiceCode )
					this.BeneficiaryAmoServiceCode = _editedEntity.BeneficiaryAmoServiceCode;
				else
					this.BeneficiaryAmoServiceCode = _updatedEntity.BeneficiaryAmoServiceCode;
			} 
			else 
			{ 
				this.BeneficiaryAmoServiceCode = _updatedEntity.BeneficiaryAmoServiceCode;
			}
			if (_historycalEntity.BeneficiaryAmoServiceBegin != _editedEntity.BeneficiaryAmoServiceBegin ) 
			{ 
				if (_historycalEntity.BeneficiaryAmoServiceBegin == _updatedEntity.BeneficiaryAmoServiceBegin )
					this.BeneficiaryAmoServiceBegin = _editedEntity.BeneficiaryAmoServiceBegin;
				else
					this.BeneficiaryAmoServiceBegin = _updatedEntity.BeneficiaryAmoServiceBegin;
			} 
			else 
			{ 
				this.BeneficiaryAmoServiceBegin = _updatedEntity.BeneficiaryAmoServiceBegin;
			}
			if (_historycalEntity.BeneficiaryAmoServiceEnd != _editedEntity.BeneficiaryAmoServiceEnd ) 
			{ 
				if (_historycalEntity.BeneficiaryAmoServiceEnd == _updatedEntity.BeneficiaryAmoServiceEnd )
					this.BeneficiaryAmoServiceEnd = _editedEntity.BeneficiaryAmoServiceEnd;
				else
					this.BeneficiaryAmoServiceEnd = _updatedEntity.BeneficiaryAmoServiceEnd;
			} 
			else 
			{ 
				this.BeneficiaryAmoServiceEnd = _updatedEntity.BeneficiaryAmoServiceEnd;
			}
			if (_historycalEntity.SmgSupport != _editedEntity.SmgSupport ) 
			{ 
				if (_historycalEntity.SmgSupport == _updatedEntity.SmgSupport )
					this.SmgSupport = _editedEntity.SmgSupport;
				else
					this.SmgSupport = _updatedEntity.SmgSupport;
			} 
			else 
			{ 
				this.SmgSupport = _updatedEntity.SmgSupport;
			}
			// Decimal equality ignores scale. Base 10m and edit 10.00m compare equal, so this is
			// not seen as an edit and the updated amount is taken.
			if (_historycalEntity.SmgAmount != _editedEntity.SmgAmount ) 
			{ 
				if (_historycalEntity.SmgAmount == _updatedEntity.SmgAmount )
					this.SmgAmount = _editedEntity.SmgAmount;
				else
					this.SmgAmount = _updatedEntity.SmgAmount;
			} 
			else 
			{ 
				this.SmgAmount = _updatedEntity.SmgAmount;
			}
			if (_historycalEntity.ChildBirthAtOtherDate != _editedEntity.ChildBirthAtOtherDate ) 
			{ 
				if (_historycalEntity.ChildBirthAtOtherDate == _updatedEntity.ChildBirthAtOtherDate )
					this.ChildBirthAtOtherDate = _editedEntity.ChildBirthAtOtherDate;
				else
					this.ChildBirthAtOtherDate = _updatedEntity.ChildBirthAtOtherDate;
			} 
			else 
			{ 
				this.ChildBirthAtOtherDate = _updatedEntity.ChildBirthAtOtherDate;
			}
			if (_historycalEntity.ChildBirthRealDate != _editedEntity.ChildBirthRealDate ) 
			{ 
				if (_historycalEntity.ChildBirthRealDate == _updatedEntity.ChildBirthRealDate )
					this.ChildBirthRealDate = _editedEntity.ChildBirthRealDate;
				else
					this.ChildBirthRealDate = _updatedEntity.ChildBirthRealDate;
			} 
			else 
			{ 
				this.ChildBirthRealDate = _updatedEntity.ChildBirthRealDate;
			}
			if (_historycalEntity.MaternityRiskEndDate != _editedEntity.MaternityRiskEndDate ) 
			{ 
				if (_historycalEntity.MaternityRiskEndDate == _updatedEntity.MaternityRiskEndDate )
					this.MaternityRiskEndDate = _editedEntity.MaternityRiskEndDate;
				else
					this.MaternityRiskEndDate = _updatedEntity.MaternityRiskEndDate;
			} 
			else 
			{ 
				this.MaternityRiskEndDate = _updatedEntity.MaternityRiskEndDate;
			}
			// The enum follows the same rule, compared by underlying value.
			if (_historycalEntity.AmoRightsDocumentType != _editedEntity.AmoRightsDocumentType ) 
			{ 
				if (_historycalEntity.AmoRightsDocumentType == _updatedEntity.AmoRightsDocumentType )
					this.AmoRightsDocumentType = _editedEntity.AmoRightsDocumentType;
				else
					this.AmoRightsDocumentType = _updatedEntity.AmoRightsDocumentType;
			} 
			else 
			{ 
				this.AmoRightsDocumentType = _updatedEntity.AmoRightsDocumentType;
			}
			if (_historycalEntity.ADRiQueryDate != _editedEntity.ADRiQueryDate ) 
			{ 
				if (_historycalEntity.ADRiQueryDate == _updatedEntity.ADRiQueryDate )
					this.ADRiQueryDate = _editedEntity.ADRiQueryDate;
				else
					this.ADRiQueryDate = _updatedEntity.ADRiQueryDate;
			} 
			else 
			{ 
				this.ADRiQueryDate = _updatedEntity.ADRiQueryDate;
			}
			// String codes use ordinal comparison. Base "A", edit "a", update "A" gives "a",
			// because case counts as an edit.
			if (_historycalEntity.ADRiRightsSupportCode != _editedEntity.ADRiRightsSupportCode ) 
			{ 
				if (_historycalEntity.ADRiRightsSupportCode == _updatedEntity.ADRiRightsSupportCode )
					this.ADRiRightsSupportCode = _editedEntity.ADRiRightsSupportCode;
				else
					this.ADRiRightsSupportCode = _updatedEntity.ADRiRightsSupportCode;
			} 
			else 
			{ 
				this.ADRiRightsSupportCode = _updatedEntity.ADRiRightsSupportCode;
			}
			if (_historycalEntity.ADRiBeneficiaryAmoRightsSupportCode != _editedEntity.ADRiBeneficiaryAmoRightsSupportCode ) 
			{ 
				if (_historycalEntity.ADRiBeneficiaryAmoRightsSupportCode == _updatedEntity.ADRiBeneficiaryAmoRightsSupportCode )
					this.ADRiBeneficiaryAmoRightsSupportCode = _editedEntity.ADRiBeneficiaryAmoRightsSupportCode;
				else
					this.ADRiBeneficiaryAmoRightsSupportCode = _updatedEntity.ADRiBeneficiaryAmoRightsSupportCode;
			} 
			else 
			{ 
				this.ADRiBeneficiaryAmoRightsSupportCode = _updatedEntity.ADRiBeneficiaryAmoRightsSupportCode;
			}
			if (_historycalEntity.ADRiQueryResponseDate != _editedEntity.ADRiQueryResponseDate ) 
			{ 
				if (_historycalEntity.ADRiQueryResponseDate == _updatedEntity.ADRiQueryResponseDate )
					this.ADRiQueryResponseDate = _editedEntity.ADRiQueryResponseDate;
				else
					this.ADRiQueryResponseDate = _updatedEntity.ADRiQueryResponseDate;
			} 
			else 
			{ 
				this.ADRiQueryResponseDate = _updatedEntity.ADRiQueryResponseDate;
			}
			if (_historycalEntity.ADRiRightsPeriodBegin != _editedEntity.ADRiRightsPeriodBegin ) 
			{ 
				if (_historycalEntity.ADRiRightsPeriodBegin == _updatedEntity.ADRiRightsPeriodBegin )
					this.ADRiRightsPeriodBegin = _editedEntity.ADRiRightsPeriodBegin;
				else
					this.ADRiRightsPeriodBegin = _updatedEntity.ADRiRightsPeriodBegin;
			} 
			else 
			{ 
				this.ADRiRightsPeriodBegin = _updatedEntity.ADRiRightsPeriodBegin;
			}
			// This is the last merged column. The method returns nothing, so callers read the
			// merged result from this instance.
			if (_historycalEntity.ADRiRightsPeriodEnd != _editedEntity.ADRiRightsPeriodEnd ) 
			{ 
				if (_historycalEntity.ADRiRightsPeriodEnd == _updatedEntity.ADRiRightsPeriodEnd )
					this.ADRiRightsPeriodEnd = _editedEntity.ADRiRightsPeriodEnd;
				else
					this.ADRiRightsPeriodEnd = _updatedEntity.ADRiRightsPeriodEnd;
			} 
			else 
			{ 
				this.ADRiRightsPeriodEnd = _updatedEntity.ADRiRightsPeriodEnd;
			}
		}
		#endregion
		#region « Public methods »
		/// <summary>
		/// Equality under the same rules as InitWith, with dates compared to the second. Unlike
		/// InitWith, the user stamp is compared even when one side is Guid.Empty. Navigation
		/// properties are never compared.
		/// </summary>
		public override bool IsSame(AmoSupport _rhs, bool _includeMedicalProperties)
		{
			// The method returns at the first difference it finds, starting with the base class.
			// The order of the checks affects only how much work is done, never the result.
			if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
			// With this flag false, Id and the stamps are skipped. Two records with different Ids
			// but identical content then compare as the same.
			if (_includeMedicalProperties)
			{
				// Ids are compared before the stamps, so a mismatched Id returns false without
				// looking at the timestamp bytes.
				if (this.AmoSupportId != _rhs.AmoSupportId ) return false;
				// Null and non-null timestamps differ. Two arrays are equal only when their byte
				// contents match.
				if (this.AmoSupportTs == null && _rhs.AmoSupportTs != null || this.AmoSupportTs != null && _rhs.AmoSupportTs == null ||
			(this.AmoSupportTs != null && _rhs.AmoSupportTs != null && !this.AmoSupportTs.SequenceEqual(_rhs.AmoSupportTs))) return false;
				// Here Guid.Empty against a real stamp returns false. A record that InitWith would
				// leave unchanged can still fail this check.
				if (this.AmoSupportUs != _rhs.AmoSupportUs ) return false;
				// Milliseconds are truncated, not rounded. 10:15:30.999 and 10:15:30.001 compare
				// the same, but 10:15:30.999 and 10:15:31.000 differ.
				if (this.AmoSupportDt.AddMilliseconds(- this.AmoSupportDt.Millisecond) != _rhs.AmoSupportDt.AddMilliseconds(- _rhs.AmoSupportDt.Millisecond) ) return false;
			}
			// A null key equals only a null key, under lifted nullable equality.
			if (this.AmoId != _rhs.AmoId ) return false;
			// An ordinal comparison, so "" and null are different here as well.
			if (this.AmoCoverageText != _rhs.AmoCoverageText ) return false;
			if ((this.AmoCoverageEnd.HasValue ? (Nullable<DateTime>)(this.AmoCoverageEnd.Value.AddMilliseconds(- this.AmoCoverageEnd.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.AmoCoverageEnd.HasValue ? (Nullable<DateTime>)(_rhs.AmoCoverageEnd.Value.AddMilliseconds(- _rhs.AmoCoverageEnd.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			if (this.AmoManagementCode != _rhs.AmoManagementCode ) return false;
			if (this.LocalPlan != _rhs.LocalPlan ) return false;
			if (this.WarPensioner != _rhs.WarPensioner ) return false;
			if (this.AldBeneficiary != _rhs.AldBeneficiary ) return false;
			if ((this.AldBeneficiaryBegin.HasValue ? (Nullable<DateTime>)(this.AldBeneficiaryBegin.Value.AddMilliseconds(- this.AldBeneficiaryBegin.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.AldBeneficiaryBegin.HasValue ? (Nullable<DateTime>)(_rhs.AldBeneficiaryBegin.Value.AddMilliseconds(- _rhs.AldBeneficiaryBegin.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			if ((this.AldBeneficiaryEnd.HasValue ? (Nullable<DateTime>)(this.AldBeneficiaryEnd.Value.AddMilliseconds(- this.AldBeneficiaryEnd.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.AldBeneficiaryEnd.HasValue ? (Nullable<DateTime>)(_rhs.AldBeneficiaryEnd.Value.AddMilliseconds(- _rhs.AldBeneficiaryEnd.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			if (this.BeneficiaryAmoService != _rhs.BeneficiaryAmoService ) return false;
			if (this.BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode ) return false;
			if ((this.BeneficiaryAmoServiceBegin.HasValue ? (Nullable<DateTime>)(this.BeneficiaryAmoServiceBegin.Value.AddMilliseconds(- this.BeneficiaryAmoServiceBegin.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.BeneficiaryAmoServiceBegin.HasValue ? (Nullable<DateTime>)(_rhs.BeneficiaryAmoServiceBegin.Value.AddMilliseconds(- _rhs.BeneficiaryAmoServiceBegin.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			if ((this.BeneficiaryAmoServiceEnd.HasValue ? (Nullable<DateTime>)(this.BeneficiaryAmoServiceEnd.Value.AddMilliseconds(- this.BeneficiaryAmoServiceEnd.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.BeneficiaryAmoServiceEnd.HasValue ? (Nullable<DateTime>)(_rhs.BeneficiaryAmoServiceEnd.Value.AddMilliseconds(- _rhs.BeneficiaryAmoServiceEnd.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			if (this.SmgSupport != _rhs.SmgSupport ) return false;
			// Decimal equality ignores scale here too, so 7.0m and 7.00m compare the same.
			if (this.SmgAmount != _rhs.SmgAmount ) return false;
			if (this.ChildBirthAtOtherDate != _rhs.ChildBirthAtOtherDate ) return false;
			if ((this.ChildBirthRealDate.HasValue ? (Nullable<DateTime>)(this.ChildBirthRealDate.Value.AddMilliseconds(- this.ChildBirthRealDate.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.ChildBirthRealDate.HasValue ? (Nullable<DateTime>)(_rhs.ChildBirthRealDate.Value.AddMilliseconds(- _rhs.ChildBirthRealDate.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			if ((this.MaternityRiskEndDate.HasValue ? (Nullable<DateTime>)(this.MaternityRiskEndDate.Value.AddMilliseconds(- this.MaternityRiskEndDate.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.MaternityRiskEndDate.HasValue ? (Nullable<DateTime>)(_rhs.MaternityRiskEndDate.Value.AddMilliseconds(- _rhs.MaternityRiskEndDate.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			// The enum is compared by its underlying value.
			if (this.AmoRightsDocumentType != _rhs.AmoRightsDocumentType ) return false;
			if ((this.ADRiQueryDate.HasValue ? (Nullable<DateTime>)(this.ADRiQueryDate.Value.AddMilliseconds(- this.ADRiQueryDate.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.ADRiQueryDate.HasValue ? (Nullable<DateTime>)(_rhs.ADRiQueryDate.Value.AddMilliseconds(- _rhs.ADRiQueryDate.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			if (this.ADRiRightsSupportCode != _rhs.ADRiRightsSupportCode ) return false;
			if (this.ADRiBeneficiaryAmoRightsSupportCode != _rhs.ADRiBeneficiaryAmoRightsSupportCode ) return false;
			if ((this.ADRiQueryResponseDate.HasValue ? (Nullable<DateTime>)(this.ADRiQueryResponseDate.Value.AddMilliseconds(- this.ADRiQueryResponseDate.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.ADRiQueryResponseDate.HasValue ? (Nullable<DateTime>)(_rhs.ADRiQueryResponseDate.Value.AddMilliseconds(- _rhs.ADRiQueryResponseDate.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			if ((this.ADRiRightsPeriodBegin.HasValue ? (Nullable<DateTime>)(this.ADRiRightsPeriodBegin.Value.AddMilliseconds(- this.ADRiRightsPeriodBegin.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.ADRiRightsPeriodBegin.HasValue ? (Nullable<DateTime>)(_rhs.ADRiRightsPeriodBegin.Value.AddMilliseconds(- _rhs.ADRiRightsPeriodBegin.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			if ((this.ADRiRightsPeriodEnd.HasValue ? (Nullable<DateTime>)(this.ADRiRightsPeriodEnd.Value.AddMilliseconds(- this.ADRiRightsPeriodEnd.Value.Millisecond)) : (Nullable<DateTime>)null) != (_rhs.ADRiRightsPeriodEnd.HasValue ? (Nullable<DateTime>)(_rhs.ADRiRightsPeriodEnd.Value.AddMilliseconds(- _rhs.ADRiRightsPeriodEnd.Value.Millisecond)) : (Nullable<DateTime>)null) ) return false;
			// True is reached only after every compared column has matched. Navigation properties
			// play no part in the result.
			return true;
		}

		#endregion
		#region « Properties »

		/// <summary>
		/// The base class reads and writes this through Id. It is compared and synced only when
		/// _includeMedicalProperties is set.
		/// </summary>
		public Guid AmoSupportId { get; set; }
		/// <summary>
		/// Row-version bytes, exposed to the base class as TimeStampDatas.
		/// </summary>
		public byte[] AmoSupportTs { get; set; }
		/// <summary>
		/// Exposed as UserStamp. An incoming Guid.Empty never replaces a known value during
		/// InitWith, but IsSame does compare it.
		/// </summary>
		public Guid AmoSupportUs { get; set; }
		/// <summary>
		/// Exposed as TimeStamp. The stored value keeps its milliseconds, and only the comparisons
		/// in InitWith and IsSame drop them.
		/// </summary>
		public DateTime AmoSupportDt { get; set; }
		/// <summary>
		/// The stored link to Amo. The setter delegate in NavigationProperties writes into it, and
		/// the copy constructor copies it without the Amo object.
		/// </summary>
		public Nullable< Guid > AmoId { get; set; }
		/// <summary>
		/// Keeps "" as "" on binding instead of turning it into null, so the string comparisons
		/// above do not flip between null and "".
		/// </summary>
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string AmoCoverageText { get; set; }
		/// <summary>
		/// Like the other nullable dates, this is compared without milliseconds in InitWith and
		/// IsSame, but with them in Merge.
		/// </summary>
		public Nullable< DateTime > AmoCoverageEnd { get; set; }
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string AmoManagementCode { get; set; }
		/// <summary>
		/// On a new instance these flags default to false.
		/// </summary>
		public bool LocalPlan { get; set; }
		public bool WarPensioner { get; set; }
		public bool AldBeneficiary { get; set; }
		public Nullable< DateTime > AldBeneficiaryBegin { get; set; }
		public Nullable< DateTime > AldBeneficiaryEnd { get; set; }
		public bool BeneficiaryAmoService { get; set; }
		/// <summary>
		/// Defaults to 0 on a new instance.
		/// </summary>
		public short BeneficiaryAmoServiceCode { get; set; }
		public Nullable< DateTime > BeneficiaryAmoServiceBegin { get; set; }
		public Nullable< DateTime > BeneficiaryAmoServiceEnd { get; set; }
		public bool SmgSupport { get; set; }
		/// <summary>
		/// Defaults to 0m on a new instance. Scale is kept on copy but ignored by every comparison.
		/// </summary>
		public decimal SmgAmount { get; set; }
		public bool ChildBirthAtOtherDate { get; set; }
		public Nullable< DateTime > ChildBirthRealDate { get; set; }
		public Nullable< DateTime > MaternityRiskEndDate { get; set; }
		/// <summary>
		/// Defaults to the enum's zero value on a new instance.
		/// </summary>
		public eAmoRightsDocumentType AmoRightsDocumentType { get; set; }
		public Nullable< DateTime > ADRiQueryDate { get; set; }
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string ADRiRightsSupportCode { get; set; }
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public string ADRiBeneficiaryAmoRightsSupportCode { get; set; }
		public Nullable< DateTime > ADRiQueryResponseDate { get; set; }
		public Nullable< DateTime > ADRiRightsPeriodBegin { get; set; }
		public Nullable< DateTime > ADRiRightsPeriodEnd { get; set; }
		#endregion

		#region « Navigation properties »

		 /// <summary>
		 /// Navigation properties are not stored as columns by sqlite-net. They are filled
		 /// separately, and AmoId holds the stored link.
		 /// </summary>
		 [IgnoreAttribute]
		public Amo Amo { get; set; }
		 [IgnoreAttribute]
		public ICollection< Invoice > Invoices { get; private set; }
		 [IgnoreAttribute]
		public ICollection< Patient > Patients { get; private set; }
		 [IgnoreAttribute]
		public ICollection< Prescription > Prescriptions { get; private set; }
		#endregion

		#region « Navigation collections »

		/// <summary>
		/// Lets the base class walk every related collection generically. New child collections
		/// must be listed here too.
		/// </summary>
		protected override System.Collections.Generic.IEnumerable< IEnumerable<IStructuredEntity > > NavigationCollections
		{
			get
			{				
				// A new array is built on every read. It holds whichever collection objects the
				// properties point to at that moment, in the order Invoices, Patients,
				// Prescriptions, which may be collections shared with another instance after
				// InitWith.
				return new IEnumerable<IStructuredEntity>[] { 
					Invoices, 
					Patients, 
					Prescriptions, 
					 };
			}
		}
		#endregion

		#region « Navigation properties »

		protected override System.Collections.Generic.IEnumerable< NavigationProperty > NavigationProperties
		{
			// A new descriptor array with a single entry is built on every read, so Amo is the
			// only navigation link exposed to the base class.
			get
			{				
				// The setter delegates let the base class attach an Amo and write its key back
				// into AmoId without knowing the property names.
				return new NavigationProperty[] { 
					new NavigationProperty(e =>  Amo = (Amo)e
						, () => Amo
						, id => AmoId = id)
					};
			}
		}
		#endregion

		#region « Identity properties »

		/// <summary>
		/// Identity and stamp overrides map the base class's generic names onto this table's
		/// columns. They are ignored by sqlite-net so the same value is not stored twice.
		/// </summary>
		[IgnoreAttribute]
		public override Guid Id 
		{
			get
			{
				// Reading Id reads AmoSupportId directly, so the two can never disagree.
				return AmoSupportId;
			}
			set
			{
				// Setting Id changes the column that InitWith and IsSame compare when
				// _includeMedicalProperties is set.
				this.AmoSupportId = value;
			}
		}
		[IgnoreAttribute]
		public override byte[] TimeStampDatas 
		{
			get
			{
				// This returns the array itself, not a copy. Changing its bytes through
				// TimeStampDatas also changes AmoSupportTs and any instance that shares the same
				// array.
				return AmoSupportTs;
			}
			set
			{
				this.AmoSupportTs = value;
			}
		}
		[IgnoreAttribute]
		public override DateTime TimeStamp
		{
			get
			{
				// Reads the same DateTime column, milliseconds included.
				return AmoSupportDt;
			}
			set
			{
				this.AmoSupportDt = value;
			}
		}
		[IgnoreAttribute]
		public override Guid UserStamp
		{
			get
			{
				// Reads the same Guid column. Guid.Empty here is what InitWith treats as "no
				// stamp".
				return AmoSupportUs;
			}
			set
			{
				this.AmoSupportUs = value;
			}
		}
		[IgnoreAttribute]
		public override eMedicalType MedicalType
		{
			get
			{
				// A constant that identifies this record type, whatever the instance holds.
				return eMedicalType.AmoSupport;
			}
		}			
		/// <summary>
		/// Returns a constant false for this record type.
		/// </summary>
		[IgnoreAttribute]
		public override bool ContainsHealthData
		{
			get { return false; }
		}		
		#endregion
		
		#region « Method GetSecondaryEndPoint »
		/// <summary>
		/// Builds the routing code by concatenating regime, caisse and centre. It returns "" when
		/// Amo is not loaded. For regime "02", a third caisse character of "5" is replaced by "1".
		/// For example, "02" + "125" + "0001" gives "021210001". In that regime the caisse code
		/// must have at least three characters, otherwise Substring throws.
		/// </summary>
		public string GetSecondaryEndPoint() {
			// This empty value is returned unchanged when Amo is not loaded. A record with only
			// AmoId set also returns it.
			string secondaryEndPoint = ""; 
			if(this.Amo!=null)
			{
				// The three codes are read from the loaded Amo object, not looked up through
				// AmoId.
				string regime = this.Amo.RegimeCode;
				string caisse = this.Amo.CaisseCode;
				string centre = this.Amo.CentreCode;
				// Only the third character is tested. The first two characters are kept and
				// anything after the third is dropped by the rebuild.
				if (regime == "02" && caisse.Substring(2, 1) == "5"){
					caisse = caisse.Substring(0, 2) + "1";
				}
				// C# concatenation adds nothing for a null string operand, so a null part simply
				// disappears from the result.
				secondaryEndPoint = regime + caisse + centre;
			}
			// Either "" or the three codes joined with no separator.
			return secondaryEndPoint;
		}
		#endregion
	}
}
