/*
 * Keeps one row of a SQLite table for a trust transmitter with a name and an email. In memory it
 * also holds two sets of related records: SvTrustTransmitterHp entries and SvStandardizedFileIn
 * records. The base class's generic Id, TimeStampDatas, TimeStamp and UserStamp members read and
 * write this type's own id, byte timestamp, date and user columns. InitWith, Merge and IsSame
 * follow the same field rules as SvStandardizedFileIn: a copy that reports changes, a three-way
 * merge, and a comparison that ignores millisecond differences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Un "transmetteur de confiance" : expéditeur de "messages" à intégrer dans Albusair.
    /// </summary>
    [SQLite.Table("SvTrustTransmitter")]
    public partial class SvTrustTransmitter
    {
        /// <summary>
        /// Name and Email start empty, and both child sets start as new empty HashSets, so a new
        /// instance never yields a null set from NavigationCollections.
        /// </summary>
        public SvTrustTransmitter()
        {
            Name = "";
            Email = "";
            SvTrustTransmitterHps = new HashSet<SvTrustTransmitterHp>();
            SvStandardizedFileIns = new HashSet<SvStandardizedFileIn>();
        }

        /// <summary>
        /// Copies the stored fields of _rhs. The child sets are not copied, so the copy keeps its
        /// own empty sets.
        /// </summary>
        public SvTrustTransmitter(SvTrustTransmitter _rhs)
            : this()
        {
            //
            // for IWebEntity
            //
            this.SvTrustTransmitterId = _rhs.SvTrustTransmitterId;

            // The constructor leaves the timestamp null, so a non-null array from _rhs is taken by
            // reference and shared.
            if((this.SvTrustTransmitterTs == null) && (_rhs.SvTrustTransmitterTs != null)
                || (this.SvTrustTransmitterTs != null) && (_rhs.SvTrustTransmitterTs == null))
            {
                this.SvTrustTransmitterTs = _rhs.SvTrustTransmitterTs;
            }
            else if((_rhs.SvTrustTransmitterTs != null) && (this.SvTrustTransmitterTs != null)
                    && !this.SvTrustTransmitterTs.SequenceEqual(_rhs.SvTrustTransmitterTs))
            {
                this.SvTrustTransmitterTs = _rhs.SvTrustTransmitterTs;
            }
            // The user stamp and date are copied as they are, even an empty Guid.
            this.SvTrustTransmitterUs = _rhs.SvTrustTransmitterUs;
            this.SvTrustTransmitterDt = _rhs.SvTrustTransmitterDt;
            //
            // for IObjectEntity
            //
            this.Name = _rhs.Name;

            this.Email = _rhs.Email;
        }
    }

    public partial class SvTrustTransmitter
        : AlbusAirMobileObject<SvTrustTransmitter>
    {
        /// <summary>
        /// Routes the base Id to SvTrustTransmitterId. Ignore keeps the SQLite mapping from adding
        /// an extra column.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get
            {
                return this.SvTrustTransmitterId;
            }
            set
            {
                this.SvTrustTransmitterId = value;
            }
        }

        /// <summary>
        /// Generic view of SvTrustTransmitterTs; it reads and writes the same array reference.
        /// </summary>
        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return this.SvTrustTransmitterTs;
            }
            set
            {
                this.SvTrustTransmitterTs = value;
            }
        }

        /// <summary>
        /// Generic view of the row date SvTrustTransmitterDt.
        /// </summary>
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return this.SvTrustTransmitterDt;
            }
            set
            {
                this.SvTrustTransmitterDt = value;
            }
        }

        /// <summary>
        /// Generic view of the user stamp SvTrustTransmitterUs.
        /// </summary>
        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get
            {
                return this.SvTrustTransmitterUs;
            }
            set
            {
                this.SvTrustTransmitterUs = value;
            }
        }

        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.SvTrustTransmitter; }
        }

        /// <summary>
        /// Always false for this type, and not stored.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }

        /// <summary>
        /// Copies fields from _rhs and returns true when a copied value differed, when the base
        /// reported a change, or when navigation sets are included. The id and stamps are handled
        /// only with _includeMedicalProperties, and changed timestamp bytes count only with
        /// _includeTimeStampChanges.
        /// </summary>
        protected override bool InitWith(SvTrustTransmitter _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var toRet = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if(_includeMedicalProperties)
            {
                if(this.SvTrustTransmitterId != _rhs.SvTrustTransmitterId)
                {
                    this.SvTrustTransmitterId = _rhs.SvTrustTransmitterId;
                    toRet = true;
                }

                // A null array against a non-null one is a change, and two non-null arrays are
                // compared byte by byte. The bytes are stored in every case but count only under
                // the timestamp flag.
                if((this.SvTrustTransmitterTs == null) && (_rhs.SvTrustTransmitterTs != null)
                    || (this.SvTrustTransmitterTs != null) && (_rhs.SvTrustTransmitterTs == null))
                {
                    this.SvTrustTransmitterTs = _rhs.SvTrustTransmitterTs;

                    toRet |= _includeTimeStampChanges;
                }
                else if((_rhs.SvTrustTransmitterTs != null) && (this.SvTrustTransmitterTs != null) 
                        && !this.SvTrustTransmitterTs.SequenceEqual(_rhs.SvTrustTransmitterTs))
                {
                    this.SvTrustTransmitterTs = _rhs.SvTrustTransmitterTs;

                    toRet |= _includeTimeStampChanges;
                }

                // An empty Guid on _rhs is never copied over the current user stamp.
                if((this.SvTrustTransmitterUs != _rhs.SvTrustTransmitterUs) && (_rhs.SvTrustTransmitterUs != Guid.Empty))
                {
                    this.SvTrustTransmitterUs = _rhs.SvTrustTransmitterUs;
                    toRet = true;
                }

                // The millisecond component is removed from both sides before comparing, so
                // 09:00:00.250 and 09:00:00.750 count as equal.
                if(this.SvTrustTransmitterDt.AddMilliseconds(-SvTrustTransmitterDt.Millisecond) != _rhs.SvTrustTransmitterDt.AddMilliseconds(-_rhs.SvTrustTransmitterDt.Millisecond))
                {
                    this.SvTrustTransmitterDt = _rhs.SvTrustTransmitterDt;
                    toRet = true;
                }
            }

            // Name and Email are compared and copied whatever the flags are.
            if(this.Name != _rhs.Name)
            {
                this.Name = _rhs.Name;
                toRet = true;
            }

            if(this.Email != _rhs.Email)
            {
                this.Email = _rhs.Email;
                toRet = true;
            }

            // Replaces both set references with those of _rhs, so the two instances then share the
            // same set objects. This step always reports a change.
            if(_includeNavigationProperties)
            {
                toRet = true;
                this.SvTrustTransmitterHps = _rhs.SvTrustTransmitterHps;
                this.SvStandardizedFileIns = _rhs.SvStandardizedFileIns;
            }

            return toRet;
        }

        /// <summary>
        /// Name and Email each take the edited value only when the edit changed it and the update
        /// left it as in the historical copy; otherwise the updated value is used. For example,
        /// historical Name "A", edited "B" and updated "A" gives "B", while updated "C" gives "C".
        /// </summary>
        protected override void Merge(SvTrustTransmitter _historycalEntity, SvTrustTransmitter _updatedEntity, SvTrustTransmitter _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if(_historycalEntity.Name != _editedEntity.Name)
            {
                if(_historycalEntity.Name == _updatedEntity.Name)
                    Name = _editedEntity.Name;
                else
                    Name = _updatedEntity.Name;
            }
            else
                Name = _updatedEntity.Name;

            if(_historycalEntity.Email != _editedEntity.Email)
            {
                if(_historycalEntity.Email == _updatedEntity.Email)
                    Email = _editedEntity.Email;
                else
                    Email = _updatedEntity.Email;
            }
            else
                Email = _updatedEntity.Email;
        }

        /// <summary>
        /// Stops at the first difference. This override does not compare the child sets.
        /// </summary>
        public override bool IsSame(SvTrustTransmitter _rhs, bool _includeMedicalProperties)
        {
            if(!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if(_includeMedicalProperties)
            {
                if(this.SvTrustTransmitterId != _rhs.SvTrustTransmitterId)
                    return false;

                // Timestamps match when both are null or hold the same bytes; null against
                // non-null is a difference.
                if(((this.SvTrustTransmitterTs == null) && (_rhs.SvTrustTransmitterTs != null))
                    || ((this.SvTrustTransmitterTs != null) && (_rhs.SvTrustTransmitterTs == null))
                    || ((this.SvTrustTransmitterTs != null) && (_rhs.SvTrustTransmitterTs != null)
                        && !this.SvTrustTransmitterTs.SequenceEqual(_rhs.SvTrustTransmitterTs)))
                    return false;

                // An empty user stamp is compared like any other value here.
                if(this.SvTrustTransmitterUs != _rhs.SvTrustTransmitterUs)
                    return false;

                // Dates that differ only in their millisecond component count as equal.
                if(this.SvTrustTransmitterDt.AddMilliseconds(-SvTrustTransmitterDt.Millisecond) != _rhs.SvTrustTransmitterDt.AddMilliseconds(-_rhs.SvTrustTransmitterDt.Millisecond))
                    return false;
            }

            if(this.Name != _rhs.Name)
                return false;

            if(this.Email != _rhs.Email)
                return false;

            //
            // Stop comparing at this level.
            //
            return true;
        }


        public Guid SvTrustTransmitterId { get; set; }

        public byte[] SvTrustTransmitterTs { get; set; }

        public Guid SvTrustTransmitterUs { get; set; }

        public DateTime SvTrustTransmitterDt { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Name { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Email { get; set; }

        
        
        /// <summary>
        /// Child set, not stored. The setter is private, so only this class replaces the set, as
        /// InitWith does.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<SvTrustTransmitterHp> SvTrustTransmitterHps { get; private set; }
        
        
        /// <summary>
        /// Child set of standardized files, not stored; like the set above, only this class
        /// replaces it.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<SvStandardizedFileIn> SvStandardizedFileIns { get; private set; }

        //
        // Navigation properties
        //

        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            // Returns both child sets, the SvTrustTransmitterHp set first.
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                {
                    SvTrustTransmitterHps
                    ,SvStandardizedFileIns
                };
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            // This type has no single related object with a foreign key, so the list is empty.
            get
            {
                return new NavigationProperty[] { };
            }
        }
    }
}
