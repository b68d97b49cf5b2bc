/*
 * Defines a record stored in the SQLite table "SvArl" and exposes its columns to the shared entity
 * base class. The base's Id, TimeStampDatas, TimeStamp and UserStamp properties are not stored;
 * they read and write the SvArlId, SvArlTs, SvArlDt and SvArlUs columns. InitWith copies another
 * instance field by field and reports whether anything changed, IsSame tests equality over the
 * same fields, and Merge reconciles three versions of one record. All three call the base
 * implementation first. The Hp and SvFileIn objects are not stored either; they are exposed
 * through NavigationProperties together with setters for their key columns.
 */
namespace Selvolia.Medical.Objects
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.Linq;
	using System.Xml.Serialization;

	using Selvolia.Dmp.Contract;
	using Selvolia.Data.Entity;
	using Selvolia.Web;
	
	using SQLite = global::SQLite;

	[SQLite.Table("SvArl")]
	public class SvArl
	: AlbusAirMobileObject<SvArl>
	{
		#region Medical properties

		/// <summary>
		/// Marked Ignore so that only the SvArlId column is written to the table; reading or
		/// setting Id goes straight to SvArlId.
		/// </summary>
		[SQLite.Ignore]
		public override Guid Id
		{
			get { return this.SvArlId; }
			set { this.SvArlId = value; }
		}

		/// <summary>
		/// Returns the same array instance held in SvArlTs. Nothing is copied.
		/// </summary>
		[SQLite.Ignore]
		public override byte[] TimeStampDatas
		{
			get { return this.SvArlTs; }
			set { this.SvArlTs = value; }
		}

		[SQLite.Ignore]
		public override DateTime TimeStamp
		{
			get { return this.SvArlDt; }
			set { this.SvArlDt = value; }
		}

		[SQLite.Ignore]
		public override Guid UserStamp
		{
			get { return this.SvArlUs; }
			set { this.SvArlUs = value; }
		}

		/// <summary>
		/// Fixed for every instance, so there is no setter.
		/// </summary>
		[SQLite.Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.SvArl; } }

		/// <summary>
		/// Always false for this type, whatever values the instance holds.
		/// </summary>
		[SQLite.Ignore]
		public override bool ContainsHealthData { get { return false; } }

		#endregion
		#region Constructors

		/// <summary>
		/// Sets every string column to "" so a new instance has no null strings, and sets both
		/// dates to 1899-12-31 instead of DateTime.MinValue.
		/// </summary>
		public SvArl()
		{
			this.ArlReference = "";
			this.TransmitterNumber = "";
			this.RecipientNumber = "";
			this.LotNumber = "";
			this.ProcessingCode = "";
			this.ProcessingText = "";
			this.ArlDate = new DateTime(1899, 12, 31);
			this.LotCreationDate = new DateTime(1899, 12, 31);
		}

		/// <summary>
		/// Runs this() first, so the strings and dates start at their defaults and are then
		/// overwritten. The Hp and SvFileIn objects are not copied; only their key columns are.
		/// </summary>
		public SvArl( SvArl _rhs )
		:
			this()
		{
			this.SvArlId = _rhs.SvArlId;
			// Assigns the source timestamp array only when exactly one side is null or the
			// contents differ. The reference is shared with _rhs, not cloned.
			if ( (this.SvArlTs == null && _rhs.SvArlTs != null) || (this.SvArlTs != null && _rhs.SvArlTs == null) )
				this.SvArlTs = _rhs.SvArlTs;
			else if ( _rhs.SvArlTs != null && this.SvArlTs != null
			             && !this.SvArlTs.SequenceEqual( _rhs.SvArlTs ) )
				this.SvArlTs = _rhs.SvArlTs;
			this.SvArlUs = _rhs.SvArlUs;
			this.SvArlDt = _rhs.SvArlDt;
			this.SvFileInId = _rhs.SvFileInId;
			this.FseDreLotId = _rhs.FseDreLotId;
			this.HpId = _rhs.HpId;
			this.Matched = _rhs.Matched;
			this.NoemieStandardCode = _rhs.NoemieStandardCode;
			this.ArlReference = _rhs.ArlReference;
			this.ArlDate = _rhs.ArlDate;
			this.TransmitterNumberType = _rhs.TransmitterNumberType;
			this.TransmitterNumber = _rhs.TransmitterNumber;
			this.RecipientNumber = _rhs.RecipientNumber;
			this.LotNumber = _rhs.LotNumber;
			this.LotCreationDate = _rhs.LotCreationDate;
			this.ProcessingCode = _rhs.ProcessingCode;
			this.ProcessingText = _rhs.ProcessingText;
		}

		#endregion
		#region Entity general methods & data

		/// <summary>
		/// Returns true if any copied value differed from the current one. Id, timestamp, user
		/// stamp and date stamp are copied only when _includeMedicalProperties is set. All other
		/// columns are always copied.
		/// </summary>
		protected override bool InitWith( SvArl _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
		{
			bool hasChanged = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
			if ( _includeMedicalProperties )
			{
				if ( this.SvArlId != _rhs.SvArlId )
					{ this.SvArlId = _rhs.SvArlId; hasChanged = true; }
				// A timestamp change sets hasChanged only when _includeTimeStampChanges is true,
				// so a caller can refresh the timestamp without the record counting as modified.
				if ( (this.SvArlTs == null && _rhs.SvArlTs != null) || (this.SvArlTs != null && _rhs.SvArlTs == null) )
					{ this.SvArlTs = _rhs.SvArlTs; hasChanged |= _includeTimeStampChanges; }
				else if ( _rhs.SvArlTs != null && this.SvArlTs != null
			             && !this.SvArlTs.SequenceEqual( _rhs.SvArlTs ) )
					{ this.SvArlTs = _rhs.SvArlTs; hasChanged |= _includeTimeStampChanges; }
				// An empty user stamp in _rhs never overwrites a non-empty one here, and it does
				// not mark a change.
				if ( this.SvArlUs != _rhs.SvArlUs && _rhs.SvArlUs != Guid.Empty)
					{ this.SvArlUs = _rhs.SvArlUs; hasChanged = true; }
				// Subtracting the Millisecond component drops the 0–999 ms field before comparing.
				// For example, 10:15:30.250 and 10:15:30.900 count as equal, so no copy is made
				// and no change is reported. Ticks finer than one millisecond are still compared.
				// ArlDate and LotCreationDate use the same rule.
				if ( this.SvArlDt.AddMilliseconds(-this.SvArlDt.Millisecond) !=
					_rhs.SvArlDt.AddMilliseconds(-_rhs.SvArlDt.Millisecond) )
					{ this.SvArlDt = _rhs.SvArlDt; hasChanged = true; }
			}
			if ( this.SvFileInId != _rhs.SvFileInId )
				{ this.SvFileInId = _rhs.SvFileInId; hasChanged = true; }
			if ( this.FseDreLotId != _rhs.FseDreLotId )
				{ this.FseDreLotId = _rhs.FseDreLotId; hasChanged = true; }
			if ( this.HpId != _rhs.HpId )
				{ this.HpId = _rhs.HpId; hasChanged = true; }
			if ( this.Matched != _rhs.Matched )
				{ this.Matched = _rhs.Matched; hasChanged = true; }
			if ( this.NoemieStandardCode != _rhs.NoemieStandardCode )
				{ this.NoemieStandardCode = _rhs.NoemieStandardCode; hasChanged = true; }
			if ( this.ArlReference != _rhs.ArlReference )
				{ this.ArlReference = _rhs.ArlReference; hasChanged = true; }
			if ( this.ArlDate.AddMilliseconds(-this.ArlDate.Millisecond) !=
				_rhs.ArlDate.AddMilliseconds(-_rhs.ArlDate.Millisecond) )
				{ this.ArlDate = _rhs.ArlDate; hasChanged = true; }
			if ( this.TransmitterNumberType != _rhs.TransmitterNumberType )
				{ this.TransmitterNumberType = _rhs.TransmitterNumberType; hasChanged = true; }
			if ( this.TransmitterNumber != _rhs.TransmitterNumber )
				{ this.TransmitterNumber = _rhs.TransmitterNumber; hasChanged = true; }
			if ( this.RecipientNumber != _rhs.RecipientNumber )
				{ this.RecipientNumber = _rhs.RecipientNumber; hasChanged = true; }
			if ( this.LotNumber != _rhs.LotNumber )
				{ this.LotNumber = _rhs.LotNumber; hasChanged = true; }
			if ( this.LotCreationDate.AddMilliseconds(-this.LotCreationDate.Millisecond) !=
				_rhs.LotCreationDate.AddMilliseconds(-_rhs.LotCreationDate.Millisecond) )
				{ this.LotCreationDate = _rhs.LotCreationDate; hasChanged = true; }
			if ( this.ProcessingCode != _rhs.ProcessingCode )
				{ this.ProcessingCode = _rhs.ProcessingCode; hasChanged = true; }
			if ( this.ProcessingText != _rhs.ProcessingText )
				{ this.ProcessingText = _rhs.ProcessingText; hasChanged = true; }
			// Setting hasChanged here means including navigation properties always reports a
			// change, even when the same object references are assigned again.
			if ( _includeNavigationProperties )
			{
				hasChanged = true;
				this.Hp = _rhs.Hp;
				this.SvFileIn = _rhs.SvFileIn;
			}
			return hasChanged;
		}

		/// <summary>
		/// Three-way merge applied to every column. If the edited value differs from the historical
		/// one, it wins unless the updated value also moved away from the historical one. For
		/// example, with historical LotNumber "A": edited "B" and updated "A" gives "B", while
		/// edited "B" and updated "C" gives "C". If the edited value did not change, the updated
		/// value is taken.
		/// </summary>
		protected override void Merge( SvArl _historycalEntity, SvArl _updatedEntity, SvArl _editedEntity )
		{
			base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
			if ( _historycalEntity.SvFileInId != _editedEntity.SvFileInId )
				this.SvFileInId = _historycalEntity.SvFileInId == _updatedEntity.SvFileInId
					? _editedEntity.SvFileInId : _updatedEntity.SvFileInId;
			else this.SvFileInId = _updatedEntity.SvFileInId;
			if ( _historycalEntity.FseDreLotId != _editedEntity.FseDreLotId )
				this.FseDreLotId = _historycalEntity.FseDreLotId == _updatedEntity.FseDreLotId
					? _editedEntity.FseDreLotId : _updatedEntity.FseDreLotId;
			else this.FseDreLotId = _updatedEntity.FseDreLotId;
			if ( _historycalEntity.HpId != _editedEntity.HpId )
				this.HpId = _historycalEntity.HpId == _updatedEntity.HpId
					? _editedEntity.HpId : _updatedEntity.HpId;
			else this.HpId = _updatedEntity.HpId;
			if ( _historycalEntity.Matched != _editedEntity.Matched )
				this.Matched = _historycalEntity.Matched == _updatedEntity.Matched
					? _editedEntity.Matched : _updatedEntity.Matched;
			else this.Matched = _updatedEntity.Matched;
			if ( _historycalEntity.NoemieStandardCode != _editedEntity.NoemieStandardCode )
				this.NoemieStandardCode = _historycalEntity.NoemieStandardCode == _updatedEntity.NoemieStandardCode
					? _editedEntity.NoemieStandardCode : _updatedEntity.NoemieStandardCode;
			else this.NoemieStandardCode = _updatedEntity.NoemieStandardCode;
			if ( _historycalEntity.ArlReference != _editedEntity.ArlReference )
				this.ArlReference = _historycalEntity.ArlReference == _updatedEntity.ArlReference
					? _editedEntity.ArlReference : _updatedEntity.ArlReference;
			else this.ArlReference = _updatedEntity.ArlReference;
			// Unlike InitWith and IsSame, Merge compares dates exactly, including milliseconds.
			if ( _historycalEntity.ArlDate != _editedEntity.ArlDate )
				this.ArlDate = _historycalEntity.ArlDate == _updatedEntity.ArlDate
					? _editedEntity.ArlDate : _updatedEntity.ArlDate;
			else this.ArlDate = _updatedEntity.ArlDate;
			if ( _historycalEntity.TransmitterNumberType != _editedEntity.TransmitterNumberType )
				this.TransmitterNumberType = _historycalEntity.TransmitterNumberType == _updatedEntity.TransmitterNumberType
					? _editedEntity.TransmitterNumberType : _updatedEntity.TransmitterNumberType;
			else this.TransmitterNumberType = _updatedEntity.TransmitterNumberType;
			if ( _historycalEntity.TransmitterNumber != _editedEntity.TransmitterNumber )
				this.TransmitterNumber = _historycalEntity.TransmitterNumber == _updatedEntity.TransmitterNumber
					? _editedEntity.TransmitterNumber : _updatedEntity.TransmitterNumber;
			else this.TransmitterNumber = _updatedEntity.TransmitterNumber;
			if ( _historycalEntity.RecipientNumber != _editedEntity.RecipientNumber )
				this.RecipientNumber = _historycalEntity.RecipientNumber == _updatedEntity.RecipientNumber
					? _editedEntity.RecipientNumber : _updatedEntity.RecipientNumber;
			else this.RecipientNumber = _updatedEntity.RecipientNumber;
			if ( _historycalEntity.LotNumber != _editedEntity.LotNumber )
				this.LotNumber = _historycalEntity.LotNumber == _updatedEntity.LotNumber
					? _editedEntity.LotNumber : _updatedEntity.LotNumber;
			else this.LotNumber = _updatedEntity.LotNumber;
			if ( _historycalEntity.LotCreationDate != _editedEntity.LotCreationDate )
				this.LotCreationDate = _historycalEntity.LotCreationDate == _updatedEntity.LotCreationDate
					? _editedEntity.LotCreationDate : _updatedEntity.LotCreationDate;
			else this.LotCreationDate = _updatedEntity.LotCreationDate;
			if ( _historycalEntity.ProcessingCode != _editedEntity.ProcessingCode )
				this.ProcessingCode = _historycalEntity.ProcessingCode == _updatedEntity.ProcessingCode
					? _editedEntity.ProcessingCode : _updatedEntity.ProcessingCode;
			else this.ProcessingCode = _updatedEntity.ProcessingCode;
			if ( _historycalEntity.ProcessingText != _editedEntity.ProcessingText )
				this.ProcessingText = _historycalEntity.ProcessingText == _updatedEntity.ProcessingText
					? _editedEntity.ProcessingText : _updatedEntity.ProcessingText;
			else this.ProcessingText = _updatedEntity.ProcessingText;
		}

		/// <summary>
		/// Checks the same fields in the same way as InitWith, with two differences. A differing
		/// user stamp makes the records unequal even if it is Guid.Empty. A timestamp difference
		/// always counts, with no flag to ignore it. The Hp and SvFileIn objects are not compared.
		/// </summary>
		public override bool IsSame( SvArl _rhs, bool _includeMedicalProperties )
		{
			if ( !base.IsSame( _rhs, _includeMedicalProperties ) ) return false;
			if ( _includeMedicalProperties )
			{
				if ( this.SvArlId != _rhs.SvArlId )  return false;
				// A null timestamp equals only another null. Two non-null arrays are compared byte
				// by byte, not by reference.
				if ( (this.SvArlTs == null && _rhs.SvArlTs != null) || (this.SvArlTs != null && _rhs.SvArlTs == null) )
					return false;
				if ( this.SvArlTs != null && _rhs.SvArlTs != null && !this.SvArlTs.SequenceEqual( _rhs.SvArlTs ) )
					return false;
				if ( this.SvArlUs != _rhs.SvArlUs )  return false;
				if ( this.SvArlDt.AddMilliseconds(-this.SvArlDt.Millisecond) !=
					_rhs.SvArlDt.AddMilliseconds(-_rhs.SvArlDt.Millisecond) )  return false;
			}
			if ( this.SvFileInId != _rhs.SvFileInId )  return false;
			if ( this.FseDreLotId != _rhs.FseDreLotId )  return false;
			if ( this.HpId != _rhs.HpId )  return false;
			if ( this.Matched != _rhs.Matched )  return false;
			if ( this.NoemieStandardCode != _rhs.NoemieStandardCode )  return false;
			if ( this.ArlReference != _rhs.ArlReference )  return false;
			if ( this.ArlDate.AddMilliseconds(-this.ArlDate.Millisecond) !=
				_rhs.ArlDate.AddMilliseconds(-_rhs.ArlDate.Millisecond) )  return false;
			if ( this.TransmitterNumberType != _rhs.TransmitterNumberType )  return false;
			if ( this.TransmitterNumber != _rhs.TransmitterNumber )  return false;
			if ( this.RecipientNumber != _rhs.RecipientNumber )  return false;
			if ( this.LotNumber != _rhs.LotNumber )  return false;
			if ( this.LotCreationDate.AddMilliseconds(-this.LotCreationDate.Millisecond) !=
				_rhs.LotCreationDate.AddMilliseconds(-_rhs.LotCreationDate.Millisecond) )  return false;
			if ( this.ProcessingCode != _rhs.ProcessingCode )  return false;
			if ( this.ProcessingText != _rhs.ProcessingText )  return false;
			return true;
		}

		#endregion
		#region Properties

		/// <summary>
		/// Stored key of the record; the Id override reads and writes this column.
		/// </summary>
		public Guid SvArlId { get; set; }

		/// <summary>
		/// Timestamp bytes. They may be null, and they are compared by content in InitWith and
		/// IsSame.
		/// </summary>
		public byte[] SvArlTs { get; set; }

		/// <summary>
		/// User stamp. InitWith ignores Guid.Empty here, but IsSame does not.
		/// </summary>
		public Guid SvArlUs { get; set; }

		/// <summary>
		/// Date stamp. Its millisecond field is ignored by InitWith and IsSame but not by Merge.
		/// </summary>
		public DateTime SvArlDt { get; set; }

		public Guid SvFileInId { get; set; }
		/// <summary>
		/// Nullable, unlike SvFileInId. Merge and IsSame use C# lifted equality, so null equals
		/// only null.
		/// </summary>
		public Guid? FseDreLotId { get; set; }
		public Guid? HpId { get; set; }
		public bool Matched { get; set; }
		/// <summary>
		/// Compared and merged by value like every other column.
		/// </summary>
		public Int16 NoemieStandardCode { get; set; }

		/// <summary>
		/// ConvertEmptyStringToNull=false keeps an empty string as "" when the value passes through
		/// data-annotation binding, which matches the "" defaults set in the constructor.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public String ArlReference { get; set; }
		public DateTime ArlDate { get; set; }
		public Int16 TransmitterNumberType { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public String TransmitterNumber { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public String RecipientNumber { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public String LotNumber { get; set; }
		public DateTime LotCreationDate { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public String ProcessingCode { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public String ProcessingText { get; set; }

		#endregion
		#region Navigation properties

		/// <summary>
		/// Not stored; the link is persisted only through HpId.
		/// </summary>
		[SQLite.Ignore]
		public Hp Hp { get; set; }
		
		/// <summary>
		/// Not stored; the link is persisted only through SvFileInId.
		/// </summary>
		[SQLite.Ignore]
		public SvFileIn SvFileIn { get; set; }
		
		/// <summary>
		/// Returns an empty array because this record has no child collections.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[] {};
			}
		}

		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// Each entry pairs three delegates: a setter that casts the incoming entity, a
				// getter, and a setter for the matching key column. The cast throws
				// InvalidCastException if an entity of another type is passed in. A new array and
				// new delegates are built on every read of the property.
				return new NavigationProperty[]
				{
					new NavigationProperty( e => this.Hp = (Hp)e, () => this.Hp, id => this.HpId = id )
					,
					new NavigationProperty( e => this.SvFileIn = (SvFileIn)e, () => this.SvFileIn, id => this.SvFileInId = id )
				};
			}
		}

		#endregion
	}
}
