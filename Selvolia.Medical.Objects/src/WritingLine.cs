/*
 * Defines a SQLite-mapped row holding one accounting writing line: account codes, journal, dates,
 * amount, labels, and links to an invoice and an accounting export. The copy constructor copies
 * every column unconditionally. InitWith copies only the fields that differ and reports whether
 * anything changed. Merge reconciles a historical, an updated and an edited version field by
 * field. IsSame compares the same field set and ignores the millisecond part of the non-nullable
 * dates. The key and stamp columns reach the base class through the Id, TimeStampDatas, TimeStamp
 * and UserStamp overrides, and the two navigation properties are tied to their foreign keys
 * through NavigationProperties.
 */
namespace Selvolia.Medical.Objects
{
  using System;
  using System.Linq;
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations;
  using Newtonsoft.Json;

  using Selvolia.Data.Entity;
  using SQLite;

  using Selvolia.Compta;

  /// <summary>
  /// Maps the class to the SQLite table named WritingLine; properties marked [Ignore] further down
  /// get no column.
  /// </summary>
  [TableAttribute("WritingLine")]
  public class WritingLine : AlbusAirMobileObject<WritingLine>
  {
    #region Fields

    /// <summary>
    /// Backing store for WritingLabel, needed because its setter normalizes the value before
    /// storing it.
    /// </summary>
    private string writingLabel;

    #endregion

    #region Constructors & Initialization

    /// <summary>
    /// Sets string columns to "" so comparisons in InitWith, Merge and IsSame start from empty
    /// strings rather than null, and gives both non-nullable dates a fixed early value instead of
    /// DateTime.MinValue.
    /// </summary>
    public WritingLine()
    {
      this.Account = "";
      CollectifAccount = "";
      AccountingNumber = "";
      Diary = "";
      WritingReference = "";
      // Goes through the normalizing WritingLabel setter like every other assignment to the label.
      WritingLabel = "";
      PieceNumber = "";

      AccountingDate = (new DateTime(1899, 12, 31));
      DeadlineDate = (new DateTime(1899, 12, 31));
    }

    /// <summary>
    /// Runs the default constructor first, then copies every column from _rhs, including the key
    /// and stamp columns; Invoice and AccountingExport are not copied, so the new instance has no
    /// navigation objects until they are set again.
    /// </summary>
    public WritingLine(WritingLine _rhs)
      : this()
    {
      this.WritingLineId = _rhs.WritingLineId;
      // Right after this(), WritingLineTs is null, so the first branch copies whenever _rhs has a
      // stamp; both branches assign the array reference, so the copy and the source share one byte
      // array.
      if ((this.WritingLineTs == null && _rhs.WritingLineTs != null) ||
          (this.WritingLineTs != null && _rhs.WritingLineTs == null))
      {
        this.WritingLineTs = _rhs.WritingLineTs;
      }
      else if (_rhs.WritingLineTs != null &&
               this.WritingLineTs != null && !_rhs.WritingLineTs.SequenceEqual(this.WritingLineTs))
      {
        this.WritingLineTs = _rhs.WritingLineTs;
      }
      this.WritingLineUs = _rhs.WritingLineUs;
      this.WritingLineDt = _rhs.WritingLineDt;
      this.InvoiceId = _rhs.InvoiceId;
      this.Account = _rhs.Account;
      this.CollectifAccount = _rhs.CollectifAccount;
      this.AccountingNumber = _rhs.AccountingNumber;
      this.AccountType = _rhs.AccountType;
      this.Diary = _rhs.Diary;
      this.AccountingDate = _rhs.AccountingDate;
      this.WritingReference = _rhs.WritingReference;
      this.WritingLabel = _rhs.WritingLabel;
      this.DeadlineDate = _rhs.DeadlineDate;
      this.Amount = _rhs.Amount;
      this.PieceNumber = _rhs.PieceNumber;
      this.RdvDate = _rhs.RdvDate;
      this.AccountingExportId = _rhs.AccountingExportId;
      this.AccountName = _rhs.AccountName;
      this.AnalyticalCode = _rhs.AnalyticalCode;
      this.Lettering = _rhs.Lettering;
      this.WritingHp = _rhs.WritingHp;
    }

    /// <summary>
    /// Starts from the base class result and sets retVal to true for each field it overwrites, so
    /// the caller learns whether anything changed. Key and stamp columns are synchronized only when
    /// _includeMedicalProperties is true; the business fields are always synchronized.
    /// </summary>
    protected override bool InitWith(WritingLine _rhs, bool _includeNavigationProperties,
                                     bool _includeMedicalProperties, bool _includeTimeStampChanges)
    {
      var retVal = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

      if (_includeMedicalProperties)
      {
        if (this.WritingLineId != _rhs.WritingLineId)
        {
          this.WritingLineId = _rhs.WritingLineId;
          retVal = true;
        }
        if ((this.WritingLineTs == null && _rhs.WritingLineTs != null) ||
            (this.WritingLineTs != null && _rhs.WritingLineTs == null))
        {
          this.WritingLineTs = _rhs.WritingLineTs;
          // A changed byte stamp is copied either way, but it counts as a change only when
          // _includeTimeStampChanges is true.
          retVal |= _includeTimeStampChanges;
        }
        else if (_rhs.WritingLineTs != null &&
                 this.WritingLineTs != null && !_rhs.WritingLineTs.SequenceEqual(this.WritingLineTs))
        {
          this.WritingLineTs = _rhs.WritingLineTs;
          retVal |= _includeTimeStampChanges;
        }
        // An incoming Guid.Empty user stamp never replaces the current one, so a source without a
        // user stamp leaves this value in place.
        if (this.WritingLineUs != _rhs.WritingLineUs && _rhs.WritingLineUs != Guid.Empty)
        {
          this.WritingLineUs = _rhs.WritingLineUs;
          retVal = true;
        }
        // Removing each side's millisecond component makes 10:00:00.750 and 10:00:00.120 compare
        // as equal, so no copy happens and retVal stays unchanged; ticks below one millisecond are
        // not removed.
        if (this.WritingLineDt.AddMilliseconds(-this.WritingLineDt.Millisecond) != _rhs.WritingLineDt.AddMilliseconds(-_rhs.WritingLineDt.Millisecond))
        {
          this.WritingLineDt = _rhs.WritingLineDt;
          retVal = true;
        }
      }
      if (this.InvoiceId != _rhs.InvoiceId)
      {
        this.InvoiceId = _rhs.InvoiceId;
        retVal = true;
      }
      if (this.Account != _rhs.Account)
      {
        this.Account = _rhs.Account;
        retVal = true;
      }
      if (this.CollectifAccount != _rhs.CollectifAccount)
      {
        this.CollectifAccount = _rhs.CollectifAccount;
        retVal = true;
      }
      if (this.AccountingNumber != _rhs.AccountingNumber)
      {
        this.AccountingNumber = _rhs.AccountingNumber;
        retVal = true;
      }
      if (this.AccountType != _rhs.AccountType)
      {
        this.AccountType = _rhs.AccountType;
        retVal = true;
      }
      if (this.Diary != _rhs.Diary)
      {
        this.Diary = _rhs.Diary;
        retVal = true;
      }
      if (this.AccountingDate.AddMilliseconds(-this.AccountingDate.Millisecond) != _rhs.AccountingDate.AddMilliseconds(-_rhs.AccountingDate.Millisecond))
      {
        this.AccountingDate = _rhs.AccountingDate;
        retVal = true;
      }
      if (this.WritingReference != _rhs.WritingReference)
      {
        this.WritingReference = _rhs.WritingReference;
        retVal = true;
      }
      if (this.WritingLabel != _rhs.WritingLabel)
      {
        this.WritingLabel = _rhs.WritingLabel;
        retVal = true;
      }
      if (this.DeadlineDate.AddMilliseconds(-this.DeadlineDate.Millisecond) != _rhs.DeadlineDate.AddMilliseconds(-_rhs.DeadlineDate.Millisecond))
      {
        this.DeadlineDate = _rhs.DeadlineDate;
        retVal = true;
      }
      if (this.Amount != _rhs.Amount)
      {
        this.Amount = _rhs.Amount;
        retVal = true;
      }
      if (this.PieceNumber != _rhs.PieceNumber)
      {
        this.PieceNumber = _rhs.PieceNumber;
        retVal = true;
      }
      // With ?. the left and right expressions are null when RdvDate is null. Two nulls compare
      // equal, a null against a value compares different, and two values are compared with
      // milliseconds removed.
      if (this.RdvDate?.AddMilliseconds(-this.RdvDate.Value.Millisecond) != _rhs.RdvDate?.AddMilliseconds(-_rhs.RdvDate.Value.Millisecond))
      {
        this.RdvDate = _rhs.RdvDate;
        retVal = true;
      }
      if (this.AccountingExportId != _rhs.AccountingExportId)
      {
        this.AccountingExportId = _rhs.AccountingExportId;
        retVal = true;
      }
      if (this.AccountName != _rhs.AccountName)
      {
        this.AccountName = _rhs.AccountName;
        retVal = true;
      }
      if (this.AnalyticalCode != _rhs.AnalyticalCode)
      {
        this.AnalyticalCode = _rhs.AnalyticalCode;
        retVal = true;
      }
      if (this.Lettering != _rhs.Lettering)
      {
        this.Lettering = _rhs.Lettering;
        retVal = true;
      }
      if (this.WritingHp != _rhs.WritingHp)
      {
        this.WritingHp = _rhs.WritingHp;
        retVal = true;
      }
      // Navigation objects are copied by reference whenever requested, and retVal becomes true
      // even if they were already identical.
      if(_includeNavigationProperties)
      {
        retVal = true;
        this.Invoice = _rhs.Invoice;
        this.AccountingExport = _rhs.AccountingExport;
      }

      return retVal;
    }
    #endregion

    #region Merge
    /// <summary>
    /// Three-way merge: for each field, if the edited version changed it and the updated version
    /// did not, the edited value wins; in every other case the updated value is taken. Example:
    /// historical Amount 10, edited 12, updated 10 gives 12; with updated 15 it gives 15, so a
    /// change on both sides resolves to the updated side. Key and stamp columns are left to the
    /// base merge.
    /// </summary>
    protected override void Merge(WritingLine _historycalEntity, WritingLine _updatedEntity, WritingLine _editedEntity)
    {
      base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

      if (_historycalEntity.InvoiceId != _editedEntity.InvoiceId)
      {
        if (_historycalEntity.InvoiceId == _updatedEntity.InvoiceId) this.InvoiceId = _editedEntity.InvoiceId;
        else this.InvoiceId = _updatedEntity.InvoiceId;
      }
      else this.InvoiceId = _updatedEntity.InvoiceId;

      if (_historycalEntity.Account != _editedEntity.Account)
      {
        if (_historycalEntity.Account == _updatedEntity.Account) this.Account = _editedEntity.Account;
        else this.Account = _updatedEntity.Account;
      }
      else this.Account = _updatedEntity.Account;

      if (_historycalEntity.CollectifAccount != _editedEntity.CollectifAccount)
      {
        if (_historycalEntity.CollectifAccount == _updatedEntity.CollectifAccount) this.CollectifAccount = _editedEntity.CollectifAccount;
        else this.CollectifAccount = _updatedEntity.CollectifAccount;
      }
      else this.CollectifAccount = _updatedEntity.CollectifAccount;

      if (_historycalEntity.AccountingNumber != _editedEntity.AccountingNumber)
      {
        if (_historycalEntity.AccountingNumber == _updatedEntity.AccountingNumber) this.AccountingNumber = _editedEntity.AccountingNumber;
        else this.AccountingNumber = _updatedEntity.AccountingNumber;
      }
      else this.AccountingNumber = _updatedEntity.AccountingNumber;

      if (_historycalEntity.AccountType != _editedEntity.AccountType)
      {
        if (_historycalEntity.AccountType == _updatedEntity.AccountType) this.AccountType = _editedEntity.AccountType;
        else this.AccountType = _updatedEntity.AccountType;
      }
      else this.AccountType = _updatedEntity.AccountType;

      if (_historycalEntity.Diary != _editedEntity.Diary)
      {
        if (_historycalEntity.Diary == _updatedEntity.Diary) this.Diary = _editedEntity.Diary;
        else this.Diary = _updatedEntity.Diary;
      }
      else this.Diary = _updatedEntity.Diary;

      // Unlike InitWith and IsSame, Merge compares dates exactly, so a difference of a few
      // milliseconds counts as an edit.
      if (_historycalEntity.AccountingDate != _editedEntity.AccountingDate)
      {
        if (_historycalEntity.AccountingDate == _updatedEntity.AccountingDate) this.AccountingDate = _editedEntity.AccountingDate;
        else this.AccountingDate = _updatedEntity.AccountingDate;
      }
      else this.AccountingDate = _updatedEntity.AccountingDate;

      if (_historycalEntity.WritingReference != _editedEntity.WritingReference)
      {
        if (_historycalEntity.WritingReference == _updatedEntity.WritingReference) this.WritingReference = _editedEntity.WritingReference;
        else this.WritingReference = _updatedEntity.WritingReference;
      }
      else this.WritingReference = _updatedEntity.WritingReference;

      if (_historycalEntity.WritingLabel != _editedEntity.WritingLabel)
      {
        if (_historycalEntity.WritingLabel == _updatedEntity.WritingLabel) this.WritingLabel = _editedEntity.WritingLabel;
        else this.WritingLabel = _updatedEntity.WritingLabel;
      }
      else this.WritingLabel = _updatedEntity.WritingLabel;

      if (_historycalEntity.DeadlineDate != _editedEntity.DeadlineDate)
      {
        if (_historycalEntity.DeadlineDate == _updatedEntity.DeadlineDate) this.DeadlineDate = _editedEntity.DeadlineDate;
        else this.DeadlineDate = _updatedEntity.DeadlineDate;
      }
      else this.DeadlineDate = _updatedEntity.DeadlineDate;

      if (_historycalEntity.Amount != _editedEntity.Amount)
      {
        if (_historycalEntity.Amount == _updatedEntity.Amount) this.Amount = _editedEntity.Amount;
        else this.Amount = _updatedEntity.Amount;
      }
      else this.Amount = _updatedEntity.Amount;

      if (_historycalEntity.PieceNumber != _editedEntity.PieceNumber)
      {
        if (_historycalEntity.PieceNumber == _updatedEntity.PieceNumber) this.PieceNumber = _editedEntity.PieceNumber;
        else this.PieceNumber = _updatedEntity.PieceNumber;
      }
      else this.PieceNumber = _updatedEntity.PieceNumber;

      // Nullable comparison here is exact: null equals only null, and two non-null dates must
      // match to the tick.
      if (_historycalEntity.RdvDate != _editedEntity.RdvDate)
      {
        if (_historycalEntity.RdvDate == _updatedEntity.RdvDate) this.RdvDate = _editedEntity.RdvDate;
        else this.RdvDate = _updatedEntity.RdvDate;
      }
      else this.RdvDate = _updatedEntity.RdvDate;

      if (_historycalEntity.AccountingExportId != _editedEntity.AccountingExportId)
      {
        if (_historycalEntity.AccountingExportId == _updatedEntity.AccountingExportId) this.AccountingExportId = _editedEntity.AccountingExportId;
        else this.AccountingExportId = _updatedEntity.AccountingExportId;
      }
      else this.AccountingExportId = _updatedEntity.AccountingExportId;

      if (_historycalEntity.AccountName != _editedEntity.AccountName)
      {
        if (_historycalEntity.AccountName == _updatedEntity.AccountName) this.AccountName = _editedEntity.AccountName;
        else this.AccountName = _updatedEntity.AccountName;
      }
      else this.AccountName = _updatedEntity.AccountName;

      if (_historycalEntity.AnalyticalCode != _editedEntity.AnalyticalCode)
      {
        if (_historycalEntity.AnalyticalCode == _updatedEntity.AnalyticalCode) this.AnalyticalCode = _editedEntity.AnalyticalCode;
        else this.AnalyticalCode = _updatedEntity.AnalyticalCode;
      }
      else this.AnalyticalCode = _updatedEntity.AnalyticalCode;

      if (_historycalEntity.Lettering != _editedEntity.Lettering)
      {
        if (_historycalEntity.Lettering == _updatedEntity.Lettering) this.Lettering = _editedEntity.Lettering;
        else this.Lettering = _updatedEntity.Lettering;
      }
      else this.Lettering = _updatedEntity.Lettering;

      if (_historycalEntity.WritingHp != _editedEntity.WritingHp)
      {
        if (_historycalEntity.WritingHp == _updatedEntity.WritingHp) this.WritingHp = _editedEntity.WritingHp;
        else this.WritingHp = _updatedEntity.WritingHp;
      }
      else this.WritingHp = _updatedEntity.WritingHp;
    }
    #endregion

    /// <summary>
    /// Returns false at the first field that differs after the base check passes. Key and stamp
    /// columns are compared only when _includeMedicalProperties is true, and navigation objects are
    /// never compared.
    /// </summary>
    public override bool IsSame(WritingLine _rhs, bool _includeMedicalProperties)
    {
      if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

      if (_includeMedicalProperties)
      {
        if (this.WritingLineId != _rhs.WritingLineId) return false;
        if ((this.WritingLineTs == null && _rhs.WritingLineTs != null) ||
            (this.WritingLineTs != null && _rhs.WritingLineTs == null)) return false;
        else if (_rhs.WritingLineTs != null &&
                 this.WritingLineTs != null && !_rhs.WritingLineTs.SequenceEqual(this.WritingLineTs)) return false;
        // Compared exactly, so Guid.Empty against a real user stamp counts as different here even
        // though InitWith would not copy the empty value.
        if (this.WritingLineUs != _rhs.WritingLineUs) return false;
        if (this.WritingLineDt.AddMilliseconds(-this.WritingLineDt.Millisecond) != _rhs.WritingLineDt.AddMilliseconds(-_rhs.WritingLineDt.Millisecond)) return false;
      }
      if (this.InvoiceId != _rhs.InvoiceId) return false;
      if (this.Account != _rhs.Account) return false;
      if (this.CollectifAccount != _rhs.CollectifAccount) return false;
      if (this.AccountingNumber != _rhs.AccountingNumber) return false;
      if (this.AccountType != _rhs.AccountType) return false;
      if (this.Diary != _rhs.Diary) return false;
      // Same millisecond-insensitive comparison as in InitWith, so IsSame and InitWith agree on
      // which date changes matter.
      if (this.AccountingDate.AddMilliseconds(-this.AccountingDate.Millisecond) != _rhs.AccountingDate.AddMilliseconds(-_rhs.AccountingDate.Millisecond)) return false;
      if (this.WritingReference != _rhs.WritingReference) return false;
      if (this.WritingLabel != _rhs.WritingLabel) return false;
      if (this.DeadlineDate.AddMilliseconds(-this.DeadlineDate.Millisecond) != _rhs.DeadlineDate.AddMilliseconds(-_rhs.DeadlineDate.Millisecond)) return false;
      if (this.Amount != _rhs.Amount) return false;
      if (this.PieceNumber != _rhs.PieceNumber) return false;
      if (this.RdvDate?.AddMilliseconds(-this.RdvDate.Value.Millisecond) != _rhs.RdvDate?.AddMilliseconds(-_rhs.RdvDate.Value.Millisecond)) return false;
      if (this.AccountingExportId != _rhs.AccountingExportId) return false;
      if (this.AccountName != _rhs.AccountName) return false;
      if (this.AnalyticalCode != _rhs.AnalyticalCode) return false;
      if (this.Lettering != _rhs.Lettering) return false;
      if (this.WritingHp != _rhs.WritingHp) return false;
      return true;
    }

    #region Database (generated)

    /// <summary>
    /// Key, byte stamp, user stamp and date stamp columns; the base class reads and writes them
    /// only through the overrides below.
    /// </summary>
    public Guid WritingLineId { get; set; }

    public byte[] WritingLineTs { get; set; }

    public Guid WritingLineUs { get; set; }

    public DateTime WritingLineDt { get; set; }
    #endregion

    #region Attributes (serializable)

    /// <summary>
    /// Gives the base class the generic key, backed by WritingLineId.
    /// </summary>
    public override Guid Id
    {
      get { return WritingLineId; }
      set { WritingLineId = value; }
    }

    /// <summary>
    /// Gives the base class the byte stamp, backed by WritingLineTs; the stored array is returned
    /// directly, not a copy.
    /// </summary>
    public override byte[] TimeStampDatas
    {
      get { return WritingLineTs; }
      set { WritingLineTs = value; }
    }

    /// <summary>
    /// Gives the base class the date stamp, backed by WritingLineDt.
    /// </summary>
    public override DateTime TimeStamp
    {
      get { return WritingLineDt; }
      set { WritingLineDt = value; }
    }

    /// <summary>
    /// Gives the base class the user stamp, backed by WritingLineUs.
    /// </summary>
    public override Guid UserStamp
    {
      get { return WritingLineUs; }
      set { WritingLineUs = value; }
    }

    /// <summary>
    /// Returns a constant type tag for every instance of this class.
    /// </summary>
    public override eMedicalType MedicalType
    {
      get { return eMedicalType.WritingLine; }
    }

    /// <summary>
    /// Returns a constant false for every instance.
    /// </summary>
    public override bool ContainsHealthData
    {
      get { return false; }
    }

    public Guid InvoiceId { get; set; }

    /// <summary>
    /// ConvertEmptyStringToNull = false keeps an empty string as "" instead of null when the value
    /// comes through data-annotation binding, which matches the "" defaults set in the constructor.
    /// </summary>
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string Account { get; set; }

    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string CollectifAccount { get; set; }

    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string AccountingNumber { get; set; }

    public eWritingType AccountType { get; set; }

    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string Diary { get; set; }

    /// <summary>
    /// A plain backing field with no extra logic in the accessors.
    /// </summary>
    private DateTime _accountingDate;
    public DateTime AccountingDate { get { return _accountingDate; } set { _accountingDate = value; } }

    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string WritingReference { get; set; }

    /// <summary>
    /// The stored label is the incoming value after EmptyIfNull and then SSubstring(0, 100), so a
    /// value read back may differ from the one assigned. The copy constructor and InitWith both
    /// assign through this setter.
    /// </summary>
    public string WritingLabel { get { return writingLabel; } set { writingLabel = value.EmptyIfNull().SSubstring(0, 100); } }

    private DateTime _deadlineDate;
    public DateTime DeadlineDate { get { return _deadlineDate; } set { _deadlineDate = value; } }

    public decimal Amount { get; set; }

    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string PieceNumber { get; set; }

    /// <summary>
    /// Nullable, unlike the other two dates, which is why InitWith and IsSame compare it through ?.
    /// and Value.
    /// </summary>
    public DateTime? RdvDate { get; set; }

    /// <summary>
    /// Nullable foreign key, filled by the id setter of the second NavigationProperty entry.
    /// </summary>
    public Guid? AccountingExportId { get; set; }

    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string AccountName { get; set; }

    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string AnalyticalCode { get; set; }

    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string Lettering { get; set; }

    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string WritingHp { get; set; }

    #endregion

    #region Navigation properties

    /// <summary>
    /// Excluded from the table by [Ignore]; it is attached through NavigationProperties, and
    /// InitWith copies it only when navigation properties are requested.
    /// </summary>
    [Ignore]
    public Invoice Invoice { get; set; }
    [Ignore]
    public AccountingExport AccountingExport { get; set; }

    #endregion

    #region Navigation collections

    /// <summary>
    /// Returns an empty array because this entity has no child collections.
    /// </summary>
    protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
    {
      get
      {
        return new IEnumerable<IStructuredEntity>[]{
        }; 
      }
    }

    #endregion

    #region Navigation propeties

    /// <summary>
    /// Builds a new array on each get. Each entry holds a setter, a getter and a foreign-key setter
    /// bound to this instance, in the order Invoice and then AccountingExport. The setters cast the
    /// object they receive, so passing an object of the other entity type throws
    /// InvalidCastException.
    /// </summary>
    protected override IEnumerable<NavigationProperty> NavigationProperties
    {
      get
      {
        return new NavigationProperty[]{
          new NavigationProperty(
            (e) => this.Invoice = (Invoice)e,
            () => this.Invoice,
            (id) => InvoiceId = id
          ),
          new NavigationProperty(
            (e) => this.AccountingExport = (AccountingExport)e,
            () => this.AccountingExport,
            (id) => AccountingExportId = id
          ),
        }; 
      }
    }

    #endregion

  }
}
