/*
 * Maps one row of the FseDreLot SQLite table to an entity whose columns are plain auto-properties,
 * while related objects live in members kept out of the table mapping. The two constructors build
 * either a blank entity (empty strings, a fixed placeholder date, empty child sets) or a
 * column-by-column copy of another entity. InitWith pulls values from another instance field by
 * field and reports whether anything counted as a change. Merge resolves each column from a
 * historical, an updated and an edited snapshot, and IsSame compares column by column. All three
 * call their base-class version first, and date comparisons in InitWith and IsSame ignore the
 * millisecond component.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using E = Selvolia.Data.Entity;
using SQLite=Selvolia.SQLite;

namespace Selvolia.Medical.Objects
{

	/// <summary>
	/// The table attribute binds the class to its SQLite table; members marked Ignore below are
	/// left out of that mapping, so the plain auto-properties are what become columns.
	/// </summary>
	[SQLite.Table("FseDreLot")]
	public class FseDreLot : BaseObjects.AlbusAirMobileObject<FseDreLot>
	{

		/// <summary>
		/// These overrides expose the base class's generic identity and stamp members by routing
		/// them to this table's own prefixed columns; because they are ignored, each value is
		/// mapped once, under its prefixed column name.
		/// </summary>
		[SQLite.Ignore]
		public override System.Guid Id { get { return FseDreLotId; } set { FseDreLotId = value; } }

		[SQLite.Ignore]
		public override byte[] TimeStampDatas { get { return FseDreLotTs; } set { FseDreLotTs = value; } }

		[SQLite.Ignore]
		public override System.DateTime TimeStamp { get { return FseDreLotDt; } set { FseDreLotDt = value; } }

		[SQLite.Ignore]
		public override System.Guid UserStamp { get { return FseDreLotUs; } set { FseDreLotUs = value; } }

		/// <summary>
		/// Constant tag for this entity kind; it has no setter and no backing column.
		/// </summary>
		[SQLite.Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.FseDreLot; } }

		/// <summary>
		/// Returns false for every instance, whatever its column values.
		/// </summary>
		[SQLite.Ignore]
		public override bool ContainsHealthData { get { return false; } }

		
		/// <summary>
		/// Primary key column, also reached through the Id override.
		/// </summary>
		public System.Guid FseDreLotId { get; set; }

		
		/// <summary>
		/// Row timestamp bytes, which may be null; InitWith and IsSame compare them by content, not
		/// by reference.
		/// </summary>
		public byte[] FseDreLotTs { get; set; }

		
		public System.Guid FseDreLotUs { get; set; }

		
		/// <summary>
		/// Row date stamp; InitWith and IsSame compare it with the millisecond component removed.
		/// </summary>
		public System.DateTime FseDreLotDt { get; set; }

		
		/// <summary>
		/// Nullable key paired with SignatoryHp in NavigationProperties; null means no linked
		/// object.
		/// </summary>
		public System.Nullable<System.Guid> SignatoryHpId { get; set; }

		
		public System.Nullable<System.Guid> LotFileId { get; set; }

		
		public System.Nullable<System.Guid> PreviousFseDreLotId { get; set; }

		/// <summary>
		/// ConvertEmptyStringToNull = false keeps an empty string as empty instead of turning it
		/// into null during data-annotation binding, matching the empty strings the constructor
		/// assigns.
		/// </summary>
		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  Number { get; set; }

		
		public System.DateTime CreationDate { get; set; }

		
		public eLotState Status { get; set; }

		
		public System.DateTime StatusDate { get; set; }

		
		public short RecipientRegimeCode { get; set; }

		
		public short RecipientOrganizationCode { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  RecipientOrganizationName { get; set; }

		
		/// <summary>
		/// Raw payload bytes, compared by content in InitWith and IsSame and through SameBytes in
		/// Merge; the constructor leaves it null.
		/// </summary>
		public byte[]  BinaryDatas { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  Crf { get; set; }

		
		public bool ReceiptAcknowledgment { get; set; }

		
		public System.Nullable<System.DateTime> ReceiptDate { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  ReceiptCode { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  ReceiptMessage { get; set; }

		
		public int RejectedInvoiceNumber { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  History { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  Syntax { get; set; }

		
		public short LotTransmitterType { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  TransmitterNumber { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  RecipientNumber { get; set; }

		
		public eFlowMessageType FlowType { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  SmtpSubjectHeader { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  AmcNumber { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  AmcLeftEmailAdress { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  AmcRightEmailAdress { get; set; }

		
		public System.Nullable<System.DateTime> DateSent { get; set; }

		
		/// <summary>
		/// Plain nullable key with no navigation member and no NavigationProperties entry of its
		/// own.
		/// </summary>
		public System.Nullable<System.Guid> PreviousLotFileId { get; set; }

		
		public bool IsScorPaper { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
		public string  AgreementNumber { get; set; }

		
		public int FseCount { get; set; }

		
		
		/// <summary>
		/// The collection navigations have private setters, so within this class only the
		/// constructor and InitWith replace them.
		/// </summary>
		[SQLite.Ignore]
		public ICollection<FseDre> FseDres { get; private set; }
		
		
		[SQLite.Ignore]
		public ICollection<FseDreLot> NextFseDreLots { get; private set; }
		
		
		[SQLite.Ignore]
		public FseDreLot PreviousFseDreLot { get; set; }
		
		
		[SQLite.Ignore]
		public LotFile LotFile { get; set; }
		
		
		[SQLite.Ignore]
		public ICollection<LotScor> LotScors { get; private set; }
		
		
		[SQLite.Ignore]
		public Hp SignatoryHp { get; set; }
		

		/// <summary>
		/// Hands the base class the three child collections in a fixed order; the array is rebuilt
		/// on every read, so it reflects the current collection references even after InitWith
		/// swaps them.
		/// </summary>
		protected override IEnumerable<IEnumerable<E.IStructuredEntity>> NavigationCollections { get { return new IEnumerable<E.IStructuredEntity>[] { FseDres, NextFseDreLots, LotScors }; } }
		/// <summary>
		/// Each entry pairs a reference navigation with its key column: a setter that casts and
		/// stores the related object, a getter for it, and a setter for the matching nullable Guid
		/// key. A new reference navigation is only reachable through this list if it gets an entry
		/// here.
		/// </summary>
		protected override IEnumerable<E.NavigationProperty> NavigationProperties { get { return new E.NavigationProperty[] { new E.NavigationProperty(e => PreviousFseDreLot = (FseDreLot) e, () => PreviousFseDreLot, v => PreviousFseDreLotId = v), new E.NavigationProperty(e => LotFile = (LotFile) e, () => LotFile, v => LotFileId = v), new E.NavigationProperty(e => SignatoryHp = (Hp) e, () => SignatoryHp, v => SignatoryHpId = v) }; } }

		/// <summary>
		/// Gives every string column an empty value rather than null, except Crf, which stays null.
		/// The three collections start empty, so callers can add to them at once.
		/// </summary>
		public FseDreLot()
		{
			Number = "";
			RecipientOrganizationName = "";
			ReceiptCode = "";
			ReceiptMessage = "";
			History = "";
			Syntax = "";
			TransmitterNumber = "";
			RecipientNumber = "";
			SmtpSubjectHeader = "";
			AmcNumber = "";
			AmcLeftEmailAdress = "";
			AmcRightEmailAdress = "";
			AgreementNumber = "";
			// Both required dates start at the same fixed placeholder rather than
			// DateTime.MinValue, so code that tests for an unset date has to compare against this
			// exact value.
			CreationDate = new DateTime(1899, 12, 31);
			StatusDate = new DateTime(1899, 12, 31);
			
			// HashSet gives set semantics: adding the same child twice keeps one entry, with
			// equality as defined by the child type.
			FseDres = new HashSet<FseDre>();
			NextFseDreLots = new HashSet<FseDreLot>();
			LotScors = new HashSet<LotScor>();
		}

		/// <summary>
		/// Copies every column of the source but no navigation member. After this(), the
		/// collections are fresh empty sets and the reference navigations are null, whatever the
		/// source holds. Reference-typed values such as BinaryDatas, the timestamp array and the
		/// strings are shared with the source, not duplicated.
		/// </summary>
		public FseDreLot(FseDreLot _rhs) : this()
		{
			FseDreLotId = _rhs.FseDreLotId;
			// Because this() left FseDreLotTs null, the first branch fires whenever the source has
			// a timestamp and takes its array reference. If the source has none, both stay null,
			// so the net effect equals a direct assignment.
			if ((FseDreLotTs == null && _rhs.FseDreLotTs != null) || (FseDreLotTs != null && _rhs.FseDreLotTs == null)) FseDreLotTs = _rhs.FseDreLotTs; else if (_rhs.FseDreLotTs != null && FseDreLotTs != null && !FseDreLotTs.SequenceEqual(_rhs.FseDreLotTs)) FseDreLotTs = _rhs.FseDreLotTs;
			FseDreLotUs = _rhs.FseDreLotUs;
			FseDreLotDt = _rhs.FseDreLotDt;
			SignatoryHpId = _rhs.SignatoryHpId;
			LotFileId = _rhs.LotFileId;
			PreviousFseDreLotId = _rhs.PreviousFseDreLotId;
			Number = _rhs.Number;
			CreationDate = _rhs.CreationDate;
			Status = _rhs.Status;
			StatusDate = _rhs.StatusDate;
			RecipientRegimeCode = _rhs.RecipientRegimeCode;
			RecipientOrganizationCode = _rhs.RecipientOrganizationCode;
			RecipientOrganizationName = _rhs.RecipientOrganizationName;
			BinaryDatas = _rhs.BinaryDatas;
			Crf = _rhs.Crf;
			ReceiptAcknowledgment = _rhs.ReceiptAcknowledgment;
			ReceiptDate = _rhs.ReceiptDate;
			ReceiptCode = _rhs.ReceiptCode;
			ReceiptMessage = _rhs.ReceiptMessage;
			RejectedInvoiceNumber = _rhs.RejectedInvoiceNumber;
			History = _rhs.History;
			Syntax = _rhs.Syntax;
			LotTransmitterType = _rhs.LotTransmitterType;
			TransmitterNumber = _rhs.TransmitterNumber;
			RecipientNumber = _rhs.RecipientNumber;
			FlowType = _rhs.FlowType;
			SmtpSubjectHeader = _rhs.SmtpSubjectHeader;
			AmcNumber = _rhs.AmcNumber;
			AmcLeftEmailAdress = _rhs.AmcLeftEmailAdress;
			AmcRightEmailAdress = _rhs.AmcRightEmailAdress;
			DateSent = _rhs.DateSent;
			PreviousLotFileId = _rhs.PreviousLotFileId;
			IsScorPaper = _rhs.IsScorPaper;
			AgreementNumber = _rhs.AgreementNumber;
			FseCount = _rhs.FseCount;
		}

		/// <summary>
		/// Pulls values from _rhs into this instance and returns true if anything counted as a
		/// change. The four stamp columns are touched only when _includeMedicalProperties is set.
		/// Every other column is always compared and copied on difference, and navigation members
		/// are copied only when _includeNavigationProperties is set.
		/// </summary>
		protected override bool InitWith(FseDreLot _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			// The base result seeds ret, so a change found there is reported even if none of the
			// columns below differ.
			var ret = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if (_includeMedicalProperties)
			{
				if (FseDreLotId != _rhs.FseDreLotId)
				{
					FseDreLotId = _rhs.FseDreLotId;
					ret = true;
				}
				// A timestamp difference is always applied but only counts toward the result when
				// _includeTimeStampChanges is true. Two rows identical except for their timestamp
				// bytes therefore return just the base result when it is false.
				if ((FseDreLotTs == null && _rhs.FseDreLotTs != null) || (FseDreLotTs != null && _rhs.FseDreLotTs == null))
				{
					FseDreLotTs = _rhs.FseDreLotTs; ret |= _includeTimeStampChanges;
				}
				else if (_rhs.FseDreLotTs != null && FseDreLotTs != null && !FseDreLotTs.SequenceEqual(_rhs.FseDreLotTs))
				{
					FseDreLotTs = _rhs.FseDreLotTs; ret |= _includeTimeStampChanges;
				}
				// An empty user stamp in the source never overwrites the local one, so an
				// unstamped source leaves the existing value in place.
				if (FseDreLotUs != _rhs.FseDreLotUs && _rhs.FseDreLotUs != System.Guid.Empty)
				{
					FseDreLotUs = _rhs.FseDreLotUs;
					ret = true;
				}
				// Dates are compared after subtracting their millisecond component. For example,
				// 10:15:30.250 and 10:15:30.900 both reduce to 10:15:30.000, count as equal and
				// leave the local value untouched; ticks finer than a millisecond are still
				// compared.
				if (FseDreLotDt.AddMilliseconds(-FseDreLotDt.Millisecond) != _rhs.FseDreLotDt.AddMilliseconds(-_rhs.FseDreLotDt.Millisecond))
				{
					FseDreLotDt = _rhs.FseDreLotDt;
					ret = true;
				}
			}
			// From here on, each column is compared with != and copied on difference. For strings
			// this is ordinal content equality, so null and an empty string count as different.
			if (SignatoryHpId != _rhs.SignatoryHpId)
			{
				SignatoryHpId = _rhs.SignatoryHpId;
				ret = true;
			}
			if (LotFileId != _rhs.LotFileId)
			{
				LotFileId = _rhs.LotFileId;
				ret = true;
			}
			if (PreviousFseDreLotId != _rhs.PreviousFseDreLotId)
			{
				PreviousFseDreLotId = _rhs.PreviousFseDreLotId;
				ret = true;
			}
			if (Number != _rhs.Number)
			{
				Number = _rhs.Number;
				ret = true;
			}
			if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
			{
				CreationDate = _rhs.CreationDate;
				ret = true;
			}
			if (Status != _rhs.Status)
			{
				Status = _rhs.Status;
				ret = true;
			}
			if (StatusDate.AddMilliseconds(-StatusDate.Millisecond) != _rhs.StatusDate.AddMilliseconds(-_rhs.StatusDate.Millisecond))
			{
				StatusDate = _rhs.StatusDate;
				ret = true;
			}
			if (RecipientRegimeCode != _rhs.RecipientRegimeCode)
			{
				RecipientRegimeCode = _rhs.RecipientRegimeCode;
				ret = true;
			}
			if (RecipientOrganizationCode != _rhs.RecipientOrganizationCode)
			{
				RecipientOrganizationCode = _rhs.RecipientOrganizationCode;
				ret = true;
			}
			if (RecipientOrganizationName != _rhs.RecipientOrganizationName)
			{
				RecipientOrganizationName = _rhs.RecipientOrganizationName;
				ret = true;
			}
			// Byte arrays are compared by content with SequenceEqual. Null and an empty array
			// count as different, and the source array is taken by reference.
			if ((BinaryDatas == null && _rhs.BinaryDatas != null) || (BinaryDatas != null && _rhs.BinaryDatas == null) || (BinaryDatas != null && _rhs.BinaryDatas != null && !BinaryDatas.SequenceEqual(_rhs.BinaryDatas)))
			{
				BinaryDatas = _rhs.BinaryDatas;
				ret = true;
			}
			if (Crf != _rhs.Crf)
			{
				Crf = _rhs.Crf;
				ret = true;
			}
			if (ReceiptAcknowledgment != _rhs.ReceiptAcknowledgment)
			{
				ReceiptAcknowledgment = _rhs.ReceiptAcknowledgment;
				ret = true;
			}
			// For nullable dates, null equals only null, and two non-null values are compared with
			// milliseconds removed, as for the required dates above.
			if ((ReceiptDate == null ? (System.DateTime?) null : ReceiptDate.Value.AddMilliseconds(-ReceiptDate.Value.Millisecond)) != (_rhs.ReceiptDate == null ? (System.DateTime?) null : _rhs.ReceiptDate.Value.AddMilliseconds(-_rhs.ReceiptDate.Value.Millisecond)))
			{
				ReceiptDate = _rhs.ReceiptDate;
				ret = true;
			}
			if (ReceiptCode != _rhs.ReceiptCode)
			{
				ReceiptCode = _rhs.ReceiptCode;
				ret = true;
			}
			if (ReceiptMessage != _rhs.ReceiptMessage)
			{
				ReceiptMessage = _rhs.ReceiptMessage;
				ret = true;
			}
			if (RejectedInvoiceNumber != _rhs.RejectedInvoiceNumber)
			{
				RejectedInvoiceNumber = _rhs.RejectedInvoiceNumber;
				ret = true;
			}
			if (History != _rhs.History)
			{
				History = _rhs.History;
				ret = true;
			}
			if (Syntax != _rhs.Syntax)
			{
				Syntax = _rhs.Syntax;
				ret = true;
			}
			if (LotTransmitterType != _rhs.LotTransmitterType)
			{
				LotTransmitterType = _rhs.LotTransmitterType;
				ret = true;
			}
			if (TransmitterNumber != _rhs.TransmitterNumber)
			{
				TransmitterNumber = _rhs.TransmitterNumber;
				ret = true;
			}
			if (RecipientNumber != _rhs.RecipientNumber)
			{
				RecipientNumber = _rhs.RecipientNumber;
				ret = true;
			}
			if (FlowType != _rhs.FlowType)
			{
				FlowType = _rhs.FlowType;
				ret = true;
			}
			if (SmtpSubjectHeader != _rhs.SmtpSubjectHeader)
			{
				SmtpSubjectHeader = _rhs.SmtpSubjectHeader;
				ret = true;
			}
			if (AmcNumber != _rhs.AmcNumber)
			{
				AmcNumber = _rhs.AmcNumber;
				ret = true;
			}
			if (AmcLeftEmailAdress != _rhs.AmcLeftEmailAdress)
			{
				AmcLeftEmailAdress = _rhs.AmcLeftEmailAdress;
				ret = true;
			}
			if (AmcRightEmailAdress != _rhs.AmcRightEmailAdress)
			{
				AmcRightEmailAdress = _rhs.AmcRightEmailAdress;
				ret = true;
			}
			if ((DateSent == null ? (System.DateTime?) null : DateSent.Value.AddMilliseconds(-DateSent.Value.Millisecond)) != (_rhs.DateSent == null ? (System.DateTime?) null : _rhs.DateSent.Value.AddMilliseconds(-_rhs.DateSent.Value.Millisecond)))
			{
				DateSent = _rhs.DateSent;
				ret = true;
			}
			if (PreviousLotFileId != _rhs.PreviousLotFileId)
			{
				PreviousLotFileId = _rhs.PreviousLotFileId;
				ret = true;
			}
			if (IsScorPaper != _rhs.IsScorPaper)
			{
				IsScorPaper = _rhs.IsScorPaper;
				ret = true;
			}
			if (AgreementNumber != _rhs.AgreementNumber)
			{
				AgreementNumber = _rhs.AgreementNumber;
				ret = true;
			}
			if (FseCount != _rhs.FseCount)
			{
				FseCount = _rhs.FseCount;
				ret = true;
			}
			
			// With navigation included, the collections and references are replaced by the
			// source's own instances, so both entities then share the same collection objects. ret
			// becomes true even if every member was already identical.
			if (_includeNavigationProperties)
			{
				ret = true;
				FseDres = _rhs.FseDres;
				NextFseDreLots = _rhs.NextFseDreLots;
				PreviousFseDreLot = _rhs.PreviousFseDreLot;
				LotFile = _rhs.LotFile;
				LotScors = _rhs.LotScors;
				SignatoryHp = _rhs.SignatoryHp;
			}
			return ret;
		}

		/// <summary>
		/// Three-way merge into this instance. For each column, a value edited since the historical
		/// snapshot is kept only if the updated snapshot still holds the historical value; in every
		/// other case the updated value wins. With Status historical A, updated A, edited B the
		/// result is B; with historical A, updated C, edited B it is C; with historical A and
		/// edited A it is the updated value.
		/// </summary>
		protected override void Merge(FseDreLot _historycalEntity, FseDreLot _updatedEntity, FseDreLot _editedEntity)
		{
			// The base class merges its own members first. The lines below then write each column
			// declared here without reading this object's current value for it.
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			if (_historycalEntity.SignatoryHpId != _editedEntity.SignatoryHpId)
			{
				if (_historycalEntity.SignatoryHpId == _updatedEntity.SignatoryHpId)
					SignatoryHpId = _editedEntity.SignatoryHpId;
				else
					SignatoryHpId = _updatedEntity.SignatoryHpId;
			}
			else
				SignatoryHpId = _updatedEntity.SignatoryHpId;
			if (_historycalEntity.LotFileId != _editedEntity.LotFileId)
			{
				if (_historycalEntity.LotFileId == _updatedEntity.LotFileId)
					LotFileId = _editedEntity.LotFileId;
				else
					LotFileId = _updatedEntity.LotFileId;
			}
			else
				LotFileId = _updatedEntity.LotFileId;
			if (_historycalEntity.PreviousFseDreLotId != _editedEntity.PreviousFseDreLotId)
			{
				if (_historycalEntity.PreviousFseDreLotId == _updatedEntity.PreviousFseDreLotId)
					PreviousFseDreLotId = _editedEntity.PreviousFseDreLotId;
				else
					PreviousFseDreLotId = _updatedEntity.PreviousFseDreLotId;
			}
			else
				PreviousFseDreLotId = _updatedEntity.PreviousFseDreLotId;
			if (_historycalEntity.Number != _editedEntity.Number)
			{
				if (_historycalEntity.Number == _updatedEntity.Number)
					Number = _editedEntity.Number;
				else
					Number = _updatedEntity.Number;
			}
			else
				Number = _updatedEntity.Number;
			// Dates here are compared with plain != and ==, keeping the millisecond component,
			// unlike the comparisons in InitWith.
			if (_historycalEntity.CreationDate != _editedEntity.CreationDate)
			{
				if (_historycalEntity.CreationDate == _updatedEntity.CreationDate)
					CreationDate = _editedEntity.CreationDate;
				else
					CreationDate = _updatedEntity.CreationDate;
			}
			else
				CreationDate = _updatedEntity.CreationDate;
			if (_historycalEntity.Status != _editedEntity.Status)
			{
				if (_historycalEntity.Status == _updatedEntity.Status)
					Status = _editedEntity.Status;
				else
					Status = _updatedEntity.Status;
			}
			else
				Status = _updatedEntity.Status;
			if (_historycalEntity.StatusDate != _editedEntity.StatusDate)
			{
				if (_historycalEntity.StatusDate == _updatedEntity.StatusDate)
					StatusDate = _editedEntity.StatusDate;
				else
					StatusDate = _updatedEntity.StatusDate;
			}
			else
				StatusDate = _updatedEntity.StatusDate;
			if (_historycalEntity.RecipientRegimeCode != _editedEntity.RecipientRegimeCode)
			{
				if (_historycalEntity.RecipientRegimeCode == _updatedEntity.RecipientRegimeCode)
					RecipientRegimeCode = _editedEntity.RecipientRegimeCode;
				else
					RecipientRegimeCode = _updatedEntity.RecipientRegimeCode;
			}
			else
				RecipientRegimeCode = _updatedEntity.RecipientRegimeCode;
			if (_historycalEntity.RecipientOrganizationCode != _editedEntity.RecipientOrganizationCode)
			{
				if (_historycalEntity.RecipientOrganizationCode == _updatedEntity.RecipientOrganizationCode)
					RecipientOrganizationCode = _editedEntity.RecipientOrganizationCode;
				else
					RecipientOrganizationCode = _updatedEntity.RecipientOrganizationCode;
			}
			else
				RecipientOrganizationCode = _updatedEntity.RecipientOrganizationCode;
			if (_historycalEntity.RecipientOrganizationName != _editedEntity.RecipientOrganizationName)
			{
				if (_historycalEntity.RecipientOrganizationName == _updatedEntity.RecipientOrganizationName)
					RecipientOrganizationName = _editedEntity.RecipientOrganizationName;
				else
					RecipientOrganizationName = _updatedEntity.RecipientOrganizationName;
			}
			else
				RecipientOrganizationName = _updatedEntity.RecipientOrganizationName;
			// Byte columns go through the SameBytes helper rather than !=, which on arrays would
			// compare only references.
			if (!SameBytes(_historycalEntity.BinaryDatas, _editedEntity.BinaryDatas))
			{
				if (SameBytes(_historycalEntity.BinaryDatas, _updatedEntity.BinaryDatas))
					BinaryDatas = _editedEntity.BinaryDatas;
				else
					BinaryDatas = _updatedEntity.BinaryDatas;
			}
			else
				BinaryDatas = _updatedEntity.BinaryDatas;
			if (_historycalEntity.Crf != _editedEntity.Crf)
			{
				if (_historycalEntity.Crf == _updatedEntity.Crf)
					Crf = _editedEntity.Crf;
				else
					Crf = _updatedEntity.Crf;
			}
			else
				Crf = _updatedEntity.Crf;
			if (_historycalEntity.ReceiptAcknowledgment != _editedEntity.ReceiptAcknowledgment)
			{
				if (_historycalEntity.ReceiptAcknowledgment == _updatedEntity.ReceiptAcknowledgment)
					ReceiptAcknowledgment = _editedEntity.ReceiptAcknowledgment;
				else
					ReceiptAcknowledgment = _updatedEntity.ReceiptAcknowledgment;
			}
			else
				ReceiptAcknowledgment = _updatedEntity.ReceiptAcknowledgment;
			// Nullable dates use lifted != and ==, so null matches only null.
			if (_historycalEntity.ReceiptDate != _editedEntity.ReceiptDate)
			{
				if (_historycalEntity.ReceiptDate == _updatedEntity.ReceiptDate)
					ReceiptDate = _editedEntity.ReceiptDate;
				else
					ReceiptDate = _updatedEntity.ReceiptDate;
			}
			else
				ReceiptDate = _updatedEntity.ReceiptDate;
			if (_historycalEntity.ReceiptCode != _editedEntity.ReceiptCode)
			{
				if (_historycalEntity.ReceiptCode == _updatedEntity.ReceiptCode)
					ReceiptCode = _editedEntity.ReceiptCode;
				else
					ReceiptCode = _updatedEntity.ReceiptCode;
			}
			else
				ReceiptCode = _updatedEntity.ReceiptCode;
			if (_historycalEntity.ReceiptMessage != _editedEntity.ReceiptMessage)
			{
				if (_historycalEntity.ReceiptMessage == _updatedEntity.ReceiptMessage)
					ReceiptMessage = _editedEntity.ReceiptMessage;
				else
					ReceiptMessage = _updatedEntity.ReceiptMessage;
			}
			else
				ReceiptMessage = _updatedEntity.ReceiptMessage;
			if (_historycalEntity.RejectedInvoiceNumber != _editedEntity.RejectedInvoiceNumber)
			{
				if (_historycalEntity.RejectedInvoiceNumber == _updatedEntity.RejectedInvoiceNumber)
					RejectedInvoiceNumber = _editedEntity.RejectedInvoiceNumber;
				else
					RejectedInvoiceNumber = _updatedEntity.RejectedInvoiceNumber;
			}
			else
				RejectedInvoiceNumber = _updatedEntity.RejectedInvoiceNumber;
			if (_historycalEntity.History != _editedEntity.History)
			{
				if (_historycalEntity.History == _updatedEntity.History)
					History = _editedEntity.History;
				else
					History = _updatedEntity.History;
			}
			else
				History = _updatedEntity.History;
			if (_historycalEntity.Syntax != _editedEntity.Syntax)
			{
				if (_historycalEntity.Syntax == _updatedEntity.Syntax)
					Syntax = _editedEntity.Syntax;
				else
					Syntax = _updatedEntity.Syntax;
			}
			else
				Syntax = _updatedEntity.Syntax;
			if (_historycalEntity.LotTransmitterType != _editedEntity.LotTransmitterType)
			{
				if (_historycalEntity.LotTransmitterType == _updatedEntity.LotTransmitterType)
					LotTransmitterType = _editedEntity.LotTransmitterType;
				else
					LotTransmitterType = _updatedEntity.LotTransmitterType;
			}
			else
				LotTransmitterType = _updatedEntity.LotTransmitterType;
			if (_historycalEntity.TransmitterNumber != _editedEntity.TransmitterNumber)
			{
				if (_historycalEntity.TransmitterNumber == _updatedEntity.TransmitterNumber)
					TransmitterNumber = _editedEntity.TransmitterNumber;
				else
					TransmitterNumber = _updatedEntity.TransmitterNumber;
			}
			else
				TransmitterNumber = _updatedEntity.TransmitterNumber;
			if (_historycalEntity.RecipientNumber != _editedEntity.RecipientNumber)
			{
				if (_historycalEntity.RecipientNumber == _updatedEntity.RecipientNumber)
					RecipientNumber = _editedEntity.RecipientNumber;
				else
					RecipientNumber = _updatedEntity.RecipientNumber;
			}
			else
				RecipientNumber = _updatedEntity.RecipientNumber;
			if (_historycalEntity.FlowType != _editedEntity.FlowType)
			{
				if (_historycalEntity.FlowType == _updatedEntity.FlowType)
					FlowType = _editedEntity.FlowType;
				else
					FlowType = _updatedEntity.FlowType;
			}
			else
				FlowType = _updatedEntity.FlowType;
			if (_historycalEntity.SmtpSubjectHeader != _editedEntity.SmtpSubjectHeader)
			{
				if (_historycalEntity.SmtpSubjectHeader == _updatedEntity.SmtpSubjectHeader)
					SmtpSubjectHeader = _editedEntity.SmtpSubjectHeader;
				else
					SmtpSubjectHeader = _updatedEntity.SmtpSubjectHeader;
			}
			else
				SmtpSubjectHeader = _updatedEntity.SmtpSubjectHeader;
			if (_historycalEntity.AmcNumber != _editedEntity.AmcNumber)
			{
				if (_historycalEntity.AmcNumber == _updatedEntity.AmcNumber)
					AmcNumber = _editedEntity.AmcNumber;
				else
					AmcNumber = _updatedEntity.AmcNumber;
			}
			else
				AmcNumber = _updatedEntity.AmcNumber;
			if (_historycalEntity.AmcLeftEmailAdress != _editedEntity.AmcLeftEmailAdress)
			{
				if (_historycalEntity.AmcLeftEmailAdress == _updatedEntity.AmcLeftEmailAdress)
					AmcLeftEmailAdress = _editedEntity.AmcLeftEmailAdress;
				else
					AmcLeftEmailAdress = _updatedEntity.AmcLeftEmailAdress;
			}
			else
				AmcLeftEmailAdress = _updatedEntity.AmcLeftEmailAdress;
			if (_historycalEntity.AmcRightEmailAdress != _editedEntity.AmcRightEmailAdress)
			{
				if (_historycalEntity.AmcRightEmailAdress == _updatedEntity.AmcRightEmailAdress)
					AmcRightEmailAdress = _editedEntity.AmcRightEmailAdress;
				else
					AmcRightEmailAdress = _updatedEntity.AmcRightEmailAdress;
			}
			else
				AmcRightEmailAdress = _updatedEntity.AmcRightEmailAdress;
			if (_historycalEntity.DateSent != _editedEntity.DateSent)
			{
				if (_historycalEntity.DateSent == _updatedEntity.DateSent)
					DateSent = _editedEntity.DateSent;
				else
					DateSent = _updatedEntity.DateSent;
			}
			else
				DateSent = _updatedEntity.DateSent;
			if (_historycalEntity.PreviousLotFileId != _editedEntity.PreviousLotFileId)
			{
				if (_historycalEntity.PreviousLotFileId == _updatedEntity.PreviousLotFileId)
					PreviousLotFileId = _editedEntity.PreviousLotFileId;
				else
					PreviousLotFileId = _updatedEntity.PreviousLotFileId;
			}
			else
				PreviousLotFileId = _updatedEntity.PreviousLotFileId;
			if (_historycalEntity.IsScorPaper != _editedEntity.IsScorPaper)
			{
				if (_historycalEntity.IsScorPaper == _updatedEntity.IsScorPaper)
					IsScorPaper = _editedEntity.IsScorPaper;
				else
					IsScorPaper = _updatedEntity.IsScorPaper;
			}
			else
				IsScorPaper = _updatedEntity.IsScorPaper;
			if (_historycalEntity.AgreementNumber != _editedEntity.AgreementNumber)
			{
				if (_historycalEntity.AgreementNumber == _updatedEntity.AgreementNumber)
					AgreementNumber = _editedEntity.AgreementNumber;
				else
					AgreementNumber = _updatedEntity.AgreementNumber;
			}
			else
				AgreementNumber = _updatedEntity.AgreementNumber;
			// FseCount is merged like the other numeric columns; navigation members are not merged
			// in this method.
			if (_historycalEntity.FseCount != _editedEntity.FseCount)
			{
				if (_historycalEntity.FseCount == _updatedEntity.FseCount)
					FseCount = _editedEntity.FseCount;
				else
					FseCount = _updatedEntity.FseCount;
			}
			else
				FseCount = _updatedEntity.FseCount;
		}

		/// <summary>
		/// Returns true only if the base comparison passes and every column declared here matches,
		/// stopping at the first difference. Navigation members are never compared.
		/// </summary>
		public override bool IsSame(FseDreLot _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
			if (_includeMedicalProperties)
			{
				if (FseDreLotId != _rhs.FseDreLotId) return false;
				// Timestamp bytes are compared by content: two distinct arrays with the same bytes
				// are equal, while null differs from any array, including an empty one.
				if (((FseDreLotTs == null && _rhs.FseDreLotTs != null) || (FseDreLotTs != null && _rhs.FseDreLotTs == null) || (FseDreLotTs != null && _rhs.FseDreLotTs != null && !FseDreLotTs.SequenceEqual(_rhs.FseDreLotTs)))) return false;
				// An empty user stamp is not skipped here, so an empty stamp on one side and a set
				// stamp on the other make the entities differ.
				if (FseDreLotUs != _rhs.FseDreLotUs) return false;
				if (FseDreLotDt.AddMilliseconds(-FseDreLotDt.Millisecond) != _rhs.FseDreLotDt.AddMilliseconds(-_rhs.FseDreLotDt.Millisecond)) return false;
			}
			if (SignatoryHpId != _rhs.SignatoryHpId) return false;
			if (LotFileId != _rhs.LotFileId) return false;
			if (PreviousFseDreLotId != _rhs.PreviousFseDreLotId) return false;
			if (Number != _rhs.Number) return false;
			// Uses the same millisecond-stripped expression InitWith uses for this date, so the
			// two methods agree on whether it changed.
			if (CreationDate.AddMilliseconds(-CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond)) return false;
			if (Status != _rhs.Status) return false;
			if (StatusDate.AddMilliseconds(-StatusDate.Millisecond) != _rhs.StatusDate.AddMilliseconds(-_rhs.StatusDate.Millisecond)) return false;
			if (RecipientRegimeCode != _rhs.RecipientRegimeCode) return false;
			if (RecipientOrganizationCode != _rhs.RecipientOrganizationCode) return false;
			if (RecipientOrganizationName != _rhs.RecipientOrganizationName) return false;
			if ((BinaryDatas == null && _rhs.BinaryDatas != null) || (BinaryDatas != null && _rhs.BinaryDatas == null) || (BinaryDatas != null && _rhs.BinaryDatas != null && !BinaryDatas.SequenceEqual(_rhs.BinaryDatas))) return false;
			if (Crf != _rhs.Crf) return false;
			if (ReceiptAcknowledgment != _rhs.ReceiptAcknowledgment) return false;
			if ((ReceiptDate == null ? (System.DateTime?) null : ReceiptDate.Value.AddMilliseconds(-ReceiptDate.Value.Millisecond)) != (_rhs.ReceiptDate == null ? (System.DateTime?) null : _rhs.ReceiptDate.Value.AddMilliseconds(-_rhs.ReceiptDate.Value.Millisecond))) return false;
			if (ReceiptCode != _rhs.ReceiptCode) return false;
			if (ReceiptMessage != _rhs.ReceiptMessage) return false;
			if (RejectedInvoiceNumber != _rhs.RejectedInvoiceNumber) return false;
			if (History != _rhs.History) return false;
			if (Syntax != _rhs.Syntax) return false;
			if (LotTransmitterType != _rhs.LotTransmitterType) return false;
			if (TransmitterNumber != _rhs.TransmitterNumber) return false;
			if (RecipientNumber != _rhs.RecipientNumber) return false;
			if (FlowType != _rhs.FlowType) return false;
			if (SmtpSubjectHeader != _rhs.SmtpSubjectHeader) return false;
			if (AmcNumber != _rhs.AmcNumber) return false;
			if (AmcLeftEmailAdress != _rhs.AmcLeftEmailAdress) return false;
			if (AmcRightEmailAdress != _rhs.AmcRightEmailAdress) return false;
			if ((DateSent == null ? (System.DateTime?) null : DateSent.Value.AddMilliseconds(-DateSent.Value.Millisecond)) != (_rhs.DateSent == null ? (System.DateTime?) null : _rhs.DateSent.Value.AddMilliseconds(-_rhs.DateSent.Value.Millisecond))) return false;
			if (PreviousLotFileId != _rhs.PreviousLotFileId) return false;
			if (IsScorPaper != _rhs.IsScorPaper) return false;
			if (AgreementNumber != _rhs.AgreementNumber) return false;
			if (FseCount != _rhs.FseCount) return false;
			
			// Reached only when every check above passed.
			return true;
		}
	}

}
