/*
 * Maps one SQLite row holding a beneficiary's RUF data string onto the shared mobile-object base,
 * with Id, TimeStampDatas, TimeStamp and UserStamp forwarding to the row's own columns. The copy
 * constructor duplicates a row. InitWith pulls another row's values into this one and reports
 * whether anything changed. Merge resolves the data string three ways, and IsSame compares rows.
 * VitaleBeneficiary is not stored and is linked through NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using Selvolia.Web.Entity;
using SQLite;

namespace Selvolia.Medical.Objects
{
	[Table("VitaleBeneficiaryRuf")]
	public class VitaleBeneficiaryRuf : AlbusAirMobileObject<VitaleBeneficiaryRuf>
	{
		#region Albus Properties

		[Ignore]
		public override Guid Id
		{
			get { return VitaleBeneficiaryRufId; }
			set { VitaleBeneficiaryRufId = value; }
		}

		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return VitaleBeneficiaryRufTs; }
			set { VitaleBeneficiaryRufTs = value; }
		}

		[Ignore]
		public override DateTime TimeStamp
		{
			get { return VitaleBeneficiaryRufDt; }
			set { VitaleBeneficiaryRufDt = value; }
		}

		[Ignore]
		public override Guid UserStamp
		{
			get { return VitaleBeneficiaryRufUs; }
			set { VitaleBeneficiaryRufUs = value; }
		}

		[Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.VitaleBeneficiaryRuf; } }

		[Ignore]
		public override bool ContainsHealthData { get { return true; } }



		public VitaleBeneficiaryRuf()
		: base()
		{
			// Starts the data as an empty string rather than null, in line with the DisplayFormat
			// setting that keeps empty strings from turning into null.
			BeneficiaryRufData = "";
		}


		public VitaleBeneficiaryRuf(VitaleBeneficiaryRuf _rhs)
		: this()
		{
			VitaleBeneficiaryRufId = _rhs.VitaleBeneficiaryRufId;

			// The timestamp is reassigned only when exactly one side is null or the bytes differ.
			// The array reference is shared with the source, not cloned.
			if ((VitaleBeneficiaryRufTs == null && _rhs.VitaleBeneficiaryRufTs != null)
			|| (VitaleBeneficiaryRufTs != null && _rhs.VitaleBeneficiaryRufTs == null))
			{
				VitaleBeneficiaryRufTs = _rhs.VitaleBeneficiaryRufTs;
			}
			else
			if (_rhs.VitaleBeneficiaryRufTs != null && VitaleBeneficiaryRufTs != null && !VitaleBeneficiaryRufTs.SequenceEqual(_rhs.VitaleBeneficiaryRufTs))
			{
				VitaleBeneficiaryRufTs = _rhs.VitaleBeneficiaryRufTs;
			}
			VitaleBeneficiaryRufUs = _rhs.VitaleBeneficiaryRufUs;
			VitaleBeneficiaryRufDt = _rhs.VitaleBeneficiaryRufDt;
			BeneficiaryRufData = _rhs.BeneficiaryRufData;
		}


		/// <summary>
		/// Starts from the base result and sets it to true when any value copied from _rhs differs.
		/// The key and stamp columns are checked only when _includeMedicalProperties is set. The
		/// data string is always compared and copied.
		/// </summary>
		protected override bool InitWith(VitaleBeneficiaryRuf _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool l_HasChanges = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (VitaleBeneficiaryRufId != _rhs.VitaleBeneficiaryRufId)
				{
					VitaleBeneficiaryRufId = _rhs.VitaleBeneficiaryRufId;
					l_HasChanges = true;
				}

				if ((VitaleBeneficiaryRufTs == null && _rhs.VitaleBeneficiaryRufTs != null)
				|| (VitaleBeneficiaryRufTs != null && _rhs.VitaleBeneficiaryRufTs == null))
				{
					VitaleBeneficiaryRufTs = _rhs.VitaleBeneficiaryRufTs;
					// The bytes are copied either way, but a timestamp-only difference counts as a
					// change only when _includeTimeStampChanges is set.
					l_HasChanges |= _includeTimeStampChanges;
				}
				else
				if (_rhs.VitaleBeneficiaryRufTs != null && VitaleBeneficiaryRufTs != null && !VitaleBeneficiaryRufTs.SequenceEqual(_rhs.VitaleBeneficiaryRufTs))
				{
					VitaleBeneficiaryRufTs = _rhs.VitaleBeneficiaryRufTs;
					l_HasChanges |= _includeTimeStampChanges;
				}
				// A Guid.Empty user stamp on the source never overwrites the current one.
				if (VitaleBeneficiaryRufUs != _rhs.VitaleBeneficiaryRufUs && _rhs.VitaleBeneficiaryRufUs != Guid.Empty)
				{
					VitaleBeneficiaryRufUs = _rhs.VitaleBeneficiaryRufUs;
					l_HasChanges = true;
				}
				// Whole milliseconds are dropped before comparing, so 10:00:00.250 and
				// 10:00:00.900 with no finer ticks compare equal and nothing is copied.
				if (VitaleBeneficiaryRufDt.AddMilliseconds(-VitaleBeneficiaryRufDt.Millisecond) != _rhs.VitaleBeneficiaryRufDt.AddMilliseconds(-_rhs.VitaleBeneficiaryRufDt.Millisecond))
				{
					VitaleBeneficiaryRufDt = _rhs.VitaleBeneficiaryRufDt;
					l_HasChanges = true;
				}
			}
			if (BeneficiaryRufData != _rhs.BeneficiaryRufData)
			{
				BeneficiaryRufData = _rhs.BeneficiaryRufData;
				l_HasChanges = true;
			}
			
			
			// Asking for navigation properties always reports a change and takes the source's
			// reference, even if it is the same object or null.
			if (_includeNavigationProperties)
			{
				l_HasChanges = true;
				this.VitaleBeneficiary = _rhs.VitaleBeneficiary;
			}
			return l_HasChanges;
		}

		/// <summary>
		/// The edited value is kept only when it differs from the historical value and the updated
		/// copy still matches history. Otherwise the updated value wins. For example, historical
		/// "A", updated "A" and edited "B" gives "B", while updated "C" with edited "B" gives "C".
		/// </summary>
		protected override void Merge(VitaleBeneficiaryRuf _historycalEntity, VitaleBeneficiaryRuf _updatedEntity, VitaleBeneficiaryRuf _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			if (_historycalEntity.BeneficiaryRufData != _editedEntity.BeneficiaryRufData)
			{
				if (_historycalEntity.BeneficiaryRufData == _updatedEntity.BeneficiaryRufData)
					this.BeneficiaryRufData = _editedEntity.BeneficiaryRufData;
				else
					this.BeneficiaryRufData = _updatedEntity.BeneficiaryRufData;
			}
			else
				this.BeneficiaryRufData = _updatedEntity.BeneficiaryRufData;
		}

		/// <summary>
		/// Returns false at the first difference. Unlike InitWith, an empty user stamp on _rhs
		/// still counts as a difference.
		/// </summary>
		public override bool IsSame(VitaleBeneficiaryRuf _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (VitaleBeneficiaryRufId != _rhs.VitaleBeneficiaryRufId)
					return false;

				if ((VitaleBeneficiaryRufTs == null && _rhs.VitaleBeneficiaryRufTs != null)
				|| (VitaleBeneficiaryRufTs != null && _rhs.VitaleBeneficiaryRufTs == null)
				|| (VitaleBeneficiaryRufTs != null && _rhs.VitaleBeneficiaryRufTs != null && !VitaleBeneficiaryRufTs.SequenceEqual(_rhs.VitaleBeneficiaryRufTs)))
					return false;
				if (VitaleBeneficiaryRufUs != _rhs.VitaleBeneficiaryRufUs)
					return false;
				if (VitaleBeneficiaryRufDt.AddMilliseconds(-VitaleBeneficiaryRufDt.Millisecond) != _rhs.VitaleBeneficiaryRufDt.AddMilliseconds(-_rhs.VitaleBeneficiaryRufDt.Millisecond))
					return false;
			}
			if (BeneficiaryRufData != _rhs.BeneficiaryRufData)
				return false;
			
			return true;
		}

		#endregion


		public Guid VitaleBeneficiaryRufId { get; set; }
		public byte[] VitaleBeneficiaryRufTs { get; set; }
		public Guid VitaleBeneficiaryRufUs { get; set; }
		public DateTime VitaleBeneficiaryRufDt { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string BeneficiaryRufData { get; set; }

		[Ignore]
		public VitaleBeneficiary VitaleBeneficiary { get; set; }


		/// <summary>
		/// This entity has no child collections, so the list is empty.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				var navigationCollections = new List<IEnumerable<IStructuredEntity>>
				{
				};
				
				return navigationCollections;
			}
		}

		/// <summary>
		/// The single entry casts the loaded entity to VitaleBeneficiary, and its id callback
		/// writes into VitaleBeneficiaryRufId, this row's own key.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				var navigationProperties = new List<NavigationProperty>
				{
					new NavigationProperty(e => VitaleBeneficiary = (VitaleBeneficiary)e, () => VitaleBeneficiary, id => VitaleBeneficiaryRufId = id)				};

				return navigationProperties;
			}
		}

	}
}
