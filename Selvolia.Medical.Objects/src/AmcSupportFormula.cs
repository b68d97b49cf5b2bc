/*
 * Holds one row of the AmcSupportFormula table: a status flag, a formula code, a label, the
 * expression text, a parameter count and a parameter value string, plus the id, timestamp bytes,
 * user stamp and date columns. The base class reaches those four columns through the Id,
 * TimeStampDatas, UserStamp and TimeStamp overrides. InitWith, Merge and IsSame each call the base
 * version first and then handle the formula columns. The id and stamp columns take part in
 * InitWith and IsSame only when the medical-properties flag is set. The one navigation link is an
 * AmcSupport reference.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using Selvolia.Medical.WebApp.Core;
using SQLite;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The Table attribute names the SQLite table; public properties not marked [Ignore] are mapped
    /// as its columns.
    /// </summary>
    [Table("AmcSupportFormula")]
    public class AmcSupportFormula : AlbusAirMobileObject<AmcSupportFormula>
    {
        /// <summary>
        /// The string columns start as "" rather than null, so a new instance compares equal to a
        /// stored row that has empty text. FormulaParamValues is not set here and starts as null,
        /// and IsSame treats null and "" as different.
        /// </summary>
        public AmcSupportFormula()
        {
            FormulaCode = "";
            FormulaLabel = "";
            FormulaExpression = "";
        }

        /// <summary>
        /// Copies every column of _rhs. The AmcSupport reference is not copied, so the copy starts
        /// with no navigation link.
        /// </summary>
        public AmcSupportFormula(AmcSupportFormula _rhs)
            : this()
        {
            AmcSupportFormulaId = _rhs.AmcSupportFormulaId;
            // After this() runs, AmcSupportFormulaTs is still null, so the first branch runs
            // whenever _rhs has a timestamp. In both branches the array reference is shared with
            // _rhs, not cloned, so changing its bytes affects both objects.
            if (AmcSupportFormulaTs == null && _rhs.AmcSupportFormulaTs != null ||
                AmcSupportFormulaTs != null && _rhs.AmcSupportFormulaTs == null)
            {
                AmcSupportFormulaTs = _rhs.AmcSupportFormulaTs;
            }
            else if (_rhs.AmcSupportFormulaTs != null &&
                AmcSupportFormulaTs != null &&
                !AmcSupportFormulaTs.SequenceEqual(_rhs.AmcSupportFormulaTs))
            {
                AmcSupportFormulaTs = _rhs.AmcSupportFormulaTs;
            }
            AmcSupportFormulaUs = _rhs.AmcSupportFormulaUs;
            AmcSupportFormulaDt = _rhs.AmcSupportFormulaDt;
            StsFormula = _rhs.StsFormula;
            FormulaCode = _rhs.FormulaCode;
            FormulaLabel = _rhs.FormulaLabel;
            FormulaExpression = _rhs.FormulaExpression;
            FormulaParamCount = _rhs.FormulaParamCount;
            FormulaParamValues = _rhs.FormulaParamValues;
        }

        /// <summary>
        /// Copies each value of _rhs that differs onto this instance and returns true if any
        /// counted change happened, OR-ed with the base result. Id and stamp columns are only
        /// examined when _includeMedicalProperties is true; the formula columns are always
        /// examined.
        /// </summary>
        protected override bool InitWith(AmcSupportFormula _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool isModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (AmcSupportFormulaId != _rhs.AmcSupportFormulaId)
                {
                    AmcSupportFormulaId = _rhs.AmcSupportFormulaId;
                    isModified = true;
                }
                // Timestamps differ when exactly one is null or when their bytes differ;
                // SequenceEqual compares contents, not references. The new array is always taken,
                // but it counts as a modification only when _includeTimeStampChanges is true. A
                // timestamp-only refresh can therefore return false.
                if (AmcSupportFormulaTs == null && _rhs.AmcSupportFormulaTs != null ||
                    AmcSupportFormulaTs != null && _rhs.AmcSupportFormulaTs == null)
                {
                    AmcSupportFormulaTs = _rhs.AmcSupportFormulaTs;
                    isModified |= _includeTimeStampChanges;
                }
                else if (_rhs.AmcSupportFormulaTs != null &&
                    AmcSupportFormulaTs != null &&
                    !AmcSupportFormulaTs.SequenceEqual(_rhs.AmcSupportFormulaTs))
                {
                    AmcSupportFormulaTs = _rhs.AmcSupportFormulaTs;
                    isModified |= _includeTimeStampChanges;
                }
                // A Guid.Empty user stamp in _rhs never overwrites the current one, so incoming
                // data without a user keeps the existing stamp.
                if (AmcSupportFormulaUs != _rhs.AmcSupportFormulaUs && _rhs.AmcSupportFormulaUs != System.Guid.Empty)
                {
                    AmcSupportFormulaUs = _rhs.AmcSupportFormulaUs;
                    isModified = true;
                }
                // Whole milliseconds are removed before comparing. For example, 12:00:00.120 and
                // 12:00:00.870 both become 12:00:00.000, so they count as equal and no copy
                // happens. Ticks below one millisecond are not removed and still count.
                if (AmcSupportFormulaDt.AddMilliseconds(-AmcSupportFormulaDt.Millisecond) != _rhs.AmcSupportFormulaDt.AddMilliseconds(-_rhs.AmcSupportFormulaDt.Millisecond))
                {
                    AmcSupportFormulaDt = _rhs.AmcSupportFormulaDt;
                    isModified = true;
                }
            }
            if (StsFormula != _rhs.StsFormula)
            {
                StsFormula = _rhs.StsFormula;
                isModified = true;
            }
            // String != compares content ordinally, so a case change counts as a modification, and
            // so does null versus "".
            if (FormulaCode != _rhs.FormulaCode)
            {
                FormulaCode = _rhs.FormulaCode;
                isModified = true;
            }
            if (FormulaLabel != _rhs.FormulaLabel)
            {
                FormulaLabel = _rhs.FormulaLabel;
                isModified = true;
            }
            if (FormulaExpression != _rhs.FormulaExpression)
            {
                FormulaExpression = _rhs.FormulaExpression;
                isModified = true;
            }
            if (FormulaParamCount != _rhs.FormulaParamCount)
            {
                FormulaParamCount = _rhs.FormulaParamCount;
                isModified = true;
            }
            if (FormulaParamValues != _rhs.FormulaParamValues)
            {
                FormulaParamValues = _rhs.FormulaParamValues;
                isModified = true;
            }
            // When navigation is requested, the AmcSupport reference is taken from _rhs and the
            // result is forced to true, even if the reference is unchanged.
            if (_includeNavigationProperties)
            {
                isModified = true;
                AmcSupport = _rhs.AmcSupport;
            }
            return isModified;
        }

        /// <summary>
        /// Merges three versions into this instance, field by field. If _editedEntity differs from
        /// _historycalEntity while _updatedEntity still matches it, the edited value is kept. In
        /// every other case the updated value is taken, so a field changed in both versions ends
        /// with the updated value. The id, stamp and navigation members are not touched here.
        /// </summary>
        protected override void Merge(AmcSupportFormula _historycalEntity, AmcSupportFormula _updatedEntity, AmcSupportFormula _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // For example, historical false, edited true, updated false gives true. Historical
            // false, edited true, updated true gives true by way of the updated value.
            if (_historycalEntity.StsFormula != _editedEntity.StsFormula)
            {
                if (_historycalEntity.StsFormula == _updatedEntity.StsFormula)
                    StsFormula = _editedEntity.StsFormula;
                else
                    StsFormula = _updatedEntity.StsFormula;
            }
            else
                StsFormula = _updatedEntity.StsFormula;
            // For example, historical "A", edited "B", updated "C" gives "C": both versions
            // changed the field, and the updated value wins.
            if (_historycalEntity.FormulaCode != _editedEntity.FormulaCode)
            {
                if (_historycalEntity.FormulaCode == _updatedEntity.FormulaCode)
                    FormulaCode = _editedEntity.FormulaCode;
                else
                    FormulaCode = _updatedEntity.FormulaCode;
            }
            else
                FormulaCode = _updatedEntity.FormulaCode;
            if (_historycalEntity.FormulaLabel != _editedEntity.FormulaLabel)
            {
                if (_historycalEntity.FormulaLabel == _updatedEntity.FormulaLabel)
                    FormulaLabel = _editedEntity.FormulaLabel;
                else
                    FormulaLabel = _updatedEntity.FormulaLabel;
            }
            else
                FormulaLabel = _updatedEntity.FormulaLabel;
            if (_historycalEntity.FormulaExpression != _editedEntity.FormulaExpression)
            {
                if (_historycalEntity.FormulaExpression == _updatedEntity.FormulaExpression)
                    FormulaExpression = _editedEntity.FormulaExpression;
                else
                    FormulaExpression = _updatedEntity.FormulaExpression;
            }
            else
                FormulaExpression = _updatedEntity.FormulaExpression;
            if (_historycalEntity.FormulaParamCount != _editedEntity.FormulaParamCount)
            {
                if (_historycalEntity.FormulaParamCount == _updatedEntity.FormulaParamCount)
                    FormulaParamCount = _editedEntity.FormulaParamCount;
                else
                    FormulaParamCount = _updatedEntity.FormulaParamCount;
            }
            else
                FormulaParamCount = _updatedEntity.FormulaParamCount;
            if (_historycalEntity.FormulaParamValues != _editedEntity.FormulaParamValues)
            {
                if (_historycalEntity.FormulaParamValues == _updatedEntity.FormulaParamValues)
                    FormulaParamValues = _editedEntity.FormulaParamValues;
                else
                    FormulaParamValues = _updatedEntity.FormulaParamValues;
            }
            else
                FormulaParamValues = _updatedEntity.FormulaParamValues;
        }

        /// <summary>
        /// Returns false at the first difference, after the base comparison. Unlike InitWith, it
        /// requires user stamps to match exactly, even when one of them is Guid.Empty. The
        /// AmcSupport reference is never compared.
        /// </summary>
        public override bool IsSame(AmcSupportFormula _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (AmcSupportFormulaId != _rhs.AmcSupportFormulaId)
                    return false;
                // Two timestamps match when both are null or when both hold the same bytes.
                if (AmcSupportFormulaTs == null && _rhs.AmcSupportFormulaTs != null ||
                    AmcSupportFormulaTs != null && _rhs.AmcSupportFormulaTs == null ||
                    AmcSupportFormulaTs != null && _rhs.AmcSupportFormulaTs != null && !AmcSupportFormulaTs.SequenceEqual(_rhs.AmcSupportFormulaTs))
                    return false;
                if (AmcSupportFormulaUs != _rhs.AmcSupportFormulaUs)
                    return false;
                if (AmcSupportFormulaDt.AddMilliseconds(-AmcSupportFormulaDt.Millisecond) != _rhs.AmcSupportFormulaDt.AddMilliseconds(-_rhs.AmcSupportFormulaDt.Millisecond))
                    return false;
            }
            if (StsFormula != _rhs.StsFormula)
                return false;
            if (FormulaCode != _rhs.FormulaCode)
                return false;
            if (FormulaLabel != _rhs.FormulaLabel)
                return false;
            if (FormulaExpression != _rhs.FormulaExpression)
                return false;
            if (FormulaParamCount != _rhs.FormulaParamCount)
                return false;
            if (FormulaParamValues != _rhs.FormulaParamValues)
                return false;
            return true;
        }

        /// <summary>
        /// Primary key. Id reads and writes it, and the navigation callback also assigns it.
        /// </summary>
        public System.Guid AmcSupportFormulaId { get; set; }

        /// <summary>
        /// Timestamp bytes, which are compared by content, never by reference.
        /// </summary>
        public byte[] AmcSupportFormulaTs { get; set; }

        public System.Guid AmcSupportFormulaUs { get; set; }

        /// <summary>
        /// Its millisecond part is ignored by the comparisons in InitWith and IsSame.
        /// </summary>
        public System.DateTime AmcSupportFormulaDt { get; set; }

        public bool StsFormula { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty value as "" instead of turning it into
        /// null when the field is bound.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FormulaCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FormulaLabel { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FormulaExpression { get; set; }

        /// <summary>
        /// No code in this class ties this count to the contents of FormulaParamValues.
        /// </summary>
        public short FormulaParamCount { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FormulaParamValues { get; set; }

        /// <summary>
        /// [Ignore] keeps the reference out of the table; it is set through NavigationProperties or
        /// by InitWith.
        /// </summary>
        [Ignore]
        public AmcSupport AmcSupport { get; set; }
        #region Navigation

        /// <summary>
        /// This entity has no child collections, so an empty array is returned.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new System.Collections.Generic.IEnumerable<IStructuredEntity>[0];
            }
        }

        protected override System.Collections.Generic.IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // The setter casts the incoming entity to AmcSupport, so any other entity type
                // throws InvalidCastException. The id callback writes to AmcSupportFormulaId, the
                // same value Id reads.
                return new[]
                {
                    new NavigationProperty(e => AmcSupport = (AmcSupport)e, () => AmcSupport, id => {AmcSupportFormulaId = id;})
                };
            }
        }

        #endregion

        #region BackingStore

        /// <summary>
        /// These overrides expose the table-specific columns under the base class names. [Ignore]
        /// stops each value from being stored a second time under the generic name.
        /// </summary>
        [Ignore]
        public override System.Guid Id
        {
            get { return AmcSupportFormulaId; }
            set { AmcSupportFormulaId = value; }
        }

        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return AmcSupportFormulaTs; }
            set { AmcSupportFormulaTs = value; }
        }

        [Ignore]
        public override System.DateTime TimeStamp
        {
            get { return AmcSupportFormulaDt; }
            set { AmcSupportFormulaDt = value; }
        }

        [Ignore]
        public override System.Guid UserStamp
        {
            get { return AmcSupportFormulaUs; }
            set { AmcSupportFormulaUs = value; }
        }

        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.AmcSupportFormula; }
        }
        /// <summary>
        /// Always false for this type.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
