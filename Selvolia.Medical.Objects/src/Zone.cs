/*
 * Maps a row of the SQLite Zone table and adapts it to a shared entity base class. The Id,
 * TimeStampDatas, UserStamp and TimeStamp overrides only read and write the ZoneId, ZoneTs, ZoneUs
 * and ZoneDt columns, so each value is stored once. The copy constructor, InitWith, Merge and
 * IsSame all work on the Name, PriorityLevel and Initials columns. InitWith and IsSame also handle
 * the id and stamp columns, but only when medical properties are included. Navigation collections
 * are not stored: they start empty, are replaced by reference in InitWith and reach the base class
 * through NavigationCollections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
  [TableAttribute("Zone")]
  public class Zone : AlbusAirMobileObject<Zone>
  {
    #region StructuredEntity

    /// <summary>
    /// Alias of ZoneId; Ignore keeps the SQLite mapping from storing it as a second column.
    /// </summary>
    [Ignore]
    public override System.Guid Id
    {
      get
      {
        return ZoneId;
      }
      set
      {
        ZoneId = value;
      }
    }

    /// <summary>
    /// Alias of the ZoneTs bytes; the getter hands back the same array instance, not a copy.
    /// </summary>
    [Ignore]
    public override byte[] TimeStampDatas
    {
      get
      {
        return ZoneTs;
      }
      set
      {
        ZoneTs = value;
      }
    }

    [Ignore]
    public override System.Guid UserStamp
    {
      get
      {
        return ZoneUs;
      }
      set
      {
        ZoneUs = value;
      }
    }

    [Ignore]
    public override System.DateTime TimeStamp
    {
      get
      {
        return ZoneDt;
      }
      set
      {
        ZoneDt = value;
      }
    }

    #endregion StructuredEntity

    #region MedicalObject

    [Ignore]
    public override eMedicalType MedicalType
    {
      get
      {
        return eMedicalType.Zone;
      }
    }

    [Ignore]
    public override bool ContainsHealthData { get { return false; } }

    #endregion MedicalObject

    #region Interface

    /// <summary>
    /// Initiales de la ville.
    /// </summary>
    /// <param name="ignoreExistingInitials"></param>
    /// <returns></returns>
    public string GetInitialsOrDefault(bool ignoreExistingInitials = false)
    {
      // Stored initials win unless the caller asks for them to be recomputed. An empty Name then
      // yields "" rather than failing on Substring.
      if (!string.IsNullOrEmpty(Initials) && !ignoreExistingInitials)
        return Initials;
      else if (string.IsNullOrEmpty(Name))
        return "";
      else
      {
        // Splitting on single spaces and dropping empty entries stops repeated spaces from
        // creating empty words, e.g. "Saint  Denis" gives ["Saint","Denis"].
        var words = Name.Split(new[] { " " }, StringSplitOptions.None).Where(s => !string.IsNullOrEmpty(s)).ToArray();

        if (words.Length > 1)
        {
          // With two or more words, the first letters of the first two are used, so "Saint  Denis"
          // gives "SD" and "le puy en velay" gives "LP".
          return (words[0].Substring(0, 1) + words[1].Substring(0, 1)).ToUpper();
        }
        else
        {
          // With one word, up to its first two characters are used, so "Nice" gives "NI" and "Y"
          // gives "Y". A name made only of spaces has no words and also lands here.
          return Name.Substring(0, System.Math.Min(2, Name.Length)).ToUpper();
        }
      }
    }

    #endregion Interface


    #region Constructeur

    /// <summary>
    /// Name starts as "" and every navigation collection as an empty HashSet, so none is null on a
    /// new entity.
    /// </summary>
    public Zone()
    {
      Name = "";
      Localities = new HashSet<Locality>();
      Patients = new HashSet<Patient>();
      Plannings = new HashSet<Planning>();
      Rdvs = new HashSet<Rdv>();
      Treatments = new HashSet<Treatment>();
      InvoicedRdvs = new HashSet<Rdv>();
    }

	/// <summary>
    /// Créer un Zone à partir d'un Zone.
    /// </summary>
    /// <param name="_rhs"></param>
    public Zone(Zone _rhs)
		 : this()
    {
      // Champs principaux

      ZoneId = _rhs.ZoneId;
      // ZoneTs is still null after this(), so the first branch copies whenever the source has a
      // stamp, and the array reference is shared with the source. Navigation collections are not
      // copied and stay the empty sets from this().
      if (ZoneTs == null && _rhs.ZoneTs != null || ZoneTs != null && _rhs.ZoneTs == null)
      {
        ZoneTs = _rhs.ZoneTs;
      }
      else if (_rhs.ZoneTs != null && ZoneTs != null && !Enumerable.SequenceEqual(ZoneTs, _rhs.ZoneTs))
        ZoneTs = _rhs.ZoneTs;
      ZoneUs = _rhs.ZoneUs;
      ZoneDt = _rhs.ZoneDt;
      Name = _rhs.Name;
      PriorityLevel = _rhs.PriorityLevel;
      Initials = _rhs.Initials;
    }

    /// <summary>
    /// Copies fields from _rhs and returns true if any of them differed. ZoneTs is copied whenever
    /// it differs, but that change counts in the result only when _includeTimeStampChanges is set.
    /// </summary>
    protected override bool InitWith(Zone _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
    {
      bool rResult = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
      if (_includeMedicalProperties)
      {
        if (ZoneId != _rhs.ZoneId)
        {
          ZoneId = _rhs.ZoneId;
          rResult = true;
        }
        if (ZoneTs == null && _rhs.ZoneTs != null || ZoneTs != null && _rhs.ZoneTs == null)
        {
          ZoneTs = _rhs.ZoneTs;
          rResult |= _includeTimeStampChanges;
        }
        else if (_rhs.ZoneTs != null && ZoneTs != null && !Enumerable.SequenceEqual(ZoneTs, _rhs.ZoneTs))
        {
          ZoneTs = _rhs.ZoneTs;
          rResult |= _includeTimeStampChanges;
        }
        // An empty user stamp on the source never overwrites the current one.
        if (ZoneUs != _rhs.ZoneUs && _rhs.ZoneUs != System.Guid.Empty)
        {
          ZoneUs = _rhs.ZoneUs;
          rResult = true;
        }
        // The whole-millisecond part is removed before comparing, so 10:00:00.250 and 10:00:00.900
        // both become 10:00:00.000 and ZoneDt is left as it is.
        if (ZoneDt.AddMilliseconds(-ZoneDt.Millisecond) !=  _rhs.ZoneDt.AddMilliseconds(-_rhs.ZoneDt.Millisecond))
        {
          ZoneDt = _rhs.ZoneDt;
          rResult = true;
        }
      }
      if (Name != _rhs.Name)
      {
        Name = _rhs.Name;
        rResult = true;
      }
      // Casting to int? compares the nullable values, so null equals null but differs from 0.
      if ((int?)PriorityLevel != (int?)_rhs.PriorityLevel)
      {
        PriorityLevel = _rhs.PriorityLevel;
        rResult = true;
      }
      if (Initials != _rhs.Initials)
      {
        Initials = _rhs.Initials;
        rResult = true;
      }

      // The collections are replaced by reference with those of _rhs, and the result is true even
      // if they were already the same.
      if (_includeNavigationProperties)
      {
        rResult = true;

        // Champs de navigation
        Localities = _rhs.Localities;
        Patients = _rhs.Patients;
        Plannings = _rhs.Plannings;
        Rdvs = _rhs.Rdvs;
        Treatments = _rhs.Treatments;
        InvoicedRdvs = _rhs.InvoicedRdvs;
      }
      return rResult;
    }

    /// <summary>
    /// Three-way merge for each field: if the edited value differs from the historical one and the
    /// updated value still equals it, the edit is kept; otherwise the updated value is taken.
    /// Example: historical "A", edited "B", updated "A" gives "B"; with updated "C" the result is
    /// "C", so the updated entity wins a conflict.
    /// </summary>
    protected override void Merge(Zone _historycalEntity, Zone _updatedEntity, Zone _editedEntity)
    {
      base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
      if (_historycalEntity.Name != _editedEntity.Name)
      {
        if (_historycalEntity.Name == _updatedEntity.Name)
          Name = _editedEntity.Name;
        else
          Name = _updatedEntity.Name;
      }
      else
        Name = _updatedEntity.Name;
      if ((int?)_historycalEntity.PriorityLevel != (int?)_editedEntity.PriorityLevel)
      {
        if ((int?)_historycalEntity.PriorityLevel == (int?)_updatedEntity.PriorityLevel)
          PriorityLevel = _editedEntity.PriorityLevel;
        else
          PriorityLevel = _updatedEntity.PriorityLevel;
      }
      else
        PriorityLevel = _updatedEntity.PriorityLevel;
      if (_historycalEntity.Initials != _editedEntity.Initials)
      {
        if (_historycalEntity.Initials == _updatedEntity.Initials)
          Initials = _editedEntity.Initials;
        else
          Initials = _updatedEntity.Initials;
      }
      else
        Initials = _updatedEntity.Initials;
    }

    /// <summary>
    /// Uses the same comparisons as InitWith, including the millisecond truncation of ZoneDt.
    /// Unlike InitWith, an empty ZoneUs on either side counts as a difference.
    /// </summary>
    public override bool IsSame(Zone _rhs, bool _includeMedicalProperties)
    {
      if (!base.IsSame(_rhs, _includeMedicalProperties))
        return false;
      if (_includeMedicalProperties)
      {
        if (ZoneId != _rhs.ZoneId)
          return false;
        if ((ZoneTs == null && _rhs.ZoneTs != null) || (ZoneTs != null && _rhs.ZoneTs == null) || (ZoneTs != null && _rhs.ZoneTs != null && !Enumerable.SequenceEqual(ZoneTs, _rhs.ZoneTs)))
          return false;
        if (ZoneUs != _rhs.ZoneUs)
          return false;
        if (ZoneDt.AddMilliseconds(-ZoneDt.Millisecond) != _rhs.ZoneDt.AddMilliseconds(-_rhs.ZoneDt.Millisecond))
          return false;
      }
      if (Name != _rhs.Name)
        return false;
      if ((int?)PriorityLevel != (int?)_rhs.PriorityLevel)
        return false;
      if (Initials != _rhs.Initials)
        return false;
      return true;
    }
    #endregion Constructeur

    #region Table

    public System.Guid ZoneId { get; set; }
    public byte[] ZoneTs { get; set; }
    public System.Guid ZoneUs { get; set; }
    public System.DateTime ZoneDt { get; set; }
    /// <summary>
    /// ConvertEmptyStringToNull off tells data-annotation binding to keep an empty Name as ""
    /// instead of turning it into null.
    /// </summary>
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string Name { get; set; }
    public short? PriorityLevel { get; set; }
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string Initials { get; set; }

    #endregion Table

    #region Navigation

    /// <summary>
    /// Ignored by the SQLite mapping. The setter is private, so only the constructor and InitWith
    /// can swap the collection.
    /// </summary>
    [Ignore]
    public ICollection<Locality> Localities { get; private set; }
    [Ignore]
    public ICollection<Patient> Patients { get; private set; }
    [Ignore]
    public ICollection<Planning> Plannings { get; private set; }
    [Ignore]
    public ICollection<Rdv> Rdvs { get; private set; }
    [Ignore]
    public ICollection<Treatment> Treatments { get; private set; }
    [Ignore]
    public ICollection<Rdv> InvoicedRdvs { get; private set; }

    /// <summary>
    /// A new array is built on each read, in a fixed order, covering all six collections. Rdvs and
    /// InvoicedRdvs are separate sets of the same element type.
    /// </summary>
    protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new IEnumerable<IStructuredEntity>[] { Localities, Patients, Plannings, Rdvs, Treatments, InvoicedRdvs }; } }

    protected override IEnumerable<NavigationProperty> NavigationProperties { get { return new NavigationProperty[] { }; } }

    #endregion Navigation
  }
}
