/*
 * Defines a persisted record, stored in the SQLite table named on the class, whose identity, row
 * version bytes, user stamp and edit time reach the shared base class through overridden
 * properties backed by its own columns. The copy constructor and InitWith copy values field by
 * field, and InitWith also reports whether anything differed; IsSame answers that question without
 * writing anything. Merge settles each column among a historical, an updated and an edited copy.
 * Dates are compared with their millisecond part removed in InitWith and IsSame but compared
 * exactly in Merge, and byte arrays are compared by content. The two navigation overrides hand the
 * related collections, single references and foreign key setters to the base class.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.DataAnnotations;
using Selvolia.Web;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Only the data properties without the SQLite Ignore attribute become columns. The public
    /// overrides and navigation properties below are excluded, so each value is stored once, under
    /// its FseDre-prefixed column.
    /// </summary>
    [global::SQLite.Table("FseDre")]
    public class FseDre : AlbusAirMobileObject<FseDre>
    {
        /// <summary>
        /// Id reads and writes FseDreId directly, so setting either one changes the other; there is
        /// no separate backing field.
        /// </summary>
        [global::SQLite.Ignore]
        public override Guid Id
        {
            get { return this.FseDreId; }
            set { this.FseDreId = value; }
        }

        /// <summary>
        /// The base class sees the row version bytes through this property. The same array
        /// reference is passed in both directions, so changing the contents through one name
        /// changes the other.
        /// </summary>
        [global::SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return this.FseDreTs; }
            set { this.FseDreTs = value; }
        }

        /// <summary>
        /// TimeStamp maps to FseDreDt; InitWith and IsSame compare that value with its millisecond
        /// component removed.
        /// </summary>
        [global::SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return this.FseDreDt; }
            set { this.FseDreDt = value; }
        }

        /// <summary>
        /// UserStamp maps to FseDreUs; InitWith never overwrites it with Guid.Empty.
        /// </summary>
        [global::SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return this.FseDreUs; }
            set { this.FseDreUs = value; }
        }

        /// <summary>
        /// There is no setter, so every instance reports eMedicalType.FseDre whatever its fields
        /// hold.
        /// </summary>
        [global::SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.FseDre; }
        }

        /// <summary>
        /// Constant false for every instance of this type, regardless of the column values.
        /// </summary>
        [global::SQLite.Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }
        #region Constructors
        /// <summary>
        /// History and Crl start as empty strings. RejectionCode, RejectionMessage,
        /// TlaLoadedSerialNumber and TlaCrl stay null until they are assigned.
        /// </summary>
        public FseDre()
        {
            History = "";
            Crl = "";
            // StatusDate starts at this fixed date rather than DateTime's default value, so two
            // freshly built instances still compare equal on this field.
            StatusDate = new DateTime(1899, 12, 31);
            // The three collections are created empty here and their setters are private. Outside
            // code therefore finds them non-null unless InitWith has copied a null reference from
            // another instance.
            DreChilds = new global::System.Collections.Generic.HashSet<global::Selvolia.Medical.Objects.FseDre>();
            this.ScorPjs = new global::System.Collections.Generic.HashSet<global::Selvolia.Medical.Objects.ScorPj>();
            this.SvRsps = new global::System.Collections.Generic.HashSet<global::Selvolia.Medical.Objects.SvRsp>();
        }

        /// <summary>
        /// Copies the column values of _rhs but not its navigation properties. Because this() runs
        /// first, the copy keeps its own new empty collections and null references to the related
        /// lot, invoice, initial record and Tla.
        /// </summary>
        public FseDre(FseDre _rhs)
            : this()
        {
            this.FseDreId = _rhs.FseDreId;
            // Right after this() FseDreTs is null, so only the first branch can run. A non-null
            // source array is taken, and a null one leaves the field null. The array is shared by
            // reference with _rhs.
            if ((this.FseDreTs == null && _rhs.FseDreTs != null) || (this.FseDreTs != null && _rhs.FseDreTs == null))
            {
                this.FseDreTs = _rhs.FseDreTs;
            }
            else if (_rhs.FseDreTs != null && this.FseDreTs != null && !this.FseDreTs.SequenceEqual(_rhs.FseDreTs))
            {
                this.FseDreTs = _rhs.FseDreTs;
            }
            // The user stamp and edit time are copied as they are, including Guid.Empty and the
            // full millisecond value, unlike the filtered copy in InitWith.
            this.FseDreUs = _rhs.FseDreUs;
            this.FseDreDt = _rhs.FseDreDt;
            this.InvoiceId = _rhs.InvoiceId;
            this.FseDreLotId = _rhs.FseDreLotId;
            this.ContentType = _rhs.ContentType;
            this.DreType = _rhs.DreType;
            this.InitialDreId = _rhs.InitialDreId;
            this.Fse131 = _rhs.Fse131;
            this.EnhancedFse = _rhs.EnhancedFse;
            this.Status = _rhs.Status;
            this.StatusDate = _rhs.StatusDate;
            this.History = _rhs.History;
            // BinaryDatas, TlaLoadedStamping and InputData are assigned as references, so the copy
            // and _rhs point to the same arrays until one of them is replaced.
            this.BinaryDatas = _rhs.BinaryDatas;
            this.Crl = _rhs.Crl;
            this.Payement = _rhs.Payement;
            this.PayementDate = _rhs.PayementDate;
            this.PayementValue = _rhs.PayementValue;
            this.Rejection = _rhs.Rejection;
            this.RejectionDate = _rhs.RejectionDate;
            this.RejectionCode = _rhs.RejectionCode;
            this.RejectionMessage = _rhs.RejectionMessage;
            this.TlaLoadedSerialNumber = _rhs.TlaLoadedSerialNumber;
            this.TlaLoadedDate = _rhs.TlaLoadedDate;
            this.TlaLoadedStamping = _rhs.TlaLoadedStamping;
            this.TlaCrl = _rhs.TlaCrl;
            this.InputData = _rhs.InputData;
            this.TlaId = _rhs.TlaId;
            this.CreatingOS = _rhs.CreatingOS;
        }
        #endregion
        /// <summary>
        /// Copies each differing field of _rhs into this instance and returns true when anything
        /// was copied. Identity, row version, user stamp and edit time are handled only when
        /// _includeMedicalProperties is set; all other columns are always handled. When
        /// _includeNavigationProperties is set, the related references and collections are copied
        /// too, and the result is then always true.
        /// </summary>
        protected override bool InitWith(FseDre _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds the flag, so a change found there is kept even when nothing
            // below differs.
            var _changes = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (this.FseDreId != _rhs.FseDreId)
                {
                    this.FseDreId = _rhs.FseDreId;
                    _changes = true;
                }
                // A row version change is always copied but counts as a change only when
                // _includeTimeStampChanges is set. This lets a caller refresh the version bytes
                // without the entity looking modified. Null against non-null counts as different;
                // two arrays holding the same bytes do not.
                if ((this.FseDreTs == null && _rhs.FseDreTs != null) || (this.FseDreTs != null && _rhs.FseDreTs == null))
                {
                    this.FseDreTs = _rhs.FseDreTs;
                    _changes |= _includeTimeStampChanges;
                }
                else if (_rhs.FseDreTs != null && this.FseDreTs != null && !this.FseDreTs.SequenceEqual(_rhs.FseDreTs))
                {
                    this.FseDreTs = _rhs.FseDreTs;
                    _changes |= _includeTimeStampChanges;
                }
                // An empty Guid in _rhs never overwrites the stored user stamp. A local non-empty
                // stamp stays in place when _rhs carries Guid.Empty.
                if (this.FseDreUs != _rhs.FseDreUs && _rhs.FseDreUs != Guid.Empty)
                {
                    this.FseDreUs = _rhs.FseDreUs;
                    _changes = true;
                }
                // Subtracting each value's own Millisecond removes the millisecond part before
                // comparing. For example, 10:00:00.250 and 10:00:00.900 count as equal, and this
                // instance keeps its own value. Ticks below one millisecond are not removed, so
                // values that differ only there still count as different.
                if (this.FseDreDt.AddMilliseconds(-this.FseDreDt.Millisecond) != _rhs.FseDreDt.AddMilliseconds(-_rhs.FseDreDt.Millisecond))
                {
                    this.FseDreDt = _rhs.FseDreDt;
                    _changes = true;
                }
            }
            // From here on, every column is compared and copied regardless of
            // _includeMedicalProperties, and any single difference makes the result true.
            if (this.InvoiceId != _rhs.InvoiceId)
            {
                this.InvoiceId = _rhs.InvoiceId;
                _changes = true;
            }
            if (this.FseDreLotId != _rhs.FseDreLotId)
            {
                this.FseDreLotId = _rhs.FseDreLotId;
                _changes = true;
            }
            if (this.ContentType != _rhs.ContentType)
            {
                this.ContentType = _rhs.ContentType;
                _changes = true;
            }
            if (this.DreType != _rhs.DreType)
            {
                this.DreType = _rhs.DreType;
                _changes = true;
            }
            if (this.InitialDreId != _rhs.InitialDreId)
            {
                this.InitialDreId = _rhs.InitialDreId;
                _changes = true;
            }
            if (this.Fse131 != _rhs.Fse131)
            {
                this.Fse131 = _rhs.Fse131;
                _changes = true;
            }
            if (this.EnhancedFse != _rhs.EnhancedFse)
            {
                this.EnhancedFse = _rhs.EnhancedFse;
                _changes = true;
            }
            if (this.Status != _rhs.Status)
            {
                this.Status = _rhs.Status;
                _changes = true;
            }
            // StatusDate uses the same millisecond-insensitive comparison as FseDreDt.
            if (this.StatusDate.AddMilliseconds(-this.StatusDate.Millisecond) != _rhs.StatusDate.AddMilliseconds(-_rhs.StatusDate.Millisecond))
            {
                this.StatusDate = _rhs.StatusDate;
                _changes = true;
            }
            if (this.History != _rhs.History)
            {
                this.History = _rhs.History;
                _changes = true;
            }
            // Byte arrays are compared by content with SequenceEqual. A null array counts as
            // different from an empty one. On a difference, the reference of _rhs is assigned
            // rather than a clone.
            if ((BinaryDatas == null && _rhs.BinaryDatas != null) || (BinaryDatas != null && _rhs.BinaryDatas == null) || (BinaryDatas != null && _rhs.BinaryDatas != null && !BinaryDatas.SequenceEqual(_rhs.BinaryDatas)))
            {
                this.BinaryDatas = _rhs.BinaryDatas;
                _changes = true;
            }
            if (this.Crl != _rhs.Crl)
            {
                this.Crl = _rhs.Crl;
                _changes = true;
            }
            if (this.Payement != _rhs.Payement)
            {
                this.Payement = _rhs.Payement;
                _changes = true;
            }
            // For nullable dates, two nulls are equal and a null against a value differs. Two
            // values are compared with their millisecond part removed, as for FseDreDt.
            if ((this.PayementDate == null ? (DateTime?) null : this.PayementDate.Value.AddMilliseconds(-this.PayementDate.Value.Millisecond)) != (_rhs.PayementDate == null ? (DateTime?) null : _rhs.PayementDate.Value.AddMilliseconds(-_rhs.PayementDate.Value.Millisecond)))
            {
                this.PayementDate = _rhs.PayementDate;
                _changes = true;
            }
            if (this.PayementValue != _rhs.PayementValue)
            {
                this.PayementValue = _rhs.PayementValue;
                _changes = true;
            }
            if (this.Rejection != _rhs.Rejection)
            {
                this.Rejection = _rhs.Rejection;
                _changes = true;
            }
            if ((this.RejectionDate == null ? (DateTime?) null : this.RejectionDate.Value.AddMilliseconds(-this.RejectionDate.Value.Millisecond)) != (_rhs.RejectionDate == null ? (DateTime?) null : _rhs.RejectionDate.Value.AddMilliseconds(-_rhs.RejectionDate.Value.Millisecond)))
            {
                this.RejectionDate = _rhs.RejectionDate;
                _changes = true;
            }
            if (this.RejectionCode != _rhs.RejectionCode)
            {
                this.RejectionCode = _rhs.RejectionCode;
                _changes = true;
            }
            if (this.RejectionMessage != _rhs.RejectionMessage)
            {
                this.RejectionMessage = _rhs.RejectionMessage;
                _changes = true;
            }
            if (this.TlaLoadedSerialNumber != _rhs.TlaLoadedSerialNumber)
            {
                this.TlaLoadedSerialNumber = _rhs.TlaLoadedSerialNumber;
                _changes = true;
            }
            if ((this.TlaLoadedDate == null ? (DateTime?) null : this.TlaLoadedDate.Value.AddMilliseconds(-this.TlaLoadedDate.Value.Millisecond)) != (_rhs.TlaLoadedDate == null ? (DateTime?) null : _rhs.TlaLoadedDate.Value.AddMilliseconds(-_rhs.TlaLoadedDate.Value.Millisecond)))
            {
                this.TlaLoadedDate = _rhs.TlaLoadedDate;
                _changes = true;
            }
            if ((TlaLoadedStamping == null && _rhs.TlaLoadedStamping != null) || (TlaLoadedStamping != null && _rhs.TlaLoadedStamping == null) || (TlaLoadedStamping != null && _rhs.TlaLoadedStamping != null && !TlaLoadedStamping.SequenceEqual(_rhs.TlaLoadedStamping)))
            {
                this.TlaLoadedStamping = _rhs.TlaLoadedStamping;
                _changes = true;
            }
            if (this.TlaCrl != _rhs.TlaCrl)
            {
                this.TlaCrl = _rhs.TlaCrl;
                _changes = true;
            }
            if ((InputData == null && _rhs.InputData != null) || (InputData != null && _rhs.InputData == null) || (InputData != null && _rhs.InputData != null && !InputData.SequenceEqual(_rhs.InputData)))
            {
                this.InputData = _rhs.InputData;
                _changes = true;
            }
            if (this.TlaId != _rhs.TlaId)
            {
                this.TlaId = _rhs.TlaId;
                _changes = true;
            }
            if (this.CreatingOS != _rhs.CreatingOS)
            {
                this.CreatingOS = _rhs.CreatingOS;
                _changes = true;
            }
            // This block compares nothing. It sets the result to true and assigns all seven
            // references even when they already match.
            if (_includeNavigationProperties)
            {
                _changes = true;
                this.FseDreLot = _rhs.FseDreLot;
                this.Invoice = _rhs.Invoice;
                // The collection instances of _rhs are taken over. After this, both entities hold
                // the same DreChilds, ScorPjs and SvRsps objects, and an Add on one is visible
                // through the other.
                this.DreChilds = _rhs.DreChilds;
                this.DreInitial = _rhs.DreInitial;
                this.ScorPjs = _rhs.ScorPjs;
                this.SvRsps = _rhs.SvRsps;
                this.Tla = _rhs.Tla;
            }
            return _changes;
        }
        /// <summary>
        /// Performs a three-way merge of the columns below. A value changed in _editedEntity
        /// relative to _historycalEntity is kept only when _updatedEntity still holds the
        /// historical value; otherwise the updated value is taken. For example, with Status
        /// historical A, updated A and edited B, the result is B. With updated C and edited B, both
        /// sides changed and C wins. With edited A, the result is the updated value. Identity,
        /// stamps and navigation properties are not touched in this override.
        /// </summary>
        protected override void Merge(FseDre _historycalEntity, FseDre _updatedEntity, FseDre _editedEntity)
        {
            // The base merge runs before any column of this class is resolved.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // The same pattern repeats for each column. The outer else takes the updated value
            // because the edited copy left this field as it was in the historical copy.
            if (_historycalEntity.InvoiceId != _editedEntity.InvoiceId)
            {
                if (_historycalEntity.InvoiceId == _updatedEntity.InvoiceId)
                    this.InvoiceId = _editedEntity.InvoiceId;
                else
                    this.InvoiceId = _updatedEntity.InvoiceId;
            }
            else
                this.InvoiceId = _updatedEntity.InvoiceId;
            if (_historycalEntity.FseDreLotId != _editedEntity.FseDreLotId)
            {
                if (_historycalEntity.FseDreLotId == _updatedEntity.FseDreLotId)
                    this.FseDreLotId = _editedEntity.FseDreLotId;
                else
                    this.FseDreLotId = _updatedEntity.FseDreLotId;
            }
            else
                this.FseDreLotId = _updatedEntity.FseDreLotId;
            if (_historycalEntity.ContentType != _editedEntity.ContentType)
            {
                if (_historycalEntity.ContentType == _updatedEntity.ContentType)
                    this.ContentType = _editedEntity.ContentType;
                else
                    this.ContentType = _updatedEntity.ContentType;
            }
            else
                this.ContentType = _updatedEntity.ContentType;
            if (_historycalEntity.DreType != _editedEntity.DreType)
            {
                if (_historycalEntity.DreType == _updatedEntity.DreType)
                    this.DreType = _editedEntity.DreType;
                else
                    this.DreType = _updatedEntity.DreType;
            }
            else
                this.DreType = _updatedEntity.DreType;
            if (_historycalEntity.InitialDreId != _editedEntity.InitialDreId)
            {
                if (_historycalEntity.InitialDreId == _updatedEntity.InitialDreId)
                    this.InitialDreId = _editedEntity.InitialDreId;
                else
                    this.InitialDreId = _updatedEntity.InitialDreId;
            }
            else
                this.InitialDreId = _updatedEntity.InitialDreId;
            if (_historycalEntity.Fse131 != _editedEntity.Fse131)
            {
                if (_historycalEntity.Fse131 == _updatedEntity.Fse131)
                    this.Fse131 = _editedEntity.Fse131;
                else
                    this.Fse131 = _updatedEntity.Fse131;
            }
            else
                this.Fse131 = _updatedEntity.Fse131;
            if (_historycalEntity.EnhancedFse != _editedEntity.EnhancedFse)
            {
                if (_historycalEntity.EnhancedFse == _updatedEntity.EnhancedFse)
                    this.EnhancedFse = _editedEntity.EnhancedFse;
                else
                    this.EnhancedFse = _updatedEntity.EnhancedFse;
            }
            else
                this.EnhancedFse = _updatedEntity.EnhancedFse;
            if (_historycalEntity.Status != _editedEntity.Status)
            {
                if (_historycalEntity.Status == _updatedEntity.Status)
                    this.Status = _editedEntity.Status;
                else
                    this.Status = _updatedEntity.Status;
            }
            else
                this.Status = _updatedEntity.Status;
            // Unlike InitWith and IsSame, dates here are compared exactly, including milliseconds.
            // A difference of a few milliseconds from the historical value therefore counts as an
            // edit.
            if (_historycalEntity.StatusDate != _editedEntity.StatusDate)
            {
                if (_historycalEntity.StatusDate == _updatedEntity.StatusDate)
                    this.StatusDate = _editedEntity.StatusDate;
                else
                    this.StatusDate = _updatedEntity.StatusDate;
            }
            else
                this.StatusDate = _updatedEntity.StatusDate;
            if (_historycalEntity.History != _editedEntity.History)
            {
                if (_historycalEntity.History == _updatedEntity.History)
                    this.History = _editedEntity.History;
                else
                    this.History = _updatedEntity.History;
            }
            else
                this.History = _updatedEntity.History;
            // Byte arrays are checked with SameBytes rather than !=, which on arrays would compare
            // only references.
            if (!SameBytes(_historycalEntity.BinaryDatas, _editedEntity.BinaryDatas))
            {
                if (SameBytes(_historycalEntity.BinaryDatas, _updatedEntity.BinaryDatas))
                    this.BinaryDatas = _editedEntity.BinaryDatas;
                else
                    this.BinaryDatas = _updatedEntity.BinaryDatas;
            }
            else
                this.BinaryDatas = _updatedEntity.BinaryDatas;
            if (_historycalEntity.Crl != _editedEntity.Crl)
            {
                if (_historycalEntity.Crl == _updatedEntity.Crl)
                    this.Crl = _editedEntity.Crl;
                else
                    this.Crl = _updatedEntity.Crl;
            }
            else
                this.Crl = _updatedEntity.Crl;
            if (_historycalEntity.Payement != _editedEntity.Payement)
            {
                if (_historycalEntity.Payement == _updatedEntity.Payement)
                    this.Payement = _editedEntity.Payement;
                else
                    this.Payement = _updatedEntity.Payement;
            }
            else
                this.Payement = _updatedEntity.Payement;
            // On DateTime?, != treats two nulls as equal and a null against a value as different,
            // then compares values exactly.
            if (_historycalEntity.PayementDate != _editedEntity.PayementDate)
            {
                if (_historycalEntity.PayementDate == _updatedEntity.PayementDate)
                    this.PayementDate = _editedEntity.PayementDate;
                else
                    this.PayementDate = _updatedEntity.PayementDate;
            }
            else
                this.PayementDate = _updatedEntity.PayementDate;
            if (_historycalEntity.PayementValue != _editedEntity.PayementValue)
            {
                if (_historycalEntity.PayementValue == _updatedEntity.PayementValue)
                    this.PayementValue = _editedEntity.PayementValue;
                else
                    this.PayementValue = _updatedEntity.PayementValue;
            }
            else
                this.PayementValue = _updatedEntity.PayementValue;
            if (_historycalEntity.Rejection != _editedEntity.Rejection)
            {
                if (_historycalEntity.Rejection == _updatedEntity.Rejection)
                    this.Rejection = _editedEntity.Rejection;
                else
                    this.Rejection = _updatedEntity.Rejection;
            }
            else
                this.Rejection = _updatedEntity.Rejection;
            if (_historycalEntity.RejectionDate != _editedEntity.RejectionDate)
            {
                if (_historycalEntity.RejectionDate == _updatedEntity.RejectionDate)
                    this.RejectionDate = _editedEntity.RejectionDate;
                else
                    this.RejectionDate = _updatedEntity.RejectionDate;
            }
            else
                this.RejectionDate = _updatedEntity.RejectionDate;
            if (_historycalEntity.RejectionCode != _editedEntity.RejectionCode)
            {
                if (_historycalEntity.RejectionCode == _updatedEntity.RejectionCode)
                    this.RejectionCode = _editedEntity.RejectionCode;
                else
                    this.RejectionCode = _updatedEntity.RejectionCode;
            }
            else
                this.RejectionCode = _updatedEntity.RejectionCode;
            if (_historycalEntity.RejectionMessage != _editedEntity.RejectionMessage)
            {
                if (_historycalEntity.RejectionMessage == _updatedEntity.RejectionMessage)
                    this.RejectionMessage = _editedEntity.RejectionMessage;
                else
                    this.RejectionMessage = _updatedEntity.RejectionMessage;
            }
            else
                this.RejectionMessage = _updatedEntity.RejectionMessage;
            if (_historycalEntity.TlaLoadedSerialNumber != _editedEntity.TlaLoadedSerialNumber)
            {
                if (_historycalEntity.TlaLoadedSerialNumber == _updatedEntity.TlaLoadedSerialNumber)
                    this.TlaLoadedSerialNumber = _editedEntity.TlaLoadedSerialNumber;
                else
                    this.TlaLoadedSerialNumber = _updatedEntity.TlaLoadedSerialNumber;
            }
            else
                this.TlaLoadedSerialNumber = _updatedEntity.TlaLoadedSerialNumber;
            if (_historycalEntity.TlaLoadedDate != _editedEntity.TlaLoadedDate)
            {
                if (_historycalEntity.TlaLoadedDate == _updatedEntity.TlaLoadedDate)
                    this.TlaLoadedDate = _editedEntity.TlaLoadedDate;
                else
                    this.TlaLoadedDate = _updatedEntity.TlaLoadedDate;
            }
            else
                this.TlaLoadedDate = _updatedEntity.TlaLoadedDate;
            if (!SameBytes(_historycalEntity.TlaLoadedStamping, _editedEntity.TlaLoadedStamping))
            {
                if (SameBytes(_historycalEntity.TlaLoadedStamping, _updatedEntity.TlaLoadedStamping))
                    this.TlaLoadedStamping = _editedEntity.TlaLoadedStamping;
                else
                    this.TlaLoadedStamping = _updatedEntity.TlaLoadedStamping;
            }
            else
                this.TlaLoadedStamping = _updatedEntity.TlaLoadedStamping;
            if (_historycalEntity.TlaCrl != _editedEntity.TlaCrl)
            {
                if (_historycalEntity.TlaCrl == _updatedEntity.TlaCrl)
                    this.TlaCrl = _editedEntity.TlaCrl;
                else
                    this.TlaCrl = _updatedEntity.TlaCrl;
            }
            else
                this.TlaCrl = _updatedEntity.TlaCrl;
            if (!SameBytes(_historycalEntity.InputData, _editedEntity.InputData))
            {
                if (SameBytes(_historycalEntity.InputData, _updatedEntity.InputData))
                    this.InputData = _editedEntity.InputData;
                else
                    this.InputData = _updatedEntity.InputData;
            }
            else
                this.InputData = _updatedEntity.InputData;
            if (_historycalEntity.TlaId != _editedEntity.TlaId)
            {
                if (_historycalEntity.TlaId == _updatedEntity.TlaId)
                    this.TlaId = _editedEntity.TlaId;
                else
                    this.TlaId = _updatedEntity.TlaId;
            }
            else
                this.TlaId = _updatedEntity.TlaId;
            if (_historycalEntity.CreatingOS != _editedEntity.CreatingOS)
            {
                if (_historycalEntity.CreatingOS == _updatedEntity.CreatingOS)
                    this.CreatingOS = _editedEntity.CreatingOS;
                else
                    this.CreatingOS = _updatedEntity.CreatingOS;
            }
            else
                this.CreatingOS = _updatedEntity.CreatingOS;
        }
        /// <summary>
        /// Returns true only when the base check passes and every column below matches, stopping at
        /// the first mismatch; navigation properties are not compared. The column tests mirror
        /// InitWith, so when this returns true for a given _includeMedicalProperties, InitWith with
        /// navigation off would find none of these columns different.
        /// </summary>
        public override bool IsSame(global::Selvolia.Medical.Objects.FseDre _rhs, bool _includeMedicalProperties)
        {
            // The base comparison runs first, and a mismatch there ends the check before any
            // column here is read.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (FseDreId != _rhs.FseDreId)
                    return false;
                // Row versions match only when both are null or both hold the same bytes in the
                // same order.
                if ((FseDreTs == null && _rhs.FseDreTs != null) || (FseDreTs != null && _rhs.FseDreTs == null) || (FseDreTs != null && _rhs.FseDreTs != null && !FseDreTs.SequenceEqual(_rhs.FseDreTs)))
                    return false;
                // Unlike InitWith, an empty FseDreUs in _rhs is compared like any other value. It
                // makes the two instances differ when this one holds a non-empty stamp.
                if (FseDreUs != _rhs.FseDreUs)
                    return false;
                // Edit times that are equal apart from the millisecond part count as the same, as
                // in InitWith.
                if (this.FseDreDt.AddMilliseconds(-this.FseDreDt.Millisecond) != _rhs.FseDreDt.AddMilliseconds(-_rhs.FseDreDt.Millisecond))
                    return false;
            }
            if (InvoiceId != _rhs.InvoiceId)
                return false;
            if (FseDreLotId != _rhs.FseDreLotId)
                return false;
            if (ContentType != _rhs.ContentType)
                return false;
            if (DreType != _rhs.DreType)
                return false;
            if (InitialDreId != _rhs.InitialDreId)
                return false;
            if (Fse131 != _rhs.Fse131)
                return false;
            if (EnhancedFse != _rhs.EnhancedFse)
                return false;
            if (Status != _rhs.Status)
                return false;
            if (this.StatusDate.AddMilliseconds(-this.StatusDate.Millisecond) != _rhs.StatusDate.AddMilliseconds(-_rhs.StatusDate.Millisecond))
                return false;
            // String columns use ordinal value equality, so null and an empty string differ, and
            // so does a change of letter case.
            if (History != _rhs.History)
                return false;
            if ((BinaryDatas == null && _rhs.BinaryDatas != null) || (BinaryDatas != null && _rhs.BinaryDatas == null) || (BinaryDatas != null && _rhs.BinaryDatas != null && !BinaryDatas.SequenceEqual(_rhs.BinaryDatas)))
                return false;
            if (Crl != _rhs.Crl)
                return false;
            if (Payement != _rhs.Payement)
                return false;
            if ((this.PayementDate == null ? (DateTime?) null : this.PayementDate.Value.AddMilliseconds(-this.PayementDate.Value.Millisecond)) != (_rhs.PayementDate == null ? (DateTime?) null : _rhs.PayementDate.Value.AddMilliseconds(-_rhs.PayementDate.Value.Millisecond)))
                return false;
            if (PayementValue != _rhs.PayementValue)
                return false;
            if (Rejection != _rhs.Rejection)
                return false;
            if ((this.RejectionDate == null ? (DateTime?) null : this.RejectionDate.Value.AddMilliseconds(-this.RejectionDate.Value.Millisecond)) != (_rhs.RejectionDate == null ? (DateTime?) null : _rhs.RejectionDate.Value.AddMilliseconds(-_rhs.RejectionDate.Value.Millisecond)))
                return false;
            if (RejectionCode != _rhs.RejectionCode)
                return false;
            if (RejectionMessage != _rhs.RejectionMessage)
                return false;
            if (TlaLoadedSerialNumber != _rhs.TlaLoadedSerialNumber)
                return false;
            if ((this.TlaLoadedDate == null ? (DateTime?) null : this.TlaLoadedDate.Value.AddMilliseconds(-this.TlaLoadedDate.Value.Millisecond)) != (_rhs.TlaLoadedDate == null ? (DateTime?) null : _rhs.TlaLoadedDate.Value.AddMilliseconds(-_rhs.TlaLoadedDate.Value.Millisecond)))
                return false;
            if ((TlaLoadedStamping == null && _rhs.TlaLoadedStamping != null) || (TlaLoadedStamping != null && _rhs.TlaLoadedStamping == null) || (TlaLoadedStamping != null && _rhs.TlaLoadedStamping != null && !TlaLoadedStamping.SequenceEqual(_rhs.TlaLoadedStamping)))
                return false;
            if (TlaCrl != _rhs.TlaCrl)
                return false;
            if ((InputData == null && _rhs.InputData != null) || (InputData != null && _rhs.InputData == null) || (InputData != null && _rhs.InputData != null && !InputData.SequenceEqual(_rhs.InputData)))
                return false;
            if (TlaId != _rhs.TlaId)
                return false;
            if (CreatingOS != _rhs.CreatingOS)
                return false;
            return true;
        }
        #region Data properties
        /// <summary>
        /// Primary identity of the record, also exposed as Id.
        /// </summary>
        public Guid FseDreId { get; set; }
        /// <summary>
        /// Row version bytes, also exposed as TimeStampDatas. They take part in IsSame only when
        /// medical properties are included.
        /// </summary>
        public byte[] FseDreTs { get; set; }
        public Guid FseDreUs { get; set; }
        /// <summary>
        /// Edit time, also exposed as TimeStamp. InitWith and IsSame ignore its millisecond part.
        /// </summary>
        public DateTime FseDreDt { get; set; }
        public Guid InvoiceId { get; set; }
        /// <summary>
        /// Nullable foreign key of FseDreLot, written through the key setter of the first
        /// NavigationProperty.
        /// </summary>
        public Guid? FseDreLotId { get; set; }
        public eFseDreContentType ContentType { get; set; }
        public eDreType DreType { get; set; }
        /// <summary>
        /// Foreign key of DreInitial, written through the key setter of the third
        /// NavigationProperty.
        /// </summary>
        public Guid? InitialDreId { get; set; }
        public bool Fse131 { get; set; }
        public bool EnhancedFse { get; set; }
        public eFseDreState Status { get; set; }
        public DateTime StatusDate { get; set; }
        /// <summary>
        /// With ConvertEmptyStringToNull false, data-annotation-aware binding keeps an empty
        /// History as an empty string instead of null, matching the constructor default.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull=false)]
        public string History { get; set; }
        /// <summary>
        /// Compared by content in InitWith and IsSame, and through SameBytes in Merge.
        /// </summary>
        public byte[] BinaryDatas { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull=false)]
        public string Crl { get; set; }
        public bool Payement { get; set; }
        /// <summary>
        /// Nullable dates like this one are compared ignoring milliseconds in InitWith and IsSame
        /// but exactly in Merge.
        /// </summary>
        public DateTime? PayementDate { get; set; }
        public decimal? PayementValue { get; set; }
        public bool Rejection { get; set; }
        public DateTime? RejectionDate { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull=false)]
        public string RejectionCode { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull=false)]
        public string RejectionMessage { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull=false)]
        public string TlaLoadedSerialNumber { get; set; }
        public DateTime? TlaLoadedDate { get; set; }
        public byte[] TlaLoadedStamping { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull=false)]
        public string TlaCrl { get; set; }
        public byte[] InputData { get; set; }
        public Guid? TlaId { get; set; }
        public eClientOs CreatingOS { get; set; }
        #endregion
        #region Navigation properties
        /// <summary>
        /// Navigation references are excluded from the SQLite table. The copy constructor leaves
        /// them null, and InitWith copies them only when asked.
        /// </summary>
        [global::SQLite.Ignore]
        public FseDreLot FseDreLot { get; set; }
        [global::SQLite.Ignore]
        public Invoice Invoice { get; set; }
        /// <summary>
        /// The private setter means only this class can swap the collection instance, which happens
        /// in the constructor and in InitWith.
        /// </summary>
        [global::SQLite.Ignore]
        public ICollection<FseDre> DreChilds { get; private set; }
        [global::SQLite.Ignore]
        public FseDre DreInitial { get; set; }
        [global::SQLite.Ignore]
        public ICollection<ScorPj> ScorPjs { get; private set; }
        [global::SQLite.Ignore]
        public ICollection<SvRsp> SvRsps { get; private set; }
        [global::SQLite.Ignore]
        public Tla Tla { get; set; }
        #endregion
        #region IStructuredEntity
        /// <summary>
        /// Builds a new array on each read, listing the three child collections in a fixed order so
        /// the base class can walk the related entities.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]{
DreChilds,
ScorPjs,
SvRsps
};
            }
        }
        protected override System.Collections.Generic.IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each entry pairs a setter that casts the given entity to the property's type, a
                // getter, and a setter for the matching foreign key column. An entity of another
                // type throws InvalidCastException at the cast. The key setters write FseDreLotId,
                // InvoiceId, InitialDreId and TlaId in that order.
                return new NavigationProperty[]{
new NavigationProperty(e => FseDreLot = (FseDreLot) e,() => FseDreLot,id => FseDreLotId = id),
new NavigationProperty(e => Invoice = (Invoice) e,() => Invoice,id => InvoiceId = id),
new NavigationProperty(e => DreInitial = (FseDre) e,() => DreInitial,id => InitialDreId = id),
new NavigationProperty(e => Tla = (Tla) e,() => Tla,id => TlaId = id)
};
            }
        }
        #endregion
    }
}
