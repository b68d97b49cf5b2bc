/*
 * Maps one row of the HpExecute SQLite table, which links two Hp records by Guid: a physical one
 * and a holder one. The base-class overrides route the generic Id and stamp members to this
 * class's own HpExecuteId, Ts, Dt and Us columns, so shared base code can handle any entity the
 * same way. InitWith copies another instance field by field and reports whether anything changed.
 * IsSame runs the same comparisons without writing, and Merge resolves a three-way edit of the
 * scalar columns. The two Hp objects and seven collections are not columns; they are exposed to
 * the base class through NavigationCollections and NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.SesamVitale.Objects;
using SQLite;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// POCO for HpExecute table
    /// </summary>
    [Table("HpExecute")]
    public class HpExecute : AlbusAirMobileObject<HpExecute>
    {
        #region Indexer

        /// <summary>
        /// Ignored by SQLite so that only HpExecuteId is stored; reading or writing Id goes
        /// straight through to that column.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return HpExecuteId; }
            set { HpExecuteId = value; }
        }

        /// <summary>
        /// Returns the HpExecuteTs array itself, not a copy, so changing its bytes changes the
        /// stored stamp.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return HpExecuteTs; }
            set { HpExecuteTs = value; }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get { return HpExecuteDt; }
            set { HpExecuteDt = value; }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get { return HpExecuteUs; }
            set { HpExecuteUs = value; }
        }

        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                // A fixed tag, the same for every instance, that identifies this entity type to
                // shared code.
                return eMedicalType.HpExecute;
            }
        }

        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                // Constant for every HpExecute, whatever its links hold.
                return false;
            }
        }

        /// <summary>
        /// Nom complet
        /// </summary>
        public string FullName
        {
            get
            {
                // Returns null while PhysicalHp is not loaded. The branch is chosen by comparing
                // the Guid columns, not the loaded objects, so HolderHp is only needed when the
                // ids differ. For example, a physical name X and a holder name Y give "X rpl. Y".
                if (PhysicalHp == null) return null;
                if (HolderHpId == PhysicalHpId)
                    return PhysicalHpFullName;
                else
                {
                    if (HolderHp == null) return null;
                    return string.Format("{0} rpl. {1}", PhysicalHpFullName, HolderHpFullName);
                }
            }
        }

        /// <summary>
        /// Initiales
        /// </summary>
        public string Initials
        {
            get
            {
                // Follows the same rule as FullName but uses each Hp's Initials. It yields null if
                // either Hp it needs is not loaded.
                if (PhysicalHp == null) return null;
                if (HolderHpId == PhysicalHpId)
                    return PhysicalHp.Initials;
                else
                {
                    if (HolderHp == null) return null;
                    return string.Format("{0} rpl. {1}", PhysicalHp.Initials, HolderHp.Initials);
                }
            }
        }

        /// <summary>
        /// Nom complet du PO
        /// </summary>
        public string PhysicalHpFullName
        {
            get
            {
                if (PhysicalHp == null) return null;
                // Delegates the formatting to the loaded Hp; there is no fallback to the id when
                // the object is missing.
                return PhysicalHp.GetFullNameFriendly();
            }
        }


        /// <summary>
        /// Nom complet du rpl
        /// </summary>
        public string HolderHpFullName
        {
            get
            {
                if (HolderHp == null) return null;
                return HolderHp.GetFullNameFriendly();
            }
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Starts Name as an empty string and every navigation collection as an empty set, so a new
        /// instance has no null collections to guard against.
        /// </summary>
        public HpExecute()
        {
            Name = "";

            Rdvs = new HashSet<Rdv>();

            InvoiceItems = new HashSet<InvoiceItem>();

            TreatmentCareAgreements = new HashSet<TreatmentCareAgreement>();

            Plannings = new HashSet<Planning>();

            Treatments = new HashSet<Treatment>();

            InvoicedRdvs = new HashSet<Rdv>();

            Replacements = new HashSet<Replacement>();

        }

        /// <summary>
        /// Copies the column values only. The Hp references and collections keep the empty state
        /// that this() sets up.
        /// </summary>
        public HpExecute(HpExecute _rhs) :
            this()
        {
            HpExecuteId = _rhs.HpExecuteId;
            // this() leaves HpExecuteTs null, so only the first branch can run: a non-null source
            // array is taken by reference, and a null one leaves null.
            if ((HpExecuteTs == null && _rhs.HpExecuteTs != null) || (HpExecuteTs != null && _rhs.HpExecuteTs == null))
            {
                HpExecuteTs = _rhs.HpExecuteTs;
            }
            else
                if (_rhs.HpExecuteTs != null && HpExecuteTs != null && HpExecuteTs.SequenceEqual(_rhs.HpExecuteTs) == false)
                {
                    HpExecuteTs = _rhs.HpExecuteTs;
                }

            HpExecuteUs = _rhs.HpExecuteUs;
            HpExecuteDt = _rhs.HpExecuteDt;
            PhysicalHpId = _rhs.PhysicalHpId;
            HolderHpId = _rhs.HolderHpId;
            Name = _rhs.Name;
            SubstituteWithCpsSessionStatus = _rhs.SubstituteWithCpsSessionStatus;
        }

        /// <summary>
        /// Init with.
        /// </summary>
        /// <param name="_rhs">The rhs.</param>
        /// <returns></returns>
        protected override bool InitWith(HpExecute _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            // The base result seeds the flag, so a change found by the base class is never lost by
            // later steps.
            Boolean _isModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // The id and the Ts, Us and Dt stamps are compared and copied only on request; the
            // business columns below always are.
            if (_includeMedicalProperties)
            {
                if (HpExecuteId != _rhs.HpExecuteId)
                {
                    HpExecuteId = _rhs.HpExecuteId;
                    _isModified = true;
                }
                // A stamp difference is copied either way, but it only counts as a modification
                // when _includeTimeStampChanges is set.
                if ((HpExecuteTs == null && _rhs.HpExecuteTs != null) || (HpExecuteTs != null && _rhs.HpExecuteTs == null))
                {
                    HpExecuteTs = _rhs.HpExecuteTs;
                    _isModified |= _includeTimeStampChanges;
                }
                else
                    if (_rhs.HpExecuteTs != null && HpExecuteTs != null && HpExecuteTs.SequenceEqual(_rhs.HpExecuteTs) == false)
                    {
                        HpExecuteTs = _rhs.HpExecuteTs;
                        _isModified |= _includeTimeStampChanges;
                    }
                // An empty Guid in the source never overwrites a user stamp and never marks the
                // instance modified.
                if ((HpExecuteUs != _rhs.HpExecuteUs) && (_rhs.HpExecuteUs != Guid.Empty)) { HpExecuteUs = _rhs.HpExecuteUs; _isModified = true; }
                // Removes the whole-millisecond part before comparing, so 12:30:05.250 and
                // 12:30:05.900 both reduce to 12:30:05.000 and count as equal.
                if (HpExecuteDt.AddMilliseconds(-HpExecuteDt.Millisecond) != _rhs.HpExecuteDt.AddMilliseconds(-_rhs.HpExecuteDt.Millisecond)) { HpExecuteDt = _rhs.HpExecuteDt; _isModified = true; }
            }
            if (PhysicalHpId != _rhs.PhysicalHpId)
            {
                PhysicalHpId = _rhs.PhysicalHpId;
                _isModified = true;
            }
            if (HolderHpId != _rhs.HolderHpId)
            {
                HolderHpId = _rhs.HolderHpId;
                _isModified = true;
            }
            if (Name != _rhs.Name)
            {
                Name = _rhs.Name;
                _isModified = true;
            }
            if (SubstituteWithCpsSessionStatus != _rhs.SubstituteWithCpsSessionStatus)
            {
                SubstituteWithCpsSessionStatus = _rhs.SubstituteWithCpsSessionStatus;
                _isModified = true;
            }
            // Reports a modification whenever navigations are included, even if the references are
            // already the same. The collections are then shared with _rhs, not copied.
            if (_includeNavigationProperties)
            {
                _isModified = true;
                HolderHp = _rhs.HolderHp;
                PhysicalHp = _rhs.PhysicalHp;
                Rdvs = _rhs.Rdvs;
                InvoiceItems = _rhs.InvoiceItems;
                TreatmentCareAgreements = _rhs.TreatmentCareAgreements;
                Plannings = _rhs.Plannings;
                Treatments = _rhs.Treatments;
                InvoicedRdvs = _rhs.InvoicedRdvs;
                Replacements = _rhs.Replacements;
            }
            return _isModified;
        }

        /// <summary>
        /// Merges the specified _historycal entity.
        /// </summary>
        /// <param name="_historycalEntity">The _historycal entity.</param>
        /// <param name="_updatedEntity">The _updated entity.</param>
        /// <param name="_editedEntity">The _edited entity.</param>
        protected override void Merge(HpExecute _historycalEntity, HpExecute _updatedEntity, HpExecute _editedEntity)
        {
            // Lets the base merge run before this class's columns are resolved.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Applies a three-way rule. If only the edit changed the value (historical A, edited
            // B, updated A), the result is B. If both changed it, the updated value wins. If the
            // edit left it alone, the updated value is taken.
            if (_historycalEntity.PhysicalHpId != _editedEntity.PhysicalHpId)
            {
                if (_historycalEntity.PhysicalHpId == _updatedEntity.PhysicalHpId)
                    PhysicalHpId = _editedEntity.PhysicalHpId;
                else
                    // Conflict resolution!
                    PhysicalHpId = _updatedEntity.PhysicalHpId;
            }
            else
                PhysicalHpId = _updatedEntity.PhysicalHpId;

            // Applies the same three-way rule as PhysicalHpId.
            if (_historycalEntity.HolderHpId != _editedEntity.HolderHpId)
            {
                if (_historycalEntity.HolderHpId == _updatedEntity.HolderHpId)
                    HolderHpId = _editedEntity.HolderHpId;
                else
                    // Conflict resolution!
                    HolderHpId = _updatedEntity.HolderHpId;
            }
            else
                HolderHpId = _updatedEntity.HolderHpId;

            if (_historycalEntity.Name != _editedEntity.Name)
            {
                if (_historycalEntity.Name == _updatedEntity.Name)
                    Name = _editedEntity.Name;
                else
                    // Conflict resolution!
                    Name = _updatedEntity.Name;
            }
            else
                Name = _updatedEntity.Name;

            if (_historycalEntity.SubstituteWithCpsSessionStatus != _editedEntity.SubstituteWithCpsSessionStatus)
            {
                if (_historycalEntity.SubstituteWithCpsSessionStatus == _updatedEntity.SubstituteWithCpsSessionStatus)
                    SubstituteWithCpsSessionStatus = _editedEntity.SubstituteWithCpsSessionStatus;
                else
                    // Conflict resolution!
                    SubstituteWithCpsSessionStatus = _updatedEntity.SubstituteWithCpsSessionStatus;
            }
            else
                SubstituteWithCpsSessionStatus = _updatedEntity.SubstituteWithCpsSessionStatus;
        }


        /// <summary>
        /// Determines whether the specified _rhs is same.
        /// </summary>
        /// <param name="_rhs">The _rhs.</param>
        /// <returns>
        ///   <c>true</c> if the specified _rhs is same; otherwise, <c>false</c>.
        /// </returns>
        public override Boolean IsSame(HpExecute _rhs, Boolean _includeMedicalProperties)
        {
            // Stops at the first difference, starting with the base class checks.
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return false;
            if (_includeMedicalProperties)
            {
                if (HpExecuteId != _rhs.HpExecuteId) return false;
                if ((HpExecuteTs == null && _rhs.HpExecuteTs != null) || (HpExecuteTs != null && _rhs.HpExecuteTs == null)) return false;
                if (HpExecuteTs != null && _rhs.HpExecuteTs != null && HpExecuteTs.SequenceEqual(_rhs.HpExecuteTs) == false) return false;
                // Unlike InitWith, an empty source Us counts as a difference here.
                if (HpExecuteUs != _rhs.HpExecuteUs) return false;
                // Uses the same millisecond truncation as InitWith, so the two methods agree on
                // what counts as a Dt change.
                if (HpExecuteDt.AddMilliseconds(-HpExecuteDt.Millisecond) != _rhs.HpExecuteDt.AddMilliseconds(-_rhs.HpExecuteDt.Millisecond)) return false;
            }
            if (PhysicalHpId != _rhs.PhysicalHpId)
                return false;
            if (HolderHpId != _rhs.HolderHpId)
                return false;
            if (Name != _rhs.Name)
                return false;
            if (SubstituteWithCpsSessionStatus != _rhs.SubstituteWithCpsSessionStatus)
                return false;
            return true;
        }

        #endregion

        #region Properties
        /// <summary>
        /// The primary key, which Id also reads and writes.
        /// </summary>
        public Guid HpExecuteId { get; set; }

        public byte[] HpExecuteTs { get; set; }

        public Guid HpExecuteUs { get; set; }

        public DateTime HpExecuteDt { get; set; }

        /// <summary>
        /// The foreign key for PhysicalHp. Besides direct assignment, it is written through the id
        /// setter in NavigationProperties.
        /// </summary>
        public Guid PhysicalHpId { get; set; }

        public Guid HolderHpId { get; set; }

        /// <summary>
        /// Keeps an empty Name as an empty string instead of turning it into null during
        /// data-annotation binding.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Name { get; set; }

        public eSubstituteWithCpsSessionStatus SubstituteWithCpsSessionStatus { get; set; }

        /// <summary>
        /// Not a column. It is filled by the navigation setter or InitWith, and it stays null until
        /// then.
        /// </summary>
        [Ignore]
        public Hp HolderHp { get; set; }


        [Ignore]
        public Hp PhysicalHp { get; set; }


        /// <summary>
        /// The setter is private, so only the constructor and InitWith can replace the set.
        /// </summary>
        [Ignore]
        public ICollection<Rdv> Rdvs { get; private set; }


        [Ignore]
        public ICollection<InvoiceItem> InvoiceItems { get; private set; }


        [Ignore]
        public ICollection<TreatmentCareAgreement> TreatmentCareAgreements { get; private set; }


        [Ignore]
        public ICollection<Planning> Plannings { get; private set; }


        [Ignore]
        public ICollection<Treatment> Treatments { get; private set; }


        [Ignore]
        public ICollection<Rdv> InvoicedRdvs { get; private set; }


        [Ignore]
        public ICollection<Replacement> Replacements { get; private set; }

        #endregion

        #region structuredEntity
        /// <summary>
        /// Gets the navigation collections.
        /// </summary>
        /// <value>
        /// The navigation collections.
        /// </value>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // Lists all seven collections in a fixed order, including both Rdv sets; the array
                // is rebuilt on every read.
                return new IEnumerable<IStructuredEntity>[] {
                                    Rdvs,
InvoiceItems,
TreatmentCareAgreements,
Plannings,
Treatments,
InvoicedRdvs,
Replacements};
            }
        }

        /// <summary>
        /// Gets the navigation properties.
        /// </summary>
        /// <value>
        /// The navigation properties.
        /// </value>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each entry bundles three actions: assign the related Hp, read it back, and write
                // its id into the matching foreign-key column.
                return new[] {
                                    new NavigationProperty(
                                        _entity => HolderHp = (Hp)_entity,
                                        () => HolderHp,
                                        _id => HolderHpId=_id
                                    ),
                                    new NavigationProperty(
                                        _entity => PhysicalHp = (Hp)_entity,
                                        () => PhysicalHp,
                                        _id => PhysicalHpId=_id
                                    ),
                                                                    };
            }
        }
        #endregion
    }
}
