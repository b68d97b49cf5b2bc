/*
 * Defines the prescriber record, which the SQLite attributes map to a Prescriber table, together
 * with its copy, change-detection and merge logic. The Prescriber* columns back the base class's
 * generic Id, timestamp and user-stamp members through overrides, so shared code can work through
 * those members without knowing the column names. InitWith copies another instance field by field
 * and reports whether anything changed. IsSame compares the same fields without writing anything,
 * and Merge reconciles a local edit with an incoming update against their common starting point.
 * Each of these three calls the base version first and then handles this class's own fields. The
 * related invoices, patients and other entities reach the base through NavigationCollections and
 * NavigationProperties.
 */
namespace Selvolia.Medical.Objects
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations;
		using System.Linq;
  using SQLite;

  using Selvolia.Data.Entity;

  /// <summary>
  /// There are no comments for Selvolia.Medical.Objects.Prescriber in the schema.
  /// </summary>
  [TableAttribute("Prescriber")]
  public class Prescriber : AlbusAirMobileWithLocality<Prescriber>
  {
    #region Constructors

    /// <summary>
    /// Sets five of the string fields to empty strings and leaves the other strings null. It gives
    /// each of the six navigation collections an empty HashSet, so callers can add to them at once;
    /// Locality is not touched here.
    /// </summary>
    public Prescriber() : base()
    {
			this.FirstName = "";
			this.LastName = "";
			this.Email = "";
			this.InvoicingNumber = "";
			this.RppsNumber = "";
			this.Invoices = new HashSet<Invoice>();
			this.Patients = new HashSet<Patient>();
			this.Prescriptions = new HashSet<Prescription>();
			this.Dsis = new HashSet<Dsi>();
			this.AccountancyWritings = new HashSet<AccountancyWriting>();
			this.AccountancyWritingGuides = new HashSet<AccountancyWritingGuide>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Prescriber"/> class.
    /// </summary>
    /// <param name="_rhs">The _rhs.</param>
    public Prescriber(Prescriber _rhs)
      : this()
    {
      // The identity and the scalar fields below are copied directly. In the timestamp block that
      // follows, this object ends up holding _rhs's own byte array whenever only one side is null
      // or the contents differ, because assigning an array copies its reference, not its bytes.
      this.PrescriberId = _rhs.PrescriberId;
      if ((this.PrescriberTs == null && _rhs.PrescriberTs != null) || (this.PrescriberTs != null && _rhs.PrescriberTs == null))
      {
        this.PrescriberTs = _rhs.PrescriberTs;
      }
      else if (_rhs.PrescriberTs != null && this.PrescriberTs != null)
      {
        if (!this.PrescriberTs.SequenceEqual(_rhs.PrescriberTs))
        {
          this.PrescriberTs = _rhs.PrescriberTs;
        }
      }
      this.PrescriberUs = _rhs.PrescriberUs;
      this.PrescriberDt = _rhs.PrescriberDt;
      this.FirstName = _rhs.FirstName;
      this.LastName = _rhs.LastName;
      this.Address1 = _rhs.Address1;
      this.Address2 = _rhs.Address2;
      this.LocalityId = _rhs.LocalityId;
      this.OfficeName = _rhs.OfficeName;
      this.PhoneNumber = _rhs.PhoneNumber;
      this.FaxNumber = _rhs.FaxNumber;
      this.CellNumber = _rhs.CellNumber;
      this.Email = _rhs.Email;
      this.PersonalNumber = _rhs.PersonalNumber;
      this.SpecialityCode = _rhs.SpecialityCode;
      this.PracticeMode = _rhs.PracticeMode;
      this.InvoicingNumber = _rhs.InvoicingNumber;
      this.RppsNumber = _rhs.RppsNumber;
      this.StructureNumber = _rhs.StructureNumber;
      this.IsHadSsiad = _rhs.IsHadSsiad;
      this.HadInvoicingMode = _rhs.HadInvoicingMode;
      this.HadInvoicingFullCount = _rhs.HadInvoicingFullCount;
      this.HadInvoicingHalfCount = _rhs.HadInvoicingHalfCount;
      this.IsInactive = _rhs.IsInactive;
      this.Account = _rhs.Account;

      // Navigation Properties are deliberately not initialized. Default for a reference is null, default
      // for a collection is the empty collection set by the default constructor.
    }
		
    /// <summary>
    /// Overwrites this instance's fields from _rhs and returns true if any tracked value changed,
    /// starting from whatever the base version reported. Identity and stamp fields are considered
    /// only when _includeMedicalProperties is set, while the business fields below are always
    /// compared. With _includeNavigationProperties, the related collections and Locality are
    /// replaced and the result is forced to true.
    /// </summary>
    protected override bool InitWith(Prescriber _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
    {
      var hasChanges = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

      if (_includeMedicalProperties)
      {
        if (this.PrescriberId != _rhs.PrescriberId)
        {
          this.PrescriberId = _rhs.PrescriberId;
          hasChanges = true;
        }
      
        // A different timestamp is always applied, but it counts toward the result only when
        // _includeTimeStampChanges is true. A refresh that brings nothing but a new row version
        // can therefore return false.
        if ((this.PrescriberTs == null && _rhs.PrescriberTs != null) || (this.PrescriberTs != null && _rhs.PrescriberTs == null))
        {
          this.PrescriberTs = _rhs.PrescriberTs;
          hasChanges |= _includeTimeStampChanges;
        }
        else if (_rhs.PrescriberTs != null && this.PrescriberTs != null)
        {
          if (!this.PrescriberTs.SequenceEqual(_rhs.PrescriberTs))
          {
            this.PrescriberTs = _rhs.PrescriberTs;
            hasChanges |= _includeTimeStampChanges;
          }
        }
      
        // An empty user stamp in _rhs never overwrites the current one and never counts as a
        // change: a current stamp A with an incoming Guid.Empty leaves A in place.
        if (this.PrescriberUs != _rhs.PrescriberUs && _rhs.PrescriberUs != Guid.Empty)
        {
          this.PrescriberUs = _rhs.PrescriberUs;
          hasChanges = true;
        }
      
        // Both dates lose their millisecond component before comparison, so 10:00:00.250 and
        // 10:00:00.900 compare equal and the stored value is kept. Ticks finer than a millisecond
        // are not removed and still count as a difference.
        if (this.PrescriberDt.AddMilliseconds(-this.PrescriberDt.Millisecond) != _rhs.PrescriberDt.AddMilliseconds(-_rhs.PrescriberDt.Millisecond))
        {
          this.PrescriberDt = _rhs.PrescriberDt;
          hasChanges = true;
        }
      }

      // String comparisons use C# value equality, so null and an empty string differ, and an
      // update from one to the other is reported as a change.
      if (this.FirstName != _rhs.FirstName)
      {
        this.FirstName = _rhs.FirstName;
        hasChanges = true;
      }
      
      if (this.LastName != _rhs.LastName)
      {
        this.LastName = _rhs.LastName;
        hasChanges = true;
      }
      
      if (this.Address1 != _rhs.Address1)
      {
        this.Address1 = _rhs.Address1;
        hasChanges = true;
      }
      
      if (this.Address2 != _rhs.Address2)
      {
        this.Address2 = _rhs.Address2;
        hasChanges = true;
      }
      
      if (this.LocalityId != _rhs.LocalityId)
      {
        this.LocalityId = _rhs.LocalityId;
        hasChanges = true;
      }
      
      if (this.OfficeName != _rhs.OfficeName)
      {
        this.OfficeName = _rhs.OfficeName;
        hasChanges = true;
      }
      
      if (this.PhoneNumber != _rhs.PhoneNumber)
      {
        this.PhoneNumber = _rhs.PhoneNumber;
        hasChanges = true;
      }
      
      if (this.FaxNumber != _rhs.FaxNumber)
      {
        this.FaxNumber = _rhs.FaxNumber;
        hasChanges = true;
      }
      
      if (this.CellNumber != _rhs.CellNumber)
      {
        this.CellNumber = _rhs.CellNumber;
        hasChanges = true;
      }
      
      if (this.Email != _rhs.Email)
      {
        this.Email = _rhs.Email;
        hasChanges = true;
      }
      
      if (this.PersonalNumber != _rhs.PersonalNumber)
      {
        this.PersonalNumber = _rhs.PersonalNumber;
        hasChanges = true;
      }
      
      if (this.SpecialityCode != _rhs.SpecialityCode)
      {
        this.SpecialityCode = _rhs.SpecialityCode;
        hasChanges = true;
      }
      
      if (this.PracticeMode != _rhs.PracticeMode)
      {
        this.PracticeMode = _rhs.PracticeMode;
        hasChanges = true;
      }
      
      if (this.InvoicingNumber != _rhs.InvoicingNumber)
      {
        this.InvoicingNumber = _rhs.InvoicingNumber;
        hasChanges = true;
      }
      
      if (this.RppsNumber != _rhs.RppsNumber)
      {
        this.RppsNumber = _rhs.RppsNumber;
        hasChanges = true;
      }
      
      if (this.StructureNumber != _rhs.StructureNumber)
      {
        this.StructureNumber = _rhs.StructureNumber;
        hasChanges = true;
      }
      
      // For the nullable fields, null is distinct from every value, so going from null to false is
      // a change.
      if (this.IsHadSsiad != _rhs.IsHadSsiad)
      {
        this.IsHadSsiad = _rhs.IsHadSsiad;
        hasChanges = true;
      }
      
      if (this.HadInvoicingMode != _rhs.HadInvoicingMode)
      {
        this.HadInvoicingMode = _rhs.HadInvoicingMode;
        hasChanges = true;
      }
      
      if (this.HadInvoicingFullCount != _rhs.HadInvoicingFullCount)
      {
        this.HadInvoicingFullCount = _rhs.HadInvoicingFullCount;
        hasChanges = true;
      }
      
      if (this.HadInvoicingHalfCount != _rhs.HadInvoicingHalfCount)
      {
        this.HadInvoicingHalfCount = _rhs.HadInvoicingHalfCount;
        hasChanges = true;
      }
      
      if (this.IsInactive != _rhs.IsInactive)
      {
        this.IsInactive = _rhs.IsInactive;
        hasChanges = true;
      }
      
      if (this.Account != _rhs.Account)
      {
        this.Account = _rhs.Account;
        hasChanges = true;
      }
      

      // These assignments share _rhs's collection and Locality instances rather than copying their
      // contents, so later edits through either object are visible through both.
      if (_includeNavigationProperties)
      {
        hasChanges = true;
        this.Invoices = _rhs.Invoices;
        this.Locality = _rhs.Locality;
        this.Patients = _rhs.Patients;
        this.Prescriptions = _rhs.Prescriptions;
        this.Dsis = _rhs.Dsis;
        this.AccountancyWritings = _rhs.AccountancyWritings;
        this.AccountancyWritingGuides = _rhs.AccountancyWritingGuides;
      }

      return hasChanges;
    }

    /// <summary>
    /// Performs a three-way merge of the business fields: _historycalEntity is the common starting
    /// point, _updatedEntity the incoming version and _editedEntity the local one. For each field,
    /// the edited value is kept only when it differs from the starting point and the incoming value
    /// does not. In every other case, including when both sides changed, the incoming value wins.
    /// The identity and stamp fields are not merged in this override.
    /// </summary>
    protected override void Merge(Prescriber _historycalEntity, Prescriber _updatedEntity, Prescriber _editedEntity)
    {
      base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

      // Example: starting point "Anne", edited "Ann" and incoming "Anne" give "Ann". If the
      // incoming value were "Annie", the conflict resolves to "Annie". If the edit left "Anne"
      // unchanged, the incoming value is taken whatever it is.
      if (_historycalEntity.FirstName != _editedEntity.FirstName)
      {
        if (_historycalEntity.FirstName == _updatedEntity.FirstName)
          this.FirstName = _editedEntity.FirstName;
        else
          this.FirstName = _updatedEntity.FirstName;
      } else
        this.FirstName = _updatedEntity.FirstName;
      
      if (_historycalEntity.LastName != _editedEntity.LastName)
      {
        if (_historycalEntity.LastName == _updatedEntity.LastName)
          this.LastName = _editedEntity.LastName;
        else
          this.LastName = _updatedEntity.LastName;
      } else
        this.LastName = _updatedEntity.LastName;
      
      if (_historycalEntity.Address1 != _editedEntity.Address1)
      {
        if (_historycalEntity.Address1 == _updatedEntity.Address1)
          this.Address1 = _editedEntity.Address1;
        else
          this.Address1 = _updatedEntity.Address1;
      } else
        this.Address1 = _updatedEntity.Address1;
      
      if (_historycalEntity.Address2 != _editedEntity.Address2)
      {
        if (_historycalEntity.Address2 == _updatedEntity.Address2)
          this.Address2 = _editedEntity.Address2;
        else
          this.Address2 = _updatedEntity.Address2;
      } else
        this.Address2 = _updatedEntity.Address2;
      
      // LocalityId is merged like the other fields, but the Locality reference itself is not
      // updated here.
      if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
      {
        if (_historycalEntity.LocalityId == _updatedEntity.LocalityId)
          this.LocalityId = _editedEntity.LocalityId;
        else
          this.LocalityId = _updatedEntity.LocalityId;
      } else
        this.LocalityId = _updatedEntity.LocalityId;
      
      if (_historycalEntity.OfficeName != _editedEntity.OfficeName)
      {
        if (_historycalEntity.OfficeName == _updatedEntity.OfficeName)
          this.OfficeName = _editedEntity.OfficeName;
        else
          this.OfficeName = _updatedEntity.OfficeName;
      } else
        this.OfficeName = _updatedEntity.OfficeName;
      
      if (_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber)
      {
        if (_historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber)
          this.PhoneNumber = _editedEntity.PhoneNumber;
        else
          this.PhoneNumber = _updatedEntity.PhoneNumber;
      } else
        this.PhoneNumber = _updatedEntity.PhoneNumber;
      
      if (_historycalEntity.FaxNumber != _editedEntity.FaxNumber)
      {
        if (_historycalEntity.FaxNumber == _updatedEntity.FaxNumber)
          this.FaxNumber = _editedEntity.FaxNumber;
        else
          this.FaxNumber = _updatedEntity.FaxNumber;
      } else
        this.FaxNumber = _updatedEntity.FaxNumber;
      
      if (_historycalEntity.CellNumber != _editedEntity.CellNumber)
      {
        if (_historycalEntity.CellNumber == _updatedEntity.CellNumber)
          this.CellNumber = _editedEntity.CellNumber;
        else
          this.CellNumber = _updatedEntity.CellNumber;
      } else
        this.CellNumber = _updatedEntity.CellNumber;
      
      if (_historycalEntity.Email != _editedEntity.Email)
      {
        if (_historycalEntity.Email == _updatedEntity.Email)
          this.Email = _editedEntity.Email;
        else
          this.Email = _updatedEntity.Email;
      } else
        this.Email = _updatedEntity.Email;
      
      if (_historycalEntity.PersonalNumber != _editedEntity.PersonalNumber)
      {
        if (_historycalEntity.PersonalNumber == _updatedEntity.PersonalNumber)
          this.PersonalNumber = _editedEntity.PersonalNumber;
        else
          this.PersonalNumber = _updatedEntity.PersonalNumber;
      } else
        this.PersonalNumber = _updatedEntity.PersonalNumber;
      
      if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
      {
        if (_historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode)
          this.SpecialityCode = _editedEntity.SpecialityCode;
        else
          this.SpecialityCode = _updatedEntity.SpecialityCode;
      } else
        this.SpecialityCode = _updatedEntity.SpecialityCode;
      
      if (_historycalEntity.PracticeMode != _editedEntity.PracticeMode)
      {
        if (_historycalEntity.PracticeMode == _updatedEntity.PracticeMode)
          this.PracticeMode = _editedEntity.PracticeMode;
        else
          this.PracticeMode = _updatedEntity.PracticeMode;
      } else
        this.PracticeMode = _updatedEntity.PracticeMode;
      
      if (_historycalEntity.InvoicingNumber != _editedEntity.InvoicingNumber)
      {
        if (_historycalEntity.InvoicingNumber == _updatedEntity.InvoicingNumber)
          this.InvoicingNumber = _editedEntity.InvoicingNumber;
        else
          this.InvoicingNumber = _updatedEntity.InvoicingNumber;
      } else
        this.InvoicingNumber = _updatedEntity.InvoicingNumber;
      
      if (_historycalEntity.RppsNumber != _editedEntity.RppsNumber)
      {
        if (_historycalEntity.RppsNumber == _updatedEntity.RppsNumber)
          this.RppsNumber = _editedEntity.RppsNumber;
        else
          this.RppsNumber = _updatedEntity.RppsNumber;
      } else
        this.RppsNumber = _updatedEntity.RppsNumber;
      
      if (_historycalEntity.StructureNumber != _editedEntity.StructureNumber)
      {
        if (_historycalEntity.StructureNumber == _updatedEntity.StructureNumber)
          this.StructureNumber = _editedEntity.StructureNumber;
        else
          this.StructureNumber = _updatedEntity.StructureNumber;
      } else
        this.StructureNumber = _updatedEntity.StructureNumber;
      
      if (_historycalEntity.IsHadSsiad != _editedEntity.IsHadSsiad)
      {
        if (_historycalEntity.IsHadSsiad == _updatedEntity.IsHadSsiad)
          this.IsHadSsiad = _editedEntity.IsHadSsiad;
        else
          this.IsHadSsiad = _updatedEntity.IsHadSsiad;
      } else
        this.IsHadSsiad = _updatedEntity.IsHadSsiad;
      
      if (_historycalEntity.HadInvoicingMode != _editedEntity.HadInvoicingMode)
      {
        if (_historycalEntity.HadInvoicingMode == _updatedEntity.HadInvoicingMode)
          this.HadInvoicingMode = _editedEntity.HadInvoicingMode;
        else
          this.HadInvoicingMode = _updatedEntity.HadInvoicingMode;
      } else
        this.HadInvoicingMode = _updatedEntity.HadInvoicingMode;
      
      if (_historycalEntity.HadInvoicingFullCount != _editedEntity.HadInvoicingFullCount)
      {
        if (_historycalEntity.HadInvoicingFullCount == _updatedEntity.HadInvoicingFullCount)
          this.HadInvoicingFullCount = _editedEntity.HadInvoicingFullCount;
        else
          this.HadInvoicingFullCount = _updatedEntity.HadInvoicingFullCount;
      } else
        this.HadInvoicingFullCount = _updatedEntity.HadInvoicingFullCount;
      
      if (_historycalEntity.HadInvoicingHalfCount != _editedEntity.HadInvoicingHalfCount)
      {
        if (_historycalEntity.HadInvoicingHalfCount == _updatedEntity.HadInvoicingHalfCount)
          this.HadInvoicingHalfCount = _editedEntity.HadInvoicingHalfCount;
        else
          this.HadInvoicingHalfCount = _updatedEntity.HadInvoicingHalfCount;
      } else
        this.HadInvoicingHalfCount = _updatedEntity.HadInvoicingHalfCount;
      
      if (_historycalEntity.IsInactive != _editedEntity.IsInactive)
      {
        if (_historycalEntity.IsInactive == _updatedEntity.IsInactive)
          this.IsInactive = _editedEntity.IsInactive;
        else
          this.IsInactive = _updatedEntity.IsInactive;
      } else
        this.IsInactive = _updatedEntity.IsInactive;
      
      if (_historycalEntity.Account != _editedEntity.Account)
      {
        if (_historycalEntity.Account == _updatedEntity.Account)
          this.Account = _editedEntity.Account;
        else
          this.Account = _updatedEntity.Account;
      } else
        this.Account = _updatedEntity.Account;
    }

		/// <summary>
		/// Returns false at the first field that differs, after the base comparison has passed. It
		/// checks the same fields as InitWith but is stricter in two places: an empty user stamp
		/// counts as a difference, and timestamp bytes always count whenever medical properties are
		/// included. Navigation collections and Locality are not compared.
		/// </summary>
		public override bool IsSame(Prescriber _rhs, bool _includeMedicalProperties)
    {
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;
      // Identity and stamp fields take part only when _includeMedicalProperties is set, matching
      // InitWith.
      if (_includeMedicalProperties)
      {
				if (this.PrescriberId != _rhs.PrescriberId)
					return false;
      
				// A null timestamp on exactly one side counts as different. Two null timestamps
				// are equal, and two arrays are equal when their bytes match in order.
				if ((this.PrescriberTs == null && _rhs.PrescriberTs != null) || (this.PrescriberTs != null && _rhs.PrescriberTs == null))
					return false;
      
				if (this.PrescriberTs != null && _rhs.PrescriberTs != null)
				{
					if (!this.PrescriberTs.SequenceEqual(_rhs.PrescriberTs))
						return false;
				}
      
				if (this.PrescriberUs != _rhs.PrescriberUs)
					return false;
      
				// Uses the same millisecond stripping as InitWith, so dates that differ only in
				// the millisecond component count as the same.
				if (this.PrescriberDt.AddMilliseconds(-this.PrescriberDt.Millisecond) != _rhs.PrescriberDt.AddMilliseconds(-_rhs.PrescriberDt.Millisecond))
					return false;
      
      }

			// The business fields are compared in the same order in which InitWith copies them,
			// using the same string value equality.
			if (this.FirstName != _rhs.FirstName)
				return false;

			if (this.LastName != _rhs.LastName)
				return false;

			if (this.Address1 != _rhs.Address1)
				return false;

			if (this.Address2 != _rhs.Address2)
				return false;

			if (this.LocalityId != _rhs.LocalityId)
				return false;

			if (this.OfficeName != _rhs.OfficeName)
				return false;

			if (this.PhoneNumber != _rhs.PhoneNumber)
				return false;

			if (this.FaxNumber != _rhs.FaxNumber)
				return false;

			if (this.CellNumber != _rhs.CellNumber)
				return false;

			if (this.Email != _rhs.Email)
				return false;

			if (this.PersonalNumber != _rhs.PersonalNumber)
				return false;

			if (this.SpecialityCode != _rhs.SpecialityCode)
				return false;

			if (this.PracticeMode != _rhs.PracticeMode)
				return false;

			if (this.InvoicingNumber != _rhs.InvoicingNumber)
				return false;

			if (this.RppsNumber != _rhs.RppsNumber)
				return false;

			if (this.StructureNumber != _rhs.StructureNumber)
				return false;

			if (this.IsHadSsiad != _rhs.IsHadSsiad)
				return false;

			if (this.HadInvoicingMode != _rhs.HadInvoicingMode)
				return false;

			if (this.HadInvoicingFullCount != _rhs.HadInvoicingFullCount)
				return false;

			if (this.HadInvoicingHalfCount != _rhs.HadInvoicingHalfCount)
				return false;

			if (this.IsInactive != _rhs.IsInactive)
				return false;

			if (this.Account != _rhs.Account)
				return false;

			return true;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// This is the stored identity column. Id below exposes it to base-class code and is marked
    /// Ignore, so SQLite does not map it as a second column.
    /// </summary>
    public Guid PrescriberId { get; set; }
    [IgnoreAttribute]
    public override Guid Id
    {
      get { return this.PrescriberId; }
      set { this.PrescriberId = value; }
    }
    
    /// <summary>
    /// Holds the row-version bytes, which are compared by content, not by reference, throughout
    /// this class.
    /// </summary>
    public Byte[] PrescriberTs { get; set; }
    [IgnoreAttribute]
    public override Byte[] TimeStampDatas
    {
      get { return this.PrescriberTs; }
      set { this.PrescriberTs = value; }
    }
    
    /// <summary>
    /// The user stamp is never overwritten by Guid.Empty in InitWith, but IsSame treats Guid.Empty
    /// as an ordinary value.
    /// </summary>
    public Guid PrescriberUs { get; set; }
    [IgnoreAttribute]
    public override Guid UserStamp
    {
      get { return this.PrescriberUs; }
      set { this.PrescriberUs = value; }
    }
    
    /// <summary>
    /// PrescriberDt is compared with its milliseconds stripped in both InitWith and IsSame.
    /// </summary>
    public DateTime PrescriberDt { get; set; }
    [IgnoreAttribute]
    public override DateTime TimeStamp
    {
      get { return this.PrescriberDt; }
      set { this.PrescriberDt = value; }
    }

		/// <summary>
		/// ConvertEmptyStringToNull = false keeps empty strings as empty rather than null when data
		/// annotations are applied. This matters because the change checks in this class treat null
		/// and empty as different.
		/// </summary>
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string FirstName { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string LastName { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string Address1 { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string Address2 { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string OfficeName { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string PhoneNumber { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string FaxNumber { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string CellNumber { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string Email { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string PersonalNumber { get; set; }
    
    public eSpecialityCode SpecialityCode { get; set; }
    
    public ePracticeMode PracticeMode { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string InvoicingNumber { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string RppsNumber { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string StructureNumber { get; set; }
    
    /// <summary>
    /// These four fields may be null, and InitWith, Merge and IsSame each compare null as a value
    /// of its own.
    /// </summary>
    public bool? IsHadSsiad { get; set; }
    
    public eHadSsiadInvoicingMode? HadInvoicingMode { get; set; }
    
    public byte? HadInvoicingFullCount { get; set; }
    
    public byte? HadInvoicingHalfCount { get; set; }
    
    public bool IsInactive { get; set; }
    
		[DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
    public string Account { get; set; }

    /// <summary>
    /// Fixed to Prescriber for every instance and not stored as a column.
    /// </summary>
    [IgnoreAttribute]
    public override eMedicalType MedicalType
    {
      get {return eMedicalType.Prescriber;}
    }

    /// <summary>
    /// Always false for this entity, computed and not stored.
    /// </summary>
    [IgnoreAttribute]
    public override bool ContainsHealthData
    {
      get {return false;}
    }

		/// <summary>
		/// Gives the last name, then the first name, each passed through Proper and separated by
		/// one space.
		/// </summary>
		public string FullName
		{
			get
			{
				return string.Format("{0} {1}", this.LastName.Proper(), this.FirstName.Proper());
			}
		}

		public string FullNameWithFirstNameFirst
		{
			get
			{
				return string.Format("{0} {1}", this.FirstName.Proper(), this.LastName.Proper());
			}
		}

		#endregion

		#region Navigation Properties

    /// <summary>
    /// The navigation collections are not stored in the Prescriber table. Because their setters are
    /// private, they are replaced only by the constructor or by InitWith.
    /// </summary>
    [IgnoreAttribute]
		public ICollection<Invoice> Invoices { get; private set; }

    [IgnoreAttribute]
		public ICollection<Patient> Patients { get; private set; }

    [IgnoreAttribute]
		public ICollection<Prescription> Prescriptions { get; private set; }

    [IgnoreAttribute]
		public ICollection<Dsi> Dsis { get; private set; }

    [IgnoreAttribute]
		public ICollection<AccountancyWriting> AccountancyWritings { get; private set; }

    [IgnoreAttribute]
		public ICollection<AccountancyWritingGuide> AccountancyWritingGuides { get; private set; }

    /// <summary>
    /// Hands the six collections to the base class as a single sequence of IStructuredEntity
    /// sequences, which relies on IEnumerable&lt;T&gt; covariance. Locality is not listed because
    /// it is a single reference, handled by NavigationProperties.
    /// </summary>
    protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
    {
      get
      {
        // A new array is built on every read, so each caller sees whichever collection instances
        // are current at that moment; the collections themselves are live, not copies.
        return new IEnumerable<IStructuredEntity>[]
        {
          this.Invoices,
          this.Patients,
          this.Prescriptions,
          this.Dsis,
          this.AccountancyWritings,
          this.AccountancyWritingGuides,
        };
      }
    }

    protected override IEnumerable<NavigationProperty> NavigationProperties
    {
      get
      {
        // Describes the Locality link with three delegates. The first casts a resolved entity to
        // Locality and stores it, the second reads the current reference, and the third writes a
        // key into LocalityId. The cast throws if the entity given is not a Locality.
        return new NavigationProperty[]
        {
          new NavigationProperty(e => this.Locality = (Locality)e, () => this.Locality, id => this.LocalityId = id)
        };
      }
    }

		#endregion
  }
}
