namespace Selvolia.Medical.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Selvolia.Data.Entity;
    using System.ComponentModel.DataAnnotations;
	using SQLite;
    
	[TableAttribute("AccountancyWriting")]
	public class AccountancyWriting : AlbusAirMobileObject<AccountancyWriting>
	{
		public AccountancyWriting ()
		{
			InternalTransferSourceAccountancyWritings = new HashSet<AccountancyWriting> ();
			AccountancyWritingLines = new HashSet<AccountancyWritingLine> ();
			NextFiscalYearAccountancyWritingLines = new HashSet<AccountancyWritingLine> ();
			OutputAssets = new HashSet<Asset> ();
			SaleAssets = new HashSet<Asset> ();
			AssetDepreciations = new HashSet<AssetDepreciation> ();
		}

        /// <summary>
        /// Copy constructor.
        /// </summary>
		public AccountancyWriting (AccountancyWriting _rhs) : this ()
		{
			this.AccountancyWritingId = _rhs.AccountancyWritingId; 
			if ((this.AccountancyWritingTs == null && _rhs.AccountancyWritingTs != null)
				|| (this.AccountancyWritingTs != null && _rhs.AccountancyWritingTs == null))
			    this.AccountancyWritingTs = _rhs.AccountancyWritingTs; //Mettre ce test pour éviter les problèmes de comparaison de tableaux temporaires.
			else if (_rhs.AccountancyWritingTs != null && this.AccountancyWritingTs != null && 
				!_rhs.AccountancyWritingTs.SequenceEqual(this.AccountancyWritingTs)) //Mettre le test du SequenceEqual au dernier moment à cause du temps que ça prend.
				this.AccountancyWritingTs = _rhs.AccountancyWritingTs; 
			this.AccountancyWritingUs = _rhs.AccountancyWritingUs; 
			this.AccountancyWritingDt = _rhs.AccountancyWritingDt; 
			this.FiscalYearId = _rhs.FiscalYearId; 
			this.Number = _rhs.Number; 
			this.AccountancyWritingType = _rhs.AccountancyWritingType; 
			this.PayerType = _rhs.PayerType; 
			this.PayerAmoId = _rhs.PayerAmoId; 
			this.PayerAmcId = _rhs.PayerAmcId; 
			this.PayerPatientId = _rhs.PayerPatientId; 
			this.PayerPrescriberId = _rhs.PayerPrescriberId; 
			this.PayerName = _rhs.PayerName; 
			this.PaymentMode = _rhs.PaymentMode; 
			this.CheckReference = _rhs.CheckReference; 
			this.Voucher = _rhs.Voucher; 
			this.LockDate = _rhs.LockDate; 
			this.RevenueCreationHpId = _rhs.RevenueCreationHpId; 
			this.InternalTransferTargetAccountancyWritingId = _rhs.InternalTransferTargetAccountancyWritingId; 
		}
		
 		protected override bool InitWith(AccountancyWriting _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges ) 
		{
			bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if ( _includeMedicalProperties)
			{
		
				if (this.AccountancyWritingId != _rhs.AccountancyWritingId)
				{
					this.AccountancyWritingId = _rhs.AccountancyWritingId;
					changed = true;
				}
			
				if ((this.AccountancyWritingTs == null && _rhs.AccountancyWritingTs != null)
					|| (this.AccountancyWritingTs != null && _rhs.AccountancyWritingTs == null))
				{
				    this.AccountancyWritingTs = _rhs.AccountancyWritingTs;
                    changed |= _includeTimeStampChanges;
				}
				else if (_rhs.AccountancyWritingTs != null && this.AccountancyWritingTs != null &&
				!_rhs.AccountancyWritingTs.SequenceEqual(this.AccountancyWritingTs))
				{
				    this.AccountancyWritingTs = _rhs.AccountancyWritingTs;
                    changed |= _includeTimeStampChanges;
				}
			
				if (this.AccountancyWritingUs != _rhs.AccountancyWritingUs && _rhs.AccountancyWritingUs != Guid.Empty )
				{
					this.AccountancyWritingUs = _rhs.AccountancyWritingUs;
					changed = true;
				}
			
				if (this.AccountancyWritingDt.AddMilliseconds(- this.AccountancyWritingDt.Millisecond) != _rhs.AccountancyWritingDt.AddMilliseconds(- _rhs.AccountancyWritingDt.Millisecond)) // sqlite timestamp does not contains milliseconds.
				{
					this.AccountancyWritingDt = _rhs.AccountancyWritingDt;
					changed = true;
				}
			}
		
			if (this.FiscalYearId != _rhs.FiscalYearId)
			{
				this.FiscalYearId = _rhs.FiscalYearId;
				changed = true;
			}
			
			if (this.Number != _rhs.Number)
			{
				this.Number = _rhs.Number;
				changed = true;
			}
			
			if (this.AccountancyWritingType != _rhs.AccountancyWritingType)
			{
				this.AccountancyWritingType = _rhs.AccountancyWritingType;
				changed = true;
			}
			
			if (this.PayerType != _rhs.PayerType)
			{
				this.PayerType = _rhs.PayerType;
				changed = true;
			}
			
			if (this.PayerAmoId != _rhs.PayerAmoId)
			{
				this.PayerAmoId = _rhs.PayerAmoId;
				changed = true;
			}
			
			if (this.PayerAmcId != _rhs.PayerAmcId)
			{
				this.PayerAmcId = _rhs.PayerAmcId;
				changed = true;
			}
			
			if (this.PayerPatientId != _rhs.PayerPatientId)
			{
				this.PayerPatientId = _rhs.PayerPatientId;
				changed = true;
			}
			
			if (this.PayerPrescriberId != _rhs.PayerPrescriberId)
			{
				this.PayerPrescriberId = _rhs.PayerPrescriberId;
				changed = true;
			}
			
			if (this.PayerName != _rhs.PayerName)
			{
				this.PayerName = _rhs.PayerName;
				changed = true;
			}
			
			if (this.PaymentMode != _rhs.PaymentMode)
			{
				this.PaymentMode = _rhs.PaymentMode;
				changed = true;
			}
			
			if (this.CheckReference != _rhs.CheckReference)
			{
				this.CheckReference = _rhs.CheckReference;
				changed = true;
			}
			
			if (this.Voucher != _rhs.Voucher)
			{
				this.Voucher = _rhs.Voucher;
				changed = true;
			}
			
			if ((this.LockDate == null ? (DateTime?)null : this.LockDate.Value.AddMilliseconds(-this.LockDate.Value.Millisecond)) != (_rhs.LockDate == null ? (DateTime?)null : _rhs.LockDate.Value.AddMilliseconds(-_rhs.LockDate.Value.Millisecond)))// sqlite timestamp does not contains milliseconds.
			{
				this.LockDate = _rhs.LockDate;
				changed = true;
			}
			
			if (this.RevenueCreationHpId != _rhs.RevenueCreationHpId)
			{
				this.RevenueCreationHpId = _rhs.RevenueCreationHpId;
				changed = true;
			}
			
			if (this.InternalTransferTargetAccountancyWritingId != _rhs.InternalTransferTargetAccountancyWritingId)
			{
				this.InternalTransferTargetAccountancyWritingId = _rhs.InternalTransferTargetAccountancyWritingId;
				changed = true;
			}
			
			if ( _includeNavigationProperties)
			{
				changed = true; // Nav nd collecs cant be compared (screen to maintain)
				this.InternalTransferSourceAccountancyWritings = _rhs.InternalTransferSourceAccountancyWritings;
				this.InternalTransferTargetAccountancyWriting = _rhs.InternalTransferTargetAccountancyWriting;
				this.AccountancyWritingLines = _rhs.AccountancyWritingLines;
				this.NextFiscalYearAccountancyWritingLines = _rhs.NextFiscalYearAccountancyWritingLines;
				this.RevenueCreationHp = _rhs.RevenueCreationHp;
				this.OutputAssets = _rhs.OutputAssets;
				this.SaleAssets = _rhs.SaleAssets;
				this.AssetDepreciations = _rhs.AssetDepreciations;
			
				this.FiscalYear = _rhs.FiscalYear;
				
				this.PayerAmc = _rhs.PayerAmc;
				
				this.PayerAmo = _rhs.PayerAmo;
				
				this.PayerPatient = _rhs.PayerPatient;
				
				this.PayerPrescriber = _rhs.PayerPrescriber;
				
			}
			return changed;
		}
        
		protected override void Merge(
			AccountancyWriting _historycalEntity, 
			AccountancyWriting _updatedEntity, 
			AccountancyWriting _editedEntity)
		{
			base.Merge (_historycalEntity, _updatedEntity, _editedEntity);
			
			if (_historycalEntity.FiscalYearId != _editedEntity.FiscalYearId) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.FiscalYearId == _updatedEntity.FiscalYearId)
					this.FiscalYearId = _editedEntity.FiscalYearId;
				else
					this.FiscalYearId = _updatedEntity.FiscalYearId;
			}
			else // the current design did not change this property.
			{
				this.FiscalYearId = _updatedEntity.FiscalYearId;
			}
			if (_historycalEntity.Number != _editedEntity.Number) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.Number == _updatedEntity.Number)
					this.Number = _editedEntity.Number;
				else
					this.Number = _updatedEntity.Number;
			}
			else // the current design did not change this property.
			{
				this.Number = _updatedEntity.Number;
			}
			if (_historycalEntity.AccountancyWritingType != _editedEntity.AccountancyWritingType) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.AccountancyWritingType == _updatedEntity.AccountancyWritingType)
					this.AccountancyWritingType = _editedEntity.AccountancyWritingType;
				else
					this.AccountancyWritingType = _updatedEntity.AccountancyWritingType;
			}
			else // the current design did not change this property.
			{
				this.AccountancyWritingType = _updatedEntity.AccountancyWritingType;
			}
			if (_historycalEntity.PayerType != _editedEntity.PayerType) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.PayerType == _updatedEntity.PayerType)
					this.PayerType = _editedEntity.PayerType;
				else
					this.PayerType = _updatedEntity.PayerType;
			}
			else // the current design did not change this property.
			{
				this.PayerType = _updatedEntity.PayerType;
			}
			if (_historycalEntity.PayerAmoId != _editedEntity.PayerAmoId) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.PayerAmoId == _updatedEntity.PayerAmoId)
					this.PayerAmoId = _editedEntity.PayerAmoId;
				else
					this.PayerAmoId = _updatedEntity.PayerAmoId;
			}
			else // the current design did not change this property.
			{
				this.PayerAmoId = _updatedEntity.PayerAmoId;
			}
			if (_historycalEntity.PayerAmcId != _editedEntity.PayerAmcId) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.PayerAmcId == _updatedEntity.PayerAmcId)
					this.PayerAmcId = _editedEntity.PayerAmcId;
				else
					this.PayerAmcId = _updatedEntity.PayerAmcId;
			}
			else // the current design did not change this property.
			{
				this.PayerAmcId = _updatedEntity.PayerAmcId;
			}
			if (_historycalEntity.PayerPatientId != _editedEntity.PayerPatientId) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.PayerPatientId == _updatedEntity.PayerPatientId)
					this.PayerPatientId = _editedEntity.PayerPatientId;
				else
					this.PayerPatientId = _updatedEntity.PayerPatientId;
			}
			else // the current design did not change this property.
			{
				this.PayerPatientId = _updatedEntity.PayerPatientId;
			}
			if (_historycalEntity.PayerPrescriberId != _editedEntity.PayerPrescriberId) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.PayerPrescriberId == _updatedEntity.PayerPrescriberId)
					this.PayerPrescriberId = _editedEntity.PayerPrescriberId;
				else
					this.PayerPrescriberId = _updatedEntity.PayerPrescriberId;
			}
			else // the current design did not change this property.
			{
				this.PayerPrescriberId = _updatedEntity.PayerPrescriberId;
			}
			if (_historycalEntity.PayerName != _editedEntity.PayerName) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.PayerName == _updatedEntity.PayerName)
					this.PayerName = _editedEntity.PayerName;
				else
					this.PayerName = _updatedEntity.PayerName;
			}
			else // the current design did not change this property.
			{
				this.PayerName = _updatedEntity.PayerName;
			}
			if (_historycalEntity.PaymentMode != _editedEntity.PaymentMode) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.PaymentMode == _updatedEntity.PaymentMode)
					this.PaymentMode = _editedEntity.PaymentMode;
				else
					this.PaymentMode = _updatedEntity.PaymentMode;
			}
			else // the current design did not change this property.
			{
				this.PaymentMode = _updatedEntity.PaymentMode;
			}
			if (_historycalEntity.CheckReference != _editedEntity.CheckReference) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.CheckReference == _updatedEntity.CheckReference)
					this.CheckReference = _editedEntity.CheckReference;
				else
					this.CheckReference = _updatedEntity.CheckReference;
			}
			else // the current design did not change this property.
			{
				this.CheckReference = _updatedEntity.CheckReference;
			}
			if (_historycalEntity.Voucher != _editedEntity.Voucher) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.Voucher == _updatedEntity.Voucher)
					this.Voucher = _editedEntity.Voucher;
				else
					this.Voucher = _updatedEntity.Voucher;
			}
			else // the current design did not change this property.
			{
				this.Voucher = _updatedEntity.Voucher;
			}
			if (_historycalEntity.LockDate != _editedEntity.LockDate) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.LockDate == _updatedEntity.LockDate)
					this.LockDate = _editedEntity.LockDate;
				else
					this.LockDate = _updatedEntity.LockDate;
			}
			else // the current design did not change this property.
			{
				this.LockDate = _updatedEntity.LockDate;
			}
			if (_historycalEntity.RevenueCreationHpId != _editedEntity.RevenueCreationHpId) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.RevenueCreationHpId == _updatedEntity.RevenueCreationHpId)
					this.RevenueCreationHpId = _editedEntity.RevenueCreationHpId;
				else
					this.RevenueCreationHpId = _updatedEntity.RevenueCreationHpId;
			}
			else // the current design did not change this property.
			{
				this.RevenueCreationHpId = _updatedEntity.RevenueCreationHpId;
			}
			if (_historycalEntity.InternalTransferTargetAccountancyWritingId != _editedEntity.InternalTransferTargetAccountancyWritingId) // The property has changed in the current design
			{
				// Set the property according to the most recent change.
				if (_historycalEntity.InternalTransferTargetAccountancyWritingId == _updatedEntity.InternalTransferTargetAccountancyWritingId)
					this.InternalTransferTargetAccountancyWritingId = _editedEntity.InternalTransferTargetAccountancyWritingId;
				else
					this.InternalTransferTargetAccountancyWritingId = _updatedEntity.InternalTransferTargetAccountancyWritingId;
			}
			else // the current design did not change this property.
			{
				this.InternalTransferTargetAccountancyWritingId = _updatedEntity.InternalTransferTargetAccountancyWritingId;
			}
		}
        
 		public override bool IsSame(AccountancyWriting _rhs, bool _includeMedicalProperties ) 
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;
			if ( _includeMedicalProperties)
			{
				if (this.AccountancyWritingId != _rhs.AccountancyWritingId)
					return false;
				if ((this.AccountancyWritingTs == null && _rhs.AccountancyWritingTs != null)
					|| (this.AccountancyWritingTs != null && _rhs.AccountancyWritingTs == null)
					|| (this.AccountancyWritingTs != null && _rhs.AccountancyWritingTs != null && !this.AccountancyWritingTs.SequenceEqual(_rhs.AccountancyWritingTs)))
					return false;
				if (this.AccountancyWritingUs != _rhs.AccountancyWritingUs)
					return false;
				if (this.AccountancyWritingDt.AddMilliseconds(- this.AccountancyWritingDt.Millisecond) != _rhs.AccountancyWritingDt.AddMilliseconds(- _rhs.AccountancyWritingDt.Millisecond)) // Sqlite timestamp does not contains milliseconds
					return false;
			}
			if (this.FiscalYearId != _rhs.FiscalYearId)
				return false;
			if (this.Number != _rhs.Number)
				return false;
			if (this.AccountancyWritingType != _rhs.AccountancyWritingType)
				return false;
			if (this.PayerType != _rhs.PayerType)
				return false;
			if (this.PayerAmoId != _rhs.PayerAmoId)
				return false;
			if (this.PayerAmcId != _rhs.PayerAmcId)
				return false;
			if (this.PayerPatientId != _rhs.PayerPatientId)
				return false;
			if (this.PayerPrescriberId != _rhs.PayerPrescriberId)
				return false;
			if (this.PayerName != _rhs.PayerName)
				return false;
			if (this.PaymentMode != _rhs.PaymentMode)
				return false;
			if (this.CheckReference != _rhs.CheckReference)
				return false;
			if (this.Voucher != _rhs.Voucher)
				return false;
			if ((this.LockDate == null ? (DateTime?)null : this.LockDate.Value.AddMilliseconds(-this.LockDate.Value.Millisecond)) != (_rhs.LockDate == null ? (DateTime?)null : _rhs.LockDate.Value.AddMilliseconds(-_rhs.LockDate.Value.Millisecond))) // Sqlite timestamp does not contains milliseconds
				return false;
			if (this.RevenueCreationHpId != _rhs.RevenueCreationHpId)
				return false;
			if (this.InternalTransferTargetAccountancyWritingId != _rhs.InternalTransferTargetAccountancyWritingId)
				return false;
			return true;
		}
        
		public Guid AccountancyWritingId { get; set;}	
		public byte[] AccountancyWritingTs { get; set;}	
		public Guid AccountancyWritingUs { get; set;}	
		public DateTime AccountancyWritingDt { get; set;}		
		public Guid FiscalYearId { get; set;}	
		public Int32 Number { get; set;}	
		public eAccountancyWritingType AccountancyWritingType { get; set;}	
		public ePayerType PayerType { get; set;}	
		public Guid? PayerAmoId { get; set;}	
		public Guid? PayerAmcId { get; set;}	
		public Guid? PayerPatientId { get; set;}	
		public Guid? PayerPrescriberId { get; set;}	
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public String PayerName { get; set;}	
		public ePaymentMode PaymentMode { get; set;}	
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public String CheckReference { get; set;}	
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public String Voucher { get; set;}	
		public DateTime? LockDate { get; set;}	
		public Guid? RevenueCreationHpId { get; set;}	
		public Guid? InternalTransferTargetAccountancyWritingId { get; set;}	
			
		[SQLite.IgnoreAttribute]
		public ICollection<AccountancyWriting> InternalTransferSourceAccountancyWritings { get; private set;}

		[SQLite.IgnoreAttribute]
		public AccountancyWriting InternalTransferTargetAccountancyWriting { get; set; }
		
		[SQLite.IgnoreAttribute]
		public ICollection<AccountancyWritingLine> AccountancyWritingLines { get; private set;}

		[SQLite.IgnoreAttribute]
		public ICollection<AccountancyWritingLine> NextFiscalYearAccountancyWritingLines { get; private set;}

		[SQLite.IgnoreAttribute]
		public Hp RevenueCreationHp { get; set; }
		
		[SQLite.IgnoreAttribute]
		public ICollection<Asset> OutputAssets { get; private set;}

		[SQLite.IgnoreAttribute]
		public ICollection<Asset> SaleAssets { get; private set;}

		[SQLite.IgnoreAttribute]
		public ICollection<AssetDepreciation> AssetDepreciations { get; private set;}

		[SQLite.IgnoreAttribute]
		public FiscalYear FiscalYear { get; set; }
		
		[SQLite.IgnoreAttribute]
		public Amc PayerAmc { get; set; }
		
		[SQLite.IgnoreAttribute]
		public Amo PayerAmo { get; set; }
		
		[SQLite.IgnoreAttribute]
		public Patient PayerPatient { get; set; }
		
		[SQLite.IgnoreAttribute]
		public Prescriber PayerPrescriber { get; set; }
		
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{ 
	    	get
	    	{
				return new IEnumerable<IStructuredEntity>[]
				{
					InternalTransferSourceAccountancyWritings,
					AccountancyWritingLines,
					NextFiscalYearAccountancyWritingLines,
					OutputAssets,
					SaleAssets,
					AssetDepreciations,
				};
			}
		}
		
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{ 
	    	get
	    	{
				return new NavigationProperty[]
				{
					new NavigationProperty (
						e => InternalTransferTargetAccountancyWriting = (AccountancyWriting) e, 
						() => InternalTransferTargetAccountancyWriting,
						id => InternalTransferTargetAccountancyWritingId = id),
					new NavigationProperty (
						e => RevenueCreationHp = (Hp) e, 
						() => RevenueCreationHp,
						id => RevenueCreationHpId = id),
				
					new NavigationProperty (
						e => FiscalYear = (FiscalYear) e, 
						() => FiscalYear,
						id => FiscalYearId = id),
				
					new NavigationProperty (
						e => PayerAmc = (Amc) e, 
						() => PayerAmc,
						id => PayerAmcId = id),
				
					new NavigationProperty (
						e => PayerAmo = (Amo) e, 
						() => PayerAmo,
						id => PayerAmoId = id),
				
					new NavigationProperty (
						e => PayerPatient = (Patient) e, 
						() => PayerPatient,
						id => PayerPatientId = id),
				
					new NavigationProperty (
						e => PayerPrescriber = (Prescriber) e, 
						() => PayerPrescriber,
						id => PayerPrescriberId = id),
				};
			}
		}
        [SQLite.IgnoreAttribute]
        public override Guid Id { 
        get 
        {
            return AccountancyWritingId;
        }
        set
        {
            AccountancyWritingId = value;
        }}
        [SQLite.IgnoreAttribute]
        public override DateTime TimeStamp { 
        get 
        {
            return AccountancyWritingDt;
        }
        set
        {
            AccountancyWritingDt = value;
        }}
        [SQLite.IgnoreAttribute]
        public override byte[] TimeStampDatas { 
        get 
        {
            return AccountancyWritingTs;
        }
        set
        {
            AccountancyWritingTs = value;
        }}
        [SQLite.IgnoreAttribute]
        public override Guid UserStamp { 
        get 
        {
            return AccountancyWritingUs;
        }
        set
        {
            AccountancyWritingUs = value;
        }}
		[SQLite.IgnoreAttribute]
		public override bool ContainsHealthData
		{
			get 
			{
				return false;
			}
		}
		[SQLite.IgnoreAttribute]
		public override eMedicalType MedicalType
		{
			get 
			{
				return eMedicalType.AccountancyWriting;
			}
		}
	}
}
