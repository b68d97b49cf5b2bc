/*
 * Holds one mutual record, a set of text codes, as a row of the VitaleMutual table, with a set of
 * VitaleMutualRight children and a VitaleBeneficiary reference kept outside the columns. The
 * generic base type calls the overrides here. InitWith copies another instance onto this one and
 * reports changes, Merge reconciles a historical, an updated and an edited version field by field,
 * and IsSame tests equality. The Id and stamp overrides forward to the four stamp columns. The
 * constructor makes the text fields empty strings and the child set an empty collection, so none
 * of them starts as null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Selvolia.Data.Entity;
using Selvolia.Dmp.Contract;
using Newtonsoft.Json;
using SQLite;

namespace Selvolia.Medical.Objects {
    /// <summary>
    /// SQLite table mapping. Properties marked Ignore, including both navigation members, are not
    /// columns.
    /// </summary>
    [Table("VitaleMutual")]
    public class VitaleMutual : AlbusAirMobileObject<VitaleMutual> {

        #region Properties

        #region General

        /// <summary>
        /// The four overrides below forward the base type's identity and stamp names to the
        /// matching column properties, so a write through either name changes the same value.
        /// </summary>
        [Ignore]
        public override Guid Id {
            get { return VitaleMutualId; }
            set { VitaleMutualId = value; }
        }

        [Ignore]
        public override Byte[] TimeStampDatas {
            get { return VitaleMutualTs; }
            set { VitaleMutualTs = value; }
        }

        [Ignore]
        public override DateTime TimeStamp {
            get { return VitaleMutualDt; }
            set { VitaleMutualDt = value; }
        }

        [Ignore]
        public override Guid UserStamp {
            get { return VitaleMutualUs; }
            set { VitaleMutualUs = value; }
        }

        /// <summary>
        /// Constant for every instance of this type.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType {
            get { return eMedicalType.VitaleMutual; }
        }

        [Ignore]
        public override Boolean ContainsHealthData {
            get { return true; }
        }

        #endregion General

        #region Model

        #region Id

        /// <summary>
        /// Primary key column. Id aliases it, and the id callback in NavigationProperties writes
        /// here.
        /// </summary>
        public Guid VitaleMutualId { get; set; }

        #endregion Id

        #region Fields

        /// <summary>
        /// Row version bytes, compared by content in InitWith and IsSame.
        /// </summary>
        public Byte[] VitaleMutualTs { get; set; }

        public Guid VitaleMutualUs { get; set; }

        public DateTime VitaleMutualDt { get; set; }

        /// <summary>
        /// The attribute asks components that honour it to keep an empty string instead of turning
        /// it into null. With the constructor's defaults, these fields normally hold "" rather than
        /// null.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Mutnum { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String EffectiveGuaranties { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ProcessingIndicator { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AssociatedServicesType { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AssociatedServicesContract { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String StsSwitchCode { get; set; }

        #endregion Fields

        #region NavigationProperties

        /// <summary>
        /// The setter is private, so only the constructor and InitWith replace the collection.
        /// Other code changes its items through the existing instance.
        /// </summary>
        [Ignore]
        public ICollection<VitaleMutualRight> VitaleMutualRights { get; private set; }

        /// <summary>
        /// Set by InitWith when navigation is included, or by the lazy-loading setter.
        /// </summary>
        [Ignore]
        public VitaleBeneficiary VitaleBeneficiary { get; set; }

        #endregion NavigationProperties

        #endregion Model

        #endregion Properties

        #region Construction

        /// <summary>
        /// With every text field at "", two new instances match on text. A null arriving from
        /// another instance still differs from "", because string comparison keeps null and empty
        /// distinct.
        /// </summary>
        public VitaleMutual()
            : base() {
            Mutnum = "";
            EffectiveGuaranties = "";
            ProcessingIndicator = "";
            AssociatedServicesType = "";
            AssociatedServicesContract = "";
            StsSwitchCode = "";
            VitaleMutualRights = new HashSet<VitaleMutualRight>();
        }

        /// <summary>
        /// Copies column values only. VitaleMutualRights stays the empty set created by this(), and
        /// VitaleBeneficiary stays null.
        /// </summary>
        public VitaleMutual(VitaleMutual _rhs)
            : this() {
            VitaleMutualId = _rhs.VitaleMutualId;
            // Taken when exactly one side is null or the bytes differ. The copy shares the array
            // object of _rhs.
            if((VitaleMutualTs == null && _rhs.VitaleMutualTs != null)
                || (VitaleMutualTs != null && _rhs.VitaleMutualTs == null)) {
                VitaleMutualTs = _rhs.VitaleMutualTs;
            } else if(_rhs.VitaleMutualTs != null
                && VitaleMutualTs != null
                && !VitaleMutualTs.SequenceEqual(_rhs.VitaleMutualTs)) {
                VitaleMutualTs = _rhs.VitaleMutualTs;
            }
            VitaleMutualUs = _rhs.VitaleMutualUs;
            VitaleMutualDt = _rhs.VitaleMutualDt;
            Mutnum = _rhs.Mutnum;
            EffectiveGuaranties = _rhs.EffectiveGuaranties;
            ProcessingIndicator = _rhs.ProcessingIndicator;
            AssociatedServicesType = _rhs.AssociatedServicesType;
            AssociatedServicesContract = _rhs.AssociatedServicesContract;
            StsSwitchCode = _rhs.StsSwitchCode;
        }

        /// <summary>
        /// Returns true when any compared value was replaced, starting from the base result. Id and
        /// stamp columns are checked only under _includeMedicalProperties, and the six text fields
        /// on every call.
        /// </summary>
        protected override bool InitWith(VitaleMutual _rhs
            , bool _includeNavigationProperties
            , bool _includeMedicalProperties
            , bool _includeTimeStampChanges) {
            var hasChanges = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if(_includeMedicalProperties) {
                if(VitaleMutualId != _rhs.VitaleMutualId) {
                    VitaleMutualId = _rhs.VitaleMutualId;
                    hasChanges = true;
                }
                if((VitaleMutualTs == null && _rhs.VitaleMutualTs != null)
                    || (VitaleMutualTs != null && _rhs.VitaleMutualTs == null)) {
                    VitaleMutualTs = _rhs.VitaleMutualTs;
                    // The new row version is applied either way but reported only when
                    // _includeTimeStampChanges is set.
                    hasChanges |= _includeTimeStampChanges;
                } else if(_rhs.VitaleMutualTs != null
                    && VitaleMutualTs != null
                    && !VitaleMutualTs.SequenceEqual(_rhs.VitaleMutualTs)) {
                    VitaleMutualTs = _rhs.VitaleMutualTs;
                    hasChanges |= _includeTimeStampChanges;
                }
                // An empty user guid in _rhs is ignored, so the current stamp is kept.
                if(VitaleMutualUs != _rhs.VitaleMutualUs && _rhs.VitaleMutualUs != Guid.Empty) {
                    VitaleMutualUs = _rhs.VitaleMutualUs;
                    hasChanges = true;
                }
                // Whole milliseconds are dropped before comparing: 09:30:15.100 and 09:30:15.900
                // count as equal and no change is reported. Sub-millisecond ticks still count.
                if(VitaleMutualDt.AddMilliseconds(-VitaleMutualDt.Millisecond)
                    != _rhs.VitaleMutualDt.AddMilliseconds(-_rhs.VitaleMutualDt.Millisecond)) {
                    VitaleMutualDt = _rhs.VitaleMutualDt;
                    hasChanges = true;
                }
            }
            // String inequality here is an ordinal value test. "" against null counts as a change,
            // as does a case difference such as "a" against "A".
            if(Mutnum != _rhs.Mutnum) {
                Mutnum = _rhs.Mutnum;
                hasChanges = true;
            }
            if(EffectiveGuaranties != _rhs.EffectiveGuaranties) {
                EffectiveGuaranties = _rhs.EffectiveGuaranties;
                hasChanges = true;
            }
            if(ProcessingIndicator != _rhs.ProcessingIndicator) {
                ProcessingIndicator = _rhs.ProcessingIndicator;
                hasChanges = true;
            }
            if(AssociatedServicesType != _rhs.AssociatedServicesType) {
                AssociatedServicesType = _rhs.AssociatedServicesType;
                hasChanges = true;
            }
            if(AssociatedServicesContract != _rhs.AssociatedServicesContract) {
                AssociatedServicesContract = _rhs.AssociatedServicesContract;
                hasChanges = true;
            }
            if(StsSwitchCode != _rhs.StsSwitchCode) {
                StsSwitchCode = _rhs.StsSwitchCode;
                hasChanges = true;
            }
            // Adopts the child collection reference of _rhs, so both objects then share one
            // collection object. This branch reports a change even when nothing differed.
            if(_includeNavigationProperties) {
                hasChanges = true;
                this.VitaleMutualRights = _rhs.VitaleMutualRights;
                this.VitaleBeneficiary = _rhs.VitaleBeneficiary;
            }
            return hasChanges;
        }

        /// <summary>
        /// Applies a three-way rule to each text field: the edited value wins only when it differs
        /// from the historical one and the updated copy still equals the historical one. Otherwise
        /// the updated value wins. Example: historical "A", updated "A", edited "B" gives "B".
        /// Historical "A", updated "C", edited "B" gives "C". Historical "A", edited "A", updated
        /// "C" gives "C".
        /// </summary>
        protected override void Merge(VitaleMutual _historycalEntity
            , VitaleMutual _updatedEntity
            , VitaleMutual _editedEntity) {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if(_historycalEntity.Mutnum != _editedEntity.Mutnum) {
                if(_historycalEntity.Mutnum == _updatedEntity.Mutnum) {
                    this.Mutnum = _editedEntity.Mutnum;
                } else {
                    this.Mutnum = _updatedEntity.Mutnum;
                }
            } else {
                this.Mutnum = _updatedEntity.Mutnum;
            }
            if(_historycalEntity.EffectiveGuaranties != _editedEntity.EffectiveGuaranties) {
                if(_historycalEntity.EffectiveGuaranties == _updatedEntity.EffectiveGuaranties) {
                    this.EffectiveGuaranties = _editedEntity.EffectiveGuaranties;
                } else {
                    this.EffectiveGuaranties = _updatedEntity.EffectiveGuaranties;
                }
            } else {
                this.EffectiveGuaranties = _updatedEntity.EffectiveGuaranties;
            }
            if(_historycalEntity.ProcessingIndicator != _editedEntity.ProcessingIndicator) {
                if(_historycalEntity.ProcessingIndicator == _updatedEntity.ProcessingIndicator) {
                    this.ProcessingIndicator = _editedEntity.ProcessingIndicator;
                } else {
                    this.ProcessingIndicator = _updatedEntity.ProcessingIndicator;
                }
            } else {
                this.ProcessingIndicator = _updatedEntity.ProcessingIndicator;
            }
            if(_historycalEntity.AssociatedServicesType != _editedEntity.AssociatedServicesType) {
                if(_historycalEntity.AssociatedServicesType == _updatedEntity.AssociatedServicesType) {
                    this.AssociatedServicesType = _editedEntity.AssociatedServicesType;
                } else {
                    this.AssociatedServicesType = _updatedEntity.AssociatedServicesType;
                }
            } else {
                this.AssociatedServicesType = _updatedEntity.AssociatedServicesType;
            }
            if(_historycalEntity.AssociatedServicesContract != _editedEntity.AssociatedServicesContract) {
                if(_historycalEntity.AssociatedServicesContract == _updatedEntity.AssociatedServicesContract) {
                    this.AssociatedServicesContract = _editedEntity.AssociatedServicesContract;
                } else {
                    this.AssociatedServicesContract = _updatedEntity.AssociatedServicesContract;
                }
            } else {
                this.AssociatedServicesContract = _updatedEntity.AssociatedServicesContract;
            }
            // The last field follows the same rule. This override assigns no navigation member and
            // no stamp column.
            if(_historycalEntity.StsSwitchCode != _editedEntity.StsSwitchCode) {
                if(_historycalEntity.StsSwitchCode == _updatedEntity.StsSwitchCode) {
                    this.StsSwitchCode = _editedEntity.StsSwitchCode;
                } else {
                    this.StsSwitchCode = _updatedEntity.StsSwitchCode;
                }
            } else {
                this.StsSwitchCode = _updatedEntity.StsSwitchCode;
            }
        }

        /// <summary>
        /// Compares with the same rules as InitWith but stops at the first difference, after the
        /// base check passes.
        /// </summary>
        public override bool IsSame(VitaleMutual _rhs, bool _includeMedicalProperties) {
            if(!base.IsSame(_rhs, _includeMedicalProperties)) {
                return false;
            }
            if(_includeMedicalProperties) {
                if(VitaleMutualId != _rhs.VitaleMutualId) {
                    return false;
                }
                if((VitaleMutualTs == null && _rhs.VitaleMutualTs != null)
                    || (VitaleMutualTs != null && _rhs.VitaleMutualTs == null)
                    || (VitaleMutualTs != null
                    && _rhs.VitaleMutualTs != null
                    && !VitaleMutualTs.SequenceEqual(_rhs.VitaleMutualTs))) {
                    return false;
                }

                // Stricter than InitWith: an empty user guid in _rhs counts as a difference.
                if(VitaleMutualUs != _rhs.VitaleMutualUs) {
                    return false;
                }

                if(VitaleMutualDt.AddMilliseconds(-VitaleMutualDt.Millisecond)
                    != _rhs.VitaleMutualDt.AddMilliseconds(-_rhs.VitaleMutualDt.Millisecond)) {
                    return false;
                }
            }
            // The text fields are tested in order and need an exact ordinal match, so "" and null
            // differ and the first mismatch returns false.
            if(Mutnum != _rhs.Mutnum) {
                return false;
            } else if(EffectiveGuaranties != _rhs.EffectiveGuaranties) {
                return false;
            } else if(ProcessingIndicator != _rhs.ProcessingIndicator) {
                return false;
            } else if(AssociatedServicesType != _rhs.AssociatedServicesType) {
                return false;
            } else if(AssociatedServicesContract != _rhs.AssociatedServicesContract) {
                return false;
            } else if(StsSwitchCode != _rhs.StsSwitchCode) {
                return false;
            }
            return true;
        }

        #endregion Construction

        #region Navigation Properties

        #region Update

        /// <summary>
        /// Lists the child set as this type's only collection. The getter builds a new array on
        /// each read from the current property, so a collection swapped in by InitWith shows up on
        /// the next read.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<IStructuredEntity>> NavigationCollections {
            get {
                return new System.Collections.Generic.IEnumerable<IStructuredEntity>[] {
                    VitaleMutualRights,
                };
            }
        }

        #endregion Update

        #region Lazy Loading

        /// <summary>
        /// A single entry: a setter casting the loaded object to VitaleBeneficiary, a getter for
        /// the current reference, and a callback that writes a given guid into this entity's own
        /// id.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties {
            get {
                return new NavigationProperty[] {
                    new NavigationProperty(
                        e=>this.VitaleBeneficiary=(VitaleBeneficiary)e,
                        ()=>this.VitaleBeneficiary,
                        i=>this.VitaleMutualId=i)
                };
            }
        }

        #endregion Lazy Loading

        #endregion Navigation Properties

    }
}
