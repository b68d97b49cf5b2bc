/*
 * Holds one record of the AmcGrouping SQLite table: category and speciality enums, an AmcCode with
 * designation, a convention type and designation, a secondary endpoint, a signatory code and name,
 * a CSV-import flag, and an id, byte timestamp, user stamp and date. Overrides of the generic base
 * class copy, track changes, merge three ways and compare field by field. Each calls its base
 * version first and handles the id and stamps only when medical properties are requested. Id,
 * TimeStampDatas, TimeStamp and UserStamp alias those stamps. IsLikeAmcCode matches a code against
 * a stored value that may hold '?' wildcards, and GetCompositeKey builds an upper-case key from
 * six fields.
 */
using Newtonsoft.Json;
using Selvolia.Data.Entity;
using Selvolia.DataClasses;
using Selvolia.Medical.Contract.Portable;
using Selvolia.Medical.WebApi.Contract.Client.Wcf.DataContracts;
using Selvolia.Portable;
using Selvolia.WebApi.Contract.Client;
using Selvolia.WebApi.Contract.Client.Wcf.DataContracts;
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    [TableAttribute("AmcGrouping")]
    public class AmcGrouping : AlbusAirMobileNormedFile<AmcGrouping>, IAmcGroupingConvention
    {
        /// <summary>
        /// Gives every string property "" so no text starts as null, which IsLikeAmcCode's Contains
        /// call depends on; CategoryCode and SpecialityCode are not set and hold their enum's zero
        /// value.
        /// </summary>
        public AmcGrouping()
        {
            AmcCode = "";
            AmcDesignation = "";
            ConventionType = "";
            ConventionDesignation = "";
            SecondaryEndPoint = "";
            SignatoryCode = "";
            SignatoryName = "";
        }
        /// <summary>
        /// Copies every field from _rhs, stamps included, without reporting changes; unlike
        /// InitWith it also copies a Guid.Empty user stamp and keeps the date's milliseconds.
        /// </summary>
        public AmcGrouping(AmcGrouping _rhs)
            : this()
        {
            AmcGroupingId = _rhs.AmcGroupingId;
            // By operator precedence the first test means "exactly one side is null" and the
            // second "both non-null with different bytes"; two nulls or equal contents leave the
            // field alone. Only the reference is assigned, so both objects share one array.
            if ((AmcGroupingTs != null || _rhs.AmcGroupingTs != null) && (AmcGroupingTs == null && _rhs.AmcGroupingTs != null) || (AmcGroupingTs != null && _rhs.AmcGroupingTs == null))
            {
                AmcGroupingTs = _rhs.AmcGroupingTs;
            }
            else if (_rhs.AmcGroupingTs != null && AmcGroupingTs != null && !AmcGroupingTs.SequenceEqual(_rhs.AmcGroupingTs))
            {
                AmcGroupingTs = _rhs.AmcGroupingTs;
            }
            AmcGroupingUs = _rhs.AmcGroupingUs;
            AmcGroupingDt = _rhs.AmcGroupingDt;
            CategoryCode = _rhs.CategoryCode;
            SpecialityCode = _rhs.SpecialityCode;
            AmcCode = _rhs.AmcCode;
            AmcDesignation = _rhs.AmcDesignation;
            ConventionType = _rhs.ConventionType;
            ConventionDesignation = _rhs.ConventionDesignation;
            SecondaryEndPoint = _rhs.SecondaryEndPoint;
            SignatoryCode = _rhs.SignatoryCode;
            SignatoryName = _rhs.SignatoryName;
            CsvImported = _rhs.CsvImported;
        }
        /// <summary>
        /// Copies each differing field from _rhs and returns true when a counted change happened;
        /// ret starts from the base result, so a change found there is kept. The enums, strings and
        /// CsvImported are compared whatever the flags are.
        /// </summary>
        protected override bool InitWith(AmcGrouping _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool ret = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // The id and the three stamp fields take part only when _includeMedicalProperties is
            // set.
            if (_includeMedicalProperties)
            {
                if (AmcGroupingId != _rhs.AmcGroupingId)
                {
                    AmcGroupingId = _rhs.AmcGroupingId;
                    ret = true;
                }
                // A timestamp difference is always copied, but it marks a change only when
                // _includeTimeStampChanges is true; ret |= false leaves an earlier true untouched.
                if ((AmcGroupingTs != null || _rhs.AmcGroupingTs != null) && (AmcGroupingTs == null && _rhs.AmcGroupingTs != null) || (AmcGroupingTs != null && _rhs.AmcGroupingTs == null))
                {
                    AmcGroupingTs = _rhs.AmcGroupingTs;
                    ret |= _includeTimeStampChanges;
                }
                else if (_rhs.AmcGroupingTs != null && AmcGroupingTs != null && !AmcGroupingTs.SequenceEqual(_rhs.AmcGroupingTs))
                {
                    AmcGroupingTs = _rhs.AmcGroupingTs;
                    ret |= _includeTimeStampChanges;
                }
                // An empty user stamp in _rhs is never copied: current value X and _rhs Guid.Empty
                // leave X in place with no change reported.
                if (AmcGroupingUs != _rhs.AmcGroupingUs && _rhs.AmcGroupingUs != Guid.Empty)
                {
                    AmcGroupingUs = _rhs.AmcGroupingUs;
                    ret = true;
                }
                // Both dates lose their own millisecond component before comparing, so
                // 08:15:30.004 and 08:15:30.999 both become 08:15:30 and are equal;
                // sub-millisecond ticks remain. A real difference copies the full value,
                // milliseconds included.
                if (AmcGroupingDt.AddMilliseconds(-AmcGroupingDt.Millisecond) != _rhs.AmcGroupingDt.AddMilliseconds(-_rhs.AmcGroupingDt.Millisecond))
                {
                    AmcGroupingDt = _rhs.AmcGroupingDt;
                    ret = true;
                }
            }
            // The enums compare by underlying value; string fields use ordinal equality, so a
            // case-only change counts.
            if (CategoryCode != _rhs.CategoryCode)
            {
                CategoryCode = _rhs.CategoryCode;
                ret = true;
            }
            if (SpecialityCode != _rhs.SpecialityCode)
            {
                SpecialityCode = _rhs.SpecialityCode;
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
            if (ConventionType != _rhs.ConventionType)
            {
                ConventionType = _rhs.ConventionType;
                ret = true;
            }
            if (ConventionDesignation != _rhs.ConventionDesignation)
            {
                ConventionDesignation = _rhs.ConventionDesignation;
                ret = true;
            }
            if (SecondaryEndPoint != _rhs.SecondaryEndPoint)
            {
                SecondaryEndPoint = _rhs.SecondaryEndPoint;
                ret = true;
            }
            if (SignatoryCode != _rhs.SignatoryCode)
            {
                SignatoryCode = _rhs.SignatoryCode;
                ret = true;
            }
            if (SignatoryName != _rhs.SignatoryName)
            {
                SignatoryName = _rhs.SignatoryName;
                ret = true;
            }
            if (CsvImported != _rhs.CsvImported)
            {
                CsvImported = _rhs.CsvImported;
                ret = true;
            }
            // No navigation properties are declared here, yet requesting them always reports a
            // change.
            if (_includeNavigationProperties)
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// For each field, _editedEntity and _updatedEntity are compared with _historycalEntity:
        /// the edited value is used only when it differs and the updated one does not; in every
        /// other case the updated value is used. Example: historical 1, updated 1, edited 2 gives
        /// 2; historical 1, updated 3, edited 2 gives 3. The id and stamp fields are not touched
        /// here.
        /// </summary>
        protected override void Merge(AmcGrouping _historycalEntity, AmcGrouping _updatedEntity, AmcGrouping _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.CategoryCode != _editedEntity.CategoryCode)
            {
                if (_historycalEntity.CategoryCode == _updatedEntity.CategoryCode)
                    CategoryCode = _editedEntity.CategoryCode;
                else
                    CategoryCode = _updatedEntity.CategoryCode;
            }
            else
                CategoryCode = _updatedEntity.CategoryCode;

            if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
            {
                if (_historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode)
                    SpecialityCode = _editedEntity.SpecialityCode;
                else
                    SpecialityCode = _updatedEntity.SpecialityCode;
            }
            else
                SpecialityCode = _updatedEntity.SpecialityCode;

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

            if (_historycalEntity.ConventionType != _editedEntity.ConventionType)
            {
                if (_historycalEntity.ConventionType == _updatedEntity.ConventionType)
                    ConventionType = _editedEntity.ConventionType;
                else
                    ConventionType = _updatedEntity.ConventionType;
            }
            else
                ConventionType = _updatedEntity.ConventionType;

            if (_historycalEntity.ConventionDesignation != _editedEntity.ConventionDesignation)
            {
                if (_historycalEntity.ConventionDesignation == _updatedEntity.ConventionDesignation)
                    ConventionDesignation = _editedEntity.ConventionDesignation;
                else
                    ConventionDesignation = _updatedEntity.ConventionDesignation;
            }
            else
                ConventionDesignation = _updatedEntity.ConventionDesignation;

            if (_historycalEntity.SecondaryEndPoint != _editedEntity.SecondaryEndPoint)
            {
                if (_historycalEntity.SecondaryEndPoint == _updatedEntity.SecondaryEndPoint)
                    SecondaryEndPoint = _editedEntity.SecondaryEndPoint;
                else
                    SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            }
            else
                SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;

            if (_historycalEntity.SignatoryCode != _editedEntity.SignatoryCode)
            {
                if (_historycalEntity.SignatoryCode == _updatedEntity.SignatoryCode)
                    SignatoryCode = _editedEntity.SignatoryCode;
                else
                    SignatoryCode = _updatedEntity.SignatoryCode;
            }
            else
                SignatoryCode = _updatedEntity.SignatoryCode;

            if (_historycalEntity.SignatoryName != _editedEntity.SignatoryName)
            {
                if (_historycalEntity.SignatoryName == _updatedEntity.SignatoryName)
                    SignatoryName = _editedEntity.SignatoryName;
                else
                    SignatoryName = _updatedEntity.SignatoryName;
            }
            else
                SignatoryName = _updatedEntity.SignatoryName;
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
        /// millisecond-stripped date; a Guid.Empty user stamp in _rhs counts as a difference here,
        /// unlike in InitWith.
        /// </summary>
        public override bool IsSame(AmcGrouping _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return false;
            if (_includeMedicalProperties)
            {
                if (AmcGroupingId != _rhs.AmcGroupingId)
                    return false;
                // Exactly one null timestamp means different; two nulls are equal and skip the
                // byte comparison.
                if ((AmcGroupingTs != null || _rhs.AmcGroupingTs != null) && (AmcGroupingTs == null && _rhs.AmcGroupingTs != null) || (AmcGroupingTs != null && _rhs.AmcGroupingTs == null))
                    return false;
                else if (AmcGroupingTs != null && _rhs.AmcGroupingTs != null && !AmcGroupingTs.SequenceEqual(_rhs.AmcGroupingTs))
                    return false;
                if (AmcGroupingUs != _rhs.AmcGroupingUs)
                    return false;
                if (AmcGroupingDt.AddMilliseconds(-AmcGroupingDt.Millisecond) != _rhs.AmcGroupingDt.AddMilliseconds(-_rhs.AmcGroupingDt.Millisecond))
                    return false;
            }
            if (CategoryCode != _rhs.CategoryCode)
                return false;
            else if (SpecialityCode != _rhs.SpecialityCode)
                return false;
            else if (AmcCode != _rhs.AmcCode)
                return false;
            else if (AmcDesignation != _rhs.AmcDesignation)
                return false;
            else if (ConventionType != _rhs.ConventionType)
                return false;
            else if (ConventionDesignation != _rhs.ConventionDesignation)
                return false;
            else if (SecondaryEndPoint != _rhs.SecondaryEndPoint)
                return false;
            else if (SignatoryCode != _rhs.SignatoryCode)
                return false;
            else if (SignatoryName != _rhs.SignatoryName)
                return false;
            else if (CsvImported != _rhs.CsvImported)
                return false;
            return true;
        }

        #region IAmcGrouping Members----------------------------------------------
        /// <summary>
        /// Backing value of the Id override, stored under this column name.
        /// </summary>
        public Guid AmcGroupingId
        {
            get;
            set;
        }
        /// <summary>
        /// May be null; compared by content with SequenceEqual in InitWith and IsSame, with null
        /// versus non-null counted as different.
        /// </summary>
        public byte[] AmcGroupingTs
        {
            get;
            set;
        }
        public Guid AmcGroupingUs
        {
            get;
            set;
        }
        public DateTime AmcGroupingDt
        {
            get;
            set;
        }
        /// <summary>
        /// Not set by the constructor, so a new instance starts at the enum's zero value;
        /// GetCompositeKey writes it as an int.
        /// </summary>
        public eCategoryCode CategoryCode
        {
            get;
            set;
        }
        /// <summary>
        /// Not set by the constructor either; its int value forms the second part of the composite
        /// key.
        /// </summary>
        public eSpecialityCode SpecialityCode
        {
            get;
            set;
        }
        /// <summary>
        /// Tells annotation-aware binding not to turn "" into null, keeping the "" the constructor
        /// sets.
        /// </summary>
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
        public String ConventionType
        {
            get;
            set;
        }
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ConventionDesignation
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
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String SignatoryCode
        {
            get;
            set;
        }
        [System.ComponentModel.DataAnnotations.DisplayFormat(ConvertEmptyStringToNull = false)]
        public String SignatoryName
        {
            get;
            set;
        }
        public Boolean CsvImported
        {
            get;
            set;
        }
        #endregion //IAmcGrouping Members-----------------------------------------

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
        /// AmcGroupingId.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return AmcGroupingId;
            }
            set
            {
                AmcGroupingId = value;
            }
        }
        /// <summary>
        /// Alias of AmcGroupingTs, not stored as its own column.
        /// </summary>
        [Ignore]
        public override Byte[] TimeStampDatas
        {
            get
            {
                return AmcGroupingTs;
            }
            set
            {
                AmcGroupingTs = value;
            }
        }
        /// <summary>
        /// Alias of AmcGroupingDt.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return AmcGroupingDt;
            }
            set
            {
                AmcGroupingDt = value;
            }
        }
        /// <summary>
        /// Alias of AmcGroupingUs.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return AmcGroupingUs;
            }
            set
            {
                AmcGroupingUs = value;
            }
        }
        #endregion //IAlbusAirMobileStructuredEntity Members-------------------------

        #region IMedicalObject Members-------------------------------
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.AmcGrouping;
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
        #region Helpers-------------------------------------
        /// <summary>
        /// Only a '?' in the stored AmcCode selects the regex from AmcHelper.BuildRegex; a '?' in
        /// _amcCode is an ordinary character. Both sides pass through FormatAmcCode first, and the
        /// stored AmcCode must be non-null because Contains is called on it.
        /// </summary>
        public bool IsLikeAmcCode(String _amcCode)
        {
            var ret = false;
            if (AmcCode.Contains('?'))
                ret = AmcHelper.BuildRegex(AmcHelper.FormatAmcCode(AmcCode)).IsMatch(AmcHelper.FormatAmcCode(_amcCode));
            else
                ret = AmcHelper.FormatAmcCode(_amcCode) == AmcHelper.FormatAmcCode(AmcCode);
            return ret;
        }
        /// <summary>
        /// Builds the key from CategoryCode and SpecialityCode as ints passed to PadLeft0 with
        /// widths 1 and 2, SignatoryCode left-padded with '0' to 10, ConventionType right-padded
        /// with spaces to 2, SecondaryEndPoint right-padded to AmcHelper.SecondaryEndPointLength
        /// and AmcCode left-padded with '0' to 10, then upper-cases it. Example: ConventionType "a"
        /// gives "A " and SignatoryCode "123" gives "0000000123". Null strings count as ""; padding
        /// never truncates, so an overlong value shifts later parts.
        /// </summary>
        public override string GetCompositeKey()
        {
            return (((int)CategoryCode).PadLeft0(1, true) + ((int)SpecialityCode).PadLeft0(2, true) + (SignatoryCode??"").PadLeft(10, '0') + (ConventionType??"").PadRight(2) + (SecondaryEndPoint??"").PadRight(AmcHelper.SecondaryEndPointLength) + (AmcCode??"").PadLeft(10, '0')).ToUpper();
        }
        #endregion //Helpers-----------------------------------
    }
}
