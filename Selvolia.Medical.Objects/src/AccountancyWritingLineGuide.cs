/*
 * Defines a SQLite-mapped entity for one line of an accountancy writing guide, holding a line
 * number, a label, an optional fiscal-year account and optional debit and credit amounts, and
 * pointing to its parent guide by id. The copy constructor, InitWith, Merge and IsSame all walk
 * the same set of fields. The id, timestamp bytes, user stamp and date columns are handled in
 * InitWith and IsSame only when the medical-properties flag is set, while the business fields are
 * always handled. The Id, TimeStamp, TimeStampDatas and UserStamp overrides forward to those
 * columns, and NavigationProperties links the two object references to their id columns.
 */
using SQLite;
using Selvolia.Data.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Properties marked [Ignore] stay out of the sqlite-net table mapping, so only the plain
	/// auto-properties become columns of this table.
	/// </summary>
	[Table("AccountancyWritingLineGuide")]
	public class AccountancyWritingLineGuide : AlbusAirMobileObject<AccountancyWritingLineGuide>
	{
		public AccountancyWritingLineGuide()
		{
		}

		/// <summary>
		/// Copies every column but neither navigation object. Right after this(), the local
		/// timestamp is null, so the first branch runs whenever _rhs has one and takes the same
		/// array reference; a null _rhs timestamp leaves it null.
		/// </summary>
		public AccountancyWritingLineGuide(AccountancyWritingLineGuide _rhs)
			: this()
		{
			AccountancyWritingLineGuideId = _rhs.AccountancyWritingLineGuideId;
			if (AccountancyWritingLineGuideTs == null && _rhs.AccountancyWritingLineGuideTs != null
				|| AccountancyWritingLineGuideTs != null && _rhs.AccountancyWritingLineGuideTs == null
			)
			{
				AccountancyWritingLineGuideTs = _rhs.AccountancyWritingLineGuideTs;
			}
			else if (_rhs.AccountancyWritingLineGuideTs != null && AccountancyWritingLineGuideTs != null && !AccountancyWritingLineGuideTs.SequenceEqual(_rhs.AccountancyWritingLineGuideTs))
			{
				AccountancyWritingLineGuideTs = _rhs.AccountancyWritingLineGuideTs;
			}
			AccountancyWritingLineGuideUs = _rhs.AccountancyWritingLineGuideUs;
			AccountancyWritingLineGuideDt = _rhs.AccountancyWritingLineGuideDt;
			AccountancyWritingGuideId = _rhs.AccountancyWritingGuideId;
			LineNumber = _rhs.LineNumber;
			Entitled = _rhs.Entitled;
			FiscalYearAccountId = _rhs.FiscalYearAccountId;
			DebitAmount = _rhs.DebitAmount;
			CreditAmount = _rhs.CreditAmount;
		}

		#region Methods

		/// <summary>
		/// Overwrites only the fields that differ and returns true if any did, OR-ed with whatever
		/// the base call reported.
		/// </summary>
		protected override bool InitWith(AccountancyWritingLineGuide _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool bChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if (_includeMedicalProperties)
			{
				if (AccountancyWritingLineGuideId != _rhs.AccountancyWritingLineGuideId)
				{
					AccountancyWritingLineGuideId = _rhs.AccountancyWritingLineGuideId;
					bChanged = true;
				}
				if (AccountancyWritingLineGuideTs == null && _rhs.AccountancyWritingLineGuideTs != null 
					|| AccountancyWritingLineGuideTs != null && _rhs.AccountancyWritingLineGuideTs == null
				)
				{
					AccountancyWritingLineGuideTs = _rhs.AccountancyWritingLineGuideTs;
					// A timestamp difference is copied either way but counts as a change only when
					// _includeTimeStampChanges is set.
					bChanged |= _includeTimeStampChanges;
				}
				else if (_rhs.AccountancyWritingLineGuideTs != null && AccountancyWritingLineGuideTs != null && !AccountancyWritingLineGuideTs.SequenceEqual(_rhs.AccountancyWritingLineGuideTs))
				{
					AccountancyWritingLineGuideTs = _rhs.AccountancyWritingLineGuideTs;
					bChanged |= _includeTimeStampChanges;
				}
				// An empty user stamp on _rhs never clears the local one, and it is not reported
				// as a change.
				if (AccountancyWritingLineGuideUs != _rhs.AccountancyWritingLineGuideUs && _rhs.AccountancyWritingLineGuideUs != Guid.Empty)
				{
					AccountancyWritingLineGuideUs = _rhs.AccountancyWritingLineGuideUs;
					bChanged = true;
				}
				// Milliseconds are dropped before comparing, so 10:00:00.250 and 10:00:00.900 both
				// become 10:00:00.000 and count as equal, leaving the local value untouched.
				if ((AccountancyWritingLineGuideDt.AddMilliseconds(-AccountancyWritingLineGuideDt.Millisecond)) != (_rhs.AccountancyWritingLineGuideDt.AddMilliseconds(-_rhs.AccountancyWritingLineGuideDt.Millisecond)))
				{
					AccountancyWritingLineGuideDt = _rhs.AccountancyWritingLineGuideDt;
					bChanged = true;
				}
			}
			if (AccountancyWritingGuideId != _rhs.AccountancyWritingGuideId)
			{
				AccountancyWritingGuideId = _rhs.AccountancyWritingGuideId;
				bChanged = true;
			}
			if (LineNumber != _rhs.LineNumber)
			{
				LineNumber = _rhs.LineNumber;
				bChanged = true;
			}
			if (Entitled != _rhs.Entitled)
			{
				Entitled = _rhs.Entitled;
				bChanged = true;
			}
			if (FiscalYearAccountId != _rhs.FiscalYearAccountId)
			{
				FiscalYearAccountId = _rhs.FiscalYearAccountId;
				bChanged = true;
			}
			if (DebitAmount != _rhs.DebitAmount)
			{
				DebitAmount = _rhs.DebitAmount;
				bChanged = true;
			}
			if (CreditAmount != _rhs.CreditAmount)
			{
				CreditAmount = _rhs.CreditAmount;
				bChanged = true;
			}

			// Reports a change whenever navigation is included, even if both references are
			// already the same.
			if (_includeNavigationProperties)
			{
				bChanged = true;
				AccountancyWritingGuide = _rhs.AccountancyWritingGuide;
				FiscalYearAccount = _rhs.FiscalYearAccount;
			}
			return bChanged;
		}

		/// <summary>
		/// Three-way merge per field, where _historycalEntity is the common starting point. A local
		/// edit is kept only if _updatedEntity still matches the starting value; otherwise the
		/// updated value wins. Example: history LineNumber 3 and edited 5 give 5 if updated is 3,
		/// but 4 if updated is 4.
		/// </summary>
		protected override void Merge(AccountancyWritingLineGuide _historycalEntity, AccountancyWritingLineGuide _updatedEntity, AccountancyWritingLineGuide _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if (_historycalEntity.AccountancyWritingGuideId != _editedEntity.AccountancyWritingGuideId)
			{
				if (_historycalEntity.AccountancyWritingGuideId == _updatedEntity.AccountancyWritingGuideId)
					AccountancyWritingGuideId = _editedEntity.AccountancyWritingGuideId;
				else
					AccountancyWritingGuideId = _updatedEntity.AccountancyWritingGuideId;
			}
			else
				AccountancyWritingGuideId = _updatedEntity.AccountancyWritingGuideId;
			if (_historycalEntity.LineNumber != _editedEntity.LineNumber)
			{
				if (_historycalEntity.LineNumber == _updatedEntity.LineNumber)
					LineNumber = _editedEntity.LineNumber;
				else
					LineNumber = _updatedEntity.LineNumber;
			}
			else
				LineNumber = _updatedEntity.LineNumber;
			if (_historycalEntity.Entitled != _editedEntity.Entitled)
			{
				if (_historycalEntity.Entitled == _updatedEntity.Entitled)
					Entitled = _editedEntity.Entitled;
				else
					Entitled = _updatedEntity.Entitled;
			}
			else
				Entitled = _updatedEntity.Entitled;
			// Lifted comparison on Guid? treats two nulls as equal and null versus a value as
			// different.
			if (_historycalEntity.FiscalYearAccountId != _editedEntity.FiscalYearAccountId)     // it's solve modification to null
			{
				if (_historycalEntity.FiscalYearAccountId == _updatedEntity.FiscalYearAccountId)
					FiscalYearAccountId = _editedEntity.FiscalYearAccountId;
				else
					FiscalYearAccountId = _updatedEntity.FiscalYearAccountId;
			}
			else
				FiscalYearAccountId = _updatedEntity.FiscalYearAccountId;
			if (_historycalEntity.DebitAmount != _editedEntity.DebitAmount)     // it's solve modification to null
			{
				if (_historycalEntity.DebitAmount == _updatedEntity.DebitAmount)
					DebitAmount = _editedEntity.DebitAmount;
				else
					DebitAmount = _updatedEntity.DebitAmount;
			}
			else
				DebitAmount = _updatedEntity.DebitAmount;
			if (_historycalEntity.CreditAmount != _editedEntity.CreditAmount)     // it's solve modification to null
			{
				if (_historycalEntity.CreditAmount == _updatedEntity.CreditAmount)
					CreditAmount = _editedEntity.CreditAmount;
				else
					CreditAmount = _updatedEntity.CreditAmount;
			}
			else
				CreditAmount = _updatedEntity.CreditAmount;
		}

		/// <summary>
		/// Returns false at the first differing field, checking the base first. Timestamp bytes are
		/// compared by content with SequenceEqual, not by reference, and a null array never matches
		/// a non-null one, even an empty one.
		/// </summary>
		public override bool IsSame(AccountancyWritingLineGuide _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;
			if (_includeMedicalProperties)
			{
				if (this.AccountancyWritingLineGuideId != _rhs.AccountancyWritingLineGuideId)
					return false;

				if (this.AccountancyWritingLineGuideTs == null && _rhs.AccountancyWritingLineGuideTs != null
				 || this.AccountancyWritingLineGuideTs != null && _rhs.AccountancyWritingLineGuideTs == null
				 || this.AccountancyWritingLineGuideTs != null && _rhs.AccountancyWritingLineGuideTs != null && !this.AccountancyWritingLineGuideTs.SequenceEqual(_rhs.AccountancyWritingLineGuideTs))
					return false;
				if (this.AccountancyWritingLineGuideUs != _rhs.AccountancyWritingLineGuideUs)
					return false;
				// Milliseconds are dropped here as in InitWith, so the two methods agree on which
				// dates count as equal.
				if ((this.AccountancyWritingLineGuideDt.AddMilliseconds(-this.AccountancyWritingLineGuideDt.Millisecond)) != (_rhs.AccountancyWritingLineGuideDt.AddMilliseconds(-_rhs.AccountancyWritingLineGuideDt.Millisecond)))
					return false;
			}
			if (this.AccountancyWritingGuideId != _rhs.AccountancyWritingGuideId)
				return false;
			if (this.LineNumber != _rhs.LineNumber)
				return false;
			if (this.Entitled != _rhs.Entitled)
				return false;
			if (this.FiscalYearAccountId != _rhs.FiscalYearAccountId)
				return false;
			if (this.DebitAmount != _rhs.DebitAmount)
				return false;
			if (this.CreditAmount != _rhs.CreditAmount)
				return false;

			return true;
		}


		#endregion Methods
		#region Properties

		/// <summary>
		/// Alias for the key column; [Ignore] stops it from being mapped as a second column.
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			get { return this.AccountancyWritingLineGuideId; }
			set { this.AccountancyWritingLineGuideId = value; }
		}

		public Guid AccountancyWritingLineGuideId
		{
			get;
			set;
		}

		/// <summary>
		/// TimeStamp reads and writes AccountancyWritingLineGuideDt, while TimeStampDatas below
		/// reads and writes the byte column.
		/// </summary>
		[Ignore]
		public override DateTime TimeStamp
		{
			get { return this.AccountancyWritingLineGuideDt; }
			set { this.AccountancyWritingLineGuideDt = value; }
		}

		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return this.AccountancyWritingLineGuideTs; }
			set { this.AccountancyWritingLineGuideTs = value; }
		}

		public byte[] AccountancyWritingLineGuideTs
		{
			get;
			set;
		}

		[Ignore]
		public override Guid UserStamp
		{
			get { return this.AccountancyWritingLineGuideUs; }
			set { this.AccountancyWritingLineGuideUs = value; }
		}

		public Guid AccountancyWritingLineGuideUs
		{
			get;
			set;
		}

		public DateTime AccountancyWritingLineGuideDt
		{
			get;
			set;
		}

		/// <summary>
		/// Always false for this type.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData
		{
			get { return false; }
		}

		public Guid AccountancyWritingGuideId
		{
			get;
			set;
		}

		public short LineNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Keeps an empty label as an empty string instead of turning it into null under
		/// data-annotation handling.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Entitled
		{
			get;
			set;
		}

		public Guid? FiscalYearAccountId
		{
			get;
			set;
		}

		/// <summary>
		/// Both amounts are nullable, so null and 0 compare as different in InitWith, Merge and
		/// IsSame.
		/// </summary>
		public decimal? DebitAmount
		{
			get;
			set;
		}

		public decimal? CreditAmount
		{
			get;
			set;
		}

		[Ignore]
		public AccountancyWritingGuide AccountancyWritingGuide
		{
			get;
			set;
		}

		[Ignore]
		public FiscalYearAccount FiscalYearAccount
		{
			get;
			set;
		}

		/// <summary>
		/// No child collections, only the two single references below.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get { return new IEnumerable<IStructuredEntity>[] { }; }
		}

		/// <summary>
		/// Each entry pairs a setter, a getter and an id writer, so assigning through it can also
		/// set AccountancyWritingGuideId or FiscalYearAccountId.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[] { 
					new NavigationProperty(e => AccountancyWritingGuide = (AccountancyWritingGuide)e, () => AccountancyWritingGuide, id => AccountancyWritingGuideId = id),
					new NavigationProperty(e => FiscalYearAccount = (FiscalYearAccount)e, () => FiscalYearAccount, id => FiscalYearAccountId = id),
				};
			}
		}

		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.AccountancyWritingLineGuide; }
		}


		#endregion Properties
	}
}
