/*
 * Holds one Dsi record as a SQLite-mapped entity and keeps three field-by-field routines in step
 * over the same column list. InitWith copies each differing value from another record and reports
 * whether anything changed. Merge settles a three-way edit conflict against a common ancestor, and
 * IsSame tests equality. InitWith and IsSame drop the millisecond part of dates and compare
 * row-version bytes by content, while Merge compares dates to the tick and does not set the id,
 * row-version, user or date columns. Navigation objects live outside the table and reach the base
 * class through NavigationProperties and NavigationCollections, which pair each object with its
 * key column.
 */
using Selvolia.Data.Entity;
using SQLite;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;
using System.ComponentModel.DataAnnotations;
namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Table name is fixed so the SQLite mapping does not depend on the class name.
	/// </summary>
	[TableAttribute("Dsi")]
	public class Dsi : AlbusAirMobileObject<Dsi>
	{
		/// <summary>
		/// The planning collection is created here because its setter is private. A new record
		/// therefore never exposes a null DsiPlannings.
		/// </summary>
		public Dsi()
			: base()
		{
			// A HashSet ignores an added planning that DsiPlanning's Equals and GetHashCode treat
			// as equal to one already present. Until InitWith replaces it with another record's
			// collection, each new record owns its own set.
			this.DsiPlannings = new HashSet<DsiPlanning>();

		}
		
		/// <summary>
		/// Copy constructor for scalar and stamp fields only. Hp, Patient, Prescriber, Prescription
		/// and DsiPlannings are not copied, so the copy keeps the empty planning set from this().
		/// </summary>
		public Dsi(Dsi _rhs)
			: this()
		{
			// A null _rhs throws NullReferenceException here, after this() has already built the
			// empty planning set. Because the Id override reads and writes DsiId, the base class
			// sees the copied id too. The same holds for DsiTs, DsiUs and DsiDt through
			// TimeStampDatas, UserStamp and TimeStamp.
			this.DsiId = _rhs.DsiId ;
			// DsiTs is replaced when exactly one side is null, or when both are present and their
			// bytes differ. When the bytes are equal the current array is kept.
			if (
				(this.DsiTs == null && _rhs.DsiTs != null) ||
				(this.DsiTs != null && _rhs.DsiTs == null))
			{
				// The array reference is assigned, not cloned, so both records share the same byte
				// array afterwards.
				this.DsiTs = _rhs.DsiTs;
			}
			else if (_rhs.DsiTs != null &&
				 this.DsiTs != null &&
				 !(_rhs.DsiTs.SequenceEqual(this.DsiTs)))
			{
				// When both arrays already hold the same bytes, the current array object stays in
				// place. The copy ends up holding _rhs's array object only when one of the two
				// replacement branches ran.
				this.DsiTs = _rhs.DsiTs;
			}
			// DsiUs is copied even when it is Guid.Empty. InitWith, by contrast, refuses an empty
			// incoming user stamp, so the two paths can leave different users on otherwise equal
			// records.
			this.DsiUs = _rhs.DsiUs ;
			// DsiDt is copied with its full ticks and Kind. No millisecond truncation happens in
			// the constructor; it only applies when InitWith and IsSame compare dates.
			this.DsiDt = _rhs.DsiDt ;
			// Enum, bool, int and nullable members from here on are value copies, so a later edit
			// to one of these fields on either record does not show in the other.
			this.StateHearing = _rhs.StateHearing ;
			this.StateMoodBehavior = _rhs.StateMoodBehavior ;
			this.StateSensoryCommunication = _rhs.StateSensoryCommunication ;
			this.StateFoodThirst = _rhs.StateFoodThirst ;
			this.StateContinent = _rhs.StateContinent ;
			this.StateMovingAbility = _rhs.StateMovingAbility ;
			this.StateHygiene = _rhs.StateHygiene ;
			this.StateSkin = _rhs.StateSkin ;
			this.StateRiskEsquarre = _rhs.StateRiskEsquarre ;
			this.StateRiskEsquarreNorton = _rhs.StateRiskEsquarreNorton ;
			this.StatePain = _rhs.StatePain ;
			this.StatePainEVA = _rhs.StatePainEVA ;
			this.StateSocialLife = _rhs.StateSocialLife ;
			this.StateSupport = _rhs.StateSupport ;
			this.StateAwareHealth = _rhs.StateAwareHealth ;
			this.StateAutonomy = _rhs.StateAutonomy ;
			this.StateInterventionOtherThanIDE = _rhs.StateInterventionOtherThanIDE ;
			// Strings are copied by reference. Because System.String is immutable, a later
			// assignment on either record replaces that record's reference and does not change the
			// other record's text.
			this.StateInterventionOtherThanIDEDetail = _rhs.StateInterventionOtherThanIDEDetail ;
			this.StateEnvironment = _rhs.StateEnvironment ;
			this.StateHeight = _rhs.StateHeight ;
			this.StateWeight = _rhs.StateWeight ;
			this.StatePenibilityPhysical = _rhs.StatePenibilityPhysical ;
			this.StatePenibilityPhysicalCause = _rhs.StatePenibilityPhysicalCause ;
			this.StatePenibilityPsychologic = _rhs.StatePenibilityPsychologic ;
			this.StatePenibilityPsychologicCause = _rhs.StatePenibilityPsychologicCause ;
			this.StatePenibilityEnvironmental = _rhs.StatePenibilityEnvironmental ;
			this.StatePenibilityEnvironmentalCause = _rhs.StatePenibilityEnvironmentalCause ;
			this.OverviewLearn = _rhs.OverviewLearn ;
			this.OverviewRecreate = _rhs.OverviewRecreate ;
			this.OverviewKeepBusy = _rhs.OverviewKeepBusy ;
			this.OverviewAct = _rhs.OverviewAct ;
			this.OverviewCommunicate = _rhs.OverviewCommunicate ;
			this.OverviewAvoidDangers = _rhs.OverviewAvoidDangers ;
			this.OverviewWash = _rhs.OverviewWash ;
			this.OverviewKeepWarm = _rhs.OverviewKeepWarm ;
			this.OverviewDressUndress = _rhs.OverviewDressUndress ;
			this.OverviewSleep = _rhs.OverviewSleep ;
			this.OverviewPosture = _rhs.OverviewPosture ;
			this.OverviewDefecate = _rhs.OverviewDefecate ;
			this.OverviewDrinkEat = _rhs.OverviewDrinkEat ;
			this.OverviewBreathe = _rhs.OverviewBreathe ;
			this.GoalProtect = _rhs.GoalProtect ;
			this.GoalMaintain = _rhs.GoalMaintain ;
			this.GoalMonitor = _rhs.GoalMonitor ;
			this.GoalReinsert = _rhs.GoalReinsert ;
			this.GoalRestore = _rhs.GoalRestore ;
			this.GoalPromote = _rhs.GoalPromote ;
			this.GoalReadaptation = _rhs.GoalReadaptation ;
			this.GoalPrevent = _rhs.GoalPrevent ;
			this.GoalCompensate = _rhs.GoalCompensate ;
			this.GoalTeach = _rhs.GoalTeach ;
			this.GoalInsertion = _rhs.GoalInsertion ;
			this.NatureSessionNbPerDay = _rhs.NatureSessionNbPerDay ;
			this.NatureSessionNbPerWeek = _rhs.NatureSessionNbPerWeek ;
			this.NatureSessionNbPassagePerDay = _rhs.NatureSessionNbPassagePerDay ;
			this.NatureSessionNbWeeks = _rhs.NatureSessionNbWeeks ;
			this.NatureSessionNbMonths = _rhs.NatureSessionNbMonths ;
			this.NatureSessionSundayOrPublicHoliday = _rhs.NatureSessionSundayOrPublicHoliday ;
			this.NatureSessionNbEvening = _rhs.NatureSessionNbEvening ;
			this.NatureSessionNbMorning = _rhs.NatureSessionNbMorning ;
			// Nullable dates are copied as they are. A null start date stays null in the copy, and
			// a set one keeps its milliseconds.
			this.NatureSessionStartDate = _rhs.NatureSessionStartDate ;
			this.NatureProgrammNbPerDay = _rhs.NatureProgrammNbPerDay ;
			this.NatureProgrammNbPerWeek = _rhs.NatureProgrammNbPerWeek ;
			this.NatureProgrammNbPassagePerDay = _rhs.NatureProgrammNbPassagePerDay ;
			this.NatureProgrammNbDays = _rhs.NatureProgrammNbDays ;
			this.NatureProgrammSundayOrPublicHoliday = _rhs.NatureProgrammSundayOrPublicHoliday ;
			this.NatureProgrammStartDate = _rhs.NatureProgrammStartDate ;
			this.NatureSurveillanceNbWeeks = _rhs.NatureSurveillanceNbWeeks ;
			this.NatureSurveillanceNbMonths = _rhs.NatureSurveillanceNbMonths ;
			this.NatureSurveillanceStartDate = _rhs.NatureSurveillanceStartDate ;
			this.PatientLocation = _rhs.PatientLocation ;
			this.PrescriptionDate = _rhs.PrescriptionDate ;
			this.PlanningOtherRisk = _rhs.PlanningOtherRisk ;
			// The key columns are copied while the Patient, Prescriber, Hp and Prescription
			// objects are not. The copy therefore names the same related rows by id only, and this
			// constructor leaves its navigation references untouched.
			this.PatientId = _rhs.PatientId ;
			this.PrescriberId = _rhs.PrescriberId ;
			this.HpId = _rhs.HpId ;
			this.SignedDt = _rhs.SignedDt ;
			this.Number = _rhs.Number ;
			// Signed and SignedDt are copied independently of each other. Nothing in this class
			// ties a true Signed to a non-null SignedDt.
			this.Signed = _rhs.Signed ;
			this.Evaluation1 = _rhs.Evaluation1 ;
			this.Evaluation2 = _rhs.Evaluation2 ;
			this.Evaluation3 = _rhs.Evaluation3 ;
			this.Evaluation4 = _rhs.Evaluation4 ;
			this.Evaluation5 = _rhs.Evaluation5 ;
			// PrescriptionId is the last member copied. Any column added to the class needs a line
			// here, as well as a block in InitWith, Merge and IsSame, or the copy keeps whatever
			// value this() gave it.
			this.PrescriptionId = _rhs.PrescriptionId ;
		}

		/// <summary>
		/// Copies every field of _rhs that differs into this record and returns true if anything
		/// changed. When _includeMedicalProperties is false, only the id, timestamp, user stamp and
		/// date are left untouched. All other fields are always compared and copied.
		/// </summary>
		protected override bool InitWith(
			Dsi _rhs,
			bool _includeNavigationProperties,
			bool _includeMedicalProperties,
			bool _includeTimeStampChanges)
		{
			// The base result seeds the flag, so a change found by the base class is reported even
			// if no Dsi field differs.
			var lChanged = base.InitWith(_rhs,
				_includeNavigationProperties,
				_includeMedicalProperties,
				_includeTimeStampChanges) ;

			// With the flag false, the four identity and stamp columns are neither compared nor
			// copied. A record can then take all of _rhs's content while keeping its own id, row
			// version, user and date.
			if (_includeMedicalProperties)
			{
				// Guid equality compares all sixteen bytes. Replacing DsiId here also changes what
				// the Id override hands back to the base class, because both names share one
				// stored value.
				if (this.DsiId != _rhs.DsiId)
				{
					this.DsiId = _rhs.DsiId;
					lChanged = true;
				}

				// Timestamp bytes are compared by content. A null on one side only counts as a
				// difference, and null on both sides counts as equal.
				if (
				   (this.DsiTs == null && _rhs.DsiTs != null) ||
				   (this.DsiTs != null && _rhs.DsiTs == null))
				{
					// When _rhs has no bytes this sets DsiTs to null. When this record had none,
					// it adopts _rhs's array object directly rather than a copy of it.
					this.DsiTs = _rhs.DsiTs;

					// A timestamp change alone reports true only when the caller asks for
					// timestamp changes. The bytes are still copied either way.
					lChanged |= _includeTimeStampChanges;
				}
				else if (_rhs.DsiTs != null &&
					 this.DsiTs != null &&
					 !(_rhs.DsiTs.SequenceEqual(this.DsiTs)))
				{
					// Here both arrays exist and differ, so this record drops its own array and
					// holds _rhs's array object. A later write into that array's bytes shows
					// through both records.
					this.DsiTs = _rhs.DsiTs;

					// Example: with _includeTimeStampChanges false and only the bytes differing,
					// DsiTs is still replaced but lChanged keeps the base result. A caller can
					// then get false back even though this record was modified.
					lChanged |= _includeTimeStampChanges;
				}
				// An empty user stamp from _rhs never overwrites the current one. This keeps a
				// known author when the incoming record carries no user.
				if (this.DsiUs != _rhs.DsiUs && _rhs.DsiUs != Guid.Empty)
				{
					// Example: this record has user U1 and _rhs has Guid.Empty, so nothing is
					// copied and lChanged is untouched. If _rhs has U2 instead, U2 is stored and
					// the result becomes true.
					this.DsiUs = _rhs.DsiUs;
					lChanged = true;
				}
				// Dates are compared with the millisecond part removed, so a store that drops
				// milliseconds does not cause a false change. For example, 10:15:30.742 becomes
				// 10:15:30.000 on both sides. Only the millisecond component is subtracted, so
				// ticks finer than a millisecond still count.
				if (this.DsiDt.AddMilliseconds(-this.DsiDt.Millisecond) != _rhs.DsiDt.AddMilliseconds(-_rhs.DsiDt.Millisecond))
				{
					// The untruncated incoming date is stored, not the truncated one used for
					// comparison.
					this.DsiDt = _rhs.DsiDt;
					// DateTime equality compares ticks only and ignores Kind, so a Utc value and a
					// Local value with the same ticks count as equal here. Subtracting the
					// millisecond component lands on the start of the same second, so the
					// truncation cannot fall below DateTime.MinValue.
					lChanged = true;
				}
			}
			// From here on every comparison runs regardless of the flags. Enum members compare by
			// their underlying value, so two records holding the same number are equal even when
			// that number has no named member.
			if (this.StateHearing != _rhs.StateHearing)
			{
				this.StateHearing = _rhs.StateHearing;
				// Once lChanged is true, no later block sets it back. The method keeps going so
				// that every differing field is copied, not only the first one found.
				lChanged = true;
			}

			if (this.StateMoodBehavior != _rhs.StateMoodBehavior)
			{
				this.StateMoodBehavior = _rhs.StateMoodBehavior;
				lChanged = true;
			}

			if (this.StateSensoryCommunication != _rhs.StateSensoryCommunication)
			{
				this.StateSensoryCommunication = _rhs.StateSensoryCommunication;
				lChanged = true;
			}

			if (this.StateFoodThirst != _rhs.StateFoodThirst)
			{
				this.StateFoodThirst = _rhs.StateFoodThirst;
				lChanged = true;
			}

			if (this.StateContinent != _rhs.StateContinent)
			{
				this.StateContinent = _rhs.StateContinent;
				lChanged = true;
			}

			if (this.StateMovingAbility != _rhs.StateMovingAbility)
			{
				this.StateMovingAbility = _rhs.StateMovingAbility;
				lChanged = true;
			}

			if (this.StateHygiene != _rhs.StateHygiene)
			{
				this.StateHygiene = _rhs.StateHygiene;
				lChanged = true;
			}

			if (this.StateSkin != _rhs.StateSkin)
			{
				this.StateSkin = _rhs.StateSkin;
				lChanged = true;
			}

			if (this.StateRiskEsquarre != _rhs.StateRiskEsquarre)
			{
				this.StateRiskEsquarre = _rhs.StateRiskEsquarre;
				lChanged = true;
			}

			// Lifted != on int?: null against 0 is a change, null against null is not. Example:
			// this record holds 5 and _rhs holds null, so the field becomes null and the method
			// reports true.
			if (this.StateRiskEsquarreNorton != _rhs.StateRiskEsquarreNorton)
			{
				this.StateRiskEsquarreNorton = _rhs.StateRiskEsquarreNorton;
				lChanged = true;
			}

			if (this.StatePain != _rhs.StatePain)
			{
				this.StatePain = _rhs.StatePain;
				lChanged = true;
			}

			// The pain score follows the same nullable rule, so clearing a recorded score to null
			// counts as a change just like editing it from 3 to 6.
			if (this.StatePainEVA != _rhs.StatePainEVA)
			{
				this.StatePainEVA = _rhs.StatePainEVA;
				lChanged = true;
			}

			if (this.StateSocialLife != _rhs.StateSocialLife)
			{
				this.StateSocialLife = _rhs.StateSocialLife;
				lChanged = true;
			}

			if (this.StateSupport != _rhs.StateSupport)
			{
				this.StateSupport = _rhs.StateSupport;
				lChanged = true;
			}

			if (this.StateAwareHealth != _rhs.StateAwareHealth)
			{
				this.StateAwareHealth = _rhs.StateAwareHealth;
				lChanged = true;
			}

			if (this.StateAutonomy != _rhs.StateAutonomy)
			{
				this.StateAutonomy = _rhs.StateAutonomy;
				lChanged = true;
			}

			if (this.StateInterventionOtherThanIDE != _rhs.StateInterventionOtherThanIDE)
			{
				this.StateInterventionOtherThanIDE = _rhs.StateInterventionOtherThanIDE;
				lChanged = true;
			}

			// Strings compare by value. Null and "" are different here, so a side that turns empty
			// strings into null will register a change.
			if (this.StateInterventionOtherThanIDEDetail != _rhs.StateInterventionOtherThanIDEDetail)
			{
				// String != is an ordinal, case-sensitive comparison. Example: "abc" against "ABC"
				// counts as different, and so does "abc" against "abc " with a trailing space.
				this.StateInterventionOtherThanIDEDetail = _rhs.StateInterventionOtherThanIDEDetail;
				lChanged = true;
			}

			if (this.StateEnvironment != _rhs.StateEnvironment)
			{
				this.StateEnvironment = _rhs.StateEnvironment;
				lChanged = true;
			}

			// Height and weight are text, so "70" and "70.0" differ here even though they read as
			// the same number. Any numeric meaning is left to the code that reads them.
			if (this.StateHeight != _rhs.StateHeight)
			{
				this.StateHeight = _rhs.StateHeight;
				lChanged = true;
			}

			if (this.StateWeight != _rhs.StateWeight)
			{
				this.StateWeight = _rhs.StateWeight;
				lChanged = true;
			}

			// Bool fields compare directly. A flip from false to true and one from true to false
			// both set lChanged.
			if (this.StatePenibilityPhysical != _rhs.StatePenibilityPhysical)
			{
				this.StatePenibilityPhysical = _rhs.StatePenibilityPhysical;
				lChanged = true;
			}

			// Each cause string is compared on its own. Clearing StatePenibilityPhysical does not
			// clear this text, and a change to the text alone is still reported.
			if (this.StatePenibilityPhysicalCause != _rhs.StatePenibilityPhysicalCause)
			{
				this.StatePenibilityPhysicalCause = _rhs.StatePenibilityPhysicalCause;
				lChanged = true;
			}

			if (this.StatePenibilityPsychologic != _rhs.StatePenibilityPsychologic)
			{
				this.StatePenibilityPsychologic = _rhs.StatePenibilityPsychologic;
				lChanged = true;
			}

			if (this.StatePenibilityPsychologicCause != _rhs.StatePenibilityPsychologicCause)
			{
				this.StatePenibilityPsychologicCause = _rhs.StatePenibilityPsychologicCause;
				lChanged = true;
			}

			if (this.StatePenibilityEnvironmental != _rhs.StatePenibilityEnvironmental)
			{
				this.StatePenibilityEnvironmental = _rhs.StatePenibilityEnvironmental;
				lChanged = true;
			}

			if (this.StatePenibilityEnvironmentalCause != _rhs.StatePenibilityEnvironmentalCause)
			{
				this.StatePenibilityEnvironmentalCause = _rhs.StatePenibilityEnvironmentalCause;
				lChanged = true;
			}

			// The Overview fields are int?, so a score cleared to null reports a change, while two
			// nulls count as equal.
			if (this.OverviewLearn != _rhs.OverviewLearn)
			{
				this.OverviewLearn = _rhs.OverviewLearn;
				lChanged = true;
			}

			if (this.OverviewRecreate != _rhs.OverviewRecreate)
			{
				this.OverviewRecreate = _rhs.OverviewRecreate;
				lChanged = true;
			}

			if (this.OverviewKeepBusy != _rhs.OverviewKeepBusy)
			{
				this.OverviewKeepBusy = _rhs.OverviewKeepBusy;
				lChanged = true;
			}

			if (this.OverviewAct != _rhs.OverviewAct)
			{
				this.OverviewAct = _rhs.OverviewAct;
				lChanged = true;
			}

			if (this.OverviewCommunicate != _rhs.OverviewCommunicate)
			{
				this.OverviewCommunicate = _rhs.OverviewCommunicate;
				lChanged = true;
			}

			if (this.OverviewAvoidDangers != _rhs.OverviewAvoidDangers)
			{
				this.OverviewAvoidDangers = _rhs.OverviewAvoidDangers;
				lChanged = true;
			}

			if (this.OverviewWash != _rhs.OverviewWash)
			{
				this.OverviewWash = _rhs.OverviewWash;
				lChanged = true;
			}

			if (this.OverviewKeepWarm != _rhs.OverviewKeepWarm)
			{
				this.OverviewKeepWarm = _rhs.OverviewKeepWarm;
				lChanged = true;
			}

			if (this.OverviewDressUndress != _rhs.OverviewDressUndress)
			{
				this.OverviewDressUndress = _rhs.OverviewDressUndress;
				lChanged = true;
			}

			if (this.OverviewSleep != _rhs.OverviewSleep)
			{
				this.OverviewSleep = _rhs.OverviewSleep;
				lChanged = true;
			}

			if (this.OverviewPosture != _rhs.OverviewPosture)
			{
				this.OverviewPosture = _rhs.OverviewPosture;
				lChanged = true;
			}

			if (this.OverviewDefecate != _rhs.OverviewDefecate)
			{
				this.OverviewDefecate = _rhs.OverviewDefecate;
				lChanged = true;
			}

			if (this.OverviewDrinkEat != _rhs.OverviewDrinkEat)
			{
				this.OverviewDrinkEat = _rhs.OverviewDrinkEat;
				lChanged = true;
			}

			if (this.OverviewBreathe != _rhs.OverviewBreathe)
			{
				this.OverviewBreathe = _rhs.OverviewBreathe;
				lChanged = true;
			}

			// Each goal is an independent bool. Several can be true at once, and each one that
			// differs is copied and reported.
			if (this.GoalProtect != _rhs.GoalProtect)
			{
				this.GoalProtect = _rhs.GoalProtect;
				lChanged = true;
			}

			if (this.GoalMaintain != _rhs.GoalMaintain)
			{
				this.GoalMaintain = _rhs.GoalMaintain;
				lChanged = true;
			}

			if (this.GoalMonitor != _rhs.GoalMonitor)
			{
				this.GoalMonitor = _rhs.GoalMonitor;
				lChanged = true;
			}

			if (this.GoalReinsert != _rhs.GoalReinsert)
			{
				this.GoalReinsert = _rhs.GoalReinsert;
				lChanged = true;
			}

			if (this.GoalRestore != _rhs.GoalRestore)
			{
				this.GoalRestore = _rhs.GoalRestore;
				lChanged = true;
			}

			if (this.GoalPromote != _rhs.GoalPromote)
			{
				this.GoalPromote = _rhs.GoalPromote;
				lChanged = true;
			}

			if (this.GoalReadaptation != _rhs.GoalReadaptation)
			{
				this.GoalReadaptation = _rhs.GoalReadaptation;
				lChanged = true;
			}

			if (this.GoalPrevent != _rhs.GoalPrevent)
			{
				this.GoalPrevent = _rhs.GoalPrevent;
				lChanged = true;
			}

			if (this.GoalCompensate != _rhs.GoalCompensate)
			{
				this.GoalCompensate = _rhs.GoalCompensate;
				lChanged = true;
			}

			if (this.GoalTeach != _rhs.GoalTeach)
			{
				this.GoalTeach = _rhs.GoalTeach;
				lChanged = true;
			}

			if (this.GoalInsertion != _rhs.GoalInsertion)
			{
				this.GoalInsertion = _rhs.GoalInsertion;
				lChanged = true;
			}

			// Plain int counts compare exactly. This class enforces no range, so zero or negative
			// values are copied through like any other.
			if (this.NatureSessionNbPerDay != _rhs.NatureSessionNbPerDay)
			{
				this.NatureSessionNbPerDay = _rhs.NatureSessionNbPerDay;
				lChanged = true;
			}

			if (this.NatureSessionNbPerWeek != _rhs.NatureSessionNbPerWeek)
			{
				this.NatureSessionNbPerWeek = _rhs.NatureSessionNbPerWeek;
				lChanged = true;
			}

			if (this.NatureSessionNbPassagePerDay != _rhs.NatureSessionNbPassagePerDay)
			{
				this.NatureSessionNbPassagePerDay = _rhs.NatureSessionNbPassagePerDay;
				lChanged = true;
			}

			if (this.NatureSessionNbWeeks != _rhs.NatureSessionNbWeeks)
			{
				this.NatureSessionNbWeeks = _rhs.NatureSessionNbWeeks;
				lChanged = true;
			}

			if (this.NatureSessionNbMonths != _rhs.NatureSessionNbMonths)
			{
				this.NatureSessionNbMonths = _rhs.NatureSessionNbMonths;
				lChanged = true;
			}

			if (this.NatureSessionSundayOrPublicHoliday != _rhs.NatureSessionSundayOrPublicHoliday)
			{
				this.NatureSessionSundayOrPublicHoliday = _rhs.NatureSessionSundayOrPublicHoliday;
				lChanged = true;
			}

			if (this.NatureSessionNbEvening != _rhs.NatureSessionNbEvening)
			{
				this.NatureSessionNbEvening = _rhs.NatureSessionNbEvening;
				lChanged = true;
			}

			if (this.NatureSessionNbMorning != _rhs.NatureSessionNbMorning)
			{
				this.NatureSessionNbMorning = _rhs.NatureSessionNbMorning;
				lChanged = true;
			}

			// Nullable dates: null equals only null. Otherwise the comparison drops milliseconds
			// the same way as DsiDt.
			if (
				(this.NatureSessionStartDate == null ? (DateTime?)null : this.NatureSessionStartDate.Value.AddMilliseconds(-this.NatureSessionStartDate.Value.Millisecond)) !=
				(_rhs.NatureSessionStartDate == null ? (DateTime?)null : _rhs.NatureSessionStartDate.Value.AddMilliseconds(-_rhs.NatureSessionStartDate.Value.Millisecond)))
			{
				// Example: this record holds 09:00:00.250 and _rhs holds 09:00:00.900 on the same
				// day; both truncate to 09:00:00.000, so nothing is copied. If _rhs is null and
				// this record has a value, null is stored and true returned.
				this.NatureSessionStartDate = _rhs.NatureSessionStartDate;
				lChanged = true;
			}

			if (this.NatureProgrammNbPerDay != _rhs.NatureProgrammNbPerDay)
			{
				this.NatureProgrammNbPerDay = _rhs.NatureProgrammNbPerDay;
				lChanged = true;
			}

			if (this.NatureProgrammNbPerWeek != _rhs.NatureProgrammNbPerWeek)
			{
				this.NatureProgrammNbPerWeek = _rhs.NatureProgrammNbPerWeek;
				lChanged = true;
			}

			if (this.NatureProgrammNbPassagePerDay != _rhs.NatureProgrammNbPassagePerDay)
			{
				this.NatureProgrammNbPassagePerDay = _rhs.NatureProgrammNbPassagePerDay;
				lChanged = true;
			}

			if (this.NatureProgrammNbDays != _rhs.NatureProgrammNbDays)
			{
				this.NatureProgrammNbDays = _rhs.NatureProgrammNbDays;
				lChanged = true;
			}

			if (this.NatureProgrammSundayOrPublicHoliday != _rhs.NatureProgrammSundayOrPublicHoliday)
			{
				this.NatureProgrammSundayOrPublicHoliday = _rhs.NatureProgrammSundayOrPublicHoliday;
				lChanged = true;
			}

			if (
				(this.NatureProgrammStartDate == null ? (DateTime?)null : this.NatureProgrammStartDate.Value.AddMilliseconds(-this.NatureProgrammStartDate.Value.Millisecond)) !=
				(_rhs.NatureProgrammStartDate == null ? (DateTime?)null : _rhs.NatureProgrammStartDate.Value.AddMilliseconds(-_rhs.NatureProgrammStartDate.Value.Millisecond)))
			{
				// The program start date uses the same truncated comparison, so it changes only
				// when the second or a coarser part differs, or when one side is null.
				this.NatureProgrammStartDate = _rhs.NatureProgrammStartDate;
				lChanged = true;
			}

			if (this.NatureSurveillanceNbWeeks != _rhs.NatureSurveillanceNbWeeks)
			{
				this.NatureSurveillanceNbWeeks = _rhs.NatureSurveillanceNbWeeks;
				lChanged = true;
			}

			if (this.NatureSurveillanceNbMonths != _rhs.NatureSurveillanceNbMonths)
			{
				this.NatureSurveillanceNbMonths = _rhs.NatureSurveillanceNbMonths;
				lChanged = true;
			}

			if (
				(this.NatureSurveillanceStartDate == null ? (DateTime?)null : this.NatureSurveillanceStartDate.Value.AddMilliseconds(-this.NatureSurveillanceStartDate.Value.Millisecond)) !=
				(_rhs.NatureSurveillanceStartDate == null ? (DateTime?)null : _rhs.NatureSurveillanceStartDate.Value.AddMilliseconds(-_rhs.NatureSurveillanceStartDate.Value.Millisecond)))
			{
				this.NatureSurveillanceStartDate = _rhs.NatureSurveillanceStartDate;
				lChanged = true;
			}

			// PatientLocation is an enum and compares by its underlying value, like the state
			// fields.
			if (this.PatientLocation != _rhs.PatientLocation)
			{
				this.PatientLocation = _rhs.PatientLocation;
				lChanged = true;
			}

			if (
				(this.PrescriptionDate == null ? (DateTime?)null : this.PrescriptionDate.Value.AddMilliseconds(-this.PrescriptionDate.Value.Millisecond)) !=
				(_rhs.PrescriptionDate == null ? (DateTime?)null : _rhs.PrescriptionDate.Value.AddMilliseconds(-_rhs.PrescriptionDate.Value.Millisecond)))
			{
				// As with the other nullable dates, the stored value is _rhs's untruncated date
				// with its milliseconds, not the truncated value used for the test.
				this.PrescriptionDate = _rhs.PrescriptionDate;
				lChanged = true;
			}

			if (this.PlanningOtherRisk != _rhs.PlanningOtherRisk)
			{
				this.PlanningOtherRisk = _rhs.PlanningOtherRisk;
				lChanged = true;
			}

			// PatientId is a plain Guid. Changing it here does not touch the Patient object, which
			// is only reassigned in the navigation block below.
			if (this.PatientId != _rhs.PatientId)
			{
				this.PatientId = _rhs.PatientId;
				lChanged = true;
			}

			// PrescriberId is Guid?, so null and Guid.Empty count as different values under lifted
			// !=.
			if (this.PrescriberId != _rhs.PrescriberId)
			{
				this.PrescriberId = _rhs.PrescriberId;
				lChanged = true;
			}

			if (this.HpId != _rhs.HpId)
			{
				this.HpId = _rhs.HpId;
				lChanged = true;
			}

			if (
				(this.SignedDt == null ? (DateTime?)null : this.SignedDt.Value.AddMilliseconds(-this.SignedDt.Value.Millisecond)) !=
				(_rhs.SignedDt == null ? (DateTime?)null : _rhs.SignedDt.Value.AddMilliseconds(-_rhs.SignedDt.Value.Millisecond)))
			{
				// SignedDt also ignores milliseconds here. A signature time stored back without
				// its milliseconds is therefore not reported as a change.
				this.SignedDt = _rhs.SignedDt;
				lChanged = true;
			}

			if (this.Number != _rhs.Number)
			{
				// Number is compared exactly. A renumbered record reports a change even if nothing
				// else differs.
				this.Number = _rhs.Number;
				lChanged = true;
			}

			if (this.Signed != _rhs.Signed)
			{
				// Signed is compared without looking at SignedDt, so each of the two can be
				// reported as changed on its own.
				this.Signed = _rhs.Signed;
				lChanged = true;
			}

			// The five evaluation texts compare like the other strings: ordinal, case-sensitive,
			// and null differs from "".
			if (this.Evaluation1 != _rhs.Evaluation1)
			{
				this.Evaluation1 = _rhs.Evaluation1;
				lChanged = true;
			}

			if (this.Evaluation2 != _rhs.Evaluation2)
			{
				this.Evaluation2 = _rhs.Evaluation2;
				lChanged = true;
			}

			if (this.Evaluation3 != _rhs.Evaluation3)
			{
				this.Evaluation3 = _rhs.Evaluation3;
				lChanged = true;
			}

			if (this.Evaluation4 != _rhs.Evaluation4)
			{
				this.Evaluation4 = _rhs.Evaluation4;
				lChanged = true;
			}

			if (this.Evaluation5 != _rhs.Evaluation5)
			{
				this.Evaluation5 = _rhs.Evaluation5;
				lChanged = true;
			}

			if (this.PrescriptionId != _rhs.PrescriptionId)
			{
				this.PrescriptionId = _rhs.PrescriptionId;
				// Each block only ever sets lChanged to true, so the order of the blocks does not
				// affect the returned value, only the order in which fields are written.
				lChanged = true;
			}

			// Navigation references are assigned from _rhs as shared objects. The result is forced
			// to true whenever they are included, even if the references are identical.
			if (_includeNavigationProperties)
			{
				lChanged = true; // les propriétés de navigtion sont considérées comme n'étant pas les propriétés médicales
				// Hp is assigned even when _rhs.Hp is null, which clears this record's reference.
				// HpId is not touched by this block, so the key keeps the value set by the scalar
				// comparison above.
				this.Hp = _rhs.Hp;
				this.Patient = _rhs.Patient;
				this.Prescriber = _rhs.Prescriber;
				// This replaces the planning collection with _rhs's own instance. Later edits
				// through either record affect both.
				this.DsiPlannings = _rhs.DsiPlannings;
				// Prescription is taken from _rhs like the other references. Its key
				// PrescriptionId was already handled by the scalar blocks, whatever the navigation
				// flag.
				this.Prescription = _rhs.Prescription;
			}
			// The result combines the base result, every scalar change, optional row-version
			// changes and the forced navigation flag. False means none of these applied.
			return lChanged;

		}

		/// <summary>
		/// Three-way merge of concurrent edits. _historycalEntity is the common ancestor,
		/// _updatedEntity is the incoming version and _editedEntity is the local edit. The rule for
		/// each field: the local value wins only if the local side changed it and the incoming side
		/// did not. In every other case the incoming value wins. For example, with ancestor A,
		/// incoming A and local B, the result is B. With ancestor A, incoming C and local B, the
		/// result is C. With ancestor A, incoming C and local A, the result is C.
		/// </summary>
		protected override void Merge(
			Dsi _historycalEntity,
			Dsi _updatedEntity,
			Dsi _editedEntity)
		{
			// Base fields are merged first; the Dsi fields below overwrite only their own members.
			base.Merge(_historycalEntity,
				_updatedEntity,
				_editedEntity);

			// This same if/else pattern repeats for every scalar field below. When extending the
			// class, add a block for each new field, or it will keep whatever value this record
			// already had.
			if (_historycalEntity.StateHearing != _editedEntity.StateHearing)
			{
				// Merge itself assigns none of DsiId, DsiTs, DsiUs or DsiDt. The Dsi fields start
				// here with StateHearing. If base.Merge returns, a null argument throws
				// NullReferenceException on the first field read. When both sides changed the
				// field to the same value, the inner test fails and the incoming value is taken,
				// which is that same value, so an agreed edit is kept.
				this.StateHearing = _historycalEntity.StateHearing == _updatedEntity.StateHearing
					? _editedEntity.StateHearing
					: _updatedEntity.StateHearing;
			}
			else
			{
				// The else branch also covers the case where neither side changed the field. The
				// incoming value is then usually the ancestor's value, carried over through
				// _updatedEntity.
				this.StateHearing = _updatedEntity.StateHearing;
			}

			if (_historycalEntity.StateMoodBehavior != _editedEntity.StateMoodBehavior)
			{
				this.StateMoodBehavior = _historycalEntity.StateMoodBehavior == _updatedEntity.StateMoodBehavior
					? _editedEntity.StateMoodBehavior
					: _updatedEntity.StateMoodBehavior;
			}
			else
			{
				this.StateMoodBehavior = _updatedEntity.StateMoodBehavior;
			}

			if (_historycalEntity.StateSensoryCommunication != _editedEntity.StateSensoryCommunication)
			{
				this.StateSensoryCommunication = _historycalEntity.StateSensoryCommunication == _updatedEntity.StateSensoryCommunication
					? _editedEntity.StateSensoryCommunication
					: _updatedEntity.StateSensoryCommunication;
			}
			else
			{
				this.StateSensoryCommunication = _updatedEntity.StateSensoryCommunication;
			}

			if (_historycalEntity.StateFoodThirst != _editedEntity.StateFoodThirst)
			{
				this.StateFoodThirst = _historycalEntity.StateFoodThirst == _updatedEntity.StateFoodThirst
					? _editedEntity.StateFoodThirst
					: _updatedEntity.StateFoodThirst;
			}
			else
			{
				this.StateFoodThirst = _updatedEntity.StateFoodThirst;
			}

			if (_historycalEntity.StateContinent != _editedEntity.StateContinent)
			{
				this.StateContinent = _historycalEntity.StateContinent == _updatedEntity.StateContinent
					? _editedEntity.StateContinent
					: _updatedEntity.StateContinent;
			}
			else
			{
				this.StateContinent = _updatedEntity.StateContinent;
			}

			if (_historycalEntity.StateMovingAbility != _editedEntity.StateMovingAbility)
			{
				this.StateMovingAbility = _historycalEntity.StateMovingAbility == _updatedEntity.StateMovingAbility
					? _editedEntity.StateMovingAbility
					: _updatedEntity.StateMovingAbility;
			}
			else
			{
				this.StateMovingAbility = _updatedEntity.StateMovingAbility;
			}

			if (_historycalEntity.StateHygiene != _editedEntity.StateHygiene)
			{
				this.StateHygiene = _historycalEntity.StateHygiene == _updatedEntity.StateHygiene
					? _editedEntity.StateHygiene
					: _updatedEntity.StateHygiene;
			}
			else
			{
				this.StateHygiene = _updatedEntity.StateHygiene;
			}

			if (_historycalEntity.StateSkin != _editedEntity.StateSkin)
			{
				this.StateSkin = _historycalEntity.StateSkin == _updatedEntity.StateSkin
					? _editedEntity.StateSkin
					: _updatedEntity.StateSkin;
			}
			else
			{
				this.StateSkin = _updatedEntity.StateSkin;
			}

			if (_historycalEntity.StateRiskEsquarre != _editedEntity.StateRiskEsquarre)
			{
				this.StateRiskEsquarre = _historycalEntity.StateRiskEsquarre == _updatedEntity.StateRiskEsquarre
					? _editedEntity.StateRiskEsquarre
					: _updatedEntity.StateRiskEsquarre;
			}
			else
			{
				this.StateRiskEsquarre = _updatedEntity.StateRiskEsquarre;
			}

			if (_historycalEntity.StateRiskEsquarreNorton != _editedEntity.StateRiskEsquarreNorton)
			{
				this.StateRiskEsquarreNorton = _historycalEntity.StateRiskEsquarreNorton == _updatedEntity.StateRiskEsquarreNorton
					? _editedEntity.StateRiskEsquarreNorton
					: _updatedEntity.StateRiskEsquarreNorton;
			}
			else
			{
				this.StateRiskEsquarreNorton = _updatedEntity.StateRiskEsquarreNorton;
			}

			if (_historycalEntity.StatePain != _editedEntity.StatePain)
			{
				// StatePain is an enum, so the three-way tests compare underlying values.
				this.StatePain = _historycalEntity.StatePain == _updatedEntity.StatePain
					? _editedEntity.StatePain
					: _updatedEntity.StatePain;
			}
			else
			{
				this.StatePain = _updatedEntity.StatePain;
			}

			if (_historycalEntity.StatePainEVA != _editedEntity.StatePainEVA)
			{
				// Example with the int? pain score: ancestor 4, local null, incoming 4 yields
				// null, so a local clearing survives. Ancestor null, local 3, incoming 7 yields 7,
				// because the incoming side also changed it.
				this.StatePainEVA = _historycalEntity.StatePainEVA == _updatedEntity.StatePainEVA
					? _editedEntity.StatePainEVA
					: _updatedEntity.StatePainEVA;
			}
			else
			{
				this.StatePainEVA = _updatedEntity.StatePainEVA;
			}

			if (_historycalEntity.StateSocialLife != _editedEntity.StateSocialLife)
			{
				this.StateSocialLife = _historycalEntity.StateSocialLife == _updatedEntity.StateSocialLife
					? _editedEntity.StateSocialLife
					: _updatedEntity.StateSocialLife;
			}
			else
			{
				this.StateSocialLife = _updatedEntity.StateSocialLife;
			}

			if (_historycalEntity.StateSupport != _editedEntity.StateSupport)
			{
				this.StateSupport = _historycalEntity.StateSupport == _updatedEntity.StateSupport
					? _editedEntity.StateSupport
					: _updatedEntity.StateSupport;
			}
			else
			{
				this.StateSupport = _updatedEntity.StateSupport;
			}

			if (_historycalEntity.StateAwareHealth != _editedEntity.StateAwareHealth)
			{
				this.StateAwareHealth = _historycalEntity.StateAwareHealth == _updatedEntity.StateAwareHealth
					? _editedEntity.StateAwareHealth
					: _updatedEntity.StateAwareHealth;
			}
			else
			{
				this.StateAwareHealth = _updatedEntity.StateAwareHealth;
			}

			if (_historycalEntity.StateAutonomy != _editedEntity.StateAutonomy)
			{
				this.StateAutonomy = _historycalEntity.StateAutonomy == _updatedEntity.StateAutonomy
					? _editedEntity.StateAutonomy
					: _updatedEntity.StateAutonomy;
			}
			else
			{
				this.StateAutonomy = _updatedEntity.StateAutonomy;
			}

			if (_historycalEntity.StateInterventionOtherThanIDE != _editedEntity.StateInterventionOtherThanIDE)
			{
				this.StateInterventionOtherThanIDE = _historycalEntity.StateInterventionOtherThanIDE == _updatedEntity.StateInterventionOtherThanIDE
					? _editedEntity.StateInterventionOtherThanIDE
					: _updatedEntity.StateInterventionOtherThanIDE;
			}
			else
			{
				this.StateInterventionOtherThanIDE = _updatedEntity.StateInterventionOtherThanIDE;
			}

			if (_historycalEntity.StateInterventionOtherThanIDEDetail != _editedEntity.StateInterventionOtherThanIDEDetail)
			{
				// Strings merge by ordinal value. Example: ancestor "a", local "a " with a
				// trailing space, incoming "a" keeps the local "a ", because the trailing space
				// counts as a local edit.
				this.StateInterventionOtherThanIDEDetail = _historycalEntity.StateInterventionOtherThanIDEDetail == _updatedEntity.StateInterventionOtherThanIDEDetail
					? _editedEntity.StateInterventionOtherThanIDEDetail
					: _updatedEntity.StateInterventionOtherThanIDEDetail;
			}
			else
			{
				this.StateInterventionOtherThanIDEDetail = _updatedEntity.StateInterventionOtherThanIDEDetail;
			}

			if (_historycalEntity.StateEnvironment != _editedEntity.StateEnvironment)
			{
				this.StateEnvironment = _historycalEntity.StateEnvironment == _updatedEntity.StateEnvironment
					? _editedEntity.StateEnvironment
					: _updatedEntity.StateEnvironment;
			}
			else
			{
				this.StateEnvironment = _updatedEntity.StateEnvironment;
			}

			if (_historycalEntity.StateHeight != _editedEntity.StateHeight)
			{
				this.StateHeight = _historycalEntity.StateHeight == _updatedEntity.StateHeight
					? _editedEntity.StateHeight
					: _updatedEntity.StateHeight;
			}
			else
			{
				this.StateHeight = _updatedEntity.StateHeight;
			}

			if (_historycalEntity.StateWeight != _editedEntity.StateWeight)
			{
				this.StateWeight = _historycalEntity.StateWeight == _updatedEntity.StateWeight
					? _editedEntity.StateWeight
					: _updatedEntity.StateWeight;
			}
			else
			{
				this.StateWeight = _updatedEntity.StateWeight;
			}

			if (_historycalEntity.StatePenibilityPhysical != _editedEntity.StatePenibilityPhysical)
			{
				// Bool example: ancestor false, local true, incoming false yields true. Ancestor
				// false, local true, incoming true also yields true, this time through the
				// incoming side.
				this.StatePenibilityPhysical = _historycalEntity.StatePenibilityPhysical == _updatedEntity.StatePenibilityPhysical
					? _editedEntity.StatePenibilityPhysical
					: _updatedEntity.StatePenibilityPhysical;
			}
			else
			{
				this.StatePenibilityPhysical = _updatedEntity.StatePenibilityPhysical;
			}

			if (_historycalEntity.StatePenibilityPhysicalCause != _editedEntity.StatePenibilityPhysicalCause)
			{
				this.StatePenibilityPhysicalCause = _historycalEntity.StatePenibilityPhysicalCause == _updatedEntity.StatePenibilityPhysicalCause
					? _editedEntity.StatePenibilityPhysicalCause
					: _updatedEntity.StatePenibilityPhysicalCause;
			}
			else
			{
				this.StatePenibilityPhysicalCause = _updatedEntity.StatePenibilityPhysicalCause;
			}

			if (_historycalEntity.StatePenibilityPsychologic != _editedEntity.StatePenibilityPsychologic)
			{
				this.StatePenibilityPsychologic = _historycalEntity.StatePenibilityPsychologic == _updatedEntity.StatePenibilityPsychologic
					? _editedEntity.StatePenibilityPsychologic
					: _updatedEntity.StatePenibilityPsychologic;
			}
			else
			{
				this.StatePenibilityPsychologic = _updatedEntity.StatePenibilityPsychologic;
			}

			if (_historycalEntity.StatePenibilityPsychologicCause != _editedEntity.StatePenibilityPsychologicCause)
			{
				this.StatePenibilityPsychologicCause = _historycalEntity.StatePenibilityPsychologicCause == _updatedEntity.StatePenibilityPsychologicCause
					? _editedEntity.StatePenibilityPsychologicCause
					: _updatedEntity.StatePenibilityPsychologicCause;
			}
			else
			{
				this.StatePenibilityPsychologicCause = _updatedEntity.StatePenibilityPsychologicCause;
			}

			if (_historycalEntity.StatePenibilityEnvironmental != _editedEntity.StatePenibilityEnvironmental)
			{
				this.StatePenibilityEnvironmental = _historycalEntity.StatePenibilityEnvironmental == _updatedEntity.StatePenibilityEnvironmental
					? _editedEntity.StatePenibilityEnvironmental
					: _updatedEntity.StatePenibilityEnvironmental;
			}
			else
			{
				this.StatePenibilityEnvironmental = _updatedEntity.StatePenibilityEnvironmental;
			}

			if (_historycalEntity.StatePenibilityEnvironmentalCause != _editedEntity.StatePenibilityEnvironmentalCause)
			{
				this.StatePenibilityEnvironmentalCause = _historycalEntity.StatePenibilityEnvironmentalCause == _updatedEntity.StatePenibilityEnvironmentalCause
					? _editedEntity.StatePenibilityEnvironmentalCause
					: _updatedEntity.StatePenibilityEnvironmentalCause;
			}
			else
			{
				this.StatePenibilityEnvironmentalCause = _updatedEntity.StatePenibilityEnvironmentalCause;
			}

			if (_historycalEntity.OverviewLearn != _editedEntity.OverviewLearn)
			{
				// Overview scores merge as nullable ints. Example: ancestor 2, local 2, incoming
				// null yields null, since only the incoming side changed it.
				this.OverviewLearn = _historycalEntity.OverviewLearn == _updatedEntity.OverviewLearn
					? _editedEntity.OverviewLearn
					: _updatedEntity.OverviewLearn;
			}
			else
			{
				this.OverviewLearn = _updatedEntity.OverviewLearn;
			}

			if (_historycalEntity.OverviewRecreate != _editedEntity.OverviewRecreate)
			{
				this.OverviewRecreate = _historycalEntity.OverviewRecreate == _updatedEntity.OverviewRecreate
					? _editedEntity.OverviewRecreate
					: _updatedEntity.OverviewRecreate;
			}
			else
			{
				this.OverviewRecreate = _updatedEntity.OverviewRecreate;
			}

			if (_historycalEntity.OverviewKeepBusy != _editedEntity.OverviewKeepBusy)
			{
				this.OverviewKeepBusy = _historycalEntity.OverviewKeepBusy == _updatedEntity.OverviewKeepBusy
					? _editedEntity.OverviewKeepBusy
					: _updatedEntity.OverviewKeepBusy;
			}
			else
			{
				this.OverviewKeepBusy = _updatedEntity.OverviewKeepBusy;
			}

			if (_historycalEntity.OverviewAct != _editedEntity.OverviewAct)
			{
				this.OverviewAct = _historycalEntity.OverviewAct == _updatedEntity.OverviewAct
					? _editedEntity.OverviewAct
					: _updatedEntity.OverviewAct;
			}
			else
			{
				this.OverviewAct = _updatedEntity.OverviewAct;
			}

			if (_historycalEntity.OverviewCommunicate != _editedEntity.OverviewCommunicate)
			{
				this.OverviewCommunicate = _historycalEntity.OverviewCommunicate == _updatedEntity.OverviewCommunicate
					? _editedEntity.OverviewCommunicate
					: _updatedEntity.OverviewCommunicate;
			}
			else
			{
				this.OverviewCommunicate = _updatedEntity.OverviewCommunicate;
			}

			if (_historycalEntity.OverviewAvoidDangers != _editedEntity.OverviewAvoidDangers)
			{
				this.OverviewAvoidDangers = _historycalEntity.OverviewAvoidDangers == _updatedEntity.OverviewAvoidDangers
					? _editedEntity.OverviewAvoidDangers
					: _updatedEntity.OverviewAvoidDangers;
			}
			else
			{
				this.OverviewAvoidDangers = _updatedEntity.OverviewAvoidDangers;
			}

			if (_historycalEntity.OverviewWash != _editedEntity.OverviewWash)
			{
				this.OverviewWash = _historycalEntity.OverviewWash == _updatedEntity.OverviewWash
					? _editedEntity.OverviewWash
					: _updatedEntity.OverviewWash;
			}
			else
			{
				this.OverviewWash = _updatedEntity.OverviewWash;
			}

			if (_historycalEntity.OverviewKeepWarm != _editedEntity.OverviewKeepWarm)
			{
				this.OverviewKeepWarm = _historycalEntity.OverviewKeepWarm == _updatedEntity.OverviewKeepWarm
					? _editedEntity.OverviewKeepWarm
					: _updatedEntity.OverviewKeepWarm;
			}
			else
			{
				this.OverviewKeepWarm = _updatedEntity.OverviewKeepWarm;
			}

			if (_historycalEntity.OverviewDressUndress != _editedEntity.OverviewDressUndress)
			{
				this.OverviewDressUndress = _historycalEntity.OverviewDressUndress == _updatedEntity.OverviewDressUndress
					? _editedEntity.OverviewDressUndress
					: _updatedEntity.OverviewDressUndress;
			}
			else
			{
				this.OverviewDressUndress = _updatedEntity.OverviewDressUndress;
			}

			if (_historycalEntity.OverviewSleep != _editedEntity.OverviewSleep)
			{
				this.OverviewSleep = _historycalEntity.OverviewSleep == _updatedEntity.OverviewSleep
					? _editedEntity.OverviewSleep
					: _updatedEntity.OverviewSleep;
			}
			else
			{
				this.OverviewSleep = _updatedEntity.OverviewSleep;
			}

			if (_historycalEntity.OverviewPosture != _editedEntity.OverviewPosture)
			{
				this.OverviewPosture = _historycalEntity.OverviewPosture == _updatedEntity.OverviewPosture
					? _editedEntity.OverviewPosture
					: _updatedEntity.OverviewPosture;
			}
			else
			{
				this.OverviewPosture = _updatedEntity.OverviewPosture;
			}

			if (_historycalEntity.OverviewDefecate != _editedEntity.OverviewDefecate)
			{
				this.OverviewDefecate = _historycalEntity.OverviewDefecate == _updatedEntity.OverviewDefecate
					? _editedEntity.OverviewDefecate
					: _updatedEntity.OverviewDefecate;
			}
			else
			{
				this.OverviewDefecate = _updatedEntity.OverviewDefecate;
			}

			if (_historycalEntity.OverviewDrinkEat != _editedEntity.OverviewDrinkEat)
			{
				this.OverviewDrinkEat = _historycalEntity.OverviewDrinkEat == _updatedEntity.OverviewDrinkEat
					? _editedEntity.OverviewDrinkEat
					: _updatedEntity.OverviewDrinkEat;
			}
			else
			{
				this.OverviewDrinkEat = _updatedEntity.OverviewDrinkEat;
			}

			if (_historycalEntity.OverviewBreathe != _editedEntity.OverviewBreathe)
			{
				this.OverviewBreathe = _historycalEntity.OverviewBreathe == _updatedEntity.OverviewBreathe
					? _editedEntity.OverviewBreathe
					: _updatedEntity.OverviewBreathe;
			}
			else
			{
				this.OverviewBreathe = _updatedEntity.OverviewBreathe;
			}

			if (_historycalEntity.GoalProtect != _editedEntity.GoalProtect)
			{
				// Goals merge one flag at a time. Two sides that ticked different goals both keep
				// their ticks, because each flag is settled separately.
				this.GoalProtect = _historycalEntity.GoalProtect == _updatedEntity.GoalProtect
					? _editedEntity.GoalProtect
					: _updatedEntity.GoalProtect;
			}
			else
			{
				this.GoalProtect = _updatedEntity.GoalProtect;
			}

			if (_historycalEntity.GoalMaintain != _editedEntity.GoalMaintain)
			{
				this.GoalMaintain = _historycalEntity.GoalMaintain == _updatedEntity.GoalMaintain
					? _editedEntity.GoalMaintain
					: _updatedEntity.GoalMaintain;
			}
			else
			{
				this.GoalMaintain = _updatedEntity.GoalMaintain;
			}

			if (_historycalEntity.GoalMonitor != _editedEntity.GoalMonitor)
			{
				this.GoalMonitor = _historycalEntity.GoalMonitor == _updatedEntity.GoalMonitor
					? _editedEntity.GoalMonitor
					: _updatedEntity.GoalMonitor;
			}
			else
			{
				this.GoalMonitor = _updatedEntity.GoalMonitor;
			}

			if (_historycalEntity.GoalReinsert != _editedEntity.GoalReinsert)
			{
				this.GoalReinsert = _historycalEntity.GoalReinsert == _updatedEntity.GoalReinsert
					? _editedEntity.GoalReinsert
					: _updatedEntity.GoalReinsert;
			}
			else
			{
				this.GoalReinsert = _updatedEntity.GoalReinsert;
			}

			if (_historycalEntity.GoalRestore != _editedEntity.GoalRestore)
			{
				this.GoalRestore = _historycalEntity.GoalRestore == _updatedEntity.GoalRestore
					? _editedEntity.GoalRestore
					: _updatedEntity.GoalRestore;
			}
			else
			{
				this.GoalRestore = _updatedEntity.GoalRestore;
			}

			if (_historycalEntity.GoalPromote != _editedEntity.GoalPromote)
			{
				this.GoalPromote = _historycalEntity.GoalPromote == _updatedEntity.GoalPromote
					? _editedEntity.GoalPromote
					: _updatedEntity.GoalPromote;
			}
			else
			{
				this.GoalPromote = _updatedEntity.GoalPromote;
			}

			if (_historycalEntity.GoalReadaptation != _editedEntity.GoalReadaptation)
			{
				this.GoalReadaptation = _historycalEntity.GoalReadaptation == _updatedEntity.GoalReadaptation
					? _editedEntity.GoalReadaptation
					: _updatedEntity.GoalReadaptation;
			}
			else
			{
				this.GoalReadaptation = _updatedEntity.GoalReadaptation;
			}

			if (_historycalEntity.GoalPrevent != _editedEntity.GoalPrevent)
			{
				this.GoalPrevent = _historycalEntity.GoalPrevent == _updatedEntity.GoalPrevent
					? _editedEntity.GoalPrevent
					: _updatedEntity.GoalPrevent;
			}
			else
			{
				this.GoalPrevent = _updatedEntity.GoalPrevent;
			}

			if (_historycalEntity.GoalCompensate != _editedEntity.GoalCompensate)
			{
				this.GoalCompensate = _historycalEntity.GoalCompensate == _updatedEntity.GoalCompensate
					? _editedEntity.GoalCompensate
					: _updatedEntity.GoalCompensate;
			}
			else
			{
				this.GoalCompensate = _updatedEntity.GoalCompensate;
			}

			if (_historycalEntity.GoalTeach != _editedEntity.GoalTeach)
			{
				this.GoalTeach = _historycalEntity.GoalTeach == _updatedEntity.GoalTeach
					? _editedEntity.GoalTeach
					: _updatedEntity.GoalTeach;
			}
			else
			{
				this.GoalTeach = _updatedEntity.GoalTeach;
			}

			if (_historycalEntity.GoalInsertion != _editedEntity.GoalInsertion)
			{
				this.GoalInsertion = _historycalEntity.GoalInsertion == _updatedEntity.GoalInsertion
					? _editedEntity.GoalInsertion
					: _updatedEntity.GoalInsertion;
			}
			else
			{
				this.GoalInsertion = _updatedEntity.GoalInsertion;
			}

			if (_historycalEntity.NatureSessionNbPerDay != _editedEntity.NatureSessionNbPerDay)
			{
				// Counts merge as whole values, not as deltas. Example: ancestor 2, local 3,
				// incoming 4 yields 4, not 5.
				this.NatureSessionNbPerDay = _historycalEntity.NatureSessionNbPerDay == _updatedEntity.NatureSessionNbPerDay
					? _editedEntity.NatureSessionNbPerDay
					: _updatedEntity.NatureSessionNbPerDay;
			}
			else
			{
				this.NatureSessionNbPerDay = _updatedEntity.NatureSessionNbPerDay;
			}

			if (_historycalEntity.NatureSessionNbPerWeek != _editedEntity.NatureSessionNbPerWeek)
			{
				this.NatureSessionNbPerWeek = _historycalEntity.NatureSessionNbPerWeek == _updatedEntity.NatureSessionNbPerWeek
					? _editedEntity.NatureSessionNbPerWeek
					: _updatedEntity.NatureSessionNbPerWeek;
			}
			else
			{
				this.NatureSessionNbPerWeek = _updatedEntity.NatureSessionNbPerWeek;
			}

			if (_historycalEntity.NatureSessionNbPassagePerDay != _editedEntity.NatureSessionNbPassagePerDay)
			{
				this.NatureSessionNbPassagePerDay = _historycalEntity.NatureSessionNbPassagePerDay == _updatedEntity.NatureSessionNbPassagePerDay
					? _editedEntity.NatureSessionNbPassagePerDay
					: _updatedEntity.NatureSessionNbPassagePerDay;
			}
			else
			{
				this.NatureSessionNbPassagePerDay = _updatedEntity.NatureSessionNbPassagePerDay;
			}

			if (_historycalEntity.NatureSessionNbWeeks != _editedEntity.NatureSessionNbWeeks)
			{
				this.NatureSessionNbWeeks = _historycalEntity.NatureSessionNbWeeks == _updatedEntity.NatureSessionNbWeeks
					? _editedEntity.NatureSessionNbWeeks
					: _updatedEntity.NatureSessionNbWeeks;
			}
			else
			{
				this.NatureSessionNbWeeks = _updatedEntity.NatureSessionNbWeeks;
			}

			if (_historycalEntity.NatureSessionNbMonths != _editedEntity.NatureSessionNbMonths)
			{
				this.NatureSessionNbMonths = _historycalEntity.NatureSessionNbMonths == _updatedEntity.NatureSessionNbMonths
					? _editedEntity.NatureSessionNbMonths
					: _updatedEntity.NatureSessionNbMonths;
			}
			else
			{
				this.NatureSessionNbMonths = _updatedEntity.NatureSessionNbMonths;
			}

			if (_historycalEntity.NatureSessionSundayOrPublicHoliday != _editedEntity.NatureSessionSundayOrPublicHoliday)
			{
				// The Sunday or public holiday flag follows the bool rule. The local toggle wins
				// only if the incoming side left it as the ancestor had it.
				this.NatureSessionSundayOrPublicHoliday = _historycalEntity.NatureSessionSundayOrPublicHoliday == _updatedEntity.NatureSessionSundayOrPublicHoliday
					? _editedEntity.NatureSessionSundayOrPublicHoliday
					: _updatedEntity.NatureSessionSundayOrPublicHoliday;
			}
			else
			{
				this.NatureSessionSundayOrPublicHoliday = _updatedEntity.NatureSessionSundayOrPublicHoliday;
			}

			if (_historycalEntity.NatureSessionNbEvening != _editedEntity.NatureSessionNbEvening)
			{
				this.NatureSessionNbEvening = _historycalEntity.NatureSessionNbEvening == _updatedEntity.NatureSessionNbEvening
					? _editedEntity.NatureSessionNbEvening
					: _updatedEntity.NatureSessionNbEvening;
			}
			else
			{
				this.NatureSessionNbEvening = _updatedEntity.NatureSessionNbEvening;
			}

			if (_historycalEntity.NatureSessionNbMorning != _editedEntity.NatureSessionNbMorning)
			{
				this.NatureSessionNbMorning = _historycalEntity.NatureSessionNbMorning == _updatedEntity.NatureSessionNbMorning
					? _editedEntity.NatureSessionNbMorning
					: _updatedEntity.NatureSessionNbMorning;
			}
			else
			{
				this.NatureSessionNbMorning = _updatedEntity.NatureSessionNbMorning;
			}

			// Dates in Merge are compared to the tick with plain !=, unlike InitWith and IsSame,
			// which ignore milliseconds.
			if (_historycalEntity.NatureSessionStartDate != _editedEntity.NatureSessionStartDate)
			{
				// Example: ancestor 09:00:00.000, local 09:00:00.400, incoming 09:00:00.000 picks
				// the local value, because a 400 ms difference counts as a local edit here.
				this.NatureSessionStartDate = _historycalEntity.NatureSessionStartDate == _updatedEntity.NatureSessionStartDate
					? _editedEntity.NatureSessionStartDate
					: _updatedEntity.NatureSessionStartDate;
			}
			else
			{
				this.NatureSessionStartDate = _updatedEntity.NatureSessionStartDate;
			}

			if (_historycalEntity.NatureProgrammNbPerDay != _editedEntity.NatureProgrammNbPerDay)
			{
				this.NatureProgrammNbPerDay = _historycalEntity.NatureProgrammNbPerDay == _updatedEntity.NatureProgrammNbPerDay
					? _editedEntity.NatureProgrammNbPerDay
					: _updatedEntity.NatureProgrammNbPerDay;
			}
			else
			{
				this.NatureProgrammNbPerDay = _updatedEntity.NatureProgrammNbPerDay;
			}

			if (_historycalEntity.NatureProgrammNbPerWeek != _editedEntity.NatureProgrammNbPerWeek)
			{
				this.NatureProgrammNbPerWeek = _historycalEntity.NatureProgrammNbPerWeek == _updatedEntity.NatureProgrammNbPerWeek
					? _editedEntity.NatureProgrammNbPerWeek
					: _updatedEntity.NatureProgrammNbPerWeek;
			}
			else
			{
				this.NatureProgrammNbPerWeek = _updatedEntity.NatureProgrammNbPerWeek;
			}

			if (_historycalEntity.NatureProgrammNbPassagePerDay != _editedEntity.NatureProgrammNbPassagePerDay)
			{
				this.NatureProgrammNbPassagePerDay = _historycalEntity.NatureProgrammNbPassagePerDay == _updatedEntity.NatureProgrammNbPassagePerDay
					? _editedEntity.NatureProgrammNbPassagePerDay
					: _updatedEntity.NatureProgrammNbPassagePerDay;
			}
			else
			{
				this.NatureProgrammNbPassagePerDay = _updatedEntity.NatureProgrammNbPassagePerDay;
			}

			if (_historycalEntity.NatureProgrammNbDays != _editedEntity.NatureProgrammNbDays)
			{
				this.NatureProgrammNbDays = _historycalEntity.NatureProgrammNbDays == _updatedEntity.NatureProgrammNbDays
					? _editedEntity.NatureProgrammNbDays
					: _updatedEntity.NatureProgrammNbDays;
			}
			else
			{
				this.NatureProgrammNbDays = _updatedEntity.NatureProgrammNbDays;
			}

			if (_historycalEntity.NatureProgrammSundayOrPublicHoliday != _editedEntity.NatureProgrammSundayOrPublicHoliday)
			{
				this.NatureProgrammSundayOrPublicHoliday = _historycalEntity.NatureProgrammSundayOrPublicHoliday == _updatedEntity.NatureProgrammSundayOrPublicHoliday
					? _editedEntity.NatureProgrammSundayOrPublicHoliday
					: _updatedEntity.NatureProgrammSundayOrPublicHoliday;
			}
			else
			{
				this.NatureProgrammSundayOrPublicHoliday = _updatedEntity.NatureProgrammSundayOrPublicHoliday;
			}

			if (_historycalEntity.NatureProgrammStartDate != _editedEntity.NatureProgrammStartDate)
			{
				this.NatureProgrammStartDate = _historycalEntity.NatureProgrammStartDate == _updatedEntity.NatureProgrammStartDate
					? _editedEntity.NatureProgrammStartDate
					: _updatedEntity.NatureProgrammStartDate;
			}
			else
			{
				this.NatureProgrammStartDate = _updatedEntity.NatureProgrammStartDate;
			}

			if (_historycalEntity.NatureSurveillanceNbWeeks != _editedEntity.NatureSurveillanceNbWeeks)
			{
				this.NatureSurveillanceNbWeeks = _historycalEntity.NatureSurveillanceNbWeeks == _updatedEntity.NatureSurveillanceNbWeeks
					? _editedEntity.NatureSurveillanceNbWeeks
					: _updatedEntity.NatureSurveillanceNbWeeks;
			}
			else
			{
				this.NatureSurveillanceNbWeeks = _updatedEntity.NatureSurveillanceNbWeeks;
			}

			if (_historycalEntity.NatureSurveillanceNbMonths != _editedEntity.NatureSurveillanceNbMonths)
			{
				this.NatureSurveillanceNbMonths = _historycalEntity.NatureSurveillanceNbMonths == _updatedEntity.NatureSurveillanceNbMonths
					? _editedEntity.NatureSurveillanceNbMonths
					: _updatedEntity.NatureSurveillanceNbMonths;
			}
			else
			{
				this.NatureSurveillanceNbMonths = _updatedEntity.NatureSurveillanceNbMonths;
			}

			if (_historycalEntity.NatureSurveillanceStartDate != _editedEntity.NatureSurveillanceStartDate)
			{
				this.NatureSurveillanceStartDate = _historycalEntity.NatureSurveillanceStartDate == _updatedEntity.NatureSurveillanceStartDate
					? _editedEntity.NatureSurveillanceStartDate
					: _updatedEntity.NatureSurveillanceStartDate;
			}
			else
			{
				this.NatureSurveillanceStartDate = _updatedEntity.NatureSurveillanceStartDate;
			}

			if (_historycalEntity.PatientLocation != _editedEntity.PatientLocation)
			{
				// PatientLocation merges by underlying enum value, like the state fields.
				this.PatientLocation = _historycalEntity.PatientLocation == _updatedEntity.PatientLocation
					? _editedEntity.PatientLocation
					: _updatedEntity.PatientLocation;
			}
			else
			{
				this.PatientLocation = _updatedEntity.PatientLocation;
			}

			if (_historycalEntity.PrescriptionDate != _editedEntity.PrescriptionDate)
			{
				this.PrescriptionDate = _historycalEntity.PrescriptionDate == _updatedEntity.PrescriptionDate
					? _editedEntity.PrescriptionDate
					: _updatedEntity.PrescriptionDate;
			}
			else
			{
				this.PrescriptionDate = _updatedEntity.PrescriptionDate;
			}

			if (_historycalEntity.PlanningOtherRisk != _editedEntity.PlanningOtherRisk)
			{
				// null and "" are different values here. A local edit from null to "" wins against
				// an incoming side that kept null.
				this.PlanningOtherRisk = _historycalEntity.PlanningOtherRisk == _updatedEntity.PlanningOtherRisk
					? _editedEntity.PlanningOtherRisk
					: _updatedEntity.PlanningOtherRisk;
			}
			else
			{
				this.PlanningOtherRisk = _updatedEntity.PlanningOtherRisk;
			}

			// Foreign keys follow the same rule. The navigation objects themselves are not merged
			// here.
			if (_historycalEntity.PatientId != _editedEntity.PatientId)
			{
				// PatientId is non-nullable, so the test is plain Guid equality and Guid.Empty
				// counts as an ordinary value. The Patient reference is left as it is.
				this.PatientId = _historycalEntity.PatientId == _updatedEntity.PatientId
					? _editedEntity.PatientId
					: _updatedEntity.PatientId;
			}
			else
			{
				this.PatientId = _updatedEntity.PatientId;
			}

			if (_historycalEntity.PrescriberId != _editedEntity.PrescriberId)
			{
				// PrescriberId is Guid?. Ancestor null, local set, incoming null keeps the local
				// key. Ancestor X, local Y, incoming null yields null, because the incoming side
				// changed it too.
				this.PrescriberId = _historycalEntity.PrescriberId == _updatedEntity.PrescriberId
					? _editedEntity.PrescriberId
					: _updatedEntity.PrescriberId;
			}
			else
			{
				this.PrescriberId = _updatedEntity.PrescriberId;
			}

			if (_historycalEntity.HpId != _editedEntity.HpId)
			{
				this.HpId = _historycalEntity.HpId == _updatedEntity.HpId
					? _editedEntity.HpId
					: _updatedEntity.HpId;
			}
			else
			{
				this.HpId = _updatedEntity.HpId;
			}

			if (_historycalEntity.SignedDt != _editedEntity.SignedDt)
			{
				// SignedDt merges to the tick, so a signature time that differs from the ancestor
				// only in milliseconds counts as an edit.
				this.SignedDt = _historycalEntity.SignedDt == _updatedEntity.SignedDt
					? _editedEntity.SignedDt
					: _updatedEntity.SignedDt;
			}
			else
			{
				this.SignedDt = _updatedEntity.SignedDt;
			}

			if (_historycalEntity.Number != _editedEntity.Number)
			{
				// Example: ancestor 1, local 2, incoming 3 yields 3. Ancestor 1, local 2, incoming
				// 1 yields 2.
				this.Number = _historycalEntity.Number == _updatedEntity.Number
					? _editedEntity.Number
					: _updatedEntity.Number;
			}
			else
			{
				this.Number = _updatedEntity.Number;
			}

			if (_historycalEntity.Signed != _editedEntity.Signed)
			{
				// Signed and SignedDt are settled separately. Example: ancestor false and null,
				// local true and T, incoming false and U gives Signed true from the local side and
				// SignedDt U from the incoming side.
				this.Signed = _historycalEntity.Signed == _updatedEntity.Signed
					? _editedEntity.Signed
					: _updatedEntity.Signed;
			}
			else
			{
				this.Signed = _updatedEntity.Signed;
			}

			if (_historycalEntity.Evaluation1 != _editedEntity.Evaluation1)
			{
				// Evaluation texts merge as whole strings. Concurrent edits to the same text are
				// not combined; the incoming text wins.
				this.Evaluation1 = _historycalEntity.Evaluation1 == _updatedEntity.Evaluation1
					? _editedEntity.Evaluation1
					: _updatedEntity.Evaluation1;
			}
			else
			{
				this.Evaluation1 = _updatedEntity.Evaluation1;
			}

			if (_historycalEntity.Evaluation2 != _editedEntity.Evaluation2)
			{
				this.Evaluation2 = _historycalEntity.Evaluation2 == _updatedEntity.Evaluation2
					? _editedEntity.Evaluation2
					: _updatedEntity.Evaluation2;
			}
			else
			{
				this.Evaluation2 = _updatedEntity.Evaluation2;
			}

			if (_historycalEntity.Evaluation3 != _editedEntity.Evaluation3)
			{
				this.Evaluation3 = _historycalEntity.Evaluation3 == _updatedEntity.Evaluation3
					? _editedEntity.Evaluation3
					: _updatedEntity.Evaluation3;
			}
			else
			{
				this.Evaluation3 = _updatedEntity.Evaluation3;
			}

			if (_historycalEntity.Evaluation4 != _editedEntity.Evaluation4)
			{
				this.Evaluation4 = _historycalEntity.Evaluation4 == _updatedEntity.Evaluation4
					? _editedEntity.Evaluation4
					: _updatedEntity.Evaluation4;
			}
			else
			{
				this.Evaluation4 = _updatedEntity.Evaluation4;
			}

			if (_historycalEntity.Evaluation5 != _editedEntity.Evaluation5)
			{
				this.Evaluation5 = _historycalEntity.Evaluation5 == _updatedEntity.Evaluation5
					? _editedEntity.Evaluation5
					: _updatedEntity.Evaluation5;
			}
			else
			{
				this.Evaluation5 = _updatedEntity.Evaluation5;
			}

			if (_historycalEntity.PrescriptionId != _editedEntity.PrescriptionId)
			{
				// PrescriptionId is the last field merged. DsiPlannings and the navigation
				// references stay outside this method, and it returns nothing, so the caller
				// cannot tell which side won any field.
				this.PrescriptionId = _historycalEntity.PrescriptionId == _updatedEntity.PrescriptionId
					? _editedEntity.PrescriptionId
					: _updatedEntity.PrescriptionId;
			}
			else
			{
				this.PrescriptionId = _updatedEntity.PrescriptionId;
			}
		}

		/// <summary>
		/// Returns true only if the base comparison and every Dsi field match. It stops at the
		/// first difference. The id and stamp fields are checked only when
		/// _includeMedicalProperties is true. The other fields are always checked.
		/// </summary>
		public override bool IsSame(Dsi _rhs, bool _includeMedicalProperties)
		{
			// When the base comparison fails, the Dsi fields are not examined at all.
			if (!(base.IsSame(_rhs, _includeMedicalProperties)))
			{
				return false;
			}
			else
			{
				// With the flag false, two records with the same content but different ids, row
				// versions, users or dates still count as the same.
				if (_includeMedicalProperties)
				{
					// A different DsiId alone makes two records not the same when the flag is on,
					// even if all content matches.
					if (this.DsiId != _rhs.DsiId)
					{
						return false;
					}

					// Null on both sides passes, and two empty arrays pass too, since
					// SequenceEqual returns true for two zero-length sequences. An empty array
					// against null fails.
					if (
						(this.DsiTs == null && _rhs.DsiTs != null) ||
						(this.DsiTs != null && _rhs.DsiTs == null) ||
						(this.DsiTs != null &&
						 _rhs.DsiTs != null &&
						 !(this.DsiTs.SequenceEqual(_rhs.DsiTs))))
					{
						return false;
					}

					// The user stamp is compared exactly here, including Guid.Empty. InitWith, by
					// contrast, ignores an incoming empty stamp.
					if (this.DsiUs != _rhs.DsiUs)
					{
						return false;
					}

					// The millisecond component is ignored, matching the change detection in
					// InitWith. For example, 08:00:00.120 and 08:00:00.980 on the same day are
					// equal.
					if (this.DsiDt.AddMilliseconds(-this.DsiDt.Millisecond) != _rhs.DsiDt.AddMilliseconds(-_rhs.DsiDt.Millisecond))
					{
						return false;
					}
				}
				// The else-if chain stops at the first mismatching field, so no later field is
				// read once one differs. The result is the same as a series of independent checks.
				if (this.StateHearing != _rhs.StateHearing)
				{
					return false;
				}
				else if (this.StateMoodBehavior != _rhs.StateMoodBehavior)
				{
					return false;
				}
				else if (this.StateSensoryCommunication != _rhs.StateSensoryCommunication)
				{
					return false;
				}
				else if (this.StateFoodThirst != _rhs.StateFoodThirst)
				{
					return false;
				}
				else if (this.StateContinent != _rhs.StateContinent)
				{
					return false;
				}
				else if (this.StateMovingAbility != _rhs.StateMovingAbility)
				{
					return false;
				}
				else if (this.StateHygiene != _rhs.StateHygiene)
				{
					return false;
				}
				else if (this.StateSkin != _rhs.StateSkin)
				{
					return false;
				}
				else if (this.StateRiskEsquarre != _rhs.StateRiskEsquarre)
				{
					return false;
				}
				else if (this.StateRiskEsquarreNorton != _rhs.StateRiskEsquarreNorton)
				{
					// Reached when the Norton scores differ, including null against 0, which
					// lifted != counts as unequal.
					return false;
				}
				else if (this.StatePain != _rhs.StatePain)
				{
					return false;
				}
				else if (this.StatePainEVA != _rhs.StatePainEVA)
				{
					return false;
				}
				else if (this.StateSocialLife != _rhs.StateSocialLife)
				{
					return false;
				}
				else if (this.StateSupport != _rhs.StateSupport)
				{
					return false;
				}
				else if (this.StateAwareHealth != _rhs.StateAwareHealth)
				{
					return false;
				}
				else if (this.StateAutonomy != _rhs.StateAutonomy)
				{
					return false;
				}
				else if (this.StateInterventionOtherThanIDE != _rhs.StateInterventionOtherThanIDE)
				{
					return false;
				}
				else if (this.StateInterventionOtherThanIDEDetail != _rhs.StateInterventionOtherThanIDEDetail)
				{
					// Reached when the detail texts differ by ordinal, case-sensitive comparison,
					// including null against "".
					return false;
				}
				else if (this.StateEnvironment != _rhs.StateEnvironment)
				{
					return false;
				}
				else if (this.StateHeight != _rhs.StateHeight)
				{
					return false;
				}
				else if (this.StateWeight != _rhs.StateWeight)
				{
					return false;
				}
				else if (this.StatePenibilityPhysical != _rhs.StatePenibilityPhysical)
				{
					return false;
				}
				else if (this.StatePenibilityPhysicalCause != _rhs.StatePenibilityPhysicalCause)
				{
					return false;
				}
				else if (this.StatePenibilityPsychologic != _rhs.StatePenibilityPsychologic)
				{
					return false;
				}
				else if (this.StatePenibilityPsychologicCause != _rhs.StatePenibilityPsychologicCause)
				{
					return false;
				}
				else if (this.StatePenibilityEnvironmental != _rhs.StatePenibilityEnvironmental)
				{
					return false;
				}
				else if (this.StatePenibilityEnvironmentalCause != _rhs.StatePenibilityEnvironmentalCause)
				{
					return false;
				}
				else if (this.OverviewLearn != _rhs.OverviewLearn)
				{
					return false;
				}
				else if (this.OverviewRecreate != _rhs.OverviewRecreate)
				{
					return false;
				}
				else if (this.OverviewKeepBusy != _rhs.OverviewKeepBusy)
				{
					return false;
				}
				else if (this.OverviewAct != _rhs.OverviewAct)
				{
					return false;
				}
				else if (this.OverviewCommunicate != _rhs.OverviewCommunicate)
				{
					return false;
				}
				else if (this.OverviewAvoidDangers != _rhs.OverviewAvoidDangers)
				{
					return false;
				}
				else if (this.OverviewWash != _rhs.OverviewWash)
				{
					return false;
				}
				else if (this.OverviewKeepWarm != _rhs.OverviewKeepWarm)
				{
					return false;
				}
				else if (this.OverviewDressUndress != _rhs.OverviewDressUndress)
				{
					return false;
				}
				else if (this.OverviewSleep != _rhs.OverviewSleep)
				{
					return false;
				}
				else if (this.OverviewPosture != _rhs.OverviewPosture)
				{
					return false;
				}
				else if (this.OverviewDefecate != _rhs.OverviewDefecate)
				{
					return false;
				}
				else if (this.OverviewDrinkEat != _rhs.OverviewDrinkEat)
				{
					return false;
				}
				else if (this.OverviewBreathe != _rhs.OverviewBreathe)
				{
					return false;
				}
				else if (this.GoalProtect != _rhs.GoalProtect)
				{
					return false;
				}
				else if (this.GoalMaintain != _rhs.GoalMaintain)
				{
					return false;
				}
				else if (this.GoalMonitor != _rhs.GoalMonitor)
				{
					return false;
				}
				else if (this.GoalReinsert != _rhs.GoalReinsert)
				{
					return false;
				}
				else if (this.GoalRestore != _rhs.GoalRestore)
				{
					return false;
				}
				else if (this.GoalPromote != _rhs.GoalPromote)
				{
					return false;
				}
				else if (this.GoalReadaptation != _rhs.GoalReadaptation)
				{
					return false;
				}
				else if (this.GoalPrevent != _rhs.GoalPrevent)
				{
					return false;
				}
				else if (this.GoalCompensate != _rhs.GoalCompensate)
				{
					return false;
				}
				else if (this.GoalTeach != _rhs.GoalTeach)
				{
					return false;
				}
				else if (this.GoalInsertion != _rhs.GoalInsertion)
				{
					return false;
				}
				else if (this.NatureSessionNbPerDay != _rhs.NatureSessionNbPerDay)
				{
					return false;
				}
				else if (this.NatureSessionNbPerWeek != _rhs.NatureSessionNbPerWeek)
				{
					return false;
				}
				else if (this.NatureSessionNbPassagePerDay != _rhs.NatureSessionNbPassagePerDay)
				{
					return false;
				}
				else if (this.NatureSessionNbWeeks != _rhs.NatureSessionNbWeeks)
				{
					return false;
				}
				else if (this.NatureSessionNbMonths != _rhs.NatureSessionNbMonths)
				{
					return false;
				}
				else if (this.NatureSessionSundayOrPublicHoliday != _rhs.NatureSessionSundayOrPublicHoliday)
				{
					return false;
				}
				else if (this.NatureSessionNbEvening != _rhs.NatureSessionNbEvening)
				{
					return false;
				}
				else if (this.NatureSessionNbMorning != _rhs.NatureSessionNbMorning)
				{
					return false;
				}
				else if (
					(this.NatureSessionStartDate == null ? (DateTime?)null : this.NatureSessionStartDate.Value.AddMilliseconds(-this.NatureSessionStartDate.Value.Millisecond)) !=
					(_rhs.NatureSessionStartDate == null ? (DateTime?)null : _rhs.NatureSessionStartDate.Value.AddMilliseconds(-_rhs.NatureSessionStartDate.Value.Millisecond)))
				{
					// Nullable dates: null matches only null. Two values match when they agree to
					// the second and on any ticks finer than a millisecond.
					return false;
				}
				else if (this.NatureProgrammNbPerDay != _rhs.NatureProgrammNbPerDay)
				{
					return false;
				}
				else if (this.NatureProgrammNbPerWeek != _rhs.NatureProgrammNbPerWeek)
				{
					return false;
				}
				else if (this.NatureProgrammNbPassagePerDay != _rhs.NatureProgrammNbPassagePerDay)
				{
					return false;
				}
				else if (this.NatureProgrammNbDays != _rhs.NatureProgrammNbDays)
				{
					return false;
				}
				else if (this.NatureProgrammSundayOrPublicHoliday != _rhs.NatureProgrammSundayOrPublicHoliday)
				{
					return false;
				}
				else if (
					(this.NatureProgrammStartDate == null ? (DateTime?)null : this.NatureProgrammStartDate.Value.AddMilliseconds(-this.NatureProgrammStartDate.Value.Millisecond)) !=
					(_rhs.NatureProgrammStartDate == null ? (DateTime?)null : _rhs.NatureProgrammStartDate.Value.AddMilliseconds(-_rhs.NatureProgrammStartDate.Value.Millisecond)))
				{
					return false;
				}
				else if (this.NatureSurveillanceNbWeeks != _rhs.NatureSurveillanceNbWeeks)
				{
					return false;
				}
				else if (this.NatureSurveillanceNbMonths != _rhs.NatureSurveillanceNbMonths)
				{
					return false;
				}
				else if (
					(this.NatureSurveillanceStartDate == null ? (DateTime?)null : this.NatureSurveillanceStartDate.Value.AddMilliseconds(-this.NatureSurveillanceStartDate.Value.Millisecond)) !=
					(_rhs.NatureSurveillanceStartDate == null ? (DateTime?)null : _rhs.NatureSurveillanceStartDate.Value.AddMilliseconds(-_rhs.NatureSurveillanceStartDate.Value.Millisecond)))
				{
					return false;
				}
				else if (this.PatientLocation != _rhs.PatientLocation)
				{
					// Reached when the location enums hold different underlying values.
					return false;
				}
				else if (
					(this.PrescriptionDate == null ? (DateTime?)null : this.PrescriptionDate.Value.AddMilliseconds(-this.PrescriptionDate.Value.Millisecond)) !=
					(_rhs.PrescriptionDate == null ? (DateTime?)null : _rhs.PrescriptionDate.Value.AddMilliseconds(-_rhs.PrescriptionDate.Value.Millisecond)))
				{
					return false;
				}
				else if (this.PlanningOtherRisk != _rhs.PlanningOtherRisk)
				{
					return false;
				}
				else if (this.PatientId != _rhs.PatientId)
				{
					// Reached when the patient keys differ. The Patient objects themselves are
					// never compared.
					return false;
				}
				else if (this.PrescriberId != _rhs.PrescriberId)
				{
					return false;
				}
				else if (this.HpId != _rhs.HpId)
				{
					return false;
				}
				else if (
					(this.SignedDt == null ? (DateTime?)null : this.SignedDt.Value.AddMilliseconds(-this.SignedDt.Value.Millisecond)) !=
					(_rhs.SignedDt == null ? (DateTime?)null : _rhs.SignedDt.Value.AddMilliseconds(-_rhs.SignedDt.Value.Millisecond)))
				{
					return false;
				}
				else if (this.Number != _rhs.Number)
				{
					return false;
				}
				else if (this.Signed != _rhs.Signed)
				{
					// Signed is checked apart from SignedDt. Both must match for the records to be
					// the same.
					return false;
				}
				else if (this.Evaluation1 != _rhs.Evaluation1)
				{
					return false;
				}
				else if (this.Evaluation2 != _rhs.Evaluation2)
				{
					return false;
				}
				else if (this.Evaluation3 != _rhs.Evaluation3)
				{
					return false;
				}
				else if (this.Evaluation4 != _rhs.Evaluation4)
				{
					return false;
				}
				else if (this.Evaluation5 != _rhs.Evaluation5)
				{
					return false;
				}
				else if (this.PrescriptionId != _rhs.PrescriptionId)
				{
					return false;
				}
				else
				{
					// Reached only when every field checked above matched. Navigation objects and
					// the DsiPlannings contents are not compared, so two records with different
					// plannings can still be the same.
					return true;
				}
			}
		}

		/// <summary>
		/// Stored key column. The Id override near the end of the class reads and writes this same
		/// property, so one value sits behind both names.
		/// </summary>
		public System.Guid DsiId
		{
			get;
			set;
		}

		/// <summary>
		/// Row version bytes are opaque to this class. They are only compared by content and
		/// copied.
		/// </summary>
		public byte[] DsiTs { get; set; }

		/// <summary>
		/// User stamp. InitWith never overwrites it with Guid.Empty, while the copy constructor,
		/// IsSame and the UserStamp setter treat Guid.Empty as an ordinary value.
		/// </summary>
		public System.Guid DsiUs
		{
			get;
			set;
		}

		/// <summary>
		/// Non-nullable, so an unset value is DateTime.MinValue rather than null. InitWith and
		/// IsSame compare it to the second plus sub-millisecond ticks.
		/// </summary>
		public System.DateTime DsiDt
		{
			get;
			set;
		}

		/// <summary>
		/// The eDsiStateValue members hold the enum's zero value when unset. Every comparison and
		/// merge in this class works on the underlying value.
		/// </summary>
		public eDsiStateValue StateHearing
		{
			get;
			set;
		}

		public eDsiStateValue StateMoodBehavior
		{
			get;
			set;
		}

		public eDsiStateValue StateSensoryCommunication
		{
			get;
			set;
		}

		public eDsiStateValue StateFoodThirst
		{
			get;
			set;
		}

		public eDsiStateValue StateContinent
		{
			get;
			set;
		}

		public eDsiStateValue StateMovingAbility
		{
			get;
			set;
		}

		public eDsiStateValue StateHygiene
		{
			get;
			set;
		}

		public eDsiStateValue StateSkin
		{
			get;
			set;
		}

		public eDsiStateValue StateRiskEsquarre
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable so that an unset score can be told apart from a score of zero.
		/// </summary>
		public System.Nullable<System.Int32> StateRiskEsquarreNorton
		{
			get;
			set;
		}

		public eDsiStateValue StatePain
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable like StateRiskEsquarreNorton. The three methods above treat null as its own
		/// value rather than as zero.
		/// </summary>
		public System.Nullable<System.Int32> StatePainEVA
		{
			get;
			set;
		}

		public eDsiStateValue StateSocialLife
		{
			get;
			set;
		}

		public eDsiStateValue StateSupport
		{
			get;
			set;
		}

		public eDsiStateValue StateAwareHealth
		{
			get;
			set;
		}

		public eDsiStateValue StateAutonomy
		{
			get;
			set;
		}

		public eDsiStateValue StateInterventionOtherThanIDE
		{
			get;
			set;
		}

		/// <summary>
		/// Empty strings are kept as "" rather than null wherever this attribute is honored.
		/// Because of that, the comparisons above treat "" and null as different.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String StateInterventionOtherThanIDEDetail
		{
			get;
			set;
		}

		public eDsiStateValue StateEnvironment
		{
			get;
			set;
		}

		/// <summary>
		/// Height is held as text, with empty strings kept as "". Comparisons here are textual, so
		/// any unit or number format is left to the code that reads it.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String StateHeight
		{
			get;
			set;
		}

		/// <summary>
		/// Weight is text like height, so comparison and merge work on the exact string.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String StateWeight
		{
			get;
			set;
		}

		/// <summary>
		/// Each penibility flag sits beside a cause string. The two are compared, copied and merged
		/// separately, and nothing here clears the cause when the flag is false.
		/// </summary>
		public bool StatePenibilityPhysical
		{
			get;
			set;
		}

		/// <summary>
		/// Cause text for the physical flag. It keeps "" rather than null where the attribute is
		/// honored, and comparisons tell the two apart.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String StatePenibilityPhysicalCause
		{
			get;
			set;
		}

		public bool StatePenibilityPsychologic
		{
			get;
			set;
		}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String StatePenibilityPsychologicCause
		{
			get;
			set;
		}

		public bool StatePenibilityEnvironmental
		{
			get;
			set;
		}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String StatePenibilityEnvironmentalCause
		{
			get;
			set;
		}

		/// <summary>
		/// The fourteen Overview members are all int?. They are compared and merged with lifted
		/// equality, where null matches only null.
		/// </summary>
		public System.Nullable<System.Int32> OverviewLearn
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewRecreate
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewKeepBusy
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewAct
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewCommunicate
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewAvoidDangers
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewWash
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewKeepWarm
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewDressUndress
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewSleep
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewPosture
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewDefecate
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewDrinkEat
		{
			get;
			set;
		}

		public System.Nullable<System.Int32> OverviewBreathe
		{
			get;
			set;
		}

		/// <summary>
		/// The eleven Goal flags are independent bools. Nothing in this class makes them exclusive
		/// or requires any of them.
		/// </summary>
		public bool GoalProtect
		{
			get;
			set;
		}

		public bool GoalMaintain
		{
			get;
			set;
		}

		public bool GoalMonitor
		{
			get;
			set;
		}

		public bool GoalReinsert
		{
			get;
			set;
		}

		public bool GoalRestore
		{
			get;
			set;
		}

		public bool GoalPromote
		{
			get;
			set;
		}

		public bool GoalReadaptation
		{
			get;
			set;
		}

		public bool GoalPrevent
		{
			get;
			set;
		}

		public bool GoalCompensate
		{
			get;
			set;
		}

		public bool GoalTeach
		{
			get;
			set;
		}

		public bool GoalInsertion
		{
			get;
			set;
		}

		/// <summary>
		/// Session counts are plain ints that default to 0. This class applies no range checks to
		/// them.
		/// </summary>
		public System.Int32 NatureSessionNbPerDay
		{
			get;
			set;
		}

		public System.Int32 NatureSessionNbPerWeek
		{
			get;
			set;
		}

		public System.Int32 NatureSessionNbPassagePerDay
		{
			get;
			set;
		}

		public System.Int32 NatureSessionNbWeeks
		{
			get;
			set;
		}

		public System.Int32 NatureSessionNbMonths
		{
			get;
			set;
		}

		public bool NatureSessionSundayOrPublicHoliday
		{
			get;
			set;
		}

		public System.Int32 NatureSessionNbEvening
		{
			get;
			set;
		}

		public System.Int32 NatureSessionNbMorning
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable start date. InitWith and IsSame drop its milliseconds, Merge does not.
		/// </summary>
		public System.Nullable<System.DateTime> NatureSessionStartDate
		{
			get;
			set;
		}

		public System.Int32 NatureProgrammNbPerDay
		{
			get;
			set;
		}

		public System.Int32 NatureProgrammNbPerWeek
		{
			get;
			set;
		}

		public System.Int32 NatureProgrammNbPassagePerDay
		{
			get;
			set;
		}

		public System.Int32 NatureProgrammNbDays
		{
			get;
			set;
		}

		public bool NatureProgrammSundayOrPublicHoliday
		{
			get;
			set;
		}

		public System.Nullable<System.DateTime> NatureProgrammStartDate
		{
			get;
			set;
		}

		public System.Int32 NatureSurveillanceNbWeeks
		{
			get;
			set;
		}

		public System.Int32 NatureSurveillanceNbMonths
		{
			get;
			set;
		}

		public System.Nullable<System.DateTime> NatureSurveillanceStartDate
		{
			get;
			set;
		}

		/// <summary>
		/// Enum location field, compared and merged by its underlying value.
		/// </summary>
		public eDsiLocation PatientLocation
		{
			get;
			set;
		}

		public System.Nullable<System.DateTime> PrescriptionDate
		{
			get;
			set;
		}

		/// <summary>
		/// Free text for another risk. Empty strings stay as "" where the attribute is honored, and
		/// comparisons tell "" from null.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String PlanningOtherRisk
		{
			get;
			set;
		}

		/// <summary>
		/// This key is not nullable, unlike the other three foreign keys, so every record refers to
		/// a patient id, possibly Guid.Empty.
		/// </summary>
		public System.Guid PatientId { get; set; }

		public System.Nullable<System.Guid> PrescriberId { get; set; }

		public System.Nullable<System.Guid> HpId { get; set; }

		/// <summary>
		/// Nullable signature time. Its millisecond handling follows the other nullable dates:
		/// ignored by InitWith and IsSame, kept by Merge.
		/// </summary>
		public System.Nullable<System.DateTime> SignedDt
		{
			get;
			set;
		}

		/// <summary>
		/// Record number. It is compared and merged as a whole value; this class does not generate
		/// or check it.
		/// </summary>
		public int Number
		{
			get;
			set;
		}

		public bool Signed
		{
			get;
			set;
		}

		/// <summary>
		/// Evaluation1 through Evaluation5 are separate text columns, each compared and merged on
		/// its own.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String Evaluation1
		{
			get;
			set;
		}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String Evaluation2
		{
			get;
			set;
		}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String Evaluation3
		{
			get;
			set;
		}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String Evaluation4
		{
			get;
			set;
		}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public System.String Evaluation5
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable key for Prescription. The fourth NavigationProperties entry writes it when the
		/// base class attaches a prescription.
		/// </summary>
		public System.Nullable<System.Guid> PrescriptionId { get; set; }

		/// <summary>
		/// Navigation objects are excluded from the SQLite table; only their key columns are
		/// stored.
		/// </summary>
		[SQLite.Ignore]
		public Hp Hp
		{ get; set; }

		/// <summary>
		/// Patient reference, paired with PatientId by the second NavigationProperties entry.
		/// </summary>
		[SQLite.Ignore]
		public Patient Patient
		{ get; set; }

		/// <summary>
		/// Prescriber reference, paired with the nullable PrescriberId by the third
		/// NavigationProperties entry.
		/// </summary>
		[SQLite.Ignore]
		public Prescriber Prescriber
		{ get; set; }

		/// <summary>
		/// The setter is private so only the constructor and InitWith can swap the collection
		/// instance.
		/// </summary>
		[SQLite.Ignore]
		public ICollection<DsiPlanning> DsiPlannings { get; private set; }

		/// <summary>
		/// Prescription reference, paired with PrescriptionId by the fourth NavigationProperties
		/// entry.
		/// </summary>
		[SQLite.Ignore]
		public Prescription Prescription
		{ get; set; }


		/// <summary>
		/// Exposes the planning collection to the base class as the only child collection of this
		/// record.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				// The iterator reads DsiPlannings only when enumerated. A collection swapped in by
				// InitWith after the enumerable was obtained is the one that gets yielded.
				yield return DsiPlannings;
			}
		}

		/// <summary>
		/// Each entry pairs a setter, a getter and a key setter, so the base class can attach a
		/// related object and update the matching foreign key together.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// The setter casts with (Hp), which throws InvalidCastException for an object of
				// another type, while a null passes the cast and clears the reference. Each
				// enumeration builds new NavigationProperty objects whose lambdas capture this
				// record.
				yield return new NavigationProperty(_ => this.Hp = (Hp)_, () => this.Hp, _ => HpId = _);
				// Same shape for Patient. Its key setter writes the non-nullable PatientId, unlike
				// the three nullable keys in the other entries.
				yield return new NavigationProperty(_ => this.Patient = (Patient)_, () => this.Patient, _ => PatientId = _);
				yield return new NavigationProperty(_ => this.Prescriber = (Prescriber)_, () => this.Prescriber, _ => PrescriberId = _);
				yield return new NavigationProperty(_ => this.Prescription = (Prescription)_, () => this.Prescription, _ => PrescriptionId = _);
			}
		}

		[SQLite.Ignore]
		public override eMedicalType MedicalType
		{
			// Constant. Every Dsi reports eMedicalType.Dsi whatever its content.
			get { return eMedicalType.Dsi; }
		}

		/// <summary>
		/// Always true: every Dsi record is treated as carrying health data.
		/// </summary>
		[SQLite.Ignore]
		public override bool ContainsHealthData
		{
			get { return true; }
		}

		/// <summary>
		/// The base class works with Id, TimeStampDatas, TimeStamp and UserStamp. These overrides
		/// map them onto the Dsi columns. They are ignored by SQLite so the same value is not
		/// stored twice.
		/// </summary>
		[SQLite.Ignore]
		public override Guid Id
		{
			get { return DsiId; }
			// Setting Id through the base class changes DsiId, which InitWith and IsSame compare
			// only under _includeMedicalProperties.
			set { DsiId = value; }
		}

		[SQLite.Ignore]
		public override byte[] TimeStampDatas
		{
			// Returns the same array object as DsiTs, not a copy. A change to its bytes through
			// either name shows through both.
			get { return DsiTs; }
			set { DsiTs = value; }
		}

		[SQLite.Ignore]
		public override DateTime TimeStamp
		{
			// Base-class code that sets TimeStamp writes DsiDt with its milliseconds intact.
			get { return DsiDt; }
			set { DsiDt = value; }
		}

		[SQLite.Ignore]
		public override Guid UserStamp
		{
			// Base-class code that sets UserStamp writes DsiUs directly, without the Guid.Empty
			// guard that InitWith applies.
			get { return DsiUs; }
			set { DsiUs = value; }
		}
	}
}
