/*
 * Maps one row of the SQLite table SvMessageIn, a journal of incoming messages, and exposes its
 * id, timestamp bytes, date stamp and user stamp to the base class through the overridden generic
 * properties. The empty constructor gives every non-nullable string and date a starting value and
 * creates the file collection, and the copy constructor reuses it before copying the columns.
 * InitWith copies whatever differs from another instance and reports whether anything changed.
 * Merge picks each column from three versions of the entity. IsSame compares columns with nearly
 * the same rules as InitWith, and the two navigation members let the base class reach the related
 * objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Journal des messages entrant
	/// </summary>
	[TableAttribute("SvMessageIn")]
	public class SvMessageIn : AlbusAirMobileObject<SvMessageIn>
	{
		// -----------------
		#region Propriétés communes

		[Ignore]
		public override Guid Id
		{
			// Id has no storage of its own: reads and writes go straight to SvMessageInId, and
			// [Ignore] keeps SQLite from mapping it as a second column.
			get { return this.SvMessageInId; }
			set { this.SvMessageInId = value; }
		}

		[Ignore]
		public override byte[] TimeStampDatas
		{
			// Shares the SvMessageInTs array itself, so a change made through either property is
			// seen through the other.
			get { return this.SvMessageInTs; }
			set { this.SvMessageInTs = value; }
		}

		[Ignore]
		public override DateTime TimeStamp
		{
			// Alias of SvMessageInDt; comparisons of this value elsewhere in the class ignore its
			// millisecond part.
			get { return this.SvMessageInDt; }
			set { this.SvMessageInDt = value; }
		}

		[Ignore]
		public override Guid UserStamp
		{
			// Alias of SvMessageInUs, which InitWith refuses to overwrite with Guid.Empty.
			get { return this.SvMessageInUs; }
			set { this.SvMessageInUs = value; }
		}

		[Ignore]
		public override eMedicalType MedicalType
		{
			// Constant tag with no column behind it, so it is the same for every instance.
			get { return eMedicalType.SvMessageIn; }
		}

		[Ignore]
		public override bool ContainsHealthData
		{
			// Always false for this type, whatever the message fields contain.
			get { return false; }
		}

		#endregion
		// -----------------
		#region Constructeurs à implémenter

		/// <summary>
		/// Constructeur vide
		/// </summary>
		public SvMessageIn()
		{
			// Valeurs des propriétés non nullables
			this.UidlPop3 = "";
			this.FromEmail = "";
			this.RecipientEmail = "";
			this.Subject = "";
			this.ContentType = "";
			this.ContentDescription = "";
			this.History = "";
			// The three non-nullable dates start at 31 December 1899 rather than
			// DateTime.MinValue; ProcessedDate is nullable and stays null, and InReplyTo is not
			// set here, so a new instance has a null InReplyTo.
			this.MessageDate = new DateTime(1899, 12, 31);
			this.ApparitionFirstTime = new DateTime(1899, 12, 31);
			this.ApparitionLastTime = new DateTime(1899, 12, 31);

			// Constructeurs des collections de navigation
			this.SvFileIns = new HashSet<SvFileIn>();
		}

		/// <summary>
		/// Constructeur par copie
		/// </summary>
		/// <param name="_rhs">Instance à copier</param>
		public SvMessageIn(SvMessageIn _rhs) : this()
		{
			// this() runs first, so the copy gets its own empty SvFileIns set; BalSv, Hp and
			// SvSession are not copied. SvMessageInTs is an array, so both instances end up
			// holding the same byte array rather than two copies.
			this.SvMessageInId = _rhs.SvMessageInId;
			this.SvMessageInTs = _rhs.SvMessageInTs;
			this.SvMessageInUs = _rhs.SvMessageInUs;
			this.SvMessageInDt = _rhs.SvMessageInDt;
			this.SvSessionId = _rhs.SvSessionId;
			this.BalSvId = _rhs.BalSvId;
			this.HpId = _rhs.HpId;
			this.MessageType = _rhs.MessageType;
			this.UidlPop3 = _rhs.UidlPop3;
			this.MessageDate = _rhs.MessageDate;
			this.FromEmail = _rhs.FromEmail;
			this.RecipientEmail = _rhs.RecipientEmail;
			this.Subject = _rhs.Subject;
			this.ContentType = _rhs.ContentType;
			this.ContentDescription = _rhs.ContentDescription;
			this.InReplyTo = _rhs.InReplyTo;
			this.ApparitionFirstTime = _rhs.ApparitionFirstTime;
			this.ApparitionLastTime = _rhs.ApparitionLastTime;
			this.ProcessingType = _rhs.ProcessingType;
			this.ProcessedDate = _rhs.ProcessedDate;
			this.RemovalRequest = _rhs.RemovalRequest;
			this.PayementProcessed = _rhs.PayementProcessed;
			this.RejectionProcessed = _rhs.RejectionProcessed;
			this.History = _rhs.History;
		}

		#endregion
		// -----------------
		#region Implémentation des méthodes de la classe abstraite StructuredEntity

		protected override Boolean InitWith(SvMessageIn _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
		{
			// The base result seeds isDirty, so a change to base-class state alone still makes
			// this method return true.
			Boolean isDirty = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			// Pour TOUS les appels

			// Mise à jour
			// ===========
			if ( _includeMedicalProperties )
			{
				// The key and the three stamp columns change only when _includeMedicalProperties
				// is true; otherwise they keep their current values even if _rhs differs.
				if ( this.SvMessageInId != _rhs.SvMessageInId )
				{
					this.SvMessageInId = _rhs.SvMessageInId;
					isDirty = true;
				}
				// Null on exactly one side: the value is still assigned, but it counts as a change
				// only when _includeTimeStampChanges is true. For example, this null and _rhs
				// {1,2} with the flag false assigns {1,2} and leaves isDirty as it was.
				if ((this.SvMessageInTs == null && _rhs.SvMessageInTs != null) || (this.SvMessageInTs != null && _rhs.SvMessageInTs == null))
				{
					this.SvMessageInTs = _rhs.SvMessageInTs;
					isDirty |= _includeTimeStampChanges;
				}
				else if (_rhs.SvMessageInTs != null && this.SvMessageInTs != null && !this.SvMessageInTs.SequenceEqual(_rhs.SvMessageInTs))
				{
					this.SvMessageInTs = _rhs.SvMessageInTs;
					isDirty |= _includeTimeStampChanges;
				}
				// A Guid.Empty user stamp on _rhs never overwrites the current one, so an unset
				// stamp on the source cannot clear this one.
				if ( this.SvMessageInUs != _rhs.SvMessageInUs && _rhs.SvMessageInUs != Guid.Empty ) 
				{
					this.SvMessageInUs = _rhs.SvMessageInUs;
					isDirty = true;
				}
				// Subtracting each value's Millisecond drops the millisecond part before
				// comparing. 10:00:00.250 and 10:00:00.900 compare equal and this keeps its own
				// value, but ticks below one millisecond survive, so 10:00:00.2501 and
				// 10:00:00.2504 still differ.
				if ( this.SvMessageInDt.AddMilliseconds(-this.SvMessageInDt.Millisecond) != _rhs.SvMessageInDt.AddMilliseconds(-_rhs.SvMessageInDt.Millisecond) ) 
				{
					this.SvMessageInDt = _rhs.SvMessageInDt;
					isDirty = true;
				}
			}

			// From here on every column is compared whatever the flags, each difference copying
			// the _rhs value and marking the instance dirty.
			if ( this.SvSessionId != _rhs.SvSessionId )
			{
				this.SvSessionId = _rhs.SvSessionId;
				isDirty = true;
			}
			if ( this.BalSvId != _rhs.BalSvId )
			{
				this.BalSvId = _rhs.BalSvId;
				isDirty = true;
			}
			if ( this.HpId != _rhs.HpId )
			{
				this.HpId = _rhs.HpId;
				isDirty = true;
			}
			if ( this.MessageType != _rhs.MessageType )
			{
				this.MessageType = _rhs.MessageType;
				isDirty = true;
			}
			// String != compares values ordinally, so null and "" count as different and a null in
			// _rhs is copied over.
			if ( this.UidlPop3 != _rhs.UidlPop3 )
			{
				this.UidlPop3 = _rhs.UidlPop3;
				isDirty = true;
			}
			if ( this.MessageDate.AddMilliseconds(-this.MessageDate.Millisecond) != _rhs.MessageDate.AddMilliseconds(-_rhs.MessageDate.Millisecond) ) 
			{
				this.MessageDate = _rhs.MessageDate;
				isDirty = true;
			}
			if ( this.FromEmail != _rhs.FromEmail ) 
			{
				this.FromEmail = _rhs.FromEmail;
				isDirty = true;
			}
			if ( this.RecipientEmail != _rhs.RecipientEmail ) 
			{
				this.RecipientEmail = _rhs.RecipientEmail;
				isDirty = true;
			}
			if ( this.Subject != _rhs.Subject ) 
			{
				this.Subject = _rhs.Subject;
				isDirty = true;
			}
			if ( this.ContentType != _rhs.ContentType ) 
			{
				this.ContentType = _rhs.ContentType;
				isDirty = true;
			}
			if ( this.ContentDescription != _rhs.ContentDescription ) 
			{
				this.ContentDescription = _rhs.ContentDescription;
				isDirty = true;
			}
			// InReplyTo is the one string the empty constructor leaves null, so a null on either
			// side is a normal case here.
			if ( this.InReplyTo != _rhs.InReplyTo ) 
			{
				this.InReplyTo = _rhs.InReplyTo;
				isDirty = true;
			}
			// Same millisecond truncation as the date stamp; when the values compare equal, the
			// millisecond part already stored here is kept.
			if ( this.ApparitionFirstTime.AddMilliseconds(-this.ApparitionFirstTime.Millisecond) != _rhs.ApparitionFirstTime.AddMilliseconds(-_rhs.ApparitionFirstTime.Millisecond) ) 
			{
				this.ApparitionFirstTime = _rhs.ApparitionFirstTime;
				isDirty = true;
			}
			if ( this.ApparitionLastTime.AddMilliseconds(-this.ApparitionLastTime.Millisecond) != _rhs.ApparitionLastTime.AddMilliseconds(-_rhs.ApparitionLastTime.Millisecond) ) 
			{
				this.ApparitionLastTime = _rhs.ApparitionLastTime;
				isDirty = true;
			}
			if ( this.ProcessingType != _rhs.ProcessingType )
			{
				this.ProcessingType = _rhs.ProcessingType;
				isDirty = true;
			}
			// Nullable date: two nulls compare equal, null against a value differs, and two values
			// are compared without their millisecond part through lifted DateTime? equality.
			if ( (this.ProcessedDate.HasValue ? this.ProcessedDate.Value.AddMilliseconds(-this.ProcessedDate.Value.Millisecond) : (DateTime?)null)
				!= (_rhs.ProcessedDate.HasValue ? _rhs.ProcessedDate.Value.AddMilliseconds(-_rhs.ProcessedDate.Value.Millisecond) : (DateTime?)null) )
			{
				this.ProcessedDate = _rhs.ProcessedDate;
				isDirty = true;
			}
			if ( this.RemovalRequest != _rhs.RemovalRequest )
			{
				this.RemovalRequest = _rhs.RemovalRequest;
				isDirty = true;
			}
			if ( this.PayementProcessed != _rhs.PayementProcessed )
			{
				this.PayementProcessed = _rhs.PayementProcessed;
				isDirty = true;
			}
			if ( this.RejectionProcessed != _rhs.RejectionProcessed )
			{
				this.RejectionProcessed = _rhs.RejectionProcessed;
				isDirty = true;
			}
			if ( this.History != _rhs.History )
			{
				this.History = _rhs.History;
				isDirty = true;
			}

			// Mise à jour si nécessaire des collections de navigation
			// =======================================================
			if ( _includeNavigationProperties )
			{
				// Navigation copying forces isDirty to true even when the references are already
				// the same. SvFileIns becomes the very collection of _rhs, so afterwards both
				// instances share one collection.
				isDirty = true;
				this.BalSv = _rhs.BalSv;
				this.Hp = _rhs.Hp;
				this.SvFileIns = _rhs.SvFileIns;
				this.SvSession = _rhs.SvSession;
			}

			// True if the base call or any compared column found a difference, or if navigation
			// properties were copied.
			return isDirty;
		}

		/// <summary>
		/// Three-way merge of the column values: if the edited value differs from the historical
		/// one and the updated value still equals the historical one, the edited value wins; in
		/// every other case the updated value is taken. For example, with Subject historical "A",
		/// updated "A" and edited "B", the result is "B"; with updated "C" and edited "B", the
		/// result is "C". Navigation objects are not merged.
		/// </summary>
		protected override void Merge(SvMessageIn _historycalEntity, SvMessageIn _updatedEntity, SvMessageIn _editedEntity)
		{
			// Mise à jour de l'objet AlbusAirObject
			// -------------------------------------
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			// Colonnes non correspondantes à des relations
			// ============================================
			if (_historycalEntity.SvSessionId != _editedEntity.SvSessionId)
			{
				// The same three-way pattern repeats for every column below; only the property
				// name changes.
				if (_historycalEntity.SvSessionId == _updatedEntity.SvSessionId)
					this.SvSessionId = _editedEntity.SvSessionId;
				else
					this.SvSessionId = _updatedEntity.SvSessionId;
			}
			else
				this.SvSessionId = _updatedEntity.SvSessionId;
			if (_historycalEntity.BalSvId != _editedEntity.BalSvId)
			{
				if (_historycalEntity.BalSvId == _updatedEntity.BalSvId)
					this.BalSvId = _editedEntity.BalSvId;
				else
					this.BalSvId = _updatedEntity.BalSvId;
			}
			else
				this.BalSvId = _updatedEntity.BalSvId;
			if (_historycalEntity.HpId != _editedEntity.HpId)
			{
				if (_historycalEntity.HpId == _updatedEntity.HpId)
					this.HpId = _editedEntity.HpId;
				else
					this.HpId = _updatedEntity.HpId;
			}
			else
				this.HpId = _updatedEntity.HpId;
			if (_historycalEntity.MessageType != _editedEntity.MessageType)
			{
				if (_historycalEntity.MessageType == _updatedEntity.MessageType)
					this.MessageType = _editedEntity.MessageType;
				else
					this.MessageType = _updatedEntity.MessageType;
			}
			else
				this.MessageType = _updatedEntity.MessageType;
			if (_historycalEntity.UidlPop3 != _editedEntity.UidlPop3)
			{
				if (_historycalEntity.UidlPop3 == _updatedEntity.UidlPop3)
					this.UidlPop3 = _editedEntity.UidlPop3;
				else
					this.UidlPop3 = _updatedEntity.UidlPop3;
			}
			else
				this.UidlPop3 = _updatedEntity.UidlPop3;
			// Unlike InitWith and IsSame, the dates are compared exactly here, milliseconds
			// included, so a difference in milliseconds alone counts as an edit.
			if (_historycalEntity.MessageDate != _editedEntity.MessageDate)
			{
				if (_historycalEntity.MessageDate == _updatedEntity.MessageDate)
					this.MessageDate = _editedEntity.MessageDate;
				else
					this.MessageDate = _updatedEntity.MessageDate;
			}
			else
				this.MessageDate = _updatedEntity.MessageDate;
			// Strings use ordinal value equality, so an edit from "" to null counts as a change
			// like any other.
			if (_historycalEntity.FromEmail != _editedEntity.FromEmail)
			{
				if (_historycalEntity.FromEmail == _updatedEntity.FromEmail)
					this.FromEmail = _editedEntity.FromEmail;
				else
					this.FromEmail = _updatedEntity.FromEmail;
			}
			else
				this.FromEmail = _updatedEntity.FromEmail;
			if (_historycalEntity.RecipientEmail != _editedEntity.RecipientEmail)
			{
				if (_historycalEntity.RecipientEmail == _updatedEntity.RecipientEmail)
					this.RecipientEmail = _editedEntity.RecipientEmail;
				else
					this.RecipientEmail = _updatedEntity.RecipientEmail;
			}
			else
				this.RecipientEmail = _updatedEntity.RecipientEmail;
			if (_historycalEntity.Subject != _editedEntity.Subject)
			{
				if (_historycalEntity.Subject == _updatedEntity.Subject)
					this.Subject = _editedEntity.Subject;
				else
					this.Subject = _updatedEntity.Subject;
			}
			else
				this.Subject = _updatedEntity.Subject;
			if (_historycalEntity.ContentType != _editedEntity.ContentType)
			{
				if (_historycalEntity.ContentType == _updatedEntity.ContentType)
					this.ContentType = _editedEntity.ContentType;
				else
					this.ContentType = _updatedEntity.ContentType;
			}
			else
				this.ContentType = _updatedEntity.ContentType;
			if (_historycalEntity.ContentDescription != _editedEntity.ContentDescription)
			{
				if (_historycalEntity.ContentDescription == _updatedEntity.ContentDescription)
					this.ContentDescription = _editedEntity.ContentDescription;
				else
					this.ContentDescription = _updatedEntity.ContentDescription;
			}
			else
				this.ContentDescription = _updatedEntity.ContentDescription;
			if (_historycalEntity.InReplyTo != _editedEntity.InReplyTo)
			{
				if (_historycalEntity.InReplyTo == _updatedEntity.InReplyTo)
					this.InReplyTo = _editedEntity.InReplyTo;
				else
					this.InReplyTo = _updatedEntity.InReplyTo;
			}
			else
				this.InReplyTo = _updatedEntity.InReplyTo;
			if (_historycalEntity.ApparitionFirstTime != _editedEntity.ApparitionFirstTime)
			{
				if (_historycalEntity.ApparitionFirstTime == _updatedEntity.ApparitionFirstTime)
					this.ApparitionFirstTime = _editedEntity.ApparitionFirstTime;
				else
					this.ApparitionFirstTime = _updatedEntity.ApparitionFirstTime;
			}
			else
				this.ApparitionFirstTime = _updatedEntity.ApparitionFirstTime;
			if (_historycalEntity.ApparitionLastTime != _editedEntity.ApparitionLastTime)
			{
				if (_historycalEntity.ApparitionLastTime == _updatedEntity.ApparitionLastTime)
					this.ApparitionLastTime = _editedEntity.ApparitionLastTime;
				else
					this.ApparitionLastTime = _updatedEntity.ApparitionLastTime;
			}
			else
				this.ApparitionLastTime = _updatedEntity.ApparitionLastTime;
			if (_historycalEntity.ProcessingType != _editedEntity.ProcessingType)
			{
				if (_historycalEntity.ProcessingType == _updatedEntity.ProcessingType)
					this.ProcessingType = _editedEntity.ProcessingType;
				else
					this.ProcessingType = _updatedEntity.ProcessingType;
			}
			else
				this.ProcessingType = _updatedEntity.ProcessingType;
			// Nullable == holds for two nulls, so a null ProcessedDate that neither side touched
			// resolves to the updated value, which is also null.
			if (_historycalEntity.ProcessedDate != _editedEntity.ProcessedDate)
			{
				if (_historycalEntity.ProcessedDate == _updatedEntity.ProcessedDate)
					this.ProcessedDate = _editedEntity.ProcessedDate;
				else
					this.ProcessedDate = _updatedEntity.ProcessedDate;
			}
			else
				this.ProcessedDate = _updatedEntity.ProcessedDate;
			if (_historycalEntity.RemovalRequest != _editedEntity.RemovalRequest)
			{
				if (_historycalEntity.RemovalRequest == _updatedEntity.RemovalRequest)
					this.RemovalRequest = _editedEntity.RemovalRequest;
				else
					this.RemovalRequest = _updatedEntity.RemovalRequest;
			}
			else
				this.RemovalRequest = _updatedEntity.RemovalRequest;
			if (_historycalEntity.PayementProcessed != _editedEntity.PayementProcessed)
			{
				if (_historycalEntity.PayementProcessed == _updatedEntity.PayementProcessed)
					this.PayementProcessed = _editedEntity.PayementProcessed;
				else
					this.PayementProcessed = _updatedEntity.PayementProcessed;
			}
			else
				this.PayementProcessed = _updatedEntity.PayementProcessed;
			if (_historycalEntity.RejectionProcessed != _editedEntity.RejectionProcessed)
			{
				if (_historycalEntity.RejectionProcessed == _updatedEntity.RejectionProcessed)
					this.RejectionProcessed = _editedEntity.RejectionProcessed;
				else
					this.RejectionProcessed = _updatedEntity.RejectionProcessed;
			}
			else
				this.RejectionProcessed = _updatedEntity.RejectionProcessed;
			// History follows the same rule: a concurrent change in updated overrides a local edit
			// of this text.
			if (_historycalEntity.History != _editedEntity.History)
			{
				if (_historycalEntity.History == _updatedEntity.History)
					this.History = _editedEntity.History;
				else
					this.History = _updatedEntity.History;
			}
			else
				this.History = _updatedEntity.History;
		}

		/// <summary>
		/// Checks the base state first, then returns false at the first column that differs;
		/// navigation objects and the file collection are not compared.
		/// </summary>
		public override bool IsSame(SvMessageIn _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			// Mise à jour
			// ===========
			if (_includeMedicalProperties)
			{
				if (this.SvMessageInId != _rhs.SvMessageInId)
					return false;
				// Timestamps are compared whatever _includeTimeStampChanges would say in InitWith,
				// with null on one side only counting as a difference.
				if ((this.SvMessageInTs == null && _rhs.SvMessageInTs != null) || (this.SvMessageInTs != null && _rhs.SvMessageInTs == null))
					return false;
				if (this.SvMessageInTs != null && _rhs.SvMessageInTs != null && !this.SvMessageInTs.SequenceEqual(_rhs.SvMessageInTs))
					return false;
				// Unlike InitWith, a Guid.Empty stamp on _rhs is compared as is. A set stamp here
				// against Guid.Empty there makes this return false, even though InitWith would not
				// copy that empty value.
				if (this.SvMessageInUs != _rhs.SvMessageInUs)
					return false;
				// Dates are compared without their millisecond part, matching InitWith, so an
				// instance just filled by InitWith from _rhs compares as the same on these dates.
				if (this.SvMessageInDt.AddMilliseconds(-this.SvMessageInDt.Millisecond) != _rhs.SvMessageInDt.AddMilliseconds(-_rhs.SvMessageInDt.Millisecond))
					return false;
			}

			// These column checks apply whether or not _includeMedicalProperties is set.
			if (this.SvSessionId != _rhs.SvSessionId)
				return false;
			if (this.BalSvId != _rhs.BalSvId)
				return false;
			if (this.HpId != _rhs.HpId)
				return false;
			if (this.MessageType != _rhs.MessageType)
				return false;
			if (this.UidlPop3 != _rhs.UidlPop3)
				return false;
			if (this.MessageDate.AddMilliseconds(-this.MessageDate.Millisecond) != _rhs.MessageDate.AddMilliseconds(-_rhs.MessageDate.Millisecond)) 
				return false;
			if (this.FromEmail != _rhs.FromEmail) 
				return false;
			if (this.RecipientEmail != _rhs.RecipientEmail) 
				return false;
			if (this.Subject != _rhs.Subject) 
				return false;
			if (this.ContentType != _rhs.ContentType) 
				return false;
			if (this.ContentDescription != _rhs.ContentDescription) 
				return false;
			if (this.InReplyTo != _rhs.InReplyTo) 
				return false;
			if (this.ApparitionFirstTime.AddMilliseconds(-this.ApparitionFirstTime.Millisecond) != _rhs.ApparitionFirstTime.AddMilliseconds(-_rhs.ApparitionFirstTime.Millisecond)) 
				return false;
			if (this.ApparitionLastTime.AddMilliseconds(-this.ApparitionLastTime.Millisecond) != _rhs.ApparitionLastTime.AddMilliseconds(-_rhs.ApparitionLastTime.Millisecond)) 
				return false;
			if (this.ProcessingType != _rhs.ProcessingType)
				return false;
			// Two null ProcessedDate values are equal, and null against a value differs.
			if ((this.ProcessedDate.HasValue ? this.ProcessedDate.Value.AddMilliseconds(-this.ProcessedDate.Value.Millisecond) : (DateTime?)null)
				!= (_rhs.ProcessedDate.HasValue ? _rhs.ProcessedDate.Value.AddMilliseconds(-_rhs.ProcessedDate.Value.Millisecond) : (DateTime?)null))
				return false;
			if (this.RemovalRequest != _rhs.RemovalRequest)
				return false;
			if (this.PayementProcessed != _rhs.PayementProcessed)
				return false;
			if (this.RejectionProcessed != _rhs.RejectionProcessed)
				return false;
			if (this.History != _rhs.History)
				return false;

			// Comparaison
			// ===========
			return true;
		}
		#endregion
		// -----------------
		#region Propriétés fortement typées

		// =================
		#region Colonnes de l'objet SvMessageIn

		/// <summary>
		/// Get or Set the SvMessageInId value
		/// </summary>
		public Guid SvMessageInId { get; set; }

		/// <summary>
		/// Get or Set the SvMessageInTs value
		/// </summary>
		public byte[] SvMessageInTs { get; set; }

		/// <summary>
		/// Get or Set the SvMessageInUs value
		/// </summary>
		public Guid SvMessageInUs { get; set; }

		/// <summary>
		/// Get or Set the SvMessageInDt value
		/// </summary>
		public DateTime SvMessageInDt { get; set; }

		/// <summary>
		/// Get or Set the SvSessionId value
		/// Identifiant de la session 
		/// Identifiant ceci dans le cas d'une activité valorisée sous AlbusAir sur internet
		/// </summary>
		public Guid? SvSessionId { get; set; }

		/// <summary>
		/// Get or Set the BalSvId value
		/// Balise Servicemédical
		/// Référence obligatoire a une balise SV
		/// </summary>
		public Guid? BalSvId { get; set; }

		/// <summary>
		/// Get or Set the HpId value
		/// Pourrait faire l'objet de vérification par le logiciel Albusair par exemple :
		/// - si patient connu, vérifier que le nom et prénom correspond
		/// - vérifier mail attaché en balise VU va-t-il revenir vers le médecin ?
		/// </summary>
		public Guid? HpId { get; set; }

		/// <summary>
		/// Get or Set the MessageType value
		/// Verification, Request, change.
		/// Se verification: on l'identifie grace a se SessionId
		/// définit tout le protocole: verification demande changement
		/// </summary>
		public eSvMessageInType MessageType { get; set; }

		/// <summary>
		/// Get or Set the UidlPop3 value
		/// Pour éviter de télécharger plusieurs fois les mêmes messages
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string UidlPop3 { get; set; }

		/// <summary>
		/// Get or Set the MessageDate value
		/// </summary>
		public DateTime MessageDate { get; set; }

		/// <summary>
		/// Get or Set the FromEmail value
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string FromEmail { get; set; }

		/// <summary>
		/// Get or Set the RecipientEmail value
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string RecipientEmail { get; set; }

		/// <summary>
		/// Get or Set the Subject value
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Subject { get; set; }

		/// <summary>
		/// Get or Set the ContentType value
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ContentType { get; set; }

		/// <summary>
		/// Get or Set the ContentDescription value
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ContentDescription { get; set; }

		/// <summary>
		/// Get or Set the InReplyTo value
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string InReplyTo { get; set; }

		/// <summary>
		/// Get or Set the ApparitionFirstTime value
		/// </summary>
		public DateTime ApparitionFirstTime { get; set; }

		/// <summary>
		/// Get or Set the ApparitionLastTime value
		/// </summary>
		public DateTime ApparitionLastTime { get; set; }

		/// <summary>
		/// Get or Set the ProcessingType value
		/// </summary>
		public eMessageProcessing ProcessingType { get; set; }

		/// <summary>
		/// Get or Set the ProcessedDate value
		/// </summary>
		public DateTime? ProcessedDate { get; set; }

		/// <summary>
		/// Get or Set the RemovalRequest value
		/// </summary>
		public Boolean RemovalRequest { get; set; }

		/// <summary>
		/// Get or Set the PayementProcessed value
		/// </summary>
		public Boolean PayementProcessed { get; set; }

		/// <summary>
		/// Get or Set the RejectionProcessed value
		/// </summary>
		public Boolean RejectionProcessed { get; set; }

		/// <summary>
		/// Get or Set the History value
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string History { get; set; }
		
		#endregion
		// =================
		#region Relations du côté many de l'objet SvMessageIn
		
		/// <summary>
		/// Objet référencé par BalSvId
		/// </summary>
		[Ignore]
		public BalSv BalSv { get; set; }
		
		/// <summary>
		/// Objet référencé par HpId
		/// </summary>
		[Ignore]
		public Hp Hp { get; set; }
		
		#endregion
		// =================
		#region Relations du côté one de l'objet SvMessageIn

		/// <summary>
		/// Get the SvFileIns value
		/// </summary>
		[Ignore]
		public ICollection<SvFileIn> SvFileIns { get; private set; }

		#endregion
		// =================
		#region Relations de type header
		/// <summary>
		/// Objet référencé par SvSessionId
		/// </summary>
		[Ignore]
		public SvSession SvSession { get; set; }	
		#endregion
		// =================

		#endregion
		// -----------------
		#region Implémentation de la classe abstraite StructuredObject
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			// Builds a new one-element array on each read, so it reflects the current SvFileIns
			// reference, including one replaced by InitWith.
			get
            {
                // Rappel: Les collections Null sont gérées !
                return new IEnumerable<IStructuredEntity>[] {
                    this.SvFileIns,
                };
            }
		}

		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			// Each entry pairs a setter for the related object, a getter for it and a setter for
			// the matching foreign-key column. A new array is built on every read, so the lambdas
			// act on this instance's current fields, and the setters' casts throw
			// InvalidCastException for an object of another type.
			get
			{
				// Rappel: Les NavigationProperties Null sont gérées !
				return new[] {
					new NavigationProperty(e => this.BalSv = (BalSv)e, () => this.BalSv, id => BalSvId = id),
					new NavigationProperty(e => this.Hp = (Hp)e, () => this.Hp, id => HpId = id),
					new NavigationProperty(e => this.SvSession = (SvSession)e, () => this.SvSession, id => SvSessionId = id),
				};
			}
		}
		#endregion
		// -----------------
	}
}
