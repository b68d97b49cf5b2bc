/*
 * Maps one SQLite coverage row for a beneficiary onto the shared mobile-object base. The row has
 * optional begin and end dates and two numeric codes, and Id and the stamp properties forward to
 * its own columns. As in VitaleBeneficiaryRuf, the copy constructor duplicates a row, InitWith
 * pulls in another row's values and reports changes, Merge resolves each business field three
 * ways, and IsSame compares. VitaleBeneficiaryId is the stored link to the parent, and the
 * navigation entry sets it alongside the unstored VitaleBeneficiary reference.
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
	[Table("VitaleCoverage")]
	public class VitaleCoverage : AlbusAirMobileObject<VitaleCoverage>
	{
		#region Albus Properties

		[Ignore]
		public override Guid Id
		{
			get { return VitaleCoverageId; }
			set { VitaleCoverageId = value; }
		}

		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return VitaleCoverageTs; }
			set { VitaleCoverageTs = value; }
		}

		[Ignore]
		public override DateTime TimeStamp
		{
			get { return VitaleCoverageDt; }
			set { VitaleCoverageDt = value; }
		}

		[Ignore]
		public override Guid UserStamp
		{
			get { return VitaleCoverageUs; }
			set { VitaleCoverageUs = value; }
		}

		[Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.VitaleCoverage; } }

		[Ignore]
		public override bool ContainsHealthData { get { return true; } }



		public VitaleCoverage()
		: base()
		{
		}


		/// <summary>
		/// Copies every column. The timestamp array reference is shared with the source rather than
		/// cloned, and is reassigned only when nullness or bytes differ.
		/// </summary>
		public VitaleCoverage(VitaleCoverage _rhs)
		: this()
		{
			VitaleCoverageId = _rhs.VitaleCoverageId;

			if ((VitaleCoverageTs == null && _rhs.VitaleCoverageTs != null)
			|| (VitaleCoverageTs != null && _rhs.VitaleCoverageTs == null))
			{
				VitaleCoverageTs = _rhs.VitaleCoverageTs;
			}
			else
			if (_rhs.VitaleCoverageTs != null && VitaleCoverageTs != null && !VitaleCoverageTs.SequenceEqual(_rhs.VitaleCoverageTs))
			{
				VitaleCoverageTs = _rhs.VitaleCoverageTs;
			}
			VitaleCoverageUs = _rhs.VitaleCoverageUs;
			VitaleCoverageDt = _rhs.VitaleCoverageDt;
			VitaleBeneficiaryId = _rhs.VitaleBeneficiaryId;
			CoverageBegin = _rhs.CoverageBegin;
			CoverageEnd = _rhs.CoverageEnd;
			AldCode = _rhs.AldCode;
			ContextCode = _rhs.ContextCode;
		}


		/// <summary>
		/// Starts from the base result and returns true when any copied value differs. Key and
		/// stamp columns are handled only when _includeMedicalProperties is set. The beneficiary
		/// link, dates and codes are always compared and copied.
		/// </summary>
		protected override bool InitWith(VitaleCoverage _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool l_HasChanges = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (VitaleCoverageId != _rhs.VitaleCoverageId)
				{
					VitaleCoverageId = _rhs.VitaleCoverageId;
					l_HasChanges = true;
				}

				if ((VitaleCoverageTs == null && _rhs.VitaleCoverageTs != null)
				|| (VitaleCoverageTs != null && _rhs.VitaleCoverageTs == null))
				{
					VitaleCoverageTs = _rhs.VitaleCoverageTs;
					// A timestamp-only difference is reported as a change only when
					// _includeTimeStampChanges is set, though the bytes are copied regardless.
					l_HasChanges |= _includeTimeStampChanges;
				}
				else
				if (_rhs.VitaleCoverageTs != null && VitaleCoverageTs != null && !VitaleCoverageTs.SequenceEqual(_rhs.VitaleCoverageTs))
				{
					VitaleCoverageTs = _rhs.VitaleCoverageTs;
					l_HasChanges |= _includeTimeStampChanges;
				}
				// A Guid.Empty user stamp on the source is ignored, so an existing user stamp
				// survives.
				if (VitaleCoverageUs != _rhs.VitaleCoverageUs && _rhs.VitaleCoverageUs != Guid.Empty)
				{
					VitaleCoverageUs = _rhs.VitaleCoverageUs;
					l_HasChanges = true;
				}
				if (VitaleCoverageDt.AddMilliseconds(-VitaleCoverageDt.Millisecond) != _rhs.VitaleCoverageDt.AddMilliseconds(-_rhs.VitaleCoverageDt.Millisecond))
				{
					VitaleCoverageDt = _rhs.VitaleCoverageDt;
					l_HasChanges = true;
				}
			}
			// The parent link is compared outside the medical block, so it follows _rhs even when
			// stamp columns are skipped.
			if (VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId)
			{
				VitaleBeneficiaryId = _rhs.VitaleBeneficiaryId;
				l_HasChanges = true;
			}
			// Each nullable date becomes null or itself with whole milliseconds dropped before
			// comparing. Two nulls are equal, and null against a value differs. 08:30:15.400
			// against 08:30:15.000 with no finer ticks compares equal, so the current value is
			// kept.
			if ((CoverageBegin.HasValue ? CoverageBegin.Value.AddMilliseconds(-CoverageBegin.Value.Millisecond) : (DateTime?) null) != (_rhs.CoverageBegin.HasValue ? _rhs.CoverageBegin.Value.AddMilliseconds(-_rhs.CoverageBegin.Value.Millisecond) : (DateTime?) null))
			{
				CoverageBegin = _rhs.CoverageBegin;
				l_HasChanges = true;
			}
			if ((CoverageEnd.HasValue ? CoverageEnd.Value.AddMilliseconds(-CoverageEnd.Value.Millisecond) : (DateTime?) null) != (_rhs.CoverageEnd.HasValue ? _rhs.CoverageEnd.Value.AddMilliseconds(-_rhs.CoverageEnd.Value.Millisecond) : (DateTime?) null))
			{
				CoverageEnd = _rhs.CoverageEnd;
				l_HasChanges = true;
			}
			if (AldCode != _rhs.AldCode)
			{
				AldCode = _rhs.AldCode;
				l_HasChanges = true;
			}
			if (ContextCode != _rhs.ContextCode)
			{
				ContextCode = _rhs.ContextCode;
				l_HasChanges = true;
			}
			
			// Requesting navigation properties always flags a change and takes the source's
			// VitaleBeneficiary reference, even when null.
			if (_includeNavigationProperties)
			{
				l_HasChanges = true;
				this.VitaleBeneficiary = _rhs.VitaleBeneficiary;
			}
			return l_HasChanges;
		}

		/// <summary>
		/// Each field is resolved on its own. The edited value is kept only when it differs from
		/// the historical value and the updated copy still matches history; otherwise the updated
		/// value is taken. For AldCode, historical 1, updated 1 and edited 5 gives 5, while
		/// historical 1, updated 3 and edited 5 gives 3. Dates here are compared to the tick, not
		/// with milliseconds dropped.
		/// </summary>
		protected override void Merge(VitaleCoverage _historycalEntity, VitaleCoverage _updatedEntity, VitaleCoverage _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			if (_historycalEntity.VitaleBeneficiaryId != _editedEntity.VitaleBeneficiaryId)
			{
				if (_historycalEntity.VitaleBeneficiaryId == _updatedEntity.VitaleBeneficiaryId)
					this.VitaleBeneficiaryId = _editedEntity.VitaleBeneficiaryId;
				else
					this.VitaleBeneficiaryId = _updatedEntity.VitaleBeneficiaryId;
			}
			else
				this.VitaleBeneficiaryId = _updatedEntity.VitaleBeneficiaryId;
			if (_historycalEntity.CoverageBegin != _editedEntity.CoverageBegin)
			{
				if (_historycalEntity.CoverageBegin == _updatedEntity.CoverageBegin)
					this.CoverageBegin = _editedEntity.CoverageBegin;
				else
					this.CoverageBegin = _updatedEntity.CoverageBegin;
			}
			else
				this.CoverageBegin = _updatedEntity.CoverageBegin;
			if (_historycalEntity.CoverageEnd != _editedEntity.CoverageEnd)
			{
				if (_historycalEntity.CoverageEnd == _updatedEntity.CoverageEnd)
					this.CoverageEnd = _editedEntity.CoverageEnd;
				else
					this.CoverageEnd = _updatedEntity.CoverageEnd;
			}
			else
				this.CoverageEnd = _updatedEntity.CoverageEnd;
			if (_historycalEntity.AldCode != _editedEntity.AldCode)
			{
				if (_historycalEntity.AldCode == _updatedEntity.AldCode)
					this.AldCode = _editedEntity.AldCode;
				else
					this.AldCode = _updatedEntity.AldCode;
			}
			else
				this.AldCode = _updatedEntity.AldCode;
			if (_historycalEntity.ContextCode != _editedEntity.ContextCode)
			{
				if (_historycalEntity.ContextCode == _updatedEntity.ContextCode)
					this.ContextCode = _editedEntity.ContextCode;
				else
					this.ContextCode = _updatedEntity.ContextCode;
			}
			else
				this.ContextCode = _updatedEntity.ContextCode;
		}

		/// <summary>
		/// Returns false at the first difference in the base check, the stamp columns (when
		/// requested), the parent link, the dates with milliseconds dropped, or the codes. A
		/// Guid.Empty user stamp on _rhs counts as different here, though InitWith would not copy
		/// it.
		/// </summary>
		public override bool IsSame(VitaleCoverage _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (VitaleCoverageId != _rhs.VitaleCoverageId)
					return false;

				if ((VitaleCoverageTs == null && _rhs.VitaleCoverageTs != null)
				|| (VitaleCoverageTs != null && _rhs.VitaleCoverageTs == null)
				|| (VitaleCoverageTs != null && _rhs.VitaleCoverageTs != null && !VitaleCoverageTs.SequenceEqual(_rhs.VitaleCoverageTs)))
					return false;
				if (VitaleCoverageUs != _rhs.VitaleCoverageUs)
					return false;
				if (VitaleCoverageDt.AddMilliseconds(-VitaleCoverageDt.Millisecond) != _rhs.VitaleCoverageDt.AddMilliseconds(-_rhs.VitaleCoverageDt.Millisecond))
					return false;
			}
			if (VitaleBeneficiaryId != _rhs.VitaleBeneficiaryId)
				return false;
			if ((CoverageBegin.HasValue ? CoverageBegin.Value.AddMilliseconds(-CoverageBegin.Value.Millisecond) : (DateTime?) null) != (_rhs.CoverageBegin.HasValue ? _rhs.CoverageBegin.Value.AddMilliseconds(-_rhs.CoverageBegin.Value.Millisecond) : (DateTime?) null))
				return false;
			if ((CoverageEnd.HasValue ? CoverageEnd.Value.AddMilliseconds(-CoverageEnd.Value.Millisecond) : (DateTime?) null) != (_rhs.CoverageEnd.HasValue ? _rhs.CoverageEnd.Value.AddMilliseconds(-_rhs.CoverageEnd.Value.Millisecond) : (DateTime?) null))
				return false;
			if (AldCode != _rhs.AldCode)
				return false;
			if (ContextCode != _rhs.ContextCode)
				return false;
			
			return true;
		}

		#endregion


		public Guid VitaleCoverageId { get; set; }
		public byte[] VitaleCoverageTs { get; set; }
		public Guid VitaleCoverageUs { get; set; }
		public DateTime VitaleCoverageDt { get; set; }
		/// <summary>
		/// Stored key of the parent beneficiary, written by the navigation entry's id callback and
		/// copied by InitWith and Merge.
		/// </summary>
		public Guid VitaleBeneficiaryId { get; set; }
		/// <summary>
		/// Either bound may be null, and two nulls count as equal in InitWith, IsSame and Merge.
		/// </summary>
		public DateTime? CoverageBegin { get; set; }
		public DateTime? CoverageEnd { get; set; }
		public Int16 AldCode { get; set; }
		public Int32 ContextCode { get; set; }

		[Ignore]
		public VitaleBeneficiary VitaleBeneficiary { get; set; }


		/// <summary>
		/// No child collections belong to a coverage row, so the list is empty.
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
		/// The single entry casts the loaded entity to VitaleBeneficiary, returns the current
		/// reference, and writes the parent id into VitaleBeneficiaryId.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				var navigationProperties = new List<NavigationProperty>
				{
					new NavigationProperty(e => VitaleBeneficiary = (VitaleBeneficiary)e, () => VitaleBeneficiary, id => VitaleBeneficiaryId = id)				};

				return navigationProperties;
			}
		}

	}
}
