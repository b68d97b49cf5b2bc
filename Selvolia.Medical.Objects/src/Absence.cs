/*
 * Maps an absence to the SQLite table "Absence": a start time, an optional end, a reason code with
 * free text, a patient id and a flag about appointments in that range. The synchronisation members
 * work as a set. The copy constructor clones an instance. InitWith pulls another instance's values
 * in and reports whether anything changed. Merge resolves a three-way conflict field by field.
 * IsSame compares two instances. InitWith and IsSame compare dates with their milliseconds
 * dropped. The generic Id, TimeStamp, TimeStampDatas and UserStamp members of the base type read
 * and write the Absence* columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	[Table("Absence")]
	public class Absence : AlbusAirMobileObject<Absence>
	{
		#region Constructeurs

		public Absence()
		{
			// A new absence starts on 31 Dec 1899 rather than DateTime's default of year 1;
			// EndDateTime stays null, so the range is open-ended until one is set.
			StartDateTime = new DateTime(1899, 12, 31);
		}

		public Absence(Absence _rhs)
			: this()
		{
			AbsenceId = _rhs.AbsenceId;
			// The timestamp is taken when exactly one side is null or when both arrays differ byte
			// by byte; either way the same array reference is assigned and the bytes are not
			// cloned.
			if (AbsenceTs == null && _rhs.AbsenceTs != null || AbsenceTs != null && _rhs.AbsenceTs == null)
				AbsenceTs = _rhs.AbsenceTs;
			else
				if (_rhs.AbsenceTs != null && AbsenceTs != null && !AbsenceTs.SequenceEqual(_rhs.AbsenceTs))
					AbsenceTs = _rhs.AbsenceTs;

			AbsenceUs = _rhs.AbsenceUs;
			AbsenceDt = _rhs.AbsenceDt;
			StartDateTime = _rhs.StartDateTime;
			EndDateTime = _rhs.EndDateTime;
			Reason = _rhs.Reason;
			ReasonText = _rhs.ReasonText;
			PatientId = _rhs.PatientId;
			DeleteRdvDuringAbsence = _rhs.DeleteRdvDuringAbsence;
		}

		#endregion

		#region Synchronisation

		/// <summary>
		/// Returns true when any field was overwritten. Identity and tracking fields (id,
		/// timestamp, user, date) are only synchronised when _includeMedicalProperties is set. The
		/// absence data fields are always synchronised.
		/// </summary>
		protected override bool InitWith(Absence _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (AbsenceId != _rhs.AbsenceId)
				{
					AbsenceId = _rhs.AbsenceId;
					changed = true;
				}

				if (AbsenceTs == null && _rhs.AbsenceTs != null || AbsenceTs != null && _rhs.AbsenceTs == null)
				{
					AbsenceTs = _rhs.AbsenceTs;
					// A timestamp difference is still copied, but it only marks the entity as
					// changed when _includeTimeStampChanges is true.
					changed |= _includeTimeStampChanges;
				}
				else if (_rhs.AbsenceTs != null && AbsenceTs != null && !AbsenceTs.SequenceEqual(_rhs.AbsenceTs))
				{
					AbsenceTs = _rhs.AbsenceTs;
					changed |= _includeTimeStampChanges;
				}

				// An empty user Guid from the other side never overwrites a known user.
				if (AbsenceUs != _rhs.AbsenceUs && _rhs.AbsenceUs != Guid.Empty)
				{
					AbsenceUs = _rhs.AbsenceUs;
					changed = true;
				}

				// Differences below one millisecond-digit are ignored, e.g. 10:00:00.250 against
				// 10:00:00.900 is not a change and the local .250 value is kept.
				if (WithoutMilliseconds(AbsenceDt) != WithoutMilliseconds(_rhs.AbsenceDt))
				{
					AbsenceDt = _rhs.AbsenceDt;
					changed = true;
				}
			}

			if (WithoutMilliseconds(StartDateTime) != WithoutMilliseconds(_rhs.StartDateTime))
			{
				StartDateTime = _rhs.StartDateTime;
				changed = true;
			}

			if (WithoutMilliseconds(EndDateTime) != WithoutMilliseconds(_rhs.EndDateTime))
			{
				EndDateTime = _rhs.EndDateTime;
				changed = true;
			}

			if (Reason != _rhs.Reason)
			{
				Reason = _rhs.Reason;
				changed = true;
			}

			if (ReasonText != _rhs.ReasonText)
			{
				ReasonText = _rhs.ReasonText;
				changed = true;
			}

			if (PatientId != _rhs.PatientId)
			{
				PatientId = _rhs.PatientId;
				changed = true;
			}

			if (DeleteRdvDuringAbsence != _rhs.DeleteRdvDuringAbsence)
			{
				DeleteRdvDuringAbsence = _rhs.DeleteRdvDuringAbsence;
				changed = true;
			}

			// Taking navigation properties always reports a change, even when the same Patient
			// reference is assigned.
			if (_includeNavigationProperties)
			{
				changed = true;
				Patient = _rhs.Patient;
			}

			return changed;
		}

		/// <summary>
		/// Three-way merge. The edited value wins only if it differs from the historical one while
		/// the updated one still equals it; otherwise the updated value wins, including when both
		/// sides changed. Example: historical Reason A, edited B, updated A gives B; historical A,
		/// edited B, updated C gives C. Here dates are compared exactly, milliseconds included.
		/// </summary>
		protected override void Merge(Absence _historycalEntity, Absence _updatedEntity, Absence _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			StartDateTime = _historycalEntity.StartDateTime != _editedEntity.StartDateTime && _historycalEntity.StartDateTime == _updatedEntity.StartDateTime
				? _editedEntity.StartDateTime
				: _updatedEntity.StartDateTime;

			EndDateTime = _historycalEntity.EndDateTime != _editedEntity.EndDateTime && _historycalEntity.EndDateTime == _updatedEntity.EndDateTime
				? _editedEntity.EndDateTime
				: _updatedEntity.EndDateTime;

			Reason = _historycalEntity.Reason != _editedEntity.Reason && _historycalEntity.Reason == _updatedEntity.Reason
				? _editedEntity.Reason
				: _updatedEntity.Reason;

			ReasonText = _historycalEntity.ReasonText != _editedEntity.ReasonText && _historycalEntity.ReasonText == _updatedEntity.ReasonText
				? _editedEntity.ReasonText
				: _updatedEntity.ReasonText;

			PatientId = _historycalEntity.PatientId != _editedEntity.PatientId && _historycalEntity.PatientId == _updatedEntity.PatientId
				? _editedEntity.PatientId
				: _updatedEntity.PatientId;

			DeleteRdvDuringAbsence = _historycalEntity.DeleteRdvDuringAbsence != _editedEntity.DeleteRdvDuringAbsence && _historycalEntity.DeleteRdvDuringAbsence == _updatedEntity.DeleteRdvDuringAbsence
				? _editedEntity.DeleteRdvDuringAbsence
				: _updatedEntity.DeleteRdvDuringAbsence;
		}

		/// <summary>
		/// Compares the same fields InitWith copies, except Patient. An empty AbsenceUs counts as a
		/// difference here, although InitWith would not copy it.
		/// </summary>
		public override bool IsSame(Absence _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (AbsenceId != _rhs.AbsenceId)
					return false;
				if (AbsenceTs == null && _rhs.AbsenceTs != null || AbsenceTs != null && _rhs.AbsenceTs == null)
					return false;
				if (AbsenceTs != null && _rhs.AbsenceTs != null && !AbsenceTs.SequenceEqual(_rhs.AbsenceTs))
					return false;
				if (AbsenceUs != _rhs.AbsenceUs)
					return false;
				if (WithoutMilliseconds(AbsenceDt) != WithoutMilliseconds(_rhs.AbsenceDt))
					return false;
			}

			return WithoutMilliseconds(StartDateTime) == WithoutMilliseconds(_rhs.StartDateTime)
				&& WithoutMilliseconds(EndDateTime) == WithoutMilliseconds(_rhs.EndDateTime)
				&& Reason == _rhs.Reason
				&& ReasonText == _rhs.ReasonText
				&& PatientId == _rhs.PatientId
				&& DeleteRdvDuringAbsence == _rhs.DeleteRdvDuringAbsence;
		}

		private static DateTime WithoutMilliseconds(DateTime dt)
		{
			// Subtracts only the whole milliseconds, so finer ticks remain: 12:00:00.1234567 has
			// Millisecond 123 and becomes 12:00:00.0004567.
			return dt.AddMilliseconds(-dt.Millisecond);
		}

		private static DateTime? WithoutMilliseconds(DateTime? dt)
		{
			// Null stays null, so two open-ended absences compare equal on EndDateTime.
			return dt.HasValue ? WithoutMilliseconds(dt.Value) : (DateTime?)null;
		}

		#endregion

		#region Propriétés de Contract

		/// <summary>
		/// Identifiant absence
		/// </summary>
		public Guid AbsenceId { get; set; }

		/// <summary>
		/// Timestamp de suivi
		/// </summary>
		public byte[] AbsenceTs { get; set; }

		/// <summary>
		/// Utilisateur ayant initié le suivi
		/// </summary>
		public Guid AbsenceUs { get; set; }

		/// <summary>
		/// Date initiale du suivi
		/// </summary>
		public DateTime AbsenceDt { get; set; }

		/// <summary>
		/// Date de début de l'absence
		/// </summary>
		public DateTime StartDateTime { get; set; }

		/// <summary>
		/// Date de fin de l'absence (ou null si N/A)
		/// </summary>
		public DateTime? EndDateTime { get; set; }

		/// <summary>
		/// Raison de l'absence
		/// </summary>
		public eAbsenceReason Reason { get; set; }

		/// <summary>
		/// Détails de l'absence
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ReasonText { get; set; }

		/// <summary>
		/// Patient
		/// </summary>
		public Guid PatientId { get; set; }

		/// <summary>
		/// Détermine si les RDV sur cette plage horaire doivent être supprimés	
		/// </summary>
		public bool DeleteRdvDuringAbsence { get; set; }

		/// <summary>
		/// Patient
		/// </summary>
		[Ignore]
		public Patient Patient { get; set; }

		#endregion

		#region Prop en lecture seule de Object

		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			// An absence owns no child collections, so an empty sequence is returned.
			get { return new IEnumerable<IStructuredEntity>[0]; }
		}

		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// The single navigation link ties Patient to PatientId through three delegates:
				// assign the object, read it back, and set the foreign key.
				return new[] 
			{
				new NavigationProperty(
					e => Patient = (Patient)e,
					() => Patient,
					id => PatientId = id)
			};
			}
		}

		/// <summary>
		/// Id de l'objet ( = Object Id)
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			// The base type's generic identity and tracking members are redirected to the Absence*
			// columns. [Ignore] keeps them out of the table mapping, so each value is stored only
			// once.
			get { return AbsenceId; }
			set { AbsenceId = value; }
		}

		/// <summary>
		/// Timestamp de suivi
		/// </summary>
		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return AbsenceTs; }
			set { AbsenceTs = value; }
		}

		/// <summary>
		/// Date initiale du suivi
		/// </summary>
		[Ignore]
		public override DateTime TimeStamp
		{
			get { return AbsenceDt; }
			set { AbsenceDt = value; }
		}

		/// <summary>
		/// Utilisateur ayant initié le suivi
		/// </summary>
		[Ignore]
		public override Guid UserStamp
		{
			get { return AbsenceUs; }
			set { AbsenceUs = value; }
		}

		/// <summary>
		/// Type médical de l'objet
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.Absence; }
		}

		/// <summary>
		/// Détermine si l'objet contient des données de santé
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData
		{
			get { return false; }
		}

		#endregion

		#region Méthodes

		/// <summary>
		/// Vérifie que le rendez-vous donne se place dans la plage horaire de l'absence
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		public bool Contains( IPlanningMatchableRdv r )
		{
			// Only the appointment's start time is tested, not its duration.
			return Contains( r.RdvDateTime );
		}


		/// <summary>
		/// Vérifie que la date/heure proposée se place dans la plage horaire de l'absence
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public bool Contains( DateTime dt )
		{
			// Half-open range [Start, End). With 09:00 to 12:00, 09:00 is inside and 12:00 is not;
			// a null end includes every time from the start on.
			return StartDateTime <= dt && (EndDateTime == null || dt < EndDateTime);
		}

		#endregion
	}
}
