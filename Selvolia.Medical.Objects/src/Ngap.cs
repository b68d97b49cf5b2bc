using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Mapped to the "Ngap" table. Here the stamp overrides carry no [Ignore] attribute.
    /// </summary>
    [Table("Ngap")]
    public class Ngap : AlbusAirMobileObject<Ngap>
    {
        #region IStructuredEntity properties

        public override Guid Id { get { return NgapId; } set { NgapId = value; } }

        public override Byte[] TimeStampDatas { get { return NgapTs; } set { NgapTs = value; } }

        public override DateTime TimeStamp { get { return NgapDt; } set { NgapDt = value; } }

        public override Guid UserStamp { get { return NgapUs; } set { NgapUs = value; } }

        public override eMedicalType MedicalType { get { return eMedicalType.Ngap; } }

        public override Boolean ContainsHealthData { get { return false; } }

        #endregion

        #region Constructors, finalizers and cloning operations

        /// <summary>
        /// The three collections start empty, so they are never null until InitWith replaces them.
        /// </summary>
        public Ngap()
        {
            NgapName = "";
            ParentNgapCouples = new HashSet<NgapCouple>();
            ChildNgapCouples = new HashSet<NgapCouple>();
            NgapRules = new HashSet<NgapRule>();
        }

        /// <summary>
        /// Copy constructor: copies stamps and table columns only. Navigation data and the billing
        /// fields further down stay at their defaults.
        /// </summary>
        public Ngap(Ngap _rhs)
            : this()
        {
            // AlbusAir instance properties
            NgapId = _rhs.NgapId;
            // NgapTs is null at this point, so the source array reference is taken as is.
            if ((NgapTs == null && _rhs.NgapTs != null) || (NgapTs != null && _rhs.NgapTs == null))
            {
                NgapTs = _rhs.NgapTs;
            }
            else if (_rhs.NgapTs != null && NgapTs != null && !NgapTs.SequenceEqual(_rhs.NgapTs))
            {
                NgapTs = _rhs.NgapTs;
            }
            NgapUs = _rhs.NgapUs;
            NgapDt = _rhs.NgapDt;

            // Table properties
            NgapArticleId = _rhs.NgapArticleId;
            CreatedByUser = _rhs.CreatedByUser;
            SpecialityCode = _rhs.SpecialityCode;
            InvoicingGroupName = _rhs.InvoicingGroupName;
            NgapBaseOrder = _rhs.NgapBaseOrder;
            NgapName = _rhs.NgapName;
        }

        #endregion

        #region Some members implementation

        /// <summary>
        /// Same change-detection rules as Media: a timestamp-only change counts only with
        /// _includeTimeStampChanges, and an empty source user stamp is ignored.
        /// </summary>
        protected override Boolean InitWith(Ngap _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            bool result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                // AlbusAir instance properties
                if (NgapId != _rhs.NgapId)
                {
                    NgapId = _rhs.NgapId;
                    result = true;
                }
                if ((NgapTs == null && _rhs.NgapTs != null) || (NgapTs != null && _rhs.NgapTs == null))
                {
                    NgapTs = _rhs.NgapTs;
                    result |= _includeTimeStampChanges;
                }
                else if (_rhs.NgapTs != null && NgapTs != null && !NgapTs.SequenceEqual(_rhs.NgapTs))
                {
                    NgapTs = _rhs.NgapTs;
                    result |= _includeTimeStampChanges;
                }
                // An empty source user stamp leaves the current one in place.
                if (NgapUs != _rhs.NgapUs && _rhs.NgapUs != Guid.Empty)
                {
                    NgapUs = _rhs.NgapUs;
                    result = true;
                }
                // Milliseconds are dropped before comparing, so stamps within the same second
                // match.
                if (NgapDt.AddMilliseconds(-NgapDt.Millisecond) != _rhs.NgapDt.AddMilliseconds(-_rhs.NgapDt.Millisecond))
                {
                    NgapDt = _rhs.NgapDt;
                    result = true;
                }
            }

            // Table properties
            if (NgapArticleId != _rhs.NgapArticleId)
            {
                NgapArticleId = _rhs.NgapArticleId;
                result = true;
            }
            if (CreatedByUser != _rhs.CreatedByUser)
            {
                CreatedByUser = _rhs.CreatedByUser;
                result = true;
            }
            if (SpecialityCode != _rhs.SpecialityCode)
            {
                SpecialityCode = _rhs.SpecialityCode;
                result = true;
            }
            if (InvoicingGroupName != _rhs.InvoicingGroupName)
            {
                InvoicingGroupName = _rhs.InvoicingGroupName;
                result = true;
            }
            if (NgapBaseOrder != _rhs.NgapBaseOrder)
            {
                NgapBaseOrder = _rhs.NgapBaseOrder;
                result = true;
            }
            if (NgapName != _rhs.NgapName)
            {
                NgapName = _rhs.NgapName;
                result = true;
            }

            // Navigation properties
            if (_includeNavigationProperties)
            {
                // The collections are taken by reference, so afterwards both objects share the
                // same sets. Any navigation request always reports a change.
                result = true;
                NgapArticle = _rhs.NgapArticle;
                ParentNgapCouples = _rhs.ParentNgapCouples;
                ChildNgapCouples = _rhs.ChildNgapCouples;
                NgapRules = _rhs.NgapRules;
            }
            return result;
        }

        /// <summary>
        /// Three-way merge: an edit survives only if the updated copy still holds the historical
        /// value. Otherwise the updated value wins. The billing fields below Designation are not
        /// merged here.
        /// </summary>
        protected override void Merge(Ngap _historycalEntity, Ngap _updatedEntity, Ngap _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Properties
            if (_historycalEntity.NgapArticleId != _editedEntity.NgapArticleId)
            {
                if (_historycalEntity.NgapArticleId == (_updatedEntity.NgapArticleId))
                    NgapArticleId = _editedEntity.NgapArticleId;
                else
                    NgapArticleId = _updatedEntity.NgapArticleId;
            }
            else
                NgapArticleId = _updatedEntity.NgapArticleId;
            if (_historycalEntity.CreatedByUser != _editedEntity.CreatedByUser)
            {
                if (_historycalEntity.CreatedByUser == (_updatedEntity.CreatedByUser))
                    CreatedByUser = _editedEntity.CreatedByUser;
                else
                    CreatedByUser = _updatedEntity.CreatedByUser;
            }
            else
                CreatedByUser = _updatedEntity.CreatedByUser;
            if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
            {
                if (_historycalEntity.SpecialityCode == (_updatedEntity.SpecialityCode))
                    SpecialityCode = _editedEntity.SpecialityCode;
                else
                    SpecialityCode = _updatedEntity.SpecialityCode;
            }
            else
                SpecialityCode = _updatedEntity.SpecialityCode;
            if (_historycalEntity.InvoicingGroupName != _editedEntity.InvoicingGroupName)
            {
                if (_historycalEntity.InvoicingGroupName == (_updatedEntity.InvoicingGroupName))
                    InvoicingGroupName = _editedEntity.InvoicingGroupName;
                else
                    InvoicingGroupName = _updatedEntity.InvoicingGroupName;
            }
            else
                InvoicingGroupName = _updatedEntity.InvoicingGroupName;
            if (_historycalEntity.NgapBaseOrder != _editedEntity.NgapBaseOrder)
            {
                if (_historycalEntity.NgapBaseOrder == (_updatedEntity.NgapBaseOrder))
                    NgapBaseOrder = _editedEntity.NgapBaseOrder;
                else
                    NgapBaseOrder = _updatedEntity.NgapBaseOrder;
            }
            else
                NgapBaseOrder = _updatedEntity.NgapBaseOrder;
            if (_historycalEntity.NgapName != _editedEntity.NgapName)
            {
                if (_historycalEntity.NgapName == (_updatedEntity.NgapName))
                    NgapName = _editedEntity.NgapName;
                else
                    NgapName = _updatedEntity.NgapName;
            }
            else
                NgapName = _updatedEntity.NgapName;

            // No navigation properties
        }

        /// <summary>
        /// Covers the stamps, only when _includeMedicalProperties is set, and the six table
        /// columns. Designation, Quantity, Coefficient and the other billing fields are not
        /// compared.
        /// </summary>
        public override bool IsSame(Ngap _rhs, bool _includeMedicalProperties)
        {
            bool result = base.IsSame(_rhs, _includeMedicalProperties);
            if (!result) return false;

            if (_includeMedicalProperties)
            {
                // AlbusAir properties
                if (NgapId != _rhs.NgapId) return false;
                if ((NgapTs == null && _rhs.NgapTs != null) || (NgapTs != null && _rhs.NgapTs == null)) return false;
                if (NgapTs != null && _rhs.NgapTs != null && !NgapTs.SequenceEqual(_rhs.NgapTs)) return false;
                if (NgapUs != _rhs.NgapUs) return false;
                if (NgapDt.AddMilliseconds(-NgapDt.Millisecond) != _rhs.NgapDt.AddMilliseconds(-_rhs.NgapDt.Millisecond)) return false;
            }

            // Table properties
            if (NgapArticleId != _rhs.NgapArticleId) return false;
            if (CreatedByUser != _rhs.CreatedByUser) return false;
            if (SpecialityCode != _rhs.SpecialityCode) return false;
            if (InvoicingGroupName != _rhs.InvoicingGroupName) return false;
            if (NgapBaseOrder != _rhs.NgapBaseOrder) return false;
            if (NgapName != _rhs.NgapName) return false;

            return true;
        }

        #endregion

        #region Common properties

        /// <summary>
        /// NGAP Identifier
        /// </summary>
        public System.Guid NgapId { get; set; }

        /// <summary>
        /// NGAP TimeStamp (table internal use only)
        /// </summary>
        public byte[] NgapTs { get; set; }

        /// <summary>
        /// NGAP's last update user stamp
        /// </summary>
        public System.Guid NgapUs { get; set; }

        /// <summary>
        /// NGAP's last update date time stamp
        /// </summary>
        public System.DateTime NgapDt { get; set; }

        /// <summary>
        /// NGAP's base article identifier
        /// </summary>
        public System.Guid? NgapArticleId { get; set; }

        /// <summary>
        /// NGAP's creator's identifier, meaning if NGAP was created by PersoEx user (true) or Albus import process (false)
        /// </summary>
        public bool CreatedByUser { get; set; }

        /// <summary>
        /// NGAP's collaboration speciality code
        /// </summary>
        public eSpecialityCode SpecialityCode { get; set; }

        /// <summary>
        /// Articles group name for automatic coloring
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String InvoicingGroupName { get; set; }

        /// <summary>
        /// NGAP's positionning order in house's NGAP list widget
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String NgapBaseOrder { get; set; }

        /// <summary>
        /// NGAP's name
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String NgapName { get; set; }

        #endregion

        #region Medical navigation references

        /// <summary>
        /// NGAP's base article
        /// </summary>
        [Ignore]
        public NgapArticle NgapArticle { get; set; }

        /// <summary>
        /// Collection of couplings where this NGAP is a sub-NGAP
        /// </summary>
        [Ignore]
        public ICollection<NgapCouple> ParentNgapCouples { get; private set; }

        /// <summary>
        /// Collection of couplings where this NGAP is a super-NGAP
        /// </summary>
        [Ignore]
        public ICollection<NgapCouple> ChildNgapCouples { get; private set; }

        /// <summary>
        /// NGAP rules collection
        /// </summary>
        [Ignore]
        public ICollection<NgapRule> NgapRules { get; private set; }

        #endregion

        #region Medical navigation collections

        /// <summary>
        /// Order is parent couples, child couples, then rules; all three are always non-null after
        /// construction.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { ParentNgapCouples, ChildNgapCouples, NgapRules };
            }
        }

        #endregion

        #region Medical navigation properties

        /// <summary>
        /// One reference: the setter casts the entity to NgapArticle, and the id callback writes
        /// NgapArticleId.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(
                        _entity => NgapArticle = (NgapArticle)_entity,
                        () => NgapArticle,
                        _id => NgapArticleId = _id)
                };
            }
        }

        #endregion

        #region Some medical properties

        /// <summary>
        /// Short description text for NGAP's contents
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Designation { get; set; }

        /// <summary>
        /// Body part text modifier
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string BodyPart { get; set; }

        /// <summary>
        /// Number of Acts
        /// </summary>
        public short? Quantity { get; set; }

        /// <summary>
        /// List of allowance codes available
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AllowanceCodeList { get; set; }

        /// <summary>
        /// NGAP amount factor [fe MPC x2.5]
        /// </summary>
        public decimal Coefficient { get; set; }

        /// <summary>
        /// True is NGAP requires prior agreement
        /// </summary>
        public bool? AgreementRequired { get; set; }

        /// <summary>
        /// Free text informations
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Notes { get; set; }

        /// <summary>
        /// Default ratio updated by base article, if exists
        /// </summary>
        public short? DefaultRatio { get; set; }

        /// <summary>
        /// Amount of Acts supported by AMO
        /// </summary>
        public short? AmoSupportedActCount { get; set; }

        /// <summary>
        /// Duration supported by AMO
        /// </summary>
        public short? AmoSupportedDurationCount { get; set; }

        /// <summary>
        /// Duration supported by AMO (1=days, 2=weeks, 3=months, 4=years, 5=acts)
        /// </summary>
        public short? AmoSupportedDurationType { get; set; }

        /// <summary>
        /// Add Monovalent Allowance
        /// </summary>
        public bool? AddMauAllowance { get; set; }

        /// <summary>
        /// Add Multivalent Clinical Medicine Allowance
        /// </summary>
        public bool? AddMciAllowance { get; set; }

        /// <summary>
        /// True if NGAP forbids night increasing
        /// </summary>
        public bool? NightIncreaseForbidden { get; set; }

        /// <summary>
        /// True if NGAP forbids public holiday increasing
        /// </summary>
        public bool? PublicHolidayIncreaseForbidden { get; set; }

        /// <summary>
        /// True if NGAP forbids travel allowance
        /// </summary>
        public bool? TravelAllowanceForbidden { get; set; }

        /// <summary>
        /// IFD code of NGAP
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String IfdCode { get; set; }

        /// <summary>
        /// True if NGAP authorizes group treatment (index 15)
        /// </summary>
        public bool? GroupTreatmentAllowed { get; set; }

        /// <summary>
        /// True if NGAP forbids parallel treatment (index 16)
        /// </summary>
        public bool? ParallelTreatmentForbidden { get; set; }

        /// <summary>
        /// True if NGAP is subject to special tips (redemptions, MaPrimeRénov, ...) (index 17)
        /// </summary>
        public bool? ExtraCare { get; set; }

        /// <summary>
        /// NGAP's activation state
        /// </summary>
        public eNgapState ActivationState { get; set; }

        /// <summary>
        /// Single flag amount of NGAP
        /// </summary>
        [Ignore]
        [Obsolete("Non enregistré en base de données, revoir la synchro")]
        public System.Nullable<decimal> SinglePrice { get; set; }

        /// <summary>
        /// Builds the cotation text from the number of acts, the allowance code and the coefficient
        /// </summary>
        /// <param name="_quantity">Nombre d'actes</param>
        /// <returns>Le libellé de cotation</returns>
        public static string ToCotationText(Nullable<int> _quantity, string allowanceCode, Nullable<decimal> _coefficient)
        {
            // Quantity below 2 or null adds no prefix. The coefficient keeps at most two decimals,
            // its '.' becomes ',', and a zero coefficient prints nothing. Example: 3, "AMI", 2.5
            // gives "3 AMI 2,5"; 1, "AMI", 2.5 gives "AMI 2,5"; 1, "AMI", 0 gives "AMI" after
            // Trim.
            return string.Format("{0}{1} {2}", _quantity == null || _quantity < 2 ? "" : _quantity.Value + " ", allowanceCode, _coefficient == null ? "" : _coefficient.Value.ToString("####.##").Replace(".", ",")).Trim();
        }

        /// <summary>
        /// Builds the cotation text, prefixed by the counting when greater than one
        /// </summary>
        /// <param name="_counting">Nombre de répétitions</param>
        /// <returns>Le libellé de cotation</returns>
        public static string ToCotationText(Nullable<short> _counting, Nullable<short> _quantity, string _allowanceCode, decimal _coefficient)
        {
            // short? and decimal convert implicitly to the int? and decimal? of the first
            // overload.
            string result = ToCotationText(_quantity, _allowanceCode, _coefficient);
            // Example: counting 2 wraps "3 AMI 2,5" into "2 x (3 AMI 2,5)"; counting null, 0 or 1
            // leaves it unwrapped.
            if (_counting != null && _counting > 1) result = String.Format("{0} x ({1})", _counting.Value, result);
            return result;
        }

        public string ToCotationText()
        {
            // Uses the first code of AllowanceCodeList, so it has the same empty and null
            // behaviour as GetDefaultAllowanceCode.
            return ToCotationText(Quantity, this.GetDefaultAllowanceCode(), Coefficient);
        }

        public static string[] ToAllowanceCodes(string _ngapAllowanceCodeList)
        {
            // Codes are separated by ';' and blank entries are dropped: "AMI;;AMX; " gives ["AMI",
            // "AMX"]. A null list gives null, not an empty array.
            return _ngapAllowanceCodeList?.Split(new string[] { ";" }, StringSplitOptions.None)
                 .Where(code => !string.IsNullOrWhiteSpace(code))
                 .ToArray();
        }

        public string[] AllowanceCodes
        {
            get
            {
                return ToAllowanceCodes(AllowanceCodeList);
            }
        }

        public static string GetDefaultAllowanceCode(string _allowanceCodeList)
        {
            // A null list, or one holding only blanks, yields null.
            return ToAllowanceCodes(_allowanceCodeList)?.FirstOrDefault();
        }

        public string GetDefaultAllowanceCode()
        {
            // A null AllowanceCodeList, or one holding only blanks, yields null.
            return AllowanceCodes?.FirstOrDefault();
        }

        public bool IsIfdCode()
        {
            // Both null and empty count as no IFD code.
            return (IfdCode?.Length ?? 0) > 0;
        }

        public string GetDefaultIfdCode()
        {
            // Falls back to "IFA" whenever IfdCode is null or empty.
            return IsIfdCode() ? IfdCode : eAllowanceCode.IFA;

        }
        #endregion
    }
}
