/*
 * Maps one row of the FiscalYearAccount SQLite table, tying a fiscal year to an account and
 * holding a tax return box line or code plus bank domiciliation, IBAN and BIC text, next to the
 * AccountEntitled value from its base. The base entity code reaches the row's key, timestamp
 * bytes, user stamp and date through the overridden Id, TimeStampDatas, UserStamp and TimeStamp
 * properties. InitWith copies another instance into this one and reports whether anything changed,
 * Merge settles a three-way edit field by field, and IsSame compares two instances. All three call
 * the base version first and then handle the same scalar fields in the same order. The Account and
 * FiscalYear references and the three child collections reach the base class through
 * NavigationCollections and NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using SQLite;
using SQL = SQLite;
using Selvolia.Medical.WebApp.Core.Portable;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// [Table] names the SQLite table; the properties marked [Ignore] are left out of the column
	/// mapping, so the unmarked ones under local Fields are the columns this class adds.
	/// </summary>
	[Table("FiscalYearAccount")]
	public class FiscalYearAccount : AlbusAirMobileWithAccountEntitled<FiscalYearAccount>
	{
        /// <summary>
        /// Id, TimeStamp, TimeStampDatas and UserStamp read and write the prefixed local fields, so
        /// both names share one storage; [Ignore] stops them from becoming duplicate columns.
        /// </summary>
        [Ignore]
		public override Guid Id { get { return this.FiscalYearAccountId; } set { this.FiscalYearAccountId = value;  } }

        [Ignore]
        public override DateTime TimeStamp { get { return this.FiscalYearAccountDt; } set { this.FiscalYearAccountDt = value; } }

        [Ignore]
        public override byte[] TimeStampDatas { get { return this.FiscalYearAccountTs; } set { this.FiscalYearAccountTs = value; } }
        
        [Ignore]
        public override System.Guid UserStamp { get { return this.FiscalYearAccountUs; } set { this.FiscalYearAccountUs = value; } }

        /// <summary>
        /// Fixed answers: this type reports that it holds no health data and identifies itself as
        /// eMedicalType.FiscalYearAccount.
        /// </summary>
        [Ignore]
        public override Boolean ContainsHealthData { get { return false; } }

        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.FiscalYearAccount; } }

		#region Constructors
        /// <summary>
        /// Starts the three child collections as empty HashSets so code can add to them without
        /// null checks; Account and FiscalYear stay null.
        /// </summary>
        public FiscalYearAccount()
        {
			this.AccountancyWritingLines = new HashSet<AccountancyWritingLine>();
			this.BankAccountStatements = new HashSet<BankAccountStatement>();
			this.AccountancyWritingLineGuides = new HashSet<AccountancyWritingLineGuide>();
        }

        /// <summary>
        /// Copies the key, stamps and scalar fields from _rhs but not the Account or FiscalYear
        /// references; the collections stay the empty sets made by this().
        /// </summary>
        public FiscalYearAccount(FiscalYearAccount _rhs):this()
        {
        	this.FiscalYearAccountId = _rhs.FiscalYearAccountId;
        	// this() leaves FiscalYearAccountTs null, so this branch takes any non-null source
        	// array and the else branch cannot run; a null source leaves it null. The array
        	// reference is shared with _rhs, not cloned.
        	if (this.FiscalYearAccountTs == null && _rhs.FiscalYearAccountTs != null || this.FiscalYearAccountTs != null && _rhs.FiscalYearAccountTs == null)
        	{
        	    this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
        	}
        	else if (_rhs.FiscalYearAccountTs != null && this.FiscalYearAccountTs != null && !this.FiscalYearAccountTs.SequenceEqual(_rhs.FiscalYearAccountTs))
        	{
			    this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
        	}
        	this.FiscalYearAccountUs = _rhs.FiscalYearAccountUs;
        	this.FiscalYearAccountDt = _rhs.FiscalYearAccountDt;
        	this.FiscalYearId = _rhs.FiscalYearId;
        	this.AccountId = _rhs.AccountId;
        	this.AccountEntitled = _rhs.AccountEntitled;
        	this.AccountTaxReturnBoxLineOrCode = _rhs.AccountTaxReturnBoxLineOrCode;
        	this.BankAccountDomiciliation = _rhs.BankAccountDomiciliation;
        	this.BankAccountIBAN = _rhs.BankAccountIBAN;
        	this.BankAccountBIC = _rhs.BankAccountBIC;
        }
		#endregion Constructors

		/// <summary>
		/// Copies _rhs into this instance and returns true when anything changed; the result of
		/// base.InitWith seeds the flag, so changes made there count too.
		/// </summary>
		protected override bool InitWith(FiscalYearAccount _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // Key and stamp fields are synchronised only when the caller asks for medical
            // properties.
            if (_includeMedicalProperties)
            {
                if (this.FiscalYearAccountId != _rhs.FiscalYearAccountId)
                {
                    this.FiscalYearAccountId = _rhs.FiscalYearAccountId;
                    hasChanged = true;
                }

                // Timestamp bytes are compared by content; a differing array is always taken, but
                // it sets hasChanged only when _includeTimeStampChanges is true.
                if (this.FiscalYearAccountTs == null && _rhs.FiscalYearAccountTs != null || this.FiscalYearAccountTs != null && _rhs.FiscalYearAccountTs == null)
                {
                    this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.FiscalYearAccountTs != null && this.FiscalYearAccountTs != null && !this.FiscalYearAccountTs.SequenceEqual(_rhs.FiscalYearAccountTs))
                {
                    this.FiscalYearAccountTs = _rhs.FiscalYearAccountTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An empty user stamp in _rhs never overwrites the one held here, although IsSame
                // still treats the two as different.
                if (this.FiscalYearAccountUs != _rhs.FiscalYearAccountUs && _rhs.FiscalYearAccountUs != System.Guid.Empty)
                {
                    this.FiscalYearAccountUs = _rhs.FiscalYearAccountUs;
                    hasChanged = true;
                }
                // Dates are compared with their millisecond component removed, so 10:00:05.120 and
                // 10:00:05.870 count as equal and the stored value is kept.
                if (this.FiscalYearAccountDt.AddMilliseconds(-this.FiscalYearAccountDt.Millisecond) != _rhs.FiscalYearAccountDt.AddMilliseconds(-_rhs.FiscalYearAccountDt.Millisecond))
                {
                    this.FiscalYearAccountDt = _rhs.FiscalYearAccountDt;
                    hasChanged = true;
                }
            }
            // These scalar fields are synchronised whatever the flags; the string fields use value
            // equality, and "" differs from null.
            if (this.FiscalYearId != _rhs.FiscalYearId)
            {
                this.FiscalYearId = _rhs.FiscalYearId;
            	hasChanged = true;
            }
            if (this.AccountId != _rhs.AccountId)
            {
                this.AccountId = _rhs.AccountId;
            	hasChanged = true;
            }
            if (this.AccountEntitled != _rhs.AccountEntitled)
            {
                this.AccountEntitled = _rhs.AccountEntitled;
            	hasChanged = true;
            }
            if (this.AccountTaxReturnBoxLineOrCode != _rhs.AccountTaxReturnBoxLineOrCode)
            {
                this.AccountTaxReturnBoxLineOrCode = _rhs.AccountTaxReturnBoxLineOrCode;
            	hasChanged = true;
            }
            if (this.BankAccountDomiciliation != _rhs.BankAccountDomiciliation)
            {
                this.BankAccountDomiciliation = _rhs.BankAccountDomiciliation;
            	hasChanged = true;
            }
            if (this.BankAccountIBAN != _rhs.BankAccountIBAN)
            {
                this.BankAccountIBAN = _rhs.BankAccountIBAN;
            	hasChanged = true;
            }
            if (this.BankAccountBIC != _rhs.BankAccountBIC)
            {
                this.BankAccountBIC = _rhs.BankAccountBIC;
            	hasChanged = true;
            }
            // References and collection instances are taken from _rhs as they are, so both objects
            // then share the same collections; hasChanged is set to true without any comparison.
            if(_includeNavigationProperties)
            {
	            hasChanged = true;
                this.Account = _rhs.Account;
	            this.AccountancyWritingLines = _rhs.AccountancyWritingLines;
                this.FiscalYear = _rhs.FiscalYear;
	            this.BankAccountStatements = _rhs.BankAccountStatements;
	            this.AccountancyWritingLineGuides = _rhs.AccountancyWritingLineGuides;
			}
            return hasChanged;
        }

		/// <summary>
		/// Three-way merge written into this: _historycalEntity is the common starting version,
		/// _updatedEntity the other side's version and _editedEntity the local edit.
		/// </summary>
		protected override void Merge(FiscalYearAccount _historycalEntity, FiscalYearAccount _updatedEntity, FiscalYearAccount _editedEntity)
        {
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // The edited value wins only when the edit changed the field and the update did not;
            // in every other case, including both having changed it, the updated value is taken.
            // Example: historical X, updated X, edited Y gives Y; historical X, updated Z, edited
            // Y gives Z.
            if (_historycalEntity.FiscalYearId != _editedEntity.FiscalYearId)
            {
                if (_historycalEntity.FiscalYearId == _updatedEntity.FiscalYearId) this.FiscalYearId = _editedEntity.FiscalYearId;
                else this.FiscalYearId = _updatedEntity.FiscalYearId;
            }
            else this.FiscalYearId = _updatedEntity.FiscalYearId;
            if (_historycalEntity.AccountId != _editedEntity.AccountId)
            {
                if (_historycalEntity.AccountId == _updatedEntity.AccountId) this.AccountId = _editedEntity.AccountId;
                else this.AccountId = _updatedEntity.AccountId;
            }
            else this.AccountId = _updatedEntity.AccountId;
            if (_historycalEntity.AccountEntitled != _editedEntity.AccountEntitled)
            {
                if (_historycalEntity.AccountEntitled == _updatedEntity.AccountEntitled) this.AccountEntitled = _editedEntity.AccountEntitled;
                else this.AccountEntitled = _updatedEntity.AccountEntitled;
            }
            else this.AccountEntitled = _updatedEntity.AccountEntitled;
            if (_historycalEntity.AccountTaxReturnBoxLineOrCode != _editedEntity.AccountTaxReturnBoxLineOrCode)
            {
                if (_historycalEntity.AccountTaxReturnBoxLineOrCode == _updatedEntity.AccountTaxReturnBoxLineOrCode) this.AccountTaxReturnBoxLineOrCode = _editedEntity.AccountTaxReturnBoxLineOrCode;
                else this.AccountTaxReturnBoxLineOrCode = _updatedEntity.AccountTaxReturnBoxLineOrCode;
            }
            else this.AccountTaxReturnBoxLineOrCode = _updatedEntity.AccountTaxReturnBoxLineOrCode;
            if (_historycalEntity.BankAccountDomiciliation != _editedEntity.BankAccountDomiciliation)
            {
                if (_historycalEntity.BankAccountDomiciliation == _updatedEntity.BankAccountDomiciliation) this.BankAccountDomiciliation = _editedEntity.BankAccountDomiciliation;
                else this.BankAccountDomiciliation = _updatedEntity.BankAccountDomiciliation;
            }
            else this.BankAccountDomiciliation = _updatedEntity.BankAccountDomiciliation;
            if (_historycalEntity.BankAccountIBAN != _editedEntity.BankAccountIBAN)
            {
                if (_historycalEntity.BankAccountIBAN == _updatedEntity.BankAccountIBAN) this.BankAccountIBAN = _editedEntity.BankAccountIBAN;
                else this.BankAccountIBAN = _updatedEntity.BankAccountIBAN;
            }
            else this.BankAccountIBAN = _updatedEntity.BankAccountIBAN;
            if (_historycalEntity.BankAccountBIC != _editedEntity.BankAccountBIC)
            {
                if (_historycalEntity.BankAccountBIC == _updatedEntity.BankAccountBIC) this.BankAccountBIC = _editedEntity.BankAccountBIC;
                else this.BankAccountBIC = _updatedEntity.BankAccountBIC;
            }
            else this.BankAccountBIC = _updatedEntity.BankAccountBIC;
        }

        #region IsSame
        /// <summary>
        /// Returns false at the first field that differs, after the base comparison; navigation
        /// references and collections are not compared.
        /// </summary>
        public override Boolean IsSame(FiscalYearAccount _rhs, Boolean _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
		    if(_includeMedicalProperties)
            {
                if (this.FiscalYearAccountId != _rhs.FiscalYearAccountId) return false;
	        	// Null on exactly one side, or arrays with different bytes, count as a difference;
	        	// two nulls count as equal.
	        	if (this.FiscalYearAccountTs == null && _rhs.FiscalYearAccountTs != null || this.FiscalYearAccountTs != null && _rhs.FiscalYearAccountTs == null || this.FiscalYearAccountTs != null && _rhs.FiscalYearAccountTs != null && !this.FiscalYearAccountTs.SequenceEqual(_rhs.FiscalYearAccountTs)) return false;
	            if (this.FiscalYearAccountUs != _rhs.FiscalYearAccountUs) return false;
                if (this.FiscalYearAccountDt.AddMilliseconds(-this.FiscalYearAccountDt.Millisecond) != _rhs.FiscalYearAccountDt.AddMilliseconds(-_rhs.FiscalYearAccountDt.Millisecond)) return false;
			}
            if (this.FiscalYearId != _rhs.FiscalYearId) return false;
            if (this.AccountId != _rhs.AccountId) return false;
            if (this.AccountEntitled != _rhs.AccountEntitled) return false;
            if (this.AccountTaxReturnBoxLineOrCode != _rhs.AccountTaxReturnBoxLineOrCode) return false;
            if (this.BankAccountDomiciliation != _rhs.BankAccountDomiciliation) return false;
            if (this.BankAccountIBAN != _rhs.BankAccountIBAN) return false;
            if (this.BankAccountBIC != _rhs.BankAccountBIC) return false;
            return true;
} 
        #endregion IsSame

		#region local Fields
		/// <summary>
		/// Primary key value, also reached through Id.
		/// </summary>
		public System.Guid FiscalYearAccountId { get; set; }
	
		/// <summary>
		/// Timestamp bytes, also reached through TimeStampDatas; InitWith and IsSame compare them
		/// by content, not by reference.
		/// </summary>
		public byte[] FiscalYearAccountTs { get; set; }
	
		public System.Guid FiscalYearAccountUs { get; set; }

		public DateTime FiscalYearAccountDt { get; set; }
	
        /// <summary>
        /// Foreign key, also set through the FiscalYear entry in NavigationProperties.
        /// </summary>
        public System.Guid FiscalYearId { get; set; }
	
        /// <summary>
        /// Foreign key, also set through the Account entry in NavigationProperties.
        /// </summary>
        public System.Guid AccountId { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty string as "" instead of null when the
        /// value is bound, and the comparisons in this class treat "" and null as different.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public String AccountTaxReturnBoxLineOrCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public String BankAccountDomiciliation { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public String BankAccountIBAN { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public String BankAccountBIC { get; set; }
        #endregion local Fields

		#region Navigation Properties
        [Ignore]
		public Account Account { get; set; }
		#region Collections

        /// <summary>
        /// Private setter: only the constructor and InitWith replace the collection instance, and
        /// other code changes its contents.
        /// </summary>
        [Ignore]
		public ICollection<AccountancyWritingLine> AccountancyWritingLines { get; private set; }
		
        [Ignore]
		public FiscalYear FiscalYear { get; set; }
		
        [Ignore]
		public ICollection<BankAccountStatement> BankAccountStatements { get; private set; }
		
        [Ignore]
		public ICollection<AccountancyWritingLineGuide> AccountancyWritingLineGuides { get; private set; }
		#endregion Collections

        #region NavigationHelpers
        /// <summary>
        /// Gives the base class the three child collections as IStructuredEntity sequences,
        /// building a new array on each read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] 
                {
					this.AccountancyWritingLines, 
					this.BankAccountStatements, 
					this.AccountancyWritingLineGuides, 
                };
            }
        }
        /// <summary>
        /// Each entry pairs a setter, a getter and a foreign-key setter for one reference, so base
        /// code can assign the entity and its id together; the setter casts, so an entity of the
        /// wrong type throws InvalidCastException.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[] 
                {
                    new NavigationProperty(e => this.Account = (Account)e, () => this.Account, id => this.AccountId = id),
                    new NavigationProperty(e => this.FiscalYear = (FiscalYear)e, () => this.FiscalYear, id => this.FiscalYearId = id),
                };
            }
        }
        #endregion NavigationHelpers
		#endregion Navigation Properties
	}
}
