/*
 * Stores one patient's insurance-card record as a SQLite row and keeps copies of that record in
 * step. The constructors build either an instance with non-null strings or a field-by-field copy
 * of another instance. InitWith overwrites the fields that differ from another instance and
 * reports whether anything changed, IsSame tests the same fields for equality, and Merge
 * reconciles three versions of a record field by field. The Id, timestamp, user-stamp and
 * date-stamp overrides forward to the Vitale-prefixed columns, so the base class reads and writes
 * those columns through them. Navigation properties link the record to its patient and to three
 * child objects that share its Id.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Selvolia.Compta;
using Selvolia.Data.Entity;
using Selvolia.Dmp.Contract;
using Selvolia.Medical.Contract;
using Selvolia.Web;
using Selvolia.Medical.WebApp.Core;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Maps the class to the SQLite table named "Vitale"; properties marked [Ignore] get no column.
    /// </summary>
    [Table("Vitale")]
    public class Vitale : AlbusAirMobileObject<Vitale>
    {
        #region Instantiation

        /// <summary>
        /// Starts every string column as empty rather than null, so the == comparisons in InitWith,
        /// IsSame and Merge see "" on a fresh record; the numeric fields keep 0 and ValidityEnd
        /// keeps null.
        /// </summary>
        public Vitale()
        {
            VitaleType = "";
            SerialNumber = "";
            RufAdministrationData2 = "";
            RufAdministrationData = "";
            HolderIdentifierType = "";
            SocialSecurityNumber = "";
            RegimeCode = "";
            CaisseCode = "";
            CentreCode = "";
            ManagementCode = "";
            RufFamilyData = "";
            // RightDate gets this fixed date instead of DateTime.MinValue, so two freshly built
            // records match on it in IsSame.
            RightDate = new DateTime(1899, 12, 31);
        }

        /// <summary>
        /// Copies every column from _rhs, including the id and the stamp columns, but not the
        /// navigation properties, which are left as this() leaves them.
        /// </summary>
        public Vitale(Vitale _rhs)
            : this()
        {
            // The id and the stamps are copied unconditionally here, whereas InitWith only handles
            // them when _includeMedicalProperties is set.
            VitaleId = _rhs.VitaleId;
            // The timestamp reference is replaced only when exactly one side is null or the bytes
            // differ; when both arrays hold the same bytes, the instance keeps its own array. When
            // it is replaced, the array is assigned by reference, so both objects then share it.
            if ((VitaleTs == null && _rhs.VitaleTs != null) || (VitaleTs != null && _rhs.VitaleTs == null))
            {
                VitaleTs = _rhs.VitaleTs;
            }
            else if (_rhs.VitaleTs != null && VitaleTs != null && !VitaleTs.SequenceEqual(_rhs.VitaleTs))
            {
                VitaleTs = _rhs.VitaleTs;
            }

            VitaleUs = _rhs.VitaleUs;
            VitaleDt = _rhs.VitaleDt;
            PatientId = _rhs.PatientId;
            RightDate = _rhs.RightDate;
            VitaleCdcFormat = _rhs.VitaleCdcFormat;
            VitaleType = _rhs.VitaleType;
            SerialNumber = _rhs.SerialNumber;
            ValidityEnd = _rhs.ValidityEnd;
            RufAdministrationData1 = _rhs.RufAdministrationData1;
            RufAdministrationData2 = _rhs.RufAdministrationData2;
            RufAdministrationData = _rhs.RufAdministrationData;
            HolderIdentifierType = _rhs.HolderIdentifierType;
            SocialSecurityNumber = _rhs.SocialSecurityNumber;
            SocialSecurityNumberKey = _rhs.SocialSecurityNumberKey;
            RegimeCode = _rhs.RegimeCode;
            CaisseCode = _rhs.CaisseCode;
            CentreCode = _rhs.CentreCode;
            ManagementCode = _rhs.ManagementCode;
            RufFamilyData = _rhs.RufFamilyData;
        }

        #endregion

        #region IInitFrom

        /// <summary>
        /// Overwrites each field that differs from _rhs and returns true if any of them changed, so
        /// callers can tell whether the object needs saving. _includeMedicalProperties gates the id
        /// and the three stamp columns, while all other data columns are always compared. A changed
        /// timestamp only marks the object dirty when _includeTimeStampChanges is set, so a refresh
        /// that changes only the timestamp can return false. Strings compare with ==, which is
        /// ordinal and case-sensitive, and null differs from "".
        /// </summary>
        protected override bool InitWith(Vitale _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // Starts from the base class's verdict, so a change found there is kept even when
            // every field below matches.
            bool dirty = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (VitaleId != _rhs.VitaleId)
                {
                    VitaleId = _rhs.VitaleId;
                    dirty = true;
                }

                if ((VitaleTs == null && _rhs.VitaleTs != null) || (VitaleTs != null && _rhs.VitaleTs == null))
                {
                    VitaleTs = _rhs.VitaleTs;
                    // |= leaves dirty true if it already was; the flag only decides whether this
                    // change may raise it.
                    dirty |= _includeTimeStampChanges;
                }
                else if (_rhs.VitaleTs != null && VitaleTs != null && !VitaleTs.SequenceEqual(_rhs.VitaleTs))
                {
                    VitaleTs = _rhs.VitaleTs;
                    dirty |= _includeTimeStampChanges;
                }

                // An empty Guid in _rhs never erases a known user stamp: if _rhs.VitaleUs is
                // Guid.Empty, VitaleUs stays unchanged and dirty is not raised.
                if (VitaleUs != _rhs.VitaleUs && _rhs.VitaleUs != Guid.Empty)
                {
                    VitaleUs = _rhs.VitaleUs;
                    dirty = true;
                }

                // Subtracting each value's own Millisecond component drops the milliseconds before
                // comparing, so 10:15:30.250 and 10:15:30.900 both become 10:15:30.000 and count
                // as unchanged, and the stored value is then kept as it is.
                if (VitaleDt.AddMilliseconds(-VitaleDt.Millisecond) != _rhs.VitaleDt.AddMilliseconds(-_rhs.VitaleDt.Millisecond))
                {
                    VitaleDt = _rhs.VitaleDt;
                    dirty = true;
                }

            }

            // From here on the columns are compared whatever _includeMedicalProperties says.
            if (PatientId != _rhs.PatientId)
            {
                PatientId = _rhs.PatientId;
                dirty = true;
            }

            // Same millisecond-dropping comparison as for VitaleDt; a difference of only
            // milliseconds neither copies the value nor marks the object dirty.
            if (RightDate.AddMilliseconds(-RightDate.Millisecond) != _rhs.RightDate.AddMilliseconds(-_rhs.RightDate.Millisecond))
            {
                RightDate = _rhs.RightDate;
                dirty = true;
            }

            if (VitaleCdcFormat != _rhs.VitaleCdcFormat)
            {
                VitaleCdcFormat = _rhs.VitaleCdcFormat;
                dirty = true;
            }

            if (VitaleType != _rhs.VitaleType)
            {
                VitaleType = _rhs.VitaleType;
                dirty = true;
            }

            if (SerialNumber != _rhs.SerialNumber)
            {
                SerialNumber = _rhs.SerialNumber;
                dirty = true;
            }

            // Counts as a change when exactly one side has a value, or when both have values that
            // still differ after the milliseconds are dropped; two nulls count as equal.
            if (ValidityEnd.HasValue != _rhs.ValidityEnd.HasValue || (ValidityEnd.HasValue && _rhs.ValidityEnd.HasValue &&
                                                                          ValidityEnd.Value.AddMilliseconds(
                                                                              -ValidityEnd.Value.Millisecond) !=
                                                                      _rhs.ValidityEnd.Value.AddMilliseconds(
                                                                          -_rhs.ValidityEnd.Value.Millisecond)))
            {
                ValidityEnd = _rhs.ValidityEnd;
                dirty = true;
            }

            if (RufAdministrationData1 != _rhs.RufAdministrationData1)
            {
                RufAdministrationData1 = _rhs.RufAdministrationData1;
                dirty = true;
            }

            if (RufAdministrationData2 != _rhs.RufAdministrationData2)
            {
                RufAdministrationData2 = _rhs.RufAdministrationData2;
                dirty = true;
            }

            if (RufAdministrationData != _rhs.RufAdministrationData)
            {
                RufAdministrationData = _rhs.RufAdministrationData;
                dirty = true;
            }

            if (HolderIdentifierType != _rhs.HolderIdentifierType)
            {
                HolderIdentifierType = _rhs.HolderIdentifierType;
                dirty = true;
            }

            if (SocialSecurityNumber != _rhs.SocialSecurityNumber)
            {
                SocialSecurityNumber = _rhs.SocialSecurityNumber;
                dirty = true;
            }

            if (SocialSecurityNumberKey != _rhs.SocialSecurityNumberKey)
            {
                SocialSecurityNumberKey = _rhs.SocialSecurityNumberKey;
                dirty = true;
            }

            if (RegimeCode != _rhs.RegimeCode)
            {
                RegimeCode = _rhs.RegimeCode;
                dirty = true;
            }

            if (CaisseCode != _rhs.CaisseCode)
            {
                CaisseCode = _rhs.CaisseCode;
                dirty = true;
            }

            if (CentreCode != _rhs.CentreCode)
            {
                CentreCode = _rhs.CentreCode;
                dirty = true;
            }

            if (ManagementCode != _rhs.ManagementCode)
            {
                ManagementCode = _rhs.ManagementCode;
                dirty = true;
            }

            if (RufFamilyData != _rhs.RufFamilyData)
            {
                RufFamilyData = _rhs.RufFamilyData;
                dirty = true;
            }
            // When navigation properties are requested, they are copied and always mark the object
            // dirty, even if they already point to the same objects; they are assigned by
            // reference, so both instances then share those linked objects.
            if (_includeNavigationProperties)
            {           
                dirty = true;
                Patient = _rhs.Patient;
                VitaleFamilyAmoService = _rhs.VitaleFamilyAmoService;
                VitaleWorkAccident = _rhs.VitaleWorkAccident;
                VitaleBeneficiary = _rhs.VitaleBeneficiary;
            }    
 
            return dirty;
        }


        /// <summary>
        /// Three-way merge in which _historycalEntity is the common starting version, _editedEntity
        /// the local edit and _updatedEntity the newer incoming version. For each field, the edited
        /// value wins only when the edit changed it and the update did not; in every other case the
        /// updated value is taken, including when both sides changed it. Example for RegimeCode
        /// with history "01": edited "02" and updated "01" gives "02"; edited "02" and updated "03"
        /// gives "03"; edited "01" and updated "03" gives "03". The id, the stamps and the
        /// navigation properties are not set in this override.
        /// </summary>
        protected override void Merge(Vitale _historycalEntity, Vitale _updatedEntity, Vitale _editedEntity)
        {
            // Lets the base class merge its own state before the columns of this class are
            // reconciled.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // PatientId follows the same rule as every field below, so a local change of patient
            // survives only if the incoming version kept the historical patient.
            if (_historycalEntity.PatientId != _editedEntity.PatientId)
            {
                if (_historycalEntity.PatientId != _updatedEntity.PatientId)
                    PatientId = _updatedEntity.PatientId;
                else
                    PatientId = _editedEntity.PatientId;
            }
            else
                PatientId = _updatedEntity.PatientId;

            // Unlike InitWith and IsSame, dates here compare with full precision, so a difference
            // of only milliseconds counts as a change.
            if (_historycalEntity.RightDate != _editedEntity.RightDate)
            {
                if (_historycalEntity.RightDate != _updatedEntity.RightDate)
                    RightDate = _updatedEntity.RightDate;
                else
                    RightDate = _editedEntity.RightDate;
            }
            else
                RightDate = _updatedEntity.RightDate;

            if (_historycalEntity.VitaleCdcFormat != _editedEntity.VitaleCdcFormat)
            {
                if (_historycalEntity.VitaleCdcFormat != _updatedEntity.VitaleCdcFormat)
                    VitaleCdcFormat = _updatedEntity.VitaleCdcFormat;
                else
                    VitaleCdcFormat = _editedEntity.VitaleCdcFormat;
            }
            else
                VitaleCdcFormat = _updatedEntity.VitaleCdcFormat;

            if (_historycalEntity.VitaleType != _editedEntity.VitaleType)
            {
                if (_historycalEntity.VitaleType != _updatedEntity.VitaleType)
                    VitaleType = _updatedEntity.VitaleType;
                else
                    VitaleType = _editedEntity.VitaleType;
            }
            else
                VitaleType = _updatedEntity.VitaleType;

            if (_historycalEntity.SerialNumber != _editedEntity.SerialNumber)
            {
                if (_historycalEntity.SerialNumber != _updatedEntity.SerialNumber)
                    SerialNumber = _updatedEntity.SerialNumber;
                else
                    SerialNumber = _editedEntity.SerialNumber;
            }
            else
                SerialNumber = _updatedEntity.SerialNumber;

            // The nullable comparison treats null and a value as different, two nulls as equal,
            // and two values with full precision.
            if (_historycalEntity.ValidityEnd != _editedEntity.ValidityEnd)
            {
                if (_historycalEntity.ValidityEnd != _updatedEntity.ValidityEnd)
                    ValidityEnd = _updatedEntity.ValidityEnd;
                else
                    ValidityEnd = _editedEntity.ValidityEnd;
            }
            else
                ValidityEnd = _updatedEntity.ValidityEnd;

            if (_historycalEntity.RufAdministrationData1 != _editedEntity.RufAdministrationData1)
            {
                if (_historycalEntity.RufAdministrationData1 != _updatedEntity.RufAdministrationData1)
                    RufAdministrationData1 = _updatedEntity.RufAdministrationData1;
                else
                    RufAdministrationData1 = _editedEntity.RufAdministrationData1;
            }
            else
                RufAdministrationData1 = _updatedEntity.RufAdministrationData1;

            if (_historycalEntity.RufAdministrationData2 != _editedEntity.RufAdministrationData2)
            {
                if (_historycalEntity.RufAdministrationData2 != _updatedEntity.RufAdministrationData2)
                    RufAdministrationData2 = _updatedEntity.RufAdministrationData2;
                else
                    RufAdministrationData2 = _editedEntity.RufAdministrationData2;
            }
            else
                RufAdministrationData2 = _updatedEntity.RufAdministrationData2;

            if (_historycalEntity.RufAdministrationData != _editedEntity.RufAdministrationData)
            {
                if (_historycalEntity.RufAdministrationData != _updatedEntity.RufAdministrationData)
                    RufAdministrationData = _updatedEntity.RufAdministrationData;
                else
                    RufAdministrationData = _editedEntity.RufAdministrationData;
            }
            else
                RufAdministrationData = _updatedEntity.RufAdministrationData;

            if (_historycalEntity.HolderIdentifierType != _editedEntity.HolderIdentifierType)
            {
                if (_historycalEntity.HolderIdentifierType != _updatedEntity.HolderIdentifierType)
                    HolderIdentifierType = _updatedEntity.HolderIdentifierType;
                else
                    HolderIdentifierType = _editedEntity.HolderIdentifierType;
            }
            else
                HolderIdentifierType = _updatedEntity.HolderIdentifierType;

            if (_historycalEntity.SocialSecurityNumber != _editedEntity.SocialSecurityNumber)
            {
                if (_historycalEntity.SocialSecurityNumber != _updatedEntity.SocialSecurityNumber)
                    SocialSecurityNumber = _updatedEntity.SocialSecurityNumber;
                else
                    SocialSecurityNumber = _editedEntity.SocialSecurityNumber;
            }
            else
                SocialSecurityNumber = _updatedEntity.SocialSecurityNumber;

            if (_historycalEntity.SocialSecurityNumberKey != _editedEntity.SocialSecurityNumberKey)
            {
                if (_historycalEntity.SocialSecurityNumberKey != _updatedEntity.SocialSecurityNumberKey)
                    SocialSecurityNumberKey = _updatedEntity.SocialSecurityNumberKey;
                else
                    SocialSecurityNumberKey = _editedEntity.SocialSecurityNumberKey;
            }
            else
                SocialSecurityNumberKey = _updatedEntity.SocialSecurityNumberKey;

            if (_historycalEntity.RegimeCode != _editedEntity.RegimeCode)
            {
                if (_historycalEntity.RegimeCode != _updatedEntity.RegimeCode)
                    RegimeCode = _updatedEntity.RegimeCode;
                else
                    RegimeCode = _editedEntity.RegimeCode;
            }
            else
                RegimeCode = _updatedEntity.RegimeCode;

            if (_historycalEntity.CaisseCode != _editedEntity.CaisseCode)
            {
                if (_historycalEntity.CaisseCode != _updatedEntity.CaisseCode)
                    CaisseCode = _updatedEntity.CaisseCode;
                else
                    CaisseCode = _editedEntity.CaisseCode;
            }
            else
                CaisseCode = _updatedEntity.CaisseCode;

            if (_historycalEntity.CentreCode != _editedEntity.CentreCode)
            {
                if (_historycalEntity.CentreCode != _updatedEntity.CentreCode)
                    CentreCode = _updatedEntity.CentreCode;
                else
                    CentreCode = _editedEntity.CentreCode;
            }
            else
                CentreCode = _updatedEntity.CentreCode;

            if (_historycalEntity.ManagementCode != _editedEntity.ManagementCode)
            {
                if (_historycalEntity.ManagementCode != _updatedEntity.ManagementCode)
                    ManagementCode = _updatedEntity.ManagementCode;
                else
                    ManagementCode = _editedEntity.ManagementCode;
            }
            else
                ManagementCode = _updatedEntity.ManagementCode;

            if (_historycalEntity.RufFamilyData != _editedEntity.RufFamilyData)
            {
                if (_historycalEntity.RufFamilyData != _updatedEntity.RufFamilyData)
                    RufFamilyData = _updatedEntity.RufFamilyData;
                else
                    RufFamilyData = _editedEntity.RufFamilyData;
            }
            else
                RufFamilyData = _updatedEntity.RufFamilyData;
        }

        #endregion

        #region IAlbusAirMobileObject

        /// <summary>
        /// Returns false at the first field that differs and true only if the base check and every
        /// column check pass. Navigation properties are not compared, so two records linked to
        /// different objects can still be the same.
        /// </summary>
        public override bool IsSame(Vitale _rhs, bool _includeMedicalProperties)
        {
            // A difference found by the base class ends the check before any column here is read.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return (false);

            if (_includeMedicalProperties)
            {
                if (VitaleId != _rhs.VitaleId)
                   return (false);

                // Equal when both are null or both hold the same bytes in the same order;
                // SequenceEqual compares contents, not array references.
                if ((VitaleTs == null && _rhs.VitaleTs != null) || (VitaleTs != null && _rhs.VitaleTs == null) || (VitaleTs != null && _rhs.VitaleTs != null && !VitaleTs.SequenceEqual(_rhs.VitaleTs)))
                    return (false);

                // Unlike InitWith, an empty Guid is not skipped here, so a record with a user
                // stamp and one with Guid.Empty are not the same, even though InitWith would leave
                // the stamp unchanged.
                if (VitaleUs != _rhs.VitaleUs)
                    return(false);

                // Milliseconds are dropped as in InitWith, so values that InitWith treats as
                // unchanged also compare as equal here.
                if (VitaleDt.AddMilliseconds(-VitaleDt.Millisecond) != _rhs.VitaleDt.AddMilliseconds(-_rhs.VitaleDt.Millisecond))
                    return(false);
            }

            if (PatientId != _rhs.PatientId)
                return (false);

            if (RightDate.AddMilliseconds(-RightDate.Millisecond) != _rhs.RightDate.AddMilliseconds(-_rhs.RightDate.Millisecond))
                return (false);

            if (VitaleCdcFormat != _rhs.VitaleCdcFormat)
                return (false);

            if (VitaleType != _rhs.VitaleType)
                return (false);

            if (SerialNumber != _rhs.SerialNumber)
                return (false);

            // Two nulls are equal; null against a value is a difference, and two values compare
            // without their milliseconds.
            if (ValidityEnd.HasValue != _rhs.ValidityEnd.HasValue || (ValidityEnd.HasValue && _rhs.ValidityEnd.HasValue && ValidityEnd.Value.AddMilliseconds(-ValidityEnd.Value.Millisecond) != _rhs.ValidityEnd.Value.AddMilliseconds(-_rhs.ValidityEnd.Value.Millisecond)))
                return (false);

            if (RufAdministrationData1 != _rhs.RufAdministrationData1)
                return (false);

            if (RufAdministrationData2 != _rhs.RufAdministrationData2)
                return (false);

            if (RufAdministrationData != _rhs.RufAdministrationData)
                return (false);

            if (HolderIdentifierType != _rhs.HolderIdentifierType)
                return (false);

            if (SocialSecurityNumber != _rhs.SocialSecurityNumber)
                return (false);

            if (SocialSecurityNumberKey != _rhs.SocialSecurityNumberKey)
                return (false);

            if (RegimeCode != _rhs.RegimeCode)
                return (false);

            if (CaisseCode != _rhs.CaisseCode)
                return (false);

            if (CentreCode != _rhs.CentreCode)
                return (false);

            if (ManagementCode != _rhs.ManagementCode)
                return (false);

            if (RufFamilyData != _rhs.RufFamilyData)
                return (false);

            return (true);
        }
        #endregion

        #region Database Fields

        #region Id

        /// <summary>
        /// Primary key column; the Id override below is the way the base class and the child
        /// objects reach it.
        /// </summary>
        public Guid VitaleId { get; set; }
        /// <summary>
        /// [Ignore] keeps Id from becoming a second column; it only forwards to VitaleId.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return VitaleId; }
            // Setting the id also writes it to each linked child object, so the record and its
            // three children keep one shared key. Children that are null at that moment are
            // skipped and are not given the id later by this setter.
            set 
            { 
                VitaleId = value;
                if (VitaleFamilyAmoService != null)
                    VitaleFamilyAmoService.Id = value;
                if (VitaleWorkAccident != null)
                    VitaleWorkAccident.Id = value;
                if(VitaleBeneficiary != null)
                    VitaleBeneficiary.Id = value;               
            }
        }
        #endregion

        #region TimeStamp
        /// <summary>
        /// Timestamp bytes, compared by content in InitWith and IsSame; TimeStampDatas below
        /// forwards to this column.
        /// </summary>
        public byte[] VitaleTs { get; set; }
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return VitaleTs; }
            set { VitaleTs = value; }
        }
        #endregion
        #region UserStamp

        /// <summary>
        /// User stamp column; InitWith never overwrites it with Guid.Empty.
        /// </summary>
        public Guid VitaleUs { get; set; }

        [Ignore]
        public override Guid UserStamp
        {
            get { return VitaleUs; }
            set { VitaleUs = value; }
        }
        #endregion

        #region DateStamp

        /// <summary>
        /// Date stamp column; the comparisons in InitWith and IsSame ignore its milliseconds.
        /// </summary>
        public DateTime VitaleDt { get; set; }

        [Ignore]
        public override DateTime TimeStamp
        {
            get { return VitaleDt; }
            set { VitaleDt = value; }
        }

        #endregion DateStamp

        #region Match type

        /// <summary>
        /// Fixed kind tag for this entity type; there is no setter.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.Vitale; }
        }
        #endregion

        #region ContainsHealthData

        /// <summary>
        /// Always true, so every Vitale record is reported as holding health data to code that
        /// reads this flag.
        /// </summary>
        public override bool ContainsHealthData
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region PatientId

        /// <summary>
        /// Key of the linked patient; the Patient navigation entry writes it through its id
        /// callback.
        /// </summary>
        public Guid PatientId { get; set; }

        #endregion

        #region RightDate

        /// <summary>
        /// Set to 1899-12-31 by the parameterless constructor; compared without milliseconds in
        /// InitWith and IsSame, but with full precision in Merge.
        /// </summary>
        public DateTime RightDate { get; set; }

        #endregion

        #region VitaleCdcFormat

        public Int16 VitaleCdcFormat { get; set; }

        #endregion
        
        #region VitaleType

        /// <summary>
        /// This DataAnnotations setting keeps an empty string as "" instead of turning it into
        /// null, which matches the "" assigned in the constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string VitaleType { get; set; }

        #endregion // VitaleType

        #region SerialNumber

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SerialNumber { get; set; }

        #endregion

        #region ValidityEnd
        
        /// <summary>
        /// The only nullable date column; InitWith, IsSame and Merge all treat two nulls as equal.
        /// </summary>
        public DateTime? ValidityEnd { get; set; }

        #endregion // ValidityEnd

        #region RufAdministrationData1

        public Int16 RufAdministrationData1 { get; set; }

        #endregion

        #region RufAdministrationData2

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RufAdministrationData2 { get; set; }

        #endregion
        
        #region RufAdministrationData

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RufAdministrationData { get; set; }

        #endregion

        #region HolderIdentifierType

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string HolderIdentifierType { get; set; }

        #endregion
        
        #region SocialSecurityNumber

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SocialSecurityNumber { get; set; }

        #endregion
        
        #region SocialSecurityNumberKey

        /// <summary>
        /// Compared by value like the other numeric columns and left at 0 by the parameterless
        /// constructor.
        /// </summary>
        public short SocialSecurityNumberKey { get; set; }

        #endregion

        #region RegimeCode

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RegimeCode { get; set; }

        #endregion
        
        #region CaisseCode

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CaisseCode { get; set; }

        #endregion

        #region CentreCode

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CentreCode { get; set; }

        #endregion

        #region ManagementCode

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ManagementCode { get; set; }

        #endregion

        #region RufFamilyData

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RufFamilyData { get; set; }

        #endregion

        #endregion // Database Fields

        #region Navigation

        #region Properties
        /// <summary>
        /// Not stored; filled by InitWith when navigation properties are included, or through the
        /// setter of the matching NavigationProperties entry.
        /// </summary>
        [Ignore]
        public Patient Patient { get; set; }
        [Ignore]
        public VitaleFamilyAmoService VitaleFamilyAmoService { get; set; }
        [Ignore]
        public VitaleWorkAccident VitaleWorkAccident { get; set; }
        [Ignore]
        public VitaleBeneficiary VitaleBeneficiary { get; set; }
        /// <summary>
        /// This entity has no child collections, so each read returns a new empty array.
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
        /// Each entry pairs a setter, a getter and an id callback for one linked object, and a new
        /// array is built on each read. Only the Patient entry writes an id back, into PatientId;
        /// the other three callbacks do nothing, leaving the child objects' ids to the Id setter
        /// above.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[] 
                {
                    new NavigationProperty(e => Patient = (Patient)e, () => Patient, id => PatientId = id),
                    new NavigationProperty(e => VitaleFamilyAmoService = (VitaleFamilyAmoService)e, () => VitaleFamilyAmoService, id => {}  /* Nothing to do here ! Should be updated internally by the VitaleFamilyAmoService object itself*/  ),
                    new NavigationProperty(e => VitaleWorkAccident = (VitaleWorkAccident)e, () => VitaleWorkAccident, id => {}  /* Nothing to do here ! Should be updated internally by the VitaleWorkAccident object itself*/  ),
                    new NavigationProperty(e => VitaleBeneficiary = (VitaleBeneficiary)e, () => VitaleBeneficiary, id => {}  /* Nothing to do here ! Should be updated internally by the VitaleBeneficiary object itself*/  )
                };
            }
        }
        #endregion // Properties

        #endregion // Navigation
    }
}
