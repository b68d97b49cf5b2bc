/*
 * Defines a persisted invoice line: foreign keys, dates, quantities, coefficients, prices, totals
 * and code strings stored through SQLite, plus four navigation references that are not stored. The
 * base class reaches the key, time stamp and user stamp through the Id, TimeStampDatas, TimeStamp
 * and UserStamp overrides, and reaches related objects through NavigationProperties. InitWith
 * copies another item field by field and reports whether anything changed. Merge picks each field
 * from a historical, an updated and an edited copy. IsSame compares two items with matching rules.
 * All three call their base version first, so base state is settled before the fields declared
 * here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;

using SQLite;


namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The class passes itself as the generic argument of AlbusAirMobileObject, so the base class's
    /// virtual InitWith, Merge and IsSame receive an InvoiceItem and the overrides below can read
    /// its fields without casting. Renaming the table in this attribute changes which SQLite table
    /// rows are read from and written to.
    /// </summary>
    [TableAttribute("InvoiceItem")]    // override default name to be readable
    /// <summary> 
    /// Represents the object type <see cref="InvoiceItem"/> 
    /// </summary> 
    public class InvoiceItem : AlbusAirMobileObject<InvoiceItem>
    {
        #region IMedicalObject

        /// <summary>
        /// Reads and writes go straight through to InvoiceItemId, so setting Id through the base
        /// type also changes the stored key column. Because the property is ignored, SQLite never
        /// maps a second column for the same value.
        /// </summary>
        [IgnoreAttribute] // property already exists
        public override Guid Id 
        { 
            get { return InvoiceItemId; }
            set { InvoiceItemId = value; }
        }

        /// <summary>
        /// Passes the byte array reference through unchanged, so the base class and InvoiceItemTs
        /// always refer to the same array object. Writing into that array's bytes through either
        /// name changes both.
        /// </summary>
        [IgnoreAttribute] // property already exists
        public override byte[] TimeStampDatas
        {
            get { return InvoiceItemTs; }
            set { InvoiceItemTs = value; }
        }

        /// <summary>
        /// The base class's time stamp lives in the InvoiceItemDt column. Any write through
        /// TimeStamp is stored with full precision, even though InitWith and IsSame ignore its
        /// milliseconds when comparing.
        /// </summary>
        [IgnoreAttribute] // property already exists
        public override DateTime TimeStamp
        {
            get { return InvoiceItemDt; }
            set { InvoiceItemDt = value; }
        }

        /// <summary>
        /// The base class's user stamp is the InvoiceItemUs column. InitWith never lets an empty
        /// Guid from the source overwrite it, but IsSame treats an empty Guid as an ordinary value.
        /// </summary>
        [IgnoreAttribute] // property already exists
        public override Guid UserStamp
        {
            get { return InvoiceItemUs; }
            set { InvoiceItemUs = value; }
        }

        /// <summary>
        /// There is no setter and no backing field, so every instance reports InvoiceItem as its
        /// medical type and nothing is stored for it.
        /// </summary>
        [IgnoreAttribute] // property is constant
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.InvoiceItem; }
        }

        /// <summary>
        /// Every instance reports that it holds health data. The value is not stored and cannot be
        /// changed per item.
        /// </summary>
        [IgnoreAttribute] // property is constant
        public override bool ContainsHealthData
        {
            get { return true; }
        }

        #endregion

        #region InitialWithDefaultValues

        /// <summary> 
        /// Initialize an instance of <see cref="InvoiceItem"/>  and set properties to initial values. 
        /// </summary> 
        public InvoiceItem() 
        { 
            // The code strings start as "" rather than null, so two newly built items compare
            // equal on these fields in IsSame and raise no change in InitWith. PreventionQualifier
            // is not in this list, so it starts as null. A null there and an empty string are
            // unequal under the string comparisons used later.
            AllowanceCode = "";
            IncreaseCode = "";
            QualifierCode = "";
            ExemptionCode = "";
            AmcFormulaCode = "";
            AmcFormulaText = "";
            AmcFormulaExpression = "";
            AmcFormulaParams = "";
            StsDiagnosticCode = "";
            StsDiagnosticLevel = "";
            StsDiagnosticText = "";
            AmcForcingCode = "";
            AmoForcingCode = "";
            // Both dates start at 31 December 1899 instead of default(DateTime). As a result, a
            // fresh item and a stored row holding that same date compare equal on these fields
            // once milliseconds are removed.
            RightsReferenceDate = new DateTime(1899, 12, 31);
            RdvDate = new DateTime(1899, 12, 31);
        }

        /// <summary> 
        /// Initialize an instance of <see cref="InvoiceItem"/>  and set properties with specified values. 
        /// </summary> 
        /// <param name="_rhs"> 
        /// The instance of <see cref="InvoiceItem" /> used to initialize properties. 
        /// </param> 
        public InvoiceItem(InvoiceItem _rhs) : this()
        {
            // The call to this() runs first, so every string the default constructor sets is
            // already "" before these copies. The copies then overwrite those values, including
            // with null if the source holds null.
            InvoiceItemId = _rhs.InvoiceItemId;
            // This leaves InvoiceItemTs equal in content to the source. When exactly one side is
            // null, the source reference is taken. When both are non-null, the byte-wise
            // SequenceEqual check decides whether to take it. When both are null, or the bytes
            // already match, the current reference stays. If taken, the array is shared with the
            // source, not duplicated.
            if ((InvoiceItemTs == null && _rhs.InvoiceItemTs != null) || 
                (InvoiceItemTs != null && _rhs.InvoiceItemTs == null))
            {
                InvoiceItemTs = _rhs.InvoiceItemTs;
            }
            else if (_rhs.InvoiceItemTs != null && InvoiceItemTs != null)
            {
                if (!InvoiceItemTs.SequenceEqual(_rhs.InvoiceItemTs)) InvoiceItemTs = _rhs.InvoiceItemTs;
            }
            // The user stamp and date are copied as they are, including an empty Guid and the
            // milliseconds. This differs from InitWith, which skips an empty user stamp and
            // ignores milliseconds when deciding whether to copy.
            InvoiceItemUs = _rhs.InvoiceItemUs;
            InvoiceItemDt = _rhs.InvoiceItemDt;
            // Only the key values are copied. The HpExecute, Invoice, RdvTreatmentCare and
            // TreatmentCareAgreement references are left untouched by this constructor, so a copy
            // still has to have its related objects set separately.
            InvoiceId = _rhs.InvoiceId;
            HpExecuteId = _rhs.HpExecuteId;
            RdvTreatmentCareId = _rhs.RdvTreatmentCareId;
            TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;
            NgapId = _rhs.NgapId;
            RightsReferenceDate = _rhs.RightsReferenceDate;
            LineNumber = _rhs.LineNumber;
            MainLineNumber = _rhs.MainLineNumber;
            RdvDate = _rhs.RdvDate;
            IsRunningAtHome = _rhs.IsRunningAtHome;
            // Counting and the two quantities are short values. Copying them here is plain
            // assignment with no range check.
            Counting = _rhs.Counting;
            OriginalQuantity = _rhs.OriginalQuantity;
            InvoiceQuantity = _rhs.InvoiceQuantity;
            // Strings are copied by reference. Because strings are immutable, a later change to
            // the source's property cannot alter this copy, but a null in the source replaces the
            // "" set by this().
            AllowanceCode = _rhs.AllowanceCode;
            IncreaseCode = _rhs.IncreaseCode;
            OriginalCoefficient = _rhs.OriginalCoefficient;
            Ratio = _rhs.Ratio;
            InvoiceCoefficient = _rhs.InvoiceCoefficient;
            AllowancePrice = _rhs.AllowancePrice;
            IncreasePrice = _rhs.IncreasePrice;
            ReimbursableBasis = _rhs.ReimbursableBasis;
            ExceedingAmount = _rhs.ExceedingAmount;
            QualifierCode = _rhs.QualifierCode;
            PreventionQualifier = _rhs.PreventionQualifier;
            AgreementRequired = _rhs.AgreementRequired;
            ExemptionCode = _rhs.ExemptionCode;
            // AmoRate is a short and the two forcing flags are plain booleans. All three are
            // copied without any link to the totals that follow.
            AmoRate = _rhs.AmoRate;
            TotalAmoForcing = _rhs.TotalAmoForcing;
            TotalAmcForcing = _rhs.TotalAmcForcing;
            TotalAmount = _rhs.TotalAmount;
            TotalAmountFinal = _rhs.TotalAmountFinal;
            TotalAmo = _rhs.TotalAmo;
            TotalAmc = _rhs.TotalAmc;
            TotalPatient = _rhs.TotalPatient;
            TotalPatientToPay = _rhs.TotalPatientToPay;
            // AmcFormulaSts is a boolean, while the four AmcFormula strings alongside it are
            // copied as references, like the other code strings.
            AmcFormulaSts = _rhs.AmcFormulaSts;
            AmcFormulaCode = _rhs.AmcFormulaCode;
            AmcFormulaText = _rhs.AmcFormulaText;
            AmcFormulaExpression = _rhs.AmcFormulaExpression;
            AmcFormulaParams = _rhs.AmcFormulaParams;
            StsDiagnosticCode = _rhs.StsDiagnosticCode;
            StsDiagnosticLevel = _rhs.StsDiagnosticLevel;
            StsDiagnosticText = _rhs.StsDiagnosticText;
            AmcForcingCode = _rhs.AmcForcingCode;
            AmoForcingCode = _rhs.AmoForcingCode;
            // These last fields follow the same direct-copy rule. IsBsxIfiEhpadSupplement is a
            // nullable bool, so a null source value stays null here rather than turning into
            // false.
            RdvTreatmentCareCanceledId = _rhs.RdvTreatmentCareCanceledId;
            EhpadSupplementCoefficient = _rhs.EhpadSupplementCoefficient;
            IsBsxIfiEhpadSupplement = _rhs.IsBsxIfiEhpadSupplement;
        }

        #endregion

        #region Properties

        /// <summary> 
        /// Property InvoiceItemId 
        /// </summary> 
        public Guid InvoiceItemId { get; set; }

        /// <summary> 
        /// Property InvoiceItemTs 
        /// </summary> 
        public byte[] InvoiceItemTs { get; set; }

        /// <summary> 
        /// Property InvoiceItemUs 
        /// </summary> 
        public Guid InvoiceItemUs { get; set; }

        /// <summary> 
        /// Property InvoiceItemDt 
        /// </summary> 
        public DateTime InvoiceItemDt { get; set; }

        /// <summary> 
        /// Property InvoiceId 
        /// </summary> 
        public Guid InvoiceId { get; set; }

        /// <summary> 
        /// Property HpExecuteId 
        /// </summary> 
        public Guid HpExecuteId { get; set; }

        /// <summary> 
        /// Property RdvTreatmentCareId 
        /// </summary> 
        public Guid? RdvTreatmentCareId { get; set; }

        /// <summary> 
        /// Property TreatmentCareAgreementId 
        /// </summary> 
        public Guid? TreatmentCareAgreementId { get; set; }

        /// <summary> 
        /// Property NgapId 
        /// </summary> 
        public Guid? NgapId { get; set; }

        /// <summary> 
        /// Property RightsReferenceDate 
        /// </summary> 
        public DateTime RightsReferenceDate { get; set; }

        /// <summary> 
        /// Property LineNumber 
        /// </summary> 
        public int LineNumber { get; set; }

        /// <summary> 
        /// Property MainLineNumber 
        /// </summary> 
        public int MainLineNumber { get; set; }

        /// <summary> 
        /// Property RdvDate 
        /// </summary> 
        public DateTime RdvDate { get; set; }

        /// <summary> 
        /// Property IsRunningAtHome 
        /// </summary> 
        public bool IsRunningAtHome { get; set; }

        /// <summary> 
        /// Property Counting 
        /// </summary> 
        public short Counting { get; set; }

        /// <summary> 
        /// Property OriginalQuantity 
        /// </summary> 
        public short OriginalQuantity { get; set; }

        /// <summary> 
        /// Property InvoiceQuantity 
        /// </summary> 
        public short InvoiceQuantity { get; set; }

        /// <summary> 
        /// Property AllowanceCode 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AllowanceCode { get; set; }

        /// <summary> 
        /// Property IncreaseCode 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string IncreaseCode { get; set; }

        /// <summary> 
        /// Property OriginalCoefficient 
        /// </summary> 
        public decimal OriginalCoefficient { get; set; }

        /// <summary> 
        /// Property Ratio 
        /// </summary> 
        public short? Ratio { get; set; }

        /// <summary> 
        /// Property InvoiceCoefficient 
        /// </summary> 
        public decimal InvoiceCoefficient { get; set; }

        /// <summary> 
        /// Property AllowancePrice 
        /// </summary> 
        public decimal AllowancePrice { get; set; }

        /// <summary> 
        /// Property IncreasePrice 
        /// </summary> 
        public decimal IncreasePrice { get; set; }

        /// <summary> 
        /// Property ReimbursableBasis 
        /// </summary> 
        public decimal ReimbursableBasis { get; set; }

        /// <summary> 
        /// Property ExceedingAmount 
        /// </summary> 
        public decimal ExceedingAmount { get; set; }

        /// <summary> 
        /// Property QualifierCode 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string QualifierCode { get; set; }

        /// <summary> 
        /// Property PreventionQualifier 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PreventionQualifier { get; set; }

        /// <summary> 
        /// Property AgreementRequired 
        /// </summary> 
        public bool AgreementRequired { get; set; }

        /// <summary> 
        /// Property ExemptionCode 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ExemptionCode { get; set; }

        /// <summary> 
        /// Property AmoRate 
        /// </summary> 
        public short AmoRate { get; set; }

        /// <summary> 
        /// Property TotalAmoForcing 
        /// </summary> 
        public bool TotalAmoForcing { get; set; }

        /// <summary> 
        /// Property TotalAmcForcing 
        /// </summary> 
        public bool TotalAmcForcing { get; set; }

        /// <summary> 
        /// Property TotalAmount 
        /// </summary> 
        public decimal TotalAmount { get; set; }

        /// <summary> 
        /// Property TotalAmountFinal 
        /// </summary> 
        public decimal TotalAmountFinal { get; set; }

        /// <summary> 
        /// Property TotalAmo 
        /// </summary> 
        public decimal TotalAmo { get; set; }

        /// <summary> 
        /// Property TotalAmc 
        /// </summary> 
        public decimal TotalAmc { get; set; }

        /// <summary> 
        /// Property TotalPatient 
        /// </summary> 
        public decimal TotalPatient { get; set; }

        /// <summary> 
        /// Property TotalPatientToPay 
        /// </summary> 
        public decimal TotalPatientToPay { get; set; }

        /// <summary> 
        /// Property AmcFormulaSts 
        /// </summary> 
        public bool AmcFormulaSts { get; set; }

        /// <summary> 
        /// Property AmcFormulaCode 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcFormulaCode { get; set; }

        /// <summary> 
        /// Property AmcFormulaText 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcFormulaText { get; set; }

        /// <summary> 
        /// Property AmcFormulaExpression 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcFormulaExpression { get; set; }

        /// <summary> 
        /// Property AmcFormulaParams 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcFormulaParams { get; set; }

        /// <summary> 
        /// Property StsDiagnosticCode 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string StsDiagnosticCode { get; set; }

        /// <summary> 
        /// Property StsDiagnosticLevel 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string StsDiagnosticLevel { get; set; }

        /// <summary> 
        /// Property StsDiagnosticText 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string StsDiagnosticText { get; set; }

        /// <summary> 
        /// Property AmcForcingCode 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcForcingCode { get; set; }

        /// <summary> 
        /// Property AmoForcingCode 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmoForcingCode { get; set; }

        /// <summary> 
        /// Property RdvTreatmentCareCanceledId 
        /// </summary> 
        public Guid? RdvTreatmentCareCanceledId { get; set; }

        /// <summary> 
        /// Property EhpadSupplementCoefficient
        /// </summary> 
        public decimal EhpadSupplementCoefficient { get; set; }

        /// <summary> 
        /// Property IsBsxIfiEhpadSupplement 
        /// </summary> 
        public bool? IsBsxIfiEhpadSupplement { get; set; }


        /// <summary>
        /// Not stored as a column. The value is set through the first NavigationProperties entry
        /// and is expected to match HpExecuteId.
        /// </summary>
        [IgnoreAttribute] // Navigation property
        public HpExecute HpExecute { get; set; }

        /// <summary>
        /// Not stored. It is filled through NavigationProperties, and the matching key is
        /// InvoiceId.
        /// </summary>
        [IgnoreAttribute] // Navigation property
        public Invoice Invoice { get; set; }

        /// <summary>
        /// Not stored. It pairs with the nullable RdvTreatmentCareId, so this reference can stay
        /// null when that key is null.
        /// </summary>
        [IgnoreAttribute] // Navigation property
        public RdvTreatmentCare RdvTreatmentCare { get; set; }

        /// <summary>
        /// Not stored. It pairs with the nullable TreatmentCareAgreementId key.
        /// </summary>
        [IgnoreAttribute] // Navigation property
        public TreatmentCareAgreement TreatmentCareAgreement { get; set; }

        #endregion

        #region Navigation Property Implementation
        /// <summary>
        /// Returns an empty array, so any base-class logic that walks child collections finds none
        /// for an invoice line. Related objects are reached only through NavigationProperties.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { };
            }
        }

        /// <summary>
        /// Each entry bundles three delegates: one stores a related object after casting it to the
        /// concrete type, one reads the current reference, and one writes the matching key. A new
        /// array and new closures over this instance are built on every read. Passing an object of
        /// the wrong type to a setter raises InvalidCastException. NgapId and
        /// RdvTreatmentCareCanceledId have no entry, so no related object is resolved for them.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // The four entries appear in this order: HpExecute, Invoice, RdvTreatmentCare,
                // TreatmentCareAgreement. The key writers for RdvTreatmentCareId and
                // TreatmentCareAgreementId assign into nullable properties, so a written Guid
                // replaces any previous null.
                return new NavigationProperty[]
                {
                    new NavigationProperty((e) => this.HpExecute = (HpExecute)e, () => this.HpExecute, (id) => HpExecuteId = id),
                    new NavigationProperty((e) => this.Invoice = (Invoice)e, () => this.Invoice, (id) => InvoiceId = id),
                    new NavigationProperty((e) => this.RdvTreatmentCare = (RdvTreatmentCare)e, () => this.RdvTreatmentCare, 
                        (id) => RdvTreatmentCareId = id),
                    new NavigationProperty((e) => this.TreatmentCareAgreement = (TreatmentCareAgreement)e, () => this.TreatmentCareAgreement, 
                        (id) => TreatmentCareAgreementId = id),
                };
            }
        }
        #endregion

        #region IMedicalInfoObject

        /// <summary>
        /// Copies the source item's values into this one and returns true when at least one copy
        /// counted as a change. The key, time stamp, user stamp and date are copied only when
        /// _includeMedicalProperties is set, and related objects only when
        /// _includeNavigationProperties is set. Every other field is always compared and copied
        /// when it differs.
        /// </summary>
        protected override bool InitWith(InvoiceItem _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The result starts from the base class's answer. A change found there therefore makes
            // this method return true even when every field below already matches.
            bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // When this flag is false, the key, time stamp, user stamp and date keep their current
            // values, and differences in them are not reported.
            if (_includeMedicalProperties)
            {
                // Copying the key here means a true return can come from adopting another row's
                // identity, not only from data edits.
                if (InvoiceItemId != _rhs.InvoiceItemId)
                {
                    InvoiceItemId = _rhs.InvoiceItemId;
                    changed = true;
                }

                // sequence is same means TS are the same
                if ((InvoiceItemTs == null && _rhs.InvoiceItemTs != null) ||
                    (InvoiceItemTs != null && _rhs.InvoiceItemTs == null))
                {
                    // Only one side is null, so the source reference is taken. The change counts
                    // only when _includeTimeStampChanges is set. Without that flag, a time stamp
                    // refresh alone yields false.
                    InvoiceItemTs = _rhs.InvoiceItemTs;
                    changed |= _includeTimeStampChanges;
                }
                else if (_rhs.InvoiceItemTs != null && InvoiceItemTs != null)
                {
                    // Both arrays exist, so the bytes are compared rather than the references. Two
                    // separate arrays holding the same bytes leave the field and the result
                    // untouched.
                    if (!InvoiceItemTs.SequenceEqual(_rhs.InvoiceItemTs))
                    {
                        InvoiceItemTs = _rhs.InvoiceItemTs;
                        changed |= _includeTimeStampChanges;
                    }
                }

                // An empty user stamp in the source never overwrites the current one. For example,
                // if this item holds user A and the source holds Guid.Empty, user A is kept and
                // nothing is reported. If the source holds user B, B is copied and the result
                // becomes true.
                if (InvoiceItemUs != _rhs.InvoiceItemUs && _rhs.InvoiceItemUs != System.Guid.Empty)
                {
                    InvoiceItemUs = _rhs.InvoiceItemUs;
                    changed = true;
                }

                // Each side has its millisecond component subtracted before comparing. For
                // example, 10:00:00.250 and 10:00:00.900 both become 10:00:00 and count as equal.
                // Ticks finer than a millisecond are not removed and still take part in the
                // comparison. When the values do differ, the full source value, milliseconds
                // included, is stored.
                if (InvoiceItemDt.AddMilliseconds(-InvoiceItemDt.Millisecond) != 
                    _rhs.InvoiceItemDt.AddMilliseconds(-_rhs.InvoiceItemDt.Millisecond))
                {
                    InvoiceItemDt = _rhs.InvoiceItemDt;
                    changed = true;
                }
            }

            // From here on, each field is compared and copied regardless of the flags. Each
            // difference sets the result to true, and identical values leave this item untouched.
            if (InvoiceId != _rhs.InvoiceId)
            {
                InvoiceId = _rhs.InvoiceId;
                changed = true;
            }
            if (HpExecuteId != _rhs.HpExecuteId)
            {
                HpExecuteId = _rhs.HpExecuteId;
                changed = true;
            }
            // This is a nullable comparison: null against null counts as equal, while null against
            // any Guid counts as a difference and copies the source value, null included.
            if (RdvTreatmentCareId != _rhs.RdvTreatmentCareId)
            {
                RdvTreatmentCareId = _rhs.RdvTreatmentCareId;
                changed = true;
            }
            if (TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId)
            {
                TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;
                changed = true;
            }
            // NgapId is compared and copied like the other keys, even though no navigation entry
            // ever writes it.
            if (NgapId != _rhs.NgapId)
            {
                NgapId = _rhs.NgapId;
                changed = true;
            }
            // Milliseconds are dropped before comparing, the same way as for InvoiceItemDt. If the
            // two values differ by more than that, the source's full value is stored.
            if (RightsReferenceDate.AddMilliseconds(-RightsReferenceDate.Millisecond) != 
                _rhs.RightsReferenceDate.AddMilliseconds(-_rhs.RightsReferenceDate.Millisecond))
            {
                RightsReferenceDate = _rhs.RightsReferenceDate;
                changed = true;
            }
            if (LineNumber != _rhs.LineNumber)
            {
                LineNumber = _rhs.LineNumber;
                changed = true;
            }
            if (MainLineNumber != _rhs.MainLineNumber)
            {
                MainLineNumber = _rhs.MainLineNumber;
                changed = true;
            }
            // The same millisecond-free comparison is applied to the appointment date as to the
            // other two dates above.
            if (RdvDate.AddMilliseconds(-RdvDate.Millisecond) != 
                _rhs.RdvDate.AddMilliseconds(-_rhs.RdvDate.Millisecond))
            {
                RdvDate = _rhs.RdvDate;
                changed = true;
            }
            if (IsRunningAtHome != _rhs.IsRunningAtHome)
            {
                IsRunningAtHome = _rhs.IsRunningAtHome;
                changed = true;
            }
            // The short values are compared numerically. Any difference in Counting or in the
            // quantities below copies the source value.
            if (Counting != _rhs.Counting)
            {
                Counting = _rhs.Counting;
                changed = true;
            }
            if (OriginalQuantity != _rhs.OriginalQuantity)
            {
                OriginalQuantity = _rhs.OriginalQuantity;
                changed = true;
            }
            if (InvoiceQuantity != _rhs.InvoiceQuantity)
            {
                InvoiceQuantity = _rhs.InvoiceQuantity;
                changed = true;
            }
            // Strings use value comparison. "" and null differ, so copying from an item whose code
            // string is null both nulls this field and reports a change.
            if (AllowanceCode != _rhs.AllowanceCode)
            {
                AllowanceCode = _rhs.AllowanceCode;
                changed = true;
            }
            if (IncreaseCode != _rhs.IncreaseCode)
            {
                IncreaseCode = _rhs.IncreaseCode;
                changed = true;
            }
            if (OriginalCoefficient != _rhs.OriginalCoefficient)
            {
                OriginalCoefficient = _rhs.OriginalCoefficient;
                changed = true;
            }
            // Ratio is nullable: a source null clears a stored ratio and reports a change, while
            // null on both sides is left alone.
            if (Ratio != _rhs.Ratio)
            {
                Ratio = _rhs.Ratio;
                changed = true;
            }
            // Coefficients and prices are decimals. Equal values with different trailing zeros,
            // such as 1.5 and 1.50, compare equal and are not copied.
            if (InvoiceCoefficient != _rhs.InvoiceCoefficient)
            {
                InvoiceCoefficient = _rhs.InvoiceCoefficient;
                changed = true;
            }
            if (AllowancePrice != _rhs.AllowancePrice)
            {
                AllowancePrice = _rhs.AllowancePrice;
                changed = true;
            }
            if (IncreasePrice != _rhs.IncreasePrice)
            {
                IncreasePrice = _rhs.IncreasePrice;
                changed = true;
            }
            if (ReimbursableBasis != _rhs.ReimbursableBasis)
            {
                ReimbursableBasis = _rhs.ReimbursableBasis;
                changed = true;
            }
            if (ExceedingAmount != _rhs.ExceedingAmount)
            {
                ExceedingAmount = _rhs.ExceedingAmount;
                changed = true;
            }
            if (QualifierCode != _rhs.QualifierCode)
            {
                QualifierCode = _rhs.QualifierCode;
                changed = true;
            }
            // PreventionQualifier starts as null on a fresh item, so comparing a fresh item with
            // one holding "" reports a change here.
            if (PreventionQualifier != _rhs.PreventionQualifier)
            {
                PreventionQualifier = _rhs.PreventionQualifier;
                changed = true;
            }
            if (AgreementRequired != _rhs.AgreementRequired)
            {
                AgreementRequired = _rhs.AgreementRequired;
                changed = true;
            }
            if (ExemptionCode != _rhs.ExemptionCode)
            {
                ExemptionCode = _rhs.ExemptionCode;
                changed = true;
            }
            if (AmoRate != _rhs.AmoRate)
            {
                AmoRate = _rhs.AmoRate;
                changed = true;
            }
            if (TotalAmoForcing != _rhs.TotalAmoForcing)
            {
                TotalAmoForcing = _rhs.TotalAmoForcing;
                changed = true;
            }
            if (TotalAmcForcing != _rhs.TotalAmcForcing)
            {
                TotalAmcForcing = _rhs.TotalAmcForcing;
                changed = true;
            }
            // Totals are copied from the source, never recomputed from quantities, coefficients or
            // prices, so whatever combination the source holds is taken as is.
            if (TotalAmount != _rhs.TotalAmount)
            {
                TotalAmount = _rhs.TotalAmount;
                changed = true;
            }
            if (TotalAmountFinal != _rhs.TotalAmountFinal)
            {
                TotalAmountFinal = _rhs.TotalAmountFinal;
                changed = true;
            }
            if (TotalAmo != _rhs.TotalAmo)
            {
                TotalAmo = _rhs.TotalAmo;
                changed = true;
            }
            if (TotalAmc != _rhs.TotalAmc)
            {
                TotalAmc = _rhs.TotalAmc;
                changed = true;
            }
            if (TotalPatient != _rhs.TotalPatient)
            {
                TotalPatient = _rhs.TotalPatient;
                changed = true;
            }
            if (TotalPatientToPay != _rhs.TotalPatientToPay)
            {
                TotalPatientToPay = _rhs.TotalPatientToPay;
                changed = true;
            }
            // The formula flag and the formula strings are compared one at a time. Copying only
            // some of them is possible only when the source already has them in that state.
            if (AmcFormulaSts != _rhs.AmcFormulaSts)
            {
                AmcFormulaSts = _rhs.AmcFormulaSts;
                changed = true;
            }
            if (AmcFormulaCode != _rhs.AmcFormulaCode)
            {
                AmcFormulaCode = _rhs.AmcFormulaCode;
                changed = true;
            }
            if (AmcFormulaText != _rhs.AmcFormulaText)
            {
                AmcFormulaText = _rhs.AmcFormulaText;
                changed = true;
            }
            if (AmcFormulaExpression != _rhs.AmcFormulaExpression)
            {
                AmcFormulaExpression = _rhs.AmcFormulaExpression;
                changed = true;
            }
            if (AmcFormulaParams != _rhs.AmcFormulaParams)
            {
                AmcFormulaParams = _rhs.AmcFormulaParams;
                changed = true;
            }
            if (StsDiagnosticCode != _rhs.StsDiagnosticCode)
            {
                StsDiagnosticCode = _rhs.StsDiagnosticCode;
                changed = true;
            }
            if (StsDiagnosticLevel != _rhs.StsDiagnosticLevel)
            {
                StsDiagnosticLevel = _rhs.StsDiagnosticLevel;
                changed = true;
            }
            if (StsDiagnosticText != _rhs.StsDiagnosticText)
            {
                StsDiagnosticText = _rhs.StsDiagnosticText;
                changed = true;
            }
            if (AmcForcingCode != _rhs.AmcForcingCode)
            {
                AmcForcingCode = _rhs.AmcForcingCode;
                changed = true;
            }
            if (AmoForcingCode != _rhs.AmoForcingCode)
            {
                AmoForcingCode = _rhs.AmoForcingCode;
                changed = true;
            }
            // The cancelled appointment link is a nullable key with no navigation entry, compared
            // like NgapId.
            if (RdvTreatmentCareCanceledId != _rhs.RdvTreatmentCareCanceledId)
            {
                RdvTreatmentCareCanceledId = _rhs.RdvTreatmentCareCanceledId;
                changed = true;
            }
            if (EhpadSupplementCoefficient != _rhs.EhpadSupplementCoefficient)
            {
                EhpadSupplementCoefficient = _rhs.EhpadSupplementCoefficient;
                changed = true;
            }
            // Nullable bool comparison: null, false and true are three distinct values, so
            // changing from null to false counts as a change.
            if (IsBsxIfiEhpadSupplement != _rhs.IsBsxIfiEhpadSupplement)
            {
                IsBsxIfiEhpadSupplement = _rhs.IsBsxIfiEhpadSupplement;
                changed = true;
            }

            // Whenever this flag is set the result is forced to true and all four references are
            // copied, even if they are already the same objects. A caller asking for navigation
            // properties therefore always receives true.
            if (_includeNavigationProperties)
            {
                changed = true;
                // Only the references are copied. The related objects themselves are shared with
                // the source, not duplicated, and the key fields were already handled above.
                HpExecute = _rhs.HpExecute;
                Invoice = _rhs.Invoice;
                RdvTreatmentCare = _rhs.RdvTreatmentCare;
                TreatmentCareAgreement = _rhs.TreatmentCareAgreement;
            }

            // A false return means the base step, every always-compared field and, when requested,
            // the medical fields were already equal under the rules above.
            return changed;
        }


        /// <summary>
        /// A three-way merge per field. If the edited copy differs from the historical one and the
        /// updated copy still equals the historical one, the edit is kept. Otherwise the updated
        /// copy's value is taken. This override writes neither the key, time stamp, user stamp,
        /// date nor the navigation references.
        /// </summary>
        protected override void Merge(InvoiceItem _historycalEntity, InvoiceItem _updatedEntity, InvoiceItem _editedEntity)
        {
            // The base class merges its own state first. The per-field decisions below do not read
            // anything the base call sets.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Worked example: historical 1, edited 2, updated 1 gives 2, so a local edit survives
            // an unchanged update. Historical 1, edited 2, updated 3 gives 3, so when both sides
            // change, the updated copy wins. Historical 1, edited 1, updated 3 gives 3.
            if (_historycalEntity.InvoiceId != _editedEntity.InvoiceId)
            {
                if (_historycalEntity.InvoiceId == _updatedEntity.InvoiceId)
                    InvoiceId = _editedEntity.InvoiceId;
                else
                    InvoiceId = _updatedEntity.InvoiceId;
            }
            else
                InvoiceId = _updatedEntity.InvoiceId;

            if (_historycalEntity.HpExecuteId != _editedEntity.HpExecuteId)
            {
                if (_historycalEntity.HpExecuteId == _updatedEntity.HpExecuteId)
                    HpExecuteId = _editedEntity.HpExecuteId;
                else
                    HpExecuteId = _updatedEntity.HpExecuteId;
            }
            else
                HpExecuteId = _updatedEntity.HpExecuteId;

            // For nullable keys, null counts as a value of its own. An edit that clears the key
            // survives only if the updated copy still holds the historical key.
            if (_historycalEntity.RdvTreatmentCareId != _editedEntity.RdvTreatmentCareId)
            {
                if (_historycalEntity.RdvTreatmentCareId == _updatedEntity.RdvTreatmentCareId)
                    RdvTreatmentCareId = _editedEntity.RdvTreatmentCareId;
                else
                    RdvTreatmentCareId = _updatedEntity.RdvTreatmentCareId;
            }
            else
                RdvTreatmentCareId = _updatedEntity.RdvTreatmentCareId;

            if (_historycalEntity.TreatmentCareAgreementId != _editedEntity.TreatmentCareAgreementId)
            {
                if (_historycalEntity.TreatmentCareAgreementId == _updatedEntity.TreatmentCareAgreementId)
                    TreatmentCareAgreementId = _editedEntity.TreatmentCareAgreementId;
                else
                    TreatmentCareAgreementId = _updatedEntity.TreatmentCareAgreementId;
            }
            else
                TreatmentCareAgreementId = _updatedEntity.TreatmentCareAgreementId;

            if (_historycalEntity.NgapId != _editedEntity.NgapId)
            {
                if (_historycalEntity.NgapId == _updatedEntity.NgapId)
                    NgapId = _editedEntity.NgapId;
                else
                    NgapId = _updatedEntity.NgapId;
            }
            else
                NgapId = _updatedEntity.NgapId;

            // Unlike InitWith and IsSame, the dates here are compared with full precision. A
            // difference of a few milliseconds alone therefore counts as an edit or an update.
            if (_historycalEntity.RightsReferenceDate != _editedEntity.RightsReferenceDate)
            {
                if (_historycalEntity.RightsReferenceDate == _updatedEntity.RightsReferenceDate)
                    RightsReferenceDate = _editedEntity.RightsReferenceDate;
                else
                    RightsReferenceDate = _updatedEntity.RightsReferenceDate;
            }
            else
                RightsReferenceDate = _updatedEntity.RightsReferenceDate;

            if (_historycalEntity.LineNumber != _editedEntity.LineNumber)
            {
                if (_historycalEntity.LineNumber == _updatedEntity.LineNumber)
                    LineNumber = _editedEntity.LineNumber;
                else
                    LineNumber = _updatedEntity.LineNumber;
            }
            else
                LineNumber = _updatedEntity.LineNumber;

            if (_historycalEntity.MainLineNumber != _editedEntity.MainLineNumber)
            {
                if (_historycalEntity.MainLineNumber == _updatedEntity.MainLineNumber)
                    MainLineNumber = _editedEntity.MainLineNumber;
                else
                    MainLineNumber = _updatedEntity.MainLineNumber;
            }
            else
                MainLineNumber = _updatedEntity.MainLineNumber;

            if (_historycalEntity.RdvDate != _editedEntity.RdvDate)
            {
                if (_historycalEntity.RdvDate == _updatedEntity.RdvDate)
                    RdvDate = _editedEntity.RdvDate;
                else
                    RdvDate = _updatedEntity.RdvDate;
            }
            else
                RdvDate = _updatedEntity.RdvDate;

            if (_historycalEntity.IsRunningAtHome != _editedEntity.IsRunningAtHome)
            {
                if (_historycalEntity.IsRunningAtHome == _updatedEntity.IsRunningAtHome)
                    IsRunningAtHome = _editedEntity.IsRunningAtHome;
                else
                    IsRunningAtHome = _updatedEntity.IsRunningAtHome;
            }
            else
                IsRunningAtHome = _updatedEntity.IsRunningAtHome;

            if (_historycalEntity.Counting != _editedEntity.Counting)
            {
                if (_historycalEntity.Counting == _updatedEntity.Counting)
                    Counting = _editedEntity.Counting;
                else
                    Counting = _updatedEntity.Counting;
            }
            else
                Counting = _updatedEntity.Counting;

            if (_historycalEntity.OriginalQuantity != _editedEntity.OriginalQuantity)
            {
                if (_historycalEntity.OriginalQuantity == _updatedEntity.OriginalQuantity)
                    OriginalQuantity = _editedEntity.OriginalQuantity;
                else
                    OriginalQuantity = _updatedEntity.OriginalQuantity;
            }
            else
                OriginalQuantity = _updatedEntity.OriginalQuantity;

            if (_historycalEntity.InvoiceQuantity != _editedEntity.InvoiceQuantity)
            {
                if (_historycalEntity.InvoiceQuantity == _updatedEntity.InvoiceQuantity)
                    InvoiceQuantity = _editedEntity.InvoiceQuantity;
                else
                    InvoiceQuantity = _updatedEntity.InvoiceQuantity;
            }
            else
                InvoiceQuantity = _updatedEntity.InvoiceQuantity;

            // String fields compare by value, so an edit from "" to null counts as a change and is
            // kept when the updated copy still holds "".
            if (_historycalEntity.AllowanceCode != _editedEntity.AllowanceCode)
            {
                if (_historycalEntity.AllowanceCode == _updatedEntity.AllowanceCode)
                    AllowanceCode = _editedEntity.AllowanceCode;
                else
                    AllowanceCode = _updatedEntity.AllowanceCode;
            }
            else
                AllowanceCode = _updatedEntity.AllowanceCode;

            if (_historycalEntity.IncreaseCode != _editedEntity.IncreaseCode)
            {
                if (_historycalEntity.IncreaseCode == _updatedEntity.IncreaseCode)
                    IncreaseCode = _editedEntity.IncreaseCode;
                else
                    IncreaseCode = _updatedEntity.IncreaseCode;
            }
            else
                IncreaseCode = _updatedEntity.IncreaseCode;

            if (_historycalEntity.OriginalCoefficient != _editedEntity.OriginalCoefficient)
            {
                if (_historycalEntity.OriginalCoefficient == _updatedEntity.OriginalCoefficient)
                    OriginalCoefficient = _editedEntity.OriginalCoefficient;
                else
                    OriginalCoefficient = _updatedEntity.OriginalCoefficient;
            }
            else
                OriginalCoefficient = _updatedEntity.OriginalCoefficient;

            // For the nullable Ratio, null on both the historical and edited sides means no local
            // edit, so the updated value, null or not, is taken.
            if (_historycalEntity.Ratio != _editedEntity.Ratio)
            {
                if (_historycalEntity.Ratio == _updatedEntity.Ratio)
                    Ratio = _editedEntity.Ratio;
                else
                    Ratio = _updatedEntity.Ratio;
            }
            else
                Ratio = _updatedEntity.Ratio;

            if (_historycalEntity.InvoiceCoefficient != _editedEntity.InvoiceCoefficient)
            {
                if (_historycalEntity.InvoiceCoefficient == _updatedEntity.InvoiceCoefficient)
                    InvoiceCoefficient = _editedEntity.InvoiceCoefficient;
                else
                    InvoiceCoefficient = _updatedEntity.InvoiceCoefficient;
            }
            else
                InvoiceCoefficient = _updatedEntity.InvoiceCoefficient;

            if (_historycalEntity.AllowancePrice != _editedEntity.AllowancePrice)
            {
                if (_historycalEntity.AllowancePrice == _updatedEntity.AllowancePrice)
                    AllowancePrice = _editedEntity.AllowancePrice;
                else
                    AllowancePrice = _updatedEntity.AllowancePrice;
            }
            else
                AllowancePrice = _updatedEntity.AllowancePrice;

            if (_historycalEntity.IncreasePrice != _editedEntity.IncreasePrice)
            {
                if (_historycalEntity.IncreasePrice == _updatedEntity.IncreasePrice)
                    IncreasePrice = _editedEntity.IncreasePrice;
                else
                    IncreasePrice = _updatedEntity.IncreasePrice;
            }
            else
                IncreasePrice = _updatedEntity.IncreasePrice;

            if (_historycalEntity.ReimbursableBasis != _editedEntity.ReimbursableBasis)
            {
                if (_historycalEntity.ReimbursableBasis == _updatedEntity.ReimbursableBasis)
                    ReimbursableBasis = _editedEntity.ReimbursableBasis;
                else
                    ReimbursableBasis = _updatedEntity.ReimbursableBasis;
            }
            else
                ReimbursableBasis = _updatedEntity.ReimbursableBasis;

            if (_historycalEntity.ExceedingAmount != _editedEntity.ExceedingAmount)
            {
                if (_historycalEntity.ExceedingAmount == _updatedEntity.ExceedingAmount)
                    ExceedingAmount = _editedEntity.ExceedingAmount;
                else
                    ExceedingAmount = _updatedEntity.ExceedingAmount;
            }
            else
                ExceedingAmount = _updatedEntity.ExceedingAmount;

            if (_historycalEntity.QualifierCode != _editedEntity.QualifierCode)
            {
                if (_historycalEntity.QualifierCode == _updatedEntity.QualifierCode)
                    QualifierCode = _editedEntity.QualifierCode;
                else
                    QualifierCode = _updatedEntity.QualifierCode;
            }
            else
                QualifierCode = _updatedEntity.QualifierCode;

            if (_historycalEntity.PreventionQualifier != _editedEntity.PreventionQualifier)
            {
                if (_historycalEntity.PreventionQualifier == _updatedEntity.PreventionQualifier)
                    PreventionQualifier = _editedEntity.PreventionQualifier;
                else
                    PreventionQualifier = _updatedEntity.PreventionQualifier;
            }
            else
                PreventionQualifier = _updatedEntity.PreventionQualifier;

            if (_historycalEntity.AgreementRequired != _editedEntity.AgreementRequired)
            {
                if (_historycalEntity.AgreementRequired == _updatedEntity.AgreementRequired)
                    AgreementRequired = _editedEntity.AgreementRequired;
                else
                    AgreementRequired = _updatedEntity.AgreementRequired;
            }
            else
                AgreementRequired = _updatedEntity.AgreementRequired;

            if (_historycalEntity.ExemptionCode != _editedEntity.ExemptionCode)
            {
                if (_historycalEntity.ExemptionCode == _updatedEntity.ExemptionCode)
                    ExemptionCode = _editedEntity.ExemptionCode;
                else
                    ExemptionCode = _updatedEntity.ExemptionCode;
            }
            else
                ExemptionCode = _updatedEntity.ExemptionCode;

            if (_historycalEntity.AmoRate != _editedEntity.AmoRate)
            {
                if (_historycalEntity.AmoRate == _updatedEntity.AmoRate)
                    AmoRate = _editedEntity.AmoRate;
                else
                    AmoRate = _updatedEntity.AmoRate;
            }
            else
                AmoRate = _updatedEntity.AmoRate;

            if (_historycalEntity.TotalAmoForcing != _editedEntity.TotalAmoForcing)
            {
                if (_historycalEntity.TotalAmoForcing == _updatedEntity.TotalAmoForcing)
                    TotalAmoForcing = _editedEntity.TotalAmoForcing;
                else
                    TotalAmoForcing = _updatedEntity.TotalAmoForcing;
            }
            else
                TotalAmoForcing = _updatedEntity.TotalAmoForcing;

            if (_historycalEntity.TotalAmcForcing != _editedEntity.TotalAmcForcing)
            {
                if (_historycalEntity.TotalAmcForcing == _updatedEntity.TotalAmcForcing)
                    TotalAmcForcing = _editedEntity.TotalAmcForcing;
                else
                    TotalAmcForcing = _updatedEntity.TotalAmcForcing;
            }
            else
                TotalAmcForcing = _updatedEntity.TotalAmcForcing;

            // Each total is merged on its own. A merged item can take some totals from the edited
            // copy and others from the updated one, with no recomputation afterwards.
            if (_historycalEntity.TotalAmount != _editedEntity.TotalAmount)
            {
                if (_historycalEntity.TotalAmount == _updatedEntity.TotalAmount)
                    TotalAmount = _editedEntity.TotalAmount;
                else
                    TotalAmount = _updatedEntity.TotalAmount;
            }
            else
                TotalAmount = _updatedEntity.TotalAmount;

            if (_historycalEntity.TotalAmountFinal != _editedEntity.TotalAmountFinal)
            {
                if (_historycalEntity.TotalAmountFinal == _updatedEntity.TotalAmountFinal)
                    TotalAmountFinal = _editedEntity.TotalAmountFinal;
                else
                    TotalAmountFinal = _updatedEntity.TotalAmountFinal;
            }
            else
                TotalAmountFinal = _updatedEntity.TotalAmountFinal;

            if (_historycalEntity.TotalAmo != _editedEntity.TotalAmo)
            {
                if (_historycalEntity.TotalAmo == _updatedEntity.TotalAmo)
                    TotalAmo = _editedEntity.TotalAmo;
                else
                    TotalAmo = _updatedEntity.TotalAmo;
            }
            else
                TotalAmo = _updatedEntity.TotalAmo;

            if (_historycalEntity.TotalAmc != _editedEntity.TotalAmc)
            {
                if (_historycalEntity.TotalAmc == _updatedEntity.TotalAmc)
                    TotalAmc = _editedEntity.TotalAmc;
                else
                    TotalAmc = _updatedEntity.TotalAmc;
            }
            else
                TotalAmc = _updatedEntity.TotalAmc;

            if (_historycalEntity.TotalPatient != _editedEntity.TotalPatient)
            {
                if (_historycalEntity.TotalPatient == _updatedEntity.TotalPatient)
                    TotalPatient = _editedEntity.TotalPatient;
                else
                    TotalPatient = _updatedEntity.TotalPatient;
            }
            else
                TotalPatient = _updatedEntity.TotalPatient;

            if (_historycalEntity.TotalPatientToPay != _editedEntity.TotalPatientToPay)
            {
                if (_historycalEntity.TotalPatientToPay == _updatedEntity.TotalPatientToPay)
                    TotalPatientToPay = _editedEntity.TotalPatientToPay;
                else
                    TotalPatientToPay = _updatedEntity.TotalPatientToPay;
            }
            else
                TotalPatientToPay = _updatedEntity.TotalPatientToPay;

            if (_historycalEntity.AmcFormulaSts != _editedEntity.AmcFormulaSts)
            {
                if (_historycalEntity.AmcFormulaSts == _updatedEntity.AmcFormulaSts)
                    AmcFormulaSts = _editedEntity.AmcFormulaSts;
                else
                    AmcFormulaSts = _updatedEntity.AmcFormulaSts;
            }
            else
                AmcFormulaSts = _updatedEntity.AmcFormulaSts;

            // The formula fields are also merged independently. If the edited and updated copies
            // changed different formula fields, the result mixes values from both.
            if (_historycalEntity.AmcFormulaCode != _editedEntity.AmcFormulaCode)
            {
                if (_historycalEntity.AmcFormulaCode == _updatedEntity.AmcFormulaCode)
                    AmcFormulaCode = _editedEntity.AmcFormulaCode;
                else
                    AmcFormulaCode = _updatedEntity.AmcFormulaCode;
            }
            else
                AmcFormulaCode = _updatedEntity.AmcFormulaCode;

            if (_historycalEntity.AmcFormulaText != _editedEntity.AmcFormulaText)
            {
                if (_historycalEntity.AmcFormulaText == _updatedEntity.AmcFormulaText)
                    AmcFormulaText = _editedEntity.AmcFormulaText;
                else
                    AmcFormulaText = _updatedEntity.AmcFormulaText;
            }
            else
                AmcFormulaText = _updatedEntity.AmcFormulaText;

            if (_historycalEntity.AmcFormulaExpression != _editedEntity.AmcFormulaExpression)
            {
                if (_historycalEntity.AmcFormulaExpression == _updatedEntity.AmcFormulaExpression)
                    AmcFormulaExpression = _editedEntity.AmcFormulaExpression;
                else
                    AmcFormulaExpression = _updatedEntity.AmcFormulaExpression;
            }
            else
                AmcFormulaExpression = _updatedEntity.AmcFormulaExpression;

            if (_historycalEntity.AmcFormulaParams != _editedEntity.AmcFormulaParams)
            {
                if (_historycalEntity.AmcFormulaParams == _updatedEntity.AmcFormulaParams)
                    AmcFormulaParams = _editedEntity.AmcFormulaParams;
                else
                    AmcFormulaParams = _updatedEntity.AmcFormulaParams;
            }
            else
                AmcFormulaParams = _updatedEntity.AmcFormulaParams;

            if (_historycalEntity.StsDiagnosticCode != _editedEntity.StsDiagnosticCode)
            {
                if (_historycalEntity.StsDiagnosticCode == _updatedEntity.StsDiagnosticCode)
                    StsDiagnosticCode = _editedEntity.StsDiagnosticCode;
                else
                    StsDiagnosticCode = _updatedEntity.StsDiagnosticCode;
            }
            else
                StsDiagnosticCode = _updatedEntity.StsDiagnosticCode;

            if (_historycalEntity.StsDiagnosticLevel != _editedEntity.StsDiagnosticLevel)
            {
                if (_historycalEntity.StsDiagnosticLevel == _updatedEntity.StsDiagnosticLevel)
                    StsDiagnosticLevel = _editedEntity.StsDiagnosticLevel;
                else
                    StsDiagnosticLevel = _updatedEntity.StsDiagnosticLevel;
            }
            else
                StsDiagnosticLevel = _updatedEntity.StsDiagnosticLevel;

            if (_historycalEntity.StsDiagnosticText != _editedEntity.StsDiagnosticText)
            {
                if (_historycalEntity.StsDiagnosticText == _updatedEntity.StsDiagnosticText)
                    StsDiagnosticText = _editedEntity.StsDiagnosticText;
                else
                    StsDiagnosticText = _updatedEntity.StsDiagnosticText;
            }
            else
                StsDiagnosticText = _updatedEntity.StsDiagnosticText;

            if (_historycalEntity.AmcForcingCode != _editedEntity.AmcForcingCode)
            {
                if (_historycalEntity.AmcForcingCode == _updatedEntity.AmcForcingCode)
                    AmcForcingCode = _editedEntity.AmcForcingCode;
                else
                    AmcForcingCode = _updatedEntity.AmcForcingCode;
            }
            else
                AmcForcingCode = _updatedEntity.AmcForcingCode;

            if (_historycalEntity.AmoForcingCode != _editedEntity.AmoForcingCode)
            {
                if (_historycalEntity.AmoForcingCode == _updatedEntity.AmoForcingCode)
                    AmoForcingCode = _editedEntity.AmoForcingCode;
                else
                    AmoForcingCode = _updatedEntity.AmoForcingCode;
            }
            else
                AmoForcingCode = _updatedEntity.AmoForcingCode;

            if (_historycalEntity.RdvTreatmentCareCanceledId != _editedEntity.RdvTreatmentCareCanceledId)
            {
                if (_historycalEntity.RdvTreatmentCareCanceledId == _updatedEntity.RdvTreatmentCareCanceledId)
                    RdvTreatmentCareCanceledId = _editedEntity.RdvTreatmentCareCanceledId;
                else
                    RdvTreatmentCareCanceledId = _updatedEntity.RdvTreatmentCareCanceledId;
            }
            else
                RdvTreatmentCareCanceledId = _updatedEntity.RdvTreatmentCareCanceledId;

            if (_historycalEntity.EhpadSupplementCoefficient != _editedEntity.EhpadSupplementCoefficient)
            {
                if (_historycalEntity.EhpadSupplementCoefficient == _updatedEntity.EhpadSupplementCoefficient)
                    EhpadSupplementCoefficient = _editedEntity.EhpadSupplementCoefficient;
                else
                    EhpadSupplementCoefficient = _updatedEntity.EhpadSupplementCoefficient;
            }
            else
                EhpadSupplementCoefficient = _updatedEntity.EhpadSupplementCoefficient;

            // This is the last field merged. The nullable bool treats null as a third state, so an
            // edit from null to false counts as a change.
            if (_historycalEntity.IsBsxIfiEhpadSupplement != _editedEntity.IsBsxIfiEhpadSupplement)
            {
                if (_historycalEntity.IsBsxIfiEhpadSupplement == _updatedEntity.IsBsxIfiEhpadSupplement)
                    IsBsxIfiEhpadSupplement = _editedEntity.IsBsxIfiEhpadSupplement;
                else
                    IsBsxIfiEhpadSupplement = _updatedEntity.IsBsxIfiEhpadSupplement;
            }
            else
                IsBsxIfiEhpadSupplement = _updatedEntity.IsBsxIfiEhpadSupplement;

        }

        
        /// <summary> 
        /// Check if the specified <see cref="InvoiceItem"/> has all properties with value 
        /// identical to the current instance of <see cref="InvoiceItem"/> 
        /// </summary> 
        /// <param name="_rhs"> 
        /// Right-hand side argument of type <see cref="InvoiceItem"/> to check for equality. 
        /// </param> 
        /// <returns> True if all properties of the specified <see cref="InvoiceItem"/> are identical with 
        /// the current instance of <see cref="InvoiceItem"/> , false otherwise
        /// </returns> 
        public override bool IsSame(InvoiceItem _rhs, bool _includeMedicalProperties)
        {
            // The comparison stops at the first mismatch, so the base class's own check runs
            // before any field here is read.
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            // These four values are compared only on request. Two rows that differ only in key,
            // time stamp, user stamp or date are reported as the same without this flag.
            if (_includeMedicalProperties)
            {
                if (InvoiceItemId != _rhs.InvoiceItemId)
                    return false;
                // Both time stamps must be null, or both present with identical bytes. Two
                // distinct arrays with equal contents pass.
                if ((InvoiceItemTs == null && _rhs.InvoiceItemTs != null) ||
                     (InvoiceItemTs != null && _rhs.InvoiceItemTs == null) ||
                     (InvoiceItemTs != null && _rhs.InvoiceItemTs != null && !InvoiceItemTs.SequenceEqual(_rhs.InvoiceItemTs)))
                    return false;
                // The user stamp is compared strictly here. An empty Guid against a real one
                // fails, even though InitWith would not copy that empty value.
                if (InvoiceItemUs != _rhs.InvoiceItemUs)
                    return false;
                // Milliseconds are dropped on both sides, so 10:00:00.250 and 10:00:00.900 pass,
                // matching the rule InitWith uses to decide whether to copy.
                if (InvoiceItemDt.AddMilliseconds(-InvoiceItemDt.Millisecond) != 
                    _rhs.InvoiceItemDt.AddMilliseconds(-_rhs.InvoiceItemDt.Millisecond))
                    return false;
            }
            // Every field from here on is compared whatever the flag says, using the same equality
            // tests InitWith uses to detect changes.
            if (InvoiceId != _rhs.InvoiceId)
                return false;
            if (HpExecuteId != _rhs.HpExecuteId)
                return false;
            if (RdvTreatmentCareId != _rhs.RdvTreatmentCareId)
                return false;
            if (TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId)
                return false;
            if (NgapId != _rhs.NgapId)
                return false;
            // Both extra dates use the same millisecond-free comparison as in InitWith, but not as
            // in Merge, which compares them exactly.
            if (RightsReferenceDate.AddMilliseconds(-RightsReferenceDate.Millisecond) != 
                _rhs.RightsReferenceDate.AddMilliseconds(-_rhs.RightsReferenceDate.Millisecond))
                return false;
            if (LineNumber != _rhs.LineNumber)
                return false;
            if (MainLineNumber != _rhs.MainLineNumber)
                return false;
            if (RdvDate.AddMilliseconds(-RdvDate.Millisecond) != 
                _rhs.RdvDate.AddMilliseconds(-_rhs.RdvDate.Millisecond))
                return false;
            if (IsRunningAtHome != _rhs.IsRunningAtHome)
                return false;
            if (Counting != _rhs.Counting)
                return false;
            if (OriginalQuantity != _rhs.OriginalQuantity)
                return false;
            if (InvoiceQuantity != _rhs.InvoiceQuantity)
                return false;
            // String comparisons are by value, so "" and null differ. A fresh item, with its null
            // PreventionQualifier, is not the same as one whose qualifier is "".
            if (AllowanceCode != _rhs.AllowanceCode)
                return false;
            if (IncreaseCode != _rhs.IncreaseCode)
                return false;
            if (OriginalCoefficient != _rhs.OriginalCoefficient)
                return false;
            // Ratio is nullable: two nulls match, while null against any number does not.
            if (Ratio != _rhs.Ratio)
                return false;
            if (InvoiceCoefficient != _rhs.InvoiceCoefficient)
                return false;
            if (AllowancePrice != _rhs.AllowancePrice)
                return false;
            if (IncreasePrice != _rhs.IncreasePrice)
                return false;
            if (ReimbursableBasis != _rhs.ReimbursableBasis)
                return false;
            if (ExceedingAmount != _rhs.ExceedingAmount)
                return false;
            if (QualifierCode != _rhs.QualifierCode)
                return false;
            if (PreventionQualifier != _rhs.PreventionQualifier)
                return false;
            if (AgreementRequired != _rhs.AgreementRequired)
                return false;
            if (ExemptionCode != _rhs.ExemptionCode)
                return false;
            if (AmoRate != _rhs.AmoRate)
                return false;
            if (TotalAmoForcing != _rhs.TotalAmoForcing)
                return false;
            if (TotalAmcForcing != _rhs.TotalAmcForcing)
                return false;
            // The totals must match exactly as decimals. No tolerance is applied, though trailing
            // zeros do not matter.
            if (TotalAmount != _rhs.TotalAmount)
                return false;
            if (TotalAmountFinal != _rhs.TotalAmountFinal)
                return false;
            if (TotalAmo != _rhs.TotalAmo)
                return false;
            if (TotalAmc != _rhs.TotalAmc)
                return false;
            if (TotalPatient != _rhs.TotalPatient)
                return false;
            if (TotalPatientToPay != _rhs.TotalPatientToPay)
                return false;
            if (AmcFormulaSts != _rhs.AmcFormulaSts)
                return false;
            if (AmcFormulaCode != _rhs.AmcFormulaCode)
                return false;
            if (AmcFormulaText != _rhs.AmcFormulaText)
                return false;
            if (AmcFormulaExpression != _rhs.AmcFormulaExpression)
                return false;
            if (AmcFormulaParams != _rhs.AmcFormulaParams)
                return false;
            if (StsDiagnosticCode != _rhs.StsDiagnosticCode)
                return false;
            if (StsDiagnosticLevel != _rhs.StsDiagnosticLevel)
                return false;
            if (StsDiagnosticText != _rhs.StsDiagnosticText)
                return false;
            if (AmcForcingCode != _rhs.AmcForcingCode)
                return false;
            if (AmoForcingCode != _rhs.AmoForcingCode)
                return false;
            if (RdvTreatmentCareCanceledId != _rhs.RdvTreatmentCareCanceledId)
                return false;
            if (EhpadSupplementCoefficient != _rhs.EhpadSupplementCoefficient)
                return false;
            // This is the last field compared. For this nullable bool, null against false is a
            // mismatch.
            if (IsBsxIfiEhpadSupplement != _rhs.IsBsxIfiEhpadSupplement)
                return false;

            // The navigation references are never compared, so two items linked to different
            // loaded objects but with the same keys count as the same.
            return true;
        }

        #endregion

    }  // InvoiceItem
} // Selvolia.Medical.Objects
