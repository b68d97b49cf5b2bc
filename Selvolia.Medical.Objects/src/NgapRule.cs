/*
 * Defines one rule row stored in the SQLite table NgapRule, along with the copy, change-tracking,
 * three-way merge and equality operations that its generic base class exposes. The copy
 * constructor, InitWith, Merge and IsSame each walk the same list of fields, so a new column has
 * to be added to all four and to the property block near the end. InitWith copies differing values
 * from another instance and reports whether anything changed. Merge reconciles a historical, an
 * updated and an edited instance field by field, and IsSame compares two instances without
 * modifying either. The identity and stamp columns are only touched by InitWith and IsSame when
 * medical properties are included, and the Ngap reference is linked through NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using Selvolia.Data.Entity;

using SQLite;


namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Représente une ligne de tarification issue d'une contrainte de facturation d'un acte.
    /// </summary>
    [Table( "NgapRule" )]
    public class NgapRule :
        AlbusAirMobileObject< NgapRule >
    {
        /// <summary>
        /// These overrides are views over this class's own columns. Writing Id, TimeStampDatas,
        /// TimeStamp or UserStamp through the base type therefore changes NgapRuleId, NgapRuleTs,
        /// NgapRuleDt or NgapRuleUs directly, and there is no second copy to keep in sync.
        /// </summary>
        public override Guid        Id          { get { return NgapRuleId; } set { NgapRuleId = value; } }
        public override byte[]      TimeStampDatas { get { return NgapRuleTs; } set { NgapRuleTs = value; } }
        public override DateTime    TimeStamp   { get { return NgapRuleDt; } set { NgapRuleDt = value; } }
        public override Guid        UserStamp   { get { return NgapRuleUs; } set { NgapRuleUs = value; } }

        public override eMedicalType MedicalType 
        { 
            // A fixed constant, independent of the instance's contents.
            get { return eMedicalType.NgapRule; }
        }

        /// <summary>
        /// Pas de données médicales personnellement identifiables contenues.
        /// </summary>
        public override bool ContainsHealthData 
        { 
            // Returns false for every instance, whatever its field values are.
            get { return false; }
        }

        /// <summary>
        /// The SQLite Ignore attribute keeps this property out of the table mapping, so a row read
        /// back from the table leaves it null. It still takes part in the copy constructor,
        /// InitWith, Merge and IsSame, so two instances that differ only in SinglePrice are not the
        /// same.
        /// </summary>
        [Ignore]
        public decimal?     SinglePrice { get; set; }


        /// <summary>
        /// Sets the defaults that the copy constructor relies on, because it chains to this
        /// constructor before overwriting fields.
        /// </summary>
        public NgapRule()
            : base()
        {
            // Designation and AllowanceCodeList start as empty strings, while BodyPart, Notes and
            // IfdCode start as null. The string comparisons below treat "" and null as different
            // values, so a fresh instance compared with a row holding null there reports a change.
            Designation   = "";
            AllowanceCodeList = "";
            // StartApplicationDate gets a fixed explicit date instead of the DateTime default.
            // EndApplicationDate is left null.
            StartApplicationDate = new DateTime( 1899, 12, 31 );
        }

        /// <summary>
        /// Runs the parameterless constructor first, then overwrites every field declared in this
        /// class from _rhs. The Ngap reference is not copied, so the copy carries NgapId but has a
        /// null Ngap until it is linked again.
        /// </summary>
        public NgapRule( NgapRule _rhs )
            : this()
        {
            NgapRuleId              = _rhs.NgapRuleId;
            // The source timestamp is assigned only when exactly one side is null or the bytes
            // differ. The array reference is shared rather than cloned, so changing its bytes
            // afterwards affects both instances.
            if(     (NgapRuleTs == null && _rhs.NgapRuleTs != null)
                ||  (NgapRuleTs != null && _rhs.NgapRuleTs == null) )
            {
                 NgapRuleTs         = _rhs.NgapRuleTs;
            }
            else if(    _rhs.NgapRuleTs != null
                    &&  NgapRuleTs  != null
                    && !NgapRuleTs.SequenceEqual( _rhs.NgapRuleTs ) )
            {
                 NgapRuleTs         = _rhs.NgapRuleTs;
            }
            // The user stamp and date stamp are copied unconditionally here. This differs from
            // InitWith, where an empty source user stamp is skipped.
            NgapRuleUs              = _rhs.NgapRuleUs;
            NgapRuleDt              = _rhs.NgapRuleDt;
            StartApplicationDate    = _rhs.StartApplicationDate;
            EndApplicationDate      = _rhs.EndApplicationDate;
            NgapId                  = _rhs.NgapId;
            Designation             = _rhs.Designation;
            BodyPart                = _rhs.BodyPart;
            Quantity                = _rhs.Quantity;
            AllowanceCodeList       = _rhs.AllowanceCodeList;
            Coefficient             = _rhs.Coefficient;
            ExtraCare               = _rhs.ExtraCare;
            AgreementRequired       = _rhs.AgreementRequired;
            Notes                   = _rhs.Notes;
            DefaultRatio            = _rhs.DefaultRatio;
            AmoSupportedActCount     = _rhs.AmoSupportedActCount;
            AmoSupportedDurationCount= _rhs.AmoSupportedDurationCount;
            AmoSupportedDurationType = _rhs.AmoSupportedDurationType;
            AddMauAllowance         = _rhs.AddMauAllowance;
            AddMciAllowance         = _rhs.AddMciAllowance;
            NightIncreaseForbidden  = _rhs.NightIncreaseForbidden;
            PublicHolidayIncreaseForbidden = _rhs.PublicHolidayIncreaseForbidden;
            TravelAllowanceForbidden    = _rhs.TravelAllowanceForbidden;
            IfdCode                 = _rhs.IfdCode;
            GroupTreatmentAllowed   = _rhs.GroupTreatmentAllowed;
            ParallelTreatmentForbidden = _rhs.ParallelTreatmentForbidden;
            ActivationState         = _rhs.ActivationState;
            SinglePrice             = _rhs.SinglePrice;
        }

        /// <summary>
        /// Starts from the base class result, then copies each field of _rhs that differs and sets
        /// hasChanged. The return value is true if the base reported a change, if any compared
        /// field differed, or whenever _includeNavigationProperties is set. Fields that are already
        /// equal are not reassigned.
        /// </summary>
        protected override bool InitWith(   NgapRule    _rhs,
                                            bool        _includeNavigationProperties,
                                            bool        _includeMedicalProperties,
                                            bool        _includeTimeStampChanges )
        {
            var hasChanged  = base.InitWith( _rhs,
                                             _includeNavigationProperties,
                                             _includeMedicalProperties,
                                             _includeTimeStampChanges );
            // Identity and stamp columns are only considered when _includeMedicalProperties is
            // true. All the descriptive fields after this block are always compared and copied.
            if( _includeMedicalProperties )
            {
                if( NgapRuleId != _rhs.NgapRuleId )
                {
                    NgapRuleId      = _rhs.NgapRuleId;
                    hasChanged      = true;
                }
                // Timestamps are compared by content with SequenceEqual, not by reference. The new
                // bytes are always taken when they differ, but this only counts as a change when
                // _includeTimeStampChanges is true. For example, a source that differs only in its
                // timestamp bytes is adopted, yet the method returns false if that flag and the
                // base result are both false.
                if(     (NgapRuleTs == null && _rhs.NgapRuleTs != null)
                    ||  (NgapRuleTs != null && _rhs.NgapRuleTs == null) )
                {
                     NgapRuleTs     = _rhs.NgapRuleTs;
                     hasChanged    |= _includeTimeStampChanges;
                }
                else if(    _rhs.NgapRuleTs != null
                        &&  NgapRuleTs  != null
                        && !NgapRuleTs.SequenceEqual( _rhs.NgapRuleTs ) )
                {
                     NgapRuleTs     = _rhs.NgapRuleTs;
                     hasChanged    |= _includeTimeStampChanges;
                }
                // A Guid.Empty user stamp in the source never overwrites the current one. For
                // example, a current stamp A with a source of Guid.Empty leaves A in place and
                // does not set hasChanged.
                if(     NgapRuleUs != _rhs.NgapRuleUs
                    &&  _rhs.NgapRuleUs != Guid.Empty )
                {
                     NgapRuleUs     = _rhs.NgapRuleUs;
                     hasChanged     = true;
                }
                // Both sides drop their millisecond component before comparing. For example,
                // 10:15:30.120 and 10:15:30.870 both become 10:15:30.000, so they count as equal
                // and the target keeps its own value. By contrast, 10:15:31.000 and 10:15:30.999
                // differ. Ticks finer than one millisecond are not removed and still count.
                if( NgapRuleDt.AddMilliseconds( -NgapRuleDt.Millisecond )
                 != _rhs.NgapRuleDt.AddMilliseconds( -_rhs.NgapRuleDt.Millisecond ) )
                {
                    NgapRuleDt      = _rhs.NgapRuleDt;
                    hasChanged      = true;
                }
            }
            // Uses the same millisecond-insensitive comparison for the start date. When the dates
            // differ, the full source value, milliseconds included, is copied.
            if( StartApplicationDate.AddMilliseconds( -StartApplicationDate.Millisecond )
             != _rhs.StartApplicationDate.AddMilliseconds( -_rhs.StartApplicationDate.Millisecond ) )
            {
                StartApplicationDate = _rhs.StartApplicationDate;
                hasChanged      = true;
            }
            // Each side is trimmed only when it has a value. Two nulls compare as equal through
            // the lifted != operator, while null against any date is a difference.
            if( (EndApplicationDate.HasValue ? (EndApplicationDate.Value.AddMilliseconds( -(EndApplicationDate.Value.Millisecond) )) : (DateTime?)null)
             != (_rhs.EndApplicationDate.HasValue ? (_rhs.EndApplicationDate.Value.AddMilliseconds( -(_rhs.EndApplicationDate.Value.Millisecond) )) : (DateTime?)null) )
            {
                EndApplicationDate = _rhs.EndApplicationDate;
                hasChanged      = true;
            }
            // The remaining fields use plain != comparisons. For nullable types, null equals null
            // and null against a value differs. Strings compare by ordinal content, so "" against
            // null is a change.
            if( NgapId != _rhs.NgapId )
            {
                NgapId          = _rhs.NgapId;
                hasChanged      = true;
            }
            if( Designation != _rhs.Designation )
            {
                Designation     = _rhs.Designation;
                hasChanged      = true;
            }
            if( BodyPart != _rhs.BodyPart )
            {
                BodyPart        = _rhs.BodyPart;
                hasChanged      = true;
            }
            if( Quantity != _rhs.Quantity )
            {
                Quantity        = _rhs.Quantity;
                hasChanged      = true;
            }
            if( AllowanceCodeList != _rhs.AllowanceCodeList )
            {
                AllowanceCodeList = _rhs.AllowanceCodeList;
                hasChanged      = true;
            }
            // Decimal equality ignores scale, so 1.0m and 1.00m are equal. A change that affects
            // only the trailing zeros is therefore neither copied nor reported.
            if( Coefficient != _rhs.Coefficient )
            {
                Coefficient     = _rhs.Coefficient;
                hasChanged      = true;
            }
            if( ExtraCare != _rhs.ExtraCare )
            {
                ExtraCare       = _rhs.ExtraCare;
                hasChanged      = true;
            }
            if( AgreementRequired != _rhs.AgreementRequired )
            {
                AgreementRequired = _rhs.AgreementRequired;
                hasChanged      = true;
            }
            if( Notes != _rhs.Notes )
            {
                Notes           = _rhs.Notes;
                hasChanged      = true;
            }
            if( DefaultRatio != _rhs.DefaultRatio )
            {
                DefaultRatio    = _rhs.DefaultRatio;
                hasChanged      = true;
            }
            if( AmoSupportedActCount != _rhs.AmoSupportedActCount )
            {
                AmoSupportedActCount= _rhs.AmoSupportedActCount;
                hasChanged          = true;
            }
            if( AmoSupportedDurationCount != _rhs.AmoSupportedDurationCount )
            {
                AmoSupportedDurationCount= _rhs.AmoSupportedDurationCount;
                hasChanged          = true;
            }
            if( AmoSupportedDurationType != _rhs.AmoSupportedDurationType )
            {
                AmoSupportedDurationType = _rhs.AmoSupportedDurationType;
                hasChanged          = true;
            }
            if( AddMauAllowance != _rhs.AddMauAllowance )
            {
                AddMauAllowance    = _rhs.AddMauAllowance;
                hasChanged          = true;
            }
            if( AddMciAllowance != _rhs.AddMciAllowance )
            {
                AddMciAllowance    = _rhs.AddMciAllowance;
                hasChanged          = true;
            }
            if( NightIncreaseForbidden != _rhs.NightIncreaseForbidden )
            {
                NightIncreaseForbidden    = _rhs.NightIncreaseForbidden;
                hasChanged          = true;
            }
            if( PublicHolidayIncreaseForbidden != _rhs.PublicHolidayIncreaseForbidden )
            {
                PublicHolidayIncreaseForbidden    = _rhs.PublicHolidayIncreaseForbidden;
                hasChanged          = true;
            }
            if( TravelAllowanceForbidden != _rhs.TravelAllowanceForbidden )
            {
                TravelAllowanceForbidden    = _rhs.TravelAllowanceForbidden;
                hasChanged          = true;
            }
            if( IfdCode != _rhs.IfdCode )
            {
                IfdCode             = _rhs.IfdCode;
                hasChanged          = true;
            }
            if( GroupTreatmentAllowed != _rhs.GroupTreatmentAllowed )
            {
                GroupTreatmentAllowed    = _rhs.GroupTreatmentAllowed;
                hasChanged          = true;
            }
            if( ParallelTreatmentForbidden != _rhs.ParallelTreatmentForbidden )
            {
                ParallelTreatmentForbidden    = _rhs.ParallelTreatmentForbidden;
                hasChanged          = true;
            }
            // Compares the enum by its underlying value.
            if( ActivationState != _rhs.ActivationState )
            {
                ActivationState    = _rhs.ActivationState;
                hasChanged          = true;
            }
            // The unstored SinglePrice is synchronised like the columns above it.
            if( SinglePrice != _rhs.SinglePrice )
            {
                SinglePrice    = _rhs.SinglePrice;
                hasChanged          = true;
            }
            // When navigation properties are requested, the Ngap reference is copied and a change
            // is reported even if both sides already point to the same object. NgapId has already
            // been handled above on its own.
            if( _includeNavigationProperties )
            {
                hasChanged          = true;
                Ngap                = _rhs.Ngap;
            }
            return hasChanged;
        }

        /// <summary>
        /// Performs a three-way merge into this instance after the base merge. For each field, if
        /// the edited value equals the historical one, the updated value is taken. Otherwise the
        /// edited value is taken only when the updated value still equals the historical one. When
        /// both sides changed, the updated value wins. Identity, stamps and the Ngap reference are
        /// not handled here.
        /// </summary>
        protected override void Merge(  NgapRule    _historycalEntity,
                                        NgapRule    _updatedEntity,
                                        NgapRule    _editedEntity )
        {
            base.Merge( _historycalEntity,
                        _updatedEntity,
                        _editedEntity );
            // Worked example with Quantity: historical 2, updated 2, edited 4 gives 4. Historical
            // 2, updated 3, edited 4 gives 3. Historical 2, updated 3, edited 2 gives 3. Dates
            // here are compared exactly, milliseconds included, unlike in InitWith and IsSame.
            if( _historycalEntity.StartApplicationDate != _editedEntity.StartApplicationDate  )
            {
                // This is the only branch where the edited value can survive, and only when the
                // updated instance left the field untouched.
                StartApplicationDate    = _historycalEntity.StartApplicationDate == _updatedEntity.StartApplicationDate
                                          ? _editedEntity.StartApplicationDate : _updatedEntity.StartApplicationDate;
            }
            else
            {
                // The edited instance did not touch this field, so the updated value is taken
                // unconditionally, even when it also equals the historical value.
                StartApplicationDate    = _updatedEntity.StartApplicationDate;
            }
            // The nullable end date follows the same rule. Null equals null, and null against a
            // date counts as a change.
            if( _historycalEntity.EndApplicationDate != _editedEntity.EndApplicationDate  )
            {
                EndApplicationDate      = _historycalEntity.EndApplicationDate == _updatedEntity.EndApplicationDate
                                          ? _editedEntity.EndApplicationDate : _updatedEntity.EndApplicationDate;
            }
            else
            {
                EndApplicationDate      = _updatedEntity.EndApplicationDate;
            }
            // The same pattern repeats for every field below. To add a field, copy one of these
            // blocks so the merge rule stays the same everywhere.
            if( _historycalEntity.NgapId != _editedEntity.NgapId  )
            {
                NgapId      = _historycalEntity.NgapId == _updatedEntity.NgapId
                              ? _editedEntity.NgapId : _updatedEntity.NgapId;
            }
            else
            {
                NgapId      = _updatedEntity.NgapId;
            }
            if( _historycalEntity.Designation != _editedEntity.Designation  )
            {
                Designation      = _historycalEntity.Designation == _updatedEntity.Designation
                                   ? _editedEntity.Designation : _updatedEntity.Designation;
            }
            else
            {
                Designation      = _updatedEntity.Designation;
            }
            if( _historycalEntity.BodyPart != _editedEntity.BodyPart  )
            {
                BodyPart      = _historycalEntity.BodyPart == _updatedEntity.BodyPart
                                ? _editedEntity.BodyPart : _updatedEntity.BodyPart;
            }
            else
            {
                BodyPart      = _updatedEntity.BodyPart;
            }
            if( _historycalEntity.Quantity != _editedEntity.Quantity )
            {
                Quantity      = _historycalEntity.Quantity == _updatedEntity.Quantity
                                ? _editedEntity.Quantity : _updatedEntity.Quantity;
            }
            else
            {
                Quantity      = _updatedEntity.Quantity;
            }
            if( _historycalEntity.AllowanceCodeList != _editedEntity.AllowanceCodeList  )
            {
                AllowanceCodeList = _historycalEntity.AllowanceCodeList == _updatedEntity.AllowanceCodeList
                                    ? _editedEntity.AllowanceCodeList : _updatedEntity.AllowanceCodeList;
            }
            else
            {
                AllowanceCodeList = _updatedEntity.AllowanceCodeList;
            }
            // The decimal comparison ignores scale, so 5.0m against 5.00m is treated as unchanged
            // and the updated value is taken.
            if( _historycalEntity.Coefficient != _editedEntity.Coefficient  )
            {
                Coefficient   = _historycalEntity.Coefficient == _updatedEntity.Coefficient
                                ? _editedEntity.Coefficient : _updatedEntity.Coefficient;
            }
            else
            {
                Coefficient   = _updatedEntity.Coefficient;
            }
            if( _historycalEntity.ExtraCare != _editedEntity.ExtraCare  )
            {
                ExtraCare   = _historycalEntity.ExtraCare == _updatedEntity.ExtraCare
                                ? _editedEntity.ExtraCare : _updatedEntity.ExtraCare;
            }
            else
            {
                ExtraCare   = _updatedEntity.ExtraCare;
            }
            if( _historycalEntity.AgreementRequired != _editedEntity.AgreementRequired  )
            {
                AgreementRequired   = _historycalEntity.AgreementRequired == _updatedEntity.AgreementRequired
                                ? _editedEntity.AgreementRequired : _updatedEntity.AgreementRequired;
            }
            else
            {
                AgreementRequired   = _updatedEntity.AgreementRequired;
            }
            if( _historycalEntity.Notes != _editedEntity.Notes  )
            {
                Notes       = _historycalEntity.Notes == _updatedEntity.Notes
                              ? _editedEntity.Notes : _updatedEntity.Notes;
            }
            else
            {
                Notes       = _updatedEntity.Notes;
            }
            if( _historycalEntity.DefaultRatio != _editedEntity.DefaultRatio )
            {
                DefaultRatio   = _historycalEntity.DefaultRatio == _updatedEntity.DefaultRatio
                                 ? _editedEntity.DefaultRatio : _updatedEntity.DefaultRatio;
            }
            else
            {
                DefaultRatio   = _updatedEntity.DefaultRatio;
            }
            if( _historycalEntity.AmoSupportedActCount != _editedEntity.AmoSupportedActCount )
            {
                AmoSupportedActCount = _historycalEntity.AmoSupportedActCount == _updatedEntity.AmoSupportedActCount
                                       ? _editedEntity.AmoSupportedActCount : _updatedEntity.AmoSupportedActCount;
            }
            else
            {
                AmoSupportedActCount = _updatedEntity.AmoSupportedActCount;
            }
            if( _historycalEntity.AmoSupportedDurationCount != _editedEntity.AmoSupportedDurationCount )
            {
                AmoSupportedDurationCount = _historycalEntity.AmoSupportedDurationCount == _updatedEntity.AmoSupportedDurationCount
                                            ? _editedEntity.AmoSupportedDurationCount : _updatedEntity.AmoSupportedDurationCount;
            }
            else
            {
                AmoSupportedDurationCount = _updatedEntity.AmoSupportedDurationCount;
            }
            if( _historycalEntity.AmoSupportedDurationType != _editedEntity.AmoSupportedDurationType )
            {
                AmoSupportedDurationType = _historycalEntity.AmoSupportedDurationType == _updatedEntity.AmoSupportedDurationType
                                           ? _editedEntity.AmoSupportedDurationType : _updatedEntity.AmoSupportedDurationType;
            }
            else
            {
                AmoSupportedDurationType = _updatedEntity.AmoSupportedDurationType;
            }
            if( _historycalEntity.AddMauAllowance != _editedEntity.AddMauAllowance  )
            {
                AddMauAllowance   = _historycalEntity.AddMauAllowance == _updatedEntity.AddMauAllowance
                                ? _editedEntity.AddMauAllowance : _updatedEntity.AddMauAllowance;
            }
            else
            {
                AddMauAllowance   = _updatedEntity.AddMauAllowance;
            }
            if( _historycalEntity.AddMciAllowance != _editedEntity.AddMciAllowance  )
            {
                AddMciAllowance   = _historycalEntity.AddMciAllowance == _updatedEntity.AddMciAllowance
                                ? _editedEntity.AddMciAllowance : _updatedEntity.AddMciAllowance;
            }
            else
            {
                AddMciAllowance   = _updatedEntity.AddMciAllowance;
            }
            if( _historycalEntity.NightIncreaseForbidden != _editedEntity.NightIncreaseForbidden  )
            {
                NightIncreaseForbidden   = _historycalEntity.NightIncreaseForbidden == _updatedEntity.NightIncreaseForbidden
                                ? _editedEntity.NightIncreaseForbidden : _updatedEntity.NightIncreaseForbidden;
            }
            else
            {
                NightIncreaseForbidden   = _updatedEntity.NightIncreaseForbidden;
            }
            if( _historycalEntity.PublicHolidayIncreaseForbidden != _editedEntity.PublicHolidayIncreaseForbidden  )
            {
                PublicHolidayIncreaseForbidden   = _historycalEntity.PublicHolidayIncreaseForbidden == _updatedEntity.PublicHolidayIncreaseForbidden
                                ? _editedEntity.PublicHolidayIncreaseForbidden : _updatedEntity.PublicHolidayIncreaseForbidden;
            }
            else
            {
                PublicHolidayIncreaseForbidden   = _updatedEntity.PublicHolidayIncreaseForbidden;
            }
            if( _historycalEntity.TravelAllowanceForbidden != _editedEntity.TravelAllowanceForbidden  )
            {
                TravelAllowanceForbidden   = _historycalEntity.TravelAllowanceForbidden == _updatedEntity.TravelAllowanceForbidden
                                ? _editedEntity.TravelAllowanceForbidden : _updatedEntity.TravelAllowanceForbidden;
            }
            else
            {
                TravelAllowanceForbidden   = _updatedEntity.TravelAllowanceForbidden;
            }
            if( _historycalEntity.IfdCode != _editedEntity.IfdCode  )
            {
                IfdCode       = _historycalEntity.IfdCode == _updatedEntity.IfdCode
                                ? _editedEntity.IfdCode : _updatedEntity.IfdCode;
            }
            else
            {
                IfdCode       = _updatedEntity.IfdCode;
            }
            if( _historycalEntity.GroupTreatmentAllowed != _editedEntity.GroupTreatmentAllowed  )
            {
                GroupTreatmentAllowed   = _historycalEntity.GroupTreatmentAllowed == _updatedEntity.GroupTreatmentAllowed
                                          ? _editedEntity.GroupTreatmentAllowed : _updatedEntity.GroupTreatmentAllowed;
            }
            else
            {
                GroupTreatmentAllowed   = _updatedEntity.GroupTreatmentAllowed;
            }
            if( _historycalEntity.ParallelTreatmentForbidden != _editedEntity.ParallelTreatmentForbidden  )
            {
                ParallelTreatmentForbidden   = _historycalEntity.ParallelTreatmentForbidden == _updatedEntity.ParallelTreatmentForbidden
                                               ? _editedEntity.ParallelTreatmentForbidden : _updatedEntity.ParallelTreatmentForbidden;
            }
            else
            {
                ParallelTreatmentForbidden   = _updatedEntity.ParallelTreatmentForbidden;
            }
            if( _historycalEntity.ActivationState != _editedEntity.ActivationState  )
            {
                ActivationState   = _historycalEntity.ActivationState == _updatedEntity.ActivationState
                                    ? _editedEntity.ActivationState : _updatedEntity.ActivationState;
            }
            else
            {
                ActivationState   = _updatedEntity.ActivationState;
            }
            // SinglePrice is merged even though it is not stored, so a value set on the edited
            // instance survives only under the rule above.
            if( _historycalEntity.SinglePrice != _editedEntity.SinglePrice  )
            {
                SinglePrice   = _historycalEntity.SinglePrice == _updatedEntity.SinglePrice
                                    ? _editedEntity.SinglePrice : _updatedEntity.SinglePrice;
            }
            else
            {
                SinglePrice   = _updatedEntity.SinglePrice;
            }
        }


        /// <summary>
        /// Read-only comparison that returns false at the first difference, checking the base class
        /// first. Stamps and identity are compared only when _includeMedicalProperties is true. The
        /// Ngap reference itself is never compared, only NgapId.
        /// </summary>
        public override bool IsSame(    NgapRule        _rhs,
                                        bool            _includeMedicalProperties )
        {
            if( !base.IsSame( _rhs, _includeMedicalProperties ) )
            {
                return false;
            }
            if( _includeMedicalProperties )
            {
                if( NgapRuleId != _rhs.NgapRuleId )
                {
                    return false;
                }
                // Two null timestamps are equal, while one null timestamp makes the instances
                // differ. When both timestamps are present, they are compared byte by byte.
                if(     (NgapRuleTs == null && _rhs.NgapRuleTs != null)
                    ||  (NgapRuleTs != null && _rhs.NgapRuleTs == null) )
                {
                    return false;
                }
                if(     _rhs.NgapRuleTs != null
                    &&  NgapRuleTs  != null
                    && !NgapRuleTs.SequenceEqual( _rhs.NgapRuleTs ) )
                {
                    return false;
                }
                // Strict comparison. Unlike InitWith, a Guid.Empty user stamp on _rhs still counts
                // as a difference here.
                if( NgapRuleUs != _rhs.NgapRuleUs )
                {
                    return false;
                }
                // The date stamp ignores the millisecond component, matching InitWith. For
                // example, 08:00:00.100 and 08:00:00.900 are the same.
                if( NgapRuleDt.AddMilliseconds( -NgapRuleDt.Millisecond )
                 != _rhs.NgapRuleDt.AddMilliseconds( -_rhs.NgapRuleDt.Millisecond ) )
                {
                    return false;
                }
            }
            // Application dates use the same millisecond-trimmed comparison as InitWith, so an
            // instance that InitWith left unchanged also passes here.
            if( StartApplicationDate.AddMilliseconds( -StartApplicationDate.Millisecond )
             != _rhs.StartApplicationDate.AddMilliseconds( -_rhs.StartApplicationDate.Millisecond ) )
            {
                return false;
            }
            if( (EndApplicationDate.HasValue ? (EndApplicationDate.Value.AddMilliseconds( -(EndApplicationDate.Value.Millisecond) )) : (DateTime?)null)
             != (_rhs.EndApplicationDate.HasValue ? (_rhs.EndApplicationDate.Value.AddMilliseconds( -(_rhs.EndApplicationDate.Value.Millisecond) )) : (DateTime?)null) )
            {
                return false;
            }
            if( NgapId != _rhs.NgapId )
            {
                return false;
            }
            if( Designation != _rhs.Designation )
            {
                return false;
            }
            if( BodyPart != _rhs.BodyPart )
            {
                return false;
            }
            if( Quantity != _rhs.Quantity )
            {
                return false;
            }
            if( AllowanceCodeList != _rhs.AllowanceCodeList )
            {
                return false;
            }
            if( Coefficient != _rhs.Coefficient )
            {
                return false;
            }
            if( ExtraCare != _rhs.ExtraCare )
            {
                return false;
            }
            if( AgreementRequired != _rhs.AgreementRequired )
            {
                return false;
            }
            if( Notes != _rhs.Notes )
            {
                return false;
            }
            if( DefaultRatio != _rhs.DefaultRatio )
            {
                return false;
            }
            if( AmoSupportedActCount != _rhs.AmoSupportedActCount )
            {
                return false;
            }
            if( AmoSupportedDurationCount != _rhs.AmoSupportedDurationCount )
            {
                return false;
            }
            if( AmoSupportedDurationType != _rhs.AmoSupportedDurationType )
            {
                return false;
            }
            if( AddMauAllowance != _rhs.AddMauAllowance )
            {
                return false;
            }
            if( AddMciAllowance != _rhs.AddMciAllowance )
            {
                return false;
            }
            if( NightIncreaseForbidden != _rhs.NightIncreaseForbidden )
            {
                return false;
            }
            if( PublicHolidayIncreaseForbidden != _rhs.PublicHolidayIncreaseForbidden )
            {
                return false;
            }
            if( TravelAllowanceForbidden != _rhs.TravelAllowanceForbidden )
            {
                return false;
            }
            if( IfdCode != _rhs.IfdCode )
            {
                return false;
            }
            if( GroupTreatmentAllowed != _rhs.GroupTreatmentAllowed )
            {
                return false;
            }
            if( ParallelTreatmentForbidden != _rhs.ParallelTreatmentForbidden )
            {
                return false;
            }
            if( ActivationState != _rhs.ActivationState )
            {
                return false;
            }
            // The unstored price still decides equality.
            if( SinglePrice != _rhs.SinglePrice )
            {
                return false;
            }
            return true;
        }


        // Les membres de l'entité

        public Guid         NgapRuleId  { get; set; }

        /// <summary>
        /// Backs TimeStampDatas. It is always compared by content, never by reference.
        /// </summary>
        public byte[]       NgapRuleTs  { get; set; }

        public Guid         NgapRuleUs  { get; set; }

        /// <summary>
        /// Backs TimeStamp. InitWith and IsSame compare it with its millisecond component removed.
        /// </summary>
        public DateTime     NgapRuleDt  { get; set; }

        /// <summary>
        /// Foreign key to the linked Ngap. Besides direct assignment, it is written by the id
        /// callback registered in NavigationProperties.
        /// </summary>
        public Guid         NgapId  { get; set; }
        /// <summary>
        /// Under data-annotation-driven binding, empty input stays "" instead of becoming null,
        /// which keeps it consistent with the "" defaults set in the constructor.
        /// </summary>
        [DisplayFormat( ConvertEmptyStringToNull=false )]
        public string       Designation { get; set; }
        [DisplayFormat( ConvertEmptyStringToNull=false )]
        public string       BodyPart    { get; set; }
        public short?       Quantity    { get; set; }
        [DisplayFormat( ConvertEmptyStringToNull=false )]
        public string       AllowanceCodeList { get; set; }
        /// <summary>
        /// Not nullable, so it defaults to 0 and has no null state.
        /// </summary>
        public decimal      Coefficient { get; set; }
        public bool?        ExtraCare   { get; set; }
        public bool?        AgreementRequired { get; set; }
        [DisplayFormat( ConvertEmptyStringToNull=false )]
        public string       Notes       { get; set; }
        public short?       DefaultRatio{ get; set; }
        public short?       AmoSupportedActCount
                                        { get; set; }
        public short?       AmoSupportedDurationCount
                                        { get; set; }
        public short?       AmoSupportedDurationType
                                        { get; set; }
        public bool?        AddMauAllowance{ get; set; }
        public bool?        AddMciAllowance{ get; set; }
        public bool?        NightIncreaseForbidden
                                        { get; set; }
        public bool?        PublicHolidayIncreaseForbidden
                                        { get; set; }
        public bool?        TravelAllowanceForbidden
                                        { get; set; }
        [DisplayFormat( ConvertEmptyStringToNull=false )]
        public string       IfdCode     { get; set; }
        public bool?        GroupTreatmentAllowed
                                        { get; set; }
        public bool?        ParallelTreatmentForbidden
                                        { get; set; }
        /// <summary>
        /// Not nullable, so a fresh instance holds the enum's zero value until it is set.
        /// </summary>
        public eNgapState   ActivationState{ get; set; }

        /// <summary>
        /// Set to a fixed date by the constructor, so it never holds the DateTime default unless it
        /// is assigned explicitly.
        /// </summary>
        public DateTime     StartApplicationDate{ get; set; }

        /// <summary>
        /// Nullable. Every comparison in this class treats two nulls as equal and null against a
        /// date as a difference.
        /// </summary>
        public DateTime?    EndApplicationDate  { get; set; }
        
        

        /// <summary>
        /// Le nomenclature courante.
        /// </summary>
        [Ignore]
        public Ngap         Ngap        { get; set; }



        // Conception du type

        protected override IEnumerable< IEnumerable< IStructuredEntity> > NavigationCollections
        { 
            // Returns a new empty array on every read, so this type declares no child collections.
            get 
            { 
                return new IEnumerable<IStructuredEntity>[]
                {
                };
            } 
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        { 
            // Builds a new array on each read containing a single link for Ngap. The lambdas
            // capture this instance. The first casts its argument to Ngap, so passing any other
            // type throws an InvalidCastException. The second reads the current reference, and the
            // third writes NgapId.
            get 
            { 
                return new NavigationProperty[]
                {
                    new NavigationProperty( e => Ngap = (Ngap) e,
                                            ()  => Ngap,
                                            id  => NgapId = id )
                };
            } 
        }
    }
}
