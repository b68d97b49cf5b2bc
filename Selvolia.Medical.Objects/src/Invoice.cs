/*
 * Stores one invoice as a row of the SQLite table Invoice and keeps in-memory copies of it in
 * step. Scalar values are plain mapped properties. Related objects and child collections are
 * Ignore-marked references, which NavigationProperties and NavigationCollections expose to the
 * base class. InitWith copies another instance field by field and reports whether anything
 * changed, IsSame runs the same comparisons without writing, and Merge settles a three-way
 * difference between a historical, an updated and an edited instance. Each of these calls its base
 * implementation first, then handles the id and three stamps only when medical properties are
 * included, then every other column in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;
using Selvolia.Common;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Within this class, only the public properties without Ignore, from InvoiceId through
	/// CancellationReason, become columns of the Invoice table. Every other property is kept in
	/// memory only.
	/// </summary>
	[Table("Invoice")]
	public class Invoice : AlbusAirMobileObject<Invoice>
	{
		#region Navigation Properties

		/// <summary>
		/// Related objects are never stored in the row itself. The matching key columns further
		/// down, such as AmcSupportId and AmoSupportId, carry the link, and NavigationProperties
		/// ties each object to its key.
		/// </summary>
		[Ignore]
		public AmcSupport AmcSupport { get; set; }

		[Ignore]
		public AmoSupport AmoSupport { get; set; }

		/// <summary>
		/// Backing field for FseDres. The constructor gives it an empty HashSet, so the getter
		/// returns a usable set on a freshly built invoice.
		/// </summary>
		private ICollection<FseDre> fseDres;

		/// <summary>
		/// The setter is private, so outside code can add items to the set or remove them but
		/// cannot swap the set through this property. Within this class, InitWith is the one place
		/// that replaces the whole reference.
		/// </summary>
		[Ignore]
		public ICollection<FseDre> FseDres
		{
			get
			{
				return this.fseDres;
			}
			private set
			{
				this.fseDres = value;
			}
		}

		/// <summary>
		/// PatientParent and Patient are both Patient objects but pair with different keys:
		/// PatientParent with ParentId, and Patient with PatientId, as wired in
		/// NavigationProperties.
		/// </summary>
		[Ignore]
		public Patient PatientParent { get; set; }

		[Ignore]
		public Patient Patient { get; set; }

		[Ignore]
		public Prescriber Prescriber { get; set; }

		[Ignore]
		public Structure Structure { get; set; }
		/// <summary>
		/// Backing field for InvoiceItems, created empty by the constructor and replaced only by
		/// InitWith when navigation properties are included.
		/// </summary>
		private ICollection<InvoiceItem> invoiceItems;

		/// <summary>
		/// Second entry of NavigationCollections; the same private-setter rule as FseDres applies.
		/// </summary>
		[Ignore]
		public ICollection<InvoiceItem> InvoiceItems
		{
			get
			{
				return this.invoiceItems;
			}
			private set
			{
				this.invoiceItems = value;
			}
		}

		[Ignore]
		public TreatmentWorkAccident TreatmentWorkAccident { get; set; }

		/// <summary>
		/// Hp pairs with the non-nullable HpId, while SignatoryHp below is a second Hp reference
		/// tied to the nullable SignatoryHpId.
		/// </summary>
		[Ignore]
		public Hp Hp { get; set; }
		/// <summary>
		/// Backing field for Writings, created as an empty HashSet by the constructor.
		/// </summary>
		private ICollection<Writing> writings;

		[Ignore]
		public ICollection<Writing> Writings
		{
			get
			{
				return this.writings;
			}
			private set
			{
				this.writings = value;
			}
		}

		[Ignore]
		public Hp SignatoryHp { get; set; }
		/// <summary>
		/// Backing field for Assets, a set of other Invoice objects held by this one. It is the
		/// fourth list in NavigationCollections.
		/// </summary>
		private ICollection<Invoice> assets;

		[Ignore]
		public ICollection<Invoice> Assets
		{
			get
			{
				return this.assets;
			}
			private set
			{
				this.assets = value;
			}
		}

		/// <summary>
		/// Reference to another Invoice, linked through CanceledInvoiceId in NavigationProperties.
		/// </summary>
		[Ignore]
		public Invoice CanceledInvoice { get; set; }

		#region Navigation
		[Ignore]
		public AccountingExport AccountingExport { get; set; }

		/// <summary>
		/// Unlike the collections above, WritingLines and AccountancyWritingLines are
		/// auto-properties with private setters and no separate backing field.
		/// </summary>
		[Ignore]
		public ICollection<WritingLine> WritingLines { get; private set; }

		[Ignore]
		public ICollection<AccountancyWritingLine> AccountancyWritingLines { get; private set; }
		#endregion

		#endregion


		#region Properties

		/// <summary>
		/// Maps the base class's generic identity onto the InvoiceId column. The override itself is
		/// ignored by SQLite, so the value is stored once, under InvoiceId.
		/// </summary>
		[Ignore]
		override public Guid Id
		{
			get
			{
				return this.InvoiceId;
			}
			set
			{
				this.InvoiceId = value;
			}
		}

		/// <summary>
		/// Reads and writes InvoiceTs directly, so both names refer to the same array object. A
		/// change to the array's contents is visible through either property.
		/// </summary>
		[Ignore]
		override public byte[] TimeStampDatas
		{
			get
			{
				return this.InvoiceTs;
			}
			set
			{
				this.InvoiceTs = value;
			}
		}

		/// <summary>
		/// Exposes InvoiceDt as the base class's timestamp. Reading and writing one always reads
		/// and writes the other.
		/// </summary>
		[Ignore]
		override public DateTime TimeStamp
		{
			get
			{
				return this.InvoiceDt;
			}
			set
			{
				this.InvoiceDt = value;
			}
		}

		/// <summary>
		/// Exposes InvoiceUs as the base class's user stamp, with no conversion in either
		/// direction.
		/// </summary>
		[Ignore]
		override public Guid UserStamp
		{
			get
			{
				return this.InvoiceUs;
			}
			set
			{
				this.InvoiceUs = value;
			}
		}

		/// <summary>
		/// Fixed for the type: every Invoice reports eMedicalType.Invoice, whatever its data. There
		/// is no setter.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get
			{
				return eMedicalType.Invoice;
			}
		}

		/// <summary>
		/// Always true for invoices, whatever their content.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Primary identity column, reached through Id as well. InitWith and IsSame look at it only
		/// when medical properties are included, while the copy constructor copies it every time.
		/// </summary>
		public Guid InvoiceId { get; set; }

		/// <summary>
		/// Compared by content with SequenceEqual in InitWith and IsSame, never by reference. A
		/// null array and a non-null array always count as different.
		/// </summary>
		public byte[] InvoiceTs { get; set; }

		/// <summary>
		/// InitWith ignores a Guid.Empty value coming from the source and keeps the current one.
		/// IsSame, by contrast, treats any difference as a mismatch, Guid.Empty included.
		/// </summary>
		public Guid InvoiceUs { get; set; }

		/// <summary>
		/// Compared with the Millisecond component removed in InitWith and IsSame, but at full
		/// precision by the copy constructor.
		/// </summary>
		public DateTime InvoiceDt { get; set; }

		/// <summary>
		/// HpId and PatientId are non-nullable Guids, so an unset value is Guid.Empty rather than
		/// null. Every other key column here is nullable.
		/// </summary>
		public Guid HpId { get; set; }

		public Guid PatientId { get; set; }

		/// <summary>
		/// Key for PatientParent, not for Patient.
		/// </summary>
		public Guid? ParentId { get; set; }

		public Guid? StructureId { get; set; }

		public Guid? AmoSupportId { get; set; }

		public Guid? AmcSupportId { get; set; }

		public Guid? TreatmentWorkAccidentId { get; set; }

		public Guid? PrescriberId { get; set; }

		public eInvoiceState State { get; set; }

		public eSecureType SecureType { get; set; }

		public eInvoicingFlowType FlowType { get; set; }

		public eAmcFlowType AmcFlowType { get; set; }

		public eAmoRightsDocumentType SupportingDocument { get; set; }

		/// <summary>
		/// InvoiceDate, RightsReferenceDate, PrescriptionDate, PeriodBegin and PeriodEnd are
		/// non-nullable. The constructor gives all five the same fixed starting value.
		/// </summary>
		public DateTime InvoiceDate { get; set; }

		public int InvoiceNumber { get; set; }

		public DateTime RightsReferenceDate { get; set; }

		public DateTime PrescriptionDate { get; set; }

		public bool SncfPrescriber { get; set; }

		/// <summary>
		/// Nullable bool, so it holds three distinct values. Under the != checks, null differs from
		/// both false and true.
		/// </summary>
		public bool? IsolatedItems { get; set; }

		public int CoverageCode { get; set; }

		/// <summary>
		/// ConvertEmptyStringToNull = false tells data-annotation-aware binding to keep an empty
		/// string as empty instead of turning it into null. This matches the empty string the
		/// constructor assigns.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmoCoverageText { get; set; }

		public bool LocalPlan { get; set; }

		public eRiskType RiskType { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ExemptionCode { get; set; }

		/// <summary>
		/// PrivacyAccidentDate, MaternityDate and CancellationDate are nullable. In InitWith and
		/// IsSame, two nulls count as equal, and a null against any value counts as different.
		/// </summary>
		public DateTime? PrivacyAccidentDate { get; set; }

		public DateTime? MaternityDate { get; set; }

		public bool AmoPayingThird { get; set; }

		public bool AmcPayingThird { get; set; }

		public DateTime PeriodBegin { get; set; }

		public DateTime PeriodEnd { get; set; }

		/// <summary>
		/// Stored as short; it is compared and copied exactly, with no conversion.
		/// </summary>
		public short AmoRate { get; set; }

		/// <summary>
		/// Amounts are decimal and compared with !=, which compares numeric value and ignores
		/// scale. For example, 12.5m and 12.50m count as equal, so InitWith leaves the stored scale
		/// as it was.
		/// </summary>
		public decimal SmgAmount { get; set; }

		public decimal TotalAmount { get; set; }

		public decimal TotalAmo { get; set; }

		public decimal TotalAmc { get; set; }

		public decimal TotalPatient { get; set; }

		public decimal TotalAmoMax { get; set; }

		public decimal TotalAmcMax { get; set; }

		public decimal TotalPatientToPay { get; set; }

		/// <summary>
		/// TotalAmcForcing is a flag stored next to the amounts. It takes part in every comparison
		/// like the others.
		/// </summary>
		public bool TotalAmcForcing { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string SelectedConventionCompositeKey { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string StsIdentifier { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string StsVersion { get; set; }

		public bool AmcFormulaSts { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcFormulaCode { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcFormulaText { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcFormulaExpression { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcFormulaParams { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcForcingCode { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmoForcingCode { get; set; }

		/// <summary>
		/// Key for SignatoryHp, nullable unlike HpId.
		/// </summary>
		public Guid? SignatoryHpId { get; set; }

		public DateTime? CancellationDate { get; set; }

		/// <summary>
		/// Key for CanceledInvoice, the self-reference to another Invoice row.
		/// </summary>
		public Guid? CanceledInvoiceId { get; set; }

		public eInvoiceType InvoiceType { get; set; }

		public Guid? AccountingExportId { get; set; }

		/// <summary>
		/// Unlike the other annotated strings, the constructor leaves this one null. A fresh
		/// invoice and one holding an empty reason therefore differ under the != checks in InitWith
		/// and IsSame.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string CancellationReason { get; set; }
		#endregion


		#region Constructor(s)

		/// <summary>
		/// Gives every annotated string except CancellationReason an empty value, every
		/// non-nullable date the same fixed value, and every child collection an empty HashSet. A
		/// new invoice can then be enumerated straight away. This constructor does not assign
		/// InvoiceTs, the nullable dates or the Guid keys.
		/// </summary>
		public Invoice()
		{
			this.AmoCoverageText = "";

			this.ExemptionCode = "";

			this.SelectedConventionCompositeKey = "";

			this.StsIdentifier = "";

			this.StsVersion = "";

			this.AmcFormulaCode = "";

			this.AmcFormulaText = "";

			this.AmcFormulaExpression = "";

			this.AmcFormulaParams = "";

			this.AmcForcingCode = "";

			this.AmoForcingCode = "";

			//Init memebers to avoid null reference
			this.InvoiceDate = new DateTime(1899, 12, 31);
			// Because all five dates share one fixed starting value, two freshly built invoices
			// match on every date in IsSame and cause no writes in InitWith.
			this.RightsReferenceDate = new DateTime(1899, 12, 31);
			this.PrescriptionDate = new DateTime(1899, 12, 31);
			this.PeriodBegin = new DateTime(1899, 12, 31);
			this.PeriodEnd = new DateTime(1899, 12, 31);

			//Not mapped Lists
			this.fseDres = new HashSet<FseDre>();
			// HashSet keeps each element once, as judged by the element type's equality, and does
			// not preserve the order of insertion.
			this.invoiceItems = new HashSet<InvoiceItem>();
			this.writings = new HashSet<Writing>();
			this.assets = new HashSet<Invoice>();

			#region Navigation

			//Nav not mapped Lists
			this.WritingLines = new HashSet<WritingLine>();
			// These two are set through their private auto-property setters, since they have no
			// separate field.
			this.AccountancyWritingLines = new HashSet<AccountancyWritingLine>();
			#endregion
		}


		/// <summary>
		/// Builds a new invoice from _rhs by running the default constructor first and then copying
		/// every scalar column, stamps and id included. Navigation objects and child collections
		/// are not copied: the new instance keeps the empty sets created by this(). Strings and the
		/// InvoiceTs array are shared by reference with _rhs.
		/// </summary>
		public Invoice(Invoice _rhs) :
			this()
		{
			// The id is copied as is, so the new instance has the same identity as _rhs.
			this.InvoiceId = _rhs.InvoiceId;

			// Together with the else branch, this leaves this.InvoiceTs pointing at _rhs.InvoiceTs
			// whenever exactly one side is null or the two hold different bytes. If both are null,
			// nothing changes. If both hold equal bytes, the current array is kept.
			if ((this.InvoiceTs == null && _rhs.InvoiceTs != null) || this.InvoiceTs != null && _rhs.InvoiceTs == null)
			{
				this.InvoiceTs = _rhs.InvoiceTs;
			}
			else if (_rhs.InvoiceTs != null && this.InvoiceTs != null && !this.InvoiceTs.SequenceEqual(_rhs.InvoiceTs))
			{
				this.InvoiceTs = _rhs.InvoiceTs;
			}

			this.InvoiceUs = _rhs.InvoiceUs;

			this.InvoiceDt = _rhs.InvoiceDt;

			this.HpId = _rhs.HpId;

			this.PatientId = _rhs.PatientId;

			this.ParentId = _rhs.ParentId;

			this.StructureId = _rhs.StructureId;

			this.AmoSupportId = _rhs.AmoSupportId;

			this.AmcSupportId = _rhs.AmcSupportId;

			this.TreatmentWorkAccidentId = _rhs.TreatmentWorkAccidentId;

			this.PrescriberId = _rhs.PrescriberId;

			this.State = _rhs.State;

			this.SecureType = _rhs.SecureType;

			this.FlowType = _rhs.FlowType;

			this.AmcFlowType = _rhs.AmcFlowType;

			this.SupportingDocument = _rhs.SupportingDocument;

			// Dates are copied exactly, milliseconds included, even though InitWith and IsSame
			// ignore the millisecond part when comparing.
			this.InvoiceDate = _rhs.InvoiceDate;

			this.InvoiceNumber = _rhs.InvoiceNumber;

			this.RightsReferenceDate = _rhs.RightsReferenceDate;

			this.PrescriptionDate = _rhs.PrescriptionDate;

			this.SncfPrescriber = _rhs.SncfPrescriber;

			this.IsolatedItems = _rhs.IsolatedItems;

			this.CoverageCode = _rhs.CoverageCode;

			this.AmoCoverageText = _rhs.AmoCoverageText;

			this.LocalPlan = _rhs.LocalPlan;

			this.RiskType = _rhs.RiskType;

			this.ExemptionCode = _rhs.ExemptionCode;

			this.PrivacyAccidentDate = _rhs.PrivacyAccidentDate;

			this.MaternityDate = _rhs.MaternityDate;

			this.AmoPayingThird = _rhs.AmoPayingThird;

			this.AmcPayingThird = _rhs.AmcPayingThird;

			this.PeriodBegin = _rhs.PeriodBegin;

			this.PeriodEnd = _rhs.PeriodEnd;

			this.AmoRate = _rhs.AmoRate;

			this.SmgAmount = _rhs.SmgAmount;

			this.TotalAmount = _rhs.TotalAmount;

			this.TotalAmo = _rhs.TotalAmo;

			this.TotalAmc = _rhs.TotalAmc;

			this.TotalPatient = _rhs.TotalPatient;

			this.TotalAmoMax = _rhs.TotalAmoMax;

			this.TotalAmcMax = _rhs.TotalAmcMax;

			this.TotalPatientToPay = _rhs.TotalPatientToPay;

			this.TotalAmcForcing = _rhs.TotalAmcForcing;

			this.SelectedConventionCompositeKey = _rhs.SelectedConventionCompositeKey;

			this.StsIdentifier = _rhs.StsIdentifier;

			this.StsVersion = _rhs.StsVersion;

			this.AmcFormulaSts = _rhs.AmcFormulaSts;

			this.AmcFormulaCode = _rhs.AmcFormulaCode;

			this.AmcFormulaText = _rhs.AmcFormulaText;

			this.AmcFormulaExpression = _rhs.AmcFormulaExpression;

			this.AmcFormulaParams = _rhs.AmcFormulaParams;

			this.AmcForcingCode = _rhs.AmcForcingCode;

			this.AmoForcingCode = _rhs.AmoForcingCode;

			this.SignatoryHpId = _rhs.SignatoryHpId;

			this.CancellationDate = _rhs.CancellationDate;

			// Only the key is copied. CanceledInvoice itself stays null in the copy.
			this.CanceledInvoiceId = _rhs.CanceledInvoiceId;

			#region Miscs

			this.InvoiceType = _rhs.InvoiceType;

			this.AccountingExportId = _rhs.AccountingExportId;

			this.CancellationReason = _rhs.CancellationReason;

			#endregion
		}


		/// <summary>
		/// Overwrites this invoice's values with those of _rhs, field by field, and returns true
		/// when anything counted as an update. _includeMedicalProperties gates only the id and the
		/// three stamps. _includeTimeStampChanges decides whether a new InvoiceTs is reported.
		/// _includeNavigationProperties copies object references and forces the result to true.
		/// </summary>
		protected override bool InitWith(Invoice _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			// Starting from the base result means the later checks can only add to updated, never
			// clear it.
			var updated = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			// When medical properties are excluded, the id and stamp fields are neither compared
			// nor written, and keep their current values.
			if (_includeMedicalProperties)
			{
				if (this.InvoiceId != _rhs.InvoiceId)
				{
					this.InvoiceId = _rhs.InvoiceId;
					updated = true;
				}

				// In both branches the new timestamp is written but reported only when
				// _includeTimeStampChanges is true, and updated |= false leaves an earlier true
				// intact. For example, with different bytes, the flag false and no other change,
				// InvoiceTs is replaced yet the method returns the base result.
				if ((this.InvoiceTs == null && _rhs.InvoiceTs != null) || this.InvoiceTs != null && _rhs.InvoiceTs == null)
				{
					this.InvoiceTs = _rhs.InvoiceTs;
					updated |= _includeTimeStampChanges;
				}
				else if (_rhs.InvoiceTs != null && this.InvoiceTs != null && !this.InvoiceTs.SequenceEqual(_rhs.InvoiceTs))
				{
					this.InvoiceTs = _rhs.InvoiceTs;
					updated |= _includeTimeStampChanges;
				}

				// A Guid.Empty user stamp in _rhs never overwrites the current one. A different,
				// non-empty stamp replaces it and counts as an update.
				if (this.InvoiceUs != _rhs.InvoiceUs && _rhs.InvoiceUs != Guid.Empty)
				{
					this.InvoiceUs = _rhs.InvoiceUs;
					updated = true;
				}

				// Removes the Millisecond component from both sides before comparing. For example,
				// 10:15:30.120 and 10:15:30.870 both become 10:15:30, so nothing is written and
				// .120 stays. 10:15:30.870 and 10:15:31.000 become 10:15:30 and 10:15:31, so the
				// value is written in full. Ticks finer than a millisecond are not removed.
				if (this.InvoiceDt.AddMilliseconds(-this.InvoiceDt.Millisecond) != _rhs.InvoiceDt.AddMilliseconds(-_rhs.InvoiceDt.Millisecond))
				{
					this.InvoiceDt = _rhs.InvoiceDt;
					updated = true;
				}
			}

			// From here on, every column is compared and copied whether or not medical properties
			// are included.
			if (this.HpId != _rhs.HpId)
			{
				this.HpId = _rhs.HpId;
				updated = true;
			}

			if (this.PatientId != _rhs.PatientId)
			{
				this.PatientId = _rhs.PatientId;
				updated = true;
			}

			if (this.ParentId != _rhs.ParentId)
			{
				this.ParentId = _rhs.ParentId;
				updated = true;
			}

			if (this.StructureId != _rhs.StructureId)
			{
				this.StructureId = _rhs.StructureId;
				updated = true;
			}

			if (this.AmoSupportId != _rhs.AmoSupportId)
			{
				this.AmoSupportId = _rhs.AmoSupportId;
				updated = true;
			}

			if (this.AmcSupportId != _rhs.AmcSupportId)
			{
				this.AmcSupportId = _rhs.AmcSupportId;
				updated = true;
			}

			if (this.TreatmentWorkAccidentId != _rhs.TreatmentWorkAccidentId)
			{
				this.TreatmentWorkAccidentId = _rhs.TreatmentWorkAccidentId;
				updated = true;
			}

			if (this.PrescriberId != _rhs.PrescriberId)
			{
				this.PrescriberId = _rhs.PrescriberId;
				updated = true;
			}

			if (this.State != _rhs.State)
			{
				this.State = _rhs.State;
				updated = true;
			}

			if (this.SecureType != _rhs.SecureType)
			{
				this.SecureType = _rhs.SecureType;
				updated = true;
			}

			if (this.FlowType != _rhs.FlowType)
			{
				this.FlowType = _rhs.FlowType;
				updated = true;
			}

			if (this.AmcFlowType != _rhs.AmcFlowType)
			{
				this.AmcFlowType = _rhs.AmcFlowType;
				updated = true;
			}

			if (this.SupportingDocument != _rhs.SupportingDocument)
			{
				this.SupportingDocument = _rhs.SupportingDocument;
				updated = true;
			}

			// Same millisecond-insensitive comparison as InvoiceDt. When a write happens, the full
			// value from _rhs, milliseconds included, is stored.
			if (this.InvoiceDate.AddMilliseconds(-this.InvoiceDate.Millisecond) != _rhs.InvoiceDate.AddMilliseconds(-_rhs.InvoiceDate.Millisecond))
			{
				this.InvoiceDate = _rhs.InvoiceDate;
				updated = true;
			}

			if (this.InvoiceNumber != _rhs.InvoiceNumber)
			{
				this.InvoiceNumber = _rhs.InvoiceNumber;
				updated = true;
			}

			if (this.RightsReferenceDate.AddMilliseconds(-this.RightsReferenceDate.Millisecond) != _rhs.RightsReferenceDate.AddMilliseconds(-_rhs.RightsReferenceDate.Millisecond))
			{
				this.RightsReferenceDate = _rhs.RightsReferenceDate;
				updated = true;
			}

			if (this.PrescriptionDate.AddMilliseconds(-this.PrescriptionDate.Millisecond) != _rhs.PrescriptionDate.AddMilliseconds(-_rhs.PrescriptionDate.Millisecond))
			{
				this.PrescriptionDate = _rhs.PrescriptionDate;
				updated = true;
			}

			if (this.SncfPrescriber != _rhs.SncfPrescriber)
			{
				this.SncfPrescriber = _rhs.SncfPrescriber;
				updated = true;
			}

			// Nullable comparison: null against false counts as a change and copies the null
			// across.
			if (this.IsolatedItems != _rhs.IsolatedItems)
			{
				this.IsolatedItems = _rhs.IsolatedItems;
				updated = true;
			}

			if (this.CoverageCode != _rhs.CoverageCode)
			{
				this.CoverageCode = _rhs.CoverageCode;
				updated = true;
			}

			// String != compares characters ordinally, so case differences count, and null differs
			// from an empty string.
			if (this.AmoCoverageText != _rhs.AmoCoverageText)
			{
				this.AmoCoverageText = _rhs.AmoCoverageText;
				updated = true;
			}

			if (this.LocalPlan != _rhs.LocalPlan)
			{
				this.LocalPlan = _rhs.LocalPlan;
				updated = true;
			}

			if (this.RiskType != _rhs.RiskType)
			{
				this.RiskType = _rhs.RiskType;
				updated = true;
			}

			if (this.ExemptionCode != _rhs.ExemptionCode)
			{
				this.ExemptionCode = _rhs.ExemptionCode;
				updated = true;
			}

			// With ?., a null date yields null, and null != null is false, so two nulls match. Two
			// non-null dates are compared with milliseconds removed, as for InvoiceDt.
			if (this.PrivacyAccidentDate?.AddMilliseconds(-this.PrivacyAccidentDate.Value.Millisecond) != _rhs.PrivacyAccidentDate?.AddMilliseconds(-_rhs.PrivacyAccidentDate.Value.Millisecond))
			{
				this.PrivacyAccidentDate = _rhs.PrivacyAccidentDate;
				updated = true;
			}

			if (this.MaternityDate?.AddMilliseconds(-this.MaternityDate.Value.Millisecond) != _rhs.MaternityDate?.AddMilliseconds(-_rhs.MaternityDate.Value.Millisecond))
			{
				this.MaternityDate = _rhs.MaternityDate;
				updated = true;
			}

			if (this.AmoPayingThird != _rhs.AmoPayingThird)
			{
				this.AmoPayingThird = _rhs.AmoPayingThird;
				updated = true;
			}

			if (this.AmcPayingThird != _rhs.AmcPayingThird)
			{
				this.AmcPayingThird = _rhs.AmcPayingThird;
				updated = true;
			}

			if (this.PeriodBegin.AddMilliseconds(-this.PeriodBegin.Millisecond) != _rhs.PeriodBegin.AddMilliseconds(-_rhs.PeriodBegin.Millisecond))
			{
				this.PeriodBegin = _rhs.PeriodBegin;
				updated = true;
			}

			if (this.PeriodEnd.AddMilliseconds(-this.PeriodEnd.Millisecond) != _rhs.PeriodEnd.AddMilliseconds(-_rhs.PeriodEnd.Millisecond))
			{
				this.PeriodEnd = _rhs.PeriodEnd;
				updated = true;
			}

			if (this.AmoRate != _rhs.AmoRate)
			{
				this.AmoRate = _rhs.AmoRate;
				updated = true;
			}

			if (this.SmgAmount != _rhs.SmgAmount)
			{
				this.SmgAmount = _rhs.SmgAmount;
				updated = true;
			}

			// Decimal comparison by numeric value: 10m against 10.00m writes nothing, while 10m
			// against 10.01m writes the new value.
			if (this.TotalAmount != _rhs.TotalAmount)
			{
				this.TotalAmount = _rhs.TotalAmount;
				updated = true;
			}

			if (this.TotalAmo != _rhs.TotalAmo)
			{
				this.TotalAmo = _rhs.TotalAmo;
				updated = true;
			}

			if (this.TotalAmc != _rhs.TotalAmc)
			{
				this.TotalAmc = _rhs.TotalAmc;
				updated = true;
			}

			if (this.TotalPatient != _rhs.TotalPatient)
			{
				this.TotalPatient = _rhs.TotalPatient;
				updated = true;
			}

			if (this.TotalAmoMax != _rhs.TotalAmoMax)
			{
				this.TotalAmoMax = _rhs.TotalAmoMax;
				updated = true;
			}

			if (this.TotalAmcMax != _rhs.TotalAmcMax)
			{
				this.TotalAmcMax = _rhs.TotalAmcMax;
				updated = true;
			}

			if (this.TotalPatientToPay != _rhs.TotalPatientToPay)
			{
				this.TotalPatientToPay = _rhs.TotalPatientToPay;
				updated = true;
			}

			if (this.TotalAmcForcing != _rhs.TotalAmcForcing)
			{
				this.TotalAmcForcing = _rhs.TotalAmcForcing;
				updated = true;
			}

			if (this.SelectedConventionCompositeKey != _rhs.SelectedConventionCompositeKey)
			{
				this.SelectedConventionCompositeKey = _rhs.SelectedConventionCompositeKey;
				updated = true;
			}

			if (this.StsIdentifier != _rhs.StsIdentifier)
			{
				this.StsIdentifier = _rhs.StsIdentifier;
				updated = true;
			}

			if (this.StsVersion != _rhs.StsVersion)
			{
				this.StsVersion = _rhs.StsVersion;
				updated = true;
			}

			if (this.AmcFormulaSts != _rhs.AmcFormulaSts)
			{
				this.AmcFormulaSts = _rhs.AmcFormulaSts;
				updated = true;
			}

			if (this.AmcFormulaCode != _rhs.AmcFormulaCode)
			{
				this.AmcFormulaCode = _rhs.AmcFormulaCode;
				updated = true;
			}

			if (this.AmcFormulaText != _rhs.AmcFormulaText)
			{
				this.AmcFormulaText = _rhs.AmcFormulaText;
				updated = true;
			}

			if (this.AmcFormulaExpression != _rhs.AmcFormulaExpression)
			{
				this.AmcFormulaExpression = _rhs.AmcFormulaExpression;
				updated = true;
			}

			if (this.AmcFormulaParams != _rhs.AmcFormulaParams)
			{
				this.AmcFormulaParams = _rhs.AmcFormulaParams;
				updated = true;
			}

			if (this.AmcForcingCode != _rhs.AmcForcingCode)
			{
				this.AmcForcingCode = _rhs.AmcForcingCode;
				updated = true;
			}

			if (this.AmoForcingCode != _rhs.AmoForcingCode)
			{
				this.AmoForcingCode = _rhs.AmoForcingCode;
				updated = true;
			}

			if (this.SignatoryHpId != _rhs.SignatoryHpId)
			{
				this.SignatoryHpId = _rhs.SignatoryHpId;
				updated = true;
			}

			// Same null-aware, millisecond-insensitive rule as PrivacyAccidentDate.
			if (this.CancellationDate?.AddMilliseconds(-this.CancellationDate.Value.Millisecond) != _rhs.CancellationDate?.AddMilliseconds(-_rhs.CancellationDate.Value.Millisecond))
			{
				this.CancellationDate = _rhs.CancellationDate;
				updated = true;
			}

			if (this.CanceledInvoiceId != _rhs.CanceledInvoiceId)
			{
				this.CanceledInvoiceId = _rhs.CanceledInvoiceId;
				updated = true;
			}

			if (this.InvoiceType != _rhs.InvoiceType)
			{
				this.InvoiceType = _rhs.InvoiceType;
				updated = true;
			}

			if (this.AccountingExportId != _rhs.AccountingExportId)
			{
				this.AccountingExportId = _rhs.AccountingExportId;
				updated = true;
			}

			if (this.CancellationReason != _rhs.CancellationReason)
			{
				this.CancellationReason = _rhs.CancellationReason;
				updated = true;
			}

			// References are assigned as they are, not copied. Afterwards both invoices share the
			// same collection objects, so an item added through one is seen through the other.
			// updated becomes true even when every reference was already the same.
			if (_includeNavigationProperties)
			{
				updated = true;
				this.AmcSupport = _rhs.AmcSupport;
				this.AmoSupport = _rhs.AmoSupport;
				this.FseDres = _rhs.FseDres;
				this.PatientParent = _rhs.PatientParent;
				this.Patient = _rhs.Patient;
				this.Prescriber = _rhs.Prescriber;
				this.Structure = _rhs.Structure;
				this.InvoiceItems = _rhs.InvoiceItems;
				this.TreatmentWorkAccident = _rhs.TreatmentWorkAccident;
				this.Hp = _rhs.Hp;
				this.Writings = _rhs.Writings;
				this.SignatoryHp = _rhs.SignatoryHp;
				this.Assets = _rhs.Assets;
				this.CanceledInvoice = _rhs.CanceledInvoice;
				this.AccountingExport = _rhs.AccountingExport;
				this.WritingLines = _rhs.WritingLines;
				this.AccountancyWritingLines = _rhs.AccountancyWritingLines;
			}

			// True if the base reported a change, any scalar differed, a reported timestamp
			// changed, or navigation properties were included.
			return updated;
		}


		/// <summary>
		/// Three-way merge of scalar columns into this instance. For each field, the edited value
		/// is taken only when it differs from the historical value and the updated value still
		/// equals the historical one. In every other case, including both sides having changed, the
		/// updated value is taken. This override assigns neither InvoiceId, the stamp columns nor
		/// any navigation reference.
		/// </summary>
		protected override void Merge(Invoice _historycalEntity, Invoice _updatedEntity, Invoice _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			// Example with HpId: historical A, edited B, updated A gives B. Historical A, edited
			// B, updated C gives C. Historical A, edited A, updated C gives C. Historical A,
			// edited B, updated B gives B.
			if (_historycalEntity.HpId != _editedEntity.HpId)
			{
				if (_historycalEntity.HpId == _updatedEntity.HpId) this.HpId = _editedEntity.HpId;
				else this.HpId = _updatedEntity.HpId;
			}
			else this.HpId = _updatedEntity.HpId;

			if (_historycalEntity.PatientId != _editedEntity.PatientId)
			{
				if (_historycalEntity.PatientId == _updatedEntity.PatientId) this.PatientId = _editedEntity.PatientId;
				else this.PatientId = _updatedEntity.PatientId;
			}
			else this.PatientId = _updatedEntity.PatientId;

			if (_historycalEntity.ParentId != _editedEntity.ParentId)
			{
				if (_historycalEntity.ParentId == _updatedEntity.ParentId) this.ParentId = _editedEntity.ParentId;
				else this.ParentId = _updatedEntity.ParentId;
			}
			else this.ParentId = _updatedEntity.ParentId;

			if (_historycalEntity.StructureId != _editedEntity.StructureId)
			{
				if (_historycalEntity.StructureId == _updatedEntity.StructureId) this.StructureId = _editedEntity.StructureId;
				else this.StructureId = _updatedEntity.StructureId;
			}
			else this.StructureId = _updatedEntity.StructureId;

			if (_historycalEntity.AmoSupportId != _editedEntity.AmoSupportId)
			{
				if (_historycalEntity.AmoSupportId == _updatedEntity.AmoSupportId) this.AmoSupportId = _editedEntity.AmoSupportId;
				else this.AmoSupportId = _updatedEntity.AmoSupportId;
			}
			else this.AmoSupportId = _updatedEntity.AmoSupportId;

			if (_historycalEntity.AmcSupportId != _editedEntity.AmcSupportId)
			{
				if (_historycalEntity.AmcSupportId == _updatedEntity.AmcSupportId) this.AmcSupportId = _editedEntity.AmcSupportId;
				else this.AmcSupportId = _updatedEntity.AmcSupportId;
			}
			else this.AmcSupportId = _updatedEntity.AmcSupportId;

			if (_historycalEntity.TreatmentWorkAccidentId != _editedEntity.TreatmentWorkAccidentId)
			{
				if (_historycalEntity.TreatmentWorkAccidentId == _updatedEntity.TreatmentWorkAccidentId) this.TreatmentWorkAccidentId = _editedEntity.TreatmentWorkAccidentId;
				else this.TreatmentWorkAccidentId = _updatedEntity.TreatmentWorkAccidentId;
			}
			else this.TreatmentWorkAccidentId = _updatedEntity.TreatmentWorkAccidentId;

			if (_historycalEntity.PrescriberId != _editedEntity.PrescriberId)
			{
				if (_historycalEntity.PrescriberId == _updatedEntity.PrescriberId) this.PrescriberId = _editedEntity.PrescriberId;
				else this.PrescriberId = _updatedEntity.PrescriberId;
			}
			else this.PrescriberId = _updatedEntity.PrescriberId;

			if (_historycalEntity.State != _editedEntity.State)
			{
				if (_historycalEntity.State == _updatedEntity.State) this.State = _editedEntity.State;
				else this.State = _updatedEntity.State;
			}
			else this.State = _updatedEntity.State;

			if (_historycalEntity.SecureType != _editedEntity.SecureType)
			{
				if (_historycalEntity.SecureType == _updatedEntity.SecureType) this.SecureType = _editedEntity.SecureType;
				else this.SecureType = _updatedEntity.SecureType;
			}
			else this.SecureType = _updatedEntity.SecureType;

			if (_historycalEntity.FlowType != _editedEntity.FlowType)
			{
				if (_historycalEntity.FlowType == _updatedEntity.FlowType) this.FlowType = _editedEntity.FlowType;
				else this.FlowType = _updatedEntity.FlowType;
			}
			else this.FlowType = _updatedEntity.FlowType;

			if (_historycalEntity.AmcFlowType != _editedEntity.AmcFlowType)
			{
				if (_historycalEntity.AmcFlowType == _updatedEntity.AmcFlowType) this.AmcFlowType = _editedEntity.AmcFlowType;
				else this.AmcFlowType = _updatedEntity.AmcFlowType;
			}
			else this.AmcFlowType = _updatedEntity.AmcFlowType;

			if (_historycalEntity.SupportingDocument != _editedEntity.SupportingDocument)
			{
				if (_historycalEntity.SupportingDocument == _updatedEntity.SupportingDocument) this.SupportingDocument = _editedEntity.SupportingDocument;
				else this.SupportingDocument = _updatedEntity.SupportingDocument;
			}
			else this.SupportingDocument = _updatedEntity.SupportingDocument;

			// Dates are compared here at full precision, milliseconds included, unlike InitWith
			// and IsSame. An edit that changes only milliseconds therefore counts as an edit.
			if (_historycalEntity.InvoiceDate != _editedEntity.InvoiceDate)
			{
				if (_historycalEntity.InvoiceDate == _updatedEntity.InvoiceDate) this.InvoiceDate = _editedEntity.InvoiceDate;
				else this.InvoiceDate = _updatedEntity.InvoiceDate;
			}
			else this.InvoiceDate = _updatedEntity.InvoiceDate;

			if (_historycalEntity.InvoiceNumber != _editedEntity.InvoiceNumber)
			{
				if (_historycalEntity.InvoiceNumber == _updatedEntity.InvoiceNumber) this.InvoiceNumber = _editedEntity.InvoiceNumber;
				else this.InvoiceNumber = _updatedEntity.InvoiceNumber;
			}
			else this.InvoiceNumber = _updatedEntity.InvoiceNumber;

			if (_historycalEntity.RightsReferenceDate != _editedEntity.RightsReferenceDate)
			{
				if (_historycalEntity.RightsReferenceDate == _updatedEntity.RightsReferenceDate) this.RightsReferenceDate = _editedEntity.RightsReferenceDate;
				else this.RightsReferenceDate = _updatedEntity.RightsReferenceDate;
			}
			else this.RightsReferenceDate = _updatedEntity.RightsReferenceDate;

			if (_historycalEntity.PrescriptionDate != _editedEntity.PrescriptionDate)
			{
				if (_historycalEntity.PrescriptionDate == _updatedEntity.PrescriptionDate) this.PrescriptionDate = _editedEntity.PrescriptionDate;
				else this.PrescriptionDate = _updatedEntity.PrescriptionDate;
			}
			else this.PrescriptionDate = _updatedEntity.PrescriptionDate;

			if (_historycalEntity.SncfPrescriber != _editedEntity.SncfPrescriber)
			{
				if (_historycalEntity.SncfPrescriber == _updatedEntity.SncfPrescriber) this.SncfPrescriber = _editedEntity.SncfPrescriber;
				else this.SncfPrescriber = _updatedEntity.SncfPrescriber;
			}
			else this.SncfPrescriber = _updatedEntity.SncfPrescriber;

			// Nullable values follow the same rule. Going from true to null on the edited side is
			// an edit, and it wins if the updated side still holds true.
			if (_historycalEntity.IsolatedItems != _editedEntity.IsolatedItems)
			{
				if (_historycalEntity.IsolatedItems == _updatedEntity.IsolatedItems) this.IsolatedItems = _editedEntity.IsolatedItems;
				else this.IsolatedItems = _updatedEntity.IsolatedItems;
			}
			else this.IsolatedItems = _updatedEntity.IsolatedItems;

			if (_historycalEntity.CoverageCode != _editedEntity.CoverageCode)
			{
				if (_historycalEntity.CoverageCode == _updatedEntity.CoverageCode) this.CoverageCode = _editedEntity.CoverageCode;
				else this.CoverageCode = _updatedEntity.CoverageCode;
			}
			else this.CoverageCode = _updatedEntity.CoverageCode;

			if (_historycalEntity.AmoCoverageText != _editedEntity.AmoCoverageText)
			{
				if (_historycalEntity.AmoCoverageText == _updatedEntity.AmoCoverageText) this.AmoCoverageText = _editedEntity.AmoCoverageText;
				else this.AmoCoverageText = _updatedEntity.AmoCoverageText;
			}
			else this.AmoCoverageText = _updatedEntity.AmoCoverageText;

			if (_historycalEntity.LocalPlan != _editedEntity.LocalPlan)
			{
				if (_historycalEntity.LocalPlan == _updatedEntity.LocalPlan) this.LocalPlan = _editedEntity.LocalPlan;
				else this.LocalPlan = _updatedEntity.LocalPlan;
			}
			else this.LocalPlan = _updatedEntity.LocalPlan;

			if (_historycalEntity.RiskType != _editedEntity.RiskType)
			{
				if (_historycalEntity.RiskType == _updatedEntity.RiskType) this.RiskType = _editedEntity.RiskType;
				else this.RiskType = _updatedEntity.RiskType;
			}
			else this.RiskType = _updatedEntity.RiskType;

			if (_historycalEntity.ExemptionCode != _editedEntity.ExemptionCode)
			{
				if (_historycalEntity.ExemptionCode == _updatedEntity.ExemptionCode) this.ExemptionCode = _editedEntity.ExemptionCode;
				else this.ExemptionCode = _updatedEntity.ExemptionCode;
			}
			else this.ExemptionCode = _updatedEntity.ExemptionCode;

			// Two nulls count as equal, so clearing a date on the edited side counts as an edit
			// and wins when the updated side still has the historical date.
			if (_historycalEntity.PrivacyAccidentDate != _editedEntity.PrivacyAccidentDate)
			{
				if (_historycalEntity.PrivacyAccidentDate == _updatedEntity.PrivacyAccidentDate) this.PrivacyAccidentDate = _editedEntity.PrivacyAccidentDate;
				else this.PrivacyAccidentDate = _updatedEntity.PrivacyAccidentDate;
			}
			else this.PrivacyAccidentDate = _updatedEntity.PrivacyAccidentDate;

			if (_historycalEntity.MaternityDate != _editedEntity.MaternityDate)
			{
				if (_historycalEntity.MaternityDate == _updatedEntity.MaternityDate) this.MaternityDate = _editedEntity.MaternityDate;
				else this.MaternityDate = _updatedEntity.MaternityDate;
			}
			else this.MaternityDate = _updatedEntity.MaternityDate;

			if (_historycalEntity.AmoPayingThird != _editedEntity.AmoPayingThird)
			{
				if (_historycalEntity.AmoPayingThird == _updatedEntity.AmoPayingThird) this.AmoPayingThird = _editedEntity.AmoPayingThird;
				else this.AmoPayingThird = _updatedEntity.AmoPayingThird;
			}
			else this.AmoPayingThird = _updatedEntity.AmoPayingThird;

			if (_historycalEntity.AmcPayingThird != _editedEntity.AmcPayingThird)
			{
				if (_historycalEntity.AmcPayingThird == _updatedEntity.AmcPayingThird) this.AmcPayingThird = _editedEntity.AmcPayingThird;
				else this.AmcPayingThird = _updatedEntity.AmcPayingThird;
			}
			else this.AmcPayingThird = _updatedEntity.AmcPayingThird;

			if (_historycalEntity.PeriodBegin != _editedEntity.PeriodBegin)
			{
				if (_historycalEntity.PeriodBegin == _updatedEntity.PeriodBegin) this.PeriodBegin = _editedEntity.PeriodBegin;
				else this.PeriodBegin = _updatedEntity.PeriodBegin;
			}
			else this.PeriodBegin = _updatedEntity.PeriodBegin;

			if (_historycalEntity.PeriodEnd != _editedEntity.PeriodEnd)
			{
				if (_historycalEntity.PeriodEnd == _updatedEntity.PeriodEnd) this.PeriodEnd = _editedEntity.PeriodEnd;
				else this.PeriodEnd = _updatedEntity.PeriodEnd;
			}
			else this.PeriodEnd = _updatedEntity.PeriodEnd;

			if (_historycalEntity.AmoRate != _editedEntity.AmoRate)
			{
				if (_historycalEntity.AmoRate == _updatedEntity.AmoRate) this.AmoRate = _editedEntity.AmoRate;
				else this.AmoRate = _updatedEntity.AmoRate;
			}
			else this.AmoRate = _updatedEntity.AmoRate;

			// Decimal equality ignores scale, so an edited 5.0m against a historical 5.00m is not
			// an edit, and the updated value is taken.
			if (_historycalEntity.SmgAmount != _editedEntity.SmgAmount)
			{
				if (_historycalEntity.SmgAmount == _updatedEntity.SmgAmount) this.SmgAmount = _editedEntity.SmgAmount;
				else this.SmgAmount = _updatedEntity.SmgAmount;
			}
			else this.SmgAmount = _updatedEntity.SmgAmount;

			if (_historycalEntity.TotalAmount != _editedEntity.TotalAmount)
			{
				if (_historycalEntity.TotalAmount == _updatedEntity.TotalAmount) this.TotalAmount = _editedEntity.TotalAmount;
				else this.TotalAmount = _updatedEntity.TotalAmount;
			}
			else this.TotalAmount = _updatedEntity.TotalAmount;

			if (_historycalEntity.TotalAmo != _editedEntity.TotalAmo)
			{
				if (_historycalEntity.TotalAmo == _updatedEntity.TotalAmo) this.TotalAmo = _editedEntity.TotalAmo;
				else this.TotalAmo = _updatedEntity.TotalAmo;
			}
			else this.TotalAmo = _updatedEntity.TotalAmo;

			if (_historycalEntity.TotalAmc != _editedEntity.TotalAmc)
			{
				if (_historycalEntity.TotalAmc == _updatedEntity.TotalAmc) this.TotalAmc = _editedEntity.TotalAmc;
				else this.TotalAmc = _updatedEntity.TotalAmc;
			}
			else this.TotalAmc = _updatedEntity.TotalAmc;

			if (_historycalEntity.TotalPatient != _editedEntity.TotalPatient)
			{
				if (_historycalEntity.TotalPatient == _updatedEntity.TotalPatient) this.TotalPatient = _editedEntity.TotalPatient;
				else this.TotalPatient = _updatedEntity.TotalPatient;
			}
			else this.TotalPatient = _updatedEntity.TotalPatient;

			if (_historycalEntity.TotalAmoMax != _editedEntity.TotalAmoMax)
			{
				if (_historycalEntity.TotalAmoMax == _updatedEntity.TotalAmoMax) this.TotalAmoMax = _editedEntity.TotalAmoMax;
				else this.TotalAmoMax = _updatedEntity.TotalAmoMax;
			}
			else this.TotalAmoMax = _updatedEntity.TotalAmoMax;

			if (_historycalEntity.TotalAmcMax != _editedEntity.TotalAmcMax)
			{
				if (_historycalEntity.TotalAmcMax == _updatedEntity.TotalAmcMax) this.TotalAmcMax = _editedEntity.TotalAmcMax;
				else this.TotalAmcMax = _updatedEntity.TotalAmcMax;
			}
			else this.TotalAmcMax = _updatedEntity.TotalAmcMax;

			if (_historycalEntity.TotalPatientToPay != _editedEntity.TotalPatientToPay)
			{
				if (_historycalEntity.TotalPatientToPay == _updatedEntity.TotalPatientToPay) this.TotalPatientToPay = _editedEntity.TotalPatientToPay;
				else this.TotalPatientToPay = _updatedEntity.TotalPatientToPay;
			}
			else this.TotalPatientToPay = _updatedEntity.TotalPatientToPay;

			if (_historycalEntity.TotalAmcForcing != _editedEntity.TotalAmcForcing)
			{
				if (_historycalEntity.TotalAmcForcing == _updatedEntity.TotalAmcForcing) this.TotalAmcForcing = _editedEntity.TotalAmcForcing;
				else this.TotalAmcForcing = _updatedEntity.TotalAmcForcing;
			}
			else this.TotalAmcForcing = _updatedEntity.TotalAmcForcing;

			// String fields use ordinal equality, so an edit that changes only letter case still
			// counts as an edit.
			if (_historycalEntity.SelectedConventionCompositeKey != _editedEntity.SelectedConventionCompositeKey)
			{
				if (_historycalEntity.SelectedConventionCompositeKey == _updatedEntity.SelectedConventionCompositeKey) this.SelectedConventionCompositeKey = _editedEntity.SelectedConventionCompositeKey;
				else this.SelectedConventionCompositeKey = _updatedEntity.SelectedConventionCompositeKey;
			}
			else this.SelectedConventionCompositeKey = _updatedEntity.SelectedConventionCompositeKey;

			if (_historycalEntity.StsIdentifier != _editedEntity.StsIdentifier)
			{
				if (_historycalEntity.StsIdentifier == _updatedEntity.StsIdentifier) this.StsIdentifier = _editedEntity.StsIdentifier;
				else this.StsIdentifier = _updatedEntity.StsIdentifier;
			}
			else this.StsIdentifier = _updatedEntity.StsIdentifier;

			if (_historycalEntity.StsVersion != _editedEntity.StsVersion)
			{
				if (_historycalEntity.StsVersion == _updatedEntity.StsVersion) this.StsVersion = _editedEntity.StsVersion;
				else this.StsVersion = _updatedEntity.StsVersion;
			}
			else this.StsVersion = _updatedEntity.StsVersion;

			if (_historycalEntity.AmcFormulaSts != _editedEntity.AmcFormulaSts)
			{
				if (_historycalEntity.AmcFormulaSts == _updatedEntity.AmcFormulaSts) this.AmcFormulaSts = _editedEntity.AmcFormulaSts;
				else this.AmcFormulaSts = _updatedEntity.AmcFormulaSts;
			}
			else this.AmcFormulaSts = _updatedEntity.AmcFormulaSts;

			if (_historycalEntity.AmcFormulaCode != _editedEntity.AmcFormulaCode)
			{
				if (_historycalEntity.AmcFormulaCode == _updatedEntity.AmcFormulaCode) this.AmcFormulaCode = _editedEntity.AmcFormulaCode;
				else this.AmcFormulaCode = _updatedEntity.AmcFormulaCode;
			}
			else this.AmcFormulaCode = _updatedEntity.AmcFormulaCode;

			if (_historycalEntity.AmcFormulaText != _editedEntity.AmcFormulaText)
			{
				if (_historycalEntity.AmcFormulaText == _updatedEntity.AmcFormulaText) this.AmcFormulaText = _editedEntity.AmcFormulaText;
				else this.AmcFormulaText = _updatedEntity.AmcFormulaText;
			}
			else this.AmcFormulaText = _updatedEntity.AmcFormulaText;

			if (_historycalEntity.AmcFormulaExpression != _editedEntity.AmcFormulaExpression)
			{
				if (_historycalEntity.AmcFormulaExpression == _updatedEntity.AmcFormulaExpression) this.AmcFormulaExpression = _editedEntity.AmcFormulaExpression;
				else this.AmcFormulaExpression = _updatedEntity.AmcFormulaExpression;
			}
			else this.AmcFormulaExpression = _updatedEntity.AmcFormulaExpression;

			if (_historycalEntity.AmcFormulaParams != _editedEntity.AmcFormulaParams)
			{
				if (_historycalEntity.AmcFormulaParams == _updatedEntity.AmcFormulaParams) this.AmcFormulaParams = _editedEntity.AmcFormulaParams;
				else this.AmcFormulaParams = _updatedEntity.AmcFormulaParams;
			}
			else this.AmcFormulaParams = _updatedEntity.AmcFormulaParams;

			if (_historycalEntity.AmcForcingCode != _editedEntity.AmcForcingCode)
			{
				if (_historycalEntity.AmcForcingCode == _updatedEntity.AmcForcingCode) this.AmcForcingCode = _editedEntity.AmcForcingCode;
				else this.AmcForcingCode = _updatedEntity.AmcForcingCode;
			}
			else this.AmcForcingCode = _updatedEntity.AmcForcingCode;

			if (_historycalEntity.AmoForcingCode != _editedEntity.AmoForcingCode)
			{
				if (_historycalEntity.AmoForcingCode == _updatedEntity.AmoForcingCode) this.AmoForcingCode = _editedEntity.AmoForcingCode;
				else this.AmoForcingCode = _updatedEntity.AmoForcingCode;
			}
			else this.AmoForcingCode = _updatedEntity.AmoForcingCode;

			if (_historycalEntity.SignatoryHpId != _editedEntity.SignatoryHpId)
			{
				if (_historycalEntity.SignatoryHpId == _updatedEntity.SignatoryHpId) this.SignatoryHpId = _editedEntity.SignatoryHpId;
				else this.SignatoryHpId = _updatedEntity.SignatoryHpId;
			}
			else this.SignatoryHpId = _updatedEntity.SignatoryHpId;

			// Full-precision nullable comparison, as with the other nullable dates in this method.
			if (_historycalEntity.CancellationDate != _editedEntity.CancellationDate)
			{
				if (_historycalEntity.CancellationDate == _updatedEntity.CancellationDate) this.CancellationDate = _editedEntity.CancellationDate;
				else this.CancellationDate = _updatedEntity.CancellationDate;
			}
			else this.CancellationDate = _updatedEntity.CancellationDate;

			if (_historycalEntity.CanceledInvoiceId != _editedEntity.CanceledInvoiceId)
			{
				if (_historycalEntity.CanceledInvoiceId == _updatedEntity.CanceledInvoiceId) this.CanceledInvoiceId = _editedEntity.CanceledInvoiceId;
				else this.CanceledInvoiceId = _updatedEntity.CanceledInvoiceId;
			}
			else this.CanceledInvoiceId = _updatedEntity.CanceledInvoiceId;

			if (_historycalEntity.InvoiceType != _editedEntity.InvoiceType)
			{
				if (_historycalEntity.InvoiceType == _updatedEntity.InvoiceType) this.InvoiceType = _editedEntity.InvoiceType;
				else this.InvoiceType = _updatedEntity.InvoiceType;
			}
			else this.InvoiceType = _updatedEntity.InvoiceType;

			if (_historycalEntity.AccountingExportId != _editedEntity.AccountingExportId)
			{
				if (_historycalEntity.AccountingExportId == _updatedEntity.AccountingExportId) this.AccountingExportId = _editedEntity.AccountingExportId;
				else this.AccountingExportId = _updatedEntity.AccountingExportId;
			}
			else this.AccountingExportId = _updatedEntity.AccountingExportId;

			if (_historycalEntity.CancellationReason != _editedEntity.CancellationReason)
			{
				if (_historycalEntity.CancellationReason == _updatedEntity.CancellationReason) this.CancellationReason = _editedEntity.CancellationReason;
				else this.CancellationReason = _updatedEntity.CancellationReason;
			}
			else this.CancellationReason = _updatedEntity.CancellationReason;
		}


		/// <summary>
		/// Returns true only when the base comparison and every column checked here match. It stops
		/// at the first mismatch and never writes. Each check mirrors a check in InitWith, except
		/// that a Guid.Empty InvoiceUs is compared like any other value. Navigation references and
		/// collections are never compared here.
		/// </summary>
		public override bool IsSame(Invoice _rhs, bool _includeMedicalProperties)
		{
			// The base check runs first, so a mismatch there returns false before any Invoice
			// field is read.
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if (_includeMedicalProperties)
			{

				if (this.InvoiceId != _rhs.InvoiceId)
					return false;

				// Two nulls pass. One null fails. Two arrays pass only with the same length and
				// the same bytes in the same order.
				if ((this.InvoiceTs == null && _rhs.InvoiceTs != null) || (this.InvoiceTs != null && _rhs.InvoiceTs == null) || (this.InvoiceTs != null && _rhs.InvoiceTs != null && !this.InvoiceTs.SequenceEqual(_rhs.InvoiceTs)))
					return false;

				// Strict comparison. Unlike InitWith, an empty stamp on either side is a mismatch
				// when the other side is set.
				if (this.InvoiceUs != _rhs.InvoiceUs)
					return false;

				// Milliseconds are ignored, so two instances differing only below one second, at
				// whole-millisecond level, count as the same.
				if (this.InvoiceDt.AddMilliseconds(-this.InvoiceDt.Millisecond) != _rhs.InvoiceDt.AddMilliseconds(-_rhs.InvoiceDt.Millisecond))
					return false;
			}

			// Key and scalar checks below run whatever the value of _includeMedicalProperties.
			if (this.HpId != _rhs.HpId)
				return false;

			if (this.PatientId != _rhs.PatientId)
				return false;

			if (this.ParentId != _rhs.ParentId)
				return false;

			if (this.StructureId != _rhs.StructureId)
				return false;

			if (this.AmoSupportId != _rhs.AmoSupportId)
				return false;

			if (this.AmcSupportId != _rhs.AmcSupportId)
				return false;

			if (this.TreatmentWorkAccidentId != _rhs.TreatmentWorkAccidentId)
				return false;

			if (this.PrescriberId != _rhs.PrescriberId)
				return false;

			if (this.State != _rhs.State)
				return false;

			if (this.SecureType != _rhs.SecureType)
				return false;

			if (this.FlowType != _rhs.FlowType)
				return false;

			if (this.AmcFlowType != _rhs.AmcFlowType)
				return false;

			if (this.SupportingDocument != _rhs.SupportingDocument)
				return false;

			// Same millisecond-insensitive rule for the five non-nullable dates.
			if (this.InvoiceDate.AddMilliseconds(-this.InvoiceDate.Millisecond) != _rhs.InvoiceDate.AddMilliseconds(-_rhs.InvoiceDate.Millisecond))
				return false;

			if (this.InvoiceNumber != _rhs.InvoiceNumber)
				return false;

			if (this.RightsReferenceDate.AddMilliseconds(-this.RightsReferenceDate.Millisecond) != _rhs.RightsReferenceDate.AddMilliseconds(-_rhs.RightsReferenceDate.Millisecond))
				return false;

			if (this.PrescriptionDate.AddMilliseconds(-this.PrescriptionDate.Millisecond) != _rhs.PrescriptionDate.AddMilliseconds(-_rhs.PrescriptionDate.Millisecond))
				return false;

			if (this.SncfPrescriber != _rhs.SncfPrescriber)
				return false;

			if (this.IsolatedItems != _rhs.IsolatedItems)
				return false;

			if (this.CoverageCode != _rhs.CoverageCode)
				return false;

			if (this.AmoCoverageText != _rhs.AmoCoverageText)
				return false;

			if (this.LocalPlan != _rhs.LocalPlan)
				return false;

			if (this.RiskType != _rhs.RiskType)
				return false;

			if (this.ExemptionCode != _rhs.ExemptionCode)
				return false;

			// Nullable dates: two nulls pass, null against a value fails, two values are compared
			// with milliseconds removed.
			if (this.PrivacyAccidentDate?.AddMilliseconds(-this.PrivacyAccidentDate.Value.Millisecond) != _rhs.PrivacyAccidentDate?.AddMilliseconds(-_rhs.PrivacyAccidentDate.Value.Millisecond))
				return false;

			if (this.MaternityDate?.AddMilliseconds(-this.MaternityDate.Value.Millisecond) != _rhs.MaternityDate?.AddMilliseconds(-_rhs.MaternityDate.Value.Millisecond))
				return false;

			if (this.AmoPayingThird != _rhs.AmoPayingThird)
				return false;

			if (this.AmcPayingThird != _rhs.AmcPayingThird)
				return false;

			if (this.PeriodBegin.AddMilliseconds(-this.PeriodBegin.Millisecond) != _rhs.PeriodBegin.AddMilliseconds(-_rhs.PeriodBegin.Millisecond))
				return false;

			if (this.PeriodEnd.AddMilliseconds(-this.PeriodEnd.Millisecond) != _rhs.PeriodEnd.AddMilliseconds(-_rhs.PeriodEnd.Millisecond))
				return false;

			if (this.AmoRate != _rhs.AmoRate)
				return false;

			if (this.SmgAmount != _rhs.SmgAmount)
				return false;

			// Amounts pass when numerically equal, whatever their decimal scale.
			if (this.TotalAmount != _rhs.TotalAmount)
				return false;

			if (this.TotalAmo != _rhs.TotalAmo)
				return false;

			if (this.TotalAmc != _rhs.TotalAmc)
				return false;

			if (this.TotalPatient != _rhs.TotalPatient)
				return false;

			if (this.TotalAmoMax != _rhs.TotalAmoMax)
				return false;

			if (this.TotalAmcMax != _rhs.TotalAmcMax)
				return false;

			if (this.TotalPatientToPay != _rhs.TotalPatientToPay)
				return false;

			if (this.TotalAmcForcing != _rhs.TotalAmcForcing)
				return false;

			if (this.SelectedConventionCompositeKey != _rhs.SelectedConventionCompositeKey)
				return false;

			if (this.StsIdentifier != _rhs.StsIdentifier)
				return false;

			if (this.StsVersion != _rhs.StsVersion)
				return false;

			if (this.AmcFormulaSts != _rhs.AmcFormulaSts)
				return false;

			if (this.AmcFormulaCode != _rhs.AmcFormulaCode)
				return false;

			if (this.AmcFormulaText != _rhs.AmcFormulaText)
				return false;

			if (this.AmcFormulaExpression != _rhs.AmcFormulaExpression)
				return false;

			if (this.AmcFormulaParams != _rhs.AmcFormulaParams)
				return false;

			if (this.AmcForcingCode != _rhs.AmcForcingCode)
				return false;

			if (this.AmoForcingCode != _rhs.AmoForcingCode)
				return false;

			if (this.SignatoryHpId != _rhs.SignatoryHpId)
				return false;

			if (this.CancellationDate?.AddMilliseconds(-this.CancellationDate.Value.Millisecond) != _rhs.CancellationDate?.AddMilliseconds(-_rhs.CancellationDate.Value.Millisecond))
				return false;

			if (this.CanceledInvoiceId != _rhs.CanceledInvoiceId)
				return false;

			#region Miscs
			if (this.InvoiceType != _rhs.InvoiceType)
				return false;

			if (this.AccountingExportId != _rhs.AccountingExportId)
				return false;

			if (this.CancellationReason != _rhs.CancellationReason)
				return false;

			#endregion

			// Reached only when every check above has passed.
			return true;
		}
		#endregion


		#region Navigiation
		/// <summary>
		/// Gives the base class the six child collections in a fixed order. A new list is built on
		/// each read from the current references, so a collection swapped by InitWith is seen on
		/// the next read.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				// The list holds the collection objects themselves, not snapshots of their items,
				// so items added later still show through an earlier read.
				return new List<IEnumerable<IStructuredEntity>>() {
					this.FseDres,
					this.InvoiceItems,
				    this.Writings,
				    this.Assets,
				    this.WritingLines,
					this.AccountancyWritingLines
				};
			}
		}

		/// <summary>
		/// Builds eleven NavigationProperty entries, one per related object. Each entry holds a
		/// setter that casts the incoming object, a getter, and a setter for the key column. This
		/// lets the base class attach an entity and set its key without knowing Invoice. The cast
		/// throws InvalidCastException when given a non-null object of another type.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// Pairings that differ from the plain name: PatientParent goes with ParentId, Hp
				// with HpId, and SignatoryHp with SignatoryHpId. Each key set here is also handled
				// field by field in InitWith, Merge, IsSame and the copy constructor, so a new
				// relation touches all of them.
				return new List<NavigationProperty>()
				{
					new NavigationProperty(
						e => AmcSupport = (AmcSupport)e, 
			            () => AmcSupport,
						id => AmcSupportId = id),

					new NavigationProperty(
						e => AmoSupport = (AmoSupport)e, 
			            () => AmoSupport,
						id => AmoSupportId =id),

					new NavigationProperty(
						e => PatientParent = (Patient)e, 
			            () => PatientParent,
						id => ParentId = id),

					new NavigationProperty(
						e => Patient = (Patient)e, 
			            () => Patient,
						id => PatientId = id),

					new NavigationProperty(
						e => Prescriber = (Prescriber)e, 
			            () => Prescriber,
						id => PrescriberId = id),

					new NavigationProperty(
						e => Structure = (Structure)e,
						() => Structure,
						id => StructureId = id),

					new NavigationProperty(
						e => TreatmentWorkAccident = (TreatmentWorkAccident)e,
						() => TreatmentWorkAccident,
						id => TreatmentWorkAccidentId = id),

					new NavigationProperty(
						e => Hp = (Hp)e, 
			            () => Hp,
						id => HpId = id),

					new NavigationProperty(
						e => SignatoryHp = (Hp)e, 
			            () => SignatoryHp,
						id => SignatoryHpId = id),

					new NavigationProperty(
						e => CanceledInvoice = (Invoice)e, 
			            () => CanceledInvoice,
						id => CanceledInvoiceId = id),

					new NavigationProperty(
						e => AccountingExport = (AccountingExport)e, 
			            () => AccountingExport,
						id => AccountingExportId = id)
				};
			}
		}

		#endregion
	}
}
