/*
 * Holds an SvRsp row for SQLite: sender and organisation codes, a date, invoice and lot numbers,
 * asked and paid amounts for the Amo and Amc parts, status codes and texts, and links to an
 * SvFileIn, an Hp and an FseDre, plus two collections. The constructors give every string column
 * an empty string, and the copy constructor copies only scalar columns. InitWith writes a source's
 * columns onto this instance and reports whether any differed. IsSame runs the same comparisons
 * without writing anything. Merge chooses each column from a historical, an updated and an edited
 * copy. The navigation members pass links and collections to the base class as delegates and
 * sequences.
 */
using Selvolia.Data.Entity;
using Selvolia.Medical.DomainObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Selvolia.Medical.ClientApp.Contract;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The SQLite Table attribute fixes the table name. Within this class, every property marked
    /// Ignore gets no column, so only the properties in the database region are stored. That
    /// includes the Id and stamp overrides, whose values live in the SvRsp* columns they wrap.
    /// </summary>
    [Table("SvRsp")]
    public class SvRsp : AlbusAirMobileObject<SvRsp>
	{
        #region IClientObject

        /// <summary>
        /// Id is only a view of SvRspId. Reading or setting Id reads or writes that column, and
        /// Ignore keeps the same value from being mapped a second time under another name.
        /// </summary>
        [Ignore]
        public override Guid Id { get { return SvRspId; } set { SvRspId = value; } }
        /// <summary>
        /// Returns and sets the very array held in SvRspTs, not a copy. A change to the bytes
        /// through either name is therefore visible through both.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas { get { return SvRspTs; } set { SvRspTs = value; } }
        [Ignore]
        public override DateTime TimeStamp { get { return SvRspDt; } set { SvRspDt = value; } }
        /// <summary>
        /// Wraps SvRspUs. InitWith below leaves this stamp alone whenever the incoming value is
        /// Guid.Empty.
        /// </summary>
        [Ignore]
        public override Guid UserStamp { get { return SvRspUs; } set { SvRspUs = value; } }
        /// <summary>
        /// Has no setter and returns the same enum value for every instance, whatever the column
        /// contents are.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.SvRsp; } }
        /// <summary>
        /// Returns false for every SvRsp, whatever BeneficiaryName or the other columns hold.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return false; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Gives every string column "" instead of null, so a new instance holds no null strings. A
        /// null set later would count as a change in InitWith, IsSame and Merge, because string
        /// comparison treats null and "" as different.
        /// </summary>
        public SvRsp()
            : base()
        {
			ReturnType = "";
			ReturnLabel = "";
			SenderType = "";
			SenderOrganizationCode = "";
			SenderOrganizationName = "";
			PayementRecipientNumber = "";
			LotNumber = "";
			RiskCode = "";
			BeneficiaryName = "";
			AmcMemberNumber = "";
			AmoPartStatusCode = "";
			AmoPartStatusText = "";
			AmcPartStatusCode = "";
			AmcPartStatusText = "";
			AmcProcessingCode = "";
			AmcProcessingText = "";
			AmcPayingCode = "";
			FinancialMovementStatusCode = "";
			FinancialMovementStatusText = "";
			PonctualPayementCode = "";
			PonctualPayementText = "";
			PayingOrganization = "";
			ArchivingCriterion = "";
			BankTransferText = "";
			RejectionText = "";
			Message = "";
			RejectionCode = "";
			// RspDate starts at midnight on 1899-12-31 rather than default(DateTime).
			// InvoiceNumber, the decimal amounts and the enum columns keep their zero defaults,
			// because they are not set here.
			RspDate = new DateTime(1899, 12, 31);
            // Both collections start as empty HashSets, so a newly built instance exposes non-null
            // collections through NavigationCollections until InitWith replaces them with the
            // source's references.
            Writings = new HashSet<Writing>();
            AccountancyWritingLines = new HashSet<AccountancyWritingLine>();
        }

        /// <summary>
        /// Chains to the default constructor first so the collections exist, then copies the scalar
        /// columns. Hp, SvFileIn, FseDre and the two collections are not taken from _rhs, so the
        /// copy keeps its own empty Writings and AccountancyWritingLines. A null _rhs throws
        /// NullReferenceException at the first member access.
        /// </summary>
        public SvRsp(SvRsp _rhs)
            : this()
        {
            SvRspId = _rhs.SvRspId;
            // The timestamp is assigned only when exactly one side is null, or when both are
            // present and the bytes differ. When both are null, or the bytes match, the current
            // value stays. When it is assigned, the array reference is shared with _rhs rather
            // than cloned.
            if ((SvRspTs == null && _rhs.SvRspTs != null) || (SvRspTs != null && _rhs.SvRspTs == null))
                SvRspTs = _rhs.SvRspTs;
            else if (_rhs.SvRspTs != null && SvRspTs != null && !SvRspTs.SequenceEqual(_rhs.SvRspTs))
                SvRspTs = _rhs.SvRspTs;
            SvRspUs = _rhs.SvRspUs;
            SvRspDt = _rhs.SvRspDt;
            SvFileInId = _rhs.SvFileInId;
            HpId = _rhs.HpId;
            FseDreId = _rhs.FseDreId;
            NoemieStandardCode = _rhs.NoemieStandardCode;
            ReturnType = _rhs.ReturnType;
            ReturnLabel = _rhs.ReturnLabel;
            SenderType = _rhs.SenderType;
            SenderOrganizationCode = _rhs.SenderOrganizationCode;
            SenderOrganizationName = _rhs.SenderOrganizationName;
            // RspDate is copied exactly, milliseconds included. Only the comparisons in InitWith
            // and IsSame drop the millisecond part.
            RspDate = _rhs.RspDate;
            PayementRecipientNumber = _rhs.PayementRecipientNumber;
            LotNumber = _rhs.LotNumber;
			// InvoiceNumber is not set in the default constructor, so this line is the only place
			// the copy gets a value other than 0.
			InvoiceNumber = _rhs.InvoiceNumber;
			RiskCode = _rhs.RiskCode;
			BeneficiaryName = _rhs.BeneficiaryName;
			AmcMemberNumber = _rhs.AmcMemberNumber;
			AmoAskedAmount = _rhs.AmoAskedAmount;
			AmoPaidAmount = _rhs.AmoPaidAmount;
			AmoPartStatusCode = _rhs.AmoPartStatusCode;
			AmoPartStatusText = _rhs.AmoPartStatusText;
			AmcAskedAmount = _rhs.AmcAskedAmount;
			AmcPaidAmount = _rhs.AmcPaidAmount;
			AmcPartStatusCode = _rhs.AmcPartStatusCode;
			AmcPartStatusText = _rhs.AmcPartStatusText;
			AmcProcessingCode = _rhs.AmcProcessingCode;
			AmcProcessingText = _rhs.AmcProcessingText;
			AmcPayingCode = _rhs.AmcPayingCode;
			FinancialMouvementPay = _rhs.FinancialMouvementPay;
			FinancialMovementStatusCode = _rhs.FinancialMovementStatusCode;
			FinancialMovementStatusText = _rhs.FinancialMovementStatusText;
			PonctualPayementAmount = _rhs.PonctualPayementAmount;
			PonctualPayementCode = _rhs.PonctualPayementCode;
			PonctualPayementText = _rhs.PonctualPayementText;
			TotalPaidAmount = _rhs.TotalPaidAmount;
			PayingOrganization = _rhs.PayingOrganization;
			ArchivingCriterion = _rhs.ArchivingCriterion;
			BankTransferText = _rhs.BankTransferText;
			RejectionText = _rhs.RejectionText;
			Message = _rhs.Message;
            UpFlowNatureCode = _rhs.UpFlowNatureCode;
			RejectionCode = _rhs.RejectionCode;
            SvRspType = _rhs.SvRspType;
        }

        #endregion

		#region InitWith

        /// <summary>
        /// Writes the source's values onto this instance and returns true if anything differed, or
        /// if navigation properties were included. The four identity and audit columns follow
        /// _includeMedicalProperties. Every other scalar column is always compared and copied. Link
        /// references are copied only when _includeNavigationProperties is set.
        /// </summary>
        protected override bool InitWith(SvRsp _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds the flag. A change the base reports stays reported even when
            // no column here differs, because later steps only ever set the flag to true, never
            // back to false.
            bool trackChanges = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // When _includeMedicalProperties is false, SvRspId, SvRspTs, SvRspUs and SvRspDt keep
            // their current values and cannot affect the result.
            if (_includeMedicalProperties)
            {
                if (SvRspId != _rhs.SvRspId)
                {
                    SvRspId = _rhs.SvRspId;
                    trackChanges = true;
                }
                // A timestamp difference is copied in every case, but counts as a change only when
                // _includeTimeStampChanges is set. For example, with bytes {1,2} here and {1,3} in
                // _rhs and the flag false, SvRspTs takes {1,3} but trackChanges stays as it was.
                if ((SvRspTs == null && _rhs.SvRspTs != null) || (SvRspTs != null && _rhs.SvRspTs == null))
                {
                    SvRspTs = _rhs.SvRspTs;
                    trackChanges |= _includeTimeStampChanges;
                }
                else if (_rhs.SvRspTs != null && SvRspTs != null && !SvRspTs.SequenceEqual(_rhs.SvRspTs))
                {
                    SvRspTs = _rhs.SvRspTs;
                    trackChanges |= _includeTimeStampChanges;
                }
                // An empty incoming user stamp never overwrites. If this holds G and _rhs holds
                // Guid.Empty, G stays and no change is flagged. If _rhs holds H, which is not G,
                // then H is copied and flagged.
                if (SvRspUs != _rhs.SvRspUs && _rhs.SvRspUs !=  Guid.Empty)
                {
                    SvRspUs = _rhs.SvRspUs;
                    trackChanges = true;
                }
                // Both sides drop their millisecond component before comparing. For example,
                // 10:00:00.250 and 10:00:00.900 both become 10:00:00.000, so nothing is copied.
                // 10:00:00.999 against 10:00:01.000 still differ. Ticks finer than one millisecond
                // are not removed and still take part.
                if (SvRspDt.AddMilliseconds(-SvRspDt.Millisecond) != _rhs.SvRspDt.AddMilliseconds(-_rhs.SvRspDt.Millisecond))
                {
                    SvRspDt = _rhs.SvRspDt;
                    trackChanges = true;
                }
            }
            // From here on, every column is handled whatever the flags say. A mismatch copies the
            // source value and sets trackChanges. Strings use C# string inequality, which compares
            // values ordinally and is case sensitive, so "abc" and "ABC" count as different.
            if (SvFileInId != _rhs.SvFileInId)
            {
                SvFileInId = _rhs.SvFileInId;
                trackChanges = true;
            }
            // HpId is a nullable Guid. Two nulls are equal, and null against a value counts as a
            // difference, so a null in _rhs clears the link id here.
            if (HpId != _rhs.HpId)
            {
                HpId = _rhs.HpId;
                trackChanges = true;
            }
            if (FseDreId != _rhs.FseDreId)
            {
                FseDreId = _rhs.FseDreId;
                trackChanges = true;
            }
            // The enum columns compare their underlying values, so any enum value that differs
            // from this one, named or not, is copied.
            if (NoemieStandardCode != _rhs.NoemieStandardCode)
            {
                NoemieStandardCode = _rhs.NoemieStandardCode;
                trackChanges = true;
            }
            if (ReturnType != _rhs.ReturnType)
            {
                ReturnType = _rhs.ReturnType;
                trackChanges = true;
            }
            if (ReturnLabel != _rhs.ReturnLabel)
            {
                ReturnLabel = _rhs.ReturnLabel;
                trackChanges = true;
            }
            if (SenderType != _rhs.SenderType)
            {
                SenderType = _rhs.SenderType;
                trackChanges = true;
            }
            if (SenderOrganizationCode != _rhs.SenderOrganizationCode)
            {
                SenderOrganizationCode = _rhs.SenderOrganizationCode;
                trackChanges = true;
            }
            if (SenderOrganizationName != _rhs.SenderOrganizationName)
            {
                SenderOrganizationName = _rhs.SenderOrganizationName;
                trackChanges = true;
            }
            // RspDate uses the same millisecond-stripping comparison as SvRspDt. A source that
            // differs only in milliseconds is not copied, and this instance keeps its own
            // milliseconds.
            if (RspDate.AddMilliseconds(-RspDate.Millisecond) != _rhs.RspDate.AddMilliseconds(-_rhs.RspDate.Millisecond))
            {
                RspDate = _rhs.RspDate;
                trackChanges = true;
            }
            if (PayementRecipientNumber != _rhs.PayementRecipientNumber)
            {
                PayementRecipientNumber = _rhs.PayementRecipientNumber;
                trackChanges = true;
            }
            if (LotNumber != _rhs.LotNumber)
            {
                LotNumber = _rhs.LotNumber;
                trackChanges = true;
            }
            // InvoiceNumber is a long and is compared numerically. A source value of 0 overwrites
            // a nonzero value here like any other value.
            if (InvoiceNumber != _rhs.InvoiceNumber)
            {
                InvoiceNumber = _rhs.InvoiceNumber;
                trackChanges = true;
            }
            if (RiskCode != _rhs.RiskCode)
            {
                RiskCode = _rhs.RiskCode;
                trackChanges = true;
            }
            if (BeneficiaryName != _rhs.BeneficiaryName)
            {
                BeneficiaryName = _rhs.BeneficiaryName;
                trackChanges = true;
            }
            if (AmcMemberNumber != _rhs.AmcMemberNumber)
            {
                AmcMemberNumber = _rhs.AmcMemberNumber;
                trackChanges = true;
            }
            // Decimal inequality compares numeric value and ignores scale. So 1.0m here and 1.00m
            // in _rhs count as equal: nothing is copied, and this instance keeps its own scale.
            if (AmoAskedAmount != _rhs.AmoAskedAmount)
            {
                AmoAskedAmount = _rhs.AmoAskedAmount;
                trackChanges = true;
            }
            if (AmoPaidAmount != _rhs.AmoPaidAmount)
            {
                AmoPaidAmount = _rhs.AmoPaidAmount;
                trackChanges = true;
            }
            if (AmoPartStatusCode != _rhs.AmoPartStatusCode)
            {
                AmoPartStatusCode = _rhs.AmoPartStatusCode;
                trackChanges = true;
            }
            if (AmoPartStatusText != _rhs.AmoPartStatusText)
            {
                AmoPartStatusText = _rhs.AmoPartStatusText;
                trackChanges = true;
            }
            if (AmcAskedAmount != _rhs.AmcAskedAmount)
            {
                AmcAskedAmount = _rhs.AmcAskedAmount;
                trackChanges = true;
            }
            if (AmcPaidAmount != _rhs.AmcPaidAmount)
            {
                AmcPaidAmount = _rhs.AmcPaidAmount;
                trackChanges = true;
            }
            if (AmcPartStatusCode != _rhs.AmcPartStatusCode)
            {
                AmcPartStatusCode = _rhs.AmcPartStatusCode;
                trackChanges = true;
            }
            if (AmcPartStatusText != _rhs.AmcPartStatusText)
            {
                AmcPartStatusText = _rhs.AmcPartStatusText;
                trackChanges = true;
            }
            if (AmcProcessingCode != _rhs.AmcProcessingCode)
            {
                AmcProcessingCode = _rhs.AmcProcessingCode;
                trackChanges = true;
            }
            if (AmcProcessingText != _rhs.AmcProcessingText)
            {
                AmcProcessingText = _rhs.AmcProcessingText;
                trackChanges = true;
            }
            if (AmcPayingCode != _rhs.AmcPayingCode)
            {
                AmcPayingCode = _rhs.AmcPayingCode;
                trackChanges = true;
            }
            // FinancialMouvementPay follows the same decimal rule. A value differing only in
            // trailing zeros leaves the current one in place and does not set trackChanges.
            if (FinancialMouvementPay != _rhs.FinancialMouvementPay)
            {
                FinancialMouvementPay = _rhs.FinancialMouvementPay;
                trackChanges = true;
            }
            if (FinancialMovementStatusCode != _rhs.FinancialMovementStatusCode)
            {
                FinancialMovementStatusCode = _rhs.FinancialMovementStatusCode;
                trackChanges = true;
            }
            if (FinancialMovementStatusText != _rhs.FinancialMovementStatusText)
            {
                FinancialMovementStatusText = _rhs.FinancialMovementStatusText;
                trackChanges = true;
            }
            if (PonctualPayementAmount != _rhs.PonctualPayementAmount)
            {
                PonctualPayementAmount = _rhs.PonctualPayementAmount;
                trackChanges = true;
            }
            if (PonctualPayementCode != _rhs.PonctualPayementCode)
            {
                PonctualPayementCode = _rhs.PonctualPayementCode;
                trackChanges = true;
            }
            if (PonctualPayementText != _rhs.PonctualPayementText)
            {
                PonctualPayementText = _rhs.PonctualPayementText;
                trackChanges = true;
            }
            if (TotalPaidAmount != _rhs.TotalPaidAmount)
            {
                TotalPaidAmount = _rhs.TotalPaidAmount;
                trackChanges = true;
            }
            if (PayingOrganization != _rhs.PayingOrganization)
            {
                PayingOrganization = _rhs.PayingOrganization;
                trackChanges = true;
            }
            if (ArchivingCriterion != _rhs.ArchivingCriterion)
            {
                ArchivingCriterion = _rhs.ArchivingCriterion;
                trackChanges = true;
            }
            if (BankTransferText != _rhs.BankTransferText)
            {
                BankTransferText = _rhs.BankTransferText;
                trackChanges = true;
            }
            if (RejectionText != _rhs.RejectionText)
            {
                RejectionText = _rhs.RejectionText;
                trackChanges = true;
            }
            if (Message != _rhs.Message)
            {
                Message = _rhs.Message;
                trackChanges = true;
            }
            // UpFlowNatureCode is an enum, compared and copied the same way as NoemieStandardCode
            // above.
            if (UpFlowNatureCode != _rhs.UpFlowNatureCode)
            {
                UpFlowNatureCode = _rhs.UpFlowNatureCode;
                trackChanges = true;
            }
            if (RejectionCode != _rhs.RejectionCode)
            {
                RejectionCode = _rhs.RejectionCode;
                trackChanges = true;
            }
            // SvRspType is the last scalar column. After this point trackChanges reflects every
            // column difference, and the navigation step can only add to it.
            if (SvRspType != _rhs.SvRspType)
            {
                SvRspType = _rhs.SvRspType;
                trackChanges = true;
            }

            // Including navigation properties always reports a change, even when the references
            // are already identical. The assignments share the source's objects: after this, both
            // instances hold the same Writings and AccountancyWritingLines collections, so adding
            // to one shows in the other. HpId, SvFileInId and FseDreId are not recomputed from the
            // copied objects here.
            if (_includeNavigationProperties)
            {
                trackChanges = true;
                // In order to guaranty that all navigation properties are fully synchrone, we must init with the navigation properties of _rhs
                Hp = _rhs.Hp;
                SvFileIn = _rhs.SvFileIn;
                FseDre = _rhs.FseDre;
                Writings = _rhs.Writings;
                AccountancyWritingLines = _rhs.AccountancyWritingLines;

            }
            // The result is true if the base reported a change, any compared column differed (a
            // timestamp difference counts only with _includeTimeStampChanges), or navigation
            // properties were included.
            return trackChanges;
        }

        /// <summary>
        /// Three-way merge over the same columns. For each column, the edited value wins only if it
        /// differs from the historical one and the updated one still equals the historical one. In
        /// every other case the updated value is taken, including when both sides changed. The
        /// current values of this instance are overwritten, never consulted.
        /// </summary>
        protected override void Merge(SvRsp _historycalEntity, SvRsp _updatedEntity, SvRsp _editedEntity)
        {
            // The base merge runs first. SvRspId, SvRspTs, SvRspUs and SvRspDt get no rule in this
            // method, so their result depends only on the base and on prior state.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Worked cases, with historical A: edited B and updated A give B. Edited B and updated
            // C give C, so the updated side wins the conflict. Edited A and updated C give C.
            // Edited A and updated A give A.
            if (_historycalEntity.SvFileInId != _editedEntity.SvFileInId)
            {
                if (_historycalEntity.SvFileInId == _updatedEntity.SvFileInId)
                    this.SvFileInId = _editedEntity.SvFileInId;
                else
                    this.SvFileInId = _updatedEntity.SvFileInId;
            }
            else
                this.SvFileInId = _updatedEntity.SvFileInId;

            // HpId is nullable, and null takes part like any value. With historical null, edited X
            // and updated null, the result is X. With historical X, edited null and updated X, the
            // result is null, which clears the link id.
            if (_historycalEntity.HpId != _editedEntity.HpId)
            {
                if (_historycalEntity.HpId == _updatedEntity.HpId)
                    this.HpId = _editedEntity.HpId;
                else
                    this.HpId = _updatedEntity.HpId;
            }
            else
                this.HpId = _updatedEntity.HpId;

            if (_historycalEntity.FseDreId != _editedEntity.FseDreId)
            {
                if (_historycalEntity.FseDreId == _updatedEntity.FseDreId)
                    this.FseDreId = _editedEntity.FseDreId;
                else
                    this.FseDreId = _updatedEntity.FseDreId;
            }
            else
                this.FseDreId = _updatedEntity.FseDreId;

            // Enum columns merge by underlying value with the same rule, so an edit to
            // NoemieStandardCode survives only if the updated copy left it untouched.
            if (_historycalEntity.NoemieStandardCode != _editedEntity.NoemieStandardCode)
            {
                if (_historycalEntity.NoemieStandardCode == _updatedEntity.NoemieStandardCode)
                    this.NoemieStandardCode = _editedEntity.NoemieStandardCode;
                else
                    this.NoemieStandardCode = _updatedEntity.NoemieStandardCode;
            }
            else
                this.NoemieStandardCode = _updatedEntity.NoemieStandardCode;

            if (_historycalEntity.ReturnType != _editedEntity.ReturnType)
            {
                if (_historycalEntity.ReturnType == _updatedEntity.ReturnType)
                    this.ReturnType = _editedEntity.ReturnType;
                else
                    this.ReturnType = _updatedEntity.ReturnType;
            }
            else
                this.ReturnType = _updatedEntity.ReturnType;

            if (_historycalEntity.ReturnLabel != _editedEntity.ReturnLabel)
            {
                if (_historycalEntity.ReturnLabel == _updatedEntity.ReturnLabel)
                    this.ReturnLabel = _editedEntity.ReturnLabel;
                else
                    this.ReturnLabel = _updatedEntity.ReturnLabel;
            }
            else
                this.ReturnLabel = _updatedEntity.ReturnLabel;

            if (_historycalEntity.SenderType != _editedEntity.SenderType)
            {
                if (_historycalEntity.SenderType == _updatedEntity.SenderType)
                    this.SenderType = _editedEntity.SenderType;
                else
                    this.SenderType = _updatedEntity.SenderType;
            }
            else
                this.SenderType = _updatedEntity.SenderType;

            if (_historycalEntity.SenderOrganizationCode != _editedEntity.SenderOrganizationCode)
            {
                if (_historycalEntity.SenderOrganizationCode == _updatedEntity.SenderOrganizationCode)
                    this.SenderOrganizationCode = _editedEntity.SenderOrganizationCode;
                else
                    this.SenderOrganizationCode = _updatedEntity.SenderOrganizationCode;
            }
            else
                this.SenderOrganizationCode = _updatedEntity.SenderOrganizationCode;

            if (_historycalEntity.SenderOrganizationName != _editedEntity.SenderOrganizationName)
            {
                if (_historycalEntity.SenderOrganizationName == _updatedEntity.SenderOrganizationName)
                    this.SenderOrganizationName = _editedEntity.SenderOrganizationName;
                else
                    this.SenderOrganizationName = _updatedEntity.SenderOrganizationName;
            }
            else
                this.SenderOrganizationName = _updatedEntity.SenderOrganizationName;

            // RspDate is compared exactly here, milliseconds included, unlike InitWith and IsSame.
            // An edited copy whose RspDate differs from the historical one only in milliseconds
            // therefore counts as edited and can win.
            if (_historycalEntity.RspDate != _editedEntity.RspDate)
            {
                if (_historycalEntity.RspDate == _updatedEntity.RspDate)
                    this.RspDate = _editedEntity.RspDate;
                else
                    this.RspDate = _updatedEntity.RspDate;
            }
            else
                this.RspDate = _updatedEntity.RspDate;

            if (_historycalEntity.PayementRecipientNumber != _editedEntity.PayementRecipientNumber)
            {
                if (_historycalEntity.PayementRecipientNumber == _updatedEntity.PayementRecipientNumber)
                    this.PayementRecipientNumber = _editedEntity.PayementRecipientNumber;
                else
                    this.PayementRecipientNumber = _updatedEntity.PayementRecipientNumber;
            }
            else
                this.PayementRecipientNumber = _updatedEntity.PayementRecipientNumber;

            if (_historycalEntity.LotNumber != _editedEntity.LotNumber)
            {
                if (_historycalEntity.LotNumber == _updatedEntity.LotNumber)
                    this.LotNumber = _editedEntity.LotNumber;
                else
                    this.LotNumber = _updatedEntity.LotNumber;
            }
            else
                this.LotNumber = _updatedEntity.LotNumber;

            // InvoiceNumber merges numerically. An edited 0 against a historical 42 counts as an
            // edit and wins if the updated copy still holds 42.
            if (_historycalEntity.InvoiceNumber != _editedEntity.InvoiceNumber)
            {
                if (_historycalEntity.InvoiceNumber == _updatedEntity.InvoiceNumber)
                    this.InvoiceNumber = _editedEntity.InvoiceNumber;
                else
                    this.InvoiceNumber = _updatedEntity.InvoiceNumber;
            }
            else
                this.InvoiceNumber = _updatedEntity.InvoiceNumber;

            if (_historycalEntity.RiskCode != _editedEntity.RiskCode)
            {
                if (_historycalEntity.RiskCode == _updatedEntity.RiskCode)
                    this.RiskCode = _editedEntity.RiskCode;
                else
                    this.RiskCode = _updatedEntity.RiskCode;
            }
            else
                this.RiskCode = _updatedEntity.RiskCode;

            if (_historycalEntity.BeneficiaryName != _editedEntity.BeneficiaryName)
            {
                if (_historycalEntity.BeneficiaryName == _updatedEntity.BeneficiaryName)
                    this.BeneficiaryName = _editedEntity.BeneficiaryName;
                else
                    this.BeneficiaryName = _updatedEntity.BeneficiaryName;
            }
            else
                this.BeneficiaryName = _updatedEntity.BeneficiaryName;

            if (_historycalEntity.AmcMemberNumber != _editedEntity.AmcMemberNumber)
            {
                if (_historycalEntity.AmcMemberNumber == _updatedEntity.AmcMemberNumber)
                    this.AmcMemberNumber = _editedEntity.AmcMemberNumber;
                else
                    this.AmcMemberNumber = _updatedEntity.AmcMemberNumber;
            }
            else
                this.AmcMemberNumber = _updatedEntity.AmcMemberNumber;

            // Decimal amounts merge by numeric value. With historical 10.0m, edited 10.00m and
            // updated 12m, the edited value counts as unchanged and the result is 12m.
            if (_historycalEntity.AmoAskedAmount != _editedEntity.AmoAskedAmount)
            {
                if (_historycalEntity.AmoAskedAmount == _updatedEntity.AmoAskedAmount)
                    this.AmoAskedAmount = _editedEntity.AmoAskedAmount;
                else
                    this.AmoAskedAmount = _updatedEntity.AmoAskedAmount;
            }
            else
                this.AmoAskedAmount = _updatedEntity.AmoAskedAmount;

            if (_historycalEntity.AmoPaidAmount != _editedEntity.AmoPaidAmount)
            {
                if (_historycalEntity.AmoPaidAmount == _updatedEntity.AmoPaidAmount)
                    this.AmoPaidAmount = _editedEntity.AmoPaidAmount;
                else
                    this.AmoPaidAmount = _updatedEntity.AmoPaidAmount;
            }
            else
                this.AmoPaidAmount = _updatedEntity.AmoPaidAmount;

            if (_historycalEntity.AmoPartStatusCode != _editedEntity.AmoPartStatusCode)
            {
                if (_historycalEntity.AmoPartStatusCode == _updatedEntity.AmoPartStatusCode)
                    this.AmoPartStatusCode = _editedEntity.AmoPartStatusCode;
                else
                    this.AmoPartStatusCode = _updatedEntity.AmoPartStatusCode;
            }
            else
                this.AmoPartStatusCode = _updatedEntity.AmoPartStatusCode;

            if (_historycalEntity.AmoPartStatusText != _editedEntity.AmoPartStatusText)
            {
                if (_historycalEntity.AmoPartStatusText == _updatedEntity.AmoPartStatusText)
                    this.AmoPartStatusText = _editedEntity.AmoPartStatusText;
                else
                    this.AmoPartStatusText = _updatedEntity.AmoPartStatusText;
            }
            else
                this.AmoPartStatusText = _updatedEntity.AmoPartStatusText;

            if (_historycalEntity.AmcAskedAmount != _editedEntity.AmcAskedAmount)
            {
                if (_historycalEntity.AmcAskedAmount == _updatedEntity.AmcAskedAmount)
                    this.AmcAskedAmount = _editedEntity.AmcAskedAmount;
                else
                    this.AmcAskedAmount = _updatedEntity.AmcAskedAmount;
            }
            else
                this.AmcAskedAmount = _updatedEntity.AmcAskedAmount;

            if (_historycalEntity.AmcPaidAmount != _editedEntity.AmcPaidAmount)
            {
                if (_historycalEntity.AmcPaidAmount == _updatedEntity.AmcPaidAmount)
                    this.AmcPaidAmount = _editedEntity.AmcPaidAmount;
                else
                    this.AmcPaidAmount = _updatedEntity.AmcPaidAmount;
            }
            else
                this.AmcPaidAmount = _updatedEntity.AmcPaidAmount;

            if (_historycalEntity.AmcPartStatusCode != _editedEntity.AmcPartStatusCode)
            {
                if (_historycalEntity.AmcPartStatusCode == _updatedEntity.AmcPartStatusCode)
                    this.AmcPartStatusCode = _editedEntity.AmcPartStatusCode;
                else
                    this.AmcPartStatusCode = _updatedEntity.AmcPartStatusCode;
            }
            else
                this.AmcPartStatusCode = _updatedEntity.AmcPartStatusCode;

            if (_historycalEntity.AmcPartStatusText != _editedEntity.AmcPartStatusText)
            {
                if (_historycalEntity.AmcPartStatusText == _updatedEntity.AmcPartStatusText)
                    this.AmcPartStatusText = _editedEntity.AmcPartStatusText;
                else
                    this.AmcPartStatusText = _updatedEntity.AmcPartStatusText;
            }
            else
                this.AmcPartStatusText = _updatedEntity.AmcPartStatusText;

            if (_historycalEntity.AmcProcessingCode != _editedEntity.AmcProcessingCode)
            {
                if (_historycalEntity.AmcProcessingCode == _updatedEntity.AmcProcessingCode)
                    this.AmcProcessingCode = _editedEntity.AmcProcessingCode;
                else
                    this.AmcProcessingCode = _updatedEntity.AmcProcessingCode;
            }
            else
                this.AmcProcessingCode = _updatedEntity.AmcProcessingCode;

            if (_historycalEntity.AmcProcessingText != _editedEntity.AmcProcessingText)
            {
                if (_historycalEntity.AmcProcessingText == _updatedEntity.AmcProcessingText)
                    this.AmcProcessingText = _editedEntity.AmcProcessingText;
                else
                    this.AmcProcessingText = _updatedEntity.AmcProcessingText;
            }
            else
                this.AmcProcessingText = _updatedEntity.AmcProcessingText;

            if (_historycalEntity.AmcPayingCode != _editedEntity.AmcPayingCode)
            {
                if (_historycalEntity.AmcPayingCode == _updatedEntity.AmcPayingCode)
                    this.AmcPayingCode = _editedEntity.AmcPayingCode;
                else
                    this.AmcPayingCode = _updatedEntity.AmcPayingCode;
            }
            else
                this.AmcPayingCode = _updatedEntity.AmcPayingCode;

            // FinancialMouvementPay follows the same decimal rule. When the historical and edited
            // values are numerically equal, the updated value is taken whatever its scale.
            if (_historycalEntity.FinancialMouvementPay != _editedEntity.FinancialMouvementPay)
            {
                if (_historycalEntity.FinancialMouvementPay == _updatedEntity.FinancialMouvementPay)
                    this.FinancialMouvementPay = _editedEntity.FinancialMouvementPay;
                else
                    this.FinancialMouvementPay = _updatedEntity.FinancialMouvementPay;
            }
            else
                this.FinancialMouvementPay = _updatedEntity.FinancialMouvementPay;

            if (_historycalEntity.FinancialMovementStatusCode != _editedEntity.FinancialMovementStatusCode)
            {
                if (_historycalEntity.FinancialMovementStatusCode == _updatedEntity.FinancialMovementStatusCode)
                    this.FinancialMovementStatusCode = _editedEntity.FinancialMovementStatusCode;
                else
                    this.FinancialMovementStatusCode = _updatedEntity.FinancialMovementStatusCode;
            }
            else
                this.FinancialMovementStatusCode = _updatedEntity.FinancialMovementStatusCode;

            if (_historycalEntity.FinancialMovementStatusText != _editedEntity.FinancialMovementStatusText)
            {
                if (_historycalEntity.FinancialMovementStatusText == _updatedEntity.FinancialMovementStatusText)
                    this.FinancialMovementStatusText = _editedEntity.FinancialMovementStatusText;
                else
                    this.FinancialMovementStatusText = _updatedEntity.FinancialMovementStatusText;
            }
            else
                this.FinancialMovementStatusText = _updatedEntity.FinancialMovementStatusText;

            if (_historycalEntity.PonctualPayementAmount != _editedEntity.PonctualPayementAmount)
            {
                if (_historycalEntity.PonctualPayementAmount == _updatedEntity.PonctualPayementAmount)
                    this.PonctualPayementAmount = _editedEntity.PonctualPayementAmount;
                else
                    this.PonctualPayementAmount = _updatedEntity.PonctualPayementAmount;
            }
            else
                this.PonctualPayementAmount = _updatedEntity.PonctualPayementAmount;

            if (_historycalEntity.PonctualPayementCode != _editedEntity.PonctualPayementCode)
            {
                if (_historycalEntity.PonctualPayementCode == _updatedEntity.PonctualPayementCode)
                    this.PonctualPayementCode = _editedEntity.PonctualPayementCode;
                else
                    this.PonctualPayementCode = _updatedEntity.PonctualPayementCode;
            }
            else
                this.PonctualPayementCode = _updatedEntity.PonctualPayementCode;

            if (_historycalEntity.PonctualPayementText != _editedEntity.PonctualPayementText)
            {
                if (_historycalEntity.PonctualPayementText == _updatedEntity.PonctualPayementText)
                    this.PonctualPayementText = _editedEntity.PonctualPayementText;
                else
                    this.PonctualPayementText = _updatedEntity.PonctualPayementText;
            }
            else
                this.PonctualPayementText = _updatedEntity.PonctualPayementText;

            // TotalPaidAmount is merged on its own, and is not recomputed from the Amo and Amc
            // paid amounts. So the merged total can come from a different copy than the parts.
            if (_historycalEntity.TotalPaidAmount != _editedEntity.TotalPaidAmount)
            {
                if (_historycalEntity.TotalPaidAmount == _updatedEntity.TotalPaidAmount)
                    this.TotalPaidAmount = _editedEntity.TotalPaidAmount;
                else
                    this.TotalPaidAmount = _updatedEntity.TotalPaidAmount;
            }
            else
                this.TotalPaidAmount = _updatedEntity.TotalPaidAmount;

            if (_historycalEntity.PayingOrganization != _editedEntity.PayingOrganization)
            {
                if (_historycalEntity.PayingOrganization == _updatedEntity.PayingOrganization)
                    this.PayingOrganization = _editedEntity.PayingOrganization;
                else
                    this.PayingOrganization = _updatedEntity.PayingOrganization;
            }
            else
                this.PayingOrganization = _updatedEntity.PayingOrganization;

            if (_historycalEntity.ArchivingCriterion != _editedEntity.ArchivingCriterion)
            {
                if (_historycalEntity.ArchivingCriterion == _updatedEntity.ArchivingCriterion)
                    this.ArchivingCriterion = _editedEntity.ArchivingCriterion;
                else
                    this.ArchivingCriterion = _updatedEntity.ArchivingCriterion;
            }
            else
                this.ArchivingCriterion = _updatedEntity.ArchivingCriterion;

            if (_historycalEntity.BankTransferText != _editedEntity.BankTransferText)
            {
                if (_historycalEntity.BankTransferText == _updatedEntity.BankTransferText)
                    this.BankTransferText = _editedEntity.BankTransferText;
                else
                    this.BankTransferText = _updatedEntity.BankTransferText;
            }
            else
                this.BankTransferText = _updatedEntity.BankTransferText;

            if (_historycalEntity.RejectionText != _editedEntity.RejectionText)
            {
                if (_historycalEntity.RejectionText == _updatedEntity.RejectionText)
                    this.RejectionText = _editedEntity.RejectionText;
                else
                    this.RejectionText = _updatedEntity.RejectionText;
            }
            else
                this.RejectionText = _updatedEntity.RejectionText;

            // Message merges as an ordinal, case-sensitive string. An edit that only changes
            // letter case counts as an edit.
            if (_historycalEntity.Message != _editedEntity.Message)
            {
                if (_historycalEntity.Message == _updatedEntity.Message)
                    this.Message = _editedEntity.Message;
                else
                    this.Message = _updatedEntity.Message;
            }
            else
                this.Message = _updatedEntity.Message;

            if (_historycalEntity.UpFlowNatureCode != _editedEntity.UpFlowNatureCode)
            {
                if (_historycalEntity.UpFlowNatureCode == _updatedEntity.UpFlowNatureCode)
                    this.UpFlowNatureCode = _editedEntity.UpFlowNatureCode;
                else
                    this.UpFlowNatureCode = _updatedEntity.UpFlowNatureCode;
            }
            else
                this.UpFlowNatureCode = _updatedEntity.UpFlowNatureCode;

            if (_historycalEntity.RejectionCode != _editedEntity.RejectionCode)
            {
                if (_historycalEntity.RejectionCode == _updatedEntity.RejectionCode)
                    this.RejectionCode = _editedEntity.RejectionCode;
                else
                    this.RejectionCode = _updatedEntity.RejectionCode;
            }
            else
                this.RejectionCode = _updatedEntity.RejectionCode;

            // SvRspType is the last column merged. Navigation references and collections get no
            // merge rule in this method.
            if (_historycalEntity.SvRspType != _editedEntity.SvRspType)
            {
                if (_historycalEntity.SvRspType == _updatedEntity.SvRspType)
                    this.SvRspType = _editedEntity.SvRspType;
                else
                    this.SvRspType = _updatedEntity.SvRspType;
            }
            else
                this.SvRspType = _updatedEntity.SvRspType;
        }

        #endregion

		#region IsSame

		/// <summary>
		/// Reports whether _rhs holds the same values under the same comparisons InitWith uses,
		/// returning false at the first mismatch. The identity and audit columns are checked only
		/// when _includeMedicalProperties is set. Navigation references and collections are never
		/// compared here.
		/// </summary>
		public override bool IsSame(SvRsp _rhs, bool _includeMedicalProperties)
        {
            // A base mismatch ends the check at once, before any column of this class is read.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (SvRspId != _rhs.SvRspId)
                    return false;
                // The timestamps match when both are null or when their bytes are equal. A null on
                // exactly one side, or any differing byte, makes the instances different.
                if ((SvRspTs == null && _rhs.SvRspTs != null) || (SvRspTs != null && _rhs.SvRspTs == null) || (SvRspTs != null && _rhs.SvRspTs != null && !SvRspTs.SequenceEqual(_rhs.SvRspTs)))
                    return false;
                // This compares strictly, so Guid.Empty counts as a value here. After InitWith
                // skips an empty incoming stamp, the two instances still differ in SvRspUs, and
                // this returns false when medical properties are included.
                if (SvRspUs != _rhs.SvRspUs)
                    return false;
                // Same millisecond-stripping rule as in InitWith. For example, 08:15:30.100 and
                // 08:15:30.700 match, while 08:15:30.999 and 08:15:31.000 do not.
                if (SvRspDt.AddMilliseconds(-SvRspDt.Millisecond) != _rhs.SvRspDt.AddMilliseconds(-_rhs.SvRspDt.Millisecond))
                    return false;
            }
            // The order of the checks below affects only which mismatch returns first, not the
            // result.
            if (SvFileInId != _rhs.SvFileInId)
                return false;
            if (HpId != _rhs.HpId)
                return false;
            if (FseDreId != _rhs.FseDreId)
                return false;
            if (NoemieStandardCode != _rhs.NoemieStandardCode)
                return false;
            if (ReturnType != _rhs.ReturnType)
                return false;
            if (ReturnLabel != _rhs.ReturnLabel)
                return false;
            if (SenderType != _rhs.SenderType)
                return false;
            if (SenderOrganizationCode != _rhs.SenderOrganizationCode)
                return false;
            if (SenderOrganizationName != _rhs.SenderOrganizationName)
                return false;
            // RspDate ignores its millisecond component here, unlike Merge, which compares it
            // exactly.
            if (RspDate.AddMilliseconds(-RspDate.Millisecond) != _rhs.RspDate.AddMilliseconds(-_rhs.RspDate.Millisecond))
                return false;
            if (PayementRecipientNumber != _rhs.PayementRecipientNumber)
                return false;
            if (LotNumber != _rhs.LotNumber)
                return false;
            if (InvoiceNumber != _rhs.InvoiceNumber)
                return false;
            if (RiskCode != _rhs.RiskCode)
                return false;
            if (BeneficiaryName != _rhs.BeneficiaryName)
                return false;
            if (AmcMemberNumber != _rhs.AmcMemberNumber)
                return false;
            // Decimal equality ignores scale, so 5.0m and 5.00m count as the same amount.
            if (AmoAskedAmount != _rhs.AmoAskedAmount)
                return false;
            if (AmoPaidAmount != _rhs.AmoPaidAmount)
                return false;
            if (AmoPartStatusCode != _rhs.AmoPartStatusCode)
                return false;
            if (AmoPartStatusText != _rhs.AmoPartStatusText)
                return false;
            if (AmcAskedAmount != _rhs.AmcAskedAmount)
                return false;
            if (AmcPaidAmount != _rhs.AmcPaidAmount)
                return false;
            if (AmcPartStatusCode != _rhs.AmcPartStatusCode)
                return false;
            if (AmcPartStatusText != _rhs.AmcPartStatusText)
                return false;
            if (AmcProcessingCode != _rhs.AmcProcessingCode)
                return false;
            if (AmcProcessingText != _rhs.AmcProcessingText)
                return false;
            if (AmcPayingCode != _rhs.AmcPayingCode)
                return false;
            if (FinancialMouvementPay != _rhs.FinancialMouvementPay)
                return false;
            if (FinancialMovementStatusCode != _rhs.FinancialMovementStatusCode)
                return false;
            if (FinancialMovementStatusText != _rhs.FinancialMovementStatusText)
                return false;
            if (PonctualPayementAmount != _rhs.PonctualPayementAmount)
                return false;
            if (PonctualPayementCode != _rhs.PonctualPayementCode)
                return false;
            if (PonctualPayementText != _rhs.PonctualPayementText)
                return false;
            if (TotalPaidAmount != _rhs.TotalPaidAmount)
                return false;
            if (PayingOrganization != _rhs.PayingOrganization)
                return false;
            if (ArchivingCriterion != _rhs.ArchivingCriterion)
                return false;
            if (BankTransferText != _rhs.BankTransferText)
                return false;
            if (RejectionText != _rhs.RejectionText)
                return false;
            if (Message != _rhs.Message)
                return false;
            if (UpFlowNatureCode != _rhs.UpFlowNatureCode)
                return false;
            if (RejectionCode != _rhs.RejectionCode)
                return false;
            if (SvRspType != _rhs.SvRspType)
                return false;
            // Reached only when the base and every column compared here agree.
            return true;
        }

        #endregion // IsSame()

        #region Database properties

        /// <summary>
        /// Backing column for Id. Merge in this class never sets it, and InitWith copies it only
        /// with _includeMedicalProperties.
        /// </summary>
        public Guid SvRspId { get; set; }

        /// <summary>
        /// Timestamp bytes. InitWith and IsSame compare them by content with SequenceEqual, while
        /// assignment shares the array reference.
        /// </summary>
        public byte[] SvRspTs { get; set; }

        public Guid SvRspUs { get; set; }

        /// <summary>
        /// Audit date column. Comparisons drop its millisecond component.
        /// </summary>
        public DateTime SvRspDt { get; set; }

        /// <summary>
        /// A non-nullable Guid, unlike HpId and FseDreId, so a row always carries some SvFileInId
        /// value, Guid.Empty if never set.
        /// </summary>
        public Guid SvFileInId { get; set; }

        /// <summary>
        /// Nullable link id. A null compares equal only to another null in InitWith, IsSame and
        /// Merge.
        /// </summary>
        public Guid? HpId { get; set; }

        public Guid? FseDreId { get; set; }

        public eNoemiePsStandardCode NoemieStandardCode { get; set; }

        /// <summary>
        /// DataAnnotations metadata: consumers that honour this attribute, such as model binding,
        /// keep an empty input as "" instead of turning it into null. That matches the "" the
        /// constructor gives each string column.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ReturnType { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ReturnLabel { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SenderType { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SenderOrganizationCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SenderOrganizationName { get; set; }

        /// <summary>
        /// Set to 1899-12-31 by the default constructor. Its millisecond part is ignored by
        /// InitWith and IsSame but not by Merge.
        /// </summary>
        public DateTime RspDate { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PayementRecipientNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string LotNumber { get; set; }

        /// <summary>
        /// 64-bit number with no constructor default, so it reads 0 until assigned.
        /// </summary>
        public long InvoiceNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RiskCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string BeneficiaryName { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcMemberNumber { get; set; }

        /// <summary>
        /// Decimal amount. Every comparison in this class treats it by numeric value, with scale
        /// ignored.
        /// </summary>
        public decimal AmoAskedAmount { get; set; }

        public decimal AmoPaidAmount { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmoPartStatusCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmoPartStatusText { get; set; }

        public decimal AmcAskedAmount { get; set; }

        public decimal AmcPaidAmount { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcPartStatusCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcPartStatusText { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcProcessingCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcProcessingText { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcPayingCode { get; set; }

        public decimal FinancialMouvementPay { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FinancialMovementStatusCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FinancialMovementStatusText { get; set; }

        public decimal PonctualPayementAmount { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PonctualPayementCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PonctualPayementText { get; set; }

        /// <summary>
        /// Stored independently of the other amounts. Nothing in this class derives or checks it.
        /// </summary>
        public decimal TotalPaidAmount { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PayingOrganization { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ArchivingCriterion { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string BankTransferText { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RejectionText { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Message { get; set; }

        /// <summary>
        /// Enum column, copied, compared and merged like the other enums.
        /// </summary>
        public eNatureUpFlow UpFlowNatureCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RejectionCode { get; set; }

        public eSvRspType SvRspType { get; set; }

        #endregion

        #region Navigation properties

        /// <summary>
        /// Linked Hp object, kept out of the table by Ignore. NavigationProperties pairs it with
        /// HpId through a setter delegate.
        /// </summary>
        [Ignore]
        public Hp Hp { get; set; }

        [Ignore]
        public SvFileIn SvFileIn { get; set; }

        [Ignore]
        public FseDre FseDre { get; set; }

        /// <summary>
        /// The private setter means only this class replaces the collection, in the constructor and
        /// in InitWith with navigation properties. Callers can still add to or remove from it.
        /// </summary>
        [Ignore]
        public ICollection<Writing> Writings { get; private set; }

        [Ignore]
        public ICollection<AccountancyWritingLine> AccountancyWritingLines { get; private set; }

        /// <summary>
        /// Builds a new array on each read from the current collection references, so a collection
        /// replaced by InitWith shows up on the next read. Either entry can be null if the source
        /// passed to InitWith held a null collection.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { Writings, AccountancyWritingLines };
            }
        }

        /// <summary>
        /// Builds three entries on each read, one per single link. Each holds a setter that casts
        /// the entity to its concrete type, a getter, and a setter for the matching id column. A
        /// cast to the wrong type throws InvalidCastException. The two collections are exposed only
        /// through NavigationCollections.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new[]
				{
					new NavigationProperty(
						e => Hp = (Hp)e,
						() => { return Hp; },
						id => HpId = id),
					new NavigationProperty(
						e => SvFileIn = (SvFileIn)e,
						() => { return SvFileIn; },
						id => SvFileInId = id),
					new NavigationProperty(
						e => FseDre = (FseDre)e,
						() => { return FseDre; },
						id => FseDreId = id)
				};
            }
        }

        #endregion
    }
}
