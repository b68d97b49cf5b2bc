using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Selvolia.Web;
using Selvolia.Data.Entity;
using Selvolia.Medical.WebApp;
using Selvolia.Medical.WebApp.Security;
using Selvolia.Medical.WebApp.Mvc;

namespace Selvolia.Medical.Objects
{  
	/// <summary>
	/// Complementary insurance data from the health card, stored in its own SQLite table. The Id,
	/// timestamp, user and date members of the base type are forwarded to the prefixed columns
	/// below, which are the ones SQLite persists.
	/// </summary>
	[SQLite.Table("VitaleAmc")]
   	public class VitaleAmc : AlbusAirMobileObject<VitaleAmc> 
    {
		/// <summary>
		/// Ignored by SQLite because VitaleAmcId already stores the same value; mapping both would
		/// duplicate the column.
		/// </summary>
		[SQLite.Ignore]        
        public override Guid Id 
		{
			get
			{
				return VitaleAmcId;
			}
			set
			{
                VitaleAmcId = value;
			}
		}
		
		[SQLite.Ignore]
        public override byte[] TimeStampDatas 
		{
			get
			{
				return VitaleAmcTs;
			}
			set
			{
                VitaleAmcTs = value;
			}
		}
		
		[SQLite.Ignore]
        public override System.DateTime TimeStamp 
		{
			get
			{
				return VitaleAmcDt;
			}
			set
			{
                VitaleAmcDt = value;
			}
		}
		
		[SQLite.Ignore]
        public override Guid UserStamp 
		{
			get
			{
				return VitaleAmcUs;
			}
			set
			{
                VitaleAmcUs = value;
			}
		}
		
		[SQLite.Ignore]
        public override eMedicalType MedicalType 
		{
			get
			{
				return eMedicalType.VitaleAmc;
			}
		}
		
		
		/// <summary>
		/// Always true: every instance is treated as health data whatever its fields hold.
		/// </summary>
		[SQLite.Ignore]
        public override bool ContainsHealthData
		{
			get
			{
				return true;
			}
		}		
		
		/// <summary>
		/// Text fields start empty rather than null, so the string comparisons in InitWith, Merge
		/// and IsSame compare values instead of meeting null on a new object.
		/// </summary>
		public VitaleAmc() 
            : base()
        {
            AmcCode = "";
            VitaleEdi = "";
            MembershipNumber = "";
            ProcessingIndicator = "";
            RoutingCode = "";
            HostIdentifier = "";
            DomainName = "";
            StsSwitchCode = "";
            AssociatedServicesType = "";
            AssociatedServicesContract = "";
        }
        
        /// <summary>
        /// Copy constructor: copies keys, stamps and all card fields but not the beneficiary link,
        /// which stays null in the copy.
        /// </summary>
        public VitaleAmc(VitaleAmc _rhs) 
			: this()
		{
			VitaleAmcId = _rhs.VitaleAmcId;

            // The constructor chain never sets the timestamp, so in practice this copies the
            // source's array reference (or null) rather than cloning its bytes.
            if ((VitaleAmcTs == null && _rhs.VitaleAmcTs != null) || 
                (VitaleAmcTs != null && _rhs.VitaleAmcTs == null))
            {
                VitaleAmcTs = _rhs.VitaleAmcTs;
            }
            else if (_rhs.VitaleAmcTs != null && VitaleAmcTs != null && !VitaleAmcTs.SequenceEqual(_rhs.VitaleAmcTs))
            {
                VitaleAmcTs = _rhs.VitaleAmcTs;
            }
            VitaleAmcUs = _rhs.VitaleAmcUs;
            VitaleAmcDt = _rhs.VitaleAmcDt;
			AmcCode = _rhs.AmcCode;
			VitaleEdi = _rhs.VitaleEdi;
			MembershipNumber = _rhs.MembershipNumber;
			ProcessingIndicator = _rhs.ProcessingIndicator;
			ValidityBegin = _rhs.ValidityBegin;
			ValidityEnd = _rhs.ValidityEnd;
			RoutingCode = _rhs.RoutingCode;
			HostIdentifier = _rhs.HostIdentifier;
			DomainName = _rhs.DomainName;
			StsSwitchCode = _rhs.StsSwitchCode;
			AssociatedServicesType = _rhs.AssociatedServicesType;
			AssociatedServicesContract = _rhs.AssociatedServicesContract;
        }
        
        /// <summary>
        /// Copies the source into this instance and returns whether anything differed. The base
        /// class runs first so that its own changes are counted too. Card fields are always
        /// compared; the id and stamps only when medical properties are included.
        /// </summary>
        protected override bool InitWith(VitaleAmc _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // Assign properties from base class to make sure they are taken into account below.
            // If the returned value is true, we already know that something has changed
            bool _dataHasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // Note using assign methods and comparing these rather than comparing the individual
            // properties directly doesn't make the code more maintainable and sometimes introduces
            // subtle changes that are easy to miss.

            // Only copy unknown medical and synchronization properties. Known properties contains
            // a protection against changes.
            if (_includeMedicalProperties)
            {
                // Changing the key counts as a data change regardless of the timestamp flag.
                if (VitaleAmcId != _rhs.VitaleAmcId)
                {
                    VitaleAmcId = _rhs.VitaleAmcId;
                    _dataHasChanged = true;
                }

                if ((VitaleAmcTs == null && _rhs.VitaleAmcTs != null) || 
                    (VitaleAmcTs != null && _rhs.VitaleAmcTs == null))
                {
                    VitaleAmcTs = _rhs.VitaleAmcTs;
                    // A timestamp difference is always copied, but it only marks the data as
                    // changed when the caller asks for timestamp changes, so a version bump alone
                    // can be ignored.
                    _dataHasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.VitaleAmcTs != null && VitaleAmcTs != null && !VitaleAmcTs.SequenceEqual(_rhs.VitaleAmcTs))
                {
                    VitaleAmcTs = _rhs.VitaleAmcTs;
                    _dataHasChanged |= _includeTimeStampChanges;
                }

                // An empty user stamp on the source never overwrites the local one, so an update
                // without a known user keeps the last known editor.
                if (VitaleAmcUs != _rhs.VitaleAmcUs && _rhs.VitaleAmcUs != Guid.Empty)
                {
                    VitaleAmcUs = _rhs.VitaleAmcUs;
                    _dataHasChanged = true;
                }
                // Seconds-level comparison: each side has its own millisecond part subtracted
                // first, so 10:00:00.250 and 10:00:00.900 both become 10:00:00.000 and count as
                // equal. Sub-second drift from storage round trips is therefore not reported as a
                // change.
                if (VitaleAmcDt.AddMilliseconds(-VitaleAmcDt.Millisecond) != _rhs.VitaleAmcDt.AddMilliseconds(-_rhs.VitaleAmcDt.Millisecond))
                {
                    VitaleAmcDt = _rhs.VitaleAmcDt;
                    _dataHasChanged = true;
                }
            }
            
            
            // Not editable properties and properties not affecting other properties can be copied 
            // without further tests.

            if (AmcCode != _rhs.AmcCode)
            {
                AmcCode = _rhs.AmcCode;
                _dataHasChanged = true;
            }



            if (VitaleEdi != _rhs.VitaleEdi)
            {
                VitaleEdi = _rhs.VitaleEdi;
                _dataHasChanged = true;
            }


            if (MembershipNumber != _rhs.MembershipNumber)
            {
                MembershipNumber = _rhs.MembershipNumber;
                _dataHasChanged = true;
            }


            if (ProcessingIndicator != _rhs.ProcessingIndicator)
            {
                ProcessingIndicator = _rhs.ProcessingIndicator;
                _dataHasChanged = true;
            }


            // Null-conditional comparison: two nulls are equal, a null against a value differs,
            // and two values are compared to the second after dropping each one's milliseconds.
            if (ValidityBegin?.AddMilliseconds(-ValidityBegin.Value.Millisecond) != _rhs.ValidityBegin?.AddMilliseconds(-_rhs.ValidityBegin.Value.Millisecond))
            {
                ValidityBegin = _rhs.ValidityBegin;
                _dataHasChanged = true;
            }


            if (ValidityEnd?.AddMilliseconds(-ValidityEnd.Value.Millisecond) != _rhs.ValidityEnd?.AddMilliseconds(-_rhs.ValidityEnd.Value.Millisecond))
            {
                ValidityEnd = _rhs.ValidityEnd;
                _dataHasChanged = true;
            }


            if (RoutingCode != _rhs.RoutingCode)
            {
                RoutingCode = _rhs.RoutingCode;
                _dataHasChanged = true;
            }


            if (HostIdentifier != _rhs.HostIdentifier)
            {
                HostIdentifier = _rhs.HostIdentifier;
                _dataHasChanged = true;
            }


            if (DomainName != _rhs.DomainName)
            {
                DomainName = _rhs.DomainName;
                _dataHasChanged = true;
            }


            if (StsSwitchCode != _rhs.StsSwitchCode)
            {
                StsSwitchCode = _rhs.StsSwitchCode;
                _dataHasChanged = true;
            }


            if (AssociatedServicesType != _rhs.AssociatedServicesType)
            {
                AssociatedServicesType = _rhs.AssociatedServicesType;
                _dataHasChanged = true;
            }


            if (AssociatedServicesContract != _rhs.AssociatedServicesContract)
            {
                AssociatedServicesContract = _rhs.AssociatedServicesContract;
                _dataHasChanged = true;
            }

            // Assign navigation properties according to parameters. 
            // Navigation properties can be unidirectional or bidirectional
            // If they are bidirectional (i.e. a one-to-one relationship), then the
            // one-to-one relationship MUST BE CHECKED to avoid infinite loops.
            if (_includeNavigationProperties)
            {
                // Assigning navigation properties always reports a change, even when the reference
                // is already the same object.
                _dataHasChanged = true;
                VitaleBeneficiary = _rhs.VitaleBeneficiary;
            }
     		
            return _dataHasChanged;
        }

        /// <summary>
        /// The three entities are the common ancestor, the incoming copy and the local copy, and
        /// each field is merged on its own. The base members are merged first.
        /// </summary>
        protected override void Merge(VitaleAmc _historycalEntity, VitaleAmc _updatedEntity, VitaleAmc _editedEntity)
        {
            // Inherited properties
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Note using the assign methods and comparing these rather than comparing the individual
            // properties directly doesn't make the code more maintainable and sometimes introduces
            // subtle changes that are easy to miss. Furthermore, since we always copy the humanly entered
            // fields if they have changed, the PropertyHasChanged is never invoked when saving
            // data. Whether or not the fiels will be copied is determined by the human having edited
            // the entity on their own client or not.
 
            // Editable properties must be checked for changes
            if (_historycalEntity.AmcCode != _editedEntity.AmcCode)
            {
                // Three-way rule: when the local edit differs from the common ancestor and the
                // other side left the field alone, the local edit wins. When both sides changed
                // it, the incoming value wins. When the local side did not change it, the incoming
                // value is taken.
                if (_historycalEntity.AmcCode == _updatedEntity.AmcCode)
                    AmcCode = _editedEntity.AmcCode;
                else
                    AmcCode = _updatedEntity.AmcCode;
            }
            else
                AmcCode = _updatedEntity.AmcCode;

            // Editable properties must be checked for changes
            if (_historycalEntity.VitaleEdi != _editedEntity.VitaleEdi)
            {
                if (_historycalEntity.VitaleEdi == _updatedEntity.VitaleEdi)
                    VitaleEdi = _editedEntity.VitaleEdi;
                else
                    VitaleEdi = _updatedEntity.VitaleEdi;
            }
            else
                VitaleEdi = _updatedEntity.VitaleEdi;

            // Editable properties must be checked for changes
            if (_historycalEntity.MembershipNumber != _editedEntity.MembershipNumber)
            {
                if (_historycalEntity.MembershipNumber == _updatedEntity.MembershipNumber)
                    MembershipNumber = _editedEntity.MembershipNumber;
                else
                    MembershipNumber = _updatedEntity.MembershipNumber;
            }
            else
                MembershipNumber = _updatedEntity.MembershipNumber;

            // Editable properties must be checked for changes
            if (_historycalEntity.ProcessingIndicator != _editedEntity.ProcessingIndicator)
            {
                if (_historycalEntity.ProcessingIndicator == _updatedEntity.ProcessingIndicator)
                    ProcessingIndicator = _editedEntity.ProcessingIndicator;
                else
                    ProcessingIndicator = _updatedEntity.ProcessingIndicator;
            }
            else
                ProcessingIndicator = _updatedEntity.ProcessingIndicator;

            // The property can be altered by the the system so we can't use 
            // PropertyHasChanged
            if (_historycalEntity.ValidityBegin != _editedEntity.ValidityBegin)
            {
                // Nullable dates are compared here with plain equality, including milliseconds,
                // unlike the seconds-level rule used in InitWith and IsSame.
                if (_historycalEntity.ValidityBegin == _updatedEntity.ValidityBegin)
                    ValidityBegin = _editedEntity.ValidityBegin;
                else
                    ValidityBegin = _updatedEntity.ValidityBegin;
            }
            else
                ValidityBegin = _updatedEntity.ValidityBegin;

            // The property can be altered by the the system so we can't use 
            // PropertyHasChanged
            if (_historycalEntity.ValidityEnd != _editedEntity.ValidityEnd)
            {
                if (_historycalEntity.ValidityEnd == _updatedEntity.ValidityEnd)
                    ValidityEnd = _editedEntity.ValidityEnd;
                else
                    ValidityEnd = _updatedEntity.ValidityEnd;
            }
            else
                ValidityEnd = _updatedEntity.ValidityEnd;

            // The property can be altered by the the system so we can't use 
            // PropertyHasChanged
            if (_historycalEntity.RoutingCode != _editedEntity.RoutingCode)
            {
                if (_historycalEntity.RoutingCode == _updatedEntity.RoutingCode)
                    RoutingCode = _editedEntity.RoutingCode;
                else
                    RoutingCode = _updatedEntity.RoutingCode;
            }
            else
                RoutingCode = _updatedEntity.RoutingCode;

            // The property can be altered by the the system so we can't use 
            // PropertyHasChanged
            if (_historycalEntity.HostIdentifier != _editedEntity.HostIdentifier)
            {
                if (_historycalEntity.HostIdentifier == _updatedEntity.HostIdentifier)
                    HostIdentifier = _editedEntity.HostIdentifier;
                else
                    HostIdentifier = _updatedEntity.HostIdentifier;
            }
            else
                HostIdentifier = _updatedEntity.HostIdentifier;

            // The property can be altered by the the system so we can't use 
            // PropertyHasChanged
            if (_historycalEntity.DomainName != _editedEntity.DomainName)
            {
                if (_historycalEntity.DomainName == _updatedEntity.DomainName)
                    DomainName = _editedEntity.DomainName;
                else
                    DomainName = _updatedEntity.DomainName;
            }
            else
                DomainName = _updatedEntity.DomainName;

            // The property can be altered by the the system so we can't use 
            // PropertyHasChanged
            if (_historycalEntity.StsSwitchCode != _editedEntity.StsSwitchCode)
            {
                if (_historycalEntity.StsSwitchCode == _updatedEntity.StsSwitchCode)
                    StsSwitchCode = _editedEntity.StsSwitchCode;
                else
                    StsSwitchCode = _updatedEntity.StsSwitchCode;
            }
            else
                StsSwitchCode = _updatedEntity.StsSwitchCode;

            // The property can be altered by the the system so we can't use 
            // PropertyHasChanged
            if (_historycalEntity.AssociatedServicesType != _editedEntity.AssociatedServicesType)
            {
                if (_historycalEntity.AssociatedServicesType == _updatedEntity.AssociatedServicesType)
                    AssociatedServicesType = _editedEntity.AssociatedServicesType;
                else
                    AssociatedServicesType = _updatedEntity.AssociatedServicesType;
            }
            else
                AssociatedServicesType = _updatedEntity.AssociatedServicesType;

            // The property can be altered by the the system so we can't use 
            // PropertyHasChanged
            if (_historycalEntity.AssociatedServicesContract != _editedEntity.AssociatedServicesContract)
            {
                if (_historycalEntity.AssociatedServicesContract == _updatedEntity.AssociatedServicesContract)
                    AssociatedServicesContract = _editedEntity.AssociatedServicesContract;
                else
                    AssociatedServicesContract = _updatedEntity.AssociatedServicesContract;
            }
            else
                AssociatedServicesContract = _updatedEntity.AssociatedServicesContract;
		}
 
		/// <summary>
		/// The base check runs first and short-circuits. The id and stamps are compared only when
		/// medical properties are requested, so two records that differ only in version can still
		/// count as the same.
		/// </summary>
		public override bool IsSame(VitaleAmc _rhs, bool _includeMedicalProperties)
        {
            // No need to test the properties of this class if the base class
            // properties aren't the same.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
            return false;
            
            
            // If this flag is set we also want to check the medical properties which are
            // unknown to web api
            if (_includeMedicalProperties)
            {
                if (VitaleAmcId != _rhs.VitaleAmcId)
                    return false;
                    
                // The third test runs only when both arrays are non-null, because the first two
                // tests have already returned for a mismatch where one side is null.
                if ((VitaleAmcTs == null && _rhs.VitaleAmcTs != null) || 
                    (VitaleAmcTs != null && _rhs.VitaleAmcTs == null) || 
                    (VitaleAmcTs != null && !VitaleAmcTs.SequenceEqual(_rhs.VitaleAmcTs)))
                    return false;

                if (VitaleAmcUs != _rhs.VitaleAmcUs)
                    return false;
                // The same seconds-level rule as in InitWith, so an object copied through InitWith
                // compares as the same here.
                if (VitaleAmcDt.AddMilliseconds(-VitaleAmcDt.Millisecond) != _rhs.VitaleAmcDt.AddMilliseconds(-_rhs.VitaleAmcDt.Millisecond))
                    return false;
                    
            }
            
            
            
            if (AmcCode != _rhs.AmcCode)
                return false;
                    
            if (VitaleEdi != _rhs.VitaleEdi)
                return false;
                    
            if (MembershipNumber != _rhs.MembershipNumber)
                return false;
                    
            if (ProcessingIndicator != _rhs.ProcessingIndicator)
                return false;
                    
            if (ValidityBegin?.AddMilliseconds(-ValidityBegin.Value.Millisecond) != _rhs.ValidityBegin?.AddMilliseconds(-_rhs.ValidityBegin.Value.Millisecond))
                return false;
                    
            if (ValidityEnd?.AddMilliseconds(-ValidityEnd.Value.Millisecond) != _rhs.ValidityEnd?.AddMilliseconds(-_rhs.ValidityEnd.Value.Millisecond))
                return false;
                    
            if (RoutingCode != _rhs.RoutingCode)
                return false;
                    
            if (HostIdentifier != _rhs.HostIdentifier)
                return false;
                    
            if (DomainName != _rhs.DomainName)
                return false;
                    
            if (StsSwitchCode != _rhs.StsSwitchCode)
                return false;
                    
            if (AssociatedServicesType != _rhs.AssociatedServicesType)
                return false;
                    
            if (AssociatedServicesContract != _rhs.AssociatedServicesContract)
                return false;
                 
            // If we have come this far, all properties are the same.
            return true;
                
        }

        
        public Guid VitaleAmcId {get; set;}
        
        public byte[] VitaleAmcTs {get; set;}
        
        public Guid VitaleAmcUs {get; set;}
        
        public System.DateTime VitaleAmcDt {get; set;}
        
		/// <summary>
		/// Keeps an empty string from becoming null through data annotations, which preserves the
		/// constructor's non-null default.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmcCode {get; set;}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public String VitaleEdi {get; set;}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public String MembershipNumber {get; set;}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ProcessingIndicator {get; set;}

        public DateTime? ValidityBegin {get; set;}

        public DateTime? ValidityEnd {get; set;}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public String RoutingCode {get; set;}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public String HostIdentifier {get; set;}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public String DomainName {get; set;}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public String StsSwitchCode {get; set;}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AssociatedServicesType {get; set;}

		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AssociatedServicesContract {get; set;}

		
		/// <summary>
		/// Not stored in the table; the link is restored through NavigationProperties.
		/// </summary>
		[SQLite.Ignore]
		public VitaleBeneficiary VitaleBeneficiary {get; set;}
		
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get 
			{
				// There are no collection navigations; only the single beneficiary link below is
				// exposed.
				yield break;
            }
        }
		
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get 
			{
				// The third delegate writes a related entity's id into VitaleAmcId, so linking a
				// beneficiary can change this record's own key.
				yield return new NavigationProperty((e) => VitaleBeneficiary = (VitaleBeneficiary)e, () => VitaleBeneficiary, (id) => VitaleAmcId = id);
			}
		}
    }
}
