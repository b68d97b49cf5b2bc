/*
 * Defines a SQLite-mapped Tla entity that holds descriptive strings (name, versions, serial
 * number, manufacturer, hardware type), Int16 settings, boolean flags including IsDeleted, and two
 * child collections, TlaHps and FseDres. The base class reaches the TlaId, TlaTs, TlaUs and TlaDt
 * columns through the overridden Id, TimeStampDatas, UserStamp and TimeStamp. InitWith copies
 * values from another instance and reports whether anything changed, Merge performs a
 * field-by-field three-way merge of historical, updated and edited copies, and IsSame compares two
 * instances. The child collections reach the base class through NavigationCollections; the entity
 * has no single-reference navigations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;

using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Only the Tla-prefixed properties become columns in the Tla table; the overridden base
    /// properties below are marked [Ignore].
    /// </summary>
    [TableAttribute("Tla")]
    public class Tla : AlbusAirMobileObject<Tla>
    {

		#region Override Properties

        // Id
        [IgnoreAttribute]
		public override Guid Id { get { return TlaId; } set { TlaId = value; } }
        // TimeStampDatas
        [IgnoreAttribute]
		public override byte[] TimeStampDatas { get { return TlaTs; } set { TlaTs = value; } }
        // TimeStamp
        [IgnoreAttribute]
		public override DateTime TimeStamp { get { return TlaDt; } set { TlaDt = value; } }
        // UserStamp
        [IgnoreAttribute]
		public override Guid UserStamp { get { return TlaUs; } set { TlaUs = value; } }
        // MedicalType
        [IgnoreAttribute]
        public override eMedicalType MedicalType { get { return eMedicalType.Tla; } }
        // ContainsHealthData
        [IgnoreAttribute]
        public override bool ContainsHealthData { get { return false; } }

        #endregion
		
		#region Constructors

		/// <summary>
		/// Every string column starts as an empty string rather than null, in line with the
		/// ConvertEmptyStringToNull = false annotations. Both child collections start as fresh
		/// empty HashSets, so they can be enumerated without null checks.
		/// </summary>
		public Tla() : base()
		{
            this.Name = "";
            this.SvCdcVersion = "";
            this.ProgramVersion = "";
            this.SerialNumber = "";
            this.Manufacturer = "";
            this.HardwareType = "";
            this.TlaHps = new HashSet<TlaHp>();
            this.FseDres = new HashSet<FseDre>();
		}

        /// <summary>
        /// Copies every column value, including IsDeleted. The child collections are not copied and
        /// stay the empty sets made by the parameterless constructor. TlaTs is assigned by
        /// reference, so both instances share one array.
        /// </summary>
        public Tla(Tla _rhs)
            : this()
		{
            this.TlaId = _rhs.TlaId;
            if ((this.TlaTs == null && _rhs.TlaTs != null) || (this.TlaTs != null && _rhs.TlaTs == null))
            {
                this.TlaTs = _rhs.TlaTs;
            }
            else if (_rhs.TlaTs != null && this.TlaTs != null && !this.TlaTs.SequenceEqual(_rhs.TlaTs))
            {
                this.TlaTs = _rhs.TlaTs;
            }
            this.TlaUs = _rhs.TlaUs;
            this.TlaDt = _rhs.TlaDt;
            this.Name = _rhs.Name;
            this.SvCdcVersion = _rhs.SvCdcVersion;
            this.ProgramVersion = _rhs.ProgramVersion;
            this.SerialNumber = _rhs.SerialNumber;
            this.FunctionalityType = _rhs.FunctionalityType;
            this.FseHeader = _rhs.FseHeader;
            this.Manufacturer = _rhs.Manufacturer;
            this.HardwareType = _rhs.HardwareType;
            this.OsVersion = _rhs.OsVersion;
            this.DateControlRequired = _rhs.DateControlRequired;
            this.PartialInvoiceWarning = _rhs.PartialInvoiceWarning;
            this.UndecryptPrescriberSelection = _rhs.UndecryptPrescriberSelection;
            this.UnloadVitaleBeforeFseTla = _rhs.UnloadVitaleBeforeFseTla;
            this.IsDeleted = _rhs.IsDeleted;

		}

		#endregion
		
		#region Methods

		/// <summary>
		/// Returns true when any value differed. The id and stamp columns are touched only when
		/// _includeMedicalProperties is set. The descriptive fields, settings and IsDeleted are
		/// always compared and copied. String != compares by value, so equal text from separate
		/// instances is not a change.
		/// </summary>
		protected override bool InitWith(Tla _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
            bool lIsModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            
            
            if (_includeMedicalProperties)
            {
                if (this.TlaId != _rhs.TlaId) { this.TlaId = _rhs.TlaId; lIsModified = true; }
                if((this.TlaTs == null && _rhs.TlaTs != null) || (this.TlaTs != null && _rhs.TlaTs == null)) 
                { 
                    this.TlaTs = _rhs.TlaTs; 
                    // The bytes are copied either way, but they mark the entity modified only when
                    // _includeTimeStampChanges is set.
                    lIsModified |= _includeTimeStampChanges;
                }
                else if (_rhs.TlaTs != null && this.TlaTs != null && !this.TlaTs.SequenceEqual(_rhs.TlaTs))
                { 
                    this.TlaTs = _rhs.TlaTs;
                    lIsModified |= _includeTimeStampChanges;
                } 
                // Guid.Empty from _rhs is treated as no user stamp and never replaces the current
                // value.
                if (this.TlaUs != _rhs.TlaUs && _rhs.TlaUs != System.Guid.Empty) { this.TlaUs = _rhs.TlaUs; lIsModified = true; }
                // Millisecond parts are dropped before comparing. 12:30:05.100 against
                // 12:30:05.800 is equal and not copied, so the stored value keeps its own
                // milliseconds. 12:30:05.800 against 12:30:06.100 differs and is copied in full.
                if(this.TlaDt.AddMilliseconds(-this.TlaDt.Millisecond) != _rhs.TlaDt.AddMilliseconds(-_rhs.TlaDt.Millisecond)) { this.TlaDt = _rhs.TlaDt; lIsModified = true; }
            }    
            if (this.Name != _rhs.Name) { this.Name = _rhs.Name; lIsModified = true; }
            if (this.SvCdcVersion != _rhs.SvCdcVersion) { this.SvCdcVersion = _rhs.SvCdcVersion; lIsModified = true; }
            if (this.ProgramVersion != _rhs.ProgramVersion) { this.ProgramVersion = _rhs.ProgramVersion; lIsModified = true; }
            if (this.SerialNumber != _rhs.SerialNumber) { this.SerialNumber = _rhs.SerialNumber; lIsModified = true; }
            if (this.FunctionalityType != _rhs.FunctionalityType) { this.FunctionalityType = _rhs.FunctionalityType; lIsModified = true; }
            if (this.FseHeader != _rhs.FseHeader) { this.FseHeader = _rhs.FseHeader; lIsModified = true; }
            if (this.Manufacturer != _rhs.Manufacturer) { this.Manufacturer = _rhs.Manufacturer; lIsModified = true; }
            if (this.HardwareType != _rhs.HardwareType) { this.HardwareType = _rhs.HardwareType; lIsModified = true; }
            if (this.OsVersion != _rhs.OsVersion) { this.OsVersion = _rhs.OsVersion; lIsModified = true; }
            if (this.DateControlRequired != _rhs.DateControlRequired) { this.DateControlRequired = _rhs.DateControlRequired; lIsModified = true; }
            if (this.PartialInvoiceWarning != _rhs.PartialInvoiceWarning) { this.PartialInvoiceWarning = _rhs.PartialInvoiceWarning; lIsModified = true; }
            if (this.UndecryptPrescriberSelection != _rhs.UndecryptPrescriberSelection) { this.UndecryptPrescriberSelection = _rhs.UndecryptPrescriberSelection; lIsModified = true; }
            if (this.UnloadVitaleBeforeFseTla != _rhs.UnloadVitaleBeforeFseTla) { this.UnloadVitaleBeforeFseTla = _rhs.UnloadVitaleBeforeFseTla; lIsModified = true; }
            // IsDeleted is copied like any other field, so this can clear the flag as well as set
            // it.
            if (this.IsDeleted != _rhs.IsDeleted) { this.IsDeleted = _rhs.IsDeleted; lIsModified = true; }

			// The collection references are taken from _rhs, so afterwards both instances share
			// the same TlaHps and FseDres objects, and this branch always reports a modification.
			// With private setters, this branch and the constructor are the only writers of the
			// collections.
			if (_includeNavigationProperties)
			{
                lIsModified = true;
				this.TlaHps = _rhs.TlaHps;
                this.FseDres = _rhs.FseDres;
			}

            return lIsModified;
		}

		/// <summary>
		/// For each field, the edited value is kept only if the edited copy changed it from the
		/// historical value and the updated copy did not. In every other case the updated value is
		/// taken. For Name: historical "A", updated "A", edited "B" yields "B"; historical "A",
		/// updated "C", edited "B" yields "C"; historical "A", updated "C", edited "A" yields "C".
		/// </summary>
		protected override void Merge(Tla _historycalEntity, Tla _updatedEntity, Tla _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            
            if (_historycalEntity.Name != _editedEntity.Name)
            {
                if (_historycalEntity.Name == _updatedEntity.Name) this.Name = _editedEntity.Name;
                else this.Name = _updatedEntity.Name;
            }
            else this.Name = _updatedEntity.Name;
            if (_historycalEntity.SvCdcVersion != _editedEntity.SvCdcVersion)
            {
                if (_historycalEntity.SvCdcVersion == _updatedEntity.SvCdcVersion) this.SvCdcVersion = _editedEntity.SvCdcVersion;
                else this.SvCdcVersion = _updatedEntity.SvCdcVersion;
            }
            else this.SvCdcVersion = _updatedEntity.SvCdcVersion;
            if (_historycalEntity.ProgramVersion != _editedEntity.ProgramVersion)
            {
                if (_historycalEntity.ProgramVersion == _updatedEntity.ProgramVersion) this.ProgramVersion = _editedEntity.ProgramVersion;
                else this.ProgramVersion = _updatedEntity.ProgramVersion;
            }
            else this.ProgramVersion = _updatedEntity.ProgramVersion;
            if (_historycalEntity.SerialNumber != _editedEntity.SerialNumber)
            {
                if (_historycalEntity.SerialNumber == _updatedEntity.SerialNumber) this.SerialNumber = _editedEntity.SerialNumber;
                else this.SerialNumber = _updatedEntity.SerialNumber;
            }
            else this.SerialNumber = _updatedEntity.SerialNumber;
            if (_historycalEntity.FunctionalityType != _editedEntity.FunctionalityType)
            {
                if (_historycalEntity.FunctionalityType == _updatedEntity.FunctionalityType) this.FunctionalityType = _editedEntity.FunctionalityType;
                else this.FunctionalityType = _updatedEntity.FunctionalityType;
            }
            else this.FunctionalityType = _updatedEntity.FunctionalityType;
            if (_historycalEntity.FseHeader != _editedEntity.FseHeader)
            {
                if (_historycalEntity.FseHeader == _updatedEntity.FseHeader) this.FseHeader = _editedEntity.FseHeader;
                else this.FseHeader = _updatedEntity.FseHeader;
            }
            else this.FseHeader = _updatedEntity.FseHeader;
            if (_historycalEntity.Manufacturer != _editedEntity.Manufacturer)
            {
                if (_historycalEntity.Manufacturer == _updatedEntity.Manufacturer) this.Manufacturer = _editedEntity.Manufacturer;
                else this.Manufacturer = _updatedEntity.Manufacturer;
            }
            else this.Manufacturer = _updatedEntity.Manufacturer;
            if (_historycalEntity.HardwareType != _editedEntity.HardwareType)
            {
                if (_historycalEntity.HardwareType == _updatedEntity.HardwareType) this.HardwareType = _editedEntity.HardwareType;
                else this.HardwareType = _updatedEntity.HardwareType;
            }
            else this.HardwareType = _updatedEntity.HardwareType;
            if (_historycalEntity.OsVersion != _editedEntity.OsVersion)
            {
                if (_historycalEntity.OsVersion == _updatedEntity.OsVersion) this.OsVersion = _editedEntity.OsVersion;
                else this.OsVersion = _updatedEntity.OsVersion;
            }
            else this.OsVersion = _updatedEntity.OsVersion;
            if (_historycalEntity.DateControlRequired != _editedEntity.DateControlRequired)
            {
                if (_historycalEntity.DateControlRequired == _updatedEntity.DateControlRequired) this.DateControlRequired = _editedEntity.DateControlRequired;
                else this.DateControlRequired = _updatedEntity.DateControlRequired;
            }
            else this.DateControlRequired = _updatedEntity.DateControlRequired;
            if (_historycalEntity.PartialInvoiceWarning != _editedEntity.PartialInvoiceWarning)
            {
                if (_historycalEntity.PartialInvoiceWarning == _updatedEntity.PartialInvoiceWarning) this.PartialInvoiceWarning = _editedEntity.PartialInvoiceWarning;
                else this.PartialInvoiceWarning = _updatedEntity.PartialInvoiceWarning;
            }
            else this.PartialInvoiceWarning = _updatedEntity.PartialInvoiceWarning;
            if (_historycalEntity.UndecryptPrescriberSelection != _editedEntity.UndecryptPrescriberSelection)
            {
                if (_historycalEntity.UndecryptPrescriberSelection == _updatedEntity.UndecryptPrescriberSelection) this.UndecryptPrescriberSelection = _editedEntity.UndecryptPrescriberSelection;
                else this.UndecryptPrescriberSelection = _updatedEntity.UndecryptPrescriberSelection;
            }
            else this.UndecryptPrescriberSelection = _updatedEntity.UndecryptPrescriberSelection;
            if (_historycalEntity.UnloadVitaleBeforeFseTla != _editedEntity.UnloadVitaleBeforeFseTla)
            {
                if (_historycalEntity.UnloadVitaleBeforeFseTla == _updatedEntity.UnloadVitaleBeforeFseTla) this.UnloadVitaleBeforeFseTla = _editedEntity.UnloadVitaleBeforeFseTla;
                else this.UnloadVitaleBeforeFseTla = _updatedEntity.UnloadVitaleBeforeFseTla;
            }
            else this.UnloadVitaleBeforeFseTla = _updatedEntity.UnloadVitaleBeforeFseTla;
            // IsDeleted follows the same rule, so an edit that sets or clears it survives only if
            // the updated copy left it unchanged.
            if (_historycalEntity.IsDeleted != _editedEntity.IsDeleted)
            {
                if (_historycalEntity.IsDeleted == _updatedEntity.IsDeleted) this.IsDeleted = _editedEntity.IsDeleted;
                else this.IsDeleted = _updatedEntity.IsDeleted;
            }
            else this.IsDeleted = _updatedEntity.IsDeleted;
            
		}

        /// <summary>
        /// Returns false at the first mismatch. The id and stamp columns are compared only under
        /// _includeMedicalProperties, and the child collections are never compared.
        /// </summary>
        public override bool IsSame(Tla _rhs, bool _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false) return false;

            if (_includeMedicalProperties)
            {
                if (this.TlaId != _rhs.TlaId) return false;
                // The arrays are equal when both are null or both hold identical bytes; exactly
                // one null is a mismatch.
                if (this.TlaTs != null || _rhs.TlaTs!=null) if (this.TlaTs == null || _rhs.TlaTs == null || _rhs.TlaTs != null && !this.TlaTs.SequenceEqual(_rhs.TlaTs)) return false;
                // A Guid.Empty user stamp counts as a difference here, even though InitWith would
                // not copy it.
                if (this.TlaUs != _rhs.TlaUs) return false;
                if (this.TlaDt.AddMilliseconds(-this.TlaDt.Millisecond) != _rhs.TlaDt.AddMilliseconds(-_rhs.TlaDt.Millisecond)) return false;
            }

            // Strings are compared by value, so null and an empty string count as different.
            if (this.Name != _rhs.Name) return false;
            else if (this.SvCdcVersion != _rhs.SvCdcVersion) return false;
            else if (this.ProgramVersion != _rhs.ProgramVersion) return false;
            else if (this.SerialNumber != _rhs.SerialNumber) return false;
            else if (this.FunctionalityType != _rhs.FunctionalityType) return false;
            else if (this.FseHeader != _rhs.FseHeader) return false;
            else if (this.Manufacturer != _rhs.Manufacturer) return false;
            else if (this.HardwareType != _rhs.HardwareType) return false;
            else if (this.OsVersion != _rhs.OsVersion) return false;
            else if (this.DateControlRequired != _rhs.DateControlRequired) return false;
            else if (this.PartialInvoiceWarning != _rhs.PartialInvoiceWarning) return false;
            else if (this.UndecryptPrescriberSelection != _rhs.UndecryptPrescriberSelection) return false;
            else if (this.UnloadVitaleBeforeFseTla != _rhs.UnloadVitaleBeforeFseTla) return false;
            else if (this.IsDeleted != _rhs.IsDeleted) return false;

            return true;
        }

		#endregion
		
		#region Properties

        public Guid TlaId { get; set; }
        public byte[] TlaTs { get; set; }
        public Guid TlaUs { get; set; }
        public DateTime TlaDt { get; set; }
        /// <summary>
        /// ConvertEmptyStringToNull = false keeps empty input as an empty string under
        /// data-annotation handling, consistent with the constructor's empty defaults.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Name { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SvCdcVersion { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ProgramVersion { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SerialNumber { get; set; }
        public System.Int16 FunctionalityType { get; set; }
        public System.Int16 FseHeader { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Manufacturer { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string HardwareType { get; set; }
        public System.Int16 OsVersion { get; set; }
        public System.Boolean DateControlRequired { get; set; }
        public System.Boolean PartialInvoiceWarning { get; set; }
        public System.Boolean UndecryptPrescriberSelection { get; set; }
        public System.Boolean UnloadVitaleBeforeFseTla { get; set; }
        public System.Boolean IsDeleted { get; set; }
        
        /// <summary>
        /// [Ignore] keeps both collections out of the SQLite table; the base class reaches them
        /// through NavigationCollections instead.
        /// </summary>
        [Ignore]
        public ICollection<TlaHp> TlaHps { get; private set; }
        [Ignore]
        public ICollection<FseDre> FseDres { get; private set; }

		#endregion 

		/// <summary>
		/// Yields the current TlaHps and FseDres instances, including collections shared with
		/// another entity after InitWith with navigation properties.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[]{
					this.TlaHps, 
					this.FseDres, 
				};
			}
		}

		/// <summary>
		/// Tla has no single-reference navigations, so this list is empty.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[] {};
			}
		}
    }
}
