/*
 * Holds one complementary-insurance support record for the SQLite store and keeps copies of it in
 * sync. The copy constructor and CloneProperties produce new instances; InitWith overwrites this
 * instance from another and reports whether anything changed. Merge does a three-way merge against
 * a historical snapshot, and IsSame compares field by field. Date fields are compared with whole
 * milliseconds dropped in InitWith and IsSame, but compared exactly in Merge.
 * GetVitaleEdiConventionAccessCriterions parses VitaleEdi into convention criteria.
 * IsSingleManagement and IsSeparateManagement throw until SetAmoSupport has been called on the
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.SesamVitale.Objects;
using Selvolia.Data.Entity;
using System.IO;
using SQLite;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// The sqlite-net Table attribute maps this class to the AmcSupport table; members marked
	/// SQLite.Ignore are kept out of that mapping.
	/// </summary>
	[TableAttribute("AmcSupport")]
	public class AmcSupport
		: AlbusAirMobileObject<AmcSupport>
	{
		#region constructor

		/// <summary>
		/// Most string columns start empty rather than null, but EffectiveGuaranties, VitaleEdi,
		/// AssociatedServicesType, AssociatedServicesContract, PecReference, DataMatrix and
		/// ADRiRightsSupportCode are not set here and start as null.
		/// </summary>
		public AmcSupport()
		{
			Mutnum = String.Empty;
			AmcCode = string.Empty;
			ConventionType					= String.Empty;
			SecondaryEndPoint				= String.Empty;
			MembershipNumber				= String.Empty;
			AssuredIdentification			= String.Empty;
			ContractType					= String.Empty;
			StsSwitchCode					= String.Empty;
			ProcessingIndicator				= String.Empty;
			RoutingCode						= String.Empty;
			HostIdentifier					= String.Empty;
			DomainName						= String.Empty;
			SelectedConventionCompositeKey	= String.Empty;
			VitaleRuf						= String.Empty;

			// The navigation collections have private setters, so they can only be replaced here
			// and in InitWith. Starting them as empty sets lets callers add to them without a null
			// check.
			Invoices = new HashSet<Invoice>();
			Prescriptions = new HashSet<Prescription>();
			VitalePatients = new HashSet<Patient>();
			Patients = new HashSet<Patient>();
			ADRiAmcSupportPrescriptions = new HashSet<Prescription>();
		}

		/// <summary>
		/// Copies every scalar column from _rhs, including Id, timestamp bytes, user stamp and
		/// date. It does not copy the Amc and AmcSupportFormula references, the collections (which
		/// stay the empty sets from this()), or the AmoSupport state and computed management type.
		/// </summary>
		public AmcSupport( AmcSupport _rhs ) : this()
		{
			AmcSupportId			= _rhs.AmcSupportId;
			// After this(), AmcSupportTs is still null, so only the first branch can match: a
			// non-null _rhs array is assigned by reference, and the two instances then share the
			// same byte array.
			if( ( AmcSupportTs == null && _rhs.AmcSupportTs != null ) || ( AmcSupportTs != null && _rhs.AmcSupportTs == null ) )
			{
				AmcSupportTs = _rhs.AmcSupportTs;
			}
			else if( _rhs.AmcSupportTs != null && AmcSupportTs != null && !_rhs.AmcSupportTs.SequenceEqual( AmcSupportTs ) )
			{
				AmcSupportTs = _rhs.AmcSupportTs;
			}
			AmcSupportUs			= _rhs.AmcSupportUs;
			AmcSupportDt			= _rhs.AmcSupportDt;
			RightsSupportType		= _rhs.RightsSupportType;
			DataType				= _rhs.DataType;
			ContentType				= _rhs.ContentType;
			ManagementType			= _rhs.ManagementType;
			AmcId					= _rhs.AmcId;
			BeneficiaryAmoServiceCode	= _rhs.BeneficiaryAmoServiceCode;
			BeneficiaryAmoServiceBegin	= _rhs.BeneficiaryAmoServiceBegin;
			BeneficiaryAmoServiceEnd	= _rhs.BeneficiaryAmoServiceEnd;
			CmuOrAmeType			= _rhs.CmuOrAmeType;
			AmoCmuAttestation		= _rhs.AmoCmuAttestation;
			Mutnum					= _rhs.Mutnum;
			AmcCode					= _rhs.AmcCode;
			ConventionType			= _rhs.ConventionType;
			SecondaryEndPoint		= _rhs.SecondaryEndPoint;
			MembershipNumber		= _rhs.MembershipNumber;
			AssuredIdentification	= _rhs.AssuredIdentification;
			ContractType			= _rhs.ContractType;
			RightsPeriodForcing		= _rhs.RightsPeriodForcing;
			RightsPeriodOpened		= _rhs.RightsPeriodOpened;
			RightsPeriodBegin		= _rhs.RightsPeriodBegin;
			RightsPeriodEnd			= _rhs.RightsPeriodEnd;
			GuarantiesForcing		= _rhs.GuarantiesForcing;
			EffectiveGuaranties		= _rhs.EffectiveGuaranties;
			VitaleEdi				= _rhs.VitaleEdi;
			StsSwitchCode			= _rhs.StsSwitchCode;
			ProcessingIndicator		= _rhs.ProcessingIndicator;
			RoutingCode				= _rhs.RoutingCode;
			HostIdentifier			= _rhs.HostIdentifier;
			DomainName				= _rhs.DomainName;
			AssociatedServicesType	= _rhs.AssociatedServicesType;
			AssociatedServicesContract	= _rhs.AssociatedServicesContract;
			SelectedConventionCompositeKey	= _rhs.SelectedConventionCompositeKey;
			VitaleRuf				= _rhs.VitaleRuf;
			PecReference			= _rhs.PecReference;
			PecResponsePresentation	= _rhs.PecResponsePresentation;
			PecResponseByThisAmc	= _rhs.PecResponseByThisAmc;
			PecPeriodValid			= _rhs.PecPeriodValid;
			PecThirdPayingMode		= _rhs.PecThirdPayingMode;
			DataMatrix				= _rhs.DataMatrix;
			ADRiQueryDate			= _rhs.ADRiQueryDate;
			ADRiRightsSupportCode	= _rhs.ADRiRightsSupportCode;
			ADRiQueryResponseDate	= _rhs.ADRiQueryResponseDate;
		}

		#endregion

		#region Eligibility

		/// <summary>
		/// Overwrites this instance from _rhs and returns true if any compared value differed. The
		/// base result is taken first and is OR-ed with every field-level change below.
		/// </summary>
		protected override bool InitWith( AmcSupport _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
		{
			bool lSomethingHasChanged = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );

			// Id, timestamp bytes, user stamp and date are touched only when medical properties
			// are included; the remaining columns are always synced.
			if( _includeMedicalProperties )
			{
				if( AmcSupportId != _rhs.AmcSupportId )
				{
					AmcSupportId = _rhs.AmcSupportId;
					lSomethingHasChanged = true;
				}
				// A change in the timestamp bytes is always copied, but it only counts toward the
				// result when _includeTimeStampChanges is true. A refreshed row version alone can
				// therefore update the field and still return false.
				if( ( AmcSupportTs == null && _rhs.AmcSupportTs != null ) || ( AmcSupportTs != null && _rhs.AmcSupportTs == null ) )
				{
					AmcSupportTs = _rhs.AmcSupportTs;
					lSomethingHasChanged |= _includeTimeStampChanges;
				}
				else if( _rhs.AmcSupportTs != null && AmcSupportTs != null && !_rhs.AmcSupportTs.SequenceEqual( AmcSupportTs ) )
				{
					AmcSupportTs = _rhs.AmcSupportTs;
					lSomethingHasChanged |= _includeTimeStampChanges;
				}
				// An empty Guid on _rhs is never copied, so a source with no user stamp cannot
				// wipe an existing one.
				if( AmcSupportUs != _rhs.AmcSupportUs && _rhs.AmcSupportUs.Equals( Guid.Empty ) == false )
				{
					AmcSupportUs = _rhs.AmcSupportUs;
					lSomethingHasChanged = true;
				}
				// Subtracting Millisecond drops the whole-millisecond part, while sub-millisecond
				// ticks remain. For example, 10:00:00.250 and 10:00:00.900 both become
				// 10:00:00.000 and count as equal, so no copy is made and no change is flagged.
				if( AmcSupportDt.AddMilliseconds( -AmcSupportDt.Millisecond ) != _rhs.AmcSupportDt.AddMilliseconds( -_rhs.AmcSupportDt.Millisecond ) )
				{
					AmcSupportDt = _rhs.AmcSupportDt;
					lSomethingHasChanged = true;
				}
			}
			if( RightsSupportType != _rhs.RightsSupportType )
			{
				RightsSupportType = _rhs.RightsSupportType;
				lSomethingHasChanged = true;
			}
			if( DataType != _rhs.DataType )
			{
				DataType = _rhs.DataType;
				lSomethingHasChanged = true;
			}
			if( ContentType != _rhs.ContentType )
			{
				ContentType = _rhs.ContentType;
				lSomethingHasChanged = true;
			}
			if( ManagementType != _rhs.ManagementType )
			{
				ManagementType = _rhs.ManagementType;
				lSomethingHasChanged = true;
			}
			if( AmcId != _rhs.AmcId )
			{
				AmcId = _rhs.AmcId;
				lSomethingHasChanged = true;
			}
			if( BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode )
			{
				BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;
				lSomethingHasChanged = true;
			}
			// The same millisecond-dropping comparison is used for nullable dates. Two nulls
			// compare equal, and null against any value counts as a change.
			if( ( BeneficiaryAmoServiceBegin == null ? ( DateTime? )null : ( ( ( DateTime )BeneficiaryAmoServiceBegin ).AddMilliseconds( -BeneficiaryAmoServiceBegin.Value.Millisecond ) ) ) != ( _rhs.BeneficiaryAmoServiceBegin == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.BeneficiaryAmoServiceBegin ).AddMilliseconds( -_rhs.BeneficiaryAmoServiceBegin.Value.Millisecond ) ) ) )
			{
				BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;
				lSomethingHasChanged = true;
			}
			if( ( BeneficiaryAmoServiceEnd == null ? ( DateTime? )null : ( ( ( DateTime )BeneficiaryAmoServiceEnd ).AddMilliseconds( -BeneficiaryAmoServiceEnd.Value.Millisecond ) ) ) != ( _rhs.BeneficiaryAmoServiceEnd == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.BeneficiaryAmoServiceEnd ).AddMilliseconds( -_rhs.BeneficiaryAmoServiceEnd.Value.Millisecond ) ) ) )
			{
				BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;
				lSomethingHasChanged = true;
			}
			if( CmuOrAmeType != _rhs.CmuOrAmeType )
			{
				CmuOrAmeType = _rhs.CmuOrAmeType;
				lSomethingHasChanged = true;
			}
			if( AmoCmuAttestation != _rhs.AmoCmuAttestation )
			{
				AmoCmuAttestation = _rhs.AmoCmuAttestation;
				lSomethingHasChanged = true;
			}
			// Strings are compared with ==, which is an ordinal value comparison. Null and empty
			// therefore differ, so an empty source overwrites a null target and flags a change.
			if( Mutnum != _rhs.Mutnum )
			{
				Mutnum = _rhs.Mutnum;
				lSomethingHasChanged = true;
			}
			if( AmcCode != _rhs.AmcCode )
			{
				AmcCode = _rhs.AmcCode;
				lSomethingHasChanged = true;
			}
			if( ConventionType != _rhs.ConventionType )
			{
				ConventionType = _rhs.ConventionType;
				lSomethingHasChanged = true;
			}
			if( SecondaryEndPoint != _rhs.SecondaryEndPoint )
			{
				SecondaryEndPoint = _rhs.SecondaryEndPoint;
				lSomethingHasChanged = true;
			}
			if( MembershipNumber != _rhs.MembershipNumber )
			{
				MembershipNumber = _rhs.MembershipNumber;
				lSomethingHasChanged = true;
			}
			if( AssuredIdentification != _rhs.AssuredIdentification )
			{
				AssuredIdentification = _rhs.AssuredIdentification;
				lSomethingHasChanged = true;
			}
			if( ContractType != _rhs.ContractType )
			{
				ContractType = _rhs.ContractType;
				lSomethingHasChanged = true;
			}
			if( RightsPeriodForcing != _rhs.RightsPeriodForcing )
			{
				RightsPeriodForcing = _rhs.RightsPeriodForcing;
				lSomethingHasChanged = true;
			}
			if( RightsPeriodOpened != _rhs.RightsPeriodOpened )
			{
				RightsPeriodOpened = _rhs.RightsPeriodOpened;
				lSomethingHasChanged = true;
			}
			if( ( RightsPeriodBegin == null ? ( DateTime? )null : ( ( ( DateTime )RightsPeriodBegin ).AddMilliseconds( -RightsPeriodBegin.Value.Millisecond ) ) ) != ( _rhs.RightsPeriodBegin == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.RightsPeriodBegin ).AddMilliseconds( -_rhs.RightsPeriodBegin.Value.Millisecond ) ) ) )
			{
				RightsPeriodBegin = _rhs.RightsPeriodBegin;
				lSomethingHasChanged = true;
			}
			if( ( RightsPeriodEnd == null ? ( DateTime? )null : ( ( ( DateTime )RightsPeriodEnd ).AddMilliseconds( -RightsPeriodEnd.Value.Millisecond ) ) ) != ( _rhs.RightsPeriodEnd == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.RightsPeriodEnd ).AddMilliseconds( -_rhs.RightsPeriodEnd.Value.Millisecond ) ) ) )
			{
				RightsPeriodEnd = _rhs.RightsPeriodEnd;
				lSomethingHasChanged = true;
			}
			if( GuarantiesForcing != _rhs.GuarantiesForcing )
			{
				GuarantiesForcing = _rhs.GuarantiesForcing;
				lSomethingHasChanged = true;
			}
			if( EffectiveGuaranties != _rhs.EffectiveGuaranties )
			{
				EffectiveGuaranties = _rhs.EffectiveGuaranties;
				lSomethingHasChanged = true;
			}
			if( VitaleEdi != _rhs.VitaleEdi )
			{
				VitaleEdi = _rhs.VitaleEdi;
				lSomethingHasChanged = true;
			}
			if( StsSwitchCode != _rhs.StsSwitchCode )
			{
				StsSwitchCode = _rhs.StsSwitchCode;
				lSomethingHasChanged = true;
			}
			if( ProcessingIndicator != _rhs.ProcessingIndicator )
			{
				ProcessingIndicator = _rhs.ProcessingIndicator;
				lSomethingHasChanged = true;
			}
			if( RoutingCode != _rhs.RoutingCode )
			{
				RoutingCode = _rhs.RoutingCode;
				lSomethingHasChanged = true;
			}
			if( HostIdentifier != _rhs.HostIdentifier )
			{
				HostIdentifier = _rhs.HostIdentifier;
				lSomethingHasChanged = true;
			}
			if( DomainName != _rhs.DomainName )
			{
				DomainName = _rhs.DomainName;
				lSomethingHasChanged = true;
			}
			if( AssociatedServicesType != _rhs.AssociatedServicesType )
			{
				AssociatedServicesType = _rhs.AssociatedServicesType;
				lSomethingHasChanged = true;
			}
			if( AssociatedServicesContract != _rhs.AssociatedServicesContract )
			{
				AssociatedServicesContract = _rhs.AssociatedServicesContract;
				lSomethingHasChanged = true;
			}
			if( SelectedConventionCompositeKey != _rhs.SelectedConventionCompositeKey )
			{
				SelectedConventionCompositeKey = _rhs.SelectedConventionCompositeKey;
				lSomethingHasChanged = true;
			}
			if( VitaleRuf != _rhs.VitaleRuf )
			{
				VitaleRuf = _rhs.VitaleRuf;
				lSomethingHasChanged = true;
			}
			if( PecReference != _rhs.PecReference )
			{
				PecReference = _rhs.PecReference;
				lSomethingHasChanged = true;
			}
			if( PecResponsePresentation != _rhs.PecResponsePresentation )
			{
				PecResponsePresentation = _rhs.PecResponsePresentation;
				lSomethingHasChanged = true;
			}
			if( PecResponseByThisAmc != _rhs.PecResponseByThisAmc )
			{
				PecResponseByThisAmc = _rhs.PecResponseByThisAmc;
				lSomethingHasChanged = true;
			}
			if( PecPeriodValid != _rhs.PecPeriodValid )
			{
				PecPeriodValid = _rhs.PecPeriodValid;
				lSomethingHasChanged = true;
			}
			if( PecThirdPayingMode != _rhs.PecThirdPayingMode )
			{
				PecThirdPayingMode = _rhs.PecThirdPayingMode;
				lSomethingHasChanged = true;
			}
			if( DataMatrix != _rhs.DataMatrix )
			{
				DataMatrix = _rhs.DataMatrix;
				lSomethingHasChanged = true;
			}
			if( ( ADRiQueryDate == null ? ( DateTime? )null : ( ( ( DateTime )ADRiQueryDate ).AddMilliseconds( -ADRiQueryDate.Value.Millisecond ) ) ) != ( _rhs.ADRiQueryDate == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.ADRiQueryDate ).AddMilliseconds( -_rhs.ADRiQueryDate.Value.Millisecond ) ) ) )
			{
				ADRiQueryDate = _rhs.ADRiQueryDate;
				lSomethingHasChanged = true;
			}
			if( ADRiRightsSupportCode != _rhs.ADRiRightsSupportCode )
			{
				ADRiRightsSupportCode = _rhs.ADRiRightsSupportCode;
				lSomethingHasChanged = true;
			}
			if( ( ADRiQueryResponseDate == null ? ( DateTime? )null : ( ( ( DateTime )ADRiQueryResponseDate ).AddMilliseconds( -ADRiQueryResponseDate.Value.Millisecond ) ) ) != ( _rhs.ADRiQueryResponseDate == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.ADRiQueryResponseDate ).AddMilliseconds( -_rhs.ADRiQueryResponseDate.Value.Millisecond ) ) ) )
			{
				ADRiQueryResponseDate = _rhs.ADRiQueryResponseDate;
				lSomethingHasChanged = true;
			}

			// When navigation properties are included, the result is forced to true even if the
			// references are already identical.
			if( _includeNavigationProperties )
			{
				lSomethingHasChanged = true;

				Amc = _rhs.Amc;
				// The collections are assigned by reference, so after this call both instances
				// share the same collection objects. AmcId is not set here; it was already synced
				// with the other columns.
				Invoices = _rhs.Invoices;
				Prescriptions = _rhs.Prescriptions;
				VitalePatients = _rhs.VitalePatients;
				Patients = _rhs.Patients;
				AmcSupportFormula = _rhs.AmcSupportFormula;
				ADRiAmcSupportPrescriptions = _rhs.ADRiAmcSupportPrescriptions;
			}

			// The value is true if the base reported a change or any column or navigation
			// assignment above ran.
			return lSomethingHasChanged;
		}

		/// <summary>
		/// Performs a three-way merge of the non-medical columns through MergeValue. Id, timestamp
		/// bytes, user stamp, date and navigation properties are not merged here; whatever the base
		/// Merge does for them stands.
		/// </summary>
		protected override void Merge( AmcSupport _historycalEntity, AmcSupport _updatedEntity, AmcSupport _editedEntity )
		{
			base.Merge( _historycalEntity, _updatedEntity, _editedEntity );

			// The field order does not matter, because each result depends only on the same field
			// of the three snapshots.
			RightsSupportType				= MergeValue( _historycalEntity.RightsSupportType, _updatedEntity.RightsSupportType, _editedEntity.RightsSupportType );
			DataType						= MergeValue( _historycalEntity.DataType, _updatedEntity.DataType, _editedEntity.DataType );
			ContentType						= MergeValue( _historycalEntity.ContentType, _updatedEntity.ContentType, _editedEntity.ContentType );
			ManagementType					= MergeValue( _historycalEntity.ManagementType, _updatedEntity.ManagementType, _editedEntity.ManagementType );
			AmcId							= MergeValue( _historycalEntity.AmcId, _updatedEntity.AmcId, _editedEntity.AmcId );
			BeneficiaryAmoServiceCode		= MergeValue( _historycalEntity.BeneficiaryAmoServiceCode, _updatedEntity.BeneficiaryAmoServiceCode, _editedEntity.BeneficiaryAmoServiceCode );
			BeneficiaryAmoServiceBegin		= MergeValue( _historycalEntity.BeneficiaryAmoServiceBegin, _updatedEntity.BeneficiaryAmoServiceBegin, _editedEntity.BeneficiaryAmoServiceBegin );
			BeneficiaryAmoServiceEnd		= MergeValue( _historycalEntity.BeneficiaryAmoServiceEnd, _updatedEntity.BeneficiaryAmoServiceEnd, _editedEntity.BeneficiaryAmoServiceEnd );
			CmuOrAmeType					= MergeValue( _historycalEntity.CmuOrAmeType, _updatedEntity.CmuOrAmeType, _editedEntity.CmuOrAmeType );
			AmoCmuAttestation				= MergeValue( _historycalEntity.AmoCmuAttestation, _updatedEntity.AmoCmuAttestation, _editedEntity.AmoCmuAttestation );
			Mutnum							= MergeValue( _historycalEntity.Mutnum, _updatedEntity.Mutnum, _editedEntity.Mutnum );
			AmcCode							= MergeValue( _historycalEntity.AmcCode, _updatedEntity.AmcCode, _editedEntity.AmcCode );
			ConventionType					= MergeValue( _historycalEntity.ConventionType, _updatedEntity.ConventionType, _editedEntity.ConventionType );
			SecondaryEndPoint				= MergeValue( _historycalEntity.SecondaryEndPoint, _updatedEntity.SecondaryEndPoint, _editedEntity.SecondaryEndPoint );
			MembershipNumber				= MergeValue( _historycalEntity.MembershipNumber, _updatedEntity.MembershipNumber, _editedEntity.MembershipNumber );
			AssuredIdentification			= MergeValue( _historycalEntity.AssuredIdentification, _updatedEntity.AssuredIdentification, _editedEntity.AssuredIdentification );
			ContractType					= MergeValue( _historycalEntity.ContractType, _updatedEntity.ContractType, _editedEntity.ContractType );
			RightsPeriodForcing				= MergeValue( _historycalEntity.RightsPeriodForcing, _updatedEntity.RightsPeriodForcing, _editedEntity.RightsPeriodForcing );
			RightsPeriodOpened				= MergeValue( _historycalEntity.RightsPeriodOpened, _updatedEntity.RightsPeriodOpened, _editedEntity.RightsPeriodOpened );
			// Unlike InitWith and IsSame, dates here are compared through EqualityComparer with
			// full precision, so a difference in milliseconds alone counts as a change.
			RightsPeriodBegin				= MergeValue( _historycalEntity.RightsPeriodBegin, _updatedEntity.RightsPeriodBegin, _editedEntity.RightsPeriodBegin );
			RightsPeriodEnd					= MergeValue( _historycalEntity.RightsPeriodEnd, _updatedEntity.RightsPeriodEnd, _editedEntity.RightsPeriodEnd );
			GuarantiesForcing				= MergeValue( _historycalEntity.GuarantiesForcing, _updatedEntity.GuarantiesForcing, _editedEntity.GuarantiesForcing );
			EffectiveGuaranties				= MergeValue( _historycalEntity.EffectiveGuaranties, _updatedEntity.EffectiveGuaranties, _editedEntity.EffectiveGuaranties );
			VitaleEdi						= MergeValue( _historycalEntity.VitaleEdi, _updatedEntity.VitaleEdi, _editedEntity.VitaleEdi );
			StsSwitchCode					= MergeValue( _historycalEntity.StsSwitchCode, _updatedEntity.StsSwitchCode, _editedEntity.StsSwitchCode );
			ProcessingIndicator				= MergeValue( _historycalEntity.ProcessingIndicator, _updatedEntity.ProcessingIndicator, _editedEntity.ProcessingIndicator );
			RoutingCode						= MergeValue( _historycalEntity.RoutingCode, _updatedEntity.RoutingCode, _editedEntity.RoutingCode );
			HostIdentifier					= MergeValue( _historycalEntity.HostIdentifier, _updatedEntity.HostIdentifier, _editedEntity.HostIdentifier );
			DomainName						= MergeValue( _historycalEntity.DomainName, _updatedEntity.DomainName, _editedEntity.DomainName );
			AssociatedServicesType			= MergeValue( _historycalEntity.AssociatedServicesType, _updatedEntity.AssociatedServicesType, _editedEntity.AssociatedServicesType );
			AssociatedServicesContract		= MergeValue( _historycalEntity.AssociatedServicesContract, _updatedEntity.AssociatedServicesContract, _editedEntity.AssociatedServicesContract );
			SelectedConventionCompositeKey	= MergeValue( _historycalEntity.SelectedConventionCompositeKey, _updatedEntity.SelectedConventionCompositeKey, _editedEntity.SelectedConventionCompositeKey );
			VitaleRuf						= MergeValue( _historycalEntity.VitaleRuf, _updatedEntity.VitaleRuf, _editedEntity.VitaleRuf );
			PecReference					= MergeValue( _historycalEntity.PecReference, _updatedEntity.PecReference, _editedEntity.PecReference );
			PecResponsePresentation			= MergeValue( _historycalEntity.PecResponsePresentation, _updatedEntity.PecResponsePresentation, _editedEntity.PecResponsePresentation );
			PecResponseByThisAmc			= MergeValue( _historycalEntity.PecResponseByThisAmc, _updatedEntity.PecResponseByThisAmc, _editedEntity.PecResponseByThisAmc );
			PecPeriodValid					= MergeValue( _historycalEntity.PecPeriodValid, _updatedEntity.PecPeriodValid, _editedEntity.PecPeriodValid );
			PecThirdPayingMode				= MergeValue( _historycalEntity.PecThirdPayingMode, _updatedEntity.PecThirdPayingMode, _editedEntity.PecThirdPayingMode );
			DataMatrix						= MergeValue( _historycalEntity.DataMatrix, _updatedEntity.DataMatrix, _editedEntity.DataMatrix );
			ADRiQueryDate					= MergeValue( _historycalEntity.ADRiQueryDate, _updatedEntity.ADRiQueryDate, _editedEntity.ADRiQueryDate );
			ADRiRightsSupportCode			= MergeValue( _historycalEntity.ADRiRightsSupportCode, _updatedEntity.ADRiRightsSupportCode, _editedEntity.ADRiRightsSupportCode );
			ADRiQueryResponseDate			= MergeValue( _historycalEntity.ADRiQueryResponseDate, _updatedEntity.ADRiQueryResponseDate, _editedEntity.ADRiQueryResponseDate );
		}

		/// <summary>
		/// Keeps the local edit only when the edit changed the value and the update did not.
		/// Example: historical "A", updated "A", edited "B" gives "B". Historical "A", updated "C",
		/// edited "B" gives "C", so the update wins when both sides changed. Historical "A",
		/// updated "C", edited "A" also gives "C".
		/// </summary>
		private static T MergeValue<T>( T _historycalValue, T _updatedValue, T _editedValue )
		{
			// EqualityComparer<T>.Default handles nulls and nullable types, so comparing null with
			// null counts as equal without throwing.
			if( !EqualityComparer<T>.Default.Equals( _historycalValue, _editedValue ) && EqualityComparer<T>.Default.Equals( _historycalValue, _updatedValue ) )
			{
				return _editedValue;
			}
			return _updatedValue;
		}

		/// <summary>
		/// Returns false at the first field that differs. The comparisons match InitWith, so IsSame
		/// returning true means InitWith with the same medical flag would change no column.
		/// Navigation properties are never compared.
		/// </summary>
		public override Boolean IsSame( AmcSupport _rhs, bool _includeMedicalProperties )
		{
			// The base comparison runs first, and a mismatch there skips every field below.
			if( !base.IsSame( _rhs, _includeMedicalProperties ) )
			{
				return false;
			}

			if( _includeMedicalProperties )
			{
				if( AmcSupportId != _rhs.AmcSupportId )
				{
					return false;
				}
				// Two null arrays are equal; otherwise the arrays must both be present and hold
				// the same bytes in the same order.
				if( ( AmcSupportTs == null && _rhs.AmcSupportTs != null ) || ( AmcSupportTs != null && _rhs.AmcSupportTs == null ) || ( AmcSupportTs != null && _rhs.AmcSupportTs != null && !_rhs.AmcSupportTs.SequenceEqual( AmcSupportTs ) ) )
				{
					return false;
				}
				// The user stamp is compared exactly here, Guid.Empty included, unlike InitWith,
				// which refuses to copy an empty one.
				if( AmcSupportUs != _rhs.AmcSupportUs )
				{
					return false;
				}
				// Milliseconds are dropped before comparing, as in InitWith, so 12:00:00.100 and
				// 12:00:00.999 are treated as the same date.
				if( AmcSupportDt.AddMilliseconds( -AmcSupportDt.Millisecond ) != _rhs.AmcSupportDt.AddMilliseconds( -_rhs.AmcSupportDt.Millisecond ) )
				{
					return false;
				}
			}
			if( RightsSupportType != _rhs.RightsSupportType )
			{
				return false;
			}
			if( DataType != _rhs.DataType )
			{
				return false;
			}
			if( ContentType != _rhs.ContentType )
			{
				return false;
			}
			if( ManagementType != _rhs.ManagementType )
			{
				return false;
			}
			if( AmcId != _rhs.AmcId )
			{
				return false;
			}
			if( BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode )
			{
				return false;
			}
			// Both sides are reduced to null or to the date without its millisecond part before
			// the nullable inequality operator compares them.
			if( ( BeneficiaryAmoServiceBegin == null ? ( DateTime? )null : ( ( ( DateTime )BeneficiaryAmoServiceBegin ).AddMilliseconds( -BeneficiaryAmoServiceBegin.Value.Millisecond ) ) ) != ( _rhs.BeneficiaryAmoServiceBegin == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.BeneficiaryAmoServiceBegin ).AddMilliseconds( -_rhs.BeneficiaryAmoServiceBegin.Value.Millisecond ) ) ) )
			{
				return false;
			}
			if( ( BeneficiaryAmoServiceEnd == null ? ( DateTime? )null : ( ( ( DateTime )BeneficiaryAmoServiceEnd ).AddMilliseconds( -BeneficiaryAmoServiceEnd.Value.Millisecond ) ) ) != ( _rhs.BeneficiaryAmoServiceEnd == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.BeneficiaryAmoServiceEnd ).AddMilliseconds( -_rhs.BeneficiaryAmoServiceEnd.Value.Millisecond ) ) ) )
			{
				return false;
			}
			if( CmuOrAmeType != _rhs.CmuOrAmeType )
			{
				return false;
			}
			if( AmoCmuAttestation != _rhs.AmoCmuAttestation )
			{
				return false;
			}
			if( Mutnum != _rhs.Mutnum )
			{
				return false;
			}
			if( AmcCode != _rhs.AmcCode )
			{
				return false;
			}
			if( ConventionType != _rhs.ConventionType )
			{
				return false;
			}
			if( SecondaryEndPoint != _rhs.SecondaryEndPoint )
			{
				return false;
			}
			if( MembershipNumber != _rhs.MembershipNumber )
			{
				return false;
			}
			if( AssuredIdentification != _rhs.AssuredIdentification )
			{
				return false;
			}
			if( ContractType != _rhs.ContractType )
			{
				return false;
			}
			if( RightsPeriodForcing != _rhs.RightsPeriodForcing )
			{
				return false;
			}
			if( RightsPeriodOpened != _rhs.RightsPeriodOpened )
			{
				return false;
			}
			if( ( RightsPeriodBegin == null ? ( DateTime? )null : ( ( ( DateTime )RightsPeriodBegin ).AddMilliseconds( -RightsPeriodBegin.Value.Millisecond ) ) ) != ( _rhs.RightsPeriodBegin == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.RightsPeriodBegin ).AddMilliseconds( -_rhs.RightsPeriodBegin.Value.Millisecond ) ) ) )
			{
				return false;
			}
			if( ( RightsPeriodEnd == null ? ( DateTime? )null : ( ( ( DateTime )RightsPeriodEnd ).AddMilliseconds( -RightsPeriodEnd.Value.Millisecond ) ) ) != ( _rhs.RightsPeriodEnd == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.RightsPeriodEnd ).AddMilliseconds( -_rhs.RightsPeriodEnd.Value.Millisecond ) ) ) )
			{
				return false;
			}
			if( GuarantiesForcing != _rhs.GuarantiesForcing )
			{
				return false;
			}
			if( EffectiveGuaranties != _rhs.EffectiveGuaranties )
			{
				return false;
			}
			if( VitaleEdi != _rhs.VitaleEdi )
			{
				return false;
			}
			if( StsSwitchCode != _rhs.StsSwitchCode )
			{
				return false;
			}
			if( ProcessingIndicator != _rhs.ProcessingIndicator )
			{
				return false;
			}
			if( RoutingCode != _rhs.RoutingCode )
			{
				return false;
			}
			if( HostIdentifier != _rhs.HostIdentifier )
			{
				return false;
			}
			if( DomainName != _rhs.DomainName )
			{
				return false;
			}
			if( AssociatedServicesType != _rhs.AssociatedServicesType )
			{
				return false;
			}
			if( AssociatedServicesContract != _rhs.AssociatedServicesContract )
			{
				return false;
			}
			if( SelectedConventionCompositeKey != _rhs.SelectedConventionCompositeKey )
			{
				return false;
			}
			if( VitaleRuf != _rhs.VitaleRuf )
			{
				return false;
			}
			if( PecReference != _rhs.PecReference )
			{
				return false;
			}
			if( PecResponsePresentation != _rhs.PecResponsePresentation )
			{
				return false;
			}
			if( PecResponseByThisAmc != _rhs.PecResponseByThisAmc )
			{
				return false;
			}
			if( PecPeriodValid != _rhs.PecPeriodValid )
			{
				return false;
			}
			if( PecThirdPayingMode != _rhs.PecThirdPayingMode )
			{
				return false;
			}
			if( DataMatrix != _rhs.DataMatrix )
			{
				return false;
			}
			if( ( ADRiQueryDate == null ? ( DateTime? )null : ( ( ( DateTime )ADRiQueryDate ).AddMilliseconds( -ADRiQueryDate.Value.Millisecond ) ) ) != ( _rhs.ADRiQueryDate == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.ADRiQueryDate ).AddMilliseconds( -_rhs.ADRiQueryDate.Value.Millisecond ) ) ) )
			{
				return false;
			}
			if( ADRiRightsSupportCode != _rhs.ADRiRightsSupportCode )
			{
				return false;
			}
			if( ( ADRiQueryResponseDate == null ? ( DateTime? )null : ( ( ( DateTime )ADRiQueryResponseDate ).AddMilliseconds( -ADRiQueryResponseDate.Value.Millisecond ) ) ) != ( _rhs.ADRiQueryResponseDate == null ? ( DateTime? )null : ( ( ( DateTime )_rhs.ADRiQueryResponseDate ).AddMilliseconds( -_rhs.ADRiQueryResponseDate.Value.Millisecond ) ) ) )
			{
				return false;
			}
			// Reaching this line means every compared field matched.
			return true;
		}

		#endregion

		#region properties

		/// <summary>
		/// Primary key, exposed to the base class through Id.
		/// </summary>
		public Guid AmcSupportId { get; set; }
		/// <summary>
		/// Row-version bytes, exposed as TimeStampDatas and compared by content with SequenceEqual.
		/// </summary>
		public byte[] AmcSupportTs { get; set; }
		public Guid AmcSupportUs { get; set; }
		/// <summary>
		/// Last-change date, exposed as TimeStamp; equality checks outside Merge ignore its
		/// millisecond part.
		/// </summary>
		public DateTime AmcSupportDt { get; set; }
		public eRightsSupportType RightsSupportType { get; set; }
		public eAmcDataType DataType { get; set; }
		public eAmcSupportContentType ContentType { get; set; }
		public eAmcManagementType ManagementType { get; set; }
		public Guid? AmcId { get; set; }
		public eBeneficiaryAmoService BeneficiaryAmoServiceCode { get; set; }
		public DateTime? BeneficiaryAmoServiceBegin { get; set; }
		public DateTime? BeneficiaryAmoServiceEnd { get; set; }
		public eCmuOrAmeType? CmuOrAmeType { get; set; }
		public bool? AmoCmuAttestation { get; set; }
		/// <summary>
		/// The DataAnnotations DisplayFormat setting tells components that honour it to keep an
		/// empty string instead of converting it to null.
		/// </summary>
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String Mutnum { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String AmcCode { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String ConventionType { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String SecondaryEndPoint { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String MembershipNumber { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String AssuredIdentification { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String ContractType { get; set; }
		public bool RightsPeriodForcing { get; set; }
		public bool RightsPeriodOpened { get; set; }
		public DateTime? RightsPeriodBegin { get; set; }
		public DateTime? RightsPeriodEnd { get; set; }
		public bool GuarantiesForcing { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String EffectiveGuaranties { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String VitaleEdi { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String StsSwitchCode { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String ProcessingIndicator { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String RoutingCode { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String HostIdentifier { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String DomainName { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String AssociatedServicesType { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String AssociatedServicesContract { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String SelectedConventionCompositeKey { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String VitaleRuf { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String PecReference { get; set; }
		public bool PecResponsePresentation { get; set; }
		public bool PecResponseByThisAmc { get; set; }
		public bool PecPeriodValid { get; set; }
		public eAmcPecResponseThirdPayingMode PecThirdPayingMode { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String DataMatrix { get; set; }
	
		public DateTime? ADRiQueryDate { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayFormat( ConvertEmptyStringToNull = false )]
		public String ADRiRightsSupportCode { get; set; }
		public DateTime? ADRiQueryResponseDate { get; set; }
	
		/// <summary>
		/// The navigation references and collections are not columns. They are filled through
		/// NavigationProperties and NavigationCollections, or by InitWith.
		/// </summary>
		[SQLite.Ignore]
		public Amc Amc { get; set; }
		[SQLite.Ignore]
		public ICollection<Invoice> Invoices { get; private set; }
		[SQLite.Ignore]
		public ICollection<Prescription> Prescriptions { get; private set; }
		[SQLite.Ignore]
		public ICollection<Patient> VitalePatients { get; private set; }
		[SQLite.Ignore]
		public ICollection<Patient> Patients { get; private set; }
	
		[SQLite.Ignore]
		public AmcSupportFormula AmcSupportFormula { get; set; }
		[SQLite.Ignore]
		public ICollection<Prescription> ADRiAmcSupportPrescriptions { get; private set; }

		/// <summary>
		/// A new array is built on each read and exposes all five collections to the base class.
		/// Passing the typed collections as IEnumerable&lt;IStructuredEntity&gt; relies on
		/// interface covariance.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[]
				{
					Invoices
					, Prescriptions
					, VitalePatients
					, Patients
					, ADRiAmcSupportPrescriptions
				};
			}
		}

		/// <summary>
		/// Each entry bundles a setter, a getter and an id writer for one single-valued reference.
		/// Setting Amc also writes AmcId. The formula entry ignores the id, because
		/// SetNewIdsAndTimeStampsOfAmcSupport gives the formula the same Id as its support.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[]
				{
					new NavigationProperty(
						e => Amc = ( Amc )e
						, () => Amc
						, id => AmcId = id )
					, new NavigationProperty(
						e => this.AmcSupportFormula = ( AmcSupportFormula )e
						, () => this.AmcSupportFormula
						, id => { } )
				};
			}
		}

		#endregion

		#region IStructuredEntity Members

		/// <summary>
		/// These overrides map the base class's identity and stamp members onto this table's own
		/// columns. They are ignored by SQLite so the same value is not stored twice.
		/// </summary>
		[SQLite.Ignore]
		public override Guid Id { get => AmcSupportId; set => AmcSupportId = value;}
		[SQLite.Ignore]
		public override byte[] TimeStampDatas { get => AmcSupportTs; set => AmcSupportTs = value;}
		[SQLite.Ignore]
		public override DateTime TimeStamp { get => AmcSupportDt; set => AmcSupportDt = value;}
		[SQLite.Ignore]
		public override Guid UserStamp { get => AmcSupportUs; set => AmcSupportUs = value;}

		/// <summary>
		/// Fixes the entity kind reported to the base class.
		/// </summary>
		[SQLite.Ignore]
		public override eMedicalType MedicalType => eMedicalType.AmcSupport;
		/// <summary>
		/// Always false for this type, whatever the field values.
		/// </summary>
		[SQLite.Ignore]
		public override bool ContainsHealthData => false;

		#endregion

		#region methods

		/// <summary>
		/// Gives the support, and its formula if present, a fresh identity so the pair can be saved
		/// as a new row. A null argument is a no-op.
		/// </summary>
		public static void SetNewIdsAndTimeStampsOfAmcSupport( AmcSupport _amcSupport )
		{
			if( _amcSupport != null )
			{
				// The new Id must be assigned before the formula copies it below, or the formula
				// would keep the old key.
				_amcSupport.Id = Guid.NewGuid();
				_amcSupport.TimeStamp = DateTime.Now;
				_amcSupport.TimeStampDatas = null;
				// Clearing TimeStampDatas drops the old row version, so the copy carries no
				// version of the row it came from.
				if( _amcSupport.AmcSupportFormula != null )
				{
					AmcSupportFormula lAmcSupportFormula = _amcSupport.AmcSupportFormula;
					// The formula shares its support's Id, which is what the formula
					// NavigationProperty relies on when it ignores the id.
					lAmcSupportFormula.Id = _amcSupport.Id;
					lAmcSupportFormula.TimeStamp = DateTime.Now;
					lAmcSupportFormula.TimeStampDatas = null;
				}
			}
		}

		/// <summary>
		/// Builds a new support with a fresh Id and copies only a subset of the columns.
		/// ContentType, the Pec fields, DataMatrix, the ADRi fields, the timestamp bytes, Amc, the
		/// formula and the collections are left at their defaults.
		/// </summary>
		public AmcSupport CloneProperties()
		{
			AmcSupport lAmcSupport = new AmcSupport();

			// The new Guid means the clone is never treated as the same row as its source.
			lAmcSupport.AmcSupportId = Guid.NewGuid();
			lAmcSupport.AmcSupportUs = this.AmcSupportUs;
			lAmcSupport.AmcSupportDt = this.AmcSupportDt;
			lAmcSupport.RightsSupportType = this.RightsSupportType;
			lAmcSupport.ManagementType = this.ManagementType;
			lAmcSupport.DataType = this.DataType;
			lAmcSupport.BeneficiaryAmoServiceCode = this.BeneficiaryAmoServiceCode;
			lAmcSupport.CmuOrAmeType = this.CmuOrAmeType;
			lAmcSupport.AmoCmuAttestation = this.AmoCmuAttestation;
			lAmcSupport.AmcId = this.AmcId;
			lAmcSupport.Mutnum = this.Mutnum;
			lAmcSupport.AmcCode = this.AmcCode;
			lAmcSupport.ConventionType = this.ConventionType;
			lAmcSupport.SecondaryEndPoint = this.SecondaryEndPoint;
			lAmcSupport.ContractType = this.ContractType;
			lAmcSupport.MembershipNumber = this.MembershipNumber;
			lAmcSupport.AssuredIdentification = this.AssuredIdentification;
			lAmcSupport.GuarantiesForcing = this.GuarantiesForcing;
			lAmcSupport.EffectiveGuaranties = this.EffectiveGuaranties;
			lAmcSupport.RightsPeriodForcing = this.RightsPeriodForcing;
			lAmcSupport.RightsPeriodOpened = this.RightsPeriodOpened;
			lAmcSupport.RightsPeriodBegin = this.RightsPeriodBegin;
			lAmcSupport.RightsPeriodEnd = this.RightsPeriodEnd;
			lAmcSupport.StsSwitchCode = this.StsSwitchCode;
			lAmcSupport.ProcessingIndicator = this.ProcessingIndicator;
			lAmcSupport.RoutingCode = this.RoutingCode;
			lAmcSupport.HostIdentifier = this.HostIdentifier;
			lAmcSupport.DomainName = this.DomainName;
			lAmcSupport.AssociatedServicesType = this.AssociatedServicesType;
			lAmcSupport.AssociatedServicesContract = this.AssociatedServicesContract;
			lAmcSupport.VitaleEdi = this.VitaleEdi;
			lAmcSupport.VitaleRuf = this.VitaleRuf;
			lAmcSupport.SelectedConventionCompositeKey = this.SelectedConventionCompositeKey;

			// The AmoSupport state and the computed management type are not carried over, so the
			// clone needs SetAmoSupport before either management check.
			return lAmcSupport;
		}

		/// <summary>
		/// Parses VitaleEdi into convention access criteria using a layout chosen by its first
		/// character. It returns null, not an empty array, when nothing is found.
		/// </summary>
		public AmcConventionAccessCriterion[] GetVitaleEdiConventionAccessCriterions()
		{
			List<AmcConventionAccessCriterion> lAmcConventionAccessCriterions = new List<AmcConventionAccessCriterion>();

			// A null or empty VitaleEdi is handled here, which matters because the constructor
			// leaves VitaleEdi null.
			if( !string.IsNullOrEmpty( VitaleEdi ) )
			{
				// Substring is safe at this point because the string has at least one character.
				String lPecUnit = VitaleEdi.Substring( 0, 1 );
				// Only "1" and "2" are handled; any other first character yields no criteria, and
				// the method returns null.
				switch( lPecUnit )
				{
					case "1":
					{
						// Both offsets come from the fixed layout of the first kind of value: a
						// two-character system at offset 1 and a three-character value at offset
						// 3. Both are read with SSubstring, as in the other layout, so a shorter
						// VitaleEdi does not throw.
						String lPecUnitValueSystem = VitaleEdi.SSubstring( 1, 2 ).Trim();
						String lPecUnitValue = VitaleEdi.SSubstring( 3, 3 ).Trim();
						if( lPecUnitValueSystem.Length > 0 || lPecUnitValue.Length > 0 )
						{
							lAmcConventionAccessCriterions.Add( new AmcConventionAccessCriterion( lPecUnitValueSystem, lPecUnitValue ) );
						}
					}
					break;
					case "2":
					{
						// With i starting at 1 and stepping by 2 below 3, the loop runs once: one
						// two-character system is read at offset 1.
						for( int i = 1; i < 3; i += 2 )
						{
							String lPecUnitValueSystem = VitaleEdi.SSubstring( i, 2 ).Trim();
							// The value offsets are 5, 8, 11 and 14, giving up to four
							// three-character values that are each paired with the same system.
							for( int j = 5; j < 15; j += 3 )
							{
								String lPecUnitValue = VitaleEdi.SSubstring( j, 3 ).Trim();
								// A pair is kept when either part is non-empty. So a non-empty
								// system with four blank values still adds four criteria, each
								// with an empty value.
								if( lPecUnitValueSystem.Length > 0 || lPecUnitValue.Length > 0 )
								{
									lAmcConventionAccessCriterions.Add( new AmcConventionAccessCriterion( lPecUnitValueSystem, lPecUnitValue ) );
								}
							}
						}
					}
					break;
				}
			}

			// Callers must check for null: it is returned instead of an empty array when no
			// criterion was added.
			return ( lAmcConventionAccessCriterions.Count == 0 ? null : lAmcConventionAccessCriterions.ToArray() );
		}

		/// <summary>
		/// Falls back to the stored ManagementType until a value is assigned. For example, stored
		/// ST with nothing assigned reads ST, and after assigning AA it reads AA. Once assigned, it
		/// cannot return to the stored value, because the setter takes a non-nullable value.
		/// </summary>
		public eAmcManagementType ComputedManagementType
		{
			get
			{
				// The override lives in a private field that is not copied by the copy
				// constructor, InitWith, Merge or CloneProperties.
				return __computedManagementType.HasValue ? __computedManagementType.Value : ManagementType;
			}
			set
			{
				__computedManagementType = value;
			}
		}

		/// <summary>
		/// Throws InvalidOperationException unless SetAmoSupport was called first. Returns true for
		/// Unknown or AA, judged on the computed type rather than the stored one.
		/// </summary>
		public bool IsSingleManagement()
		{
			this.CheckIfAmoSupportSetted();
			return this.ComputedManagementType == eAmcManagementType.Unknown || this.ComputedManagementType == eAmcManagementType.AA;
		}

		/// <summary>
		/// Has the same precondition as IsSingleManagement and is true only for ST. Any value other
		/// than Unknown, AA and ST makes both checks false.
		/// </summary>
		public bool IsSeparateManagement()
		{
			this.CheckIfAmoSupportSetted();
			return this.ComputedManagementType == eAmcManagementType.ST;
		}

		/// <summary>
		/// Guards the management checks so that they run only after SetAmoSupport.
		/// </summary>
		private void CheckIfAmoSupportSetted()
		{
			if( !IsAmoSupportSetted() )
			{
				throw new InvalidOperationException( "Le support AMO doit d'abord être défini." );
			}
		}

		/// <summary>
		/// Returns whatever SetAmoSupport stored, which may be null even after the flag is set.
		/// </summary>
		public AmoSupport GetAmoSupport()
		{
			return this.AmoSupport;
		}

		/// <summary>
		/// Reflects only whether SetAmoSupport was called on this instance, not whether the stored
		/// support is non-null.
		/// </summary>
		public bool IsAmoSupportSetted()
		{
			return this.AmoSupportSetted;
		}

		/// <summary>
		/// Calling this with null still sets the flag, so the management checks stop throwing even
		/// though GetAmoSupport returns null.
		/// </summary>
		public void SetAmoSupport( AmoSupport _amoSupport )
		{
			this.AmoSupport = _amoSupport;
			this.AmoSupportSetted = true;
		}

		/// <summary>
		/// Writes a short multi-line summary of the management type, AmcId and four identifying
		/// strings, one per line.
		/// </summary>
		public override String ToString()
		{
			using( StringWriter lResult = new StringWriter() )
			{
				// A null AmcId is formatted as an empty value after the colon.
				lResult.WriteLine( string.Format( "ManagementType {0}", ManagementType ) );
				lResult.WriteLine( string.Format( "AmcId : {0}", AmcId ) );

				lResult.WriteLine( "Mutnum : " + Mutnum );
				lResult.WriteLine( "AmcCode : " + AmcCode );
				lResult.WriteLine( "ConventionType : " + ConventionType );
				lResult.WriteLine( "SecondaryEndPoint : " + SecondaryEndPoint );
				return lResult.ToString();
			}
		}

		#endregion

		#region fields

		/// <summary>
		/// This support is set only through SetAmoSupport. It is a private field, not a mapped
		/// property, so it is not stored as a column.
		/// </summary>
		AmoSupport AmoSupport = null;
		/// <summary>
		/// Null means no override, so ComputedManagementType reads the stored ManagementType.
		/// </summary>
		eAmcManagementType? __computedManagementType = null;
		/// <summary>
		/// Kept separate from the AmoSupport field so that a call passing null still counts as
		/// having set it.
		/// </summary>
		bool AmoSupportSetted = false;

		#endregion
	}
}
