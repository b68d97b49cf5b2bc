/*
 * A deposit record mapped to the SQLite table "Deposit", with copy, change-tracking update,
 * three-way merge and comparison logic over its fields. InitWith copies fields from another
 * instance and reports whether anything changed. Merge combines a common ancestor, an updated copy
 * and an edited copy field by field. IsSame compares the same fields as InitWith. Each override
 * calls its base version first. The remaining overrides map the generic Id, TimeStamp,
 * TimeStampDatas and UserStamp members onto the Deposit-prefixed columns and expose Writings and
 * AccountingExport as navigation members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Newtonsoft.Json;

using Selvolia.Medical.Objects;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The base class is generic over Deposit itself, so its overridable methods take Deposit
    /// arguments directly.
    /// </summary>
    [Table("Deposit")]
    public class Deposit : AlbusAirMobileObject<Deposit>
    {
        public Deposit()
        {
            // Writings starts as an empty HashSet rather than null, and Date starts at 31 December
            // 1899 rather than DateTime.MinValue.
            Date = new DateTime(1899, 12, 31);
            Writings = new HashSet<Writing>();
        }
        /// <summary>
        /// Copies scalar fields only. Writings stays the fresh empty set from this(), and
        /// AccountingExport stays unset.
        /// </summary>
        public Deposit(Deposit _rhs) : this()
        {
            // Copy of primitive properties.
            DepositId = _rhs.DepositId;
            // Because this() leaves DepositTs null, the first branch copies whenever the source
            // has a timestamp. The array reference is shared with the source, not cloned.
            if ( (DepositTs == null && _rhs.DepositTs != null) || (DepositTs != null && _rhs.DepositTs == null) )
                DepositTs = _rhs.DepositTs;
            else if ( (_rhs.DepositTs != null) && (DepositTs != null) && !DepositTs.SequenceEqual(_rhs.DepositTs) )
                DepositTs = _rhs.DepositTs;
            DepositUs = _rhs.DepositUs;
            DepositDt = _rhs.DepositDt;
            Number = _rhs.Number;
            Date = _rhs.Date;
            AccountingExportId = _rhs.AccountingExportId;
        }
        /// <summary>
        /// The medical flag gates the id and the three stamp fields. Number, Date and
        /// AccountingExportId are always compared and copied.
        /// </summary>
        protected override bool InitWith(Deposit _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // Copy of primitive properties.
            if( _includeMedicalProperties )
            {
                if( DepositId != _rhs.DepositId )
                {
                    DepositId = _rhs.DepositId;
                    hasChanged = true;
                }
                // A null-versus-non-null difference or a byte-wise difference replaces the
                // timestamp. It marks a change only when _includeTimeStampChanges is true.
                if ( (DepositTs == null && _rhs.DepositTs != null) || (DepositTs != null && _rhs.DepositTs == null) )
                {
                    DepositTs = _rhs.DepositTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                else if ( (_rhs.DepositTs != null) && (DepositTs != null) && !DepositTs.SequenceEqual(_rhs.DepositTs) )
                {
                    DepositTs = _rhs.DepositTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // A Guid.Empty user stamp in the source never overwrites the current one, so an
                // unstamped source keeps the existing stamp.
                if( (DepositUs != _rhs.DepositUs) && (_rhs.DepositUs != Guid.Empty) )
                {
                    DepositUs = _rhs.DepositUs;
                    hasChanged = true;
                }
                // Only the millisecond component is removed before comparing. For example,
                // 10:00:00.250 and 10:00:00.900 both become 10:00:00 and count as equal.
                // Differences in ticks below one millisecond still count as a change.
                if( DepositDt.AddMilliseconds(-DepositDt.Millisecond) != _rhs.DepositDt.AddMilliseconds(-_rhs.DepositDt.Millisecond) )
                {
                    DepositDt = _rhs.DepositDt;
                    hasChanged = true;
                }
            }
            if( Number != _rhs.Number )
            {
                Number = _rhs.Number;
                hasChanged = true;
            }
            if( Date.AddMilliseconds(-Date.Millisecond) != _rhs.Date.AddMilliseconds(-_rhs.Date.Millisecond) )
            {
                Date = _rhs.Date;
                hasChanged = true;
            }
            if( AccountingExportId != _rhs.AccountingExportId )
            {
                AccountingExportId = _rhs.AccountingExportId;
                hasChanged = true;
            }
            // References are copied, not their contents, and the result is flagged as changed even
            // when the references are already identical.
            if( _includeNavigationProperties )
            {
                // Considère comme changé
                hasChanged = true;
                // Copy of navigation collections references.
                Writings = _rhs.Writings;
                // Copy of navigation properties references.
                AccountingExport = _rhs.AccountingExport;
            }

            return hasChanged;
        }
        /// <summary>
        /// A three-way merge per field. The historical entity is the common ancestor. If only the
        /// edited side changed a field, its value wins; otherwise the updated value wins. Example:
        /// historical Number 5, edited 7, updated 5 gives 7. Edited 7 with updated 6 gives 6. Dates
        /// here are compared exactly, milliseconds included.
        /// </summary>
        protected override void Merge(Deposit _historycalEntity, Deposit _updatedEntity, Deposit _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // Copy of primitive properties.
            if( _historycalEntity.Number != _editedEntity.Number )
            {
                if( _historycalEntity.Number == _updatedEntity.Number )
                    Number = _editedEntity.Number;
                else
                    Number = _updatedEntity.Number;
            }
            else
                Number = _updatedEntity.Number;
            if( _historycalEntity.Date != _editedEntity.Date )
            {
                if( _historycalEntity.Date == _updatedEntity.Date )
                    Date = _editedEntity.Date;
                else
                    Date = _updatedEntity.Date;
            }
            else
                Date = _updatedEntity.Date;
            if( _historycalEntity.AccountingExportId != _editedEntity.AccountingExportId )
            {
                if( _historycalEntity.AccountingExportId == _updatedEntity.AccountingExportId )
                    AccountingExportId = _editedEntity.AccountingExportId;
                else
                    AccountingExportId = _updatedEntity.AccountingExportId;
            }
            else
                AccountingExportId = _updatedEntity.AccountingExportId;
        }
    /// <summary>
    /// Mirrors the field set of InitWith, but DepositUs is compared strictly, so Guid.Empty on one
    /// side makes the entities differ. Navigation members are not compared.
    /// </summary>
    public override bool IsSame(Deposit _rhs, bool _includeMedicalProperties)
        {
            if( !base.IsSame(_rhs, _includeMedicalProperties) )
                return false;
            if( _includeMedicalProperties )
            {
                if( DepositId != _rhs.DepositId )
                    return false;
                if ( ( (DepositTs == null && _rhs.DepositTs != null) || (DepositTs != null && _rhs.DepositTs == null) )
                  || ( (DepositTs != null && _rhs.DepositTs != null) && !DepositTs.SequenceEqual(_rhs.DepositTs) ) )
                    return false;
                if( DepositUs != _rhs.DepositUs )
                    return false;
                if( DepositDt.AddMilliseconds(-DepositDt.Millisecond) != _rhs.DepositDt.AddMilliseconds(-_rhs.DepositDt.Millisecond) )
                    return false;
            }
            if( Number != _rhs.Number )
                return false;
            if( Date.AddMilliseconds(-Date.Millisecond) != _rhs.Date.AddMilliseconds(-_rhs.Date.Millisecond) )
                return false;
            if( AccountingExportId != _rhs.AccountingExportId )
                return false;
            return true;
        }
    /// <summary>
    /// Id
    /// </summary>
    public Guid DepositId {
        get;set;}
    /// <summary>
    /// Timestamp date.
    /// </summary>
    public Byte[] DepositTs {
        get;set;}
    /// <summary>
    /// UserStamp
    /// </summary>
    public System.Guid DepositUs {
        get;set;}
    /// <summary>
    /// Timestamp
    /// </summary>
    public System.DateTime DepositDt {
        get;set;}
    /// <summary>
    /// Numéro du dépôt.
    ///
    /// </summary>
    public System.Int32 Number {
        get;set;}
    /// <summary>
    /// Date du dépôt.
    ///
    /// </summary>
    public System.DateTime Date {
        get;set;}
    /// <summary>
    /// Identifiant généré à l'export comptabilité. Lorsqu'il est null, le dépot n'a jamais été exporté.
    ///
    /// </summary>
    public Guid? AccountingExportId {
        get;set;}
    /// <summary>
    /// Navigation collection: Writings
    /// </summary>
        [Ignore]
    public ICollection<Writing> Writings { get; private set; }
    /// <summary>
    /// Navigation property: AccountingExport
    /// </summary>
        [Ignore]
    public AccountingExport AccountingExport {
        get; set; }
        #region IMedicalEntity
        /// <summary>
        /// Writings is the only collection yielded here.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                yield return Writings;
            }
        }
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // The three delegates set the related entity, read it, and write an id into
                // AccountingExportId, which ties the reference to its foreign key.
                yield return new NavigationProperty(e => AccountingExport = (AccountingExport)e, () => AccountingExport, id => AccountingExportId = id);
            }
        }
        /// <summary>
        /// [Ignore] keeps this alias of DepositId from being stored as a second column. The same
        /// applies to the other mapped members below.
        /// </summary>
        [Ignore]
        public override Guid Id  
        {
            get { return DepositId; }
            set { DepositId = value; }
        }
        [Ignore]
        public override System.Byte[] TimeStampDatas  { get { return DepositTs; } set { DepositTs = value; } }
        /// <summary>
        /// TimeStamp reads and writes DepositDt.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get { return DepositDt; }
            set { DepositDt = value; }
        }
        [Ignore]
        public override Guid UserStamp
        {
            get { return DepositUs; }
            set { DepositUs = value; }
        }
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.Deposit; } }
        /// <summary>
        /// Deposits are declared as carrying no health data.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return false; } }
        #endregion
    }
}
