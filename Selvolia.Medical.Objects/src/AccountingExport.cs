/*
 * Defines a SQLite-mapped entity for an accounting export run, with flags for exporting invoices
 * and payments, an export date, an accounting date and three child collections. Its copy
 * constructor, InitWith, Merge and IsSame follow the same field-by-field pattern: the id,
 * timestamp bytes, user stamp and date columns are handled in InitWith and IsSame only under the
 * medical-properties flag, and the business fields are always handled. The three collections are
 * not table columns. They are exposed through NavigationCollections and are replaced as a whole
 * only when InitWith includes navigation properties.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System;
using Newtonsoft.Json;


namespace Selvolia.Medical.Objects
{
	[Table("AccountingExport")]
    public class AccountingExport : AlbusAirMobileObject<AccountingExport>
	{
		/// <summary>
		/// Both dates start at 31 Dec 1899 rather than DateTime.MinValue, and each collection
		/// starts as an empty HashSet, so none is null on a new instance.
		/// </summary>
		public AccountingExport()
		{
			ExportDate  =  new DateTime(1899, 12, 31);
			AccountingDate  =  new DateTime(1899, 12, 31);
			Invoices = new HashSet<Invoice>();
			Deposits = new HashSet<Deposit>();
			WritingLines = new HashSet<WritingLine>();
		}

		/// <summary>
		/// Copies the columns only; the collections are not copied, so the new object keeps its own
		/// empty sets from this().
		/// </summary>
		public AccountingExport(AccountingExport _rhs)
			: this()
		{
			AccountingExportId = _rhs.AccountingExportId;
			if (AccountingExportTs == null && _rhs.AccountingExportTs != null 

				|| AccountingExportTs != null && _rhs.AccountingExportTs == null
			)
			{
				AccountingExportTs = _rhs.AccountingExportTs;
			}
			else if (_rhs.AccountingExportTs != null && AccountingExportTs != null && !AccountingExportTs.SequenceEqual(_rhs.AccountingExportTs))
			{
				AccountingExportTs = _rhs.AccountingExportTs;
			}
			AccountingExportUs = _rhs.AccountingExportUs;
			AccountingExportDt = _rhs.AccountingExportDt;
			ExportInvoice = _rhs.ExportInvoice;
			ExportPayment = _rhs.ExportPayment;
			ExportDate = _rhs.ExportDate;
			AccountingDate = _rhs.AccountingDate;
		}

		#region Methods

		/// <summary>
		/// Overwrites only the fields that differ and returns true if any did, OR-ed with the base
		/// result; timestamp-byte changes count only when _includeTimeStampChanges is set.
		/// </summary>
		protected override bool InitWith(AccountingExport _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool bChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if (_includeMedicalProperties)
			{
				if (AccountingExportId != _rhs.AccountingExportId)
				{
					AccountingExportId = _rhs.AccountingExportId;
					bChanged = true;
				}
				if (AccountingExportTs == null && _rhs.AccountingExportTs != null 

					|| AccountingExportTs != null && _rhs.AccountingExportTs == null
				)
				{
					AccountingExportTs = _rhs.AccountingExportTs;
					bChanged |= _includeTimeStampChanges;
				}
				else if (_rhs.AccountingExportTs != null && AccountingExportTs != null && !AccountingExportTs.SequenceEqual(_rhs.AccountingExportTs))
				{
					AccountingExportTs = _rhs.AccountingExportTs;
					bChanged |= _includeTimeStampChanges;
				}
				// An empty user stamp on _rhs never clears the local one.
				if (AccountingExportUs != _rhs.AccountingExportUs && _rhs.AccountingExportUs != Guid.Empty)
				{
					AccountingExportUs = _rhs.AccountingExportUs;
					bChanged = true;
				}
				if ((AccountingExportDt.AddMilliseconds(-AccountingExportDt.Millisecond)) != (_rhs.AccountingExportDt.AddMilliseconds(-_rhs.AccountingExportDt.Millisecond)))
				{
					AccountingExportDt = _rhs.AccountingExportDt;
					bChanged = true;
				}
			}
			if (ExportInvoice != _rhs.ExportInvoice)
			{
				ExportInvoice = _rhs.ExportInvoice;
				bChanged = true;
			}
			if (ExportPayment != _rhs.ExportPayment)
			{
				ExportPayment = _rhs.ExportPayment;
				bChanged = true;
			}
			// Dates differing only in milliseconds, such as 12:00:00.100 and 12:00:00.700, count
			// as equal and are left untouched.
			if ((ExportDate.AddMilliseconds(-ExportDate.Millisecond)) != (_rhs.ExportDate.AddMilliseconds(-_rhs.ExportDate.Millisecond)))
			{
				ExportDate = _rhs.ExportDate;
				bChanged = true;
			}
			if ((AccountingDate.AddMilliseconds(-AccountingDate.Millisecond)) != (_rhs.AccountingDate.AddMilliseconds(-_rhs.AccountingDate.Millisecond)))
			{
				AccountingDate = _rhs.AccountingDate;
				bChanged = true;
			}

			// Takes _rhs's collection objects themselves, so afterwards both entities share the
			// same collections, and a change is always reported.
			if (_includeNavigationProperties)
			{
				bChanged = true;
				Invoices = _rhs.Invoices;
				Deposits = _rhs.Deposits;
				WritingLines = _rhs.WritingLines;
			}
			return bChanged;
		}

		/// <summary>
		/// Three-way merge per field: a local edit survives only when _updatedEntity still holds
		/// the starting value, otherwise the updated value wins. Unlike InitWith, dates are
		/// compared exactly here, with milliseconds included.
		/// </summary>
		protected override void Merge(AccountingExport _historycalEntity, AccountingExport _updatedEntity, AccountingExport _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if (_historycalEntity.ExportInvoice != _editedEntity.ExportInvoice)
			{
				if (_historycalEntity.ExportInvoice == _updatedEntity.ExportInvoice)
					ExportInvoice = _editedEntity.ExportInvoice;
				else
					ExportInvoice = _updatedEntity.ExportInvoice;
			}
			else
				ExportInvoice = _updatedEntity.ExportInvoice;
			if (_historycalEntity.ExportPayment != _editedEntity.ExportPayment)
			{
				if (_historycalEntity.ExportPayment == _updatedEntity.ExportPayment)
					ExportPayment = _editedEntity.ExportPayment;
				else
					ExportPayment = _updatedEntity.ExportPayment;
			}
			else
				ExportPayment = _updatedEntity.ExportPayment;
			if (_historycalEntity.ExportDate != _editedEntity.ExportDate)
			{
				if (_historycalEntity.ExportDate == _updatedEntity.ExportDate)
					ExportDate = _editedEntity.ExportDate;
				else
					ExportDate = _updatedEntity.ExportDate;
			}
			else
				ExportDate = _updatedEntity.ExportDate;
			if (_historycalEntity.AccountingDate != _editedEntity.AccountingDate)
			{
				if (_historycalEntity.AccountingDate == _updatedEntity.AccountingDate)
					AccountingDate = _editedEntity.AccountingDate;
				else
					AccountingDate = _updatedEntity.AccountingDate;
			}
			else
				AccountingDate = _updatedEntity.AccountingDate;
		}

		/// <summary>
		/// Returns false at the first difference, checking the base first. Dates are compared with
		/// milliseconds dropped, matching InitWith rather than Merge.
		/// </summary>
		public override bool IsSame(AccountingExport _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;
			if (_includeMedicalProperties)
			{
				if (this.AccountingExportId != _rhs.AccountingExportId)
					return false;

				// Timestamp bytes are compared by content, and null never matches a non-null
				// array.
				if (this.AccountingExportTs == null && _rhs.AccountingExportTs != null 

					|| this.AccountingExportTs != null && _rhs.AccountingExportTs == null

					|| this.AccountingExportTs != null && _rhs.AccountingExportTs != null && !this.AccountingExportTs.SequenceEqual(_rhs.AccountingExportTs))
					return false;
				if (this.AccountingExportUs != _rhs.AccountingExportUs)
					return false;
				if ((this.AccountingExportDt.AddMilliseconds(-this.AccountingExportDt.Millisecond)) != (_rhs.AccountingExportDt.AddMilliseconds(-_rhs.AccountingExportDt.Millisecond)))
					return false;
			}
			if (this.ExportInvoice != _rhs.ExportInvoice)
				return false;
			if (this.ExportPayment != _rhs.ExportPayment)
				return false;
			if (!(this.ExportDate.AddMilliseconds(-this.ExportDate.Millisecond)).Equals(_rhs.ExportDate.AddMilliseconds(-_rhs.ExportDate.Millisecond)))
				return false;
			if (!(this.AccountingDate.AddMilliseconds(-this.AccountingDate.Millisecond)).Equals(_rhs.AccountingDate.AddMilliseconds(-_rhs.AccountingDate.Millisecond)))
				return false;

			return true;
		}


		#endregion Methods
		#region Properties

		[Ignore]
		public override Guid Id
		{
			get { return this.AccountingExportId; }
			set { this.AccountingExportId = value; }
		}

		public Guid AccountingExportId
		{
			get;
			set;
		}

		[Ignore]
		public override DateTime TimeStamp
		{
			get { return this.AccountingExportDt; }
			set { this.AccountingExportDt = value; }
		}

		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return this.AccountingExportTs; }
			set { this.AccountingExportTs = value; }
		}

		public byte[] AccountingExportTs
		{
			get;
			set;
		}

		[Ignore]
		public override Guid UserStamp
		{
			get { return this.AccountingExportUs; }
			set { this.AccountingExportUs = value; }
		}

		public Guid AccountingExportUs
		{
			get;
			set;
		}

		public DateTime AccountingExportDt
		{
			get;
			set;
		}

		[Ignore]
		public override bool ContainsHealthData
		{
			get { return false; }
		}

		public bool ExportInvoice
		{
			get;
			set;
		}

		public bool ExportPayment
		{
			get;
			set;
		}

		public DateTime ExportDate
		{
			get;
			set;
		}

		public DateTime AccountingDate
		{
			get;
			set;
		}

		/// <summary>
		/// The private setter means these collections are replaced only inside the class, as
		/// InitWith does; callers can still add to or remove from them.
		/// </summary>
		[Ignore]
		public System.Collections.Generic.ICollection<Invoice> Invoices
		{
			get;
			private set;
		}

		[Ignore]
		public System.Collections.Generic.ICollection<Deposit> Deposits
		{
			get;
			private set;
		}

		[Ignore]
		public System.Collections.Generic.ICollection<WritingLine> WritingLines
		{
			get;
			private set;
		}

		/// <summary>
		/// Exposes the three collections as one sequence of collections, always in the order
		/// Invoices, Deposits, WritingLines.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[]
				{
					Invoices,
					Deposits,
					WritingLines,
				};
			}
		}

		/// <summary>
		/// No single-reference navigation properties on this type.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get { return new NavigationProperty[] { }; }
		}

		/// <summary>
		/// Reports eMedicalType.Accounting, not a value named after the class.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.Accounting; }
		}


		#endregion Properties
	}
}
