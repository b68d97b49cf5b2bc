/*
 * Holds one outgoing message record for SQLite storage, with text columns that start empty, dates
 * that start at a fixed placeholder, and empty related-entity collections. The copy constructor
 * clones every scalar column. InitWith pulls values from another instance and reports whether
 * anything changed; flags decide whether identity and stamp columns, timestamp-only changes and
 * related entities count. Merge settles each column from three versions, and IsSame compares the
 * same columns InitWith copies. Date columns are compared with their whole-millisecond part
 * removed, except in Merge. Related entities reach the base class through the
 * NavigationCollections and NavigationProperties lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The SQLite attribute maps the class to a table; each property without SQLite.Ignore becomes
    /// a column.
    /// </summary>
    [SQLite.Table("SvMessageOut")]
    public class SvMessageOut : AlbusAirMobileObject<SvMessageOut>
    {
        #region constructors

        /// <summary>
        /// Text columns start as empty strings rather than null, so the != comparisons in InitWith,
        /// Merge and IsSame compare values and not null against empty.
        /// </summary>
        public SvMessageOut()
        {
            FromEmail = "";
            RecipientEmail = "";
            Subject = "";
            ContentDescription = "";
            ContentType = "";
            History = "";
            // Both dates start at a fixed placeholder value rather than DateTime.MinValue.
            StatusDate = new DateTime(1899, 12, 31);
            CreationDate = new DateTime(1899, 12, 31);

            // The collections exist from construction, so NavigationCollections never hands null
            // to the base class on a new instance.
            LotFiles = new HashSet<LotFile>();
            SvAnrs = new HashSet<SvAnr>();
            SvMessageServices = new HashSet<SvMessageService>();
        }
        /// <summary>
        /// Runs the default constructor first, so the collections are fresh, empty and not copied
        /// from the source, and the related single entities stay null.
        /// </summary>
        public SvMessageOut(SvMessageOut _rhs) : this()
        {
            SvMessageOutId = _rhs.SvMessageOutId;
            // SvMessageOutTs is still null here, so the copy happens only when the source has a
            // stamp; the array reference is shared, not cloned.
            if ((SvMessageOutTs == null && _rhs.SvMessageOutTs != null) || (SvMessageOutTs != null && _rhs.SvMessageOutTs == null))
            {
                SvMessageOutTs = _rhs.SvMessageOutTs;
            }
            else if (_rhs.SvMessageOutTs != null && SvMessageOutTs != null && !SvMessageOutTs.SequenceEqual(_rhs.SvMessageOutTs))
            {
                SvMessageOutTs = _rhs.SvMessageOutTs;
            }
            SvMessageOutUs = _rhs.SvMessageOutUs;
            SvMessageOutDt = _rhs.SvMessageOutDt;
            LastSvSessionId = _rhs.LastSvSessionId;
            BalSvId = _rhs.BalSvId;
            LotFileCount = _rhs.LotFileCount;
            FromEmail = _rhs.FromEmail;
            RecipientEmail = _rhs.RecipientEmail;
            Subject = _rhs.Subject;
            ContentDescription = _rhs.ContentDescription;
            ContentType = _rhs.ContentType;
            OctRecipient = _rhs.OctRecipient;
            OctFlowSeparation = _rhs.OctFlowSeparation;
            OctExtendedMode = _rhs.OctExtendedMode;
            OctUniqueFile = _rhs.OctUniqueFile;
            Status = _rhs.Status;
            StatusDate = _rhs.StatusDate;
            History = _rhs.History;
            CreationDate = _rhs.CreationDate;
        }

        /// <summary>
        /// Returns true when any copied value differed. Identity and stamp columns are copied only
        /// when _includeMedicalProperties is set, and the base result seeds hasChanged.
        /// </summary>
        protected override bool InitWith(SvMessageOut _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (SvMessageOutId != _rhs.SvMessageOutId)
                {
                    SvMessageOutId = _rhs.SvMessageOutId;
                    hasChanged = true;
                }
                // A timestamp that differs (null against non-null, or different bytes) is always
                // copied, but it counts as a change only when _includeTimeStampChanges is set;
                // hasChanged |= false keeps the earlier result.
                if ((SvMessageOutTs == null && _rhs.SvMessageOutTs != null) || (SvMessageOutTs != null && _rhs.SvMessageOutTs == null))
                {
                    SvMessageOutTs = _rhs.SvMessageOutTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.SvMessageOutTs != null && SvMessageOutTs != null && !SvMessageOutTs.SequenceEqual(_rhs.SvMessageOutTs))
                {
                    SvMessageOutTs = _rhs.SvMessageOutTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An empty user stamp in the source never overwrites the current one, so a source
                // without a user keeps the existing value.
                if (SvMessageOutUs != _rhs.SvMessageOutUs && _rhs.SvMessageOutUs != Guid.Empty)
                {
                    SvMessageOutUs = _rhs.SvMessageOutUs;
                    hasChanged = true;
                }
                // Subtracting the Millisecond part drops whole milliseconds but keeps the smaller
                // ticks. For example, 10:00:00.120 and 10:00:00.870 compare equal, so no copy is
                // made and no change is reported.
                if (
SvMessageOutDt.AddMilliseconds(-SvMessageOutDt.Millisecond) !=
_rhs.SvMessageOutDt.AddMilliseconds(-_rhs.SvMessageOutDt.Millisecond))
                {
                    SvMessageOutDt = _rhs.SvMessageOutDt;
                    hasChanged = true;
                }
            }
            // The columns below are copied whatever the flags are; a nullable Guid going to or
            // from null counts as a change.
            if (LastSvSessionId != _rhs.LastSvSessionId)
            {
                LastSvSessionId = _rhs.LastSvSessionId;
                hasChanged = true;
            }
            if (BalSvId != _rhs.BalSvId)
            {
                BalSvId = _rhs.BalSvId;
                hasChanged = true;
            }
            if (LotFileCount != _rhs.LotFileCount)
            {
                LotFileCount = _rhs.LotFileCount;
                hasChanged = true;
            }
            if (FromEmail != _rhs.FromEmail)
            {
                FromEmail = _rhs.FromEmail;
                hasChanged = true;
            }
            if (RecipientEmail != _rhs.RecipientEmail)
            {
                RecipientEmail = _rhs.RecipientEmail;
                hasChanged = true;
            }
            if (Subject != _rhs.Subject)
            {
                Subject = _rhs.Subject;
                hasChanged = true;
            }
            if (ContentDescription != _rhs.ContentDescription)
            {
                ContentDescription = _rhs.ContentDescription;
                hasChanged = true;
            }
            if (ContentType != _rhs.ContentType)
            {
                ContentType = _rhs.ContentType;
                hasChanged = true;
            }
            if (OctRecipient != _rhs.OctRecipient)
            {
                OctRecipient = _rhs.OctRecipient;
                hasChanged = true;
            }
            if (OctFlowSeparation != _rhs.OctFlowSeparation)
            {
                OctFlowSeparation = _rhs.OctFlowSeparation;
                hasChanged = true;
            }
            if (OctExtendedMode != _rhs.OctExtendedMode)
            {
                OctExtendedMode = _rhs.OctExtendedMode;
                hasChanged = true;
            }
            if (OctUniqueFile != _rhs.OctUniqueFile)
            {
                OctUniqueFile = _rhs.OctUniqueFile;
                hasChanged = true;
            }
            if (Status != _rhs.Status)
            {
                Status = _rhs.Status;
                hasChanged = true;
            }
            if (
StatusDate.AddMilliseconds(-StatusDate.Millisecond) !=
_rhs.StatusDate.AddMilliseconds(-_rhs.StatusDate.Millisecond))
            {
                StatusDate = _rhs.StatusDate;
                hasChanged = true;
            }
            if (History != _rhs.History)
            {
                History = _rhs.History;
                hasChanged = true;
            }
            if (
CreationDate.AddMilliseconds(-CreationDate.Millisecond) !=
_rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
            {
                CreationDate = _rhs.CreationDate;
                hasChanged = true;
            }
            // Related entities are taken from the source as the same instances, and this step
            // always reports a change even when they were already equal.
            if (_includeNavigationProperties)
            {
                hasChanged = true;
                BalSv = _rhs.BalSv;
                LotFiles = _rhs.LotFiles;
                SvAnrs = _rhs.SvAnrs;
                SvMessageServices = _rhs.SvMessageServices;
                LastSvSession = _rhs.LastSvSession;
            }
            return hasChanged;
        }

        /// <summary>
        /// A three-way merge. _historycalEntity is the common starting point, _editedEntity the
        /// local edit and _updatedEntity the other side. For each column, the edited value is kept
        /// only when the edit changed it and the other side did not. In every other case the
        /// updated value is taken, so on a conflict the updated value wins.
        /// </summary>
        protected override void Merge(SvMessageOut _historycalEntity, SvMessageOut _updatedEntity, SvMessageOut _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // Example: history "A", edited "B", updated "A" gives "B"; with updated "C" it gives
            // "C"; with edited "A" it gives the updated value whatever it is.
            if (_historycalEntity.LastSvSessionId != _editedEntity.LastSvSessionId)
            {
                LastSvSessionId = _historycalEntity.LastSvSessionId == _updatedEntity.LastSvSessionId ? _editedEntity.LastSvSessionId : _updatedEntity.LastSvSessionId;
            }
            else LastSvSessionId = _updatedEntity.LastSvSessionId;
            if (_historycalEntity.BalSvId != _editedEntity.BalSvId)
            {
                BalSvId = _historycalEntity.BalSvId == _updatedEntity.BalSvId ? _editedEntity.BalSvId : _updatedEntity.BalSvId;
            }
            else BalSvId = _updatedEntity.BalSvId;
            if (_historycalEntity.LotFileCount != _editedEntity.LotFileCount)
            {
                LotFileCount = _historycalEntity.LotFileCount == _updatedEntity.LotFileCount ? _editedEntity.LotFileCount : _updatedEntity.LotFileCount;
            }
            else LotFileCount = _updatedEntity.LotFileCount;
            if (_historycalEntity.FromEmail != _editedEntity.FromEmail)
            {
                FromEmail = _historycalEntity.FromEmail == _updatedEntity.FromEmail ? _editedEntity.FromEmail : _updatedEntity.FromEmail;
            }
            else FromEmail = _updatedEntity.FromEmail;
            if (_historycalEntity.RecipientEmail != _editedEntity.RecipientEmail)
            {
                RecipientEmail = _historycalEntity.RecipientEmail == _updatedEntity.RecipientEmail ? _editedEntity.RecipientEmail : _updatedEntity.RecipientEmail;
            }
            else RecipientEmail = _updatedEntity.RecipientEmail;
            if (_historycalEntity.Subject != _editedEntity.Subject)
            {
                Subject = _historycalEntity.Subject == _updatedEntity.Subject ? _editedEntity.Subject : _updatedEntity.Subject;
            }
            else Subject = _updatedEntity.Subject;
            if (_historycalEntity.ContentDescription != _editedEntity.ContentDescription)
            {
                ContentDescription = _historycalEntity.ContentDescription == _updatedEntity.ContentDescription ? _editedEntity.ContentDescription : _updatedEntity.ContentDescription;
            }
            else ContentDescription = _updatedEntity.ContentDescription;
            if (_historycalEntity.ContentType != _editedEntity.ContentType)
            {
                ContentType = _historycalEntity.ContentType == _updatedEntity.ContentType ? _editedEntity.ContentType : _updatedEntity.ContentType;
            }
            else ContentType = _updatedEntity.ContentType;
            if (_historycalEntity.OctRecipient != _editedEntity.OctRecipient)
            {
                OctRecipient = _historycalEntity.OctRecipient == _updatedEntity.OctRecipient ? _editedEntity.OctRecipient : _updatedEntity.OctRecipient;
            }
            else OctRecipient = _updatedEntity.OctRecipient;
            if (_historycalEntity.OctFlowSeparation != _editedEntity.OctFlowSeparation)
            {
                OctFlowSeparation = _historycalEntity.OctFlowSeparation == _updatedEntity.OctFlowSeparation ? _editedEntity.OctFlowSeparation : _updatedEntity.OctFlowSeparation;
            }
            else OctFlowSeparation = _updatedEntity.OctFlowSeparation;
            if (_historycalEntity.OctExtendedMode != _editedEntity.OctExtendedMode)
            {
                OctExtendedMode = _historycalEntity.OctExtendedMode == _updatedEntity.OctExtendedMode ? _editedEntity.OctExtendedMode : _updatedEntity.OctExtendedMode;
            }
            else OctExtendedMode = _updatedEntity.OctExtendedMode;
            if (_historycalEntity.OctUniqueFile != _editedEntity.OctUniqueFile)
            {
                OctUniqueFile = _historycalEntity.OctUniqueFile == _updatedEntity.OctUniqueFile ? _editedEntity.OctUniqueFile : _updatedEntity.OctUniqueFile;
            }
            else OctUniqueFile = _updatedEntity.OctUniqueFile;
            if (_historycalEntity.Status != _editedEntity.Status)
            {
                Status = _historycalEntity.Status == _updatedEntity.Status ? _editedEntity.Status : _updatedEntity.Status;
            }
            else Status = _updatedEntity.Status;
            // Unlike InitWith and IsSame, dates here are compared to the tick, so a difference of
            // a few milliseconds counts as a change.
            if (_historycalEntity.StatusDate != _editedEntity.StatusDate)
            {
                StatusDate = _historycalEntity.StatusDate == _updatedEntity.StatusDate ? _editedEntity.StatusDate : _updatedEntity.StatusDate;
            }
            else StatusDate = _updatedEntity.StatusDate;
            if (_historycalEntity.History != _editedEntity.History)
            {
                History = _historycalEntity.History == _updatedEntity.History ? _editedEntity.History : _updatedEntity.History;
            }
            else History = _updatedEntity.History;
            // This override does not assign the identity or stamp columns or any related entity.
            if (_historycalEntity.CreationDate != _editedEntity.CreationDate)
            {
                CreationDate = _historycalEntity.CreationDate == _updatedEntity.CreationDate ? _editedEntity.CreationDate : _updatedEntity.CreationDate;
            }
            else CreationDate = _updatedEntity.CreationDate;
        }

        /// <summary>
        /// Returns false at the first difference, checking the base class first. It uses the same
        /// column rules as InitWith, with whole milliseconds ignored on dates.
        /// </summary>
        public override bool IsSame(SvMessageOut _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
            if (_includeMedicalProperties)
            {
                if (SvMessageOutId != _rhs.SvMessageOutId) return false;
                if ((SvMessageOutTs == null && _rhs.SvMessageOutTs != null) || (SvMessageOutTs != null && _rhs.SvMessageOutTs == null) ||
                    (SvMessageOutTs != null && _rhs.SvMessageOutTs != null && !SvMessageOutTs.SequenceEqual(_rhs.SvMessageOutTs))) return false;
                // Here an empty user stamp does count as a difference, while InitWith would not
                // copy it.
                if (SvMessageOutUs != _rhs.SvMessageOutUs) return false;
                if (
SvMessageOutDt.AddMilliseconds(-SvMessageOutDt.Millisecond) !=
_rhs.SvMessageOutDt.AddMilliseconds(-_rhs.SvMessageOutDt.Millisecond))
                    return false;
            }
            // Related entities are not compared; only their foreign-key ids are.
            if (LastSvSessionId != _rhs.LastSvSessionId) return false;
            if (BalSvId != _rhs.BalSvId) return false;
            if (LotFileCount != _rhs.LotFileCount) return false;
            if (FromEmail != _rhs.FromEmail) return false;
            if (RecipientEmail != _rhs.RecipientEmail) return false;
            if (Subject != _rhs.Subject) return false;
            if (ContentDescription != _rhs.ContentDescription) return false;
            if (ContentType != _rhs.ContentType) return false;
            if (OctRecipient != _rhs.OctRecipient) return false;
            if (OctFlowSeparation != _rhs.OctFlowSeparation) return false;
            if (OctExtendedMode != _rhs.OctExtendedMode) return false;
            if (OctUniqueFile != _rhs.OctUniqueFile) return false;
            if (Status != _rhs.Status) return false;
            if (
StatusDate.AddMilliseconds(-StatusDate.Millisecond) !=
_rhs.StatusDate.AddMilliseconds(-_rhs.StatusDate.Millisecond))
                return false;
            if (History != _rhs.History) return false;
            if (
CreationDate.AddMilliseconds(-CreationDate.Millisecond) !=
_rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
                return false;
            return true;
        }

        #endregion constructors

        #region columns

        /// <summary>
        /// The base-class identity and stamp members map onto the typed columns below. They are
        /// marked Ignore so SQLite does not store the same value twice.
        /// </summary>
        [SQLite.Ignore]
        public override System.Guid Id { get { return SvMessageOutId; } set { SvMessageOutId = value; } }
        [SQLite.Ignore]
        public override byte[] TimeStampDatas { get { return SvMessageOutTs; } set { SvMessageOutTs = value; } }
        [SQLite.Ignore]
        public override System.DateTime TimeStamp { get { return SvMessageOutDt; } set { SvMessageOutDt = value; } }
        [SQLite.Ignore]
        public override System.Guid UserStamp { get { return SvMessageOutUs; } set { SvMessageOutUs = value; } }
        /// <summary>
        /// Fixed per class, so every instance reports the same type whatever its data.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.SvMessageOut; } }
        /// <summary>
        /// Always false for this type, whatever the message text holds.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData { get { return false; } }


        public System.Guid SvMessageOutId { get; set; }

        /// <summary>
        /// Stored as raw bytes and compared byte by byte with SequenceEqual, never by reference.
        /// </summary>
        public byte[] SvMessageOutTs { get; set; }

        public System.Guid SvMessageOutUs { get; set; }

        public System.DateTime SvMessageOutDt { get; set; }

        /// <summary>
        /// Nullable foreign keys: null means no linked session or record. The NavigationProperties
        /// entries set these ids alongside the related objects.
        /// </summary>
        public System.Guid? LastSvSessionId { get; set; }

        public System.Guid? BalSvId { get; set; }

        /// <summary>
        /// Kept as a plain column and not computed from LotFiles, so the count and the collection
        /// can differ.
        /// </summary>
        public System.Int16 LotFileCount { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty string empty during data-annotation
        /// binding, matching the empty defaults set in the constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String FromEmail { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String RecipientEmail { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String Subject { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String ContentDescription { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String ContentType { get; set; }

        public System.Boolean OctRecipient { get; set; }

        public System.Boolean OctFlowSeparation { get; set; }

        public System.Boolean OctExtendedMode { get; set; }

        public System.Boolean OctUniqueFile { get; set; }

        /// <summary>
        /// Status and StatusDate are separate columns, and none of the methods here changes
        /// StatusDate when Status changes.
        /// </summary>
        public eSvMessageOutState Status { get; set; }

        public System.DateTime StatusDate { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String History { get; set; }

        public System.DateTime CreationDate { get; set; }
        /// <summary>
        /// Related objects are not stored in this table; they are filled in memory and linked by
        /// the id columns above.
        /// </summary>
        [SQLite.Ignore]
        public BalSv BalSv { get; set; }
        [SQLite.Ignore]
        public ICollection<LotFile> LotFiles { get; private set; }
        [SQLite.Ignore]
        public ICollection<SvAnr> SvAnrs { get; private set; }
        [SQLite.Ignore]
        public ICollection<SvMessageService> SvMessageServices { get; private set; }
        [SQLite.Ignore]
        public SvSession LastSvSession { get; set; }

        #endregion columns
        #region Navigation properties

        /// <summary>
        /// Builds a new array on each read, holding the current collection instances; the
        /// collection type is taken as enumerable of IStructuredEntity.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get { return new IEnumerable<IStructuredEntity>[]{LotFiles, SvAnrs, SvMessageServices}; }
        }

        /// <summary>
        /// Each entry pairs a setter, a getter and an id setter for one related entity. The setter
        /// casts, so an entity of another type throws InvalidCastException.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(e => BalSv = (BalSv)e, () => BalSv, id => this.BalSvId = id),
                    new NavigationProperty(e => LastSvSession = (SvSession)e, () => LastSvSession, id => this.LastSvSessionId = id)
                };
            }
        }

        #endregion Navigation properties
    } // SvMessageOut

} // namespace Selvolia.Medical.Objects
