/*
 * Maps a Vitale's work accident references to an SQLite table, as three sets of AmoCode, BgdhCode
 * and Identifier strings. It supplies the hooks its generic base entity calls for copying,
 * syncing, three-way merging and comparing instances. Id, TimeStampDatas, TimeStamp and UserStamp
 * are unstored aliases of the bookkeeping columns. The constructor starts every string empty, and
 * DisplayFormat asks binders to keep empty input as empty rather than null. InitWith, Merge and
 * IsSame call their base versions first and then handle the nine strings one by one with ordinal
 * equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Work accident references of a "Vitale"
    /// </summary>
    [SQLite.Table("VitaleWorkAccident")]
    public class VitaleWorkAccident
        : AlbusAirMobileObject<VitaleWorkAccident>
    {
        #region Overrides

        /// <summary>
        /// Ignore avoids a duplicate stored key; reads and writes pass through to
        /// VitaleWorkAccidentId.
        /// </summary>
        [SQLite.Ignore()]
        public override Guid Id
        {
            get
            {
                return VitaleWorkAccidentId;
            }
            set
            {
                VitaleWorkAccidentId = value;
            }
        }

        /// <summary>
        /// Byte timestamp alias, stored only as VitaleWorkAccidentTs.
        /// </summary>
        [SQLite.Ignore()]
        public override byte[] TimeStampDatas
        {
            get
            {
                return VitaleWorkAccidentTs;
            }
            set
            {
                VitaleWorkAccidentTs = value;
            }
        }

        /// <summary>
        /// Last-update date alias; InitWith and IsSame compare it without its millisecond part.
        /// </summary>
        [SQLite.Ignore()]
        public override DateTime TimeStamp
        {
            get
            {
                return VitaleWorkAccidentDt;
            }
            set
            {
                VitaleWorkAccidentDt = value;
            }
        }

        /// <summary>
        /// User alias; InitWith never overwrites it with an empty Guid.
        /// </summary>
        [SQLite.Ignore()]
        public override Guid UserStamp
        {
            get
            {
                return VitaleWorkAccidentUs;
            }
            set
            {
                VitaleWorkAccidentUs = value;
            }
        }

        /// <summary>
        /// Getter-only type tag, so every instance reports VitaleWorkAccident.
        /// </summary>
        [SQLite.Ignore()]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.VitaleWorkAccident; }

        }

        /// <summary>
        /// Nothing in the class varies this, so every row counts as health data.
        /// </summary>
        [SQLite.Ignore()]
        public override bool ContainsHealthData
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Starting the nine strings at "" rather than null matters because InitWith, Merge and
        /// IsSame use string ==, under which null and "" differ and would count as a change.
        /// </summary>
        public VitaleWorkAccident()
            : base()
        {

            this.AmoCode = "";
            this.BgdhCode = "";
            this.Identifier = "";
            this.AmoCode1 = "";
            this.BgdhCode1 = "";
            this.Identifier1 = "";
            this.AmoCode2 = "";
            this.BgdhCode2 = "";
            this.Identifier2 = "";
        }


        /// <summary>
        /// Copies every column from _rhs but not the Vitale object. The timestamp array is shared
        /// by reference, so byte changes through one instance show in the other. As this() leaves
        /// the timestamp null, the check only skips the assignment when _rhs's timestamp is null
        /// too. A null string in _rhs replaces the constructor's empty default.
        /// </summary>
        public VitaleWorkAccident(VitaleWorkAccident _rhs)
            : this()
        {
            this.VitaleWorkAccidentId = _rhs.VitaleWorkAccidentId;
            if ((VitaleWorkAccidentTs == null && _rhs.VitaleWorkAccidentTs == null) || (_rhs.VitaleWorkAccidentTs != null && VitaleWorkAccidentTs != null && _rhs.VitaleWorkAccidentTs.SequenceEqual(VitaleWorkAccidentTs)))
            { }
            else
            {
                if (_rhs.VitaleWorkAccidentTs == null)
                {
                    this.VitaleWorkAccidentTs = null;
                }
                else
                {
                    this.VitaleWorkAccidentTs = _rhs.VitaleWorkAccidentTs;
                }
            }
            this.VitaleWorkAccidentUs = _rhs.VitaleWorkAccidentUs;
            this.VitaleWorkAccidentDt = _rhs.VitaleWorkAccidentDt;
            this.AmoCode = _rhs.AmoCode;
            this.BgdhCode = _rhs.BgdhCode;
            this.Identifier = _rhs.Identifier;
            this.AmoCode1 = _rhs.AmoCode1;
            this.BgdhCode1 = _rhs.BgdhCode1;
            this.Identifier1 = _rhs.Identifier1;
            this.AmoCode2 = _rhs.AmoCode2;
            this.BgdhCode2 = _rhs.BgdhCode2;
            this.Identifier2 = _rhs.Identifier2;
        }

        #endregion

        /// <summary>
        /// Copies differing values from _rhs and returns true if anything counted as a change,
        /// starting from whatever the base reported. The key, timestamp, user and date columns are
        /// only looked at when _includeMedicalProperties is set; the nine strings are compared in
        /// every call.
        /// </summary>
        protected override bool InitWith(VitaleWorkAccident _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var modified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (VitaleWorkAccidentId != _rhs.VitaleWorkAccidentId)
                {
                    VitaleWorkAccidentId = _rhs.VitaleWorkAccidentId;
                    modified = true;
                }
                if ((VitaleWorkAccidentTs == null && _rhs.VitaleWorkAccidentTs == null) || (_rhs.VitaleWorkAccidentTs != null && VitaleWorkAccidentTs != null && _rhs.VitaleWorkAccidentTs.SequenceEqual(VitaleWorkAccidentTs)))
                { }
                else
                {
                    if (_rhs.VitaleWorkAccidentTs == null)
                    {
                        this.VitaleWorkAccidentTs = null;
                    }
                    else
                    {
                        this.VitaleWorkAccidentTs = _rhs.VitaleWorkAccidentTs;
                    }

                    // A different timestamp is stored either way, but it marks the row modified
                    // only when _includeTimeStampChanges is set.
                    modified |= _includeTimeStampChanges;
                }
                // An empty user Guid coming from _rhs leaves the current user in place.
                if (VitaleWorkAccidentUs != _rhs.VitaleWorkAccidentUs && _rhs.VitaleWorkAccidentUs != Guid.Empty)
                {
                    VitaleWorkAccidentUs = _rhs.VitaleWorkAccidentUs;
                    modified = true;
                }
                // Removing Millisecond makes 08:00:12.100 and 08:00:12.750 count as equal, so the
                // local value stays; 08:00:13.100 differs and is copied along with its
                // milliseconds.
                if (VitaleWorkAccidentDt.AddMilliseconds(-VitaleWorkAccidentDt.Millisecond) != _rhs.VitaleWorkAccidentDt.AddMilliseconds(-_rhs.VitaleWorkAccidentDt.Millisecond))
                {
                    VitaleWorkAccidentDt = _rhs.VitaleWorkAccidentDt;
                    modified = true;
                }
            }

            // Ordinal, case-sensitive checks: "ab" against "AB" copies and marks modified, and
            // null against "" counts as a change.
            if (AmoCode != _rhs.AmoCode) { AmoCode = _rhs.AmoCode; modified = true; }
            if (BgdhCode != _rhs.BgdhCode) { BgdhCode = _rhs.BgdhCode; modified = true; }
            if (Identifier != _rhs.Identifier) { Identifier = _rhs.Identifier; modified = true; }
            if (AmoCode1 != _rhs.AmoCode1) { AmoCode1 = _rhs.AmoCode1; modified = true; }
            if (BgdhCode1 != _rhs.BgdhCode1) { BgdhCode1 = _rhs.BgdhCode1; modified = true; }
            if (Identifier1 != _rhs.Identifier1) { Identifier1 = _rhs.Identifier1; modified = true; }
            if (AmoCode2 != _rhs.AmoCode2) { AmoCode2 = _rhs.AmoCode2; modified = true; }
            if (BgdhCode2 != _rhs.BgdhCode2) { BgdhCode2 = _rhs.BgdhCode2; modified = true; }
            if (Identifier2 != _rhs.Identifier2) { Identifier2 = _rhs.Identifier2; modified = true; }
            // Navigation is copied whenever the flag is set, and it counts as a change even when
            // it is the same object.
            if (_includeNavigationProperties)
            {
                modified = true;
                this.Vitale = _rhs.Vitale;
            }

            return modified;
        }

        /// <summary>
        /// Three-way merge of each string. _historycalEntity is the common starting point,
        /// _editedEntity the local edit and _updatedEntity the incoming version. The edit survives
        /// only if it changed and the update did not; otherwise the update wins. Example: history
        /// "A", edited "B" and updated "A" gives "B"; with updated "C" the result is "C", and the
        /// edit is dropped.
        /// </summary>
        protected override void Merge(VitaleWorkAccident _historycalEntity, VitaleWorkAccident _updatedEntity, VitaleWorkAccident _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // Each of the nine blocks below applies the same rule independently, so one merged row
            // can mix edited and updated strings.
            if (_historycalEntity.AmoCode != _editedEntity.AmoCode)
            {
                if (_historycalEntity.AmoCode == _updatedEntity.AmoCode) this.AmoCode = _editedEntity.AmoCode; else this.AmoCode = _updatedEntity.AmoCode;
            }
            else this.AmoCode = _updatedEntity.AmoCode;
            if (_historycalEntity.BgdhCode != _editedEntity.BgdhCode)
            {
                if (_historycalEntity.BgdhCode == _updatedEntity.BgdhCode) this.BgdhCode = _editedEntity.BgdhCode; else this.BgdhCode = _updatedEntity.BgdhCode;
            }
            else this.BgdhCode = _updatedEntity.BgdhCode;
            if (_historycalEntity.Identifier != _editedEntity.Identifier)
            {
                if (_historycalEntity.Identifier == _updatedEntity.Identifier) this.Identifier = _editedEntity.Identifier; else this.Identifier = _updatedEntity.Identifier;
            }
            else this.Identifier = _updatedEntity.Identifier;
            if (_historycalEntity.AmoCode1 != _editedEntity.AmoCode1)
            {
                if (_historycalEntity.AmoCode1 == _updatedEntity.AmoCode1) this.AmoCode1 = _editedEntity.AmoCode1; else this.AmoCode1 = _updatedEntity.AmoCode1;
            }
            else this.AmoCode1 = _updatedEntity.AmoCode1;
            if (_historycalEntity.BgdhCode1 != _editedEntity.BgdhCode1)
            {
                if (_historycalEntity.BgdhCode1 == _updatedEntity.BgdhCode1) this.BgdhCode1 = _editedEntity.BgdhCode1; else this.BgdhCode1 = _updatedEntity.BgdhCode1;
            }
            else this.BgdhCode1 = _updatedEntity.BgdhCode1;
            if (_historycalEntity.Identifier1 != _editedEntity.Identifier1)
            {
                if (_historycalEntity.Identifier1 == _updatedEntity.Identifier1) this.Identifier1 = _editedEntity.Identifier1; else this.Identifier1 = _updatedEntity.Identifier1;
            }
            else this.Identifier1 = _updatedEntity.Identifier1;
            if (_historycalEntity.AmoCode2 != _editedEntity.AmoCode2)
            {
                if (_historycalEntity.AmoCode2 == _updatedEntity.AmoCode2) this.AmoCode2 = _editedEntity.AmoCode2; else this.AmoCode2 = _updatedEntity.AmoCode2;
            }
            else this.AmoCode2 = _updatedEntity.AmoCode2;
            if (_historycalEntity.BgdhCode2 != _editedEntity.BgdhCode2)
            {
                if (_historycalEntity.BgdhCode2 == _updatedEntity.BgdhCode2) this.BgdhCode2 = _editedEntity.BgdhCode2; else this.BgdhCode2 = _updatedEntity.BgdhCode2;
            }
            else this.BgdhCode2 = _updatedEntity.BgdhCode2;
            if (_historycalEntity.Identifier2 != _editedEntity.Identifier2)
            {
                if (_historycalEntity.Identifier2 == _updatedEntity.Identifier2) this.Identifier2 = _editedEntity.Identifier2; else this.Identifier2 = _updatedEntity.Identifier2;
            }
            else this.Identifier2 = _updatedEntity.Identifier2;
        }

        /// <summary>
        /// True only if the base agrees and every compared column matches; with
        /// _includeMedicalProperties false, the key, timestamp, user and date columns are skipped.
        /// The Vitale object is not compared here.
        /// </summary>
        public override bool IsSame(VitaleWorkAccident _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties))
            {
                if (_includeMedicalProperties)
                {
                    if (VitaleWorkAccidentId != _rhs.VitaleWorkAccidentId) return false;
                    // Timestamps differ when exactly one is null, or when both are set and their
                    // bytes differ; two nulls match.
                    if (((VitaleWorkAccidentTs != null || _rhs.VitaleWorkAccidentTs != null) && (VitaleWorkAccidentTs == null || _rhs.VitaleWorkAccidentTs == null)) || (VitaleWorkAccidentTs != null && _rhs.VitaleWorkAccidentTs != null && !_rhs.VitaleWorkAccidentTs.SequenceEqual(VitaleWorkAccidentTs))) return false;
                    if (VitaleWorkAccidentUs != _rhs.VitaleWorkAccidentUs) return false;
                    // Dates match when they are equal after removing Millisecond, e.g. .100
                    // against .750 within the same second.
                    if (VitaleWorkAccidentDt.AddMilliseconds(-VitaleWorkAccidentDt.Millisecond) != _rhs.VitaleWorkAccidentDt.AddMilliseconds(-_rhs.VitaleWorkAccidentDt.Millisecond)) return false;
                }
                // String comparisons are ordinal and case-sensitive, and null
                // differs from an empty string.
                if (AmoCode != _rhs.AmoCode) return false;
                if (BgdhCode != _rhs.BgdhCode) return false;
                if (Identifier != _rhs.Identifier) return false;
                if (AmoCode1 != _rhs.AmoCode1) return false;
                if (BgdhCode1 != _rhs.BgdhCode1) return false;
                if (Identifier1 != _rhs.Identifier1) return false;
                if (AmoCode2 != _rhs.AmoCode2) return false;
                if (BgdhCode2 != _rhs.BgdhCode2) return false;
                if (Identifier2 != _rhs.Identifier2) return false;
                return true;
            }
            else return false;
        }

        #region Properties

        #region Medical-Database Table Fields

        /// <summary>
        /// Primary key (unique identifier for a VitaleWorkAccident)
        /// </summary>
        public Guid VitaleWorkAccidentId { get; set; }
        /// <summary>
        /// Timestamp of the last record change
        /// </summary>
        public byte[] VitaleWorkAccidentTs { get; set; }
        /// <summary>
        /// User of the last update
        /// </summary>
        public Guid VitaleWorkAccidentUs { get; set; }
        /// <summary>
        /// DateTime of the last update
        /// </summary>
        public DateTime VitaleWorkAccidentDt { get; set; }
        /// <summary>
        /// ConvertEmptyStringToNull = false tells data-annotation-aware binders to keep an empty
        /// value as "", in line with the constructor defaults.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmoCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string BgdhCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Identifier { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmoCode1 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string BgdhCode1 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Identifier1 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmoCode2 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string BgdhCode2 { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Identifier2 { get; set; }


        #endregion

        #region Navigation Properties

        /// <summary>
        /// Ignore keeps the object out of the table; it is set and read through
        /// NavigationProperties below.
        /// </summary>
        [SQLite.Ignore()]
        public Vitale Vitale { get; set; }

        #endregion

        #endregion


        /// <summary>
        /// A new one-element array is built on each read. The setter delegate casts an untyped
        /// entity to Vitale, so another type throws InvalidCastException. The key delegate writes
        /// the received id into VitaleWorkAccidentId, which is this row's own primary key.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new[] { new NavigationProperty((e) => Vitale = ((Vitale)e), () => Vitale, (id) => this.VitaleWorkAccidentId = id) };
            }
        }


        /// <summary>
        /// No child collections: an empty array on every read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { };
            }
        }
    }
}
