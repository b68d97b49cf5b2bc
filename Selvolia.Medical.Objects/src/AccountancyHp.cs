/*
 * Defines the stored link between an accountancy and an Hp. It holds the two foreign keys, an
 * integration mode, and the same kind of identity and stamp columns as Accountancy. InitWith
 * copies fields and reports changes, Merge rebuilds the editable fields from three copies, and
 * IsSame compares two instances. It has no child collections. Instead, its two parent references
 * are exposed through NavigationProperties, each paired with the foreign key it sets.
 */
using System;
using SQLite;
using Selvolia.Data.Entity;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;


namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Mapped by SQLite to the table named AccountancyHp.
    /// </summary>
    [Table("AccountancyHp")]
    public class AccountancyHp : AlbusAirMobileObject<AccountancyHp>
    {
        /// <summary>
        /// Leaves every field at its default, including null navigation references and an
        /// all-default integration mode.
        /// </summary>
        public AccountancyHp()
        {
        }

        /// <summary>
        /// The navigation references Accountancy and Hp are not copied, only their keys.
        /// AccountancyHpTs is shared by reference with the source.
        /// </summary>
        public AccountancyHp(AccountancyHp _rhs) : this()
        {
            AccountancyHpId = _rhs.AccountancyHpId;
            AccountancyHpTs = _rhs.AccountancyHpTs;
            AccountancyHpUs = _rhs.AccountancyHpUs;
            AccountancyHpDt = _rhs.AccountancyHpDt;
            AccountancyId = _rhs.AccountancyId;
            HpId = _rhs.HpId;
            IntegrationMode = _rhs.IntegrationMode;
        }

        /// <summary>
        /// Same contract as in Accountancy. Stamp fields are updated only with
        /// _includeMedicalProperties, timestamp bytes report a change only with
        /// _includeTimeStampChanges, and navigation requests always report a change.
        /// </summary>
        protected override bool InitWith(AccountancyHp _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (AccountancyHpId != _rhs.AccountancyHpId)
                {
                    AccountancyHpId = _rhs.AccountancyHpId;
                    changed = true;
                }
                // Exactly one null side counts as a difference without calling SequenceEqual,
                // which would throw on null.
                if (AccountancyHpTs == null && _rhs.AccountancyHpTs != null
                  || AccountancyHpTs != null && _rhs.AccountancyHpTs == null)
                {
                    AccountancyHpTs = _rhs.AccountancyHpTs;
                    changed |= _includeTimeStampChanges;
                }
                else if (_rhs.AccountancyHpTs != null && AccountancyHpTs != null)
                {
                    if (!AccountancyHpTs.SequenceEqual(_rhs.AccountancyHpTs))
                    {
                        AccountancyHpTs = _rhs.AccountancyHpTs;
                        changed |= _includeTimeStampChanges;
                    }
                }
                // A source with an empty user stamp leaves the current one in place and reports no
                // change for it.
                if (AccountancyHpUs != _rhs.AccountancyHpUs
                  && _rhs.AccountancyHpUs != Guid.Empty)
                {
                    AccountancyHpUs = _rhs.AccountancyHpUs;
                    changed = true;
                }
                // Second-level comparison: 08:30:15.100 against 08:30:15.999 is equal once
                // milliseconds are removed, so neither the value nor the flag changes.
                if (AccountancyHpDt.AddMilliseconds(-AccountancyHpDt.Millisecond) != _rhs.AccountancyHpDt.AddMilliseconds(-_rhs.AccountancyHpDt.Millisecond))
                {
                    AccountancyHpDt = _rhs.AccountancyHpDt;
                    changed = true;
                }
            }
            // The foreign keys are plain fields and are always updated. Changing AccountancyId
            // here does not touch the Accountancy reference unless navigation properties are also
            // requested.
            if (AccountancyId != _rhs.AccountancyId)
            {
                AccountancyId = _rhs.AccountancyId;
                changed = true;
            }
            if (HpId != _rhs.HpId)
            {
                HpId = _rhs.HpId;
                changed = true;
            }
            if (IntegrationMode != _rhs.IntegrationMode)
            {
                IntegrationMode = _rhs.IntegrationMode;
                changed = true;
            }

            // Both parent references are taken from _rhs together, so key and reference stay
            // consistent only if _rhs itself was consistent.
            if (_includeNavigationProperties)
            {
                changed = true;
                Accountancy = _rhs.Accountancy;
                Hp = _rhs.Hp;
            }
            return changed;
        }

        /// <summary>
        /// Example for HpId: historical H1, edited H2, updated H1 gives H2. If updated is H3, the
        /// result is H3. Only the two keys and the integration mode are merged.
        /// </summary>
        protected override void Merge(AccountancyHp _historycalEntity, AccountancyHp _updatedEntity, AccountancyHp _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.AccountancyId != _editedEntity.AccountancyId)
            {
                if (_historycalEntity.AccountancyId == _updatedEntity.AccountancyId)
                    AccountancyId = _editedEntity.AccountancyId;
                else
                    AccountancyId = _updatedEntity.AccountancyId;
            }
            else
                AccountancyId = _updatedEntity.AccountancyId;
            if (_historycalEntity.HpId != _editedEntity.HpId)
            {
                if (_historycalEntity.HpId == _updatedEntity.HpId)
                    HpId = _editedEntity.HpId;
                else
                    HpId = _updatedEntity.HpId;
            }
            else
                HpId = _updatedEntity.HpId;
            if (_historycalEntity.IntegrationMode != _editedEntity.IntegrationMode)
            {
                if (_historycalEntity.IntegrationMode == _updatedEntity.IntegrationMode)
                    IntegrationMode = _editedEntity.IntegrationMode;
                else
                    IntegrationMode = _updatedEntity.IntegrationMode;
            }
            else
                IntegrationMode = _updatedEntity.IntegrationMode;
        }

        /// <summary>
        /// The stamp checks run only with _includeMedicalProperties. The keys and integration mode
        /// are always compared. Navigation references are never compared.
        /// </summary>
        public override bool IsSame(AccountancyHp _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (AccountancyHpId != _rhs.AccountancyHpId)
                    return false;
                if (AccountancyHpTs == null && _rhs.AccountancyHpTs != null
                  || AccountancyHpTs != null && _rhs.AccountancyHpTs == null
                  || AccountancyHpTs != null && _rhs.AccountancyHpTs != null
                  && !AccountancyHpTs.SequenceEqual(_rhs.AccountancyHpTs))
                    return false;
                // Strict comparison here: an empty stamp on _rhs still makes the objects differ,
                // even though InitWith would not have copied it.
                if (AccountancyHpUs != _rhs.AccountancyHpUs)
                    return false;
                if (AccountancyHpDt.AddMilliseconds(-AccountancyHpDt.Millisecond) != _rhs.AccountancyHpDt.AddMilliseconds(-_rhs.AccountancyHpDt.Millisecond))
                    return false;
            }
            // Checked in declaration order and stops at the first mismatch.
            if (AccountancyId != _rhs.AccountancyId)
                return false;
            else if (HpId != _rhs.HpId)
                return false;
            else if (IntegrationMode != _rhs.IntegrationMode)
                return false;
            return true;
        }

        public System.Guid AccountancyHpId { get; set; }
        public byte[] AccountancyHpTs { get; set; }
        public System.Guid AccountancyHpUs { get; set; }
        public System.DateTime AccountancyHpDt { get; set; }
        /// <summary>
        /// Foreign keys to the parent Accountancy and Hp rows. They are also written by the key
        /// setters in NavigationProperties.
        /// </summary>
        public System.Guid AccountancyId { get; set; }
        public System.Guid HpId { get; set; }
        /// <summary>
        /// Enum column compared and merged like the keys.
        /// </summary>
        public eIntegrationMode IntegrationMode { get; set; }

        /// <summary>
        /// [Ignore] keeps the parent objects out of the table; only their keys are stored.
        /// </summary>
        [Ignore]
        public Accountancy Accountancy { get; set; }
        [Ignore]
        public Hp Hp { get; set; }

        /// <summary>
        /// Empty because this entity owns no child collections.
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
        /// Each entry pairs a setter that casts the given entity, a getter and a key setter.
        /// Passing an object of the wrong type to a setter throws InvalidCastException. A new array
        /// is built on each read, and its lambdas act on this instance.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(
                        e => this.Accountancy = (Accountancy)e,
                        () => this.Accountancy,
                        id => AccountancyId = id),
                    new NavigationProperty(
                        e => this.Hp = (Hp)e,
                        () => this.Hp,
                        id => HpId = id),
                };
            }
        }

        /// <summary>
        /// Routes the base identity onto AccountancyHpId without a second stored column.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return AccountancyHpId;
            }
            set
            {
                AccountancyHpId = value;
            }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return AccountancyHpDt;
            }
            set
            {
                AccountancyHpDt = value;
            }
        }

        /// <summary>
        /// Byte-array stamp accessor; assignment replaces the array reference held in
        /// AccountancyHpTs.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return AccountancyHpTs;
            }
            set
            {
                AccountancyHpTs = value;
            }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return AccountancyHpUs;
            }
            set
            {
                AccountancyHpUs = value;
            }
        }

        /// <summary>
        /// Always false, like Accountancy.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the AccountancyHp member so callers using the base type can tell it apart from
        /// Accountancy.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.AccountancyHp;
            }
        }
    }
}
