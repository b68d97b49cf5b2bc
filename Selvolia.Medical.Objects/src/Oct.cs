/*
 * Defines a sqlite-net mapped entity holding contact strings, recipient fields and three service
 * flags, plus a set of OctSubscription children. It supplies the per-field copy, change-tracked
 * update, three-way merge and equality logic that its generic base class reaches through
 * overrides. InitWith copies fields from another instance and reports whether anything changed.
 * Merge reconciles a local edit against a newer copy using a common ancestor, and IsSame compares
 * two instances. Each calls its base version first and then handles this class's own fields;
 * identity and stamp fields are touched only when the medical-properties flag is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;
using SQLite;
using Selvolia.Data.Entity;
using Portable;
using Selvolia.Dmp.Client;
using Selvolia.Medical.WebApp.Services.Mobile;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Mapped to the sqlite table named Oct.
	/// </summary>
	[Table("Oct")]
	public class Oct : AlbusAirMobileObject<Oct>
	{
		/// <summary>
		/// The base stamp properties are marked Ignore and read and write the Oct-prefixed
		/// properties, so sqlite-net stores each value once, in those columns.
		/// </summary>
		[Ignore] public override Guid Id { get { return OctId; } set { OctId = value; } }
		[Ignore] public override byte[] TimeStampDatas { get { return OctTs; } set { OctTs = value; } }
		[Ignore] public override DateTime TimeStamp { get { return OctDt; } set { OctDt = value; } }
		[Ignore] public override Guid UserStamp { get { return OctUs; } set { OctUs = value; } }
		/// <summary>
		/// Fixed for this type and not stored; ContainsHealthData is always false here.
		/// </summary>
		[Ignore] public override eMedicalType MedicalType { get { return eMedicalType.Oct; } }
		[Ignore] public override bool ContainsHealthData { get { return false; } }

		/// <summary>
		/// Starts every string as empty rather than null and the subscription set as an empty
		/// HashSet, so a new instance has a usable collection before any InitWith call.
		/// </summary>
		public Oct()
		{
			Name = "";
			Email = "";
			ApplicationCode = "";
			RecipientType = "";
			RecipientIdentifier = "";
			OctSubscriptions = new System.Collections.Generic.HashSet<OctSubscription>();
		}

		/// <summary>
		/// Copies the stamps and scalar fields from another instance; OctSubscriptions stays the
		/// empty set created by this().
		/// </summary>
		public Oct(Oct _rhs)
			: this()
		{
			OctId = _rhs.OctId;
			// Because this() leaves OctTs null, this branch takes any non-null source array; the
			// reference is shared, not cloned, so both objects see the same bytes.
			if ((OctTs == null && _rhs.OctTs != null) || (OctTs != null && _rhs.OctTs == null))
			{
				OctTs = _rhs.OctTs;
			}
			else if ((_rhs.OctTs != null) && (OctTs != null))
			{
				if (!OctTs.SequenceEqual(_rhs.OctTs))
				{
					OctTs = _rhs.OctTs;
				}
			}
			OctUs = _rhs.OctUs;
			OctDt = _rhs.OctDt;
			Name = _rhs.Name;
			Email = _rhs.Email;
			ApplicationCode = _rhs.ApplicationCode;
			FlowSeparationService = _rhs.FlowSeparationService;
			ExtendedModeService = _rhs.ExtendedModeService;
			UniqueFileService = _rhs.UniqueFileService;
			RecipientType = _rhs.RecipientType;
			RecipientIdentifier = _rhs.RecipientIdentifier;
		}

		/// <summary>
		/// Returns true when any field was changed. Identity and stamp fields move only when
		/// _includeMedicalProperties is set; the scalar fields below are always compared and
		/// copied.
		/// </summary>
		protected override bool InitWith(Oct _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (OctId != _rhs.OctId)
				{
					OctId = _rhs.OctId;
					result = true;
				}
				if ((OctTs == null && _rhs.OctTs != null) || (OctTs != null && _rhs.OctTs == null))
				{
					OctTs = _rhs.OctTs;
					// The bytes are copied either way, but a timestamp change alone makes the
					// result true only when _includeTimeStampChanges is set.
					result |= _includeTimeStampChanges;
				}
				else if ((_rhs.OctTs != null) && (OctTs != null))
				{
					if (!OctTs.SequenceEqual(_rhs.OctTs))
					{
						OctTs = _rhs.OctTs;
						result |= _includeTimeStampChanges;
					}
				}
				// An empty user stamp in the source is never copied, so an incoming Guid.Empty
				// cannot erase a known one.
				if (OctUs != _rhs.OctUs && _rhs.OctUs != Guid.Empty)
				{
					OctUs = _rhs.OctUs;
					result = true;
				}
				// Both times have their millisecond part subtracted before comparing, so
				// 10:00:05.120 and 10:00:05.870 count as equal and OctDt is left alone; ticks
				// finer than one millisecond are not removed and still take part.
				if (OctDt.AddMilliseconds(-OctDt.Millisecond) != _rhs.OctDt.AddMilliseconds(-_rhs.OctDt.Millisecond))
				{
					OctDt = _rhs.OctDt;
					result = true;
				}
			}
			if (Name != _rhs.Name)
			{
				Name = _rhs.Name;
				result = true;
			}
			if (Email != _rhs.Email)
			{
				Email = _rhs.Email;
				result = true;
			}
			if (ApplicationCode != _rhs.ApplicationCode)
			{
				ApplicationCode = _rhs.ApplicationCode;
				result = true;
			}
			if (FlowSeparationService != _rhs.FlowSeparationService)
			{
				FlowSeparationService = _rhs.FlowSeparationService;
				result = true;
			}
			if (ExtendedModeService != _rhs.ExtendedModeService)
			{
				ExtendedModeService = _rhs.ExtendedModeService;
				result = true;
			}
			if (UniqueFileService != _rhs.UniqueFileService)
			{
				UniqueFileService = _rhs.UniqueFileService;
				result = true;
			}
			if (RecipientType != _rhs.RecipientType)
			{
				RecipientType = _rhs.RecipientType;
				result = true;
			}
			if (RecipientIdentifier != _rhs.RecipientIdentifier)
			{
				RecipientIdentifier = _rhs.RecipientIdentifier;
				result = true;
			}

			// With navigation properties the result is always true, and the collection reference
			// of _rhs is adopted rather than its items copied.
			if (_includeNavigationProperties)
			{
				result = true;
				OctSubscriptions = _rhs.OctSubscriptions;
			}
			return result;
		}

		/// <summary>
		/// Three-way merge per field: when the edited copy changed a field from the historical one
		/// and the updated copy did not, the edit is kept; in every other case the updated value
		/// wins. For Name with historical A, edited B, updated A the result is B; with updated C it
		/// is C.
		/// </summary>
		protected override void Merge(Oct _historycalEntity, Oct _updatedEntity, Oct _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			if (_historycalEntity.Name != _editedEntity.Name)
			{
				if (_historycalEntity.Name == _updatedEntity.Name)
					Name = _editedEntity.Name;
				else
					Name = _updatedEntity.Name;
			}
			else
			{
				Name = _updatedEntity.Name;
			}
			if (_historycalEntity.Email != _editedEntity.Email)
			{
				if (_historycalEntity.Email == _updatedEntity.Email)
					Email = _editedEntity.Email;
				else
					Email = _updatedEntity.Email;
			}
			else
			{
				Email = _updatedEntity.Email;
			}
			if (_historycalEntity.ApplicationCode != _editedEntity.ApplicationCode)
			{
				if (_historycalEntity.ApplicationCode == _updatedEntity.ApplicationCode)
					ApplicationCode = _editedEntity.ApplicationCode;
				else
					ApplicationCode = _updatedEntity.ApplicationCode;
			}
			else
			{
				ApplicationCode = _updatedEntity.ApplicationCode;
			}
			if (_historycalEntity.FlowSeparationService != _editedEntity.FlowSeparationService)
			{
				if (_historycalEntity.FlowSeparationService == _updatedEntity.FlowSeparationService)
					FlowSeparationService = _editedEntity.FlowSeparationService;
				else
					FlowSeparationService = _updatedEntity.FlowSeparationService;
			}
			else
			{
				FlowSeparationService = _updatedEntity.FlowSeparationService;
			}
			if (_historycalEntity.ExtendedModeService != _editedEntity.ExtendedModeService)
			{
				if (_historycalEntity.ExtendedModeService == _updatedEntity.ExtendedModeService)
					ExtendedModeService = _editedEntity.ExtendedModeService;
				else
					ExtendedModeService = _updatedEntity.ExtendedModeService;
			}
			else
			{
				ExtendedModeService = _updatedEntity.ExtendedModeService;
			}
			if (_historycalEntity.UniqueFileService != _editedEntity.UniqueFileService)
			{
				if (_historycalEntity.UniqueFileService == _updatedEntity.UniqueFileService)
					UniqueFileService = _editedEntity.UniqueFileService;
				else
					UniqueFileService = _updatedEntity.UniqueFileService;
			}
			else
			{
				UniqueFileService = _updatedEntity.UniqueFileService;
			}
			if (_historycalEntity.RecipientType != _editedEntity.RecipientType)
			{
				if (_historycalEntity.RecipientType == _updatedEntity.RecipientType)
					RecipientType = _editedEntity.RecipientType;
				else
					RecipientType = _updatedEntity.RecipientType;
			}
			else
			{
				RecipientType = _updatedEntity.RecipientType;
			}
			if (_historycalEntity.RecipientIdentifier != _editedEntity.RecipientIdentifier)
			{
				if (_historycalEntity.RecipientIdentifier == _updatedEntity.RecipientIdentifier)
					RecipientIdentifier = _editedEntity.RecipientIdentifier;
				else
					RecipientIdentifier = _updatedEntity.RecipientIdentifier;
			}
			else
			{
				RecipientIdentifier = _updatedEntity.RecipientIdentifier;
			}
		}

		/// <summary>
		/// Mirrors the checks in InitWith but returns false at the first difference. Unlike
		/// InitWith, user stamps are compared even when one is Guid.Empty, and timestamp bytes
		/// always count.
		/// </summary>
		public override bool IsSame(Oct _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;
			if (_includeMedicalProperties)
			{
				if (OctId != _rhs.OctId)
					return false;
				// Two null arrays match, null against non-null fails, and two arrays must hold the
				// same bytes in the same order.
				if ((OctTs == null && _rhs.OctTs != null) || (OctTs != null && _rhs.OctTs == null) || ((_rhs.OctTs != null) && (OctTs != null) && !OctTs.SequenceEqual(_rhs.OctTs)))
					return false;
				if (OctUs != _rhs.OctUs)
					return false;
				if (OctDt.AddMilliseconds(-OctDt.Millisecond) != _rhs.OctDt.AddMilliseconds(-_rhs.OctDt.Millisecond))
					return false;
			}
			// The string operator compares ordinally, so a difference only in letter case makes
			// the objects differ.
			if (Name != _rhs.Name) return false;
			if (Email != _rhs.Email) return false;
			if (ApplicationCode != _rhs.ApplicationCode) return false;
			if (FlowSeparationService != _rhs.FlowSeparationService) return false;
			if (ExtendedModeService != _rhs.ExtendedModeService) return false;
			if (UniqueFileService != _rhs.UniqueFileService) return false;
			if (RecipientType != _rhs.RecipientType) return false;
			if (RecipientIdentifier != _rhs.RecipientIdentifier) return false;
			return true;
		}

		public Guid OctId { get; set; }
		public byte[] OctTs { get; set; }
		public Guid OctUs { get; set; }
		public DateTime OctDt { get; set; }
		/// <summary>
		/// Keeps an empty string as empty instead of null wherever this DataAnnotations setting is
		/// honoured; the same holds for the other string fields.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Name { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Email { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ApplicationCode { get; set; }
		public bool FlowSeparationService { get; set; }
		public bool ExtendedModeService { get; set; }
		public bool UniqueFileService { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string RecipientType { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string RecipientIdentifier { get; set; }
		/// <summary>
		/// Ignored by sqlite-net, so it is not stored in the Oct table; the private setter leaves
		/// only the constructor and InitWith able to replace it.
		/// </summary>
		[Ignore] public ICollection<OctSubscription> OctSubscriptions { get; private set; }

		/// <summary>
		/// Lists OctSubscriptions as the only child collection for the base class; a new list is
		/// built on each read.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new List<IEnumerable<IStructuredEntity>>(new[] { OctSubscriptions }); } }
		/// <summary>
		/// No single-object navigation properties: the list is always empty.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties { get { return new List<NavigationProperty>(new NavigationProperty[] { }); } }
	}
}
