/*
 * Maps one row of the TreatmentCare SQLite table onto an object and supplies the copy,
 * change-detection, three-way merge and equality overrides its base class declares. The copy
 * constructor assigns every column from another instance. InitWith copies column by column and
 * reports whether anything differed, IsSame compares the same columns, and Merge settles each
 * column between a historical, an updated and an edited copy. The Id, timestamp bytes, user stamp
 * and date are exposed to the base class through the overridden Id, TimeStampDatas, UserStamp and
 * TimeStamp properties; InitWith and IsSame handle them only when the medical-properties flag is
 * set. Related objects are not columns; they reach the base class through NavigationCollections
 * and NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The SQLite TableAttribute binds the class to the "TreatmentCare" table, and every property
    /// marked IgnoreAttribute is kept out of that table's columns.
    /// </summary>
    [TableAttribute("TreatmentCare")]
    public class TreatmentCare : AlbusAirMobileObject<TreatmentCare>
    {
        /// <summary>
        /// The four string columns start as empty strings rather than null. A fresh object
        /// therefore compares equal, under the != tests in InitWith, IsSame and Merge, to a row
        /// whose strings are empty. The collection starts as an empty HashSet, so
        /// NavigationCollections never hands out a null for a new object.
        /// </summary>
        public TreatmentCare()
            : base()
        {
            AllowanceCode = String.Empty;
            IncreaseCode = String.Empty;
            IfdCode = String.Empty;
            CostQualifier = String.Empty;
            RdvTreatmentCares = new HashSet<RdvTreatmentCare>();
        }

        /// <summary>
        /// Runs this() first, so the strings and the collection are initialised, then overwrites
        /// each column with the value from _rhs. Strings may become null here if _rhs holds null.
        /// Navigation references and RdvTreatmentCares are not copied, so the copy keeps its own
        /// empty collection.
        /// </summary>
        public TreatmentCare(TreatmentCare _rhs) : this()
        {
            TreatmentCareId = _rhs.TreatmentCareId;
            // After this() TreatmentCareTs is null, so the first branch is taken whenever _rhs has
            // bytes. The array reference is assigned, not cloned, so both objects then share the
            // same byte array.
            if ((TreatmentCareTs == null && _rhs.TreatmentCareTs != null) ||
               (TreatmentCareTs != null && _rhs.TreatmentCareTs == null))
            {
                TreatmentCareTs = _rhs.TreatmentCareTs;
            }
            else if (_rhs.TreatmentCareTs != null && TreatmentCareTs != null && !(TreatmentCareTs.SequenceEqual(_rhs.TreatmentCareTs)))
            {
                TreatmentCareTs = _rhs.TreatmentCareTs;
            }
            TreatmentCareUs = _rhs.TreatmentCareUs;
            TreatmentCareDt = _rhs.TreatmentCareDt;
            TreatmentId = _rhs.TreatmentId;
            NgapId = _rhs.NgapId;
            LineNumber = _rhs.LineNumber;
            Hour = _rhs.Hour;
            AllowanceCode = _rhs.AllowanceCode;
            AllowanceForcing = _rhs.AllowanceForcing;
            Counting = _rhs.Counting;
            CoefficientForcing = _rhs.CoefficientForcing;
            AutomaticInvoicingRatio = _rhs.AutomaticInvoicingRatio;
            InvoicingRatio = _rhs.InvoicingRatio;
            IncreaseCode = _rhs.IncreaseCode;
            IfdCode = _rhs.IfdCode;
            IfdCodeForcing = _rhs.IfdCodeForcing;
            AldRelated = _rhs.AldRelated;
            AldQuestionAsked = _rhs.AldQuestionAsked;
            AgreementRequired = _rhs.AgreementRequired;
            CostQualifier = _rhs.CostQualifier;
            ExcessAmount = _rhs.ExcessAmount;
            ExtraVisitCount = _rhs.ExtraVisitCount;
            TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;
            CareDuration = _rhs.CareDuration;
            BsiDistribution = _rhs.BsiDistribution;
            WithoutNgapTreatmentCareInfoId = _rhs.WithoutNgapTreatmentCareInfoId;
        }

        /// <summary>
        /// Pulls values from _rhs into this object and returns true when anything it counts as a
        /// change was written. Columns that already match are left untouched.
        /// _includeMedicalProperties gates the key, stamp and date columns;
        /// _includeTimeStampChanges decides whether a timestamp difference counts;
        /// _includeNavigationProperties also copies the related-object references.
        /// </summary>
        protected override bool InitWith(TreatmentCare _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds retVal, so a change reported by the base class survives even
            // if no column here differs.
            bool retVal = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // The identifier and the three stamp columns are only synchronised on request. Without
            // the flag they keep their current values even when _rhs differs.
            if (_includeMedicalProperties)
            {
                if (TreatmentCareId != _rhs.TreatmentCareId)
                {
                    TreatmentCareId = _rhs.TreatmentCareId;
                    retVal = true;
                }
                // Handles null on either side before comparing bytes, because SequenceEqual on a
                // null array would throw. Two nulls, or two arrays with the same content, leave
                // the field alone. A new timestamp is always stored, but it only makes the method
                // return true when _includeTimeStampChanges is set; retVal |= false keeps any
                // earlier true.
                if ((TreatmentCareTs == null && _rhs.TreatmentCareTs != null) ||
                    (TreatmentCareTs != null && _rhs.TreatmentCareTs == null))
                {
                    TreatmentCareTs = _rhs.TreatmentCareTs;
                    retVal |= _includeTimeStampChanges;
                }
                else if (_rhs.TreatmentCareTs != null && TreatmentCareTs != null && !(TreatmentCareTs.SequenceEqual(_rhs.TreatmentCareTs)))
                {
                    TreatmentCareTs = _rhs.TreatmentCareTs;
                    retVal |= _includeTimeStampChanges;
                }
                // An empty Guid in _rhs never overwrites the stored user stamp and is not counted
                // as a change, so a source without a user stamp cannot blank this one.
                if (TreatmentCareUs != _rhs.TreatmentCareUs && _rhs.TreatmentCareUs != Guid.Empty)
                {
                    TreatmentCareUs = _rhs.TreatmentCareUs;
                    retVal = true;
                }
                // Subtracting each value's Millisecond removes the whole-millisecond part before
                // comparing. For example, 10:00:00.123 and 10:00:00.456 both become 10:00:00.000,
                // so no change is recorded; ticks finer than one millisecond are kept. When the
                // values do differ, the full _rhs value, milliseconds included, is stored.
                if (TreatmentCareDt.AddMilliseconds(-TreatmentCareDt.Millisecond) !=
                     _rhs.TreatmentCareDt.AddMilliseconds(-_rhs.TreatmentCareDt.Millisecond))
                {
                    TreatmentCareDt = _rhs.TreatmentCareDt;
                    retVal = true;
                }
            }
            // From here on, every column is compared whatever the flags. String != compares
            // content, not references. A nullable column counts null and null as equal, and null
            // against a value as different.
            if (TreatmentId != _rhs.TreatmentId)
            {
                TreatmentId = _rhs.TreatmentId;
                retVal = true;
            }
            if (NgapId != _rhs.NgapId)
            {
                NgapId = _rhs.NgapId;
                retVal = true;
            }
            if (LineNumber != _rhs.LineNumber)
            {
                LineNumber = _rhs.LineNumber;
                retVal = true;
            }
            if (Hour != _rhs.Hour)
            {
                Hour = _rhs.Hour;
                retVal = true;
            }
            if (AllowanceCode != _rhs.AllowanceCode)
            {
                AllowanceCode = _rhs.AllowanceCode;
                retVal = true;
            }
            if (AllowanceForcing != _rhs.AllowanceForcing)
            {
                AllowanceForcing = _rhs.AllowanceForcing;
                retVal = true;
            }
            if (Counting != _rhs.Counting)
            {
                Counting = _rhs.Counting;
                retVal = true;
            }
            if (CoefficientForcing != _rhs.CoefficientForcing)
            {
                CoefficientForcing = _rhs.CoefficientForcing;
                retVal = true;
            }
            if (AutomaticInvoicingRatio != _rhs.AutomaticInvoicingRatio)
            {
                AutomaticInvoicingRatio = _rhs.AutomaticInvoicingRatio;
                retVal = true;
            }
            if (InvoicingRatio != _rhs.InvoicingRatio)
            {
                InvoicingRatio = _rhs.InvoicingRatio;
                retVal = true;
            }
            if (IncreaseCode != _rhs.IncreaseCode)
            {
                IncreaseCode = _rhs.IncreaseCode;
                retVal = true;
            }
            if (IfdCode != _rhs.IfdCode)
            {
                IfdCode = _rhs.IfdCode;
                retVal = true;
            }
            if (IfdCodeForcing != _rhs.IfdCodeForcing)
            {
                IfdCodeForcing = _rhs.IfdCodeForcing;
                retVal = true;
            }
            if (AldRelated != _rhs.AldRelated)
            {
                AldRelated = _rhs.AldRelated;
                retVal = true;
            }
            if (AldQuestionAsked != _rhs.AldQuestionAsked)
            {
                AldQuestionAsked = _rhs.AldQuestionAsked;
                retVal = true;
            }
            if (AgreementRequired != _rhs.AgreementRequired)
            {
                AgreementRequired = _rhs.AgreementRequired;
                retVal = true;
            }
            if (CostQualifier != _rhs.CostQualifier)
            {
                CostQualifier = _rhs.CostQualifier;
                retVal = true;
            }
            // Decimal equality ignores scale, so 12.5 and 12.50 count as the same excess amount
            // and nothing is copied.
            if (ExcessAmount != _rhs.ExcessAmount)
            {
                ExcessAmount = _rhs.ExcessAmount;
                retVal = true;
            }
            if (ExtraVisitCount != _rhs.ExtraVisitCount)
            {
                ExtraVisitCount = _rhs.ExtraVisitCount;
                retVal = true;
            }
            if (TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId)
            {
                TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;
                retVal = true;
            }
            if (CareDuration != _rhs.CareDuration)
            {
                CareDuration = _rhs.CareDuration;
                retVal = true;
            }
            if (BsiDistribution != _rhs.BsiDistribution)
            {
                BsiDistribution = _rhs.BsiDistribution;
                retVal = true;
            }
            if (WithoutNgapTreatmentCareInfoId != _rhs.WithoutNgapTreatmentCareInfoId)
            {
                WithoutNgapTreatmentCareInfoId = _rhs.WithoutNgapTreatmentCareInfoId;
                retVal = true;
            }
            // Requesting navigation properties always makes the method return true, even if the
            // references were already identical. The references themselves are assigned, so both
            // objects share the same collection and related instances afterwards.
            if (_includeNavigationProperties)
            {
                retVal = true;
                RdvTreatmentCares = _rhs.RdvTreatmentCares;
                TreatmentCareAgreement = _rhs.TreatmentCareAgreement;
                Treatment = _rhs.Treatment;
                WithoutNgapTreatmentCareInfo = _rhs.WithoutNgapTreatmentCareInfo;
            }
            return retVal;
        }

        /// <summary>
        /// Performs a three-way merge of each column into this object. A column takes the edited
        /// value only when the edit changed it and the updated copy did not. In every other case,
        /// including when both changed it, the updated value wins. Base.Merge runs first and
        /// handles whatever the base class owns.
        /// </summary>
        protected override void Merge(TreatmentCare _historycalEntity, TreatmentCare _updatedEntity, TreatmentCare _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // Example with Hour: historical 08:00, edited 09:00, updated 08:00 gives 09:00. If
            // updated is 10:00 instead, the result is 10:00. If edited is still 08:00, the result
            // is the updated value whatever it is.
            if (_historycalEntity.TreatmentId != _editedEntity.TreatmentId)
            {
                if (_historycalEntity.TreatmentId == _updatedEntity.TreatmentId)
                    this.TreatmentId = _editedEntity.TreatmentId;
                else
                    this.TreatmentId = _updatedEntity.TreatmentId;
            }
            else
                this.TreatmentId = _updatedEntity.TreatmentId;
            if (_historycalEntity.NgapId != _editedEntity.NgapId)
            {
                if (_historycalEntity.NgapId == _updatedEntity.NgapId)
                    this.NgapId = _editedEntity.NgapId;
                else
                    this.NgapId = _updatedEntity.NgapId;
            }
            else
                this.NgapId = _updatedEntity.NgapId;
            if (_historycalEntity.LineNumber != _editedEntity.LineNumber)
            {
                if (_historycalEntity.LineNumber == _updatedEntity.LineNumber)
                    this.LineNumber = _editedEntity.LineNumber;
                else
                    this.LineNumber = _updatedEntity.LineNumber;
            }
            else
                this.LineNumber = _updatedEntity.LineNumber;
            if (_historycalEntity.Hour != _editedEntity.Hour)
            {
                if (_historycalEntity.Hour == _updatedEntity.Hour)
                    this.Hour = _editedEntity.Hour;
                else
                    this.Hour = _updatedEntity.Hour;
            }
            else
                this.Hour = _updatedEntity.Hour;
            // For strings the same rule applies with content comparison, so a null historical
            // value against an empty edited value counts as an edit.
            if (_historycalEntity.AllowanceCode != _editedEntity.AllowanceCode)
            {
                if (_historycalEntity.AllowanceCode == _updatedEntity.AllowanceCode)
                    this.AllowanceCode = _editedEntity.AllowanceCode;
                else
                    this.AllowanceCode = _updatedEntity.AllowanceCode;
            }
            else
                this.AllowanceCode = _updatedEntity.AllowanceCode;
            if (_historycalEntity.AllowanceForcing != _editedEntity.AllowanceForcing)
            {
                if (_historycalEntity.AllowanceForcing == _updatedEntity.AllowanceForcing)
                    this.AllowanceForcing = _editedEntity.AllowanceForcing;
                else
                    this.AllowanceForcing = _updatedEntity.AllowanceForcing;
            }
            else
                this.AllowanceForcing = _updatedEntity.AllowanceForcing;
            if (_historycalEntity.Counting != _editedEntity.Counting)
            {
                if (_historycalEntity.Counting == _updatedEntity.Counting)
                    this.Counting = _editedEntity.Counting;
                else
                    this.Counting = _updatedEntity.Counting;
            }
            else
                this.Counting = _updatedEntity.Counting;
            if (_historycalEntity.CoefficientForcing != _editedEntity.CoefficientForcing)
            {
                if (_historycalEntity.CoefficientForcing == _updatedEntity.CoefficientForcing)
                    this.CoefficientForcing = _editedEntity.CoefficientForcing;
                else
                    this.CoefficientForcing = _updatedEntity.CoefficientForcing;
            }
            else
                this.CoefficientForcing = _updatedEntity.CoefficientForcing;
            if (_historycalEntity.AutomaticInvoicingRatio != _editedEntity.AutomaticInvoicingRatio)
            {
                if (_historycalEntity.AutomaticInvoicingRatio == _updatedEntity.AutomaticInvoicingRatio)
                    this.AutomaticInvoicingRatio = _editedEntity.AutomaticInvoicingRatio;
                else
                    this.AutomaticInvoicingRatio = _updatedEntity.AutomaticInvoicingRatio;
            }
            else
                this.AutomaticInvoicingRatio = _updatedEntity.AutomaticInvoicingRatio;
            if (_historycalEntity.InvoicingRatio != _editedEntity.InvoicingRatio)
            {
                if (_historycalEntity.InvoicingRatio == _updatedEntity.InvoicingRatio)
                    this.InvoicingRatio = _editedEntity.InvoicingRatio;
                else
                    this.InvoicingRatio = _updatedEntity.InvoicingRatio;
            }
            else
                this.InvoicingRatio = _updatedEntity.InvoicingRatio;
            if (_historycalEntity.IncreaseCode != _editedEntity.IncreaseCode)
            {
                if (_historycalEntity.IncreaseCode == _updatedEntity.IncreaseCode)
                    this.IncreaseCode = _editedEntity.IncreaseCode;
                else
                    this.IncreaseCode = _updatedEntity.IncreaseCode;
            }
            else
                this.IncreaseCode = _updatedEntity.IncreaseCode;
            if (_historycalEntity.IfdCode != _editedEntity.IfdCode)
            {
                if (_historycalEntity.IfdCode == _updatedEntity.IfdCode)
                    this.IfdCode = _editedEntity.IfdCode;
                else
                    this.IfdCode = _updatedEntity.IfdCode;
            }
            else
                this.IfdCode = _updatedEntity.IfdCode;
            if (_historycalEntity.IfdCodeForcing != _editedEntity.IfdCodeForcing)
            {
                if (_historycalEntity.IfdCodeForcing == _updatedEntity.IfdCodeForcing)
                    this.IfdCodeForcing = _editedEntity.IfdCodeForcing;
                else
                    this.IfdCodeForcing = _updatedEntity.IfdCodeForcing;
            }
            else
                this.IfdCodeForcing = _updatedEntity.IfdCodeForcing;
            if (_historycalEntity.AldRelated != _editedEntity.AldRelated)
            {
                if (_historycalEntity.AldRelated == _updatedEntity.AldRelated)
                    this.AldRelated = _editedEntity.AldRelated;
                else
                    this.AldRelated = _updatedEntity.AldRelated;
            }
            else
                this.AldRelated = _updatedEntity.AldRelated;
            if (_historycalEntity.AldQuestionAsked != _editedEntity.AldQuestionAsked)
            {
                if (_historycalEntity.AldQuestionAsked == _updatedEntity.AldQuestionAsked)
                    this.AldQuestionAsked = _editedEntity.AldQuestionAsked;
                else
                    this.AldQuestionAsked = _updatedEntity.AldQuestionAsked;
            }
            else
                this.AldQuestionAsked = _updatedEntity.AldQuestionAsked;
            if (_historycalEntity.AgreementRequired != _editedEntity.AgreementRequired)
            {
                if (_historycalEntity.AgreementRequired == _updatedEntity.AgreementRequired)
                    this.AgreementRequired = _editedEntity.AgreementRequired;
                else
                    this.AgreementRequired = _updatedEntity.AgreementRequired;
            }
            else
                this.AgreementRequired = _updatedEntity.AgreementRequired;
            if (_historycalEntity.CostQualifier != _editedEntity.CostQualifier)
            {
                if (_historycalEntity.CostQualifier == _updatedEntity.CostQualifier)
                    this.CostQualifier = _editedEntity.CostQualifier;
                else
                    this.CostQualifier = _updatedEntity.CostQualifier;
            }
            else
                this.CostQualifier = _updatedEntity.CostQualifier;
            // Because decimal equality ignores scale, an edit from 5.0 to 5.00 is not seen as a
            // change, and the updated value is taken.
            if (_historycalEntity.ExcessAmount != _editedEntity.ExcessAmount)
            {
                if (_historycalEntity.ExcessAmount == _updatedEntity.ExcessAmount)
                    this.ExcessAmount = _editedEntity.ExcessAmount;
                else
                    this.ExcessAmount = _updatedEntity.ExcessAmount;
            }
            else
                this.ExcessAmount = _updatedEntity.ExcessAmount;
            if (_historycalEntity.ExtraVisitCount != _editedEntity.ExtraVisitCount)
            {
                if (_historycalEntity.ExtraVisitCount == _updatedEntity.ExtraVisitCount)
                    this.ExtraVisitCount = _editedEntity.ExtraVisitCount;
                else
                    this.ExtraVisitCount = _updatedEntity.ExtraVisitCount;
            }
            else
                this.ExtraVisitCount = _updatedEntity.ExtraVisitCount;
            if (_historycalEntity.TreatmentCareAgreementId != _editedEntity.TreatmentCareAgreementId)
            {
                if (_historycalEntity.TreatmentCareAgreementId == _updatedEntity.TreatmentCareAgreementId)
                    this.TreatmentCareAgreementId = _editedEntity.TreatmentCareAgreementId;
                else
                    this.TreatmentCareAgreementId = _updatedEntity.TreatmentCareAgreementId;
            }
            else
                this.TreatmentCareAgreementId = _updatedEntity.TreatmentCareAgreementId;
            if (_historycalEntity.CareDuration != _editedEntity.CareDuration)
            {
                if (_historycalEntity.CareDuration == _updatedEntity.CareDuration)
                    this.CareDuration = _editedEntity.CareDuration;
                else
                    this.CareDuration = _updatedEntity.CareDuration;
            }
            else
                this.CareDuration = _updatedEntity.CareDuration;
            if (_historycalEntity.BsiDistribution != _editedEntity.BsiDistribution)
            {
                if (_historycalEntity.BsiDistribution == _updatedEntity.BsiDistribution)
                    this.BsiDistribution = _editedEntity.BsiDistribution;
                else
                    this.BsiDistribution = _updatedEntity.BsiDistribution;
            }
            else
                this.BsiDistribution = _updatedEntity.BsiDistribution;
            if (_historycalEntity.WithoutNgapTreatmentCareInfoId != _editedEntity.WithoutNgapTreatmentCareInfoId)
            {
                if (_historycalEntity.WithoutNgapTreatmentCareInfoId == _updatedEntity.WithoutNgapTreatmentCareInfoId)
                    this.WithoutNgapTreatmentCareInfoId = _editedEntity.WithoutNgapTreatmentCareInfoId;
                else
                    this.WithoutNgapTreatmentCareInfoId = _updatedEntity.WithoutNgapTreatmentCareInfoId;
            }
            else
                this.WithoutNgapTreatmentCareInfoId = _updatedEntity.WithoutNgapTreatmentCareInfoId;
        }

        /// <summary>
        /// Returns false as soon as the base class or any column differs, checking in field order.
        /// The key, stamp and date columns are only compared when _includeMedicalProperties is set.
        /// </summary>
        public override bool IsSame(TreatmentCare _rhs, bool _includeMedicalProperties)
        {
            bool retVal = base.IsSame(_rhs, _includeMedicalProperties);
            if (!retVal)
                return retVal;
            else
            {
                // Unlike InitWith, an empty user stamp in _rhs is not skipped here; any difference
                // in TreatmentCareUs makes the objects unequal.
                if (_includeMedicalProperties)
                {
                    if (TreatmentCareId != _rhs.TreatmentCareId)
                        return false;
                    // Byte arrays are compared by content, not by reference; two nulls are equal,
                    // and null against any array, even an empty one, is unequal.
                    if ((TreatmentCareTs == null && _rhs.TreatmentCareTs != null) ||
                        (TreatmentCareTs != null && _rhs.TreatmentCareTs == null) ||
                        (TreatmentCareTs != null && _rhs.TreatmentCareTs != null && !(TreatmentCareTs.SequenceEqual(_rhs.TreatmentCareTs))))
                        return false;
                    if (TreatmentCareUs != _rhs.TreatmentCareUs)
                        return false;
                    // Uses the same millisecond removal as InitWith, so 09:15:30.010 and
                    // 09:15:30.990 compare equal.
                    if (TreatmentCareDt.AddMilliseconds(-TreatmentCareDt.Millisecond) !=
                         _rhs.TreatmentCareDt.AddMilliseconds(-_rhs.TreatmentCareDt.Millisecond))
                        return false;
                }
                // Every remaining column is compared regardless of flags; navigation references
                // and the RdvTreatmentCares collection are never part of the comparison.
                if (TreatmentId != _rhs.TreatmentId)
                    return false;
                if (NgapId != _rhs.NgapId)
                    return false;
                if (LineNumber != _rhs.LineNumber)
                    return false;
                if (Hour != _rhs.Hour)
                    return false;
                if (AllowanceCode != _rhs.AllowanceCode)
                    return false;
                if (AllowanceForcing != _rhs.AllowanceForcing)
                    return false;
                if (Counting != _rhs.Counting)
                    return false;
                if (CoefficientForcing != _rhs.CoefficientForcing)
                    return false;
                if (AutomaticInvoicingRatio != _rhs.AutomaticInvoicingRatio)
                    return false;
                if (InvoicingRatio != _rhs.InvoicingRatio)
                    return false;
                if (IncreaseCode != _rhs.IncreaseCode)
                    return false;
                if (IfdCode != _rhs.IfdCode)
                    return false;
                if (IfdCodeForcing != _rhs.IfdCodeForcing)
                    return false;
                if (AldRelated != _rhs.AldRelated)
                    return false;
                if (AldQuestionAsked != _rhs.AldQuestionAsked)
                    return false;
                if (AgreementRequired != _rhs.AgreementRequired)
                    return false;
                if (CostQualifier != _rhs.CostQualifier)
                    return false;
                if (ExcessAmount != _rhs.ExcessAmount)
                    return false;
                if (ExtraVisitCount != _rhs.ExtraVisitCount)
                    return false;
                if (TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId)
                    return false;
                if (CareDuration != _rhs.CareDuration)
                    return false;
                if (BsiDistribution != _rhs.BsiDistribution)
                    return false;
                if (WithoutNgapTreatmentCareInfoId != _rhs.WithoutNgapTreatmentCareInfoId)
                    return false;
            }
            return true;
        }

        #region Navigation
        /// <summary>
        /// Exposes TreatmentCareId as the base-class Id. IgnoreAttribute prevents it from being
        /// stored a second time as its own column.
        /// </summary>
        [IgnoreAttribute]
        public override Guid Id
        {
            get
            {
                return TreatmentCareId;
            }
            set
            {
                TreatmentCareId = value;
            }
        }
        /// <summary>
        /// Hands the base class the same array instance held in TreatmentCareTs; writing through it
        /// replaces that column.
        /// </summary>
        [IgnoreAttribute]
        public override byte[] TimeStampDatas
        {
            get
            {
                return TreatmentCareTs;
            }
            set
            {
                TreatmentCareTs = value;
            }
        }
        /// <summary>
        /// Lets the base class read and write TreatmentCareDt under a common name. The value is
        /// stored with milliseconds even though comparisons here drop them.
        /// </summary>
        [IgnoreAttribute]
        public override DateTime TimeStamp
        {
            get
            {
                return TreatmentCareDt;
            }
            set
            {
                TreatmentCareDt = value;
            }
        }
        /// <summary>
        /// Maps the base-class UserStamp onto TreatmentCareUs; InitWith will not overwrite it with
        /// an empty Guid.
        /// </summary>
        [IgnoreAttribute]
        public override Guid UserStamp
        {
            get
            {
                return TreatmentCareUs;
            }
            set
            {
                TreatmentCareUs = value;
            }
        }
        /// <summary>
        /// Fixed to eMedicalType.TreatmentCare for every instance, with no setter, so it is not
        /// stored per row.
        /// </summary>
        [IgnoreAttribute]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.TreatmentCare; }
        }

        /// <summary>
        /// Always true for this type, and computed rather than stored.
        /// </summary>
        [IgnoreAttribute]
        public override bool ContainsHealthData
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets TreatmentCareId
        /// </summary>
        public Guid TreatmentCareId { get; set; }
        /// <summary>
        /// Compared by byte content in InitWith and IsSame, never by reference.
        /// </summary>
        public byte[] TreatmentCareTs { get; set; }
        public Guid TreatmentCareUs { get; set; }
        /// <summary>
        /// Comparisons drop the whole-millisecond part of this value before testing equality.
        /// </summary>
        public DateTime TreatmentCareDt { get; set; }
        public Guid TreatmentId { get; set; }
        /// <summary>
        /// Nullable key; the three-way merge and equality treat two nulls as the same value.
        /// </summary>
        public Guid? NgapId { get; set; }
        /// <summary>
        /// Int16, so the value is limited to -32768 through 32767.
        /// </summary>
        public Int16 LineNumber { get; set; }
        /// <summary>
        /// Stored as a TimeSpan, so equality compares the full tick count.
        /// </summary>
        public TimeSpan Hour { get; set; }
        /// <summary>
        /// With ConvertEmptyStringToNull set to false, data annotation binding keeps an empty
        /// string as empty instead of turning it into null. This matches the empty-string start set
        /// in the default constructor.
        /// </summary>
        [DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
        public String AllowanceCode { get; set; }
        public bool AllowanceForcing { get; set; }
        public Int16 Counting { get; set; }
        public bool CoefficientForcing { get; set; }
        public bool AutomaticInvoicingRatio { get; set; }
        public Int16 InvoicingRatio { get; set; }
        [DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
        public String IncreaseCode { get; set; }
        [DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
        public String IfdCode { get; set; }
        public bool IfdCodeForcing { get; set; }
        public bool AldRelated { get; set; }
        public bool AldQuestionAsked { get; set; }
        public bool AgreementRequired { get; set; }
        [DisplayFormatAttribute(ConvertEmptyStringToNull = false)]
        public String CostQualifier { get; set; }
        /// <summary>
        /// Decimal values are compared numerically, so trailing zeros make no difference to change
        /// detection.
        /// </summary>
        public Decimal ExcessAmount { get; set; }
        public Int16 ExtraVisitCount { get; set; }
        public Guid? TreatmentCareAgreementId { get; set; }
        /// <summary>
        /// Byte, so the value is limited to 0 through 255.
        /// </summary>
        public Byte CareDuration { get; set; }
        /// <summary>
        /// Nullable integer: a null and a 0 count as different in InitWith, IsSame and Merge.
        /// </summary>
        public Int32? BsiDistribution { get; set; }
        public Guid? WithoutNgapTreatmentCareInfoId { get; set; }
        /// <summary>
        /// Gets RdvTreatmentCares
        /// </summary>
        [IgnoreAttribute]
        public ICollection<RdvTreatmentCare> RdvTreatmentCares { get; private set; }
        
        /// <summary>
        /// Gets or sets TreatmentCareAgreement
        /// </summary>
        [IgnoreAttribute]
        public TreatmentCareAgreement TreatmentCareAgreement { get; set; }
        
        /// <summary>
        /// Gets or sets Treatment
        /// </summary>
        [IgnoreAttribute]
        public Treatment Treatment { get; set; }

        /// <summary>
        /// Gets or sets WithoutNgapTreatmentCareInfo
        /// </summary>
        [IgnoreAttribute]
        public WithoutNgapTreatmentCareInfo WithoutNgapTreatmentCareInfo { get; set; }

        /// <summary>
        /// Gives the base class the child collections to walk. RdvTreatmentCares is the only one
        /// listed, and a new array is built on each read.
        /// </summary>
        protected override IEnumerable<IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[] {
            RdvTreatmentCares,
                };
            }
        }
        /// <summary>
        /// Describes the three single-object relations to the base class. Each entry pairs a lambda
        /// that stores the related object, after a cast that throws on the wrong type, with one
        /// that reads it back and one that writes the matching key column. Changing a relation
        /// means keeping the object, getter and key column of the same entry in step.
        /// </summary>
        protected override IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
        {
            get
            {
                return new Selvolia.Data.Entity.NavigationProperty[]{
                    
            new Selvolia.Data.Entity.NavigationProperty( 
                e => TreatmentCareAgreement = (TreatmentCareAgreement)e,
                () => TreatmentCareAgreement,
                id => TreatmentCareAgreementId = id),
           
            new Selvolia.Data.Entity.NavigationProperty( 
                e => Treatment = (Treatment)e,
                () => Treatment,
                id => TreatmentId = id),
                new Selvolia.Data.Entity.NavigationProperty( 
                e => WithoutNgapTreatmentCareInfo = (WithoutNgapTreatmentCareInfo)e,
                () => WithoutNgapTreatmentCareInfo,
                id => WithoutNgapTreatmentCareInfoId = id),
                  };
            }
        }
        #endregion

        #region Methodes supplémentaires

        /// <summary>
        /// Excluded from the table like the other related objects. It is absent from
        /// NavigationProperties, and neither the copy constructor nor InitWith copies it, so it
        /// stays null on copies.
        /// </summary>
        [IgnoreAttribute]
        public Ngap Ngap { get; set; }

        #endregion
    }
}
