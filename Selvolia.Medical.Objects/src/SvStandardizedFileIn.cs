/*
 * Keeps one row of a SQLite table for an incoming standardized file. The row links by id to an
 * incoming file record and, optionally, to a trust transmitter, and holds flags for sender
 * approval, processing and integrity, a record count and integrity error text. The base class's
 * generic Id, TimeStampDatas, TimeStamp and UserStamp members read and write this type's own id,
 * byte timestamp, date and user columns. InitWith copies another instance and reports whether
 * anything changed, Merge resolves each field three ways, and IsSame compares field by field.
 * NavigationProperties ties the two related objects to their foreign key ids, and there are no
 * child collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
    [SQLite.Table("SvStandardizedFileIn")]
    public partial class SvStandardizedFileIn
    {
        /// <summary>
        /// Every string field starts as empty text rather than null. The byte timestamp and the
        /// related objects start as null.
        /// </summary>
        public SvStandardizedFileIn()
        {
            FileName = "";
            RelativePath = "";
            CompromissedIntegrityErrorMessage = "";
            CompromissedIntegrityErrorDetail = "";
        }

        /// <summary>
        /// Copies every stored field of _rhs into a new instance. The related SvFileIn and
        /// SvTrustTransmitter objects are not copied and stay null.
        /// </summary>
        public SvStandardizedFileIn(SvStandardizedFileIn _rhs)
            : this()
        {
            //
            // for IWebEntity
            //
            this.SvStandardizedFileInId = _rhs.SvStandardizedFileInId;

            // this() leaves the timestamp null, so a non-null array on _rhs is taken here. Only
            // the reference is assigned, so both instances share the same byte array.
            if((this.SvStandardizedFileInTs == null) && (_rhs.SvStandardizedFileInTs != null)
                || (this.SvStandardizedFileInTs != null) && (_rhs.SvStandardizedFileInTs == null))
            {
                this.SvStandardizedFileInTs = _rhs.SvStandardizedFileInTs;
            }
            else if((_rhs.SvStandardizedFileInTs != null) && (this.SvStandardizedFileInTs != null)
                    && !this.SvStandardizedFileInTs.SequenceEqual(_rhs.SvStandardizedFileInTs))
            {
                this.SvStandardizedFileInTs = _rhs.SvStandardizedFileInTs;
            }
            // The user stamp and the date are copied as they are, even an empty Guid, whereas
            // InitWith skips an empty user stamp.
            this.SvStandardizedFileInUs = _rhs.SvStandardizedFileInUs;
            this.SvStandardizedFileInDt = _rhs.SvStandardizedFileInDt;
            //
            // for IObjectEntity
            //
            this.SvFileInId = _rhs.SvFileInId;

            this.SvTrustTransmitterId = _rhs.SvTrustTransmitterId;

            this.StandardizedFileType = _rhs.StandardizedFileType;

            this.SenderApproved = _rhs.SenderApproved;

            this.Processed = _rhs.Processed;

            this.ProcessedDate = _rhs.ProcessedDate;

            this.FileName = _rhs.FileName;

            this.RelativePath = _rhs.RelativePath;

            this.Intact = _rhs.Intact;

            this.RecordCount = _rhs.RecordCount;

            this.CompromissedIntegrityErrorMessage = _rhs.CompromissedIntegrityErrorMessage;

            this.CompromissedIntegrityErrorDetail = _rhs.CompromissedIntegrityErrorDetail;
        }
    }

    public partial class SvStandardizedFileIn
        : AlbusAirMobileObject<SvStandardizedFileIn>
    {
        /// <summary>
        /// Routes the base class's generic Id to SvStandardizedFileInId. Ignore keeps the SQLite
        /// mapping from adding a second column for the same value.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get
            {
                return this.SvStandardizedFileInId;
            }
            set
            {
                this.SvStandardizedFileInId = value;
            }
        }

        /// <summary>
        /// Generic view of SvStandardizedFileInTs; it reads and writes the same array reference.
        /// </summary>
        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return this.SvStandardizedFileInTs;
            }
            set
            {
                this.SvStandardizedFileInTs = value;
            }
        }

        /// <summary>
        /// Generic view of the row date SvStandardizedFileInDt, not stored separately.
        /// </summary>
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return this.SvStandardizedFileInDt;
            }
            set
            {
                this.SvStandardizedFileInDt = value;
            }
        }

        /// <summary>
        /// Generic view of the user stamp SvStandardizedFileInUs, not stored separately.
        /// </summary>
        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get
            {
                return this.SvStandardizedFileInUs;
            }
            set
            {
                this.SvStandardizedFileInUs = value;
            }
        }

        /// <summary>
        /// Fixed type tag for this entity, not stored in the table.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.SvStandardizedFileIn; }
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
        /// Copies fields from _rhs into this instance and returns true when at least one copied
        /// value differed, or when the base class or the navigation step reports a change. The
        /// flags decide which groups take part: the id and stamp fields only with
        /// _includeMedicalProperties, the related objects only with _includeNavigationProperties.
        /// Changed timestamp bytes are copied either way but count toward the result only with
        /// _includeTimeStampChanges.
        /// </summary>
        protected override bool InitWith(SvStandardizedFileIn _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // Starts from the base result. Later steps only ever set toRet to true, so a change
            // found by the base is never lost.
            var toRet = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // Without this flag, the id and the three stamp fields keep their current values.
            if(_includeMedicalProperties)
            {
                if(this.SvStandardizedFileInId != _rhs.SvStandardizedFileInId)
                {
                    this.SvStandardizedFileInId = _rhs.SvStandardizedFileInId;
                    toRet = true;
                }

                // A null array against a non-null one is a change, and two non-null arrays are
                // compared byte by byte. Two nulls, or equal bytes, leave the field as it is.
                if((this.SvStandardizedFileInTs == null) && (_rhs.SvStandardizedFileInTs != null)
                    || (this.SvStandardizedFileInTs != null) && (_rhs.SvStandardizedFileInTs == null))
                {
                    this.SvStandardizedFileInTs = _rhs.SvStandardizedFileInTs;

                    // The new bytes are stored in every case. They mark the instance as changed
                    // only when timestamp changes are asked for.
                    toRet |= _includeTimeStampChanges;
                }
                else if((_rhs.SvStandardizedFileInTs != null) && (this.SvStandardizedFileInTs != null) 
                        && !this.SvStandardizedFileInTs.SequenceEqual(_rhs.SvStandardizedFileInTs))
                {
                    this.SvStandardizedFileInTs = _rhs.SvStandardizedFileInTs;

                    toRet |= _includeTimeStampChanges;
                }

                // An empty Guid on _rhs never overwrites the current user stamp and never counts
                // as a change.
                if((this.SvStandardizedFileInUs != _rhs.SvStandardizedFileInUs) && (_rhs.SvStandardizedFileInUs != Guid.Empty))
                {
                    this.SvStandardizedFileInUs = _rhs.SvStandardizedFileInUs;
                    toRet = true;
                }

                // Subtracting each value's own Millisecond removes its millisecond component, so
                // 12:00:05.120 and 12:00:05.870 compare equal and nothing is copied. Ticks finer
                // than a millisecond are kept and still count.
                if(this.SvStandardizedFileInDt.AddMilliseconds(-SvStandardizedFileInDt.Millisecond) != _rhs.SvStandardizedFileInDt.AddMilliseconds(-_rhs.SvStandardizedFileInDt.Millisecond))
                {
                    this.SvStandardizedFileInDt = _rhs.SvStandardizedFileInDt;
                    toRet = true;
                }
            }

            // From here on, fields are compared and copied whatever the flags are.
            if(this.SvFileInId != _rhs.SvFileInId)
            {
                this.SvFileInId = _rhs.SvFileInId;
                toRet = true;
            }

            if(this.SvTrustTransmitterId != _rhs.SvTrustTransmitterId)
            {
                this.SvTrustTransmitterId = _rhs.SvTrustTransmitterId;
                toRet = true;
            }

            if(this.StandardizedFileType != _rhs.StandardizedFileType)
            {
                this.StandardizedFileType = _rhs.StandardizedFileType;
                toRet = true;
            }

            if(this.SenderApproved != _rhs.SenderApproved)
            {
                this.SenderApproved = _rhs.SenderApproved;
                toRet = true;
            }

            if(this.Processed != _rhs.Processed)
            {
                this.Processed = _rhs.Processed;
                toRet = true;
            }

            // The same millisecond rule applies to the nullable date. Two nulls are equal, null
            // against a value is a change, and two values are compared with their millisecond
            // component removed.
            if((((this.ProcessedDate == null) ? null : new DateTime?(((DateTime)this.ProcessedDate).AddMilliseconds(-((DateTime)this.ProcessedDate).Millisecond)))) != (((_rhs.ProcessedDate == null) ? null : new DateTime?(((DateTime)_rhs.ProcessedDate).AddMilliseconds(-((DateTime)_rhs.ProcessedDate).Millisecond)))))
            {
                this.ProcessedDate = _rhs.ProcessedDate;
                toRet = true;
            }

            if(this.FileName != _rhs.FileName)
            {
                this.FileName = _rhs.FileName;
                toRet = true;
            }

            if(this.RelativePath != _rhs.RelativePath)
            {
                this.RelativePath = _rhs.RelativePath;
                toRet = true;
            }

            if(this.Intact != _rhs.Intact)
            {
                this.Intact = _rhs.Intact;
                toRet = true;
            }

            if(this.RecordCount != _rhs.RecordCount)
            {
                this.RecordCount = _rhs.RecordCount;
                toRet = true;
            }

            if(this.CompromissedIntegrityErrorMessage != _rhs.CompromissedIntegrityErrorMessage)
            {
                this.CompromissedIntegrityErrorMessage = _rhs.CompromissedIntegrityErrorMessage;
                toRet = true;
            }

            if(this.CompromissedIntegrityErrorDetail != _rhs.CompromissedIntegrityErrorDetail)
            {
                this.CompromissedIntegrityErrorDetail = _rhs.CompromissedIntegrityErrorDetail;
                toRet = true;
            }

            // With this flag the related objects are copied by reference, and the result is true
            // even when they were already the same.
            if(_includeNavigationProperties)
            {
                toRet = true;
                this.SvFileIn = _rhs.SvFileIn;
                this.SvTrustTransmitter = _rhs.SvTrustTransmitter;
            }

            return toRet;
        }

        /// <summary>
        /// Merges three copies into this instance, one field at a time. A field takes the edited
        /// value only when the edit changed it from the historical value and the update did not; in
        /// every other case the updated value is used. Example with RecordCount: historical 10,
        /// edited 12 and updated 10 gives 12. Updated 15 gives 15 even though the edit also changed
        /// it, and edited 10 gives the updated value.
        /// </summary>
        protected override void Merge(SvStandardizedFileIn _historycalEntity, SvStandardizedFileIn _updatedEntity, SvStandardizedFileIn _editedEntity)
        {
            // Base fields are merged first; the fields below are then assigned on this instance.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            {
                // Each block below repeats the same three comparisons for one field, so a new
                // field needs one more block of the same shape.
                if(_historycalEntity.SvFileInId != _editedEntity.SvFileInId)
                {
                    if(_historycalEntity.SvFileInId == _updatedEntity.SvFileInId)
                        SvFileInId = _editedEntity.SvFileInId;
                    else
                        SvFileInId = _updatedEntity.SvFileInId;
                }
                else
                    SvFileInId = _updatedEntity.SvFileInId;
            }

            {
                if(_historycalEntity.SvTrustTransmitterId != _editedEntity.SvTrustTransmitterId)
                {
                    if(_historycalEntity.SvTrustTransmitterId == _updatedEntity.SvTrustTransmitterId)
                        SvTrustTransmitterId = _editedEntity.SvTrustTransmitterId;
                    else
                        SvTrustTransmitterId = _updatedEntity.SvTrustTransmitterId;
                }
                else
                    SvTrustTransmitterId = _updatedEntity.SvTrustTransmitterId;
            }

            {
                if(_historycalEntity.StandardizedFileType != _editedEntity.StandardizedFileType)
                {
                    if(_historycalEntity.StandardizedFileType == _updatedEntity.StandardizedFileType)
                        StandardizedFileType = _editedEntity.StandardizedFileType;
                    else
                        StandardizedFileType = _updatedEntity.StandardizedFileType;
                }
                else
                    StandardizedFileType = _updatedEntity.StandardizedFileType;
            }

            {
                if(_historycalEntity.SenderApproved != _editedEntity.SenderApproved)
                {
                    if(_historycalEntity.SenderApproved == _updatedEntity.SenderApproved)
                        SenderApproved = _editedEntity.SenderApproved;
                    else
                        SenderApproved = _updatedEntity.SenderApproved;
                }
                else
                    SenderApproved = _updatedEntity.SenderApproved;
            }

            {
                if(_historycalEntity.Processed != _editedEntity.Processed)
                {
                    if(_historycalEntity.Processed == _updatedEntity.Processed)
                        Processed = _editedEntity.Processed;
                    else
                        Processed = _updatedEntity.Processed;
                }
                else
                    Processed = _updatedEntity.Processed;
            }

            {
                // ProcessedDate is compared exactly here, milliseconds included, while InitWith
                // and IsSame ignore the millisecond component.
                if(_historycalEntity.ProcessedDate != _editedEntity.ProcessedDate)
                {
                    if(_historycalEntity.ProcessedDate == _updatedEntity.ProcessedDate)
                        ProcessedDate = _editedEntity.ProcessedDate;
                    else
                        ProcessedDate = _updatedEntity.ProcessedDate;
                }
                else
                    ProcessedDate = _updatedEntity.ProcessedDate;
            }

            {
                // Strings compare by value, so an empty string and null count as different.
                if(_historycalEntity.FileName != _editedEntity.FileName)
                {
                    if(_historycalEntity.FileName == _updatedEntity.FileName)
                        FileName = _editedEntity.FileName;
                    else
                        FileName = _updatedEntity.FileName;
                }
                else
                    FileName = _updatedEntity.FileName;
            }

            {
                if(_historycalEntity.RelativePath != _editedEntity.RelativePath)
                {
                    if(_historycalEntity.RelativePath == _updatedEntity.RelativePath)
                        RelativePath = _editedEntity.RelativePath;
                    else
                        RelativePath = _updatedEntity.RelativePath;
                }
                else
                    RelativePath = _updatedEntity.RelativePath;
            }

            {
                if(_historycalEntity.Intact != _editedEntity.Intact)
                {
                    if(_historycalEntity.Intact == _updatedEntity.Intact)
                        Intact = _editedEntity.Intact;
                    else
                        Intact = _updatedEntity.Intact;
                }
                else
                    Intact = _updatedEntity.Intact;
            }

            {
                if(_historycalEntity.RecordCount != _editedEntity.RecordCount)
                {
                    if(_historycalEntity.RecordCount == _updatedEntity.RecordCount)
                        RecordCount = _editedEntity.RecordCount;
                    else
                        RecordCount = _updatedEntity.RecordCount;
                }
                else
                    RecordCount = _updatedEntity.RecordCount;
            }

            {
                if(_historycalEntity.CompromissedIntegrityErrorMessage != _editedEntity.CompromissedIntegrityErrorMessage)
                {
                    if(_historycalEntity.CompromissedIntegrityErrorMessage == _updatedEntity.CompromissedIntegrityErrorMessage)
                        CompromissedIntegrityErrorMessage = _editedEntity.CompromissedIntegrityErrorMessage;
                    else
                        CompromissedIntegrityErrorMessage = _updatedEntity.CompromissedIntegrityErrorMessage;
                }
                else
                    CompromissedIntegrityErrorMessage = _updatedEntity.CompromissedIntegrityErrorMessage;
            }

            {
                if(_historycalEntity.CompromissedIntegrityErrorDetail != _editedEntity.CompromissedIntegrityErrorDetail)
                {
                    if(_historycalEntity.CompromissedIntegrityErrorDetail == _updatedEntity.CompromissedIntegrityErrorDetail)
                        CompromissedIntegrityErrorDetail = _editedEntity.CompromissedIntegrityErrorDetail;
                    else
                        CompromissedIntegrityErrorDetail = _updatedEntity.CompromissedIntegrityErrorDetail;
                }
                else
                    CompromissedIntegrityErrorDetail = _updatedEntity.CompromissedIntegrityErrorDetail;
            }
        }

        /// <summary>
        /// Returns true only when the base check and every field compared here match, and stops at
        /// the first difference. The id and stamp fields are compared only with
        /// _includeMedicalProperties. This override does not look at the related objects.
        /// </summary>
        public override bool IsSame(SvStandardizedFileIn _rhs, bool _includeMedicalProperties)
        {
            if(!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if(_includeMedicalProperties)
            {
                if(this.SvStandardizedFileInId != _rhs.SvStandardizedFileInId)
                    return false;

                // Timestamps match when both are null or both hold the same bytes; null against
                // non-null is a difference.
                if(((this.SvStandardizedFileInTs == null) && (_rhs.SvStandardizedFileInTs != null))
                    || ((this.SvStandardizedFileInTs != null) && (_rhs.SvStandardizedFileInTs == null))
                    || ((this.SvStandardizedFileInTs != null) && (_rhs.SvStandardizedFileInTs != null)
                        && !this.SvStandardizedFileInTs.SequenceEqual(_rhs.SvStandardizedFileInTs)))
                    return false;

                // An empty user stamp is compared like any other value here, while InitWith skips
                // it.
                if(this.SvStandardizedFileInUs != _rhs.SvStandardizedFileInUs)
                    return false;

                // Dates match when they differ only in the millisecond component, for example
                // 08:15:30.004 and 08:15:30.999.
                if(this.SvStandardizedFileInDt.AddMilliseconds(-SvStandardizedFileInDt.Millisecond) != _rhs.SvStandardizedFileInDt.AddMilliseconds(-_rhs.SvStandardizedFileInDt.Millisecond))
                    return false;
            }

            if(this.SvFileInId != _rhs.SvFileInId)
                return false;

            if(this.SvTrustTransmitterId != _rhs.SvTrustTransmitterId)
                return false;

            if(this.StandardizedFileType != _rhs.StandardizedFileType)
                return false;

            if(this.SenderApproved != _rhs.SenderApproved)
                return false;

            if(this.Processed != _rhs.Processed)
                return false;

            // Two nulls match, null against a value does not, and two values are compared with
            // their millisecond component removed.
            if((((this.ProcessedDate == null) ? null : new DateTime?(((DateTime)this.ProcessedDate).AddMilliseconds(-((DateTime)this.ProcessedDate).Millisecond)))) != (((_rhs.ProcessedDate == null) ? null : new DateTime?(((DateTime)_rhs.ProcessedDate).AddMilliseconds(-((DateTime)_rhs.ProcessedDate).Millisecond)))))
                return false;

            if(this.FileName != _rhs.FileName)
                return false;

            if(this.RelativePath != _rhs.RelativePath)
                return false;

            if(this.Intact != _rhs.Intact)
                return false;

            if(this.RecordCount != _rhs.RecordCount)
                return false;

            if(this.CompromissedIntegrityErrorMessage != _rhs.CompromissedIntegrityErrorMessage)
                return false;

            if(this.CompromissedIntegrityErrorDetail != _rhs.CompromissedIntegrityErrorDetail)
                return false;

            //
            // Stop comparing at this level.
            //
            return true;
        }


        /// <summary>
        /// Primary key, exposed to the base class as Id.
        /// </summary>
        public Guid SvStandardizedFileInId { get; set; }

        /// <summary>
        /// Byte timestamp, exposed as TimeStampDatas; it may be null and is compared byte by byte.
        /// </summary>
        public byte[] SvStandardizedFileInTs { get; set; }

        public Guid SvStandardizedFileInUs { get; set; }

        public DateTime SvStandardizedFileInDt { get; set; }

        /// <summary>
        /// Non-nullable foreign key. It is set together with SvFileIn through NavigationProperties.
        /// </summary>
        public Guid SvFileInId { get; set; }

        /// <summary>
        /// Nullable, so a row may have no trust transmitter.
        /// </summary>
        public Guid? SvTrustTransmitterId { get; set; }

        public eSvStandardizedFileType StandardizedFileType { get; set; }

        public bool SenderApproved { get; set; }

        public bool Processed { get; set; }

        /// <summary>
        /// Null when no processing date is set.
        /// </summary>
        public DateTime? ProcessedDate { get; set; }

        /// <summary>
        /// Keeps an empty string empty instead of turning it into null under data annotations.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FileName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RelativePath { get; set; }

        /// <summary>
        /// Gets or sets the Intact
        /// </summary>
        public bool Intact { get; set; }

        public int RecordCount { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CompromissedIntegrityErrorMessage { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CompromissedIntegrityErrorDetail { get; set; }


        
        /// <summary>
        /// Related object, not stored in the table. It is filled through NavigationProperties or by
        /// InitWith with navigation properties.
        /// </summary>
        [SQLite.Ignore]
        public SvFileIn SvFileIn { get; set; }
        
        [SQLite.Ignore]
        public SvTrustTransmitter SvTrustTransmitter { get; set; }
        //
        // Navigation properties
        //

        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            // This type has no child collections, so an empty array is returned.
            get
            {
                return new IEnumerable<IStructuredEntity>[] { };
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each entry pairs three callbacks for one related object: a setter that casts the
                // given entity to its concrete type, a getter, and a setter for its foreign key
                // id. The first entry pairs SvFileIn with SvFileInId, the second pairs
                // SvTrustTransmitter with SvTrustTransmitterId.
                return new NavigationProperty[]
                {
                    new NavigationProperty( e => this.SvFileIn = (SvFileIn) e, () => this.SvFileIn, (id) => SvFileInId = id)
                    ,new NavigationProperty( e => this.SvTrustTransmitter = (SvTrustTransmitter) e, () => this.SvTrustTransmitter, (id) => SvTrustTransmitterId = id)
                };
            }
        }
    }
}
