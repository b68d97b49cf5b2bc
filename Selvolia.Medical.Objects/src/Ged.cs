/*
 * Represents a stored document record, mapped to the SQLite table "Ged", with its own ID, stamp,
 * file, status and date columns plus links to attachments and an appointment. The copy constructor
 * clones the column values into a new instance. InitWith copies differing values from another
 * instance and reports whether anything changed. Merge resolves values three ways from a
 * historical, an updated and an edited copy. IsSame compares the same columns, ignoring the
 * milliseconds part of dates. Two navigation accessors hand the attachment and association
 * collections and the Rdv reference to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using SQLite;
using Selvolia.Medical.SCOR.Contract;
using Selvolia.Medical.SCOR.Objects;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// The sqlite-net Table attribute stores instances in the "Ged" table whatever the class name.
	/// </summary>
	[Table("Ged")]
	public class Ged : AlbusAirMobileObject<Ged>, IMediaFile, IMediaFilePath
	{
		/// <summary>
		/// The base identity and stamp members are marked Ignore so that only the Ged-prefixed
		/// properties below become columns; each override just reads and writes its matching
		/// column.
		/// </summary>
		[Ignore]
		public override Guid Id { get { return GedId; } set { GedId = value; } }
		[Ignore]
		public override byte[] TimeStampDatas { get { return GedTs; } set { GedTs = value; } }
		[Ignore]
		public override DateTime TimeStamp { get { return GedDt; } set { GedDt = value; } }
		[Ignore]
		public override Guid UserStamp { get { return GedUs; } set { GedUs = value; } }

		/// <summary>
		/// Fixed for every instance, whatever its data.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get
			{
				return eMedicalType.Ged;
			}
		}

		/// <summary>
		/// Constant true for every record of this type.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData { get { return true; } }

		/// <summary>
		/// Not marked Ignore, so sqlite-net maps it as a column, yet none of the copy, InitWith,
		/// Merge or IsSame members here touch it.
		/// </summary>
		public bool IsStatic { get; set; }

		/// <summary>
		/// Strings start empty rather than null and collections start as empty sets, so new
		/// instances never expose null collections to NavigationCollections. CreationDate gets a
		/// fixed placeholder date instead of DateTime.MinValue.
		/// </summary>
		public Ged() : base()
		{
			Extension = "";
			IdentifiantScor = "";
			CreationDate = new DateTime(1899, 12, 31);
			ScorPjs = new HashSet<ScorPj>();
			RdvAssociations = new HashSet<RdvAssociation>();
		}

		/// <summary>
		/// Copies every column except IsStatic; ScorPjs, RdvAssociations and Rdv are not copied and
		/// keep the empty sets made by this().
		/// </summary>
		public Ged(Ged _rhs) : this()
		{
			GedId = _rhs.GedId;
			// GedTs is still null after this(), so this copies the source stamp whenever it is
			// non-null; the array reference is shared, not cloned.
			if ((GedTs == null && _rhs.GedTs != null) || (GedTs != null && _rhs.GedTs == null))
			{
				GedTs = _rhs.GedTs;
			}
			else if (_rhs.GedTs != null && GedTs != null && !GedTs.SequenceEqual(_rhs.GedTs))
			{
				GedTs = _rhs.GedTs;
			}
			GedUs = _rhs.GedUs;
			GedDt = _rhs.GedDt;
			OwnerId = _rhs.OwnerId;
			FileName = _rhs.FileName;
			Extension = _rhs.Extension;
			IdentifiantScor = _rhs.IdentifiantScor;
			Nature = _rhs.Nature;
			Rotation = _rhs.Rotation;
			SendState = _rhs.SendState;
			Comment = _rhs.Comment;
			PageNumber = _rhs.PageNumber;
			CreationDate = _rhs.CreationDate;
			PrescriptionDate = _rhs.PrescriptionDate;
			RdvId = _rhs.RdvId;
			CreatorUserId = _rhs.CreatorUserId;
			IsGeneric = _rhs.IsGeneric;
		}

		/// <summary>
		/// Copies each differing column from _rhs and returns true if any copy counted as a change.
		/// The ID and the Ts, Us and Dt stamps are handled only when _includeMedicalProperties is
		/// set. A timestamp difference is copied but counts as a change only when
		/// _includeTimeStampChanges is true.
		/// </summary>
		protected override bool InitWith(Ged _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if (_includeMedicalProperties)
			{
				if (GedId != _rhs.GedId)
				{
					GedId = _rhs.GedId;
					changed = true;
				}
				if ((GedTs == null && _rhs.GedTs != null) || (GedTs != null && _rhs.GedTs == null))
				{
					GedTs = _rhs.GedTs;
					changed |= _includeTimeStampChanges;
				}
				else if (_rhs.GedTs != null && GedTs != null && !GedTs.SequenceEqual(_rhs.GedTs))
				{
					GedTs = _rhs.GedTs;
					changed |= _includeTimeStampChanges;
				}
				// An empty incoming user stamp never overwrites the current one.
				if (GedUs != _rhs.GedUs && _rhs.GedUs != Guid.Empty)
				{
					GedUs = _rhs.GedUs;
					changed = true;
				}
				// Dates are compared with whole milliseconds removed: 10:00:00.250 and
				// 10:00:00.900 both become 10:00:00.000 and match, so no copy is made. Ticks below
				// one millisecond are kept and still count.
				if (GedDt.AddMilliseconds(-GedDt.Millisecond) != _rhs.GedDt.AddMilliseconds(-_rhs.GedDt.Millisecond))
				{
					GedDt = _rhs.GedDt;
					changed = true;
				}
			}
			if (OwnerId != _rhs.OwnerId)
			{
				OwnerId = _rhs.OwnerId;
				changed = true;
			}
			if (FileName != _rhs.FileName)
			{
				FileName = _rhs.FileName;
				changed = true;
			}
			if (Extension != _rhs.Extension)
			{
				Extension = _rhs.Extension;
				changed = true;
			}
			if (IdentifiantScor != _rhs.IdentifiantScor)
			{
				IdentifiantScor = _rhs.IdentifiantScor;
				changed = true;
			}
			if (Nature != _rhs.Nature)
			{
				Nature = _rhs.Nature;
				changed = true;
			}
			if (Rotation != _rhs.Rotation)
			{
				Rotation = _rhs.Rotation;
				changed = true;
			}
			if (SendState != _rhs.SendState)
			{
				SendState = _rhs.SendState;
				changed = true;
			}
			if (Comment != _rhs.Comment)
			{
				Comment = _rhs.Comment;
				changed = true;
			}
			if (PageNumber != _rhs.PageNumber)
			{
				PageNumber = _rhs.PageNumber;
				changed = true;
			}
			if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
			{
				CreationDate = _rhs.CreationDate;
				changed = true;
			}
			// Differs when only one side has a value, or when both have values that differ once
			// milliseconds are removed; both null counts as equal.
			if (PrescriptionDate.HasValue != _rhs.PrescriptionDate.HasValue || (PrescriptionDate.HasValue && _rhs.PrescriptionDate.HasValue && PrescriptionDate.Value.AddMilliseconds(-PrescriptionDate.Value.Millisecond) != _rhs.PrescriptionDate.Value.AddMilliseconds(-_rhs.PrescriptionDate.Value.Millisecond)))
			{
				PrescriptionDate = _rhs.PrescriptionDate;
				changed = true;
			}
			if (RdvId != _rhs.RdvId)
			{
				RdvId = _rhs.RdvId;
				changed = true;
			}
			if (CreatorUserId != _rhs.CreatorUserId)
			{
				CreatorUserId = _rhs.CreatorUserId;
				changed = true;
			}
			if (IsGeneric != _rhs.IsGeneric)
			{
				IsGeneric = _rhs.IsGeneric;
				changed = true;
			}
			// The navigation members are taken as references from _rhs, not copied, and always
			// mark the result as changed, even if they are identical.
			if (_includeNavigationProperties)
			{
				changed = true;
				ScorPjs = _rhs.ScorPjs;
				RdvAssociations = _rhs.RdvAssociations;
				Rdv = _rhs.Rdv;
			}
			return changed;
		}

		/// <summary>
		/// Three-way merge per column. The edited value wins only if it differs from the historical
		/// one while the updated value does not. In every other case, including both sides
		/// changing, the updated value wins. Example: historical Rotation 0, edited 90, updated 0
		/// gives 90; with updated 180 it gives 180. The ID and stamps are not merged here.
		/// </summary>
		protected override void Merge(Ged _historycalEntity, Ged _updatedEntity, Ged _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			if (_historycalEntity.OwnerId != _editedEntity.OwnerId)
			{
				if (_historycalEntity.OwnerId == _updatedEntity.OwnerId)
					OwnerId = _editedEntity.OwnerId;
				else
					OwnerId = _updatedEntity.OwnerId;
			}
			else
				OwnerId = _updatedEntity.OwnerId;
			if (_historycalEntity.FileName != _editedEntity.FileName)
			{
				if (_historycalEntity.FileName == _updatedEntity.FileName)
					FileName = _editedEntity.FileName;
				else
					FileName = _updatedEntity.FileName;
			}
			else
				FileName = _updatedEntity.FileName;
			if (_historycalEntity.Extension != _editedEntity.Extension)
			{
				if (_historycalEntity.Extension == _updatedEntity.Extension)
					Extension = _editedEntity.Extension;
				else
					Extension = _updatedEntity.Extension;
			}
			else
				Extension = _updatedEntity.Extension;
			if (_historycalEntity.IdentifiantScor != _editedEntity.IdentifiantScor)
			{
				if (_historycalEntity.IdentifiantScor == _updatedEntity.IdentifiantScor)
					IdentifiantScor = _editedEntity.IdentifiantScor;
				else
					IdentifiantScor = _updatedEntity.IdentifiantScor;
			}
			else
				IdentifiantScor = _updatedEntity.IdentifiantScor;
			if (_historycalEntity.Nature != _editedEntity.Nature)
			{
				if (_historycalEntity.Nature == _updatedEntity.Nature)
					Nature = _editedEntity.Nature;
				else
					Nature = _updatedEntity.Nature;
			}
			else
				Nature = _updatedEntity.Nature;
			if (_historycalEntity.Rotation != _editedEntity.Rotation)
			{
				if (_historycalEntity.Rotation == _updatedEntity.Rotation)
					Rotation = _editedEntity.Rotation;
				else
					Rotation = _updatedEntity.Rotation;
			}
			else
				Rotation = _updatedEntity.Rotation;
			if (_historycalEntity.SendState != _editedEntity.SendState)
			{
				if (_historycalEntity.SendState == _updatedEntity.SendState)
					SendState = _editedEntity.SendState;
				else
					SendState = _updatedEntity.SendState;
			}
			else
				SendState = _updatedEntity.SendState;
			if (_historycalEntity.Comment != _editedEntity.Comment)
			{
				if (_historycalEntity.Comment == _updatedEntity.Comment)
					Comment = _editedEntity.Comment;
				else
					Comment = _updatedEntity.Comment;
			}
			else
				Comment = _updatedEntity.Comment;
			if (_historycalEntity.PageNumber != _editedEntity.PageNumber)
			{
				if (_historycalEntity.PageNumber == _updatedEntity.PageNumber)
					PageNumber = _editedEntity.PageNumber;
				else
					PageNumber = _updatedEntity.PageNumber;
			}
			else
				PageNumber = _updatedEntity.PageNumber;
			// Unlike InitWith and IsSame, Merge compares dates exactly, milliseconds included.
			if (_historycalEntity.CreationDate != _editedEntity.CreationDate)
			{
				if (_historycalEntity.CreationDate == _updatedEntity.CreationDate)
					CreationDate = _editedEntity.CreationDate;
				else
					CreationDate = _updatedEntity.CreationDate;
			}
			else
				CreationDate = _updatedEntity.CreationDate;
			// The lifted == on DateTime? treats two nulls as equal and a null and a value as
			// different.
			if (_historycalEntity.PrescriptionDate != _editedEntity.PrescriptionDate)
			{
				if (_historycalEntity.PrescriptionDate == _updatedEntity.PrescriptionDate)
					PrescriptionDate = _editedEntity.PrescriptionDate;
				else
					PrescriptionDate = _updatedEntity.PrescriptionDate;
			}
			else
				PrescriptionDate = _updatedEntity.PrescriptionDate;
			if (_historycalEntity.RdvId != _editedEntity.RdvId)
			{
				if (_historycalEntity.RdvId == _updatedEntity.RdvId)
					RdvId = _editedEntity.RdvId;
				else
					RdvId = _updatedEntity.RdvId;
			}
			else
				RdvId = _updatedEntity.RdvId;
			if (_historycalEntity.CreatorUserId != _editedEntity.CreatorUserId)
			{
				if (_historycalEntity.CreatorUserId == _updatedEntity.CreatorUserId)
					CreatorUserId = _editedEntity.CreatorUserId;
				else
					CreatorUserId = _updatedEntity.CreatorUserId;
			}
			else
				CreatorUserId = _updatedEntity.CreatorUserId;
			if (_historycalEntity.IsGeneric != _editedEntity.IsGeneric)
			{
				if (_historycalEntity.IsGeneric == _updatedEntity.IsGeneric)
					IsGeneric = _editedEntity.IsGeneric;
				else
					IsGeneric = _updatedEntity.IsGeneric;
			}
			else
				IsGeneric = _updatedEntity.IsGeneric;
		}

		/// <summary>
		/// Mirrors InitWith's comparisons and returns false at the first difference. Unlike
		/// InitWith, an empty GedUs on _rhs still counts as a difference. Navigation members are
		/// not compared.
		/// </summary>
		public override bool IsSame(Ged _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;
			if (_includeMedicalProperties)
			{
				if (GedId != _rhs.GedId)
					return false;
				// Stamps count as equal when both are null or when their byte contents match
				// element by element.
				if (((GedTs == null && _rhs.GedTs != null) || (GedTs != null && _rhs.GedTs == null)) || (GedTs != null && _rhs.GedTs != null && !GedTs.SequenceEqual(_rhs.GedTs)))
					return false;
				if (GedUs != _rhs.GedUs)
					return false;
				if (GedDt.AddMilliseconds(-GedDt.Millisecond) != _rhs.GedDt.AddMilliseconds(-_rhs.GedDt.Millisecond))
					return false;
			}
			if (OwnerId != _rhs.OwnerId)
				return false;
			if (FileName != _rhs.FileName)
				return false;
			if (Extension != _rhs.Extension)
				return false;
			if (IdentifiantScor != _rhs.IdentifiantScor)
				return false;
			if (Nature != _rhs.Nature)
				return false;
			if (Rotation != _rhs.Rotation)
				return false;
			if (SendState != _rhs.SendState)
				return false;
			if (Comment != _rhs.Comment)
				return false;
			if (PageNumber != _rhs.PageNumber)
				return false;
			if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
				return false;
			if (PrescriptionDate.HasValue != _rhs.PrescriptionDate.HasValue || (PrescriptionDate.HasValue && _rhs.PrescriptionDate.HasValue && PrescriptionDate.Value.AddMilliseconds(-PrescriptionDate.Value.Millisecond) != _rhs.PrescriptionDate.Value.AddMilliseconds(-_rhs.PrescriptionDate.Value.Millisecond)))
				return false;
			if (RdvId != _rhs.RdvId)
				return false;
			if (CreatorUserId != _rhs.CreatorUserId)
				return false;
			if (IsGeneric != _rhs.IsGeneric)
				return false;
			return true;
		}

		/// <summary>
		/// Primary key, exposed to the base class through Id.
		/// </summary>
		public Guid GedId { get; set; }
		/// <summary>
		/// Byte stamp; compared by content, never by reference.
		/// </summary>
		public byte[] GedTs { get; set; }
		public Guid GedUs { get; set; }
		public DateTime GedDt { get; set; }
		public Guid OwnerId { get; set; }
		/// <summary>
		/// Nullable Guid; null is kept and compared as a distinct value.
		/// </summary>
		public Guid? FileName { get; set; }
		/// <summary>
		/// In data annotations, ConvertEmptyStringToNull = false tells consumers that honor it to
		/// keep "" as "" rather than turning it into null. That matches the empty-string defaults
		/// set in the constructor.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Extension { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string IdentifiantScor { get; set; }
		public eDocumentNature Nature { get; set; }
		/// <summary>
		/// Copied, compared and merged as a plain number with no range check in this class.
		/// </summary>
		public short Rotation { get; set; }
		public eSendState SendState { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Comment { get; set; }
		/// <summary>
		/// A byte, so page numbers range from 0 to 255.
		/// </summary>
		public byte PageNumber { get; set; }
		public DateTime CreationDate { get; set; }
		public DateTime? PrescriptionDate { get; set; }
		public Guid? RdvId { get; set; }
		public Guid? CreatorUserId { get; set; }
		/// <summary>
		/// Nullable bool; null, true and false are three distinct states in every comparison.
		/// </summary>
		public Boolean? IsGeneric { get; set; }

		/// <summary>
		/// Not stored as a column; the private setter means only the constructor and InitWith
		/// replace the collection.
		/// </summary>
		[Ignore]
		public ICollection<ScorPj> ScorPjs { get; private set; }
		[Ignore]
		public ICollection<RdvAssociation> RdvAssociations { get; private set; }
		[Ignore]
		public Rdv Rdv { get; set; }

		/// <summary>
		/// Returns the two collections in a fixed order, attachments first, in a new array on each
		/// read; the elements are the live collections, not copies.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[] { ScorPjs, RdvAssociations };
			}
		}

		/// <summary>
		/// Each read builds a new descriptor whose lambdas close over this instance: one assigns
		/// Rdv from an untyped entity, one reads Rdv, and one writes RdvId.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[]
				{
					new NavigationProperty(e => Rdv = (Rdv)e, () => Rdv, id => RdvId = id)
				};
			}
		}
	}
}
