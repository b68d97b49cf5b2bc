/*
 * Maps a record with debit and credit amounts, an invoice, deposit and bank check links onto the
 * shared entity base, and supplies the copy, refresh, three-way merge and comparison that the base
 * type calls through its overrides. The base properties Id, TimeStampDatas, TimeStamp and
 * UserStamp forward to the Writing-prefixed columns, so base code reads and writes the stored
 * values. InitWith refreshes this object from another and reports whether anything counted as a
 * change, IsSame applies nearly the same comparison rules without writing, and Merge resolves a
 * historical, an updated and a locally edited copy field by field. InitWith, Merge and IsSame each
 * call their base version first. Timestamps compare byte by byte and dates compare with
 * milliseconds removed, except in Merge, which compares every field exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using System.Runtime.CompilerServices;

namespace Selvolia.Medical.Objects
{
    [SQLite.Table("Writing")]
    public partial class Writing
    {
        #region SQLite

        /// <summary>
        /// Ignored by the SQLite mapping; reads and writes go to WritingId, so setting Id through
        /// the base type changes the stored key.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get
            {
                return WritingId;
            }
            set
            {
                WritingId = value;
            }
        }

        /// <summary>
        /// Base-level access to the timestamp bytes in WritingTs; the array reference itself is
        /// returned and stored, not a copy of its contents.
        /// </summary>
        [SQLite.Ignore]
        public override Byte[] TimeStampDatas
        {
            get
            {
                return WritingTs;
            }
            set
            {
                WritingTs = value;
            }
        }

        /// <summary>
        /// Base TimeStamp is WritingDt; InitWith and IsSame compare it with the millisecond
        /// component removed.
        /// </summary>
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return WritingDt;
            }
            set
            {
                WritingDt = value;
            }
        }

        /// <summary>
        /// Base UserStamp is WritingUs; InitWith never overwrites it with Guid.Empty taken from a
        /// source.
        /// </summary>
        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get
            {
                return WritingUs;
            }
            set
            {
                WritingUs = value;
            }
        }

        /// <summary>
        /// Fixed type tag with no setter; no column backs it.
        /// </summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.Writing;
            }
        }

        /// <summary>
        /// Fixed at false for this type, whatever the field values hold.
        /// </summary>
        [SQLite.Ignore]
        public override Boolean ContainsHealthData
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The encasement date starts at 1899-12-31 rather than DateTime.MinValue, so an unset date
        /// has a fixed non-default value.
        /// </summary>
        public Writing()
        {
            EncasementDate = new DateTime(1899, 12, 31);

            // Line collection starts empty so navigation code never sees null.
            AccountancyWritingLines = new HashSet<AccountancyWritingLine>();
        }
        #endregion

        #region Copy constructor
        /// <summary>
        /// Copies every scalar column, identity and stamp fields included, but not Hp, Invoice,
        /// SvRsp, Deposit or the lines; those keep what the parameterless constructor left, so
        /// AccountancyWritingLines is a new empty set.
        /// </summary>
        public Writing(Writing _rhs)
            : this()
        {
            WritingId = _rhs.WritingId;
            // The source's array reference is taken when exactly one side is null or the bytes
            // differ; when both are null or hold equal bytes the current value is kept.
            if (WritingTs == null && _rhs.WritingTs != null || WritingTs != null && _rhs.WritingTs == null)
            {
                WritingTs = _rhs.WritingTs;
            }
            else if (_rhs.WritingTs != null && WritingTs != null && !WritingTs.SequenceEqual(_rhs.WritingTs))
            {
                WritingTs = _rhs.WritingTs;
            }
            // Copied as is, even Guid.Empty, unlike InitWith, which ignores an empty source stamp.
            WritingUs = _rhs.WritingUs;
            WritingDt = _rhs.WritingDt;
            Target = _rhs.Target;
            Mode = _rhs.Mode;
            // Replaces the constructor's 1899-12-31 default unconditionally with the source value.
            EncasementDate = _rhs.EncasementDate;
            DebitAmount = _rhs.DebitAmount;
            CreditAmount = _rhs.CreditAmount;
            Comment = _rhs.Comment;
            InvoiceId = _rhs.InvoiceId;
            HpId = _rhs.HpId;
            BankCheckNumber = _rhs.BankCheckNumber;
            UnpaidArchivedDate = _rhs.UnpaidArchivedDate;
            SvRspId = _rhs.SvRspId;
            DepositId = _rhs.DepositId;
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Same rules as the care-info InitWith; Writing also carries linked entities.
        /// </summary>
        protected override bool InitWith(Writing _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds the flag, so a change the base reports survives even when no
            // Writing field differs.
            Boolean lChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // Without this flag a refresh leaves the key, timestamp, user stamp and date untouched
            // and they can differ from the source afterwards.
            if (_includeMedicalProperties)
            {
                if (WritingId != _rhs.WritingId)
                {
                    WritingId = _rhs.WritingId;
                    lChanged = true;
                }
                if (WritingTs == null && _rhs.WritingTs != null || WritingTs != null && _rhs.WritingTs == null)
                {
                    WritingTs = _rhs.WritingTs;
                    // A timestamp-only difference still replaces the bytes but raises the flag
                    // only when _includeTimeStampChanges is true; the |= keeps a flag already
                    // raised by an earlier field.
                    lChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.WritingTs != null && WritingTs != null && !WritingTs.SequenceEqual(_rhs.WritingTs))
                {
                    WritingTs = _rhs.WritingTs;
                    lChanged |= _includeTimeStampChanges;
                }
                if (WritingUs != _rhs.WritingUs)
                {
                    // A source holding Guid.Empty leaves the current stamp in place and the flag
                    // unchanged.
                    if (_rhs.WritingUs != System.Guid.Empty)
                    {
                        WritingUs = _rhs.WritingUs;
                        lChanged = true;
                    }
                }
                // Milliseconds are dropped from both sides, so values differing only below one
                // second leave the local date untouched.
                if (WritingDt.AddMilliseconds(-WritingDt.Millisecond) != _rhs.WritingDt.AddMilliseconds(-_rhs.WritingDt.Millisecond))
                {
                    WritingDt = _rhs.WritingDt;
                    lChanged = true;
                }
            }
            // From here the columns are refreshed on every call, whatever the flags, each one
            // raising the flag when it differs.
            if (Target != _rhs.Target)
            {
                Target = _rhs.Target;
                lChanged = true;
            }
            if (Mode != _rhs.Mode)
            {
                Mode = _rhs.Mode;
                lChanged = true;
            }
            // Only the millisecond component is subtracted, so finer ticks remain: 10:00:00.2504
            // and 10:00:00.7504 both reduce to 10:00:00.0004 and compare equal, while
            // 10:00:00.2504 and 10:00:00.2505 still differ.
            if (EncasementDate.AddMilliseconds(-EncasementDate.Millisecond) != _rhs.EncasementDate.AddMilliseconds(-_rhs.EncasementDate.Millisecond))
            {
                EncasementDate = _rhs.EncasementDate;
                lChanged = true;
            }
            // Amounts are compared exactly with no tolerance, so any difference at all replaces
            // the value and raises the flag.
            if (DebitAmount != _rhs.DebitAmount)
            {
                DebitAmount = _rhs.DebitAmount;
                lChanged = true;
            }
            if (CreditAmount != _rhs.CreditAmount)
            {
                CreditAmount = _rhs.CreditAmount;
                lChanged = true;
            }
            if (Comment != _rhs.Comment)
            {
                Comment = _rhs.Comment;
                lChanged = true;
            }
            if (InvoiceId != _rhs.InvoiceId)
            {
                InvoiceId = _rhs.InvoiceId;
                lChanged = true;
            }
            if (HpId != _rhs.HpId)
            {
                HpId = _rhs.HpId;
                lChanged = true;
            }
            if (BankCheckNumber != _rhs.BankCheckNumber)
            {
                BankCheckNumber = _rhs.BankCheckNumber;
                lChanged = true;
            }
            // Nullable date: null equals only null; otherwise compared to the second as above.
            if ((UnpaidArchivedDate == null ? null : (DateTime?)UnpaidArchivedDate.Value.AddMilliseconds(-UnpaidArchivedDate.Value.Millisecond)) != (_rhs.UnpaidArchivedDate == null ? null : (DateTime?)_rhs.UnpaidArchivedDate.Value.AddMilliseconds(-_rhs.UnpaidArchivedDate.Value.Millisecond)))
            {
                UnpaidArchivedDate = _rhs.UnpaidArchivedDate;
                lChanged = true;
            }
            if (SvRspId != _rhs.SvRspId)
            {
                SvRspId = _rhs.SvRspId;
                lChanged = true;
            }
            if (DepositId != _rhs.DepositId)
            {
                DepositId = _rhs.DepositId;
                lChanged = true;
            }

            // Navigation references and the line collection are shared with the source object, not
            // copied.
            if (_includeNavigationProperties)
            {
                this.Hp = _rhs.Hp;
                this.Invoice = _rhs.Invoice;
                this.SvRsp = _rhs.SvRsp;
                this.Deposit = _rhs.Deposit;
                AccountancyWritingLines = _rhs.AccountancyWritingLines;
                // Raised even when the references were already identical, so every call with
                // navigation properties requested returns true.
                lChanged = true;
            }

            // True when the base reported a change, any counted field differed, or navigation
            // properties were requested.
            return lChanged;
        }

        /// <summary>
        /// For each field: edited locally and unchanged upstream keeps the local edit; changed on
        /// both sides takes the update; otherwise takes the update.
        /// </summary>
        protected override void Merge(Writing _historycalEntity, Writing _updatedEntity, Writing _editedEntity)
        {
            // The base merge runs first; this override then resolves only the Writing columns,
            // leaving the key, timestamp, user stamp and date as they are.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.Target != _editedEntity.Target)
            {
                if (_historycalEntity.Target == _updatedEntity.Target)
                    Target = _editedEntity.Target;
                else
                    Target = _updatedEntity.Target; // Conflict !
            }
            else
                Target = _updatedEntity.Target;
            if (_historycalEntity.Mode != _editedEntity.Mode)
            {
                if (_historycalEntity.Mode == _updatedEntity.Mode)
                    Mode = _editedEntity.Mode;
                else
                    Mode = _updatedEntity.Mode; // Conflict !
            }
            else
                Mode = _updatedEntity.Mode;
            // Exact comparison here too, including milliseconds.
            if (_historycalEntity.EncasementDate != _editedEntity.EncasementDate)
            {
                if (_historycalEntity.EncasementDate == _updatedEntity.EncasementDate)
                    EncasementDate = _editedEntity.EncasementDate;
                else
                    EncasementDate = _updatedEntity.EncasementDate; // Conflict !
            }
            else
                EncasementDate = _updatedEntity.EncasementDate;
            // Example: historical 100, edited 120, updated 100 gives 120; historical 100, edited
            // 120, updated 90 drops the edit and gives 90; historical 100, edited 100 gives
            // whatever the update holds.
            if (_historycalEntity.DebitAmount != _editedEntity.DebitAmount)
            {
                if (_historycalEntity.DebitAmount == _updatedEntity.DebitAmount)
                    DebitAmount = _editedEntity.DebitAmount;
                else
                    DebitAmount = _updatedEntity.DebitAmount; // Conflict !
            }
            else
                DebitAmount = _updatedEntity.DebitAmount;
            if (_historycalEntity.CreditAmount != _editedEntity.CreditAmount)
            {
                if (_historycalEntity.CreditAmount == _updatedEntity.CreditAmount)
                    CreditAmount = _editedEntity.CreditAmount;
                else
                    CreditAmount = _updatedEntity.CreditAmount; // Conflict !
            }
            else
                CreditAmount = _updatedEntity.CreditAmount;
            if (_historycalEntity.Comment != _editedEntity.Comment)
            {
                if (_historycalEntity.Comment == _updatedEntity.Comment)
                    Comment = _editedEntity.Comment;
                else
                    Comment = _updatedEntity.Comment; // Conflict !
            }
            else
                Comment = _updatedEntity.Comment;
            // Only the id columns are merged; Invoice, Hp, SvRsp and Deposit are not touched, so
            // after a merge those references stay as they were even when their ids change.
            if (_historycalEntity.InvoiceId != _editedEntity.InvoiceId)
            {
                if (_historycalEntity.InvoiceId == _updatedEntity.InvoiceId)
                    InvoiceId = _editedEntity.InvoiceId;
                else
                    InvoiceId = _updatedEntity.InvoiceId; // Conflict !
            }
            else
                InvoiceId = _updatedEntity.InvoiceId;
            if (_historycalEntity.HpId != _editedEntity.HpId)
            {
                if (_historycalEntity.HpId == _updatedEntity.HpId)
                    HpId = _editedEntity.HpId;
                else
                    HpId = _updatedEntity.HpId; // Conflict !
            }
            else
                HpId = _updatedEntity.HpId;
            if (_historycalEntity.BankCheckNumber != _editedEntity.BankCheckNumber)
            {
                if (_historycalEntity.BankCheckNumber == _updatedEntity.BankCheckNumber)
                    BankCheckNumber = _editedEntity.BankCheckNumber;
                else
                    BankCheckNumber = _updatedEntity.BankCheckNumber; // Conflict !
            }
            else
                BankCheckNumber = _updatedEntity.BankCheckNumber;
            // This comparison is exact, with milliseconds, unlike InitWith and IsSame, so a
            // sub-second difference still counts as a local edit.
            if (_historycalEntity.UnpaidArchivedDate != _editedEntity.UnpaidArchivedDate)
            {
                if (_historycalEntity.UnpaidArchivedDate == _updatedEntity.UnpaidArchivedDate)
                    UnpaidArchivedDate = _editedEntity.UnpaidArchivedDate;
                else
                    UnpaidArchivedDate = _updatedEntity.UnpaidArchivedDate; // Conflict !
            }
            else
                UnpaidArchivedDate = _updatedEntity.UnpaidArchivedDate;
            if (_historycalEntity.SvRspId != _editedEntity.SvRspId)
            {
                if (_historycalEntity.SvRspId == _updatedEntity.SvRspId)
                    SvRspId = _editedEntity.SvRspId;
                else
                    SvRspId = _updatedEntity.SvRspId; // Conflict !
            }
            else
                SvRspId = _updatedEntity.SvRspId;
            if (_historycalEntity.DepositId != _editedEntity.DepositId)
            {
                if (_historycalEntity.DepositId == _updatedEntity.DepositId)
                    DepositId = _editedEntity.DepositId;
                else
                    DepositId = _updatedEntity.DepositId; // Conflict !
            }
            else
                DepositId = _updatedEntity.DepositId;
        }

        /// <summary>
        /// Mirrors InitWith's comparison rules; navigation references and lines are not compared.
        /// </summary>
        public override Boolean IsSame(Writing _rhs, Boolean _includeMedicalProperties)
        {
            // A false from the base returns at once, before any Writing field is read.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                // Identity and stamp fields are compared only when medical properties are
                // included; otherwise two rows with different keys can still count as the same.
                if (WritingId != _rhs.WritingId)
                    return false;
                if (WritingTs == null && _rhs.WritingTs != null || WritingTs != null && _rhs.WritingTs == null || WritingTs != null && _rhs.WritingTs != null && !WritingTs.SequenceEqual(_rhs.WritingTs))
                    return false;
                // Strict here: an empty stamp differs from a set one, while InitWith skips an
                // empty source stamp, so after such a refresh IsSame with medical properties still
                // returns false.
                if (WritingUs != _rhs.WritingUs)
                    return false;
                if (WritingDt.AddMilliseconds(-WritingDt.Millisecond) != _rhs.WritingDt.AddMilliseconds(-_rhs.WritingDt.Millisecond))
                    return false;
            }
            // The remaining columns are always compared, and the first difference returns false
            // without checking the rest.
            if (Target != _rhs.Target)
                return false;
            if (Mode != _rhs.Mode)
                return false;
            // Same millisecond rule as in InitWith: only the millisecond component is removed, so
            // ticks finer than a millisecond still make two dates differ.
            if (EncasementDate.AddMilliseconds(-EncasementDate.Millisecond) != _rhs.EncasementDate.AddMilliseconds(-_rhs.EncasementDate.Millisecond))
                return false;
            if (DebitAmount != _rhs.DebitAmount)
                return false;
            if (CreditAmount != _rhs.CreditAmount)
                return false;
            if (Comment != _rhs.Comment)
                return false;
            if (InvoiceId != _rhs.InvoiceId)
                return false;
            if (HpId != _rhs.HpId)
                return false;
            if (BankCheckNumber != _rhs.BankCheckNumber)
                return false;
            // Nullable date compared to the second, both null counting as equal.
            if ((UnpaidArchivedDate == null ? null : (DateTime?)UnpaidArchivedDate.Value.AddMilliseconds(-UnpaidArchivedDate.Value.Millisecond)) != (_rhs.UnpaidArchivedDate == null ? null : (DateTime?)_rhs.UnpaidArchivedDate.Value.AddMilliseconds(-_rhs.UnpaidArchivedDate.Value.Millisecond)))
                return false;
            if (SvRspId != _rhs.SvRspId)
                return false;
            if (DepositId != _rhs.DepositId)
                return false;
            // Reached only when every compared field matched under these rules.
            return true;
        }
        #endregion
    }
}
