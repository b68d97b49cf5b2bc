using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Dmp.Contract;
using Selvolia.Medical.WebApp.Core.Contract;
using Selvolia.Medical.WebApp.Core.Core;
using Selvolia.Medical.WebApp.Core.Model;
using Selvolia.Medical.Contract;
using SQLite;
using Newtonsoft.Json;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Local record of a patient's consent to an Hp; same copy, compare and merge pattern as the
	/// other records, with CreationDate among the synced fields.
	/// </summary>
	[TableAttribute("ConsentPatient")]
	public class ConsentPatient : AlbusAirMobileObject<ConsentPatient>
	{

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public ConsentPatient()
		{
			// A fixed placeholder date rather than DateTime.MinValue, so a consent with no real
			// date set is recognisable by this value.
			CreationDate = new DateTime(1899, 12, 31);
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="_rhs">The RHS.</param>
		public ConsentPatient(ConsentPatient _rhs) : this()
		{
			// The copy takes identity, stamps and business fields but not the Patient or Hp
			// objects.
			ConsentPatientId = _rhs.ConsentPatientId;
			if ((ConsentPatientTs == null && _rhs.ConsentPatientTs != null)
				|| (ConsentPatientTs != null && _rhs.ConsentPatientTs == null))
			{
				ConsentPatientTs = _rhs.ConsentPatientTs;
			}
			else if (_rhs.ConsentPatientTs != null && ConsentPatientTs != null)
			{
				if (!ConsentPatientTs.SequenceEqual(_rhs.ConsentPatientTs))
				{
					ConsentPatientTs = _rhs.ConsentPatientTs;
				}
			}

			ConsentPatientUs = _rhs.ConsentPatientUs;
			ConsentPatientDt = _rhs.ConsentPatientDt;

			// This overwrites the placeholder set by the chained constructor.
			CreationDate = _rhs.CreationDate;
			TypeConsent = _rhs.TypeConsent;
			PatientId = _rhs.PatientId;
			HpId = _rhs.HpId;

		}

		#endregion





		#region StructuredEntity

		/// <summary>
		/// Inits the with.
		/// </summary>
		/// <param name="_rhs">The RHS.</param>
		/// <param name="_includeNavigationProperties">if set to <c>true</c> [include navigation properties].</param>
		/// <param name="_includeMedicalProperties">if set to <c>true</c> [include medical properties].</param>
		/// <param name="_includeTimeStampChanges">if set to <c>true</c> [include time stamp changes].</param>
		protected override bool InitWith(ConsentPatient _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			// The base result is kept and ORed with field changes, so a change found by the base
			// class is never lost.
			bool isChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (ConsentPatientId != _rhs.ConsentPatientId)
				{
					ConsentPatientId = _rhs.ConsentPatientId;
					isChanged = true;
				}

				if ((ConsentPatientTs == null && _rhs.ConsentPatientTs != null)
					|| (ConsentPatientTs != null && _rhs.ConsentPatientTs == null))
				{
					ConsentPatientTs = _rhs.ConsentPatientTs;
					// A stamp-only difference marks a change only when asked.
					isChanged |= _includeTimeStampChanges;
				}
				else if (_rhs.ConsentPatientTs != null && ConsentPatientTs != null)
				{
					if (!ConsentPatientTs.SequenceEqual(_rhs.ConsentPatientTs))
					{
						ConsentPatientTs = _rhs.ConsentPatientTs;
						isChanged |= _includeTimeStampChanges;
					}
				}

				// An empty incoming user stamp never replaces the local one.
				if (ConsentPatientUs != _rhs.ConsentPatientUs && _rhs.ConsentPatientUs != Guid.Empty)
				{
					ConsentPatientUs = _rhs.ConsentPatientUs;
					isChanged = true;
				}
				if (ConsentPatientDt.AddMilliseconds(-ConsentPatientDt.Millisecond) != 
					_rhs.ConsentPatientDt.AddMilliseconds(-_rhs.ConsentPatientDt.Millisecond))
				{
					ConsentPatientDt = _rhs.ConsentPatientDt;
					isChanged = true;
				}
			}

			// CreationDate is compared to the whole second, so a value stored without milliseconds
			// does not count as a change.
			if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != 
				_rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
			{
				CreationDate = _rhs.CreationDate;
				isChanged = true;
			}
			if (TypeConsent != _rhs.TypeConsent)
			{
				TypeConsent = _rhs.TypeConsent;
				isChanged = true;
			}
			if (PatientId != _rhs.PatientId)
			{
				PatientId = _rhs.PatientId;
				isChanged = true;
			}
			if (HpId != _rhs.HpId)
			{
				HpId = _rhs.HpId;
				isChanged = true;
			}
			// Patient and Hp are taken by reference and always mark a change, even when identical.
			if (_includeNavigationProperties)
			{
				isChanged = true;
				Patient = _rhs.Patient;
				Hp = _rhs.Hp;
			}

			return isChanged;
		}

		/// <summary>
		/// Merges the specified historycal entity.
		/// </summary>
		/// <param name="_historycalEntity">The historycal entity.</param>
		/// <param name="_updatedEntity">The updated entity.</param>
		/// <param name="_editedEntity">The edited entity.</param>
		protected override void Merge(ConsentPatient _historycalEntity, ConsentPatient _updatedEntity, ConsentPatient _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			#region CreationDate

			// Merge compares CreationDate exactly, milliseconds included, unlike InitWith and
			// IsSame; a milliseconds-only edit can therefore win the merge.
			if (_historycalEntity.CreationDate != _editedEntity.CreationDate)
			{
				// Local edit wins only when the server value still equals the historical one;
				// otherwise the server value is kept.
				if (_historycalEntity.CreationDate == _updatedEntity.CreationDate)
					//Historical=currentBigDb => keep edit
					CreationDate = _editedEntity.CreationDate;
				else
					//Else Conflict => keep current
					CreationDate = _updatedEntity.CreationDate;
			}
			else
				CreationDate = _updatedEntity.CreationDate;

			#endregion


			#region TypeConsent

			if (_historycalEntity.TypeConsent != _editedEntity.TypeConsent)
			{
				if (_historycalEntity.TypeConsent == _updatedEntity.TypeConsent)
					//Historical=currentBigDb => keep edit
					TypeConsent = _editedEntity.TypeConsent;
				else
					//Else Conflict => keep current
					TypeConsent = _updatedEntity.TypeConsent;
			}
			else
				TypeConsent = _updatedEntity.TypeConsent;

			#endregion


			#region PatientId

			// Changing the patient link follows the same rule, so a conflicting server
			// reassignment is never overridden by the local edit.
			if (_historycalEntity.PatientId != _editedEntity.PatientId)
			{
				if (_historycalEntity.PatientId == _updatedEntity.PatientId)
					//Historical=currentBigDb => keep edit
					PatientId = _editedEntity.PatientId;
				else
					//Else Conflict => keep current
					PatientId = _updatedEntity.PatientId;
			}
			else
				PatientId = _updatedEntity.PatientId;

			#endregion


			#region HpId

			if (_historycalEntity.HpId != _editedEntity.HpId)
			{
				if (_historycalEntity.HpId == _updatedEntity.HpId)
					//Historical=currentBigDb => keep edit
					HpId = _editedEntity.HpId;
				else
					//Else Conflict => keep current
					HpId = _updatedEntity.HpId;
			}
			else
				HpId = _updatedEntity.HpId;

			#endregion

		}

		#endregion

		#region MedicalObject
		/// <summary>
		/// Determines whether [is same] [the specified _rhs].
		/// </summary>
		/// <param name="_rhs">The RHS.</param>
		/// <param name="_includeMedicalProperties">if set to <c>true</c> [include medical properties].</param>
		/// <returns>
		///   <c>true</c> if [is same] [the specified _rhs]; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsSame(ConsentPatient _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (ConsentPatientId != _rhs.ConsentPatientId)
					return false;
				if ((ConsentPatientTs == null && _rhs.ConsentPatientTs != null)
					|| (ConsentPatientTs != null && _rhs.ConsentPatientTs == null))
				{
					return false;
				}
				if (ConsentPatientTs != null && _rhs.ConsentPatientTs != null)
				{
					if (!ConsentPatientTs.SequenceEqual(_rhs.ConsentPatientTs))
					{
						return false;
					}
				}

				if (ConsentPatientUs != _rhs.ConsentPatientUs)
					return false;
				if (ConsentPatientDt.AddMilliseconds(-ConsentPatientDt.Millisecond) != _rhs.ConsentPatientDt.AddMilliseconds(-_rhs.ConsentPatientDt.Millisecond))
					return false;
			}

			// Whole-second comparison, matching InitWith.
			if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
				return false;
			if (TypeConsent != _rhs.TypeConsent)
				return false;
			if (PatientId != _rhs.PatientId)
				return false;
			if (HpId != _rhs.HpId)
				return false;

			return true;
		}
		#endregion
		#region Public properties

		/// <summary>
		/// Gets or sets the consent patient id.
		/// </summary>
		/// <value>The consent patient id.</value>
		public Guid ConsentPatientId { get; set; }

		/// <summary>
		/// Gets or sets the consent patient ts.
		/// </summary>
		/// <value>The consent patient ts.</value>
		public byte[] ConsentPatientTs { get; set; }

		/// <summary>
		/// Gets or sets the consent patient us.
		/// </summary>
		/// <value>The consent patient us.</value>
		public Guid ConsentPatientUs { get; set; }

		/// <summary>
		/// Gets or sets the consent patient dt.
		/// </summary>
		/// <value>The consent patient dt.</value>
		public DateTime ConsentPatientDt { get; set; }

		/// <summary>
		/// Gets or sets the creation date.
		/// </summary>
		/// <value>The creation date.</value>
		public DateTime CreationDate { get; set; }

		/// <summary>
		/// Gets or sets the type consent.
		/// </summary>
		/// <value>The type consent.</value>
		public eConsent TypeConsent { get; set; }

		/// <summary>
		/// Gets or sets the patient id.
		/// </summary>
		/// <value>The patient id.</value>
		public Guid PatientId { get; set; }

		/// <summary>
		/// Gets or sets the hp id.
		/// </summary>
		/// <value>The hp id.</value>
		public Guid HpId { get; set; }

		
		#endregion
		#region Navigation properties

		/// <summary>
		/// Gets or sets the patient.
		/// </summary>
		/// <value>The patient.</value>
		[Ignore]
		public Patient Patient { get; set; }

		/// <summary>
		/// Gets or sets the HP.
		/// </summary>
		/// <value>The HP.</value>
		[Ignore]
		public Hp Hp { get; set; }

		#endregion

		#region StructuredEntity

		/// <summary>
		/// Gets the navigation collections.
		/// </summary>
		/// <value>The navigation collections.</value>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			// No child collections; both links are single references listed below.
			get { return new IEnumerable<IStructuredEntity>[]{}; }
		}

		/// <summary>
		/// Gets the navigation properties.
		/// </summary>
		/// <value>The navigation properties.</value>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new[]
				{
					new NavigationProperty(e => Patient			= (Patient)e, () => Patient, id => PatientId = id), 
					new NavigationProperty(e => Hp			= (Hp)e, () => Hp, id => HpId = id)
				};
			}
		}
		#endregion
		#region SQLite

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		[Ignore]
		public override System.Guid Id
		{
			get
			{
				return ConsentPatientId;
			}
			set
			{
				ConsentPatientId = value;
			}
		}
		/// <summary>
		/// Gets or sets the time stamp datas.
		/// </summary>
		/// <value>The time stamp datas.</value>
		[Ignore]
		public override byte[] TimeStampDatas
		{
			get
			{
				return ConsentPatientTs;
			}
			set
			{
				ConsentPatientTs = value;
			}
		}
		/// <summary>
		/// Gets or sets the time stamp.
		/// </summary>
		/// <value>The time stamp.</value>
		[Ignore]
		public override DateTime TimeStamp
		{
			get
			{
				return ConsentPatientDt;
			}
			set
			{
				ConsentPatientDt = value;
			}
		}
		/// <summary>
		/// Gets or sets the user stamp.
		/// </summary>
		/// <value>The user stamp.</value>
		[Ignore]
		public override System.Guid UserStamp
		{
			get
			{
				return ConsentPatientUs;
			}
			set
			{
				ConsentPatientUs = value;
			}
		}

		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.ConsentPatient; }
		}

		[Ignore]
		public override bool ContainsHealthData
		{
			// A fixed false, whatever TypeConsent holds.
			get { return false; }
		}

		#endregion
	}
}
