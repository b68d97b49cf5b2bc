/*
 * Defines a SQLite-mapped entity stored in table "Rdv" that carries the base class's identity and
 * stamp members in its own RdvId, RdvTs, RdvUs and RdvDt columns. A copy constructor clones the
 * stored columns, InitWith copies from another instance and reports whether anything changed,
 * Merge resolves a three-way merge field by field, and IsSame compares two instances. InitWith and
 * IsSame compare the date columns with whole milliseconds removed, while Merge compares them
 * exactly. Related entities are [Ignore] members that are handed to the base class through
 * NavigationCollections and NavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using SQLite;


namespace Selvolia.Medical.Objects
{
  [Table("Rdv")]
  public class Rdv : AlbusAirMobileObject<Rdv>, IPlanningMatchableRdv
  {
    #region "AlbusAirMobileObject members implementation"
    /// <summary>
    /// The overrides in this region route the base class's abstract identity and stamp members onto
    /// the stored columns; [Ignore] stops SQLite from mapping them a second time, so RdvId, RdvTs,
    /// RdvDt and RdvUs hold the only persisted values.
    /// </summary>
    [Ignore]
    public override Guid Id { 
      get { return this.RdvId; } 
      set { this.RdvId = value; } 
    }
    [Ignore]
    public override byte[] TimeStampDatas { 
      get { return this.RdvTs; }
      set { this.RdvTs = value; }
    }
    [Ignore]
    public override DateTime TimeStamp { 
      get { return this.RdvDt; }
      set { this.RdvDt = value; }
    }
    [Ignore]
    public override Guid UserStamp {
      get { return this.RdvUs; }
      set { this.RdvUs = value; }
    }
    /// <summary>
    /// Constant for every instance and has no setter, so it is never stored or copied.
    /// </summary>
    [Ignore]
    public override eMedicalType MedicalType { 
      get { return eMedicalType.Rdv; } 
    }
    /// <summary>
    /// Always true for this type, whatever the field values are.
    /// </summary>
    [Ignore]
    public override bool ContainsHealthData { 
      get { return true; } 
    } 
    #endregion

    /// <summary>
    /// Every instance starts with RdvDateTime at 1899-12-31 rather than DateTime.MinValue, and with
    /// three empty, non-null collections, so NavigationCollections never yields a null collection
    /// for a new object.
    /// </summary>
    public Rdv() {
      this.RdvDateTime = new DateTime(1899, 12, 31);
      this.RdvTreatmentCares = new HashSet<RdvTreatmentCare>();
      this.RdvAssociations = new HashSet<RdvAssociation>();
      this.Geds = new HashSet<Ged>();
    }
    /// <summary>
    /// Copies the stored columns only. The navigation references stay null and the collections stay
    /// the empty sets created by this(). RdvTs is null right after this(), so the timestamp
    /// branches end with this instance sharing the same byte array as _rhs, or staying null when
    /// _rhs has none.
    /// </summary>
    public Rdv(Rdv _rhs) : this() { 
      this.RdvId = _rhs.RdvId;
      if (  ( (this.RdvTs == null) && (_rhs.RdvTs != null) )
         || ( (this.RdvTs != null) && (_rhs.RdvTs == null) ) ) {
        this.RdvTs = _rhs.RdvTs; 
      } 
      else if ( (_rhs.RdvTs != null) && (this.RdvTs != null) && (!this.RdvTs.SequenceEqual(_rhs.RdvTs)) ) {
        this.RdvTs = _rhs.RdvTs; 
      } 
      this.RdvUs = _rhs.RdvUs;
      this.RdvDt = _rhs.RdvDt;
      this.PatientId = _rhs.PatientId;
      this.HpExecuteId = _rhs.HpExecuteId;
      this.RdvDateTime = _rhs.RdvDateTime;
      this.RdvDuration = _rhs.RdvDuration;
      this.Title = _rhs.Title;
      this.Description = _rhs.Description;
      this.IsAllDay = _rhs.IsAllDay;
      this.State = _rhs.State;
      this.Type = _rhs.Type;
      this.ZoneId = _rhs.ZoneId;
      this.Note = _rhs.Note;
      this.InvoicedHpExecuteId = _rhs.InvoicedHpExecuteId;
      this.ReminderDone = _rhs.ReminderDone;
      this.ReminderDeleted = _rhs.ReminderDeleted;
      this.InvoicedZoneId = _rhs.InvoicedZoneId;
      this.RdvGeneratedDateTime = _rhs.RdvGeneratedDateTime;
      this.CareLocation = _rhs.CareLocation;
    }
    
    /// <summary>
    /// Copies _rhs into this instance and returns true when any compared value differed. Identity
    /// and stamp columns are handled only when _includeMedicalProperties is set. A timestamp change
    /// is copied either way but counts as a modification only when _includeTimeStampChanges is set.
    /// The result is OR-ed onto whatever the base call reported.
    /// </summary>
    override protected bool InitWith(Rdv _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges) {
      bool bIsModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
      if (_includeMedicalProperties) {
        if (this.RdvId != _rhs.RdvId) {
          this.RdvId = _rhs.RdvId;
          bIsModified = true;
        }
        // Covers the cases where exactly one side is null. The else branch compares array
        // contents, so equal bytes in different arrays keep the current reference and do not mark
        // a change.
        if (  ( (this.RdvTs == null) && (_rhs.RdvTs != null) )
           || ( (this.RdvTs != null) && (_rhs.RdvTs == null) ) ) {
          this.RdvTs = _rhs.RdvTs; 
          bIsModified |= _includeTimeStampChanges;
        } 
        else if ( (_rhs.RdvTs != null) && (this.RdvTs != null) && (!this.RdvTs.SequenceEqual(_rhs.RdvTs)) ) {
          this.RdvTs = _rhs.RdvTs; 
          bIsModified |= _includeTimeStampChanges;
        } 
        // An empty Guid from _rhs never overwrites a set user stamp and never counts as a change.
        if ( (this.RdvUs != _rhs.RdvUs) && (_rhs.RdvUs != Guid.Empty) ) {
          this.RdvUs = _rhs.RdvUs;
          bIsModified = true;
        }
        // Both sides drop their whole-millisecond part before the comparison. For example,
        // 10:00:00.250 and 10:00:00.900 both become 10:00:00.000, so nothing is copied. When they
        // do differ, the full value from _rhs is stored, milliseconds included.
        if (this.RdvDt.AddMilliseconds(-this.RdvDt.Millisecond) != _rhs.RdvDt.AddMilliseconds(-_rhs.RdvDt.Millisecond)) {
          this.RdvDt = _rhs.RdvDt;
          bIsModified = true;
        }
      }
      // From here on the columns are compared and copied whatever the flags. Strings use ordinal
      // equality, so an empty string and null count as different.
      if (this.PatientId != _rhs.PatientId) {
        this.PatientId = _rhs.PatientId;
        bIsModified = true;
      }
      if (this.HpExecuteId != _rhs.HpExecuteId) {
        this.HpExecuteId = _rhs.HpExecuteId;
        bIsModified = true;
      }
      if (this.RdvDateTime.AddMilliseconds(-this.RdvDateTime.Millisecond) != _rhs.RdvDateTime.AddMilliseconds(-_rhs.RdvDateTime.Millisecond)) {
        this.RdvDateTime = _rhs.RdvDateTime;
        bIsModified = true;
      }
      if (this.RdvDuration != _rhs.RdvDuration) {
        this.RdvDuration = _rhs.RdvDuration;
        bIsModified = true;
      }
      if (this.Title != _rhs.Title) {
        this.Title = _rhs.Title;
        bIsModified = true;
      }
      if (this.Description != _rhs.Description) {
        this.Description = _rhs.Description;
        bIsModified = true;
      }
      if (this.IsAllDay != _rhs.IsAllDay) {
        this.IsAllDay = _rhs.IsAllDay;
        bIsModified = true;
      }
      if (this.State != _rhs.State) {
        this.State = _rhs.State;
        bIsModified = true;
      }
      if (this.Type != _rhs.Type) {
        this.Type = _rhs.Type;
        bIsModified = true;
      }
      if (this.ZoneId != _rhs.ZoneId) {
        this.ZoneId = _rhs.ZoneId;
        bIsModified = true;
      }
      if (this.Note != _rhs.Note) {
        this.Note = _rhs.Note;
        bIsModified = true;
      }
      if (this.InvoicedHpExecuteId != _rhs.InvoicedHpExecuteId) {
        this.InvoicedHpExecuteId = _rhs.InvoicedHpExecuteId;
        bIsModified = true;
      }
      if (this.ReminderDone != _rhs.ReminderDone) {
        this.ReminderDone = _rhs.ReminderDone;
        bIsModified = true;
      }
      if (this.ReminderDeleted != _rhs.ReminderDeleted) {
        this.ReminderDeleted = _rhs.ReminderDeleted;
        bIsModified = true;
      }
      if (this.InvoicedZoneId != _rhs.InvoicedZoneId) {
        this.InvoicedZoneId = _rhs.InvoicedZoneId;
        bIsModified = true;
      }
      // Same millisecond stripping as above, applied only to a present value. Two nulls are equal,
      // and null against any value is unequal.
      if ( (this.RdvGeneratedDateTime != null ? this.RdvGeneratedDateTime.Value.AddMilliseconds(-this.RdvGeneratedDateTime.Value.Millisecond) : (Nullable<DateTime>) null) != (_rhs.RdvGeneratedDateTime != null ? _rhs.RdvGeneratedDateTime.Value.AddMilliseconds(-_rhs.RdvGeneratedDateTime.Value.Millisecond) : (Nullable<DateTime>) null) ) {
        this.RdvGeneratedDateTime = _rhs.RdvGeneratedDateTime;
        bIsModified = true;
      }
      if (this.CareLocation != _rhs.CareLocation) {
        this.CareLocation = _rhs.CareLocation;
        bIsModified = true;
      }
      // Reference properties and collections are assigned, not cloned, so both instances then
      // share the same collection objects. Setting this flag always reports a modification, even
      // when nothing differs.
      if (_includeNavigationProperties) {
        bIsModified = true;
        this.HpExecute = _rhs.HpExecute;
        this.Patient = _rhs.Patient;
        this.RdvTreatmentCares = _rhs.RdvTreatmentCares;
        this.Zone = _rhs.Zone;
        this.InvoicedHpExecute = _rhs.InvoicedHpExecute;
        this.InvoicedZone = _rhs.InvoicedZone;
        this.RdvAssociations = _rhs.RdvAssociations;
        this.Geds = _rhs.Geds;
      }
      return bIsModified;
    }
    
    /// <summary>
    /// Three-way merge of the non-identity columns. _historycalEntity is the common starting point.
    /// If _editedEntity changed a field from it, the edited value is kept unless _updatedEntity
    /// also changed that field, in which case the updated value wins. An unchanged edited field
    /// takes the updated value. For example, with a Title going from "A" to edited "B": updated "A"
    /// gives "B", and updated "C" gives "C". Comparisons here are exact, with no millisecond
    /// stripping.
    /// </summary>
    override protected void Merge(Rdv _historycalEntity, Rdv _updatedEntity, Rdv _editedEntity) {
      base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
      if (_historycalEntity.PatientId != _editedEntity.PatientId) {
        this.PatientId = (_historycalEntity.PatientId == _updatedEntity.PatientId) ? (_editedEntity.PatientId) : (_updatedEntity.PatientId);
      } else {
        this.PatientId = _updatedEntity.PatientId;
      }  
      if (_historycalEntity.HpExecuteId != _editedEntity.HpExecuteId) {
        this.HpExecuteId = (_historycalEntity.HpExecuteId == _updatedEntity.HpExecuteId) ? (_editedEntity.HpExecuteId) : (_updatedEntity.HpExecuteId);
      } else {
        this.HpExecuteId = _updatedEntity.HpExecuteId;
      }  
      if (_historycalEntity.RdvDateTime != _editedEntity.RdvDateTime) {
        this.RdvDateTime = (_historycalEntity.RdvDateTime == _updatedEntity.RdvDateTime) ? (_editedEntity.RdvDateTime) : (_updatedEntity.RdvDateTime);
      } else {
        this.RdvDateTime = _updatedEntity.RdvDateTime;
      }  
      if (_historycalEntity.RdvDuration != _editedEntity.RdvDuration) {
        this.RdvDuration = (_historycalEntity.RdvDuration == _updatedEntity.RdvDuration) ? (_editedEntity.RdvDuration) : (_updatedEntity.RdvDuration);
      } else {
        this.RdvDuration = _updatedEntity.RdvDuration;
      }  
      if (_historycalEntity.Title != _editedEntity.Title) {
        this.Title = (_historycalEntity.Title == _updatedEntity.Title) ? (_editedEntity.Title) : (_updatedEntity.Title);
      } else {
        this.Title = _updatedEntity.Title;
      }  
      if (_historycalEntity.Description != _editedEntity.Description) {
        this.Description = (_historycalEntity.Description == _updatedEntity.Description) ? (_editedEntity.Description) : (_updatedEntity.Description);
      } else {
        this.Description = _updatedEntity.Description;
      }  
      if (_historycalEntity.IsAllDay != _editedEntity.IsAllDay) {
        this.IsAllDay = (_historycalEntity.IsAllDay == _updatedEntity.IsAllDay) ? (_editedEntity.IsAllDay) : (_updatedEntity.IsAllDay);
      } else {
        this.IsAllDay = _updatedEntity.IsAllDay;
      }  
      if (_historycalEntity.State != _editedEntity.State) {
        this.State = (_historycalEntity.State == _updatedEntity.State) ? (_editedEntity.State) : (_updatedEntity.State);
      } else {
        this.State = _updatedEntity.State;
      }  
      if (_historycalEntity.Type != _editedEntity.Type) {
        this.Type = (_historycalEntity.Type == _updatedEntity.Type) ? (_editedEntity.Type) : (_updatedEntity.Type);
      } else {
        this.Type = _updatedEntity.Type;
      }  
      if (_historycalEntity.ZoneId != _editedEntity.ZoneId) {
        this.ZoneId = (_historycalEntity.ZoneId == _updatedEntity.ZoneId) ? (_editedEntity.ZoneId) : (_updatedEntity.ZoneId);
      } else {
        this.ZoneId = _updatedEntity.ZoneId;
      }  
      if (_historycalEntity.Note != _editedEntity.Note) {
        this.Note = (_historycalEntity.Note == _updatedEntity.Note) ? (_editedEntity.Note) : (_updatedEntity.Note);
      } else {
        this.Note = _updatedEntity.Note;
      }  
      if (_historycalEntity.InvoicedHpExecuteId != _editedEntity.InvoicedHpExecuteId) {
        this.InvoicedHpExecuteId = (_historycalEntity.InvoicedHpExecuteId == _updatedEntity.InvoicedHpExecuteId) ? (_editedEntity.InvoicedHpExecuteId) : (_updatedEntity.InvoicedHpExecuteId);
      } else {
        this.InvoicedHpExecuteId = _updatedEntity.InvoicedHpExecuteId;
      }  
      if (_historycalEntity.ReminderDone != _editedEntity.ReminderDone) {
        this.ReminderDone = (_historycalEntity.ReminderDone == _updatedEntity.ReminderDone) ? (_editedEntity.ReminderDone) : (_updatedEntity.ReminderDone);
      } else {
        this.ReminderDone = _updatedEntity.ReminderDone;
      }  
      if (_historycalEntity.ReminderDeleted != _editedEntity.ReminderDeleted) {
        this.ReminderDeleted = (_historycalEntity.ReminderDeleted == _updatedEntity.ReminderDeleted) ? (_editedEntity.ReminderDeleted) : (_updatedEntity.ReminderDeleted);
      } else {
        this.ReminderDeleted = _updatedEntity.ReminderDeleted;
      }  
      if (_historycalEntity.InvoicedZoneId != _editedEntity.InvoicedZoneId) {
        this.InvoicedZoneId = (_historycalEntity.InvoicedZoneId == _updatedEntity.InvoicedZoneId) ? (_editedEntity.InvoicedZoneId) : (_updatedEntity.InvoicedZoneId);
      } else {
        this.InvoicedZoneId = _updatedEntity.InvoicedZoneId;
      }  
      if (_historycalEntity.RdvGeneratedDateTime != _editedEntity.RdvGeneratedDateTime) {
        this.RdvGeneratedDateTime = (_historycalEntity.RdvGeneratedDateTime == _updatedEntity.RdvGeneratedDateTime) ? (_editedEntity.RdvGeneratedDateTime) : (_updatedEntity.RdvGeneratedDateTime);
      } else {
        this.RdvGeneratedDateTime = _updatedEntity.RdvGeneratedDateTime;
      }  
      if (_historycalEntity.CareLocation != _editedEntity.CareLocation) {
        this.CareLocation = (_historycalEntity.CareLocation == _updatedEntity.CareLocation) ? (_editedEntity.CareLocation) : (_updatedEntity.CareLocation);
      } else {
        this.CareLocation = _updatedEntity.CareLocation;
      }  
      // Runs last, so its assignments replace the three-way results computed above.
      MergePartial(_historycalEntity, _updatedEntity, _editedEntity);
    }
    /// <summary>
    /// HpExecuteId is set straight from _editedEntity, so the three-way choice made for it in Merge
    /// does not survive. Navigation references and collections are left unchanged.
    /// </summary>
    private void MergePartial(Rdv _historycalEntity, Rdv _updatedEntity, Rdv _editedEntity) {
      this.HpExecuteId = _editedEntity.HpExecuteId;
      // Do not merge master entities
    }
    
    /// <summary>
    /// Compare _rhs and this. 
    /// </summary>
    /// <param name="_rhs">The _rhs. Must not be null.</param>
    /// <param name="_includeMedicalProperties">if set to <c>true</c> [include medical properties].</param>
    /// <returns>The answer : do they have the same properties</returns>
    public override bool IsSame(Rdv _rhs, bool _includeMedicalProperties) {
      // Returns false on the first difference. Unlike InitWith, it compares RdvUs even when one
      // side is Guid.Empty. Timestamps are compared by content, and two null timestamps match. The
      // navigation members and the [Ignore] flags at the end of the class are not compared.
      if (!base.IsSame(_rhs, _includeMedicalProperties)) {
        return false;
      }
      if (_includeMedicalProperties) {
        if (this.RdvId != _rhs.RdvId) { 
          return false; 
        } 
        if ( ( (this.RdvTs == null) && (_rhs.RdvTs != null) )  
           || ( (this.RdvTs != null) && (_rhs.RdvTs == null) )  
           || ( (_rhs.RdvTs != null) && (this.RdvTs != null) && (!this.RdvTs.SequenceEqual(_rhs.RdvTs)) ) ) {
          return false; 
        }
        if (this.RdvUs != _rhs.RdvUs) { 
          return false; 
        } 
        if (this.RdvDt.AddMilliseconds(-this.RdvDt.Millisecond) != _rhs.RdvDt.AddMilliseconds(-_rhs.RdvDt.Millisecond)) { 
          return false; 
        }
      }
      if (this.PatientId != _rhs.PatientId) { 
        return false; 
      } 
      if (this.HpExecuteId != _rhs.HpExecuteId) { 
        return false; 
      } 
      // Milliseconds are removed before comparing, as in InitWith, so times within the same second
      // that differ only in milliseconds count as the same.
      if (this.RdvDateTime.AddMilliseconds(-this.RdvDateTime.Millisecond) != _rhs.RdvDateTime.AddMilliseconds(-_rhs.RdvDateTime.Millisecond)) { 
        return false; 
      }
      if (this.RdvDuration != _rhs.RdvDuration) { 
        return false; 
      } 
      if (this.Title != _rhs.Title) { 
        return false; 
      } 
      if (this.Description != _rhs.Description) { 
        return false; 
      } 
      if (this.IsAllDay != _rhs.IsAllDay) { 
        return false; 
      } 
      if (this.State != _rhs.State) { 
        return false; 
      } 
      if (this.Type != _rhs.Type) { 
        return false; 
      } 
      if (this.ZoneId != _rhs.ZoneId) { 
        return false; 
      } 
      if (this.Note != _rhs.Note) { 
        return false; 
      } 
      if (this.InvoicedHpExecuteId != _rhs.InvoicedHpExecuteId) { 
        return false; 
      } 
      if (this.ReminderDone != _rhs.ReminderDone) { 
        return false; 
      } 
      if (this.ReminderDeleted != _rhs.ReminderDeleted) { 
        return false; 
      } 
      if (this.InvoicedZoneId != _rhs.InvoicedZoneId) { 
        return false; 
      } 
      if ( (this.RdvGeneratedDateTime != null ? this.RdvGeneratedDateTime.Value.AddMilliseconds(-this.RdvGeneratedDateTime.Value.Millisecond) : (Nullable<DateTime>) null) != (_rhs.RdvGeneratedDateTime != null ? _rhs.RdvGeneratedDateTime.Value.AddMilliseconds(-_rhs.RdvGeneratedDateTime.Value.Millisecond) : (Nullable<DateTime>) null) ) { 
        return false; 
      }
      if (this.CareLocation != _rhs.CareLocation) { 
        return false; 
      } 
      
      return true;
    }

    #region Storing properties
    /// <summary>
    /// Public members in this region without [Ignore] are the columns mapped by SQLite. RdvId is
    /// the value exposed as Id.
    /// </summary>
    public Guid RdvId {  get; set;  }
    /// <summary>
    /// Backs TimeStampDatas. All code here compares it by byte content, never by reference.
    /// </summary>
    public byte[] RdvTs {  get; set;  }
    public Guid RdvUs {  get; set;  }
    public DateTime RdvDt {  get; set;  }
    public Nullable<Guid> PatientId {  get; set;  }
    public Nullable<Guid> HpExecuteId {  get; set;  }
    /// <summary>
    /// Defaults to 1899-12-31 in the constructor. Its comparisons in InitWith and IsSame ignore
    /// milliseconds.
    /// </summary>
    public DateTime RdvDateTime {  get; set;  }
    public Nullable<Int16> RdvDuration {  get; set;  }
    /// <summary>
    /// ConvertEmptyStringToNull = false keeps an empty Title as "" under data-annotation binding.
    /// This matters because the equality checks here treat "" and null as different values.
    /// </summary>
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string Title {  get; set;  }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string Description {  get; set;  }
    public bool IsAllDay {  get; set;  }
    public eRdvState State {  get; set;  }
    public eRdvType Type {  get; set;  }
    public Nullable<Guid> ZoneId {  get; set;  }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string Note {  get; set;  }
    public Nullable<Guid> InvoicedHpExecuteId {  get; set;  }
    public Nullable<eReminderDelay> ReminderDone {  get; set;  }
    public Nullable<eReminderDelay> ReminderDeleted {  get; set;  }
    public Nullable<Guid> InvoicedZoneId {  get; set;  }
    public Nullable<DateTime> RdvGeneratedDateTime {  get; set;  }
    public Nullable<eRdvCareLocationType> CareLocation {  get; set;  }
    #endregion

    #region Navigation properties
    /// <summary>
    /// The [Ignore] members in this region are not stored as columns. They are filled through
    /// NavigationProperties or copied by InitWith when it is asked to include navigation
    /// properties.
    /// </summary>
    [Ignore]
    public HpExecute HpExecute {  get; set;  }
    [Ignore]
    public Patient Patient {  get; set;  }
    /// <summary>
    /// The private setter means the collection instance is replaced only inside this class, by
    /// InitWith, which makes it share _rhs's collection.
    /// </summary>
    [Ignore]
    public ICollection<RdvTreatmentCare> RdvTreatmentCares {  get; private set;  }
    [Ignore]
    public Zone Zone {  get; set;  }
    [Ignore]
    public HpExecute InvoicedHpExecute {  get; set;  }
    [Ignore]
    public Zone InvoicedZone {  get; set;  }
    [Ignore]
    public ICollection<RdvAssociation> RdvAssociations {  get; private set;  }
    [Ignore]
    public ICollection<Ged> Geds {  get; private set;  }
    /// <summary>
    /// Builds a new array on each call, always in this order: RdvTreatmentCares, RdvAssociations,
    /// Geds. It holds the live collections, so changes made through the array's elements affect
    /// this instance.
    /// </summary>
    override protected IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections {
      get {
          return new IEnumerable<IStructuredEntity>[] { this.RdvTreatmentCares, this.RdvAssociations, this.Geds };
      }
    }
    /// <summary>
    /// Each entry bundles three delegates: a setter for the referenced entity (casting to the
    /// concrete type), a getter for it, and a setter for the matching nullable Guid column. This
    /// lets the base class keep each reference and its key column in step without knowing the
    /// property names. The five entries pair HpExecute, Patient, Zone, InvoicedHpExecute and
    /// InvoicedZone with their Id columns.
    /// </summary>
    override protected IEnumerable<NavigationProperty> NavigationProperties {
      get {
          return new NavigationProperty[] { 
            new NavigationProperty(e => this.HpExecute = (HpExecute) e, () => this.HpExecute, id => this.HpExecuteId = id), 
            new NavigationProperty(e => this.Patient = (Patient) e, () => this.Patient, id => this.PatientId = id), 
            new NavigationProperty(e => this.Zone = (Zone) e, () => this.Zone, id => this.ZoneId = id), 
            new NavigationProperty(e => this.InvoicedHpExecute = (HpExecute) e, () => this.InvoicedHpExecute, id => this.InvoicedHpExecuteId = id), 
            new NavigationProperty(e => this.InvoicedZone = (Zone) e, () => this.InvoicedZone, id => this.InvoicedZoneId = id)
          };
        }
    }
    #endregion

    #region Hypermedia attributes
    /// <summary>
    /// Not persisted, and not touched by the copy constructor, InitWith, Merge or IsSame, so it
    /// keeps its default on any copy.
    /// </summary>
    [Ignore]
    public bool IsArchived {  get; set;  }
    #endregion

    /// <summary>
    /// Like IsArchived, this and the two source properties below are neither stored nor copied or
    /// compared by any method here. A value set on one instance does not carry over to copies or
    /// merges.
    /// </summary>
    [Ignore]
    public eRdvCareLocationSource CareLocationSource {  get; set;  }
    [Ignore]
    public eRdvZoneSource ZoneSource {  get; set;  }
    [Ignore]
    public eRdvHpSource HpSource {  get; set;  }

  }
}
