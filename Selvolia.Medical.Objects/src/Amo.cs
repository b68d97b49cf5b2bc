/*
 * Holds one row of the Amo table: a name, address and contact fields, regime, caisse and centre
 * codes, two invoice settings, an account string and a LocalityId, plus id, timestamp bytes, user
 * stamp and date columns. The BackingStore overrides expose those four columns to the base class.
 * The copy constructor duplicates the columns. InitWith copies differing values from another
 * instance and reports whether anything changed, Merge reconciles three versions field by field,
 * and IsSame compares two instances. The four child collections are listed in
 * NavigationCollections, and the Locality reference in NavigationProperties.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using SQLite;
using Selvolia.Medical.WebApp.Core;
using System.Collections.Generic;
using Selvolia.Medical.SesamVitale.Objects;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Maps the class to the SQLite table "Amo". LocalityId and Locality are not declared in this
    /// class, so they come from the generic base.
    /// </summary>
    [Table("Amo")]
    public class Amo : AlbusAirMobileWithLocality<Amo>
        , IAmo
        , IRegimeCode
        , ICaisseCode
        , ICentreCode
    {
        /// <summary>
        /// Name, Email and the three codes start as "". Address1, Address2, PhoneNumber, FaxNumber
        /// and Account stay null. The four collections start as empty HashSets, so a new instance
        /// can be enumerated without a null check.
        /// </summary>
        public Amo()
        {
            Name = "";
            Email = "";
            RegimeCode = "";
            CaisseCode = "";
            CentreCode = "";

            AmoSupports = new System.Collections.Generic.HashSet<AmoSupport>();
            TreatmentWorkAccidents = new System.Collections.Generic.HashSet<TreatmentWorkAccident>();
            AccountancyWritings = new System.Collections.Generic.HashSet<AccountancyWriting>();
            AccountancyWritingGuides = new System.Collections.Generic.HashSet<AccountancyWritingGuide>();
        }

        /// <summary>
        /// Copies the columns, including LocalityId, but not the Locality reference. The
        /// collections stay the empty sets created by this(), so the copy has none of _rhs's
        /// children.
        /// </summary>
        public Amo(Amo _rhs)
            : this()
        {
            AmoId = _rhs.AmoId;
            // This runs just after this(), so AmoTs is null and the first branch runs whenever
            // _rhs has a timestamp. The array is shared with _rhs, not cloned.
            if (AmoTs == null && _rhs.AmoTs != null ||
                AmoTs != null && _rhs.AmoTs == null)
            {
                AmoTs = _rhs.AmoTs;
            }
            else if (_rhs.AmoTs != null &&
                AmoTs != null &&
                !AmoTs.SequenceEqual(_rhs.AmoTs))
            {
                AmoTs = _rhs.AmoTs;
            }
            AmoUs = _rhs.AmoUs;
            AmoDt = _rhs.AmoDt;
            LocalityId = _rhs.LocalityId;
            Name = _rhs.Name;
            Address1 = _rhs.Address1;
            Address2 = _rhs.Address2;
            PhoneNumber = _rhs.PhoneNumber;
            FaxNumber = _rhs.FaxNumber;
            Email = _rhs.Email;
            RegimeCode = _rhs.RegimeCode;
            CaisseCode = _rhs.CaisseCode;
            CentreCode = _rhs.CentreCode;
            InvoicePrintDisabled = _rhs.InvoicePrintDisabled;
            InvoiceItemMaxCount = _rhs.InvoiceItemMaxCount;
            Account = _rhs.Account;
        }

        /// <summary>
        /// Copies each differing value from _rhs and returns whether a counted change occurred,
        /// OR-ed with the base result. The id and stamp columns are considered only with
        /// _includeMedicalProperties, the ordinary columns always, and the locality and collections
        /// only with _includeNavigationProperties.
        /// </summary>
        protected override bool InitWith(Amo _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool isModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (AmoId != _rhs.AmoId)
                {
                    AmoId = _rhs.AmoId;
                    isModified = true;
                }
                // A change to the timestamp, either in whether it is null or in its bytes,
                // replaces AmoTs. It counts toward the result only when _includeTimeStampChanges
                // is true, so a timestamp-only refresh can return false.
                if (AmoTs == null && _rhs.AmoTs != null ||
                    AmoTs != null && _rhs.AmoTs == null)
                {
                    AmoTs = _rhs.AmoTs;
                    isModified |= _includeTimeStampChanges;
                }
                else if (_rhs.AmoTs != null &&
                    AmoTs != null &&
                    !AmoTs.SequenceEqual(_rhs.AmoTs))
                {
                    AmoTs = _rhs.AmoTs;
                    isModified |= _includeTimeStampChanges;
                }
                // An empty user stamp in _rhs is ignored, so the existing stamp survives incoming
                // data that has no user.
                if (AmoUs != _rhs.AmoUs && _rhs.AmoUs != System.Guid.Empty)
                {
                    AmoUs = _rhs.AmoUs;
                    isModified = true;
                }
                // Each date loses its whole milliseconds before the comparison. For example,
                // 08:15:30.004 and 08:15:30.999 both become 08:15:30.000, so AmoDt keeps its value
                // and nothing is flagged. Ticks below one millisecond still count.
                if (AmoDt.AddMilliseconds(-AmoDt.Millisecond) != _rhs.AmoDt.AddMilliseconds(-_rhs.AmoDt.Millisecond))
                {
                    AmoDt = _rhs.AmoDt;
                    isModified = true;
                }
            }
            // Only the id is updated here. The Locality reference changes only in the navigation
            // block, so without that flag LocalityId can point to a different locality than the
            // Locality object held.
            if (LocalityId != _rhs.LocalityId)
            {
                LocalityId = _rhs.LocalityId;
                isModified = true;
            }
            // String comparisons are ordinal and treat null and "" as different. This matters for
            // Address1, Address2, PhoneNumber, FaxNumber and Account, which start as null.
            if (Name != _rhs.Name)
            {
                Name = _rhs.Name;
                isModified = true;
            }
            if (Address1 != _rhs.Address1)
            {
                Address1 = _rhs.Address1;
                isModified = true;
            }
            if (Address2 != _rhs.Address2)
            {
                Address2 = _rhs.Address2;
                isModified = true;
            }
            if (PhoneNumber != _rhs.PhoneNumber)
            {
                PhoneNumber = _rhs.PhoneNumber;
                isModified = true;
            }
            if (FaxNumber != _rhs.FaxNumber)
            {
                FaxNumber = _rhs.FaxNumber;
                isModified = true;
            }
            if (Email != _rhs.Email)
            {
                Email = _rhs.Email;
                isModified = true;
            }
            if (RegimeCode != _rhs.RegimeCode)
            {
                RegimeCode = _rhs.RegimeCode;
                isModified = true;
            }
            if (CaisseCode != _rhs.CaisseCode)
            {
                CaisseCode = _rhs.CaisseCode;
                isModified = true;
            }
            if (CentreCode != _rhs.CentreCode)
            {
                CentreCode = _rhs.CentreCode;
                isModified = true;
            }
            if (InvoicePrintDisabled != _rhs.InvoicePrintDisabled)
            {
                InvoicePrintDisabled = _rhs.InvoicePrintDisabled;
                isModified = true;
            }
            if (InvoiceItemMaxCount != _rhs.InvoiceItemMaxCount)
            {
                InvoiceItemMaxCount = _rhs.InvoiceItemMaxCount;
                isModified = true;
            }
            if (Account != _rhs.Account)
            {
                Account = _rhs.Account;
                isModified = true;
            }

            // The navigation members are replaced by reference. Afterwards this instance and _rhs
            // share the same four collection objects, so adding a child to one shows up in the
            // other. The result is forced to true even when nothing differs.
            if (_includeNavigationProperties)
            {
                isModified = true;
                Locality = _rhs.Locality;
                AmoSupports = _rhs.AmoSupports;
                TreatmentWorkAccidents = _rhs.TreatmentWorkAccidents;
                AccountancyWritings = _rhs.AccountancyWritings;
                AccountancyWritingGuides = _rhs.AccountancyWritingGuides;
            }
            return isModified;
        }

        /// <summary>
        /// Builds this instance's values from three versions. A field takes the _editedEntity value
        /// only when it differs from _historycalEntity and _updatedEntity still equals
        /// _historycalEntity. Otherwise it takes the _updatedEntity value, which also decides
        /// conflicts where both versions changed. The id, stamp and navigation members are not
        /// merged here.
        /// </summary>
        protected override void Merge(Amo _historycalEntity, Amo _updatedEntity, Amo _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
            {
                if (_historycalEntity.LocalityId == _updatedEntity.LocalityId)
                    LocalityId = _editedEntity.LocalityId;
                else
                    LocalityId = _updatedEntity.LocalityId;
            }
            else
                LocalityId = _updatedEntity.LocalityId;
            // For example, historical "X", edited "Y", updated "X" gives "Y". Historical "X",
            // edited "Y", updated "Z" gives "Z", and historical "X", edited "X", updated "Z" also
            // gives "Z".
            if (_historycalEntity.Name != _editedEntity.Name)
            {
                if (_historycalEntity.Name == _updatedEntity.Name)
                    Name = _editedEntity.Name;
                else
                    Name = _updatedEntity.Name;
            }
            else
                Name = _updatedEntity.Name;
            if (_historycalEntity.Address1 != _editedEntity.Address1)
            {
                if (_historycalEntity.Address1 == _updatedEntity.Address1)
                    Address1 = _editedEntity.Address1;
                else
                    Address1 = _updatedEntity.Address1;
            }
            else
                Address1 = _updatedEntity.Address1;
            if (_historycalEntity.Address2 != _editedEntity.Address2)
            {
                if (_historycalEntity.Address2 == _updatedEntity.Address2)
                    Address2 = _editedEntity.Address2;
                else
                    Address2 = _updatedEntity.Address2;
            }
            else
                Address2 = _updatedEntity.Address2;
            if (_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber)
            {
                if (_historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber)
                    PhoneNumber = _editedEntity.PhoneNumber;
                else
                    PhoneNumber = _updatedEntity.PhoneNumber;
            }
            else
                PhoneNumber = _updatedEntity.PhoneNumber;
            if (_historycalEntity.FaxNumber != _editedEntity.FaxNumber)
            {
                if (_historycalEntity.FaxNumber == _updatedEntity.FaxNumber)
                    FaxNumber = _editedEntity.FaxNumber;
                else
                    FaxNumber = _updatedEntity.FaxNumber;
            }
            else
                FaxNumber = _updatedEntity.FaxNumber;
            if (_historycalEntity.Email != _editedEntity.Email)
            {
                if (_historycalEntity.Email == _updatedEntity.Email)
                    Email = _editedEntity.Email;
                else
                    Email = _updatedEntity.Email;
            }
            else
                Email = _updatedEntity.Email;
            // The codes follow the same rule, so an edited code survives only if the updated
            // version left that code untouched.
            if (_historycalEntity.RegimeCode != _editedEntity.RegimeCode)
            {
                if (_historycalEntity.RegimeCode == _updatedEntity.RegimeCode)
                    RegimeCode = _editedEntity.RegimeCode;
                else
                    RegimeCode = _updatedEntity.RegimeCode;
            }
            else
                RegimeCode = _updatedEntity.RegimeCode;
            if (_historycalEntity.CaisseCode != _editedEntity.CaisseCode)
            {
                if (_historycalEntity.CaisseCode == _updatedEntity.CaisseCode)
                    CaisseCode = _editedEntity.CaisseCode;
                else
                    CaisseCode = _updatedEntity.CaisseCode;
            }
            else
                CaisseCode = _updatedEntity.CaisseCode;
            if (_historycalEntity.CentreCode != _editedEntity.CentreCode)
            {
                if (_historycalEntity.CentreCode == _updatedEntity.CentreCode)
                    CentreCode = _editedEntity.CentreCode;
                else
                    CentreCode = _updatedEntity.CentreCode;
            }
            else
                CentreCode = _updatedEntity.CentreCode;
            // For example, historical false, edited true, updated false keeps true. If updated is
            // also true, the result is still true, taken from the updated value.
            if (_historycalEntity.InvoicePrintDisabled != _editedEntity.InvoicePrintDisabled)
            {
                if (_historycalEntity.InvoicePrintDisabled == _updatedEntity.InvoicePrintDisabled)
                    InvoicePrintDisabled = _editedEntity.InvoicePrintDisabled;
                else
                    InvoicePrintDisabled = _updatedEntity.InvoicePrintDisabled;
            }
            else
                InvoicePrintDisabled = _updatedEntity.InvoicePrintDisabled;
            // For example, historical 10, edited 12, updated 10 gives 12. Historical 10, edited
            // 12, updated 15 gives 15.
            if (_historycalEntity.InvoiceItemMaxCount != _editedEntity.InvoiceItemMaxCount)
            {
                if (_historycalEntity.InvoiceItemMaxCount == _updatedEntity.InvoiceItemMaxCount)
                    InvoiceItemMaxCount = _editedEntity.InvoiceItemMaxCount;
                else
                    InvoiceItemMaxCount = _updatedEntity.InvoiceItemMaxCount;
            }
            else
                InvoiceItemMaxCount = _updatedEntity.InvoiceItemMaxCount;
            if (_historycalEntity.Account != _editedEntity.Account)
            {
                if (_historycalEntity.Account == _updatedEntity.Account)
                    Account = _editedEntity.Account;
                else
                    Account = _updatedEntity.Account;
            }
            else
                Account = _updatedEntity.Account;
        }

        /// <summary>
        /// Returns false at the first field that differs, after the base check. The id and stamp
        /// columns are compared only when _includeMedicalProperties is true. Locality and the child
        /// collections are never compared.
        /// </summary>
        public override bool IsSame(Amo _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (AmoId != _rhs.AmoId)
                    return false;
                // Two timestamps match only when both are null or both hold identical bytes.
                if (AmoTs == null && _rhs.AmoTs != null ||
                    AmoTs != null && _rhs.AmoTs == null ||
                    AmoTs != null && _rhs.AmoTs != null && !AmoTs.SequenceEqual(_rhs.AmoTs))
                    return false;
                // Unlike InitWith, an empty user stamp is not skipped: Guid.Empty against a real
                // stamp makes the instances differ.
                if (AmoUs != _rhs.AmoUs)
                    return false;
                if (AmoDt.AddMilliseconds(-AmoDt.Millisecond) != _rhs.AmoDt.AddMilliseconds(-_rhs.AmoDt.Millisecond))
                    return false;
            }
            if (LocalityId != _rhs.LocalityId)
                return false;
            if (Name != _rhs.Name)
                return false;
            if (Address1 != _rhs.Address1)
                return false;
            if (Address2 != _rhs.Address2)
                return false;
            if (PhoneNumber != _rhs.PhoneNumber)
                return false;
            if (FaxNumber != _rhs.FaxNumber)
                return false;
            if (Email != _rhs.Email)
                return false;
            if (RegimeCode != _rhs.RegimeCode)
                return false;
            if (CaisseCode != _rhs.CaisseCode)
                return false;
            if (CentreCode != _rhs.CentreCode)
                return false;
            if (InvoicePrintDisabled != _rhs.InvoicePrintDisabled)
                return false;
            if (InvoiceItemMaxCount != _rhs.InvoiceItemMaxCount)
                return false;
            if (Account != _rhs.Account)
                return false;
            return true;
        }

        /// <summary>
        /// Primary key, read and written through Id.
        /// </summary>
        public System.Guid AmoId { get; set; }

        /// <summary>
        /// Timestamp bytes, compared by content in InitWith and IsSame.
        /// </summary>
        public byte[] AmoTs { get; set; }

        public System.Guid AmoUs { get; set; }

        /// <summary>
        /// Its millisecond part is ignored by InitWith and IsSame.
        /// </summary>
        public System.DateTime AmoDt { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty value as "" instead of null when the
        /// field is bound; the same holds for the other string columns below.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Name { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address1 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Address2 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string PhoneNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FaxNumber { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Email { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RegimeCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CaisseCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CentreCode { get; set; }

        public bool InvoicePrintDisabled { get; set; }

        /// <summary>
        /// Plain int with no range check in this class. InitWith, Merge and IsSame handle it like
        /// the other columns.
        /// </summary>
        public int InvoiceItemMaxCount { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Account { get; set; }

        /// <summary>
        /// The private setter means only the constructor and InitWith replace this collection.
        /// [Ignore] keeps it out of the table.
        /// </summary>
        [Ignore]
        public ICollection<AmoSupport> AmoSupports { get; private set; }

        [Ignore]
        public ICollection<TreatmentWorkAccident> TreatmentWorkAccidents { get; private set; }

        [Ignore]
        public ICollection<AccountancyWriting> AccountancyWritings { get; private set; }

        [Ignore]
        public ICollection<AccountancyWritingGuide> AccountancyWritingGuides { get; private set; }
        #region Navigation

        /// <summary>
        /// Returns the four child collections as they are, not copies, in a fixed order. Each is an
        /// empty set unless InitWith has replaced it.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                {
                    AmoSupports,
                    TreatmentWorkAccidents,
                    AccountancyWritings,
                    AccountancyWritingGuides,
                };
            }
        }

        protected override System.Collections.Generic.IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // The setter casts to Locality, so another entity type throws
                // InvalidCastException. The getter returns the current reference, and the id
                // callback writes LocalityId.
                return new[]
                {
                    new NavigationProperty(e => Locality = (Locality)e, () =>  Locality, id => {LocalityId = id;})
                };
            }
        }

        #endregion

        #region BackingStore

        /// <summary>
        /// These overrides expose the Amo-specific columns under the base class names. [Ignore]
        /// keeps each value from being stored twice.
        /// </summary>
        [Ignore]
        public override System.Guid Id
        {
            get { return AmoId; }
            set { AmoId = value; }
        }

        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return AmoTs; }
            set { AmoTs = value; }
        }

        [Ignore]
        public override System.DateTime TimeStamp
        {
            get { return AmoDt; }
            set { AmoDt = value; }
        }

        [Ignore]
        public override System.Guid UserStamp
        {
            get { return AmoUs; }
            set { AmoUs = value; }
        }

        /// <summary>
        /// A fixed type tag.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.Amo; }
        }
        /// <summary>
        /// Always false for this type.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
