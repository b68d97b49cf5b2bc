/*
 * Treatment is a SQLite-mapped entity whose base-class identity, row-version, timestamp and
 * user-stamp members are aliased onto its own columns. It builds French rhythm text from its
 * intervals and moves its care dates forward for a renewal. The copy constructor, InitWith, IsSame
 * and Merge each go through the same list of scalar columns to copy, compare or three-way merge
 * them. The two care dates follow a separate path through InitWithPartial. The child collections
 * and linked entities reach the base class through NavigationCollections and NavigationProperties.
 */
using Selvolia.Medical.Contract;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Selvolia;
using System.ComponentModel.DataAnnotations;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Properties marked Ignore are left out of the SQLite mapping, so only the plain scalar
	/// properties become columns of this table.
	/// </summary>
	[Table("Treatment")]
	public class Treatment : AlbusAirMobileObject<Treatment>
	{
		/// <summary>
		/// The four overrides that follow expose this type's own Id, Ts, Dt and Us columns through
		/// the base class's generic members, and Ignore keeps them from being mapped a second time.
		/// </summary>
		[Ignore]
		public override Guid Id { get { return TreatmentId; } set { TreatmentId = value; } }

		[Ignore]
		public override byte[] TimeStampDatas { get { return TreatmentTs; } set { TreatmentTs = value; } }

		[Ignore]
		public override DateTime TimeStamp { get { return TreatmentDt; } set { TreatmentDt = value; } }

		[Ignore]
		public override Guid UserStamp { get { return TreatmentUs; } set { TreatmentUs = value; } }

		[Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.Treatment; } }

		/// <summary>
		/// Every Treatment reports itself as holding health data; the value doesn't depend on its
		/// contents.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData { get { return true; } }

		/// <summary>
		/// The care dates are synced only by InitWithPartial; InitWith, IsSame and Merge never read
		/// them.
		/// </summary>
		[EFChangeProperty(true)]
		public DateTime CareBeginDate { get; set; }

		/// <summary>
		/// Null means no end is set. UpdateCareDates throws in that state, and its Acts branch puts
		/// the entity into it.
		/// </summary>
		[EFChangeProperty(true)]
		public DateTime? CareEndDate { get; set; }

		/// <summary>
		/// The base part runs first, then each care date is copied only when it differs, so the
		/// result is true if the base or either date changed.
		/// </summary>
		protected override bool InitWithPartial(Treatment _entity)
		{
			var changes = base.InitWithPartial(_entity);

			if (CareBeginDate != _entity.CareBeginDate)
			{
				CareBeginDate = _entity.CareBeginDate;
				changes = true;
			}

			if (CareEndDate != _entity.CareEndDate)
			{
				CareEndDate = _entity.CareEndDate;
				changes = true;
			}

			return changes;
		}

		/// <summary>
		/// Returns null when there are no intervals or their type is None. The type is read from
		/// whichever interval enumerates first. _summary switches to shorter forms: no leading
		/// phrase, abbreviated day names and shorter date formats.
		/// </summary>
		public string GetRythmDescription(bool _summary = false)
		{
			if (TreatmentIntervals == null || TreatmentIntervals.Count == 0)
				return null;

			switch (TreatmentIntervals.First().IntervalType)
			{
				case eCareIntervalType.None:
					return null;

				case eCareIntervalType.AllDays:
					return "Tous les jours";

				case eCareIntervalType.IntervalInDays:
					// Example: a first interval with IntervalInDays 3 gives "Tous les 3 jours".
					return "Tous les " + TreatmentIntervals.First().IntervalInDays + " jours";

				case eCareIntervalType.WeekDays:
					// Day names come from the current culture, so the text mixes French framing
					// with culture-dependent day names.
					string[] dayNames = (_summary ?
						CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames
						: CultureInfo.CurrentCulture.DateTimeFormat.DayNames);
					// ((int)d + 6) % 7 turns Sunday (0) into 6 and Monday (1) into 0, so the list
					// starts on Monday. For example, Sunday and Wednesday print as Wednesday, then
					// Sunday. In full mode each name gets a plural "s".
					IEnumerable<string> days = TreatmentIntervals
						.Select(ti => ti.PassingDayOfWeek)
						.OrderBy(d => ((int)d + 6) % 7)
						.Select(d => dayNames[(int)d] + (_summary ? "" : "s"));
					return (_summary ? "" : "Tous les ") 
						+ String.Join(", ", days);

				case eCareIntervalType.CalendarDates:
					// With a Rdvs duration type, the text shows the interval count over
					// CareDuration. For example, 3 intervals with CareDuration 10 give "3/10
					// séances", and the "s" is dropped when CareDuration is 1 or less.
					if (IsRdvCareDurationType())
						return TreatmentIntervals.Count + "/" + CareDuration + " séance" + (CareDuration > 1 ? "s" : "");
					var startString = _summary ? "" : "Aux dates suivantes : ";
					var dateFormat = _summary ? "dd/MM" : "dd/MM/yy";
					// Only the first four dates in date order are printed, and ", …" marks that
					// more exist.
					int max = 4;
					DateTime? previousDate = null;
					startString += String.Join(", ", TreatmentIntervals.OrderBy(ti => ti.PassingDate)
						.Take(max).Select(ti =>
						{
							// The lambda keeps previousDate between items, which works because
							// String.Join enumerates the dates once, in order. A date whose year
							// differs from the date before it gets a two-digit year even in
							// summary mode; the first date never does in summary mode.
							var text = ti.PassingDate.ToString(previousDate != null && previousDate.Value.Year != ti.PassingDate.Year ? "dd/MM/yy" : dateFormat);
							previousDate = ti.PassingDate;
							return text;
						}));
					if (TreatmentIntervals.Count > max)
						startString += ", …";
					return startString;

				default:
					// Any interval type not listed above throws instead of returning text.
					throw new InvalidEnumException<eCareIntervalType>(TreatmentIntervals.First().IntervalType);
			}
		}

		/// <summary>
		/// Only Rdvs counts as an appointment-based duration. The five other listed values give
		/// false, and any other value throws.
		/// </summary>
		public bool IsRdvCareDurationType()
		{
			switch (CareDurationType)
			{
				case eCareDurationType.Rdvs:
					return true;

				case eCareDurationType.Unspecified:
				case eCareDurationType.Days:
				case eCareDurationType.Weeks:
				case eCareDurationType.Months:
				case eCareDurationType.Acts:
					return false;

				default:
					throw new InvalidEnumException<eCareDurationType>(CareDurationType);
			}
		}

		/// <summary>
		/// Requires a non-null CareEndDate and a loaded Prescription. Isolated care takes
		/// precedence over the duration type, and Acts and Unspecified are handled before the
		/// general calendar computation.
		/// </summary>
		public void UpdateCareDates(bool _forRenew)
		{
			if (CareEndDate == null)
				throw new InvalidOperationException("Cette fonction ne peut être appellé si CareEndDate est null");

			DateTime newDate;
			if (Prescription.IsolatedCare.HasValue && Prescription.IsolatedCare.Value)
			{
				// Isolated care moves the begin date one day later and makes the begin and end
				// dates the same day.
				CareEndDate = newDate = CareBeginDate = CareBeginDate.AddDays(1);
			}
			else if (CareDurationType == eCareDurationType.Acts)
			{
				// For Acts, the old end becomes the new begin and the end is cleared, so calling
				// this again on the same entity throws.
				CareBeginDate = CareEndDate.Value;
				CareEndDate = null;
			}
			else if (CareDurationType == eCareDurationType.Unspecified)
			{
				// For Unspecified, nothing changes unless renewing. Inside this block _forRenew is
				// true, so index is the span in days plus one. For example, begin day 1 and end
				// day 10 give index 10, a new begin on day 10 and a new end on day 20.
				if (_forRenew)
				{
					int index = (CareEndDate.Value - CareBeginDate).Days + (_forRenew ? 1 : 0);
					CareBeginDate = CareEndDate.Value;
					CareEndDate = CareBeginDate.AddDays(index);
				}
			}
			else
			{
				// When renewing, the new period starts on the old end date; otherwise it is
				// recomputed from the current begin date.
				if (_forRenew)
					CareBeginDate = CareEndDate.Value;

				switch (CareDurationType)
				{
					case eCareDurationType.Acts:
					case eCareDurationType.Unspecified:
						throw new InvalidEnumException<eCareDurationType>(CareDurationType);
					case eCareDurationType.Days:
						// Example for Days: CareDuration 10 from day 1 gives day 11, then day 10
						// after the adjustment below, so 10 days counted inclusively. Renewing
						// adds 7 more days.
						CareEndDate = CareBeginDate.AddDays(CareDuration
							+ (_forRenew ? 7 : 0));
						break;
					case eCareDurationType.Weeks:
						// Weeks: renewing adds one week to the count. For example, 2 weeks without
						// renewal gives begin + 14 days, then 13 after the adjustment.
						CareEndDate = CareBeginDate.AddDays((CareDuration + (_forRenew ? 1 : 0)) * 7);
						break;
					case eCareDurationType.Months:
						// AddMonths clamps to the last day of a shorter month before the
						// adjustment below is applied.
						CareEndDate = CareBeginDate.AddMonths(CareDuration + (_forRenew ? 1 : 0));
						break;
				}
				// Steps back one day so the end date is the last included day, not the day after
				// the period.
				CareEndDate = CareEndDate.Value.AddDays(-1);
			}
		}

		/// <summary>
		/// The collections start empty so callers can add children without null checks. Their
		/// setters are private, so only this class replaces them.
		/// </summary>
		public Treatment()
		{
			TreatmentCares = new HashSet<TreatmentCare>();
			TreatmentIntervals = new HashSet<TreatmentInterval>();
		}

		// Copy constructor
		public Treatment(Treatment _rhs) : this()
		{
			TreatmentId = _rhs.TreatmentId;
			// this() leaves TreatmentTs null, so both branches end up taking the source's array
			// reference, which is shared and not copied.
			if ((TreatmentTs == null && _rhs.TreatmentTs != null)
				|| (TreatmentTs != null && _rhs.TreatmentTs == null))
			{
				TreatmentTs = _rhs.TreatmentTs;
			}
			else if (_rhs.TreatmentTs != null && TreatmentTs != null && !TreatmentTs.SequenceEqual(_rhs.TreatmentTs))
			{
				TreatmentTs = _rhs.TreatmentTs;
			}

			TreatmentUs = _rhs.TreatmentUs;
			TreatmentDt = _rhs.TreatmentDt;
			PrescriptionId = _rhs.PrescriptionId;
			CareDurationType = _rhs.CareDurationType;
			CareDuration = _rhs.CareDuration;
			IncreaseOnFirstSaturday = _rhs.IncreaseOnFirstSaturday;
			IncreaseOnPublicHolidayDisabled = _rhs.IncreaseOnPublicHolidayDisabled;
			CareOnPublicHoliday = _rhs.CareOnPublicHoliday;
			CareComment = _rhs.CareComment;
			MciPalliativeSupport = _rhs.MciPalliativeSupport;
			MciAddingDisabled = _rhs.MciAddingDisabled;
			MauAddingDisabled = _rhs.MauAddingDisabled;
			CareLocation = _rhs.CareLocation;
			CareBeginHpId = _rhs.CareBeginHpId;
			Reminder = _rhs.Reminder;
			ZoneId = _rhs.ZoneId;
			RequestedCareBeginDate = _rhs.RequestedCareBeginDate;
			EhpadSupplement = _rhs.EhpadSupplement;

			// Must run after the scalar copy: it applies the base class's partial init and the two
			// care dates, which are not copied above.
			CopyCtorInitialisation(_rhs);
		}

		void CopyCtorInitialisation(Treatment _rhs)
		{
			InitWithPartial(_rhs);
		}

		/// <summary>
		/// Copies each differing field and reports whether anything changed. Identity and audit
		/// fields are touched only with _includeMedicalProperties, and a row-version change sets
		/// the flag only with _includeTimeStampChanges.
		/// </summary>
		protected override bool InitWith(Treatment _rhs, bool _includeNavigationProperties,
			bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool changes = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (TreatmentId != _rhs.TreatmentId)
				{
					TreatmentId = _rhs.TreatmentId;
					changes = true;
				}

				if ((TreatmentTs == null && _rhs.TreatmentTs != null) || (TreatmentTs != null && _rhs.TreatmentTs == null))
				{
					TreatmentTs = _rhs.TreatmentTs;
					changes |= _includeTimeStampChanges;
				}
				else if (_rhs.TreatmentTs != null && TreatmentTs != null && !TreatmentTs.SequenceEqual(_rhs.TreatmentTs))
				{
					TreatmentTs = _rhs.TreatmentTs;
					changes |= _includeTimeStampChanges;
				}

				// An empty user stamp on the source never overwrites the current one.
				if (TreatmentUs != _rhs.TreatmentUs && _rhs.TreatmentUs != Guid.Empty)
				{
					TreatmentUs = _rhs.TreatmentUs;
					changes = true;
				}

				// Both sides drop their whole milliseconds before comparing, so times that differ
				// only in milliseconds count as equal; ticks below a millisecond are still
				// compared.
				if (TreatmentDt.AddMilliseconds(-TreatmentDt.Millisecond) !=
					_rhs.TreatmentDt.AddMilliseconds(-_rhs.TreatmentDt.Millisecond))
				{
					TreatmentDt = _rhs.TreatmentDt;
					changes = true;
				}
			}
			// From here on, the fields are compared whatever the flags are.
			if (PrescriptionId != _rhs.PrescriptionId)
			{
				PrescriptionId = _rhs.PrescriptionId;
				changes = true;
			}

			if (CareDurationType != _rhs.CareDurationType)
			{
				CareDurationType = _rhs.CareDurationType;
				changes = true;
			}

			if (CareDuration != _rhs.CareDuration)
			{
				CareDuration = _rhs.CareDuration;
				changes = true;
			}

			if (IncreaseOnFirstSaturday != _rhs.IncreaseOnFirstSaturday)
			{
				IncreaseOnFirstSaturday = _rhs.IncreaseOnFirstSaturday;
				changes = true;
			}

			if (IncreaseOnPublicHolidayDisabled != _rhs.IncreaseOnPublicHolidayDisabled)
			{
				IncreaseOnPublicHolidayDisabled = _rhs.IncreaseOnPublicHolidayDisabled;
				changes = true;
			}

			if (CareOnPublicHoliday != _rhs.CareOnPublicHoliday)
			{
				CareOnPublicHoliday = _rhs.CareOnPublicHoliday;
				changes = true;
			}

			if (CareComment != _rhs.CareComment)
			{
				CareComment = _rhs.CareComment;
				changes = true;
			}

			if (MciPalliativeSupport != _rhs.MciPalliativeSupport)
			{
				MciPalliativeSupport = _rhs.MciPalliativeSupport;
				changes = true;
			}

			if (MciAddingDisabled != _rhs.MciAddingDisabled)
			{
				MciAddingDisabled = _rhs.MciAddingDisabled;
				changes = true;
			}

			if (MauAddingDisabled != _rhs.MauAddingDisabled)
			{
				MauAddingDisabled = _rhs.MauAddingDisabled;
				changes = true;
			}

			if (CareLocation != _rhs.CareLocation)
			{
				CareLocation = _rhs.CareLocation;
				changes = true;
			}

			if (CareBeginHpId != _rhs.CareBeginHpId)
			{
				CareBeginHpId = _rhs.CareBeginHpId;
				changes = true;
			}

			if (Reminder != _rhs.Reminder)
			{
				Reminder = _rhs.Reminder;
				changes = true;
			}

			if (ZoneId != _rhs.ZoneId)
			{
				ZoneId = _rhs.ZoneId;
				changes = true;
			}

			// The null-conditional form treats two nulls as equal and a single null as a change,
			// and strips milliseconds as above.
			if (RequestedCareBeginDate?.AddMilliseconds(-RequestedCareBeginDate.Value.Millisecond) !=
				_rhs.RequestedCareBeginDate?.AddMilliseconds(-_rhs.RequestedCareBeginDate.Value.Millisecond))
			{
				RequestedCareBeginDate = _rhs.RequestedCareBeginDate;
				changes = true;
			}

			if (EhpadSupplement != _rhs.EhpadSupplement)
			{
				EhpadSupplement = _rhs.EhpadSupplement;
				changes = true;
			}

			// Navigation references and child collections are taken from the source as shared
			// references, and the change flag is forced to true even if they were already the
			// same.
			if (_includeNavigationProperties)
			{
				changes = true;
				Prescription = _rhs.Prescription;
				TreatmentCares = _rhs.TreatmentCares;
				TreatmentIntervals = _rhs.TreatmentIntervals;
				CareBeginHp = _rhs.CareBeginHp;
				Zone = _rhs.Zone;
			}
			return changes;
		}

		/// <summary>
		/// For each field, a value changed only in the edited copy (updated still equals
		/// historical) is kept; otherwise the updated value wins. Example: historical 5, edited 7,
		/// updated 5 gives 7, but updated 6 gives 6. RequestedCareBeginDate is compared exactly
		/// here, milliseconds included.
		/// </summary>
		protected override void Merge(Treatment _historycalEntity, Treatment _updatedEntity, Treatment _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			if (_historycalEntity.PrescriptionId != _editedEntity.PrescriptionId)
			{
				if (_historycalEntity.PrescriptionId == _updatedEntity.PrescriptionId)
					PrescriptionId = _editedEntity.PrescriptionId;
				else
					PrescriptionId = _updatedEntity.PrescriptionId;
			}
			else
				PrescriptionId = _updatedEntity.PrescriptionId;
			if (_historycalEntity.CareDurationType != _editedEntity.CareDurationType)
			{
				if (_historycalEntity.CareDurationType == _updatedEntity.CareDurationType)
					CareDurationType = _editedEntity.CareDurationType;
				else
					CareDurationType = _updatedEntity.CareDurationType;
			}
			else
				CareDurationType = _updatedEntity.CareDurationType;
			if (_historycalEntity.CareDuration != _editedEntity.CareDuration)
			{
				if (_historycalEntity.CareDuration == _updatedEntity.CareDuration)
					CareDuration = _editedEntity.CareDuration;
				else
					CareDuration = _updatedEntity.CareDuration;
			}
			else
				CareDuration = _updatedEntity.CareDuration;
			if (_historycalEntity.IncreaseOnFirstSaturday != _editedEntity.IncreaseOnFirstSaturday)
			{
				if (_historycalEntity.IncreaseOnFirstSaturday == _updatedEntity.IncreaseOnFirstSaturday)
					IncreaseOnFirstSaturday = _editedEntity.IncreaseOnFirstSaturday;
				else
					IncreaseOnFirstSaturday = _updatedEntity.IncreaseOnFirstSaturday;
			}
			else
				IncreaseOnFirstSaturday = _updatedEntity.IncreaseOnFirstSaturday;
			if (_historycalEntity.IncreaseOnPublicHolidayDisabled != _editedEntity.IncreaseOnPublicHolidayDisabled)
			{
				if (_historycalEntity.IncreaseOnPublicHolidayDisabled == _updatedEntity.IncreaseOnPublicHolidayDisabled)
					IncreaseOnPublicHolidayDisabled = _editedEntity.IncreaseOnPublicHolidayDisabled;
				else
					IncreaseOnPublicHolidayDisabled = _updatedEntity.IncreaseOnPublicHolidayDisabled;
			}
			else
				IncreaseOnPublicHolidayDisabled = _updatedEntity.IncreaseOnPublicHolidayDisabled;
			if (_historycalEntity.CareOnPublicHoliday != _editedEntity.CareOnPublicHoliday)
			{
				if (_historycalEntity.CareOnPublicHoliday == _updatedEntity.CareOnPublicHoliday)
					CareOnPublicHoliday = _editedEntity.CareOnPublicHoliday;
				else
					CareOnPublicHoliday = _updatedEntity.CareOnPublicHoliday;
			}
			else
				CareOnPublicHoliday = _updatedEntity.CareOnPublicHoliday;
			if (_historycalEntity.CareComment != _editedEntity.CareComment)
			{
				if (_historycalEntity.CareComment == _updatedEntity.CareComment)
					CareComment = _editedEntity.CareComment;
				else
					CareComment = _updatedEntity.CareComment;
			}
			else
				CareComment = _updatedEntity.CareComment;
			if (_historycalEntity.MciPalliativeSupport != _editedEntity.MciPalliativeSupport)
			{
				if (_historycalEntity.MciPalliativeSupport == _updatedEntity.MciPalliativeSupport)
					MciPalliativeSupport = _editedEntity.MciPalliativeSupport;
				else
					MciPalliativeSupport = _updatedEntity.MciPalliativeSupport;
			}
			else
				MciPalliativeSupport = _updatedEntity.MciPalliativeSupport;
			if (_historycalEntity.MciAddingDisabled != _editedEntity.MciAddingDisabled)
			{
				if (_historycalEntity.MciAddingDisabled == _updatedEntity.MciAddingDisabled)
					MciAddingDisabled = _editedEntity.MciAddingDisabled;
				else
					MciAddingDisabled = _updatedEntity.MciAddingDisabled;
			}
			else
				MciAddingDisabled = _updatedEntity.MciAddingDisabled;
			if (_historycalEntity.MauAddingDisabled != _editedEntity.MauAddingDisabled)
			{
				if (_historycalEntity.MauAddingDisabled == _updatedEntity.MauAddingDisabled)
					MauAddingDisabled = _editedEntity.MauAddingDisabled;
				else
					MauAddingDisabled = _updatedEntity.MauAddingDisabled;
			}
			else
				MauAddingDisabled = _updatedEntity.MauAddingDisabled;
			if (_historycalEntity.CareLocation != _editedEntity.CareLocation)
			{
				if (_historycalEntity.CareLocation == _updatedEntity.CareLocation)
					CareLocation = _editedEntity.CareLocation;
				else
					CareLocation = _updatedEntity.CareLocation;
			}
			else
				CareLocation = _updatedEntity.CareLocation;
			if (_historycalEntity.CareBeginHpId != _editedEntity.CareBeginHpId)
			{
				if (_historycalEntity.CareBeginHpId == _updatedEntity.CareBeginHpId)
					CareBeginHpId = _editedEntity.CareBeginHpId;
				else
					CareBeginHpId = _updatedEntity.CareBeginHpId;
			}
			else
				CareBeginHpId = _updatedEntity.CareBeginHpId;
			if (_historycalEntity.Reminder != _editedEntity.Reminder)
			{
				if (_historycalEntity.Reminder == _updatedEntity.Reminder)
					Reminder = _editedEntity.Reminder;
				else
					Reminder = _updatedEntity.Reminder;
			}
			else
				Reminder = _updatedEntity.Reminder;
			if (_historycalEntity.ZoneId != _editedEntity.ZoneId)
			{
				if (_historycalEntity.ZoneId == _updatedEntity.ZoneId)
					ZoneId = _editedEntity.ZoneId;
				else
					ZoneId = _updatedEntity.ZoneId;
			}
			else
				ZoneId = _updatedEntity.ZoneId;
			if (_historycalEntity.RequestedCareBeginDate != _editedEntity.RequestedCareBeginDate)
			{
				if (_historycalEntity.RequestedCareBeginDate == _updatedEntity.RequestedCareBeginDate)
					RequestedCareBeginDate = _editedEntity.RequestedCareBeginDate;
				else
					RequestedCareBeginDate = _updatedEntity.RequestedCareBeginDate;
			}
			else
				RequestedCareBeginDate = _updatedEntity.RequestedCareBeginDate;
			if (_historycalEntity.EhpadSupplement != _editedEntity.EhpadSupplement)
			{
				if (_historycalEntity.EhpadSupplement == _updatedEntity.EhpadSupplement)
					EhpadSupplement = _editedEntity.EhpadSupplement;
				else
					EhpadSupplement = _updatedEntity.EhpadSupplement;
			}
			else
				EhpadSupplement = _updatedEntity.EhpadSupplement;
		}

		/// <summary>
		/// Compares the same fields as InitWith and returns false at the first mismatch. Unlike
		/// InitWith, the user stamp is compared even when the other side's stamp is empty.
		/// </summary>
		public override bool IsSame(Treatment _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (TreatmentId != _rhs.TreatmentId)
					return false;
				// Timestamps are equal when both are null or when both hold the same bytes in the
				// same order.
				if ((TreatmentTs == null && _rhs.TreatmentTs != null) ||
						(TreatmentTs != null && _rhs.TreatmentTs == null) ||
						(TreatmentTs != null && _rhs.TreatmentTs != null && !TreatmentTs.SequenceEqual(_rhs.TreatmentTs)))
					return false;
				if (TreatmentUs != _rhs.TreatmentUs)
					return false;
				if (TreatmentDt.AddMilliseconds(-TreatmentDt.Millisecond) != _rhs.TreatmentDt.AddMilliseconds(-_rhs.TreatmentDt.Millisecond))
					return false;
			}
			if (PrescriptionId != _rhs.PrescriptionId)
				return false;
			if (CareDurationType != _rhs.CareDurationType)
				return false;
			if (CareDuration != _rhs.CareDuration)
				return false;
			if (IncreaseOnFirstSaturday != _rhs.IncreaseOnFirstSaturday)
				return false;
			if (IncreaseOnPublicHolidayDisabled != _rhs.IncreaseOnPublicHolidayDisabled)
				return false;
			if (CareOnPublicHoliday != _rhs.CareOnPublicHoliday)
				return false;
			if (CareComment != _rhs.CareComment)
				return false;
			if (MciPalliativeSupport != _rhs.MciPalliativeSupport)
				return false;
			if (MciAddingDisabled != _rhs.MciAddingDisabled)
				return false;
			if (MauAddingDisabled != _rhs.MauAddingDisabled)
				return false;
			if (CareLocation != _rhs.CareLocation)
				return false;
			if (CareBeginHpId != _rhs.CareBeginHpId)
				return false;
			if (Reminder != _rhs.Reminder)
				return false;
			if (ZoneId != _rhs.ZoneId)
				return false;
			if (RequestedCareBeginDate?.AddMilliseconds(-RequestedCareBeginDate.Value.Millisecond) !=
				_rhs.RequestedCareBeginDate?.AddMilliseconds(-_rhs.RequestedCareBeginDate.Value.Millisecond))
				return false;
			if (EhpadSupplement != _rhs.EhpadSupplement)
				return false;

			return true;
		}

		public System.Guid TreatmentId { get; set; }


		public byte[] TreatmentTs { get; set; }


		public System.Guid TreatmentUs { get; set; }


		public System.DateTime TreatmentDt { get; set; }


		public System.Guid PrescriptionId { get; set; }


		public eCareDurationType CareDurationType { get; set; }


		/// <summary>
		/// The unit of this count depends on CareDurationType: days, weeks, months, acts or
		/// appointments.
		/// </summary>
		public short CareDuration { get; set; }


		public bool IncreaseOnFirstSaturday { get; set; }


		public bool IncreaseOnPublicHolidayDisabled { get; set; }


		public bool CareOnPublicHoliday { get; set; }


		/// <summary>
		/// Keeps an empty comment as an empty string rather than having data-annotation binding
		/// turn it into null.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string CareComment { get; set; }

		public bool MciPalliativeSupport { get; set; }

		public bool MciAddingDisabled { get; set; }

		public bool MauAddingDisabled { get; set; }


		public eCareLocationType CareLocation { get; set; }


		public Guid? CareBeginHpId { get; set; }


		public eReminderDelay Reminder { get; set; }


		public Guid? ZoneId { get; set; }


		public DateTime? RequestedCareBeginDate { get; set; }


		public bool EhpadSupplement { get; set; }

		/// <summary>
		/// The linked entities below are not stored in this table; they are filled through InitWith
		/// or the setters in NavigationProperties.
		/// </summary>
		[Ignore]
		public Prescription Prescription { get; set; }

		[Ignore]
		public ICollection<TreatmentCare> TreatmentCares { get; private set; }

		[Ignore]
		public ICollection<TreatmentInterval> TreatmentIntervals { get; private set; }

		[Ignore]
		public HpExecute CareBeginHp { get; set; }

        [Ignore]
		public Zone Zone { get; set; }

		/// <summary>
		/// A new array is built on each read, listing the two child collections for the base class
		/// to walk.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[]
				{
					TreatmentCares,
					TreatmentIntervals,
				};
			}
		}

		/// <summary>
		/// Each entry pairs a setter, a getter and a foreign-key setter for one linked entity, all
		/// bound to this instance.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[]
				{
					new NavigationProperty(
						e => Prescription = (Prescription)e,
						() => Prescription,
						id => PrescriptionId = id
						),
					new NavigationProperty(
						e => CareBeginHp = (HpExecute)e,
						() => CareBeginHp,
						id => CareBeginHpId = id
						),
					new NavigationProperty(
						e => Zone = (Zone)e,
						() => Zone,
						id => ZoneId = id
						),
				};
			}
		}

		/// <summary>
		/// These counts have no Ignore attribute, and none of the copy, compare or merge methods
		/// reads or writes them.
		/// </summary>
		public int? NotInvoicedCount { get; set; }
		public int? InvoicedCount { get; set; }
	}
}
