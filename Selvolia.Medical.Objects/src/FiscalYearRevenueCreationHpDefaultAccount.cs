/*
 * Maps one row of the FiscalYearRevenueCreationHpDefaultAccount table, linking a
 * FiscalYearRevenueCreationHp record to an Account id with an eHpDefaultAccountType. The copy
 * constructor and InitWith copy values from another instance; InitWith also reports whether
 * anything differed. IsSame runs the same comparisons without changing anything, and Merge
 * resolves the three link fields from a historical, an updated and an edited copy. The id,
 * timestamp bytes, user stamp and date columns back the base class's Id, TimeStampDatas, UserStamp
 * and TimeStamp overrides. NavigationProperties gives the base class getter and setter pairs for
 * the two related objects, each with the setter of its id field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;
using Selvolia.Dmp.Contract;
using Selvolia.Medical.WebApp.Core;

namespace Selvolia.Medical.Objects
{
	[Table("FiscalYearRevenueCreationHpDefaultAccount")]
	public class FiscalYearRevenueCreationHpDefaultAccount : AlbusAirMobileObject<FiscalYearRevenueCreationHpDefaultAccount>
	{
		public FiscalYearRevenueCreationHpDefaultAccount() { }

		/// <summary>
		/// Copies every stored column but not the Account and FiscalYearRevenueCreationHp
		/// navigation objects.
		/// </summary>
		public FiscalYearRevenueCreationHpDefaultAccount(FiscalYearRevenueCreationHpDefaultAccount _rhs) : this()
		{
			FiscalYearRevenueCreationHpDefaultAccountId = _rhs.FiscalYearRevenueCreationHpDefaultAccountId;
			// On a freshly built object the timestamp is still null, so the rhs array is taken
			// whenever it is non-null. The array reference is shared, not cloned.
			if ((FiscalYearRevenueCreationHpDefaultAccountTs == null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null) || (FiscalYearRevenueCreationHpDefaultAccountTs != null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs == null))
				FiscalYearRevenueCreationHpDefaultAccountTs = _rhs.FiscalYearRevenueCreationHpDefaultAccountTs;
			else if (_rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null && FiscalYearRevenueCreationHpDefaultAccountTs != null && !_rhs.FiscalYearRevenueCreationHpDefaultAccountTs.SequenceEqual(FiscalYearRevenueCreationHpDefaultAccountTs))
				FiscalYearRevenueCreationHpDefaultAccountTs = _rhs.FiscalYearRevenueCreationHpDefaultAccountTs;
			FiscalYearRevenueCreationHpDefaultAccountUs = _rhs.FiscalYearRevenueCreationHpDefaultAccountUs;
			FiscalYearRevenueCreationHpDefaultAccountDt = _rhs.FiscalYearRevenueCreationHpDefaultAccountDt;
			FiscalYearRevenueCreationHpId = _rhs.FiscalYearRevenueCreationHpId;
			HpDefaultAccountType = _rhs.HpDefaultAccountType;
			HpDefaultAccountId = _rhs.HpDefaultAccountId;
		}

		/// <summary>
		/// Returns true if the base or any copied field differed. The four bookkeeping columns are
		/// only compared and copied when _includeMedicalProperties is set, while the three link
		/// fields are always handled.
		/// </summary>
		protected override bool InitWith(FiscalYearRevenueCreationHpDefaultAccount _rhs, bool _includeNavigationProperties,
			bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var hasChanges = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (FiscalYearRevenueCreationHpDefaultAccountId != _rhs.FiscalYearRevenueCreationHpDefaultAccountId)
				{
					FiscalYearRevenueCreationHpDefaultAccountId = _rhs.FiscalYearRevenueCreationHpDefaultAccountId;
					hasChanges = true;
				}
				// Arrays are compared by content through SequenceEqual. A changed timestamp is
				// still copied, but it only counts as a change when _includeTimeStampChanges is
				// true.
				if ((FiscalYearRevenueCreationHpDefaultAccountTs == null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null) || (FiscalYearRevenueCreationHpDefaultAccountTs != null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs == null))
				{
					FiscalYearRevenueCreationHpDefaultAccountTs = _rhs.FiscalYearRevenueCreationHpDefaultAccountTs;
					hasChanges |= _includeTimeStampChanges;
				}
				else if (_rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null && FiscalYearRevenueCreationHpDefaultAccountTs != null && !_rhs.FiscalYearRevenueCreationHpDefaultAccountTs.SequenceEqual(FiscalYearRevenueCreationHpDefaultAccountTs))
				{
					FiscalYearRevenueCreationHpDefaultAccountTs = _rhs.FiscalYearRevenueCreationHpDefaultAccountTs;
					hasChanges |= _includeTimeStampChanges;
				}
				// An empty Guid in rhs never overwrites an existing user stamp. For example, a
				// stored stamp X with rhs Guid.Empty leaves X and reports no change.
				if (FiscalYearRevenueCreationHpDefaultAccountUs != _rhs.FiscalYearRevenueCreationHpDefaultAccountUs && _rhs.FiscalYearRevenueCreationHpDefaultAccountUs != Guid.Empty)
				{
					FiscalYearRevenueCreationHpDefaultAccountUs = _rhs.FiscalYearRevenueCreationHpDefaultAccountUs;
					hasChanges = true;
				}
				// Both dates drop their millisecond part before comparing, so 10:00:00.250 and
				// 10:00:00.900 count as equal and nothing is copied. Ticks finer than a
				// millisecond are not removed and still take part.
				if (FiscalYearRevenueCreationHpDefaultAccountDt.AddMilliseconds(-FiscalYearRevenueCreationHpDefaultAccountDt.Millisecond) != _rhs.FiscalYearRevenueCreationHpDefaultAccountDt.AddMilliseconds(-_rhs.FiscalYearRevenueCreationHpDefaultAccountDt.Millisecond))
				{
					FiscalYearRevenueCreationHpDefaultAccountDt = _rhs.FiscalYearRevenueCreationHpDefaultAccountDt;
					hasChanges = true;
				}
			}
			// The link fields are compared even when medical properties are excluded.
			if (FiscalYearRevenueCreationHpId != _rhs.FiscalYearRevenueCreationHpId)
			{
				FiscalYearRevenueCreationHpId = _rhs.FiscalYearRevenueCreationHpId;
				hasChanges = true;
			}
			if (HpDefaultAccountType != _rhs.HpDefaultAccountType)
			{
				HpDefaultAccountType = _rhs.HpDefaultAccountType;
				hasChanges = true;
			}
			if (HpDefaultAccountId != _rhs.HpDefaultAccountId)
			{
				HpDefaultAccountId = _rhs.HpDefaultAccountId;
				hasChanges = true;
			}

			// When navigation properties are included, a change is always reported, even if the
			// same references are copied.
			if (_includeNavigationProperties)
			{
				hasChanges = true;

				Account = _rhs.Account;
				FiscalYearRevenueCreationHp = _rhs.FiscalYearRevenueCreationHp;
			}
			return hasChanges;
		}

		/// <summary>
		/// Three-way merge per field: a value changed only on the edited side is kept, and in every
		/// other case the updated value wins. For example, historical A, updated A, edited B gives
		/// B; historical A, updated C, edited B gives C; historical A, edited A gives the updated
		/// value.
		/// </summary>
		protected override void Merge(FiscalYearRevenueCreationHpDefaultAccount _historycalEntity, FiscalYearRevenueCreationHpDefaultAccount _updatedEntity, FiscalYearRevenueCreationHpDefaultAccount _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if (_historycalEntity.FiscalYearRevenueCreationHpId != _editedEntity.FiscalYearRevenueCreationHpId)
			{
				if (_historycalEntity.FiscalYearRevenueCreationHpId == _updatedEntity.FiscalYearRevenueCreationHpId)
					FiscalYearRevenueCreationHpId = _editedEntity.FiscalYearRevenueCreationHpId;
				else
					FiscalYearRevenueCreationHpId = _updatedEntity.FiscalYearRevenueCreationHpId;
			}
			else
				FiscalYearRevenueCreationHpId = _updatedEntity.FiscalYearRevenueCreationHpId;
			if (_historycalEntity.HpDefaultAccountType != _editedEntity.HpDefaultAccountType)
			{
				if (_historycalEntity.HpDefaultAccountType == _updatedEntity.HpDefaultAccountType)
					HpDefaultAccountType = _editedEntity.HpDefaultAccountType;
				else
					HpDefaultAccountType = _updatedEntity.HpDefaultAccountType;
			}
			else
				HpDefaultAccountType = _updatedEntity.HpDefaultAccountType;
			if (_historycalEntity.HpDefaultAccountId != _editedEntity.HpDefaultAccountId)
			{
				if (_historycalEntity.HpDefaultAccountId == _updatedEntity.HpDefaultAccountId)
					HpDefaultAccountId = _editedEntity.HpDefaultAccountId;
				else
					HpDefaultAccountId = _updatedEntity.HpDefaultAccountId;
			}
			else
				HpDefaultAccountId = _updatedEntity.HpDefaultAccountId;
		}

		/// <summary>
		/// Unlike InitWith, a timestamp difference here always makes the objects differ, whatever
		/// the timestamp setting, and an empty user stamp on rhs still counts as a difference.
		/// Navigation objects are not compared.
		/// </summary>
		public override bool IsSame(FiscalYearRevenueCreationHpDefaultAccount _rhs, bool _includeMedicalProperties)
		{
			if(!base.IsSame(_rhs, _includeMedicalProperties))
				return false;
			if (_includeMedicalProperties)
			{
				if(FiscalYearRevenueCreationHpDefaultAccountId != _rhs.FiscalYearRevenueCreationHpDefaultAccountId)
					return false;
				if ((FiscalYearRevenueCreationHpDefaultAccountTs == null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null) || (FiscalYearRevenueCreationHpDefaultAccountTs != null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs == null) || (FiscalYearRevenueCreationHpDefaultAccountTs != null && _rhs.FiscalYearRevenueCreationHpDefaultAccountTs != null && !_rhs.FiscalYearRevenueCreationHpDefaultAccountTs.SequenceEqual(FiscalYearRevenueCreationHpDefaultAccountTs)))
					return false;
				if(FiscalYearRevenueCreationHpDefaultAccountUs != _rhs.FiscalYearRevenueCreationHpDefaultAccountUs)
					return false;
				if(FiscalYearRevenueCreationHpDefaultAccountDt.AddMilliseconds(-FiscalYearRevenueCreationHpDefaultAccountDt.Millisecond) != _rhs.FiscalYearRevenueCreationHpDefaultAccountDt.AddMilliseconds(-_rhs.FiscalYearRevenueCreationHpDefaultAccountDt.Millisecond))
					return false;
			}
			if(FiscalYearRevenueCreationHpId != _rhs.FiscalYearRevenueCreationHpId)
				return false;
			if(HpDefaultAccountType != _rhs.HpDefaultAccountType)
				return false;
			if(HpDefaultAccountId != _rhs.HpDefaultAccountId)
				return false;
			return true;
		}

		public Guid FiscalYearRevenueCreationHpDefaultAccountId { get; set; }
		/// <summary>
		/// Compared by content, not by reference, in InitWith and IsSame.
		/// </summary>
		public System.Byte[] FiscalYearRevenueCreationHpDefaultAccountTs { get; set; }
		public Guid FiscalYearRevenueCreationHpDefaultAccountUs { get; set; }
		public DateTime FiscalYearRevenueCreationHpDefaultAccountDt { get; set; }
		public Guid FiscalYearRevenueCreationHpId { get; set; }
		public Selvolia.Dmp.Contract.eHpDefaultAccountType HpDefaultAccountType { get; set; }
		public Guid HpDefaultAccountId { get; set; }

		/// <summary>
		/// SQLite's Ignore keeps these related objects out of the table mapping; only their id
		/// fields are stored.
		/// </summary>
		[Ignore]
		public Account Account { get; set; }
		[Ignore]
		public FiscalYearRevenueCreationHp FiscalYearRevenueCreationHp { get; set; }

		#region Explicit structure

		/// <summary>
		/// A non-Account entity passed here fails the cast with an InvalidCastException.
		/// </summary>
		private void SetAccount(IStructuredEntity e)
		{ Account = (Account)e; }

		private void SetHpDefaultAccountId(Guid id)
		{ HpDefaultAccountId = id; }


		private void SetFiscalYearRevenueCreationHp(IStructuredEntity e)
		{ FiscalYearRevenueCreationHp = (FiscalYearRevenueCreationHp)e; }

		private void SetFiscalYearRevenueCreationHpId(Guid id)
		{ FiscalYearRevenueCreationHpId = id; }

		private IStructuredEntity GetAccount()
		{ return Account; }

		private IStructuredEntity GetFiscalYearRevenueCreationHp()
		{ return FiscalYearRevenueCreationHp; }


		/// <summary>
		/// These overrides only forward to the prefixed columns, so Ignore stops SQLite from
		/// mapping the same values twice.
		/// </summary>
		[Ignore]
		public override Guid Id { get { return FiscalYearRevenueCreationHpDefaultAccountId; } set { FiscalYearRevenueCreationHpDefaultAccountId = value; } }
		[Ignore]
		public override DateTime TimeStamp { get { return FiscalYearRevenueCreationHpDefaultAccountDt; } set { FiscalYearRevenueCreationHpDefaultAccountDt = value; } }
		[Ignore]
		public override byte[] TimeStampDatas { get { return FiscalYearRevenueCreationHpDefaultAccountTs; } set { FiscalYearRevenueCreationHpDefaultAccountTs = value; } }
		[Ignore]
		public override Guid UserStamp { get { return FiscalYearRevenueCreationHpDefaultAccountUs; } set { FiscalYearRevenueCreationHpDefaultAccountUs = value; } }

		/// <summary>
		/// Fixed to false for this type.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData { get { return false; } }
		[Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.FiscalYearRevenueCreationHpDefaultAccount; } }


		/// <summary>
		/// The entity has no child collections, so this returns an empty array.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[]
                {
                };
			}
		}

		/// <summary>
		/// Account is paired with SetHpDefaultAccountId, so the account's id goes into
		/// HpDefaultAccountId. Each get builds a new array.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[]
                {
                    new NavigationProperty(SetAccount, GetAccount, SetHpDefaultAccountId),
                    new NavigationProperty(SetFiscalYearRevenueCreationHp, GetFiscalYearRevenueCreationHp, SetFiscalYearRevenueCreationHpId),
                };
			}
		}

		#endregion
	}
}
