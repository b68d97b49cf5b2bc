/*
 * Defines the Hp entity, mapped to the SQLite table Hp on top of AlbusAirMobileWithLocality<Hp>,
 * with names, address and phone fields, codes, flags, MSS settings and nineteen related
 * collections. The base-class Id, TimeStampDatas, TimeStamp and UserStamp properties are
 * redirected to the HpId, HpTs, HpDt and HpUs columns, and the base is given one Locality link
 * through NavigationProperties and the nineteen collections through NavigationCollections. Three
 * field-by-field routines keep instances in step, and each calls the base version first: InitWith
 * copies differing values from another instance and reports whether anything counted as a change,
 * Merge combines a historical, an updated and an edited copy, and IsSame tests equality and stops
 * at the first difference. Flags passed to InitWith and IsSame decide whether the key and stamp
 * columns take part, and for InitWith whether the collections are taken over. A few helpers build
 * display names from FirstName and LastName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;


using Selvolia.Helpers;
using Selvolia.Data.Entity;
using Selvolia.Medical.SesamVitale.Objects;
using Selvolia.Compta.Objects;
using Selvolia.Medical.SCOR.Objects;
using Selvolia.Medical.Dmp.Contract;
using Selvolia.Medical.WebApi.Contract;
using Selvolia.Enums;

using SQLite;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// There are no comments for Medical.Objects.Hp in the schema.
    /// </summary>
    [TableAttribute("Hp")]
    public class Hp : AlbusAirMobileWithLocality<Hp>
    {
        /// <summary>
        /// Maps the base-class Id onto the HpId primary key. [Ignore] keeps SQLite from creating a
        /// second column for it, so reading or writing Id goes through HpId, and InitWith changing
        /// HpId changes Id as well.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return this.HpId; }
            set { this.HpId = value; }
        }

        /// <summary>
        /// TimeStampDatas exposes the byte-array stamp held in HpTs. The getter returns the same
        /// array instance rather than a copy, so changing its bytes through this property changes
        /// HpTs.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return this.HpTs; }
            set { this.HpTs = value; }
        }

        /// <summary>
        /// TimeStamp reads and writes HpDt. InitWith and IsSame compare this value with its whole
        /// milliseconds removed, so two stamps within the same second can count as equal.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get { return this.HpDt; }
            set { this.HpDt = value; }
        }

        /// <summary>
        /// UserStamp is backed by HpUs. InitWith does not overwrite it with a Guid.Empty coming
        /// from another instance, but IsSame compares it exactly.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get { return this.HpUs; }
            set { this.HpUs = value; }
        }

        /// <summary>
        /// Fixed discriminator that reports eMedicalType.Hp to base-class code. It is computed and
        /// not stored, so it carries [Ignore].
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.Hp; } }

        /// <summary>
        /// Always false for this type, whatever the field values are, so base code that reads
        /// ContainsHealthData treats Hp as carrying no health data.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return false; } }

        /// <summary>
        /// Return the full name ex : "LASTNAME Firstname"
        /// </summary>
        /// <returns>Full name</returns>
        public string GetFullName()
        {
            // Builds "LASTNAME Firstname": LastName is upper-cased and FirstName is passed through
            // Proper. LastName must not be null here, because ToUpper is called on it directly,
            // and the constructor's "" default meets this for new instances. Trim removes the
            // space left at either end when one part comes out empty, so LastName "" yields only
            // the first-name part with no leading space.
            return string.Format("{0} {1}", this.LastName.ToUpper(), FirstName.Proper()).Trim();
        }

        /// <summary>
        /// Return the full name ex : "Firstname Lastname"
        /// </summary>
        /// <returns>Full name</returns>
        public string GetFullNameFriendly()
        {
            // Follows the same pattern in first-then-last order and applies Proper to both names.
            // Proper is an extension method, so a null name reaches Proper itself rather than
            // failing at the call site. As in GetFullName, Trim drops the separating space when
            // one part is empty.
            return string.Format("{0} {1}", FirstName.Proper(), LastName.Proper()).Trim();
        }

        /// <summary>
        /// Returns LastName passed through Proper, then a space, then the first letter of FirstName
        /// upper-cased, then a period. Unlike the two methods above, it checks both names for null
        /// before using them.
        /// </summary>
        public string GetLastNameAndInitial()
        {
            // A null LastName becomes "" before Proper is called, so in that case the result
            // starts with the separating space.
            var lastName = (this.LastName == null) ? "" : this.LastName.Proper();
            var first = "";
            // Only the first character is kept. The length check stops Substring from throwing on
            // "". With LastName null and FirstName "jane", the result is " J.".
            if (this.FirstName != null && this.FirstName.Length > 0)
                first = this.FirstName.Substring(0, 1).ToUpper();

            // The space and the period are always appended, so the shortest possible result is "
            // .", returned when both names are null or empty.
            return lastName + " " + first + ".";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Hp()
        {
            // Sets FirstName, LastName, Email and the other text columns listed here to "" so that
            // new instances hold empty strings. Address1, Address2, PhoneNumber, FaxNumber,
            // CellNumber, AgendaColor, MssEmail, NationalIdentificationNumber and MssPassword are
            // not set here. Because == treats "" and null as different, this difference matters in
            // InitWith, Merge and IsSame.
            FirstName = "";
            LastName = "";
            Email = "";
            InvoicingNumber = "";
            RppsNumber = "";
            CsCategory = "";
            CsLegalStatus = "";
            CsMethodFixingPrices = "";
            StructureIdentifier = "";
            Initials = "";

            // Every collection starts as an empty HashSet, so NavigationCollections hands the base
            // no null for a fresh instance. The setters are private, so after construction only
            // code inside Hp, namely InitWith, replaces these sets.
            this.BalSvHps = new HashSet<BalSvHp>();
            // HpExecuteHolders and HpExecutePhysicals are two separate sets of the same HpExecute
            // type, as are Invoices and SignatoryInvoices further down. Each pair is kept as
            // distinct collections and is listed twice wherever the collections are enumerated.
            this.HpExecuteHolders = new HashSet<HpExecute>();
            this.HpExecutePhysicals = new HashSet<HpExecute>();
            this.HpSmartcards = new HashSet<HpSmartcard>();
            this.OctSubscriptions = new HashSet<OctSubscription>();
            this.SvArls = new HashSet<SvArl>();
            this.SvMessageIns = new HashSet<SvMessageIn>();
            this.SvRsps = new HashSet<SvRsp>();
            this.SvTrustTransmitterHps = new HashSet<SvTrustTransmitterHp>();
            this.TlaHps = new HashSet<TlaHp>();
            this.Invoices = new HashSet<Invoice>();
            this.Dsis = new HashSet<Dsi>();
            this.Writings = new HashSet<Writing>();
            this.SignatoryInvoices = new HashSet<Invoice>();
            this.FseDreLots = new HashSet<FseDreLot>();
            this.ConsentPatients = new HashSet<ConsentPatient>();
            this.AccountancyWritings = new HashSet<AccountancyWriting>();
            this.AccountancyHps = new HashSet<AccountancyHp>();
            // FiscalYearRevenueCreationHps is the last of the nineteen sets. The same nineteen
            // collections, in the same order, appear in the navigation block of InitWith and in
            // NavigationCollections, so a collection added here needs adding in both places.
            this.FiscalYearRevenueCreationHps = new HashSet<FiscalYearRevenueCreationHp>();
        }

        // Copy constructor
        public Hp(Hp _rhs)
            : this()
        {
            // The copy constructor first runs the parameterless one, so every collection is a
            // fresh empty set and none is copied from _rhs. Only the scalar columns below are
            // taken over, and of the Locality link only LocalityId is set, not the Locality
            // object.
            this.HpId = _rhs.HpId;

            // If HpTs is null at this point (nothing in this() assigns it), this branch copies
            // _rhs.HpTs whenever that is non-null, and nothing is assigned when both are null. The
            // array reference is shared, not cloned, so both instances then point at the same
            // bytes.
            if (
                (this.HpTs == null && _rhs.HpTs != null)
                ||
                    (
                        this.HpTs != null && _rhs.HpTs == null
                    )
                )
            {
                this.HpTs = _rhs.HpTs;
            }
            else if (_rhs.HpTs != null && this.HpTs != null && !_rhs.HpTs.SequenceEqual(this.HpTs))
            {
                this.HpTs = _rhs.HpTs;
            }

            // HpUs and HpDt are copied exactly, including a Guid.Empty user stamp and the
            // milliseconds of the date. InitWith would skip the first and ignore the second when
            // comparing.
            this.HpUs = _rhs.HpUs;
            this.HpDt = _rhs.HpDt;

            // From here each column is assigned directly with no comparison. String and byte[]
            // values are references, so after this Signature is the same array instance as in
            // _rhs.
            this.KindType = _rhs.KindType;
            this.FirstName = _rhs.FirstName;
            this.LastName = _rhs.LastName;
            this.Address1 = _rhs.Address1;
            this.Address2 = _rhs.Address2;
            this.LocalityId = _rhs.LocalityId;
            this.PhoneNumber = _rhs.PhoneNumber;
            this.FaxNumber = _rhs.FaxNumber;
            this.CellNumber = _rhs.CellNumber;
            this.Email = _rhs.Email;
            this.CabinetCode = _rhs.CabinetCode;
            this.ConventionalCode = _rhs.ConventionalCode;
            this.ZidCode = _rhs.ZidCode;
            this.ZikCode = _rhs.ZikCode;
            this.InvoicingNumber = _rhs.InvoicingNumber;
            this.SpecialityCode = _rhs.SpecialityCode;
            this.RppsNumber = _rhs.RppsNumber;
            this.InvoicingDisabled = _rhs.InvoicingDisabled;
            this.TeletransmissionDisabled = _rhs.TeletransmissionDisabled;
            this.SecureInvocingDisabled = _rhs.SecureInvocingDisabled;
            this.SmartcardRead = _rhs.SmartcardRead;
            this.CsCategory = _rhs.CsCategory;
            this.CsLegalStatus = _rhs.CsLegalStatus;
            this.CsMethodFixingPrices = _rhs.CsMethodFixingPrices;
            this.PracticeMode = _rhs.PracticeMode;
            this.StructureIdentifier = _rhs.StructureIdentifier;
            this.AgendaColor = _rhs.AgendaColor;
            this.CodeRegion = _rhs.CodeRegion;
            this.Initials = _rhs.Initials;
            this.ExecutePracticeMode = _rhs.ExecutePracticeMode;
            this.Signature = _rhs.Signature;
            this.SubstituteInvoiceMode = _rhs.SubstituteInvoiceMode;
            this.MssEmail = _rhs.MssEmail;
            this.NationalIdentificationType = _rhs.NationalIdentificationType;
            this.NationalIdentificationNumber = _rhs.NationalIdentificationNumber;
            this.MssPassword = _rhs.MssPassword;
            this.MssOTPReceiveType = _rhs.MssOTPReceiveType;
            this.IsInactive = _rhs.IsInactive;
            this.AgaMember = _rhs.AgaMember;
        }

        /// <summary>
        /// Copies each column of _rhs that differs from this instance and returns true when at
        /// least one counted change was made. When _includeMedicalProperties is false, HpId, HpTs,
        /// HpUs and HpDt are left alone. When _includeTimeStampChanges is false, a changed HpTs is
        /// still copied but does not make the result true. When _includeNavigationProperties is
        /// true, the collections and Locality are taken over and the result is always true.
        /// </summary>
        protected override bool InitWith(Hp _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds returnValue, so a change found in base-level data makes the
            // whole call return true even if no Hp column differs.
            bool returnValue = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                // A changed key counts as a change. Because Id is backed by HpId, Id reports the
                // new key afterwards.
                if (this.HpId != _rhs.HpId)
                {
                    this.HpId = _rhs.HpId;
                    returnValue = true;
                }

                // Uses the same null-aware byte comparison as the copy constructor. returnValue |=
                // keeps any earlier true and adds true only if the caller asked for stamp changes
                // to count. Example: if every column is equal and only HpTs differs, with
                // _includeTimeStampChanges false, HpTs is updated but InitWith returns only the
                // base result.
                if (
                    (this.HpTs == null && _rhs.HpTs != null)
                    ||
                        (
                            this.HpTs != null && _rhs.HpTs == null
                        )
                    )
                {
                    this.HpTs = _rhs.HpTs;
                    returnValue |= _includeTimeStampChanges;
                }
                else if (_rhs.HpTs != null && this.HpTs != null && !_rhs.HpTs.SequenceEqual(this.HpTs))
                {
                    this.HpTs = _rhs.HpTs;
                    returnValue |= _includeTimeStampChanges;
                }

                // A Guid.Empty in _rhs is never copied over the existing HpUs, so an incoming
                // instance without a user stamp leaves the current one in place. Any other
                // differing value is copied and counted.
                if (this.HpUs != _rhs.HpUs && _rhs.HpUs != Guid.Empty)
                {
                    this.HpUs = _rhs.HpUs;
                    returnValue = true;
                }

                // Each stamp has its own Millisecond component subtracted before comparing.
                // 10:00:00.250 and 10:00:00.900 both reduce to 10:00:00 and nothing is copied,
                // while 10:00:00 and 10:00:01 differ and _rhs.HpDt is taken with its milliseconds
                // intact. Ticks finer than one millisecond are not removed and still take part.
                if (this.HpDt.AddMilliseconds(-this.HpDt.Millisecond) != _rhs.HpDt.AddMilliseconds(-_rhs.HpDt.Millisecond))
                {
                    this.HpDt = _rhs.HpDt;
                    returnValue = true;
                }
            }

            // From here every column is compared whatever the flags are. Strings use ordinal ==
            // equality, so a change of case counts as a change and "" differs from null. Nullable
            // enums such as CodeRegion treat null and any value as different.
            if (this.KindType != _rhs.KindType)
            {
                this.KindType = _rhs.KindType;
                returnValue = true;
            }

            if (this.FirstName != _rhs.FirstName)
            {
                this.FirstName = _rhs.FirstName;
                returnValue = true;
            }

            if (this.LastName != _rhs.LastName)
            {
                this.LastName = _rhs.LastName;
                returnValue = true;
            }

            // Address1 and Address2 are not initialised by the constructor, so copying a "" from
            // an instance that holds empty strings onto a fresh instance counts as a change.
            if (this.Address1 != _rhs.Address1)
            {
                this.Address1 = _rhs.Address1;
                returnValue = true;
            }

            if (this.Address2 != _rhs.Address2)
            {
                this.Address2 = _rhs.Address2;
                returnValue = true;
            }

            // Only the LocalityId key is compared and copied here. The Locality object itself is
            // replaced only in the navigation block at the end, and only when that flag is set.
            if (this.LocalityId != _rhs.LocalityId)
            {
                this.LocalityId = _rhs.LocalityId;
                returnValue = true;
            }

            if (this.PhoneNumber != _rhs.PhoneNumber)
            {
                this.PhoneNumber = _rhs.PhoneNumber;
                returnValue = true;
            }

            if (this.FaxNumber != _rhs.FaxNumber)
            {
                this.FaxNumber = _rhs.FaxNumber;
                returnValue = true;
            }

            if (this.CellNumber != _rhs.CellNumber)
            {
                this.CellNumber = _rhs.CellNumber;
                returnValue = true;
            }

            if (this.Email != _rhs.Email)
            {
                this.Email = _rhs.Email;
                returnValue = true;
            }

            if (this.CabinetCode != _rhs.CabinetCode)
            {
                this.CabinetCode = _rhs.CabinetCode;
                returnValue = true;
            }

            if (this.ConventionalCode != _rhs.ConventionalCode)
            {
                this.ConventionalCode = _rhs.ConventionalCode;
                returnValue = true;
            }

            if (this.ZidCode != _rhs.ZidCode)
            {
                this.ZidCode = _rhs.ZidCode;
                returnValue = true;
            }

            if (this.ZikCode != _rhs.ZikCode)
            {
                this.ZikCode = _rhs.ZikCode;
                returnValue = true;
            }

            if (this.InvoicingNumber != _rhs.InvoicingNumber)
            {
                this.InvoicingNumber = _rhs.InvoicingNumber;
                returnValue = true;
            }

            // SpecialityCode is a non-nullable enum, compared by underlying value, so there is no
            // null case to handle.
            if (this.SpecialityCode != _rhs.SpecialityCode)
            {
                this.SpecialityCode = _rhs.SpecialityCode;
                returnValue = true;
            }

            if (this.RppsNumber != _rhs.RppsNumber)
            {
                this.RppsNumber = _rhs.RppsNumber;
                returnValue = true;
            }

            if (this.InvoicingDisabled != _rhs.InvoicingDisabled)
            {
                this.InvoicingDisabled = _rhs.InvoicingDisabled;
                returnValue = true;
            }

            if (this.TeletransmissionDisabled != _rhs.TeletransmissionDisabled)
            {
                this.TeletransmissionDisabled = _rhs.TeletransmissionDisabled;
                returnValue = true;
            }

            if (this.SecureInvocingDisabled != _rhs.SecureInvocingDisabled)
            {
                this.SecureInvocingDisabled = _rhs.SecureInvocingDisabled;
                returnValue = true;
            }

            if (this.SmartcardRead != _rhs.SmartcardRead)
            {
                this.SmartcardRead = _rhs.SmartcardRead;
                returnValue = true;
            }

            if (this.CsCategory != _rhs.CsCategory)
            {
                this.CsCategory = _rhs.CsCategory;
                returnValue = true;
            }

            if (this.CsLegalStatus != _rhs.CsLegalStatus)
            {
                this.CsLegalStatus = _rhs.CsLegalStatus;
                returnValue = true;
            }

            if (this.CsMethodFixingPrices != _rhs.CsMethodFixingPrices)
            {
                this.CsMethodFixingPrices = _rhs.CsMethodFixingPrices;
                returnValue = true;
            }

            // PracticeMode is compared by enum value like SpecialityCode. Any difference is copied
            // and sets returnValue.
            if (this.PracticeMode != _rhs.PracticeMode)
            {
                this.PracticeMode = _rhs.PracticeMode;
                returnValue = true;
            }

            if (this.StructureIdentifier != _rhs.StructureIdentifier)
            {
                this.StructureIdentifier = _rhs.StructureIdentifier;
                returnValue = true;
            }

            if (this.AgendaColor != _rhs.AgendaColor)
            {
                this.AgendaColor = _rhs.AgendaColor;
                returnValue = true;
            }

            // CodeRegion is nullable, so clearing it to null in _rhs is detected, copied and
            // counted.
            if (this.CodeRegion != _rhs.CodeRegion)
            {
                this.CodeRegion = _rhs.CodeRegion;
                returnValue = true;
            }

            if (this.Initials != _rhs.Initials)
            {
                this.Initials = _rhs.Initials;
                returnValue = true;
            }

            if (this.ExecutePracticeMode != _rhs.ExecutePracticeMode)
            {
                this.ExecutePracticeMode = _rhs.ExecutePracticeMode;
                returnValue = true;
            }

            // Signature is compared by content. Null against non-null differs, and two non-null
            // arrays differ only if SequenceEqual finds a mismatch. Equal content leaves the
            // existing array in place. When a copy happens, the reference from _rhs is shared, not
            // cloned.
            if ((this.Signature == null && _rhs.Signature != null) || (this.Signature != null && _rhs.Signature == null) || (this.Signature != null && _rhs.Signature != null && (this.Signature.SequenceEqual(_rhs.Signature) == false)))
            {
                this.Signature = _rhs.Signature;
                returnValue = true;
            }

            if (this.SubstituteInvoiceMode != _rhs.SubstituteInvoiceMode)
            {
                this.SubstituteInvoiceMode = _rhs.SubstituteInvoiceMode;
                returnValue = true;
            }

            // MssEmail is not initialised by the constructor, unlike Email, so on a fresh instance
            // it may be null while _rhs holds "".
            if (this.MssEmail != _rhs.MssEmail)
            {
                this.MssEmail = _rhs.MssEmail;
                returnValue = true;
            }

            // NationalIdentificationType is a nullable enum, so a type cleared to null in _rhs is
            // copied and counted like any other difference.
            if (this.NationalIdentificationType != _rhs.NationalIdentificationType)
            {
                this.NationalIdentificationType = _rhs.NationalIdentificationType;
                returnValue = true;
            }

            if (this.NationalIdentificationNumber != _rhs.NationalIdentificationNumber)
            {
                this.NationalIdentificationNumber = _rhs.NationalIdentificationNumber;
                returnValue = true;
            }

            if (this.MssPassword != _rhs.MssPassword)
            {
                this.MssPassword = _rhs.MssPassword;
                returnValue = true;
            }

            if (this.MssOTPReceiveType != _rhs.MssOTPReceiveType)
            {
                this.MssOTPReceiveType = _rhs.MssOTPReceiveType;
                returnValue = true;
            }

            if (this.IsInactive != _rhs.IsInactive)
            {
                this.IsInactive = _rhs.IsInactive;
                returnValue = true;
            }

            // AgaMember is a bool?, so null, false and true are three distinct values here, and a
            // change from null to false counts.
            if (this.AgaMember != _rhs.AgaMember)
            {
                this.AgaMember = _rhs.AgaMember;
                returnValue = true;
            }

            // When navigation properties are requested, returnValue becomes true unconditionally.
            // Each collection reference from _rhs is taken over without checking whether it
            // differs. Afterwards both instances hold the same collection objects, so items added
            // through one are seen through the other.
            if (_includeNavigationProperties)
            {
                returnValue = true;
                // These assignments rely on the private setters, which only code inside Hp can
                // reach. Locality is taken as an object here, separately from the LocalityId
                // comparison above.
                this.BalSvHps = _rhs.BalSvHps;
                this.Locality = _rhs.Locality;
                this.HpExecuteHolders = _rhs.HpExecuteHolders;
                this.HpExecutePhysicals = _rhs.HpExecutePhysicals;
                this.HpSmartcards = _rhs.HpSmartcards;
                this.OctSubscriptions = _rhs.OctSubscriptions;
                this.SvArls = _rhs.SvArls;
                this.SvMessageIns = _rhs.SvMessageIns;
                this.SvRsps = _rhs.SvRsps;
                this.SvTrustTransmitterHps = _rhs.SvTrustTransmitterHps;
                this.TlaHps = _rhs.TlaHps;
                this.Invoices = _rhs.Invoices;
                this.Dsis = _rhs.Dsis;
                this.Writings = _rhs.Writings;
                this.SignatoryInvoices = _rhs.SignatoryInvoices;
                this.FseDreLots = _rhs.FseDreLots;
                this.ConsentPatients = _rhs.ConsentPatients;
                this.AccountancyWritings = _rhs.AccountancyWritings;
                this.AccountancyHps = _rhs.AccountancyHps;
                this.FiscalYearRevenueCreationHps = _rhs.FiscalYearRevenueCreationHps;
            }

            // False means base.InitWith reported no change and nothing counted changed here. A
            // change limited to HpTs, with _includeTimeStampChanges false, still yields false.
            return returnValue;
        }

        /// <summary>
        /// Merges the Hp columns into this instance from three copies, with _historycalEntity as
        /// the reference values. For each column, the value from _editedEntity is kept only when it
        /// differs from the historical one and _updatedEntity still equals it. In every other case,
        /// including both copies having changed, the value from _updatedEntity wins. HpId and the
        /// stamp columns are not handled in this method, and nothing is returned.
        /// </summary>
        protected override void Merge(Hp _historycalEntity, Hp _updatedEntity, Hp _editedEntity)
        {
            // The base merge runs first, so base-level columns are settled before the Hp columns
            // are written.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            #region KindType
            // Worked cases: historical A, edited B, updated A gives B. Historical A, edited B,
            // updated C gives C. Historical A, edited A gives the updated value, whatever it is.
            // Every region below repeats this rule for its own column.
            if (_historycalEntity.KindType != _editedEntity.KindType)
            {
                if (_historycalEntity.KindType == _updatedEntity.KindType)
                    KindType = _editedEntity.KindType;
                else
                    KindType = _updatedEntity.KindType;
            }
            else
                KindType = _updatedEntity.KindType;
            #endregion

            #region FirstName
            if (_historycalEntity.FirstName != _editedEntity.FirstName)
            {
                if (_historycalEntity.FirstName == _updatedEntity.FirstName)
                    FirstName = _editedEntity.FirstName;
                else
                    FirstName = _updatedEntity.FirstName;
            }
            else
                FirstName = _updatedEntity.FirstName;
            #endregion

            #region LastName
            if (_historycalEntity.LastName != _editedEntity.LastName)
            {
                if (_historycalEntity.LastName == _updatedEntity.LastName)
                    LastName = _editedEntity.LastName;
                else
                    LastName = _updatedEntity.LastName;
            }
            else
                LastName = _updatedEntity.LastName;
            #endregion

            #region Address1
            // Address1 may be null in one copy and "" in another. Under == these differ, so an
            // edit from null to "" counts as an edit and is kept if the updated copy still holds
            // null.
            if (_historycalEntity.Address1 != _editedEntity.Address1)
            {
                if (_historycalEntity.Address1 == _updatedEntity.Address1)
                    Address1 = _editedEntity.Address1;
                else
                    Address1 = _updatedEntity.Address1;
            }
            else
                Address1 = _updatedEntity.Address1;
            #endregion

            #region Address2
            if (_historycalEntity.Address2 != _editedEntity.Address2)
            {
                if (_historycalEntity.Address2 == _updatedEntity.Address2)
                    Address2 = _editedEntity.Address2;
                else
                    Address2 = _updatedEntity.Address2;
            }
            else
                Address2 = _updatedEntity.Address2;
            #endregion

            #region LocalityId
            // LocalityId is merged like any scalar. The Locality navigation object is not touched
            // by the merge.
            if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
            {
                if (_historycalEntity.LocalityId == _updatedEntity.LocalityId)
                    LocalityId = _editedEntity.LocalityId;
                else
                    LocalityId = _updatedEntity.LocalityId;
            }
            else
                LocalityId = _updatedEntity.LocalityId;
            #endregion

            #region PhoneNumber
            if (_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber)
            {
                if (_historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber)
                    PhoneNumber = _editedEntity.PhoneNumber;
                else
                    PhoneNumber = _updatedEntity.PhoneNumber;
            }
            else
                PhoneNumber = _updatedEntity.PhoneNumber;
            #endregion

            #region FaxNumber
            if (_historycalEntity.FaxNumber != _editedEntity.FaxNumber)
            {
                if (_historycalEntity.FaxNumber == _updatedEntity.FaxNumber)
                    FaxNumber = _editedEntity.FaxNumber;
                else
                    FaxNumber = _updatedEntity.FaxNumber;
            }
            else
                FaxNumber = _updatedEntity.FaxNumber;
            #endregion

            #region CellNumber
            if (_historycalEntity.CellNumber != _editedEntity.CellNumber)
            {
                if (_historycalEntity.CellNumber == _updatedEntity.CellNumber)
                    CellNumber = _editedEntity.CellNumber;
                else
                    CellNumber = _updatedEntity.CellNumber;
            }
            else
                CellNumber = _updatedEntity.CellNumber;
            #endregion

            #region Email
            // Email is compared with ordinal ==, so an edit that only changes letter case is
            // treated as an edit.
            if (_historycalEntity.Email != _editedEntity.Email)
            {
                if (_historycalEntity.Email == _updatedEntity.Email)
                    Email = _editedEntity.Email;
                else
                    Email = _updatedEntity.Email;
            }
            else
                Email = _updatedEntity.Email;
            #endregion

            #region CabinetCode
            if (_historycalEntity.CabinetCode != _editedEntity.CabinetCode)
            {
                if (_historycalEntity.CabinetCode == _updatedEntity.CabinetCode)
                    CabinetCode = _editedEntity.CabinetCode;
                else
                    CabinetCode = _updatedEntity.CabinetCode;
            }
            else
                CabinetCode = _updatedEntity.CabinetCode;
            #endregion

            #region ConventionalCode
            if (_historycalEntity.ConventionalCode != _editedEntity.ConventionalCode)
            {
                if (_historycalEntity.ConventionalCode == _updatedEntity.ConventionalCode)
                    ConventionalCode = _editedEntity.ConventionalCode;
                else
                    ConventionalCode = _updatedEntity.ConventionalCode;
            }
            else
                ConventionalCode = _updatedEntity.ConventionalCode;
            #endregion

            #region ZidCode
            if (_historycalEntity.ZidCode != _editedEntity.ZidCode)
            {
                if (_historycalEntity.ZidCode == _updatedEntity.ZidCode)
                    ZidCode = _editedEntity.ZidCode;
                else
                    ZidCode = _updatedEntity.ZidCode;
            }
            else
                ZidCode = _updatedEntity.ZidCode;
            #endregion

            #region ZikCode
            if (_historycalEntity.ZikCode != _editedEntity.ZikCode)
            {
                if (_historycalEntity.ZikCode == _updatedEntity.ZikCode)
                    ZikCode = _editedEntity.ZikCode;
                else
                    ZikCode = _updatedEntity.ZikCode;
            }
            else
                ZikCode = _updatedEntity.ZikCode;
            #endregion

            #region InvoicingNumber
            if (_historycalEntity.InvoicingNumber != _editedEntity.InvoicingNumber)
            {
                if (_historycalEntity.InvoicingNumber == _updatedEntity.InvoicingNumber)
                    InvoicingNumber = _editedEntity.InvoicingNumber;
                else
                    InvoicingNumber = _updatedEntity.InvoicingNumber;
            }
            else
                InvoicingNumber = _updatedEntity.InvoicingNumber;
            #endregion

            #region SpecialityCode
            // Enum columns such as SpecialityCode follow the same rule and are compared by
            // underlying value.
            if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
            {
                if (_historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode)
                    SpecialityCode = _editedEntity.SpecialityCode;
                else
                    SpecialityCode = _updatedEntity.SpecialityCode;
            }
            else
                SpecialityCode = _updatedEntity.SpecialityCode;
            #endregion

            #region RppsNumber
            if (_historycalEntity.RppsNumber != _editedEntity.RppsNumber)
            {
                if (_historycalEntity.RppsNumber == _updatedEntity.RppsNumber)
                    RppsNumber = _editedEntity.RppsNumber;
                else
                    RppsNumber = _updatedEntity.RppsNumber;
            }
            else
                RppsNumber = _updatedEntity.RppsNumber;
            #endregion

            #region InvoicingDisabled
            // Boolean flags follow the same rule. A flip made only in the edited copy is kept, and
            // if the updated copy flipped the flag, its value stands.
            if (_historycalEntity.InvoicingDisabled != _editedEntity.InvoicingDisabled)
            {
                if (_historycalEntity.InvoicingDisabled == _updatedEntity.InvoicingDisabled)
                    InvoicingDisabled = _editedEntity.InvoicingDisabled;
                else
                    InvoicingDisabled = _updatedEntity.InvoicingDisabled;
            }
            else
                InvoicingDisabled = _updatedEntity.InvoicingDisabled;
            #endregion

            #region TeletransmissionDisabled
            if (_historycalEntity.TeletransmissionDisabled != _editedEntity.TeletransmissionDisabled)
            {
                if (_historycalEntity.TeletransmissionDisabled == _updatedEntity.TeletransmissionDisabled)
                    TeletransmissionDisabled = _editedEntity.TeletransmissionDisabled;
                else
                    TeletransmissionDisabled = _updatedEntity.TeletransmissionDisabled;
            }
            else
                TeletransmissionDisabled = _updatedEntity.TeletransmissionDisabled;
            #endregion

            #region SecureInvocingDisabled
            if (_historycalEntity.SecureInvocingDisabled != _editedEntity.SecureInvocingDisabled)
            {
                if (_historycalEntity.SecureInvocingDisabled == _updatedEntity.SecureInvocingDisabled)
                    SecureInvocingDisabled = _editedEntity.SecureInvocingDisabled;
                else
                    SecureInvocingDisabled = _updatedEntity.SecureInvocingDisabled;
            }
            else
                SecureInvocingDisabled = _updatedEntity.SecureInvocingDisabled;
            #endregion

            #region SmartcardRead
            if (_historycalEntity.SmartcardRead != _editedEntity.SmartcardRead)
            {
                if (_historycalEntity.SmartcardRead == _updatedEntity.SmartcardRead)
                    SmartcardRead = _editedEntity.SmartcardRead;
                else
                    SmartcardRead = _updatedEntity.SmartcardRead;
            }
            else
                SmartcardRead = _updatedEntity.SmartcardRead;
            #endregion

            #region CsCategory
            if (_historycalEntity.CsCategory != _editedEntity.CsCategory)
            {
                if (_historycalEntity.CsCategory == _updatedEntity.CsCategory)
                    CsCategory = _editedEntity.CsCategory;
                else
                    CsCategory = _updatedEntity.CsCategory;
            }
            else
                CsCategory = _updatedEntity.CsCategory;
            #endregion

            #region CsLegalStatus
            if (_historycalEntity.CsLegalStatus != _editedEntity.CsLegalStatus)
            {
                if (_historycalEntity.CsLegalStatus == _updatedEntity.CsLegalStatus)
                    CsLegalStatus = _editedEntity.CsLegalStatus;
                else
                    CsLegalStatus = _updatedEntity.CsLegalStatus;
            }
            else
                CsLegalStatus = _updatedEntity.CsLegalStatus;
            #endregion

            #region CsMethodFixingPrices
            if (_historycalEntity.CsMethodFixingPrices != _editedEntity.CsMethodFixingPrices)
            {
                if (_historycalEntity.CsMethodFixingPrices == _updatedEntity.CsMethodFixingPrices)
                    CsMethodFixingPrices = _editedEntity.CsMethodFixingPrices;
                else
                    CsMethodFixingPrices = _updatedEntity.CsMethodFixingPrices;
            }
            else
                CsMethodFixingPrices = _updatedEntity.CsMethodFixingPrices;
            #endregion

            #region PracticeMode
            if (_historycalEntity.PracticeMode != _editedEntity.PracticeMode)
            {
                if (_historycalEntity.PracticeMode == _updatedEntity.PracticeMode)
                    PracticeMode = _editedEntity.PracticeMode;
                else
                    PracticeMode = _updatedEntity.PracticeMode;
            }
            else
                PracticeMode = _updatedEntity.PracticeMode;
            #endregion

            #region StructureIdentifier
            if (_historycalEntity.StructureIdentifier != _editedEntity.StructureIdentifier)
            {
                if (_historycalEntity.StructureIdentifier == _updatedEntity.StructureIdentifier)
                    StructureIdentifier = _editedEntity.StructureIdentifier;
                else
                    StructureIdentifier = _updatedEntity.StructureIdentifier;
            }
            else
                StructureIdentifier = _updatedEntity.StructureIdentifier;
            #endregion

            #region AgendaColor
            if (_historycalEntity.AgendaColor != _editedEntity.AgendaColor)
            {
                if (_historycalEntity.AgendaColor == _updatedEntity.AgendaColor)
                    AgendaColor = _editedEntity.AgendaColor;
                else
                    AgendaColor = _updatedEntity.AgendaColor;
            }
            else
                AgendaColor = _updatedEntity.AgendaColor;
            #endregion

            #region CodeRegion
            // CodeRegion is a nullable enum, and null is a distinct value. Clearing it in the
            // edited copy is kept when the updated copy still has the historical value.
            if (_historycalEntity.CodeRegion != _editedEntity.CodeRegion)
            {
                if (_historycalEntity.CodeRegion == _updatedEntity.CodeRegion)
                    CodeRegion = _editedEntity.CodeRegion;
                else
                    CodeRegion = _updatedEntity.CodeRegion;
            }
            else
                CodeRegion = _updatedEntity.CodeRegion;
            #endregion

            #region Initials
            if (_historycalEntity.Initials != _editedEntity.Initials)
            {
                if (_historycalEntity.Initials == _updatedEntity.Initials)
                    Initials = _editedEntity.Initials;
                else
                    Initials = _updatedEntity.Initials;
            }
            else
                Initials = _updatedEntity.Initials;
            #endregion

            #region ExecutePracticeMode
            if (_historycalEntity.ExecutePracticeMode != _editedEntity.ExecutePracticeMode)
            {
                if (_historycalEntity.ExecutePracticeMode == _updatedEntity.ExecutePracticeMode)
                    ExecutePracticeMode = _editedEntity.ExecutePracticeMode;
                else
                    ExecutePracticeMode = _updatedEntity.ExecutePracticeMode;
            }
            else
                ExecutePracticeMode = _updatedEntity.ExecutePracticeMode;
            #endregion

            #region Signature
            // As in InitWith and IsSame, this region compares the Signature arrays by content.
            if (!SameBytes(_historycalEntity.Signature, _editedEntity.Signature))
            {
                // When the updated copy still has the historical signature bytes, the edited array
                // is taken. Otherwise the updated array is taken, which also covers the case where
                // both copies changed it. The chosen array is shared by reference.
                if (SameBytes(_historycalEntity.Signature, _updatedEntity.Signature))
                    Signature = _editedEntity.Signature;
                else
                    Signature = _updatedEntity.Signature;
            }
            else
                Signature = _updatedEntity.Signature;
            #endregion

            #region SubstituteInvoiceMode
            if (_historycalEntity.SubstituteInvoiceMode != _editedEntity.SubstituteInvoiceMode)
            {
                if (_historycalEntity.SubstituteInvoiceMode == _updatedEntity.SubstituteInvoiceMode)
                    SubstituteInvoiceMode = _editedEntity.SubstituteInvoiceMode;
                else
                    SubstituteInvoiceMode = _updatedEntity.SubstituteInvoiceMode;
            }
            else
                SubstituteInvoiceMode = _updatedEntity.SubstituteInvoiceMode;
            #endregion

            #region MssEmail
            if (_historycalEntity.MssEmail != _editedEntity.MssEmail)
            {
                if (_historycalEntity.MssEmail == _updatedEntity.MssEmail)
                    MssEmail = _editedEntity.MssEmail;
                else
                    MssEmail = _updatedEntity.MssEmail;
            }
            else
                MssEmail = _updatedEntity.MssEmail;
            #endregion

            #region NationalIdentificationType
            // NationalIdentificationType is nullable, so a type removed in the edited copy
            // survives only if the updated copy kept the historical type.
            if (_historycalEntity.NationalIdentificationType != _editedEntity.NationalIdentificationType)
            {
                if (_historycalEntity.NationalIdentificationType == _updatedEntity.NationalIdentificationType)
                    NationalIdentificationType = _editedEntity.NationalIdentificationType;
                else
                    NationalIdentificationType = _updatedEntity.NationalIdentificationType;
            }
            else
                NationalIdentificationType = _updatedEntity.NationalIdentificationType;
            #endregion

            #region NationalIdentificationNumber
            if (_historycalEntity.NationalIdentificationNumber != _editedEntity.NationalIdentificationNumber)
            {
                if (_historycalEntity.NationalIdentificationNumber == _updatedEntity.NationalIdentificationNumber)
                    NationalIdentificationNumber = _editedEntity.NationalIdentificationNumber;
                else
                    NationalIdentificationNumber = _updatedEntity.NationalIdentificationNumber;
            }
            else
                NationalIdentificationNumber = _updatedEntity.NationalIdentificationNumber;
            #endregion

            #region MssPassword
            if (_historycalEntity.MssPassword != _editedEntity.MssPassword)
            {
                if (_historycalEntity.MssPassword == _updatedEntity.MssPassword)
                    MssPassword = _editedEntity.MssPassword;
                else
                    MssPassword = _updatedEntity.MssPassword;
            }
            else
                MssPassword = _updatedEntity.MssPassword;
            #endregion

            #region MssOTPReceiveType
            // MssOTPReceiveType is a nullable enum and follows the same null-aware rule as the
            // other nullable columns.
            if (_historycalEntity.MssOTPReceiveType != _editedEntity.MssOTPReceiveType)
            {
                if (_historycalEntity.MssOTPReceiveType == _updatedEntity.MssOTPReceiveType)
                    MssOTPReceiveType = _editedEntity.MssOTPReceiveType;
                else
                    MssOTPReceiveType = _updatedEntity.MssOTPReceiveType;
            }
            else
                MssOTPReceiveType = _updatedEntity.MssOTPReceiveType;
            #endregion

            #region IsInactive
            if (_historycalEntity.IsInactive != _editedEntity.IsInactive)
            {
                if (_historycalEntity.IsInactive == _updatedEntity.IsInactive)
                    IsInactive = _editedEntity.IsInactive;
                else
                    IsInactive = _updatedEntity.IsInactive;
            }
            else
                IsInactive = _updatedEntity.IsInactive;
            #endregion

            #region AgaMember
            // AgaMember is a bool?. An edit from null to false is treated as an edit and kept if
            // the updated copy still holds null.
            if (_historycalEntity.AgaMember != _editedEntity.AgaMember)
            {
                if (_historycalEntity.AgaMember == _updatedEntity.AgaMember)
                    AgaMember = _editedEntity.AgaMember;
                else
                    AgaMember = _updatedEntity.AgaMember;
            }
            else
                AgaMember = _updatedEntity.AgaMember;
            #endregion
        }

        // Perform a full entity comparison.
        // Returns true if the two instances of Hp are identical.
        // Return false if the two instances of Hp are different.
        public override bool IsSame(Hp _rhs, bool _includeMedicalProperties)
        {
            // A difference found by the base comparison returns false at once, before any Hp
            // column is checked. After that, checks stop at the first difference. Navigation
            // collections and the Locality object are never compared, only LocalityId.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
            {
                return false;
            }

            // The key and the three stamp columns are checked only when _includeMedicalProperties
            // is true. This matches the block that InitWith copies under the same flag.
            if (_includeMedicalProperties)
            {
                if (this.HpId != _rhs.HpId)
                    return false;

                // Null against non-null is a difference, two non-null stamps must match byte for
                // byte, and two nulls count as equal. Unlike InitWith, no flag here lets a stamp
                // difference be ignored.
                if (
                (this.HpTs == null && _rhs.HpTs != null)
                ||
                    (
                        this.HpTs != null && _rhs.HpTs == null
                    )
                )
                {
                    return false;
                }
                else if (_rhs.HpTs != null && this.HpTs != null && !_rhs.HpTs.SequenceEqual(this.HpTs))
                {
                    return false;
                }

                // Compared strictly, including Guid.Empty, unlike the copy rule in InitWith that
                // skips an empty incoming value.
                if (this.HpUs != _rhs.HpUs)
                    return false;

                // Uses the same millisecond-stripping comparison as InitWith. 12:30:05.100 and
                // 12:30:05.999 are equal here, while 12:30:05 and 12:30:06 are not.
                if (this.HpDt.AddMilliseconds(-this.HpDt.Millisecond) != _rhs.HpDt.AddMilliseconds(-_rhs.HpDt.Millisecond))
                    return false;
            }

            // The remaining columns are compared whatever the flag is, in the same order InitWith
            // copies them. String comparison is ordinal, so null and "" differ.
            if (this.KindType != _rhs.KindType)
                return false;

            if (this.FirstName != _rhs.FirstName)
                return false;

            if (this.LastName != _rhs.LastName)
                return false;

            if (this.Address1 != _rhs.Address1)
                return false;

            if (this.Address2 != _rhs.Address2)
                return false;

            // Only the key is checked. Two instances with the same LocalityId but different loaded
            // Locality objects are reported as the same.
            if (this.LocalityId != _rhs.LocalityId)
                return false;

            if (this.PhoneNumber != _rhs.PhoneNumber)
                return false;

            if (this.FaxNumber != _rhs.FaxNumber)
                return false;

            if (this.CellNumber != _rhs.CellNumber)
                return false;

            if (this.Email != _rhs.Email)
                return false;

            if (this.CabinetCode != _rhs.CabinetCode)
                return false;

            if (this.ConventionalCode != _rhs.ConventionalCode)
                return false;

            if (this.ZidCode != _rhs.ZidCode)
                return false;

            if (this.ZikCode != _rhs.ZikCode)
                return false;

            if (this.InvoicingNumber != _rhs.InvoicingNumber)
                return false;

            if (this.SpecialityCode != _rhs.SpecialityCode)
                return false;

            if (this.RppsNumber != _rhs.RppsNumber)
                return false;

            if (this.InvoicingDisabled != _rhs.InvoicingDisabled)
                return false;

            if (this.TeletransmissionDisabled != _rhs.TeletransmissionDisabled)
                return false;

            if (this.SecureInvocingDisabled != _rhs.SecureInvocingDisabled)
                return false;

            if (this.SmartcardRead != _rhs.SmartcardRead)
                return false;

            if (this.CsCategory != _rhs.CsCategory)
                return false;

            if (this.CsLegalStatus != _rhs.CsLegalStatus)
                return false;

            if (this.CsMethodFixingPrices != _rhs.CsMethodFixingPrices)
                return false;

            if (this.PracticeMode != _rhs.PracticeMode)
                return false;

            if (this.StructureIdentifier != _rhs.StructureIdentifier)
                return false;

            if (this.AgendaColor != _rhs.AgendaColor)
                return false;

            // CodeRegion is nullable, so null on one side and any value on the other returns
            // false.
            if (this.CodeRegion != _rhs.CodeRegion)
                return false;

            if (this.Initials != _rhs.Initials)
                return false;

            if (this.ExecutePracticeMode != _rhs.ExecutePracticeMode)
                return false;

            // Signature uses the same content comparison as InitWith. Two nulls are equal, a
            // single null is not, and two arrays must hold the same bytes in the same order.
            if ((this.Signature == null && _rhs.Signature != null) || (this.Signature != null && _rhs.Signature == null) || (this.Signature != null && _rhs.Signature != null && (this.Signature.SequenceEqual(_rhs.Signature) == false)))
                return false;

            if (this.SubstituteInvoiceMode != _rhs.SubstituteInvoiceMode)
                return false;

            if (this.MssEmail != _rhs.MssEmail)
                return false;

            if (this.NationalIdentificationType != _rhs.NationalIdentificationType)
                return false;

            if (this.NationalIdentificationNumber != _rhs.NationalIdentificationNumber)
                return false;

            if (this.MssPassword != _rhs.MssPassword)
                return false;

            if (this.MssOTPReceiveType != _rhs.MssOTPReceiveType)
                return false;

            if (this.IsInactive != _rhs.IsInactive)
                return false;

            // AgaMember is a bool?, so null and false count as different here.
            if (this.AgaMember != _rhs.AgaMember)
                return false;

            // Reaching this point means the base comparison matched and every Hp column checked
            // above matched.
            return true;
        }

        // Primary key

        /// <summary>
        /// The HpId value.
        /// </summary>
        public System.Guid HpId { get; set; }

        // Fields

        /// <summary>
        /// The HpTs value.
        /// </summary>
        public byte[] HpTs { get; set; }

        /// <summary>
        /// The HpUs value.
        /// </summary>
        public System.Guid HpUs { get; set; }

        /// <summary>
        /// The HpDt value.
        /// </summary>
        public System.DateTime HpDt { get; set; }

        /// <summary>
        /// A practiotioner type.
        /// </summary>
        public eKindType KindType { get; set; }

        /// <summary>
        /// The FirstName value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FirstName { get; set; }

        /// <summary>
        /// The LastName value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string LastName { get; set; }

        /// <summary>
        /// The Address1 value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address1 { get; set; }

        /// <summary>
        /// The Address2 value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address2 { get; set; }

        /// <summary>
        /// The PhoneNumber value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// The FaxNumber value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FaxNumber { get; set; }

        /// <summary>
        /// The CellNumber value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CellNumber { get; set; }

        /// <summary>
        /// The Email value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Email { get; set; }

        /// <summary>
        /// The CabinetCode value.
        /// </summary>
        public short CabinetCode { get; set; }

        /// <summary>
        /// The ConventionalCode value.
        /// </summary>
        public short ConventionalCode { get; set; }

        /// <summary>
        /// The ZidCode value.
        /// </summary>
        public short ZidCode { get; set; }

        /// <summary>
        /// The ZikCode value.
        /// </summary>
        public short ZikCode { get; set; }

        /// <summary>
        /// The InvoicingNumber value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string InvoicingNumber { get; set; }

        /// <summary>
        /// The SpecialityCode value.
        /// </summary>
        public eSpecialityCode SpecialityCode { get; set; }

        /// <summary>
        /// The RppsNumber value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RppsNumber { get; set; }

        /// <summary>
        /// The InvoicingDisabled value.
        /// </summary>
        public bool InvoicingDisabled { get; set; }

        /// <summary>
        /// The TeletransmissionDisabled value.
        /// </summary>
        public bool TeletransmissionDisabled { get; set; }

        /// <summary>
        /// The SecureInvocingDisabled value.
        /// </summary>
        public bool SecureInvocingDisabled { get; set; }

        /// <summary>
        /// The SmartcardRead value.
        /// </summary>
        public bool SmartcardRead { get; set; }

        /// <summary>
        /// The CsCategory value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CsCategory { get; set; }

        /// <summary>
        /// The CsLegalStatus value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CsLegalStatus { get; set; }

        /// <summary>
        /// The CsMethodFixingPrices value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CsMethodFixingPrices { get; set; }

        /// <summary>
        /// The PracticeMode value.
        /// </summary>
        public ePracticeMode PracticeMode { get; set; }

        /// <summary>
        /// The StructureIdentifier value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string StructureIdentifier { get; set; }

        /// <summary>
        /// The AgendaColor value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AgendaColor { get; set; }

        /// <summary>
        /// The CodeRegion value.
        /// </summary>
        public eCodeRegion? CodeRegion { get; set; }

        /// <summary>
        /// The Initials value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Initials { get; set; }

        /// <summary>
        /// The ExecutePracticeMode value.
        /// </summary>
        public eExecutePracticeMode ExecutePracticeMode { get; set; }

        /// <summary>
        /// The Signature value.
        /// </summary>
        public byte[] Signature { get; set; }

        /// <summary>
        /// The SubstituteInvoiceMode value.
        /// </summary>
        public eSubstituteInvoiceMode SubstituteInvoiceMode { get; set; }

        /// <summary>
        /// The MssEmail value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string MssEmail { get; set; }

        /// <summary>
        /// The NationalIdentificationType value.
        /// </summary>
        public eNationalIdentificationType? NationalIdentificationType { get; set; }

        /// <summary>
        /// The NationalIdentificationNumber value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string NationalIdentificationNumber { get; set; }

        /// <summary>
        /// The MssPassword value.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string MssPassword { get; set; }

        /// <summary>
        /// The MssOTPReceiveType value.
        /// </summary>
        public eOtpTypeCanal? MssOTPReceiveType { get; set; }

        /// <summary>
        /// The IsInactive value.
        /// </summary>
        public bool IsInactive { get; set; }

        /// <summary>
        /// The AgaMember value.
        /// </summary>
        public bool? AgaMember { get; set; }

        // Navigation properties

        /// <summary>
        /// The set of BalSvHps objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<BalSvHp> BalSvHps { get; private set; }

        /// <summary>
        /// The set of HpExecuteHolders objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<HpExecute> HpExecuteHolders { get; private set; }

        /// <summary>
        /// The set of HpExecutePhysicals objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<HpExecute> HpExecutePhysicals { get; private set; }

        /// <summary>
        /// The set of HpSmartcards objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<HpSmartcard> HpSmartcards { get; private set; }

        /// <summary>
        /// The set of OctSubscriptions objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<OctSubscription> OctSubscriptions { get; private set; }

        /// <summary>
        /// The set of SvArls objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<SvArl> SvArls { get; private set; }

        /// <summary>
        /// The set of SvMessageIns objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<SvMessageIn> SvMessageIns { get; private set; }

        /// <summary>
        /// The set of SvRsps objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<SvRsp> SvRsps { get; private set; }

        /// <summary>
        /// The set of SvTrustTransmitterHps objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<SvTrustTransmitterHp> SvTrustTransmitterHps { get; private set; }

        /// <summary>
        /// The set of TlaHps objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<TlaHp> TlaHps { get; private set; }

        /// <summary>
        /// The set of Invoices objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<Invoice> Invoices { get; private set; }

        /// <summary>
        /// The set of Dsis objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<Dsi> Dsis { get; private set; }

        /// <summary>
        /// The set of Writings objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<Writing> Writings { get; private set; }

        /// <summary>
        /// The set of SignatoryInvoices objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<Invoice> SignatoryInvoices { get; private set; }

        /// <summary>
        /// The set of FseDreLots objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<FseDreLot> FseDreLots { get; private set; }

        /// <summary>
        /// The set of ConsentPatients objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<ConsentPatient> ConsentPatients { get; private set; }

        /// <summary>
        /// The set of AccountancyWritings objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<AccountancyWriting> AccountancyWritings { get; private set; }

        /// <summary>
        /// The set of AccountancyHps objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<AccountancyHp> AccountancyHps { get; private set; }

        /// <summary>
        /// The set of FiscalYearRevenueCreationHps objects ready while querying.
        /// </summary>
        [Ignore]
        public ICollection<FiscalYearRevenueCreationHp> FiscalYearRevenueCreationHps { get; private set; }

        // Helper for automatic entity structure/delete support

        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            // Builds a new array on every read, listing the nineteen collections in a fixed order.
            // Each ICollection<T> can be used as IEnumerable<IStructuredEntity> through interface
            // covariance, which requires every element type to be a reference type implementing
            // IStructuredEntity. After InitWith with navigation properties, the list yields the
            // collections taken from the other instance.
            get
            {
                // Any collection left out of this array is invisible to base code that walks
                // NavigationCollections. Locality is not listed here because it is a single
                // object, exposed through NavigationProperties instead.
                return new IEnumerable<IStructuredEntity>[]
                {
                    this.BalSvHps,
                    this.HpExecuteHolders,
                    this.HpExecutePhysicals,
                    this.HpSmartcards,
                    this.OctSubscriptions,
                    this.SvArls,
                    this.SvMessageIns,
                    this.SvRsps,
                    this.SvTrustTransmitterHps,
                    this.TlaHps,
                    this.Invoices,
                    this.Dsis,
                    this.Writings,
                    this.SignatoryInvoices,
                    this.FseDreLots,
                    this.ConsentPatients,
                    this.AccountancyWritings,
                    this.AccountancyHps,
                    this.FiscalYearRevenueCreationHps
                };
            }
        }

        // Helpers for automatic entity structure/delete/update support

        // There is one property per entity navigation property.
        // Navigation properties are many-to-one, and sometimes one-to-one in Medical.
        // A navigation property has two fields: the Id one estabilishing the one-to-one
        // or the many-to-one link, and the referenced object itself.

        private void setLocality(IStructuredEntity e)
        {
            // Setter handed to the base through NavigationProperties. The cast throws
            // InvalidCastException if the entity passed is not a Locality, while a null argument
            // passes the cast and clears Locality.
            this.Locality = (Locality)e;
        }

        private IStructuredEntity getLocality()
        {
            // Getter counterpart of setLocality. It returns the Locality object typed as
            // IStructuredEntity and does not consult LocalityId.
            return (this.Locality);
        }

        private void setLocalityId(System.Guid id)
        {
            // Writes only the key. The object is set through setLocality, so the key and the
            // object stay in step only when both delegates are called.
            this.LocalityId = id;
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Returns a single NavigationProperty for Locality, built fresh on every read from
                // the setter, the getter and the key setter in that order. The delegates are bound
                // to this instance, so they always act on the Hp that produced them.
                return new NavigationProperty[]
                {
                    new NavigationProperty(setLocality, getLocality, setLocalityId)
                };
            }
        }
    }
}
