/*
 * Holds one record of the AmcCorrespondence SQLite table: a Mutnum, an AmoCode and an AmcCode with
 * designation, signatory and secondary-endpoint text, a CSV-import flag, and an id, byte
 * timestamp, user stamp and date. The overrides of the generic base class copy, track changes,
 * merge three ways and compare field by field. Each calls its base version first and touches the
 * id and stamps only when medical properties are requested. Id, TimeStampDatas, TimeStamp and
 * UserStamp alias those stamp fields. IsLikeMutnumAndAmoCode matches codes against stored values
 * that may hold '?' wildcards, and GetCompositeKey builds an upper-case key from the three codes.
 */
using Newtonsoft.Json;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using Selvolia.Medical.Contract.Portable;
using Selvolia.Medical.Mobile.WebApi.Contract.Client.Wcf.DataContracts;
using Selvolia.Medical.Portable;
using Selvolia.Medical.WebApi.Contract.Client.Wcf.DataContracts;
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    [TableAttribute("AmcCorrespondence")]
    public class AmcCorrespondence : AlbusAirMobileNormedFile<AmcCorrespondence>
    {
        /// <summary>
        /// Gives every string property "" so a new instance holds no null text, which the Contains
        /// calls in IsLikeMutnumAndAmoCode depend on; the id, stamps and CsvImported keep their
        /// type defaults.
        /// </summary>
        public AmcCorrespondence()
        {
            Mutnum = "";
            AmoCode = "";
            AmcCode = "";
            AmcDesignation = "";
            SignatoryCode = "";
            SignatoryDesignation = "";
            SecondaryEndPoint = "";
        }
        /// <summary>
        /// Copies every field from _rhs, stamps included, without reporting changes; unlike
        /// InitWith it also copies a Guid.Empty user stamp and keeps the date's milliseconds.
        /// </summary>
        public AmcCorrespondence(AmcCorrespondence _rhs)
            : this()
        {
            AmcCorrespondenceId = _rhs.AmcCorrespondenceId;
            // With operator precedence the first test reads as "exactly one side is null" and the
            // second as "both non-null with different bytes", so two nulls or equal contents leave
            // the field alone; only the array reference is assigned, so both objects then share
            // one byte array.
            if ((AmcCorrespondenceTs != null || _rhs.AmcCorrespondenceTs != null) && (AmcCorrespondenceTs == null && _rhs.AmcCorrespondenceTs != null) || (AmcCorrespondenceTs != null && _rhs.AmcCorrespondenceTs == null))
            {
                AmcCorrespondenceTs = _rhs.AmcCorrespondenceTs;
            }
            else if (_rhs.AmcCorrespondenceTs != null && AmcCorrespondenceTs != null && !AmcCorrespondenceTs.SequenceEqual(_rhs.AmcCorrespondenceTs))
            {
                AmcCorrespondenceTs = _rhs.AmcCorrespondenceTs;
            }
            AmcCorrespondenceUs = _rhs.AmcCorrespondenceUs;
            AmcCorrespondenceDt = _rhs.AmcCorrespondenceDt;
            Mutnum = _rhs.Mutnum;
            AmoCode = _rhs.AmoCode;
            AmcCode = _rhs.AmcCode;
            AmcDesignation = _rhs.AmcDesignation;
            SignatoryCode = _rhs.SignatoryCode;
            SignatoryDesignation = _rhs.SignatoryDesignation;
            SecondaryEndPoint = _rhs.SecondaryEndPoint;
            CsvImported = _rhs.CsvImported;
        }
        /// <summary>
        /// Copies each differing field from _rhs and returns true when a counted change happened;
        /// the base result seeds ret, so a change reported there is never cleared. Fields other
        /// than the id and stamps are compared and copied whatever the flags are.
        /// </summary>
        protected override bool InitWith(AmcCorrespondence _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool ret = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // The id and the three stamp fields are compared and copied only when
            // _includeMedicalProperties is set.
            if (_includeMedicalProperties)
            {
                if (AmcCorrespondenceId != _rhs.AmcCorrespondenceId)
                {
                    AmcCorrespondenceId = _rhs.AmcCorrespondenceId;
                    ret = true;
                }
                // A timestamp difference is always copied but sets the result only when
                // _includeTimeStampChanges is true; ret |= false leaves an earlier true in place.
                if ((AmcCorrespondenceTs != null || _rhs.AmcCorrespondenceTs != null) && (AmcCorrespondenceTs == null && _rhs.AmcCorrespondenceTs != null) || (AmcCorrespondenceTs != null && _rhs.AmcCorrespondenceTs == null))
                {
                    AmcCorrespondenceTs = _rhs.AmcCorrespondenceTs;
                    ret |= _includeTimeStampChanges;
                }
                else if (_rhs.AmcCorrespondenceTs != null && AmcCorrespondenceTs != null && !AmcCorrespondenceTs.SequenceEqual(_rhs.AmcCorrespondenceTs))
                {
                    AmcCorrespondenceTs = _rhs.AmcCorrespondenceTs;
                    ret |= _includeTimeStampChanges;
                }
                // An empty user stamp in _rhs never overwrites the current one: with this value X
                // and _rhs Guid.Empty the value stays X and no change is reported.
                if (AmcCorrespondenceUs != _rhs.AmcCorrespondenceUs && _rhs.AmcCorrespondenceUs != Guid.Empty)
                {
                    AmcCorrespondenceUs = _rhs.AmcCorrespondenceUs;
                    ret = true;
                }
                // Each date has its own millisecond component subtracted before comparing, so
                // 10:00:00.120 and 10:00:00.870 both become 10:00:00 and count as equal; ticks
                // below one millisecond are not removed. When they differ, the full value with
                // milliseconds is copied.
                if (AmcCorrespondenceDt.AddMilliseconds(-AmcCorrespondenceDt.Millisecond) != _rhs.AmcCorrespondenceDt.AddMilliseconds(-_rhs.AmcCorrespondenceDt.Millisecond))
                {
                    AmcCorrespondenceDt = _rhs.AmcCorrespondenceDt;
                    ret = true;
                }
            }
            // The string == operator compares by ordinal value, so a change of letter case alone
            // counts as a change.
            if (Mutnum != _rhs.Mutnum)
            {
                Mutnum = _rhs.Mutnum;
                ret = true;
            }
            if (AmoCode != _rhs.AmoCode)
            {
                AmoCode = _rhs.AmoCode;
                ret = true;
            }
            if (AmcCode != _rhs.AmcCode)
            {
                AmcCode = _rhs.AmcCode;
                ret = true;
            }
            if (AmcDesignation != _rhs.AmcDesignation)
            {
                AmcDesignation = _rhs.AmcDesignation;
                ret = true;
            }
            if (SignatoryCode != _rhs.SignatoryCode)
            {
                SignatoryCode = _rhs.SignatoryCode;
                ret = true;
            }
            if (SignatoryDesignation != _rhs.SignatoryDesignation)
            {
                SignatoryDesignation = _rhs.SignatoryDesignation;
                ret = true;
            }
            if (SecondaryEndPoint != _rhs.SecondaryEndPoint)
            {
                SecondaryEndPoint = _rhs.SecondaryEndPoint;
                ret = true;
            }
            if (CsvImported != _rhs.CsvImported)
            {
                CsvImported = _rhs.CsvImported;
                ret = true;
            }
            // This type declares no navigation properties, yet asking for them always makes the
            // method report a change.
            if (_includeNavigationProperties)
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// For each field, _editedEntity and _updatedEntity are compared with _historycalEntity:
        /// the edited value is taken only when it differs and the updated one does not; otherwise
        /// the updated value wins. Example: historical "A", updated "A", edited "C" gives "C";
        /// historical "A", updated "B", edited "C" gives "B". This override does not touch the id
        /// or stamp fields.
        /// </summary>
        protected override void Merge(AmcCorrespondence _historycalEntity, AmcCorrespondence _updatedEntity, AmcCorrespondence _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.Mutnum != _editedEntity.Mutnum)
            {
                if (_historycalEntity.Mutnum == _updatedEntity.Mutnum)
                    Mutnum = _editedEntity.Mutnum;
                else
                    Mutnum = _updatedEntity.Mutnum;
            }
            else
                Mutnum = _updatedEntity.Mutnum;

            if (_historycalEntity.AmoCode != _editedEntity.AmoCode)
            {
                if (_historycalEntity.AmoCode == _updatedEntity.AmoCode)
                    AmoCode = _editedEntity.AmoCode;
                else
                    AmoCode = _updatedEntity.AmoCode;
            }
            else
                AmoCode = _updatedEntity.AmoCode;

            if (_historycalEntity.AmcCode != _editedEntity.AmcCode)
            {
                if (_historycalEntity.AmcCode == _updatedEntity.AmcCode)
                    AmcCode = _editedEntity.AmcCode;
                else
                    AmcCode = _updatedEntity.AmcCode;
            }
            else
                AmcCode = _updatedEntity.AmcCode;

            if (_historycalEntity.AmcDesignation != _editedEntity.AmcDesignation)
            {
                if (_historycalEntity.AmcDesignation == _updatedEntity.AmcDesignation)
                    AmcDesignation = _editedEntity.AmcDesignation;
                else
                    AmcDesignation = _updatedEntity.AmcDesignation;
            }
            else
                AmcDesignation = _updatedEntity.AmcDesignation;

            if (_historycalEntity.SignatoryCode != _editedEntity.SignatoryCode)
            {
                if (_historycalEntity.SignatoryCode == _updatedEntity.SignatoryCode)
                    SignatoryCode = _editedEntity.SignatoryCode;
                else
                    SignatoryCode = _updatedEntity.SignatoryCode;
            }
            else
                SignatoryCode = _updatedEntity.SignatoryCode;

            if (_historycalEntity.SignatoryDesignation != _editedEntity.SignatoryDesignation)
            {
                if (_historycalEntity.SignatoryDesignation == _updatedEntity.SignatoryDesignation)
                    SignatoryDesignation = _editedEntity.SignatoryDesignation;
                else
                    SignatoryDesignation = _updatedEntity.SignatoryDesignation;
            }
            else
                SignatoryDesignation = _updatedEntity.SignatoryDesignation;

            if (_historycalEntity.SecondaryEndPoint != _editedEntity.SecondaryEndPoint)
            {
                if (_historycalEntity.SecondaryEndPoint == _updatedEntity.SecondaryEndPoint)
                    SecondaryEndPoint = _editedEntity.SecondaryEndPoint;
                else
                    SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            }
            else
                SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            if (_historycalEntity.CsvImported != _editedEntity.CsvImported)
            {
                if (_historycalEntity.CsvImported == _updatedEntity.CsvImported)
                    CsvImported = _editedEntity.CsvImported;
                else
                    CsvImported = _updatedEntity.CsvImported;
            }
            else
                CsvImported = _updatedEntity.CsvImported;
        }
        /// <summary>
        /// Returns false at the first difference, after the base check. With
        /// _includeMedicalProperties it also compares the id, timestamp bytes, user stamp and
        /// millisecond-stripped date; unlike InitWith, a Guid.Empty user stamp in _rhs counts as a
        /// difference here.
        /// </summary>
        public override bool IsSame(AmcCorrespondence _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return false;
            if (_includeMedicalProperties)
            {
                if (AmcCorrespondenceId != _rhs.AmcCorrespondenceId)
                    return false;
                // Exactly one null timestamp means different; two nulls count as equal and fall
                // through to the byte comparison being skipped.
                if ((AmcCorrespondenceTs != null || _rhs.AmcCorrespondenceTs != null) && (AmcCorrespondenceTs == null && _rhs.AmcCorrespondenceTs != null) || (AmcCorrespondenceTs != null && _rhs.AmcCorrespondenceTs == null))
                    return false;
                else if (AmcCorrespondenceTs != null && _rhs.AmcCorrespondenceTs != null && !AmcCorrespondenceTs.SequenceEqual(_rhs.AmcCorrespondenceTs))
                    return false;
                if (AmcCorrespondenceUs != _rhs.AmcCorrespondenceUs)
                    return false;
                if (AmcCorrespondenceDt.AddMilliseconds(-AmcCorrespondenceDt.Millisecond) != _rhs.AmcCorrespondenceDt.AddMilliseconds(-_rhs.AmcCorrespondenceDt.Millisecond))
                    return false;
            }
            if (Mutnum != _rhs.Mutnum)
                return false;
            else if (AmoCode != _rhs.AmoCode)
                return false;
            else if (AmcCode != _rhs.AmcCode)
                return false;
            else if (AmcDesignation != _rhs.AmcDesignation)
                return false;
            else if (SignatoryCode != _rhs.SignatoryCode)
                return false;
            else if (SignatoryDesignation != _rhs.SignatoryDesignation)
                return false;
            else if (SecondaryEndPoint != _rhs.SecondaryEndPoint)
                return false;
            else if (CsvImported != _rhs.CsvImported)
                return false;
            return true;
        }

        #region IAmcCorrespondence Members----------------------------------------------
        /// <summary>
        /// Backing value of the Id override, stored in the table under this name.
        /// </summary>
        public Guid AmcCorrespondenceId
        {
            get;
            set;
        }
        /// <summary>
        /// May be null; InitWith and IsSame compare it by content with SequenceEqual, treat null
        /// versus non-null as different and two nulls as equal.
        /// </summary>
        public byte[] AmcCorrespondenceTs
        {
            get;
            set;
        }
        public Guid AmcCorrespondenceUs
        {
            get;
            set;
        }
        public DateTime AmcCorrespondenceDt
        {
            get;
            set;
        }
        /// <summary>
        /// Tells annotation-aware binding not to turn "" into null, matching the "" the constructor
        /// sets.
        /// </summary>
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Mutnum
        {
            get;
            set;
        }
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmoCode
        {
            get;
            set;
        }
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmcCode
        {
            get;
            set;
        }
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String AmcDesignation
        {
            get;
            set;
        }
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String SignatoryCode
        {
            get;
            set;
        }
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String SignatoryDesignation
        {
            get;
            set;
        }
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String SecondaryEndPoint
        {
            get;
            set;
        }
        public Boolean CsvImported
        {
            get;
            set;
        }
        #endregion //IAmcCorrespondence Members----------------------------------------

        #region IAlbusAirMobileStructuredEntity Members------------------------------
        /// <summary>
        /// Empty, as this type owns no child collections.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { };
            }
        }
        protected override IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
        {
            get
            {
                return new Selvolia.Data.Entity.NavigationProperty[] {
                };
            }
        }
        /// <summary>
        /// [Ignore] keeps this alias out of the SQLite table, so the id is stored once under
        /// AmcCorrespondenceId.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return AmcCorrespondenceId;
            }
            set
            {
                AmcCorrespondenceId = value;
            }
        }
        /// <summary>
        /// Alias of AmcCorrespondenceTs, likewise not stored as its own column.
        /// </summary>
        [Ignore]
        public override Byte[] TimeStampDatas
        {
            get
            {
                return AmcCorrespondenceTs;
            }
            set
            {
                AmcCorrespondenceTs = value;
            }
        }
        /// <summary>
        /// Alias of AmcCorrespondenceDt.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return AmcCorrespondenceDt;
            }
            set
            {
                AmcCorrespondenceDt = value;
            }
        }
        /// <summary>
        /// Alias of AmcCorrespondenceUs.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return AmcCorrespondenceUs;
            }
            set
            {
                AmcCorrespondenceUs = value;
            }
        }
        #endregion //IAlbusAirMobileStructuredEntity Members-------------------------

        #region IMedicalObject Members-------------------------------
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.AmcCorrespondence;
            }
        }
        /// <summary>
        /// Records of this type declare that they carry no health data.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }
        #endregion //IMedicalObject Members--------------------------
        #region Helpers---------------------------------------
        /// <summary>
        /// True only when both codes match; the AmoCode test runs only after the Mutnum test
        /// succeeds. The stored Mutnum and AmoCode must be non-null, since Contains is called on
        /// them.
        /// </summary>
        public bool IsLikeMutnumAndAmoCode(String _mutnum, String _amoCode)
        {
            var ret = false;
            // Only the stored Mutnum decides whether the regex path is used; a '?' in the argument
            // is not treated as a wildcard. Without a '?', both sides are formatted before the
            // equality test.
            if (Mutnum.Contains('?'))
                ret = AmcHelper.BuildRegex(AmcHelper.FormatMutnum(Mutnum)).IsMatch(AmcHelper.FormatMutnum(_mutnum));
            else
                ret = AmcHelper.FormatMutnum(_mutnum) == AmcHelper.FormatMutnum(Mutnum);
            // AmoCode follows the same wildcard rule as Mutnum, with FormatAmcCode applied to both
            // sides.
            if (ret)
            {
                if (AmoCode.Contains('?'))
                    ret = AmcHelper.BuildRegex(AmcHelper.FormatAmcCode(AmoCode)).IsMatch(AmcHelper.FormatAmcCode(_amoCode));
                else
                    ret = AmcHelper.FormatAmcCode(_amoCode) == AmcHelper.FormatAmcCode(AmoCode);
            }
            return ret;
        }

        /// <summary>
        /// Concatenates Mutnum left-padded with '0' to AmcHelper.MutnumLength, AmoCode left-padded
        /// to AmcHelper.SecondaryEndPointLength and AmcCode left-padded to 10, then upper-cases the
        /// whole key; null fields count as "". PadLeft never truncates, so an overlong value
        /// lengthens the key and shifts later parts. Example: AmcCode "12ab" ends the key with
        /// "00000012AB".
        /// </summary>
        public override string GetCompositeKey()
        {
            return ((Mutnum??"").PadLeft(AmcHelper.MutnumLength, '0') + (AmoCode??"").PadLeft(AmcHelper.SecondaryEndPointLength, '0') + (AmcCode??"").PadLeft(10, '0')).ToUpper();
        }
        #endregion //Helpers------------------------------------
    }
}
