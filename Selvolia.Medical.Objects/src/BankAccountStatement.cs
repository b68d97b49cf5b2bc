using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SQLite;
using Newtonsoft.Json;
using Selvolia.Data.Entity;
using Selvolia.Medical.WebApp.Core.Contract;
using Selvolia.Medical.WebApp.Core.Core;
using Selvolia.Medical.WebApp.Core.Model;
using Selvolia.Medical.Contract;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Local record of one bank account statement; copy, comparison and three-way merge are field
	/// by field, with the stamp fields handled apart from the business fields.
	/// </summary>
	[TableAttribute("BankAccountStatement")]
	public class BankAccountStatement : AlbusAirMobileObject<BankAccountStatement>
	{

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public BankAccountStatement()
		{
			// Starts empty so a new statement never exposes a null line collection; InitWith can
			// later replace it with the other entity's collection instance.
			AccountancyWritingLines = new HashSet<AccountancyWritingLine>();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="_rhs">The RHS.</param>
		public BankAccountStatement(BankAccountStatement _rhs) : this()
		{
			// The copy takes every scalar field but no navigation value, so the new statement
			// starts with an empty line collection and no fiscal-year account object.
			BankAccountStatementId = _rhs.BankAccountStatementId;
			// The stamp array is shared with the source rather than cloned, so changing its bytes
			// in place affects both objects.
			if ((BankAccountStatementTs == null && _rhs.BankAccountStatementTs != null)
				|| (BankAccountStatementTs != null && _rhs.BankAccountStatementTs == null))
			{
				BankAccountStatementTs = _rhs.BankAccountStatementTs;
			}
			else if (_rhs.BankAccountStatementTs != null && BankAccountStatementTs != null)
			{
				if (!BankAccountStatementTs.SequenceEqual(_rhs.BankAccountStatementTs))
				{
					BankAccountStatementTs = _rhs.BankAccountStatementTs;
				}
			}

			BankAccountStatementUs = _rhs.BankAccountStatementUs;
			BankAccountStatementDt = _rhs.BankAccountStatementDt;

			FiscalYearAccountId = _rhs.FiscalYearAccountId;
			StatementIndex = _rhs.StatementIndex;
			BalanceBeginAmount = _rhs.BalanceBeginAmount;
			BalanceEndAmount = _rhs.BalanceEndAmount;
			Exact = _rhs.Exact;

		}

		#endregion





		#region StructuredEntity

		/// <summary>
		/// Inits the with.
		/// </summary>
		/// <param name="_rhs">The RHS.</param>
		/// <param name="_includeNavigationProperties">if set to <c>true</c> [include navigation properties].</param>
		/// <param name="_includeMedicalProperties">if set to <c>true</c> [include medical properties].</param>
		/// <param name="_includeTimeStampChanges">if set to <c>true</c> [include time stamp changes].</param>
		protected override bool InitWith(BankAccountStatement _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			// The base result is kept and ORed with field changes below, so a change found by the
			// base class is never lost.
			bool isChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			// Identity and stamp fields are synced only on request; business fields below are
			// always taken from the other entity.
			if (_includeMedicalProperties)
			{
				if (BankAccountStatementId != _rhs.BankAccountStatementId)
				{
					BankAccountStatementId = _rhs.BankAccountStatementId;
					isChanged = true;
				}

				if ((BankAccountStatementTs == null && _rhs.BankAccountStatementTs != null)
					|| (BankAccountStatementTs != null && _rhs.BankAccountStatementTs == null))
				{
					BankAccountStatementTs = _rhs.BankAccountStatementTs;
					// A stamp-only difference counts as a change only when asked, so a server
					// stamp refresh need not mark the record dirty.
					isChanged |= _includeTimeStampChanges;
				}
				else if (_rhs.BankAccountStatementTs != null && BankAccountStatementTs != null)
				{
					if (!BankAccountStatementTs.SequenceEqual(_rhs.BankAccountStatementTs))
					{
						BankAccountStatementTs = _rhs.BankAccountStatementTs;
						isChanged |= _includeTimeStampChanges;
					}
				}

				// An empty user stamp on the other side never overwrites a known one, and then
				// leaves isChanged untouched.
				if (BankAccountStatementUs != _rhs.BankAccountStatementUs && _rhs.BankAccountStatementUs != Guid.Empty)
				{
					BankAccountStatementUs = _rhs.BankAccountStatementUs;
					isChanged = true;
				}
				// Milliseconds are dropped before comparing, so 10:00:00.250 and 10:00:00.900
				// count as equal and a store that keeps whole seconds does not cause endless
				// change detection.
				if (BankAccountStatementDt.AddMilliseconds(-BankAccountStatementDt.Millisecond) != 
					_rhs.BankAccountStatementDt.AddMilliseconds(-_rhs.BankAccountStatementDt.Millisecond))
				{
					BankAccountStatementDt = _rhs.BankAccountStatementDt;
					isChanged = true;
				}
			}

			if (FiscalYearAccountId != _rhs.FiscalYearAccountId)
			{
				FiscalYearAccountId = _rhs.FiscalYearAccountId;
				isChanged = true;
			}
			if (StatementIndex != _rhs.StatementIndex)
			{
				StatementIndex = _rhs.StatementIndex;
				isChanged = true;
			}
			if (BalanceBeginAmount != _rhs.BalanceBeginAmount)
			{
				BalanceBeginAmount = _rhs.BalanceBeginAmount;
				isChanged = true;
			}
			if (BalanceEndAmount != _rhs.BalanceEndAmount)
			{
				BalanceEndAmount = _rhs.BalanceEndAmount;
				isChanged = true;
			}
			if (Exact != _rhs.Exact)
			{
				Exact = _rhs.Exact;
				isChanged = true;
			}
			// Navigation values are taken by reference and always count as a change, even when
			// they already match.
			if (_includeNavigationProperties)
			{
				isChanged = true;
				AccountancyWritingLines = _rhs.AccountancyWritingLines;
				FiscalYearAccount = _rhs.FiscalYearAccount;
			}

			return isChanged;
		}

		/// <summary>
		/// Merges the specified historycal entity.
		/// </summary>
		/// <param name="_historycalEntity">The historycal entity.</param>
		/// <param name="_updatedEntity">The updated entity.</param>
		/// <param name="_editedEntity">The edited entity.</param>
		protected override void Merge(BankAccountStatement _historycalEntity, BankAccountStatement _updatedEntity, BankAccountStatement _editedEntity)
		{
			// Each field is merged three ways: the local edit wins only when the server value is
			// still the historical one; otherwise the server value wins.
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			#region FiscalYearAccountId

			// Example: historical 3, edited 5, updated 3 gives 5; historical 3, edited 5, updated
			// 4 gives 4 as a conflict; edited 3 gives the updated value.
			if (_historycalEntity.FiscalYearAccountId != _editedEntity.FiscalYearAccountId)
			{
				if (_historycalEntity.FiscalYearAccountId == _updatedEntity.FiscalYearAccountId)
					//Historical=currentBigDb => keep edit
					FiscalYearAccountId = _editedEntity.FiscalYearAccountId;
				else
					//Else Conflict => keep current
					FiscalYearAccountId = _updatedEntity.FiscalYearAccountId;
			}
			else
				FiscalYearAccountId = _updatedEntity.FiscalYearAccountId;

			#endregion


			#region StatementIndex

			if (_historycalEntity.StatementIndex != _editedEntity.StatementIndex)
			{
				if (_historycalEntity.StatementIndex == _updatedEntity.StatementIndex)
					//Historical=currentBigDb => keep edit
					StatementIndex = _editedEntity.StatementIndex;
				else
					//Else Conflict => keep current
					StatementIndex = _updatedEntity.StatementIndex;
			}
			else
				StatementIndex = _updatedEntity.StatementIndex;

			#endregion


			#region BalanceBeginAmount

			if (_historycalEntity.BalanceBeginAmount != _editedEntity.BalanceBeginAmount)
			{
				if (_historycalEntity.BalanceBeginAmount == _updatedEntity.BalanceBeginAmount)
					//Historical=currentBigDb => keep edit
					BalanceBeginAmount = _editedEntity.BalanceBeginAmount;
				else
					//Else Conflict => keep current
					BalanceBeginAmount = _updatedEntity.BalanceBeginAmount;
			}
			else
				BalanceBeginAmount = _updatedEntity.BalanceBeginAmount;

			#endregion


			#region BalanceEndAmount

			// BalanceEndAmount is nullable; null compares equal to null and unequal to any amount,
			// so clearing the amount merges like any other edit.
			if (_historycalEntity.BalanceEndAmount != _editedEntity.BalanceEndAmount)
			{
				if (_historycalEntity.BalanceEndAmount == _updatedEntity.BalanceEndAmount)
					//Historical=currentBigDb => keep edit
					BalanceEndAmount = _editedEntity.BalanceEndAmount;
				else
					//Else Conflict => keep current
					BalanceEndAmount = _updatedEntity.BalanceEndAmount;
			}
			else
				BalanceEndAmount = _updatedEntity.BalanceEndAmount;

			#endregion


			#region Exact

			if (_historycalEntity.Exact != _editedEntity.Exact)
			{
				if (_historycalEntity.Exact == _updatedEntity.Exact)
					//Historical=currentBigDb => keep edit
					Exact = _editedEntity.Exact;
				else
					//Else Conflict => keep current
					Exact = _updatedEntity.Exact;
			}
			else
				Exact = _updatedEntity.Exact;

			#endregion

		}

		#endregion

		#region MedicalObject
		/// <summary>
		/// Determines whether [is same] [the specified _rhs].
		/// </summary>
		/// <param name="_rhs">The RHS.</param>
		/// <param name="_includeMedicalProperties">if set to <c>true</c> [include medical properties].</param>
		/// <returns>
		///   <c>true</c> if [is same] [the specified _rhs]; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsSame(BankAccountStatement _rhs, bool _includeMedicalProperties)
		{
			// Unlike InitWith, equality also checks the user stamp when the other side's is empty,
			// so IsSame can return false after InitWith reports no change.
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{
				if (BankAccountStatementId != _rhs.BankAccountStatementId)
					return false;
				if ((BankAccountStatementTs == null && _rhs.BankAccountStatementTs != null)
					|| (BankAccountStatementTs != null && _rhs.BankAccountStatementTs == null))
				{
					return false;
				}
				if (BankAccountStatementTs != null && _rhs.BankAccountStatementTs != null)
				{
					if (!BankAccountStatementTs.SequenceEqual(_rhs.BankAccountStatementTs))
					{
						return false;
					}
				}

				if (BankAccountStatementUs != _rhs.BankAccountStatementUs)
					return false;
				// Same whole-second comparison as InitWith, so values that differ only in
				// milliseconds count as the same.
				if (BankAccountStatementDt.AddMilliseconds(-BankAccountStatementDt.Millisecond) != _rhs.BankAccountStatementDt.AddMilliseconds(-_rhs.BankAccountStatementDt.Millisecond))
					return false;
			}

			if (FiscalYearAccountId != _rhs.FiscalYearAccountId)
				return false;
			if (StatementIndex != _rhs.StatementIndex)
				return false;
			if (BalanceBeginAmount != _rhs.BalanceBeginAmount)
				return false;
			if (BalanceEndAmount != _rhs.BalanceEndAmount)
				return false;
			if (Exact != _rhs.Exact)
				return false;

			return true;
		}
		#endregion
		#region Public properties

		/// <summary>
		/// Gets or sets the bank account statement id.
		/// </summary>
		/// <value>The bank account statement id.</value>
		public Guid BankAccountStatementId { get; set; }

		/// <summary>
		/// Gets or sets the bank account statement ts.
		/// </summary>
		/// <value>The bank account statement ts.</value>
		public byte[] BankAccountStatementTs { get; set; }

		/// <summary>
		/// Gets or sets the bank account statement us.
		/// </summary>
		/// <value>The bank account statement us.</value>
		public Guid BankAccountStatementUs { get; set; }

		/// <summary>
		/// Gets or sets the bank account statement dt.
		/// </summary>
		/// <value>The bank account statement dt.</value>
		public DateTime BankAccountStatementDt { get; set; }

		/// <summary>
		/// Gets or sets the fiscal year account id.
		/// </summary>
		/// <value>The fiscal year account id.</value>
		public Guid FiscalYearAccountId { get; set; }

		/// <summary>
		/// Gets or sets the index of the statement.
		/// </summary>
		/// <value>The index of the statement.</value>
		public byte StatementIndex { get; set; }

		/// <summary>
		/// Gets or sets the balance begin amount.
		/// </summary>
		/// <value>The balance begin amount.</value>
		public decimal BalanceBeginAmount { get; set; }

		/// <summary>
		/// Gets or sets the balance end amount.
		/// </summary>
		/// <value>The balance end amount.</value>
		public decimal? BalanceEndAmount { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="BankAccountStatement" /> is exact.
		/// </summary>
		/// <value><c>true</c> if exact; otherwise, <c>false</c>.</value>
		public bool Exact { get; set; }

		
		#endregion
		#region Navigation properties

		/// <summary>
		/// Gets the accountancy writing lines.
		/// </summary>
		[Ignore]
		public ICollection<AccountancyWritingLine> AccountancyWritingLines { get; private set; }

		/// <summary>
		/// Gets or sets the fiscal year account.
		/// </summary>
		/// <value>The fiscal year account.</value>
		[Ignore]
		public FiscalYearAccount FiscalYearAccount { get; set; }		

		#endregion

		#region StructuredEntity

		/// <summary>
		/// Gets the navigation collections.
		/// </summary>
		/// <value>The navigation collections.</value>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			// Only the writing lines are listed; the fiscal-year account is a single reference
			// handled through NavigationProperties.
			get { return new IEnumerable<IStructuredEntity>[]{AccountancyWritingLines}; }
		}

		/// <summary>
		/// Gets the navigation properties.
		/// </summary>
		/// <value>The navigation properties.</value>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new[]
				{
					new NavigationProperty(e => FiscalYearAccount			= (FiscalYearAccount)e, () => FiscalYearAccount, id => FiscalYearAccountId = id)
				};
			}
		}
		#endregion
		#region SQLite

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		[Ignore]
		public override System.Guid Id
		{
			// The base class identity, timestamp, stamp bytes and user stamp map onto the prefixed
			// columns; [Ignore] keeps SQLite from storing them twice.
			get
			{
				return BankAccountStatementId;
			}
			set
			{
				BankAccountStatementId = value;
			}
		}
		/// <summary>
		/// Gets or sets the time stamp.
		/// </summary>
		/// <value>The time stamp.</value>
		[Ignore]
		public override DateTime TimeStamp
		{
			get
			{
				return BankAccountStatementDt;
			}
			set
			{
				BankAccountStatementDt = value;
			}
		}
		/// <summary>
		/// Gets or sets the time stamp datas.
		/// </summary>
		/// <value>The time stamp datas.</value>
		[Ignore]
		public override byte[] TimeStampDatas
		{
			get
			{
				return BankAccountStatementTs;
			}
			set
			{
				BankAccountStatementTs = value;
			}
		}
		/// <summary>
		/// Gets or sets the user stamp.
		/// </summary>
		/// <value>The user stamp.</value>
		[Ignore]
		public override System.Guid UserStamp
		{
			get
			{
				return BankAccountStatementUs;
			}
			set
			{
				BankAccountStatementUs = value;
			}
		}

		[Ignore]
		public override bool ContainsHealthData
		{
			// A fixed false for every statement, whatever its content.
			get { return false; }
		}

		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.BankAccountStatement; }
		}

		#endregion
	}
}
