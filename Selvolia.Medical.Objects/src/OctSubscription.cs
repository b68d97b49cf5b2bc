/*
 * Defines a sqlite-net mapped link entity that ties one Oct to Hp and BalSv by Guid and carries
 * its own three service flags. Its copy constructor, InitWith, Merge and IsSame follow the same
 * per-field rules as Oct. InitWith copies from another instance and reports any change, Merge
 * keeps a local edit only when the newer copy left that field unchanged, and IsSame stops at the
 * first difference. It exposes no child collections, but three navigation properties, each tying
 * an object reference to its Id field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	[Table("OctSubscription")]
	public class OctSubscription : AlbusAirMobileObject<OctSubscription>
	{
		/// <summary>
		/// The base stamp properties are Ignore'd and redirected to the OctSubscription-prefixed
		/// columns, so each value is stored once.
		/// </summary>
		[Ignore] public override Guid Id { get { return OctSubscriptionId; } set { OctSubscriptionId = value; } }
		[Ignore] public override byte[] TimeStampDatas { get { return OctSubscriptionTs; } set { OctSubscriptionTs = value; } }
		[Ignore] public override DateTime TimeStamp { get { return OctSubscriptionDt; } set { OctSubscriptionDt = value; } }
		[Ignore] public override Guid UserStamp { get { return OctSubscriptionUs; } set { OctSubscriptionUs = value; } }
		[Ignore] public override eMedicalType MedicalType { get { return eMedicalType.OctSubscription; } }
		[Ignore] public override bool ContainsHealthData { get { return false; } }

		public OctSubscription()
		{
		}

		/// <summary>
		/// Copies the stamps, ids and flags; the BalSv, Hp and Oct references are not copied and
		/// stay null.
		/// </summary>
		public OctSubscription(OctSubscription _rhs)
			: this()
		{
			OctSubscriptionId = _rhs.OctSubscriptionId;
			// After this() the timestamp is null, so any non-null source array is taken here by
			// reference.
			if ((OctSubscriptionTs == null && _rhs.OctSubscriptionTs != null) || (OctSubscriptionTs != null && _rhs.OctSubscriptionTs == null))
			{
				OctSubscriptionTs = _rhs.OctSubscriptionTs;
			}
			else if ((_rhs.OctSubscriptionTs != null) && (OctSubscriptionTs != null))
			{
				if (!OctSubscriptionTs.SequenceEqual(_rhs.OctSubscriptionTs))
				{
					OctSubscriptionTs = _rhs.OctSubscriptionTs;
				}
			}
			OctSubscriptionUs = _rhs.OctSubscriptionUs;
			OctSubscriptionDt = _rhs.OctSubscriptionDt;
			OctId = _rhs.OctId;
			HpId = _rhs.HpId;
			SubscriptionFlowSeparationService = _rhs.SubscriptionFlowSeparationService;
			SubscriptionExtendedModeService = _rhs.SubscriptionExtendedModeService;
			SubscriptionUniqueFileService = _rhs.SubscriptionUniqueFileService;
			BalSvId = _rhs.BalSvId;
		}

		/// <summary>
		/// Returns true on any change. Stamp fields are handled only under
		/// _includeMedicalProperties, and timestamp bytes count toward the result only with
		/// _includeTimeStampChanges.
		/// </summary>
		protected override bool InitWith(OctSubscription _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (OctSubscriptionId != _rhs.OctSubscriptionId)
				{
					OctSubscriptionId = _rhs.OctSubscriptionId;
					result = true;
				}
				if ((OctSubscriptionTs == null && _rhs.OctSubscriptionTs != null) || (OctSubscriptionTs != null && _rhs.OctSubscriptionTs == null))
				{
					OctSubscriptionTs = _rhs.OctSubscriptionTs;
					result |= _includeTimeStampChanges;
				}
				else if ((_rhs.OctSubscriptionTs != null) && (OctSubscriptionTs != null))
				{
					if (!OctSubscriptionTs.SequenceEqual(_rhs.OctSubscriptionTs))
					{
						OctSubscriptionTs = _rhs.OctSubscriptionTs;
						result |= _includeTimeStampChanges;
					}
				}
				// An incoming Guid.Empty user stamp is skipped, so it never overwrites a set one.
				if (OctSubscriptionUs != _rhs.OctSubscriptionUs && _rhs.OctSubscriptionUs != Guid.Empty)
				{
					OctSubscriptionUs = _rhs.OctSubscriptionUs;
					result = true;
				}
				// Millisecond parts are subtracted before comparing: 08:30:00.400 and 08:30:00.999
				// match and nothing is copied, while sub-millisecond ticks still take part.
				if (OctSubscriptionDt.AddMilliseconds(-OctSubscriptionDt.Millisecond) != _rhs.OctSubscriptionDt.AddMilliseconds(-_rhs.OctSubscriptionDt.Millisecond))
				{
					OctSubscriptionDt = _rhs.OctSubscriptionDt;
					result = true;
				}
			}
			// The Id fields are copied apart from the object references, so OctId can change here
			// while Oct keeps its earlier object unless navigation properties are included.
			if (OctId != _rhs.OctId)
			{
				OctId = _rhs.OctId;
				result = true;
			}
			if (HpId != _rhs.HpId)
			{
				HpId = _rhs.HpId;
				result = true;
			}
			if (SubscriptionFlowSeparationService != _rhs.SubscriptionFlowSeparationService)
			{
				SubscriptionFlowSeparationService = _rhs.SubscriptionFlowSeparationService;
				result = true;
			}
			if (SubscriptionExtendedModeService != _rhs.SubscriptionExtendedModeService)
			{
				SubscriptionExtendedModeService = _rhs.SubscriptionExtendedModeService;
				result = true;
			}
			if (SubscriptionUniqueFileService != _rhs.SubscriptionUniqueFileService)
			{
				SubscriptionUniqueFileService = _rhs.SubscriptionUniqueFileService;
				result = true;
			}
			if (BalSvId != _rhs.BalSvId)
			{
				BalSvId = _rhs.BalSvId;
				result = true;
			}

			// Including navigation properties forces a true result and copies the three object
			// references from _rhs as they are.
			if (_includeNavigationProperties)
			{
				result = true;
				BalSv = _rhs.BalSv;
				Hp = _rhs.Hp;
				Oct = _rhs.Oct;
			}
			return result;
		}

		/// <summary>
		/// An edited value that differs from the historical one is kept only if the updated copy
		/// still holds the historical value; otherwise the updated value is taken. For HpId with
		/// historical X, edited Y, updated X the result is Y; with updated Z it is Z; with edited X
		/// it is the updated value.
		/// </summary>
		protected override void Merge(OctSubscription _historycalEntity, OctSubscription _updatedEntity, OctSubscription _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			if (_historycalEntity.OctId != _editedEntity.OctId)
			{
				if (_historycalEntity.OctId == _updatedEntity.OctId)
					OctId = _editedEntity.OctId;
				else
					OctId = _updatedEntity.OctId;
			}
			else
			{
				OctId = _updatedEntity.OctId;
			}
			if (_historycalEntity.HpId != _editedEntity.HpId)
			{
				if (_historycalEntity.HpId == _updatedEntity.HpId)
					HpId = _editedEntity.HpId;
				else
					HpId = _updatedEntity.HpId;
			}
			else
			{
				HpId = _updatedEntity.HpId;
			}
			if (_historycalEntity.SubscriptionFlowSeparationService != _editedEntity.SubscriptionFlowSeparationService)
			{
				if (_historycalEntity.SubscriptionFlowSeparationService == _updatedEntity.SubscriptionFlowSeparationService)
					SubscriptionFlowSeparationService = _editedEntity.SubscriptionFlowSeparationService;
				else
					SubscriptionFlowSeparationService = _updatedEntity.SubscriptionFlowSeparationService;
			}
			else
			{
				SubscriptionFlowSeparationService = _updatedEntity.SubscriptionFlowSeparationService;
			}
			if (_historycalEntity.SubscriptionExtendedModeService != _editedEntity.SubscriptionExtendedModeService)
			{
				if (_historycalEntity.SubscriptionExtendedModeService == _updatedEntity.SubscriptionExtendedModeService)
					SubscriptionExtendedModeService = _editedEntity.SubscriptionExtendedModeService;
				else
					SubscriptionExtendedModeService = _updatedEntity.SubscriptionExtendedModeService;
			}
			else
			{
				SubscriptionExtendedModeService = _updatedEntity.SubscriptionExtendedModeService;
			}
			if (_historycalEntity.SubscriptionUniqueFileService != _editedEntity.SubscriptionUniqueFileService)
			{
				if (_historycalEntity.SubscriptionUniqueFileService == _updatedEntity.SubscriptionUniqueFileService)
					SubscriptionUniqueFileService = _editedEntity.SubscriptionUniqueFileService;
				else
					SubscriptionUniqueFileService = _updatedEntity.SubscriptionUniqueFileService;
			}
			else
			{
				SubscriptionUniqueFileService = _updatedEntity.SubscriptionUniqueFileService;
			}
			if (_historycalEntity.BalSvId != _editedEntity.BalSvId)
			{
				if (_historycalEntity.BalSvId == _updatedEntity.BalSvId)
					BalSvId = _editedEntity.BalSvId;
				else
					BalSvId = _updatedEntity.BalSvId;
			}
			else
			{
				BalSvId = _updatedEntity.BalSvId;
			}
		}

		/// <summary>
		/// Returns false at the first mismatch; unlike InitWith, user stamps are compared strictly
		/// here, Guid.Empty included.
		/// </summary>
		public override bool IsSame(OctSubscription _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;
			if (_includeMedicalProperties)
			{
				if (OctSubscriptionId != _rhs.OctSubscriptionId)
					return false;
				// Null against null matches, null against an array fails, and two arrays must hold
				// the same bytes in order.
				if ((OctSubscriptionTs == null && _rhs.OctSubscriptionTs != null) || (OctSubscriptionTs != null && _rhs.OctSubscriptionTs == null) || ((_rhs.OctSubscriptionTs != null) && (OctSubscriptionTs != null) && !OctSubscriptionTs.SequenceEqual(_rhs.OctSubscriptionTs)))
					return false;
				if (OctSubscriptionUs != _rhs.OctSubscriptionUs)
					return false;
				if (OctSubscriptionDt.AddMilliseconds(-OctSubscriptionDt.Millisecond) != _rhs.OctSubscriptionDt.AddMilliseconds(-_rhs.OctSubscriptionDt.Millisecond))
					return false;
			}
			if (OctId != _rhs.OctId) return false;
			if (HpId != _rhs.HpId) return false;
			if (SubscriptionFlowSeparationService != _rhs.SubscriptionFlowSeparationService) return false;
			if (SubscriptionExtendedModeService != _rhs.SubscriptionExtendedModeService) return false;
			if (SubscriptionUniqueFileService != _rhs.SubscriptionUniqueFileService) return false;
			if (BalSvId != _rhs.BalSvId) return false;
			return true;
		}

		public Guid OctSubscriptionId { get; set; }
		public byte[] OctSubscriptionTs { get; set; }
		public Guid OctSubscriptionUs { get; set; }
		public DateTime OctSubscriptionDt { get; set; }
		public Guid OctId { get; set; }
		public Guid HpId { get; set; }
		public bool SubscriptionFlowSeparationService { get; set; }
		public bool SubscriptionExtendedModeService { get; set; }
		public bool SubscriptionUniqueFileService { get; set; }
		public Guid BalSvId { get; set; }
		/// <summary>
		/// Object references are ignored by sqlite-net; only the Guid Id fields above are stored.
		/// </summary>
		[Ignore] public BalSv BalSv { get; set; }
		[Ignore] public Hp Hp { get; set; }
		[Ignore] public Oct Oct { get; set; }
		/// <summary>
		/// No child collections: the list is always empty.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new List<IEnumerable<IStructuredEntity>>(new IEnumerable<IStructuredEntity>[] { }); } }
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// Each entry pairs a setter that casts the incoming object to the property's type,
				// a getter, and a setter for the matching Id field; an object of another type
				// makes the cast throw InvalidCastException.
				return new List<NavigationProperty>(new[]
					{
						new NavigationProperty(v => BalSv = (BalSv) v, () => BalSv, id => BalSvId = id),
						new NavigationProperty(v => Hp = (Hp) v, () => Hp, id => HpId = id),
						new NavigationProperty(v => Oct = (Oct) v, () => Oct, id => OctId = id)
					});
			}
		}
	}
}
