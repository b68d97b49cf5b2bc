/*
 * Maps one SQLite table row that attaches an interval rule, made of a type, a day count, a weekday
 * and a date, to a Treatment. The base class's stamp properties forward to the prefixed columns.
 * InitWith copies from another instance and reports change, IsSame compares by the same rules, and
 * Merge resolves three copies field by field. The only navigation link is the Treatment reference;
 * the type exposes no child collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Selvolia.Data.Entity;

using SQLite;

namespace Selvolia.Medical.Objects
{
	[Table("TreatmentInterval")]
	public class TreatmentInterval : AlbusAirMobileObject<TreatmentInterval>
	{
		#region IObject

		/// <summary>
		/// [Ignore] avoids a duplicate column; the value lives in TreatmentIntervalId, and the next
		/// three overrides alias their own columns the same way.
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			get { return TreatmentIntervalId; }
			set { TreatmentIntervalId = value; }
		}

		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return TreatmentIntervalTs; }
			set { TreatmentIntervalTs = value; }
		}

		[Ignore]
		public override DateTime TimeStamp
		{
			get { return TreatmentIntervalDt; }
			set { TreatmentIntervalDt = value; }
		}

		[Ignore]
		public override Guid UserStamp
		{
			get { return TreatmentIntervalUs; }
			set { TreatmentIntervalUs = value; }
		}

		#endregion IObject

		#region IMedicalObject

		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.TreatmentInterval; }
		}

		/// <summary>
		/// Always false for this type, unlike TreatmentCareAgreement.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData 
		{ 
			get { return false; } 
		}

		#endregion IMedicalObject

		/// <summary>
		/// Only PassingDate gets an explicit default. The other fields keep language defaults:
		/// Guid.Empty, 0, the enum's zero value, and DayOfWeek.Sunday.
		/// </summary>
		public TreatmentInterval()
		{
			PassingDate = new DateTime(1899, 12, 31);
		}

		/// <summary>
		/// Copies scalar columns only and leaves Treatment null. The timestamp array is shared by
		/// reference.
		/// </summary>
		public TreatmentInterval(TreatmentInterval _rhs)
			: this()
		{
			TreatmentIntervalId = _rhs.TreatmentIntervalId;
			TreatmentIntervalTs = _rhs.TreatmentIntervalTs;
			TreatmentIntervalUs = _rhs.TreatmentIntervalUs;
			TreatmentIntervalDt = _rhs.TreatmentIntervalDt;
			TreatmentId = _rhs.TreatmentId;
			IntervalType = _rhs.IntervalType;
			IntervalInDays = _rhs.IntervalInDays;
			PassingDayOfWeek = _rhs.PassingDayOfWeek;
			PassingDate = _rhs.PassingDate;
		}

		/// <summary>
		/// Reports whether anything was copied, ORed with the base result. Identity and stamps are
		/// only considered when _includeMedicalProperties is set, and byte-stamp changes only count
		/// with _includeTimeStampChanges.
		/// </summary>
		protected override bool InitWith(TreatmentInterval _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool l_hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (TreatmentIntervalId != _rhs.TreatmentIntervalId)
				{
					TreatmentIntervalId = _rhs.TreatmentIntervalId;

					l_hasChanged = true;
				}
				if (TreatmentIntervalTs == null && _rhs.TreatmentIntervalTs != null
					|| TreatmentIntervalTs != null && _rhs.TreatmentIntervalTs == null)
				{
					TreatmentIntervalTs = _rhs.TreatmentIntervalTs;

					l_hasChanged |= _includeTimeStampChanges;
				}
				else if (_rhs.TreatmentIntervalTs != null && TreatmentIntervalTs != null && !TreatmentIntervalTs.SequenceEqual(_rhs.TreatmentIntervalTs))
				{
					TreatmentIntervalTs = _rhs.TreatmentIntervalTs;
					l_hasChanged |= _includeTimeStampChanges;
				}
				// An incoming Guid.Empty never replaces a stored user stamp.
				if (TreatmentIntervalUs != _rhs.TreatmentIntervalUs && _rhs.TreatmentIntervalUs != Guid.Empty)
				{
					TreatmentIntervalUs = _rhs.TreatmentIntervalUs;

					l_hasChanged = true;
				}
				if (TreatmentIntervalDt.AddMilliseconds(-TreatmentIntervalDt.Millisecond) != _rhs.TreatmentIntervalDt.AddMilliseconds(-_rhs.TreatmentIntervalDt.Millisecond))
				{
					TreatmentIntervalDt = _rhs.TreatmentIntervalDt;

					l_hasChanged = true;
				}
			}

			if (TreatmentId != _rhs.TreatmentId)
			{
				TreatmentId = _rhs.TreatmentId;

				l_hasChanged = true;
			}
			if (IntervalType != _rhs.IntervalType)
			{
				IntervalType = _rhs.IntervalType;

				l_hasChanged = true;
			}
			if (IntervalInDays != _rhs.IntervalInDays)
			{
				IntervalInDays = _rhs.IntervalInDays;

				l_hasChanged = true;
			}
			if (PassingDayOfWeek != _rhs.PassingDayOfWeek)
			{
				PassingDayOfWeek = _rhs.PassingDayOfWeek;

				l_hasChanged = true;
			}
			// Milliseconds are removed from both sides first, so 08:00:00.100 and 08:00:00.700 are
			// treated as equal.
			if (PassingDate.AddMilliseconds(-PassingDate.Millisecond) != _rhs.PassingDate.AddMilliseconds(-_rhs.PassingDate.Millisecond))
			{
				PassingDate = _rhs.PassingDate;

				l_hasChanged = true;
			}

			// Always reports a change, even if Treatment already refers to the same object.
			if (_includeNavigationProperties)
            {
                l_hasChanged = true;
                Treatment = _rhs.Treatment;
            }

            return l_hasChanged;
        }

        /// <summary>
        /// For each of the five fields, the edited value is taken only when edited changed from
        /// historical and updated did not. For example, historical 7 days, updated 7 and edited 14
        /// gives 14, while updated 10 and edited 14 gives 10.
        /// </summary>
        protected override void Merge(TreatmentInterval _historycalEntity, TreatmentInterval _updatedEntity, TreatmentInterval _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if (_historycalEntity.TreatmentId != _editedEntity.TreatmentId)
			{
				if (_historycalEntity.TreatmentId == _updatedEntity.TreatmentId) TreatmentId = _editedEntity.TreatmentId; else TreatmentId = _updatedEntity.TreatmentId;
			}
			else TreatmentId = _updatedEntity.TreatmentId;
			if (_historycalEntity.IntervalType != _editedEntity.IntervalType)
			{
				if (_historycalEntity.IntervalType == _updatedEntity.IntervalType) IntervalType = _editedEntity.IntervalType; else IntervalType = _updatedEntity.IntervalType;
			}
			else IntervalType = _updatedEntity.IntervalType;
			if (_historycalEntity.IntervalInDays != _editedEntity.IntervalInDays)
			{
				if (_historycalEntity.IntervalInDays == _updatedEntity.IntervalInDays) IntervalInDays = _editedEntity.IntervalInDays; else IntervalInDays = _updatedEntity.IntervalInDays;
			}
			else IntervalInDays = _updatedEntity.IntervalInDays;
			if (_historycalEntity.PassingDayOfWeek != _editedEntity.PassingDayOfWeek)
			{
				if (_historycalEntity.PassingDayOfWeek == _updatedEntity.PassingDayOfWeek) PassingDayOfWeek = _editedEntity.PassingDayOfWeek; else PassingDayOfWeek = _updatedEntity.PassingDayOfWeek;
			}
			else PassingDayOfWeek = _updatedEntity.PassingDayOfWeek;
			// Compares exactly, milliseconds included, unlike InitWith.
			if (_historycalEntity.PassingDate != _editedEntity.PassingDate)
			{
				if (_historycalEntity.PassingDate == _updatedEntity.PassingDate) PassingDate = _editedEntity.PassingDate; else PassingDate = _updatedEntity.PassingDate;
			}
			else PassingDate = _updatedEntity.PassingDate;
		}

        /// <summary>
        /// Returns false at the first differing field, after the base check. The Treatment
        /// reference itself is not compared.
        /// </summary>
        public override bool IsSame(TreatmentInterval _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            if (_includeMedicalProperties)
            {
                if (TreatmentIntervalId != _rhs.TreatmentIntervalId) return false;
				if (TreatmentIntervalTs == null && _rhs.TreatmentIntervalTs != null
					|| TreatmentIntervalTs != null && _rhs.TreatmentIntervalTs == null
					|| TreatmentIntervalTs != null && _rhs.TreatmentIntervalTs != null && !TreatmentIntervalTs.SequenceEqual(_rhs.TreatmentIntervalTs)) return false;
				// Strict: Guid.Empty on one side counts as a difference here, although InitWith
				// would not copy it.
				if (TreatmentIntervalUs != _rhs.TreatmentIntervalUs) return false;
				if (TreatmentIntervalDt.AddMilliseconds(-TreatmentIntervalDt.Millisecond) != _rhs.TreatmentIntervalDt.AddMilliseconds(-_rhs.TreatmentIntervalDt.Millisecond)) return false;

			}

			if (TreatmentId != _rhs.TreatmentId) return false;
			if (IntervalType != _rhs.IntervalType) return false;
			if (IntervalInDays != _rhs.IntervalInDays) return false;
			if (PassingDayOfWeek != _rhs.PassingDayOfWeek) return false;
			if (PassingDate.AddMilliseconds(-PassingDate.Millisecond) != _rhs.PassingDate.AddMilliseconds(-_rhs.PassingDate.Millisecond)) return false;

			return true;
        }

		public Guid TreatmentIntervalId { get; set; }
		public byte[] TreatmentIntervalTs { get; set; }
		public Guid TreatmentIntervalUs { get; set; }
		public DateTime TreatmentIntervalDt { get; set; }

		/// <summary>
		/// Non-nullable, so an unset key is Guid.Empty rather than null.
		/// </summary>
		public Guid TreatmentId { get; set; }
		public eCareIntervalType IntervalType { get; set; }
		/// <summary>
		/// A short, so values must fit in -32768 to 32767; nothing in this class checks the sign or
		/// the range.
		/// </summary>
		public short IntervalInDays { get; set; }
		public DayOfWeek PassingDayOfWeek { get; set; }
		public DateTime PassingDate { get; set; }

		[Ignore]
		public Treatment Treatment { get; set; }
		/// <summary>
		/// An empty array, so the base class finds no child collections for this type.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[0];
			}
		}

		/// <summary>
		/// The only link: the lambdas set Treatment with a cast, read Treatment back, and write
		/// TreatmentId.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get { return new[] { new NavigationProperty(e => Treatment = (Treatment)e, () => Treatment, id => TreatmentId = id) }; }
        }
	}
}
