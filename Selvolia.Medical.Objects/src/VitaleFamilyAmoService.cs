/*
 * Holds one dated service entry, made of a numeric code with optional begin and end dates, as a
 * row of the VitaleFamilyAmoService table, together with a Vitale reference that is not stored as
 * a column. The generic base type calls the overrides here. InitWith copies another instance onto
 * this one and reports whether anything changed, Merge reconciles a historical, an updated and an
 * edited version field by field, and IsSame tests equality. The Id and stamp overrides forward to
 * the four stamp columns, so base-class code and the table read and write the same values.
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
    /// Maps the class to the SQLite table of this name. Members marked Ignore below are left out of
    /// the column mapping, so only the plain auto-properties become columns.
    /// </summary>
    [Table("VitaleFamilyAmoService")]
    public class VitaleFamilyAmoService : AlbusAirMobileObject<VitaleFamilyAmoService> {

        #region Properties

        #region General

        /// <summary>
        /// The four overrides below expose the stamp columns under the base type's generic names.
        /// Reading or writing one reads or writes the matching column property, so the two never
        /// diverge.
        /// </summary>
        [Ignore]
        public override Guid Id {
            get { return VitaleFamilyAmoServiceId; }
            set { VitaleFamilyAmoServiceId = value; }
        }

        [Ignore]
        public override Byte[] TimeStampDatas {
            get { return VitaleFamilyAmoServiceTs; }
            set { VitaleFamilyAmoServiceTs = value; }
        }

        [Ignore]
        public override DateTime TimeStamp {
            get { return VitaleFamilyAmoServiceDt; }
            set { VitaleFamilyAmoServiceDt = value; }
        }

        [Ignore]
        public override Guid UserStamp {
            get { return VitaleFamilyAmoServiceUs; }
            set { VitaleFamilyAmoServiceUs = value; }
        }

        /// <summary>
        /// Constant, so every instance reports the same medical type whatever its data.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType {
            get { return eMedicalType.VitaleFamilyAmoService; }
        }

        /// <summary>
        /// Also constant: every instance is flagged as holding health data.
        /// </summary>
        [Ignore]
        public override Boolean ContainsHealthData {
            get { return true; }
        }

        #endregion General

        #region Model

        #region Id

        /// <summary>
        /// Primary key column. Id is an alias for it, and the id callback in NavigationProperties
        /// writes here too.
        /// </summary>
        public Guid VitaleFamilyAmoServiceId { get; set; }

        #endregion Id

        #region Fields

        /// <summary>
        /// Row version bytes, compared by content with SequenceEqual rather than by reference in
        /// InitWith and IsSame.
        /// </summary>
        public Byte[] VitaleFamilyAmoServiceTs { get; set; }

        public Guid VitaleFamilyAmoServiceUs { get; set; }

        public DateTime VitaleFamilyAmoServiceDt { get; set; }

        public Int16 ServiceCode { get; set; }

        /// <summary>
        /// Null means no date. InitWith and IsSame treat two nulls as equal and a null against a
        /// value as different.
        /// </summary>
        public DateTime? ServiceBegin { get; set; }

        public DateTime? ServiceEnd { get; set; }
        #endregion Fields

        #region NavigationProperties

        /// <summary>
        /// Set only by InitWith when navigation is included, or through the lazy-loading setter
        /// below.
        /// </summary>
        [Ignore]
        public Vitale Vitale { get; set; }

        #endregion NavigationProperties

        #endregion Model

        #endregion Properties

        #region Construction

        public VitaleFamilyAmoService()
            : base() {
        }

        /// <summary>
        /// Copies the column values of _rhs into a fresh instance. The Vitale reference is not
        /// copied, so the copy starts without it.
        /// </summary>
        public VitaleFamilyAmoService(VitaleFamilyAmoService _rhs)
            : this() {
            VitaleFamilyAmoServiceId = _rhs.VitaleFamilyAmoServiceId;
            // The array is taken when exactly one side is null or the bytes differ. The assignment
            // shares the array object of _rhs instead of cloning it.
            if((VitaleFamilyAmoServiceTs == null && _rhs.VitaleFamilyAmoServiceTs != null)
                || (VitaleFamilyAmoServiceTs != null && _rhs.VitaleFamilyAmoServiceTs == null)) {
                VitaleFamilyAmoServiceTs = _rhs.VitaleFamilyAmoServiceTs;
            } else if(_rhs.VitaleFamilyAmoServiceTs != null
                && VitaleFamilyAmoServiceTs != null
                && !VitaleFamilyAmoServiceTs.SequenceEqual(_rhs.VitaleFamilyAmoServiceTs)) {
                VitaleFamilyAmoServiceTs = _rhs.VitaleFamilyAmoServiceTs;
            }
            VitaleFamilyAmoServiceUs = _rhs.VitaleFamilyAmoServiceUs;
            VitaleFamilyAmoServiceDt = _rhs.VitaleFamilyAmoServiceDt;
            ServiceCode = _rhs.ServiceCode;
            ServiceBegin = _rhs.ServiceBegin;
            ServiceEnd = _rhs.ServiceEnd;
        }

        /// <summary>
        /// Returns true when any compared value was replaced. Id and stamp columns are considered
        /// only when _includeMedicalProperties is set, while ServiceCode, ServiceBegin and
        /// ServiceEnd are compared on every call.
        /// </summary>
        protected override bool InitWith(VitaleFamilyAmoService _rhs
            , bool _includeNavigationProperties
            , bool _includeMedicalProperties
            , bool _includeTimeStampChanges) {
            // Starts from the base result, so a change reported there is kept even if no field
            // here differs.
            var hasChanges = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if(_includeMedicalProperties) {
                if(VitaleFamilyAmoServiceId != _rhs.VitaleFamilyAmoServiceId) {
                    VitaleFamilyAmoServiceId = _rhs.VitaleFamilyAmoServiceId;
                    hasChanges = true;
                }
                if((VitaleFamilyAmoServiceTs == null && _rhs.VitaleFamilyAmoServiceTs != null)
                    || (VitaleFamilyAmoServiceTs != null && _rhs.VitaleFamilyAmoServiceTs == null)) {
                    VitaleFamilyAmoServiceTs = _rhs.VitaleFamilyAmoServiceTs;
                    // The new row version is applied either way but counts as a change only when
                    // _includeTimeStampChanges is set. With the flag off, a timestamp difference
                    // alone yields false.
                    hasChanges |= _includeTimeStampChanges;
                } else if(_rhs.VitaleFamilyAmoServiceTs != null
                    && VitaleFamilyAmoServiceTs != null
                    && !VitaleFamilyAmoServiceTs.SequenceEqual(_rhs.VitaleFamilyAmoServiceTs)) {
                    VitaleFamilyAmoServiceTs = _rhs.VitaleFamilyAmoServiceTs;
                    hasChanges |= _includeTimeStampChanges;
                }
                // An empty user guid in _rhs never overwrites the current value.
                if(VitaleFamilyAmoServiceUs != _rhs.VitaleFamilyAmoServiceUs && _rhs.VitaleFamilyAmoServiceUs != Guid.Empty) {
                    VitaleFamilyAmoServiceUs = _rhs.VitaleFamilyAmoServiceUs;
                    hasChanges = true;
                }
                // Whole milliseconds are dropped from both sides before comparing, so 10:00:00.250
                // and 10:00:00.780 count as equal and the current value is kept. Sub-millisecond
                // ticks are not dropped.
                if(VitaleFamilyAmoServiceDt.AddMilliseconds(-VitaleFamilyAmoServiceDt.Millisecond)
                    != _rhs.VitaleFamilyAmoServiceDt.AddMilliseconds(-_rhs.VitaleFamilyAmoServiceDt.Millisecond)) {
                    VitaleFamilyAmoServiceDt = _rhs.VitaleFamilyAmoServiceDt;
                    hasChanges = true;
                }
            }
            if(ServiceCode != _rhs.ServiceCode) {
                ServiceCode = _rhs.ServiceCode;
                hasChanges = true;
            }
            // Same millisecond-insensitive rule for the nullable dates, applied only when a value
            // is present.
            if((ServiceBegin.HasValue ? ServiceBegin.Value.AddMilliseconds(-ServiceBegin.Value.Millisecond) : (DateTime?)null)
                != (_rhs.ServiceBegin.HasValue ? _rhs.ServiceBegin.Value.AddMilliseconds(-_rhs.ServiceBegin.Value.Millisecond) : (DateTime?)null)) {
                ServiceBegin = _rhs.ServiceBegin;
                hasChanges = true;
            }
            if((ServiceEnd.HasValue ? ServiceEnd.Value.AddMilliseconds(-ServiceEnd.Value.Millisecond) : (DateTime?)null)
                != (_rhs.ServiceEnd.HasValue ? _rhs.ServiceEnd.Value.AddMilliseconds(-_rhs.ServiceEnd.Value.Millisecond) : (DateTime?)null)) {
                ServiceEnd = _rhs.ServiceEnd;
                hasChanges = true;
            }
            // Including navigation always reports a change, even when the reference is the same
            // object.
            if(_includeNavigationProperties) {
                hasChanges = true;
                this.Vitale = _rhs.Vitale;
            }
            return hasChanges;
        }

        /// <summary>
        /// For each field, a value changed in the edited copy but left as it was in the updated
        /// copy wins. In every other case the updated copy wins. Example: historical 4, updated 4,
        /// edited 7 gives 7, while historical 4, updated 5, edited 7 gives 5.
        /// </summary>
        protected override void Merge(VitaleFamilyAmoService _historycalEntity
            , VitaleFamilyAmoService _updatedEntity
            , VitaleFamilyAmoService _editedEntity) {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if(_historycalEntity.ServiceCode != _editedEntity.ServiceCode) {
                if(_historycalEntity.ServiceCode == _updatedEntity.ServiceCode) {
                    this.ServiceCode = _editedEntity.ServiceCode;
                } else {
                    this.ServiceCode = _updatedEntity.ServiceCode;
                }
            } else {
                this.ServiceCode = _updatedEntity.ServiceCode;
            }
            // Unlike InitWith, dates here are compared at full precision, so a difference of a few
            // milliseconds counts as an edit.
            if(_historycalEntity.ServiceBegin != _editedEntity.ServiceBegin) {
                if(_historycalEntity.ServiceBegin == _updatedEntity.ServiceBegin) {
                    this.ServiceBegin = _editedEntity.ServiceBegin;
                } else {
                    this.ServiceBegin = _updatedEntity.ServiceBegin;
                }
            } else {
                this.ServiceBegin = _updatedEntity.ServiceBegin;
            }
            if(_historycalEntity.ServiceEnd != _editedEntity.ServiceEnd) {
                if(_historycalEntity.ServiceEnd == _updatedEntity.ServiceEnd) {
                    this.ServiceEnd = _editedEntity.ServiceEnd;
                } else {
                    this.ServiceEnd = _updatedEntity.ServiceEnd;
                }
            } else {
                this.ServiceEnd = _updatedEntity.ServiceEnd;
            }
        }

        /// <summary>
        /// Applies the same field rules as InitWith but returns false at the first difference. The
        /// base check runs first.
        /// </summary>
        public override bool IsSame(VitaleFamilyAmoService _rhs, bool _includeMedicalProperties) {
            if(!base.IsSame(_rhs, _includeMedicalProperties)) {
                return false;
            }
            if(_includeMedicalProperties) {
                if(VitaleFamilyAmoServiceId != _rhs.VitaleFamilyAmoServiceId) {
                    return false;
                }
                if((VitaleFamilyAmoServiceTs == null && _rhs.VitaleFamilyAmoServiceTs != null)
                    || (VitaleFamilyAmoServiceTs != null && _rhs.VitaleFamilyAmoServiceTs == null)
                    || (VitaleFamilyAmoServiceTs != null
                    && _rhs.VitaleFamilyAmoServiceTs != null
                    && !VitaleFamilyAmoServiceTs.SequenceEqual(_rhs.VitaleFamilyAmoServiceTs))) {
                    return false;
                }

                // Stricter than InitWith: an empty user guid in _rhs still counts as a difference.
                if(VitaleFamilyAmoServiceUs != _rhs.VitaleFamilyAmoServiceUs) {
                    return false;
                }

                if(VitaleFamilyAmoServiceDt.AddMilliseconds(-VitaleFamilyAmoServiceDt.Millisecond)
                    != _rhs.VitaleFamilyAmoServiceDt.AddMilliseconds(-_rhs.VitaleFamilyAmoServiceDt.Millisecond)) {
                    return false;
                }
            }
            if(ServiceCode != _rhs.ServiceCode) {
                return false;
            }
            if((ServiceBegin.HasValue ? ServiceBegin.Value.AddMilliseconds(-ServiceBegin.Value.Millisecond) : (DateTime?)null)
                != (_rhs.ServiceBegin.HasValue ? _rhs.ServiceBegin.Value.AddMilliseconds(-_rhs.ServiceBegin.Value.Millisecond) : (DateTime?)null)) {
                return false;
            }
            if((ServiceEnd.HasValue ? ServiceEnd.Value.AddMilliseconds(-ServiceEnd.Value.Millisecond) : (DateTime?)null)
                != (_rhs.ServiceEnd.HasValue ? _rhs.ServiceEnd.Value.AddMilliseconds(-_rhs.ServiceEnd.Value.Millisecond) : (DateTime?)null)) {
                return false;
            }
            return true;
        }

        #endregion Construction

        #region Navigation Properties

        #region Update

        /// <summary>
        /// The returned sequence is empty, so this type contributes no child collections.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<IStructuredEntity>> NavigationCollections {
            get {
                return new System.Collections.Generic.IEnumerable<IStructuredEntity>[] {
                };
            }
        }

        #endregion Update

        #region Lazy Loading

        /// <summary>
        /// A single entry with three callbacks: a setter that casts the loaded object to Vitale, a
        /// getter for the current reference, and a callback that writes a given guid into this
        /// entity's own id.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties {
            get {
                return new NavigationProperty[] {
                    new NavigationProperty(
                        e=>this.Vitale=(Vitale)e,
                        ()=>this.Vitale,
                        i=>this.VitaleFamilyAmoServiceId=i)
                };
            }
        }

        #endregion Lazy Loading

        #endregion Navigation Properties

    }
}
