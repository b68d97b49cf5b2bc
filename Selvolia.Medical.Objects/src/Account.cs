/*
 * Maps an accounting account to the SQLite table "Account": a unique account number, the owning
 * accountancy id, and five related collections. The synchronisation pattern matches the other
 * entities. The copy constructor clones the data fields. InitWith copies another instance's values
 * and reports changes. Merge performs a three-way field merge. IsSame compares. Tracking dates are
 * compared after truncation to whole seconds. The constructor makes every collection an empty
 * HashSet, so a new account never exposes a null collection. AccountEntitled is copied by the copy
 * constructor, but these overrides of InitWith, Merge and IsSame do not handle it themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	[Table("Account")]
	public class Account : AlbusAirMobileWithAccountEntitled<Account>
	{
		#region Constructeurs

		public Account() : base()
		{
			// Empty rather than null. With ConvertEmptyStringToNull = false on the property, the
			// empty string is kept as is.
			UniqueAccountNumber = "";
			// The collection setters are private, so only this constructor and InitWith replace
			// these sets.
			DepreciationAccountAssets = new HashSet<Asset>();
			FiscalYearAccounts = new HashSet<FiscalYearAccount>();
			FiscalYearRevenueCreationHpDefaultAccounts = new HashSet<FiscalYearRevenueCreationHpDefaultAccount>();
			AssetDeductibleExpenses = new HashSet<Asset>();
			AssetNotDeductibleExpenses = new HashSet<Asset>();
		}

		public Account(Account _rhs) : this()
		{
			AccountId = _rhs.AccountId;
			// The timestamp is taken when one side is null or the bytes differ; the array
			// reference is shared, not cloned.
			if (AccountTs == null && _rhs.AccountTs != null || AccountTs != null && _rhs.AccountTs == null)
				AccountTs = _rhs.AccountTs;
			else
				if (_rhs.AccountTs != null && AccountTs != null && !AccountTs.SequenceEqual(_rhs.AccountTs))
					AccountTs = _rhs.AccountTs;

			AccountUs = _rhs.AccountUs;
			AccountDt = _rhs.AccountDt;
			UniqueAccountNumber = _rhs.UniqueAccountNumber;
			AccountancyId = _rhs.AccountancyId;
			AccountEntitled = _rhs.AccountEntitled;
		}

		#endregion

		#region Synchronisation

		/// <summary>
		/// Tracking fields are synchronised only with _includeMedicalProperties. Timestamp
		/// differences count as a change only with _includeTimeStampChanges. An empty user Guid
		/// from the other side is never copied.
		/// </summary>
		protected override bool InitWith(Account _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (AccountId != _rhs.AccountId)
				{
					AccountId = _rhs.AccountId;
					changed = true;
				}

				if (AccountTs == null && _rhs.AccountTs != null || AccountTs != null && _rhs.AccountTs == null)
				{
					AccountTs = _rhs.AccountTs;
					changed |= _includeTimeStampChanges;
				}
				else if (_rhs.AccountTs != null && AccountTs != null && !AccountTs.SequenceEqual(_rhs.AccountTs))
				{
					AccountTs = _rhs.AccountTs;
					changed |= _includeTimeStampChanges;
				}

				if (AccountUs != _rhs.AccountUs && _rhs.AccountUs != Guid.Empty)
				{
					AccountUs = _rhs.AccountUs;
					changed = true;
				}

				// Sub-second differences are not a change: 10:15:30.2 and 10:15:30.9 both truncate
				// to 10:15:30.
				if (WithoutMilliseconds(AccountDt) != WithoutMilliseconds(_rhs.AccountDt))
				{
					AccountDt = _rhs.AccountDt;
					changed = true;
				}
			}

			// String == is an ordinal, case-sensitive comparison; "" and null count as different.
			if (UniqueAccountNumber != _rhs.UniqueAccountNumber)
			{
				UniqueAccountNumber = _rhs.UniqueAccountNumber;
				changed = true;
			}

			if (AccountancyId != _rhs.AccountancyId)
			{
				AccountancyId = _rhs.AccountancyId;
				changed = true;
			}

			// Always reports a change. The other instance's collection objects are assigned by
			// reference, so both accounts then share the same sets.
			if (_includeNavigationProperties)
			{
				changed = true;
				DepreciationAccountAssets = _rhs.DepreciationAccountAssets;
				FiscalYearAccounts = _rhs.FiscalYearAccounts;
				FiscalYearRevenueCreationHpDefaultAccounts = _rhs.FiscalYearRevenueCreationHpDefaultAccounts;
				Accountancy = _rhs.Accountancy;
				AssetDeductibleExpenses = _rhs.AssetDeductibleExpenses;
				AssetNotDeductibleExpenses = _rhs.AssetNotDeductibleExpenses;
			}

			return changed;
		}

		/// <summary>
		/// The edited value is kept only when it changed from the historical one and the updated
		/// one did not; in every other case, including a change on both sides, the updated value
		/// wins.
		/// </summary>
		protected override void Merge(Account _historycalEntity, Account _updatedEntity, Account _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			UniqueAccountNumber = _historycalEntity.UniqueAccountNumber != _editedEntity.UniqueAccountNumber && _historycalEntity.UniqueAccountNumber == _updatedEntity.UniqueAccountNumber
				? _editedEntity.UniqueAccountNumber
				: _updatedEntity.UniqueAccountNumber;

			AccountancyId = _historycalEntity.AccountancyId != _editedEntity.AccountancyId && _historycalEntity.AccountancyId == _updatedEntity.AccountancyId
				? _editedEntity.AccountancyId
				: _updatedEntity.AccountancyId;
		}

		/// <summary>
		/// Collections and the Accountancy reference are not compared; beyond the tracking fields,
		/// only the account number and the accountancy id decide equality.
		/// </summary>
		public override bool IsSame(Account _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (AccountId != _rhs.AccountId)
					return false;
				if (AccountTs == null && _rhs.AccountTs != null || AccountTs != null && _rhs.AccountTs == null)
					return false;
				if (AccountTs != null && _rhs.AccountTs != null && !AccountTs.SequenceEqual(_rhs.AccountTs))
					return false;
				if (AccountUs != _rhs.AccountUs)
					return false;
				if (WithoutMilliseconds(AccountDt) != WithoutMilliseconds(_rhs.AccountDt))
					return false;
			}

			return UniqueAccountNumber == _rhs.UniqueAccountNumber
				&& AccountancyId == _rhs.AccountancyId;
		}

		private static DateTime WithoutMilliseconds(DateTime dt)
		{
			// Removes every tick below one second, unlike a millisecond-only cut: 10:15:30.7654321
			// has 7,654,321 ticks modulo TicksPerSecond and becomes 10:15:30.0000000.
			return dt.AddTicks(-(dt.Ticks % TimeSpan.TicksPerSecond));
		}

		#endregion

		#region Propriétés de Contract

		/// <summary>
		/// Identifiant du compte
		/// </summary>
		public Guid AccountId { get; set; } 
		
		/// <summary>
		/// Timestamp de suivi
		/// </summary>
		public byte[] AccountTs { get; set; } 
		
		/// <summary>
		/// Utilisateur ayant initié le suivi
		/// </summary>
		public Guid AccountUs { get; set; }		

		/// <summary>
		/// Date initiale du suivi
		/// </summary>
		public DateTime AccountDt { get; set; }

		/// <summary>
		/// Numéro de compte unique
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string UniqueAccountNumber { get; set; } 

		/// <summary>
		/// Identifiant du cabinet comptable propriétaire pour la synchro
		/// </summary>
		public Guid AccountancyId { get; set; } 
		
		/// <summary>
		/// Collection des immobilisations associées aux comptes d'amortissement
		/// </summary>
		[Ignore]
		public ICollection<Asset> DepreciationAccountAssets { get; private set; }

		/// <summary>
		/// Collection des comptes associés aux exercices
		/// </summary>
		[Ignore]
		public ICollection<FiscalYearAccount> FiscalYearAccounts { get; private set; }

		/// <summary>
		/// Collection des comptes associés aux exercices où ce compte est le compte par défaut utilisé pour la création automatique des recettes honoraires
		/// </summary>
		[Ignore]
		public ICollection<FiscalYearRevenueCreationHpDefaultAccount> FiscalYearRevenueCreationHpDefaultAccounts { get; private set; }

		/// <summary>
		/// Cabinet comptable
		/// </summary>
		[Ignore]
		public Accountancy Accountancy { get; set; }

		/// <summary>
		/// Collection des immobilisations associées aux comptes de frais
		/// </summary>
		[Ignore]
		public ICollection<Asset> AssetDeductibleExpenses { get; private set; }

		/// <summary>
		/// Collection des immobilisations associées aux comptes de frais
		/// </summary>
		[Ignore]
		public ICollection<Asset> AssetNotDeductibleExpenses { get; private set; }

		#endregion

		#region Prop en lecture seule de Object

		protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<IStructuredEntity>> NavigationCollections
		{
			// Lists all five collections, in a fixed order, as the entity's child collections.
			get { return new IEnumerable<IStructuredEntity>[] { DepreciationAccountAssets, FiscalYearAccounts, FiscalYearRevenueCreationHpDefaultAccounts, AssetDeductibleExpenses, AssetNotDeductibleExpenses }; }
		}

		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get 
			{
				// Accountancy is the only single navigation link. Its delegates assign the object,
				// read it back, and set AccountancyId.
				return new[] 
				{
					new NavigationProperty(
						e => Accountancy = (Accountancy)e,
						() => Accountancy,
						id => AccountancyId= id )
				};
			}
		}

		/// <summary>
		/// Id de l'objet ( = Object Id)
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			// Generic identity and tracking members map onto the Account* columns and are kept out
			// of the table by [Ignore].
			get { return AccountId; }
			set { AccountId = value; }
		}

		/// <summary>
		/// Date initiale du suivi
		/// </summary>
		[Ignore]
		public override DateTime TimeStamp
		{
			get { return AccountDt; }
			set { AccountDt = value; }
		}

		/// <summary>
		/// Timestamp de suivi
		/// </summary>
		[Ignore]
		public override Byte[] TimeStampDatas
		{
			get { return AccountTs; }
			set { AccountTs = value; }
		}

		/// <summary>
		/// Utilisateur ayant initié le suivi
		/// </summary>
		[Ignore]
		public override Guid UserStamp
		{
			get { return AccountUs; }
			set { AccountUs = value; }
		}

		/// <summary>
		/// Détermine si l'objet contient des données de santé
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData { get { return false; } }

		/// <summary>
		/// Type médial de l'objet
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			// Fixed type tag; ContainsHealthData above is likewise always false for accounts.
			get { return eMedicalType.Account; }
		}

		#endregion
	}
}
