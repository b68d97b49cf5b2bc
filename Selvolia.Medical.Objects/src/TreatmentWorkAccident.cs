/*
 * Stores a work-accident treatment record as a row of a SQLite table and keeps in-memory copies of
 * it in step. The four stamp columns back the base class's generic Id, TimeStampDatas, TimeStamp
 * and UserStamp overrides, so base code can read and write them without knowing the column names.
 * InitWith copies another instance into this one and reports whether anything changed, IsSame
 * compares two instances by nearly the same rules, and Merge combines a historical, an updated and
 * an edited copy field by field. Prescriptions, Invoices and Amo are marked [Ignore] and reach the
 * base only through NavigationCollections and NavigationProperties.
 */
using System.ComponentModel.DataAnnotations;
using SQLite;
using Selvolia.Data.Entity;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Selvolia.Medical.Objects
    {
    /// <summary>
    /// SQLite maps every property without [Ignore] to a column of this table, which gives the
    /// eleven stored properties declared further down.
    /// </summary>
    [Table("TreatmentWorkAccident")]
    public class TreatmentWorkAccident
        : AlbusAirMobileObject<TreatmentWorkAccident>
        {
        /// <summary>
        /// [Ignore] keeps SQLite from creating a second column for the value already held in
        /// TreatmentWorkAccidentId.
        /// </summary>
        [Ignore]
        public override Guid Id
            {
            get
                {
                return TreatmentWorkAccidentId;
                }
            set
                {
                TreatmentWorkAccidentId = value;
                }
            }

        /// <summary>
        /// Whatever the base class writes as timestamp bytes lands in the TreatmentWorkAccidentTs
        /// column.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
            {
            get
                {
                return TreatmentWorkAccidentTs;
                }
            set
                {
                TreatmentWorkAccidentTs = value;
                }
            }

        /// <summary>
        /// Redirects the base's timestamp to the TreatmentWorkAccidentDt column.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
            {
            get
                {
                return TreatmentWorkAccidentDt;
                }
            set
                {
                TreatmentWorkAccidentDt = value;
                }
            }

        /// <summary>
        /// Redirects the base's user stamp to the TreatmentWorkAccidentUs column.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
            {
            get
                {
                return TreatmentWorkAccidentUs;
                }
            set
                {
                TreatmentWorkAccidentUs = value;
                }
            }

        /// <summary>
        /// Has no setter, so every instance reports the same medical type.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
            {
            get
                {
                return eMedicalType.TreatmentWorkAccident;
                }
            }

        /// <summary>
        /// Constant for every instance of this type.
        /// </summary>
        [Ignore]
        public override Boolean ContainsHealthData
            {
            get
                {
                return (true);
                }
            }

        /// <summary>
        /// Strings start as empty strings rather than null, AccidentDate starts at a fixed date
        /// rather than DateTime's default, and both collections start empty, so a fresh instance
        /// exposes empty rather than null collections.
        /// </summary>
        public TreatmentWorkAccident()
            : base()
            {
            AmoCode                 = "";
            AccidentNumber          = "";
            AccidentDate            = new DateTime(1899, 12, 31);
            Prescriptions           = new HashSet<Prescription>();
            Invoices                = new HashSet<Invoice>();
            }

        /// <summary>
        /// Copies only the columns declared in this class; Prescriptions, Invoices and Amo keep the
        /// values set by this(), and the base InitWith is not called.
        /// </summary>
        public TreatmentWorkAccident(TreatmentWorkAccident _rhs)
            : this()
            {
            TreatmentWorkAccidentId                     = _rhs.TreatmentWorkAccidentId;
            // The reference is copied only when the null-ness or the contents differ, so an equal
            // array already held is kept; when copied, both instances share the same array object,
            // because arrays are reference types.
            if ((TreatmentWorkAccidentTs == null && _rhs.TreatmentWorkAccidentTs != null) ||
                (TreatmentWorkAccidentTs != null && _rhs.TreatmentWorkAccidentTs == null))
                {
                TreatmentWorkAccidentTs             = _rhs.TreatmentWorkAccidentTs;
                }
            else if (_rhs.TreatmentWorkAccidentTs != null && 
                     TreatmentWorkAccidentTs      != null &&
                     TreatmentWorkAccidentTs.SequenceEqual(_rhs.TreatmentWorkAccidentTs) == false)
                {
                TreatmentWorkAccidentTs             = _rhs.TreatmentWorkAccidentTs;
                }
            TreatmentWorkAccidentUs                     = _rhs.TreatmentWorkAccidentUs;
            TreatmentWorkAccidentDt                     = _rhs.TreatmentWorkAccidentDt;
            DeclarationSupportType                      = _rhs.DeclarationSupportType;
            AmoCode                                     = _rhs.AmoCode;
            AmoId                                       = _rhs.AmoId;
            AccidentDate                                = _rhs.AccidentDate;
            AccidentNumber                              = _rhs.AccidentNumber;
            AccidentCoveredByShipOwner                  = _rhs.AccidentCoveredByShipOwner;
            ADRiRightsSupportCode                       = _rhs.ADRiRightsSupportCode;
            }

        /// <summary>
        /// Returns true when any field it handles was overwritten; _includeMedicalProperties gates
        /// the identity and stamp columns, while the other columns are always synced.
        /// </summary>
        protected override Boolean InitWith(TreatmentWorkAccident _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
            {
            // Seeds the result with the base's answer, so a change reported by the base makes the
            // whole call return true.
            Boolean changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties == true)
                {
                if (TreatmentWorkAccidentId                     != _rhs.TreatmentWorkAccidentId             )
                    {
                    TreatmentWorkAccidentId                     = _rhs.TreatmentWorkAccidentId;
                    changed                                     = true;
                    }
                // A timestamp that differs is always copied, but it counts as a change only when
                // _includeTimeStampChanges is true; with false, a call that only moves the
                // timestamp returns false.
                if ((TreatmentWorkAccidentTs == null && _rhs.TreatmentWorkAccidentTs != null) ||
                    (TreatmentWorkAccidentTs != null && _rhs.TreatmentWorkAccidentTs == null))
                    {
                    TreatmentWorkAccidentTs                     = _rhs.TreatmentWorkAccidentTs;
                    changed                                    |= _includeTimeStampChanges;
                    }
                else if (_rhs.TreatmentWorkAccidentTs != null && 
                         TreatmentWorkAccidentTs      != null &&
                         TreatmentWorkAccidentTs.SequenceEqual(_rhs.TreatmentWorkAccidentTs) == false)
                    {
                    TreatmentWorkAccidentTs                     = _rhs.TreatmentWorkAccidentTs;
                    changed                                    |= _includeTimeStampChanges;
                    }
                // A Guid.Empty user stamp in _rhs never overwrites this one: with this value X and
                // _rhs empty, X is kept and nothing is reported.
                if (TreatmentWorkAccidentUs                     != _rhs.TreatmentWorkAccidentUs             &&
                    _rhs.TreatmentWorkAccidentUs                != Guid.Empty)
                    {
                    TreatmentWorkAccidentUs                     = _rhs.TreatmentWorkAccidentUs;
                    changed                                     = true;
                    }
                // Only the Millisecond component is removed before comparing: 10:15:30.120 and
                // 10:15:30.870 compare equal, so nothing is copied. Ticks below one millisecond
                // still take part, and on a real difference the full value, milliseconds included,
                // is copied.
                if (TreatmentWorkAccidentDt.AddMilliseconds(-TreatmentWorkAccidentDt.Millisecond) != 
                    _rhs.TreatmentWorkAccidentDt.AddMilliseconds(-_rhs.TreatmentWorkAccidentDt.Millisecond))
                    {
                    TreatmentWorkAccidentDt                     = _rhs.TreatmentWorkAccidentDt;
                    changed                                     = true;
                    }
                }
            if (DeclarationSupportType                          != _rhs.DeclarationSupportType              )
                {
                DeclarationSupportType                          = _rhs.DeclarationSupportType;
                changed                                         = true;
                }
            if (AmoCode                                         != _rhs.AmoCode                             )
                {
                AmoCode                                         = _rhs.AmoCode;
                changed                                         = true;
                }
            // The lifted != treats two nulls as equal and a null against any Guid as different.
            if (AmoId                                           != _rhs.AmoId                               ) // Nullable
                {
                AmoId                                           = _rhs.AmoId;
                changed                                         = true;
                }
            // Same millisecond-insensitive comparison as the stamp date above.
            if (AccidentDate.AddMilliseconds(-AccidentDate.Millisecond) !=
                _rhs.AccidentDate.AddMilliseconds(-_rhs.AccidentDate.Millisecond))
                {
                AccidentDate                                    = _rhs.AccidentDate;
                changed                                         = true;
                }
            if (AccidentNumber                                  != _rhs.AccidentNumber                      )
                {
                AccidentNumber                                  = _rhs.AccidentNumber;
                changed                                         = true;
                }
            if (AccidentCoveredByShipOwner                      != _rhs.AccidentCoveredByShipOwner          )
                {
                AccidentCoveredByShipOwner                      = _rhs.AccidentCoveredByShipOwner;
                changed                                         = true;
                }
            if (ADRiRightsSupportCode                           != _rhs.ADRiRightsSupportCode               )
                {
                ADRiRightsSupportCode                           = _rhs.ADRiRightsSupportCode;
                changed                                         = true;
                }
            // When requested, the navigation values are assigned and a change is reported even if
            // they were already equal. The collections are assigned by reference, so afterwards
            // this instance and _rhs share the same collection objects.
            if (_includeNavigationProperties == true) // We have to set all navigation properties, independent from any changes
                {
                changed                             = true;
                Prescriptions                       = _rhs.Prescriptions;
                Invoices                            = _rhs.Invoices;
                Amo                                 = _rhs.Amo;
                }
            return(changed);
            }
        /// <summary>
        /// Three-way merge per field: the edited value wins only when it differs from the
        /// historical one and the updated value still equals the historical one; in every other
        /// case the updated value wins. Example: historical "A", edited "B", updated "A" gives "B";
        /// with updated "C" it gives "C".
        /// </summary>
        protected override void Merge(TreatmentWorkAccident _historycalEntity, TreatmentWorkAccident _updatedEntity, TreatmentWorkAccident _editedEntity)
            {
            // The base merges its own state first; the stamp and identity columns of this class
            // are not touched in this method.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // When both sides changed the field, the updated value takes precedence over the
            // edited one.
            if (_historycalEntity.DeclarationSupportType        != _editedEntity.DeclarationSupportType)
                {
                if (_historycalEntity.DeclarationSupportType    == _updatedEntity.DeclarationSupportType)
                    DeclarationSupportType                      = _editedEntity.DeclarationSupportType;
                else
                    DeclarationSupportType                      = _updatedEntity.DeclarationSupportType;
                }
            else
                DeclarationSupportType                          = _updatedEntity.DeclarationSupportType;

            if (_historycalEntity.AmoCode != _editedEntity.AmoCode)
                {
                if (_historycalEntity.AmoCode == _updatedEntity.AmoCode)
                    AmoCode = _editedEntity.AmoCode;
                else
                    AmoCode = _updatedEntity.AmoCode;
                }
            else
                AmoCode = _updatedEntity.AmoCode;

            if (_historycalEntity.AmoId != _editedEntity.AmoId)
                {
                if (_historycalEntity.AmoId == _updatedEntity.AmoId)
                    AmoId = _editedEntity.AmoId;
                else
                    AmoId = _updatedEntity.AmoId;
                }
            else
                AmoId = _updatedEntity.AmoId;

            // Compared at full precision here, unlike in InitWith and IsSame, so an edit that only
            // moves the milliseconds counts as a change.
            if (_historycalEntity.AccidentDate != _editedEntity.AccidentDate)
                {
                if (_historycalEntity.AccidentDate == _updatedEntity.AccidentDate)
                    AccidentDate = _editedEntity.AccidentDate;
                else
                    AccidentDate = _updatedEntity.AccidentDate;
                }
            else
                AccidentDate = _updatedEntity.AccidentDate;

            if (_historycalEntity.AccidentNumber != _editedEntity.AccidentNumber)
                {
                if (_historycalEntity.AccidentNumber == _updatedEntity.AccidentNumber)
                    AccidentNumber = _editedEntity.AccidentNumber;
                else
                    AccidentNumber = _updatedEntity.AccidentNumber;
                }
            else
                AccidentNumber = _updatedEntity.AccidentNumber;

            if (_historycalEntity.AccidentCoveredByShipOwner != _editedEntity.AccidentCoveredByShipOwner)
                {
                if (_historycalEntity.AccidentCoveredByShipOwner == _updatedEntity.AccidentCoveredByShipOwner)
                    AccidentCoveredByShipOwner = _editedEntity.AccidentCoveredByShipOwner;
                else
                    AccidentCoveredByShipOwner = _updatedEntity.AccidentCoveredByShipOwner;
                }
            else
                AccidentCoveredByShipOwner = _updatedEntity.AccidentCoveredByShipOwner;

            if (_historycalEntity.ADRiRightsSupportCode != _editedEntity.ADRiRightsSupportCode)
                {
                if (_historycalEntity.ADRiRightsSupportCode == _updatedEntity.ADRiRightsSupportCode)
                    ADRiRightsSupportCode = _editedEntity.ADRiRightsSupportCode;
                else
                    ADRiRightsSupportCode = _updatedEntity.ADRiRightsSupportCode;
                }
            else
                ADRiRightsSupportCode = _updatedEntity.ADRiRightsSupportCode;
            }
        /// <summary>
        /// Stops at the first difference and returns false; the navigation properties are not
        /// compared.
        /// </summary>
        public override Boolean IsSame(TreatmentWorkAccident _rhs, Boolean _includeMedicalProperties)
            {
            // A difference found by the base ends the check before any field of this class is
            // examined.
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return(false);
            if (_includeMedicalProperties == true)
                {
                if (TreatmentWorkAccidentId                     != _rhs.TreatmentWorkAccidentId                         )
                    return(false);
                // Two null timestamps count as the same; two arrays are compared byte by byte, not
                // by reference.
                if ((TreatmentWorkAccidentTs == null && _rhs.TreatmentWorkAccidentTs != null) ||
                    (TreatmentWorkAccidentTs != null && _rhs.TreatmentWorkAccidentTs == null) ||
                    (TreatmentWorkAccidentTs != null && _rhs.TreatmentWorkAccidentTs != null && 
                     TreatmentWorkAccidentTs.SequenceEqual(_rhs.TreatmentWorkAccidentTs) == false))
                    return(false);
                // Unlike InitWith, an empty user stamp on one side counts as a difference here, so
                // after InitWith has skipped an empty stamp, IsSame can still return false.
                if (TreatmentWorkAccidentUs                     != _rhs.TreatmentWorkAccidentUs                         )
                    return(false);
                // Same millisecond-insensitive comparison as in InitWith.
                if (TreatmentWorkAccidentDt.AddMilliseconds(-TreatmentWorkAccidentDt.Millisecond) !=
                    _rhs.TreatmentWorkAccidentDt.AddMilliseconds(-_rhs.TreatmentWorkAccidentDt.Millisecond))
                    return(false);
                }
            // These columns are compared whatever _includeMedicalProperties says; the order only
            // decides which difference is found first.
            if (DeclarationSupportType                          != _rhs.DeclarationSupportType                          )
                return (false);
            else if (AmoCode                                    != _rhs.AmoCode                                         )
                return (false);
            else if (AmoId                                      != _rhs.AmoId                                           ) // Nullable
                return (false);
            else if (AccidentDate.AddMilliseconds(-AccidentDate.Millisecond) !=
                     _rhs.AccidentDate.AddMilliseconds(-_rhs.AccidentDate.Millisecond))
                return(false);
            else if (AccidentNumber                             != _rhs.AccidentNumber                                  )
                return (false);
            else if (AccidentCoveredByShipOwner                 != _rhs.AccidentCoveredByShipOwner                      )
                return (false);
            else if (ADRiRightsSupportCode                      != _rhs.ADRiRightsSupportCode                           )
                return (false);
            else
                return(true);
            }
        /// <summary>
        /// Identity column; the Id override reads and writes it.
        /// </summary>
        public Guid TreatmentWorkAccidentId { get; set; }
        /// <summary>
        /// Compared by contents everywhere in this class.
        /// </summary>
        public Byte[] TreatmentWorkAccidentTs { get; set; }
        public Guid TreatmentWorkAccidentUs { get; set; }
        public DateTime TreatmentWorkAccidentDt { get; set; }

        public eWorkAccidentSupportType DeclarationSupportType { get; set; }
        /// <summary>
        /// Keeps an empty string as empty instead of null when bound by DataAnnotations-aware code,
        /// matching the empty default set in the constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmoCode { get; set; }
        /// <summary>
        /// Identifier column paired with the Amo reference; the id callback in NavigationProperties
        /// writes it.
        /// </summary>
        public Guid? AmoId { get; set; }

        /// <summary>
        /// Compared without its Millisecond component in InitWith and IsSame, but at full precision
        /// in Merge.
        /// </summary>
        public DateTime AccidentDate { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AccidentNumber { get; set; }
        public Boolean AccidentCoveredByShipOwner { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ADRiRightsSupportCode { get; set; }

        /// <summary>
        /// The private setter means only the constructor and InitWith replace this collection.
        /// </summary>
        [Ignore]
        public ICollection<Prescription> Prescriptions { get; private set; }
        [Ignore]
        public ICollection<Invoice> Invoices { get; private set; }

        /// <summary>
        /// Held in memory only; AmoId is the stored column for this reference.
        /// </summary>
        [Ignore]
        public Amo Amo { get; set; }
        #region EntityFramework
        /// <summary>
        /// Builds a new array on each read so the base can walk both child collections as
        /// IStructuredEntity sequences; this relies on covariance of IEnumerable, which requires
        /// Prescription and Invoice to be reference types that implement IStructuredEntity.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
            {
            get
                {
                return 
                    (new IEnumerable<IStructuredEntity>[] 
                        {
                        Prescriptions,
                        Invoices
                        }
                    );
                }
            }
        /// <summary>
        /// Builds one new entry on each read: the first callback casts the entity to Amo, which
        /// throws InvalidCastException for any other type, the second reads Amo, and the third
        /// writes AmoId.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
            {
            get
                {
                return
                (new NavigationProperty[]
                    {
                    new NavigationProperty( e => Amo = (Amo) e
                                          , ()  => Amo
                                          , id  => { AmoId = id; }
                                          )
                    }
                );
                }
            }
        #endregion EntityFramework
        }
    }
