/*
 * Holds one row of the Replacement table: a start date, an optional end date and the HpExecuteId
 * key of the HpExecute it belongs to. The base-class identity members are redirected onto the
 * Replacement* columns, and SQLite's [Ignore] keeps those redirects and the HpExecute object out
 * of the table mapping. InitWith pulls values from another instance and reports whether anything
 * changed, Merge resolves a three-way edit conflict into this instance, and IsSame tests equality
 * with the same millisecond-trimmed date comparisons. NavigationProperties gives the base class a
 * setter, a getter and a key setter for the HpExecute link.
 */
using Selvolia.Data.Entity;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Medical.Objects {
  /// <summary>Объект "Временное перемещения пациента" (ВП)</summary>
  [Table("Replacement")]
  public class Replacement : AlbusAirMobileObject<Replacement> {
    #region Идентификация

    /// <summary>Идентификатор строки БД</summary>
    [Ignore]
    public override Guid Id {
      // Id is stored through ReplacementId, so the base class and the table column read and write
      // the same Guid; the next three overrides map the version bytes, modification time and user
      // the same way.
      get { return ReplacementId; }
      set { ReplacementId = value; }
    }
    /// <summary>Версия строки БД</summary>
    [Ignore]
    public override byte[] TimeStampDatas {
      get { return ReplacementTs; }
      set { ReplacementTs = value; }
    }
    /// <summary>Дата-время модификации строки</summary>
    [Ignore]
    public override DateTime TimeStamp {
      get { return ReplacementDt; }
      set { ReplacementDt = value; }
    }
    /// <summary>Идентификатор пользователя модифицировавшего строку</summary>
    [Ignore]
    public override Guid UserStamp {
      get { return ReplacementUs; }
      set { ReplacementUs = value; }
    }
    /// <summary>Тип сущности</summary>
    [Ignore]
    public override eMedicalType MedicalType {
      get { return eMedicalType.Replacement; }
    }
    /// <summary>Указывает, что объект содержит медицинскую информацию (т.е. его просмотр может осуществляться только по обоснованию)</summary>
    [Ignore]
    public override bool ContainsHealthData {
      get { return false; }
    }
    #endregion

    public Replacement()
      : base() {
      // New instances start with 31 December 1899 rather than DateTime.MinValue, so an unset
      // StartDate reads as that date; EndDate stays null.
      StartDate = new DateTime(1899, 12, 31);
    }

    public Replacement(Replacement _rhs)
      : this() {
      // Copies every column value, but HpExecute is not assigned here, so the copy carries only
      // the key.
      ReplacementId = _rhs.ReplacementId;
      // The version bytes are taken when exactly one side is null, or when both exist with
      // different content; the array reference is shared, not cloned. With both null or equal
      // content, this instance keeps its own array.
      if ((ReplacementTs == null) && (_rhs.ReplacementTs != null) || ReplacementTs != null && _rhs.ReplacementTs == null) {
        ReplacementTs = _rhs.ReplacementTs;
      } else if (_rhs.ReplacementTs != null && ReplacementTs != null && ReplacementTs.SequenceEqual(_rhs.ReplacementTs) == false) {
        ReplacementTs = _rhs.ReplacementTs;
      }
      ReplacementUs = _rhs.ReplacementUs;
      ReplacementDt = _rhs.ReplacementDt;
      StartDate = _rhs.StartDate;
      EndDate = _rhs.EndDate;
      HpExecuteId = _rhs.HpExecuteId;
    }

    /// <summary>Метод копирует объект с объекта назначения</summary>
    /// <remarks>Метод не копирует объект в БД</remarks>
    /// <param name="_rhs">Назначения</param>
    /// <param name="_includeNavigationProperties">True если следует загружать значание навигационных свойств</param>
    /// <param name="_includeMedicalProperties">True если следует копировать медицинские свойства объекта</param>
    /// <param name="_includeTimeStampChanges">True если следует разрешить модификации TimeStamp объекта</param>
    protected override bool InitWith(Replacement _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties,
      bool _includeTimeStampChanges) {
      // rv starts from the base result and below only ever turns true: when a differing value is
      // taken from _rhs, or unconditionally with _includeNavigationProperties.
      Boolean rv = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
      if (_includeMedicalProperties) {
        // Identity and audit columns are synchronised only with _includeMedicalProperties; the
        // dates and HpExecuteId further down are compared in any case.
        if (ReplacementId != _rhs.ReplacementId) {
          ReplacementId = _rhs.ReplacementId;
          rv = true;
        }
        if ((ReplacementTs == null && _rhs.ReplacementTs != null) || ReplacementTs != null && _rhs.ReplacementTs == null) {
          ReplacementTs = _rhs.ReplacementTs;
          // A version change marks the result only when _includeTimeStampChanges is true, though
          // the bytes are copied either way.
          rv |= _includeTimeStampChanges;
        } else if (_rhs.ReplacementTs != null && ReplacementTs != null && ReplacementTs.SequenceEqual(_rhs.ReplacementTs) == false) {
          ReplacementTs = _rhs.ReplacementTs;
          rv |= _includeTimeStampChanges;
        }
        // An empty Guid in _rhs never overwrites the user, yet IsSame compares the two users
        // exactly, empty or not.
        if (ReplacementUs != _rhs.ReplacementUs && _rhs.ReplacementUs != default(Guid)) {
          ReplacementUs = _rhs.ReplacementUs;
          rv = true;
        }
        {
          // Subtracting the Millisecond component makes 10:00:00.250 and 10:00:00.900 both
          // 10:00:00.000, so they count as equal and this instance keeps its own value. Ticks
          // finer than a millisecond are not removed and still count.
          DateTime lhsTime = ReplacementDt.AddMilliseconds(-ReplacementDt.Millisecond);
          DateTime rhsTime = _rhs.ReplacementDt.AddMilliseconds(-_rhs.ReplacementDt.Millisecond);
          if (lhsTime != rhsTime) {
            ReplacementDt = _rhs.ReplacementDt;
            rv = true;
          }
        }
      }
      {
        DateTime lhsTime = StartDate.AddMilliseconds(-StartDate.Millisecond);
        DateTime rhsTime = _rhs.StartDate.AddMilliseconds(-_rhs.StartDate.Millisecond);
        if (lhsTime != rhsTime) {
          StartDate = _rhs.StartDate;
          rv = true;
        }
      }
      {
        // Null equals null; null against a date, or two dates differing beyond milliseconds,
        // counts as a change and copies _rhs.EndDate.
        DateTime? lhsTime = EndDate.HasValue ? EndDate.Value.AddMilliseconds(-EndDate.Value.Millisecond) : default(DateTime?);
        DateTime? rhsTime = _rhs.EndDate.HasValue ? _rhs.EndDate.Value.AddMilliseconds(-_rhs.EndDate.Value.Millisecond) : default(DateTime?);
        if (lhsTime != rhsTime) {
          EndDate = _rhs.EndDate;
          rv = true;
        }
      }
      if (HpExecuteId != _rhs.HpExecuteId) {
        HpExecuteId = _rhs.HpExecuteId;
        rv = true;
      }

      // The HpExecute reference is assigned even when null, and the result is forced to true
      // without comparing the old and new objects.
      if (_includeNavigationProperties) {
        rv = true;
        HpExecute = _rhs.HpExecute;
      }
      return rv;
    }
    #region Слияния объектов Merge

    /// <summary>
    /// Three-way merge into this instance: _historycalEntity is the common ancestor, _editedEntity
    /// the local edit, _updatedEntity the other version. A field takes the edited value only when
    /// the edit changed it and the updated version did not; otherwise the updated value wins, even
    /// when both changed. Example: ancestor StartDate 09:00, edited 10:00, updated 09:00 gives
    /// 10:00; updated 11:00 gives 11:00. Dates here compare exactly, milliseconds included.
    /// </summary>
    protected override void Merge(Replacement _historycalEntity, Replacement _updatedEntity, Replacement _editedEntity) {
      base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
      if (_historycalEntity.StartDate != _editedEntity.StartDate) {
        if (_historycalEntity.StartDate == _updatedEntity.StartDate)
          StartDate = _editedEntity.StartDate;
        else
          StartDate = _updatedEntity.StartDate;
      }
      else
        StartDate = _updatedEntity.StartDate;
      if (_historycalEntity.EndDate != _editedEntity.EndDate) {
        if (_historycalEntity.EndDate == _updatedEntity.EndDate)
          EndDate = _editedEntity.EndDate;
        else
          EndDate = _updatedEntity.EndDate;
      }
      else
        EndDate = _updatedEntity.EndDate;
      if (_historycalEntity.HpExecuteId != _editedEntity.HpExecuteId) {
        if (_historycalEntity.HpExecuteId == _updatedEntity.HpExecuteId)
          HpExecuteId = _editedEntity.HpExecuteId;
        else
          HpExecuteId = _updatedEntity.HpExecuteId;
      }
      else
        HpExecuteId = _updatedEntity.HpExecuteId;
    }
    #endregion
    #region Проверка эквивалентности объектов

    /// <summary>Сравнивает объект с объектом назначения без инициализации свойства</summary>
    public override bool IsSame(Replacement _rhs, bool _includeMedicalProperties) {
      // Follows InitWith: audit columns are checked only with _includeMedicalProperties, dates
      // after trimming milliseconds, and HpExecute itself is never compared, only HpExecuteId.
      if (base.IsSame(_rhs, _includeMedicalProperties) == false)
        return false;
      if (_includeMedicalProperties) {
        if (ReplacementId != _rhs.ReplacementId)
          return false;
        if (ReplacementTs == null && _rhs.ReplacementTs != null || ReplacementTs != null && _rhs.ReplacementTs == null
          || ReplacementTs != null && _rhs.ReplacementTs != null && ReplacementTs.SequenceEqual(_rhs.ReplacementTs) == false)
          return false;
        if (ReplacementUs != _rhs.ReplacementUs)
          return false;
        if (ReplacementDt.AddMilliseconds(-ReplacementDt.Millisecond) != _rhs.ReplacementDt.AddMilliseconds(-_rhs.ReplacementDt.Millisecond))
          return false;
      }
      if (StartDate.AddMilliseconds(-StartDate.Millisecond) != _rhs.StartDate.AddMilliseconds(-_rhs.StartDate.Millisecond))
        return false;
      if ((EndDate.HasValue ? EndDate.Value.AddMilliseconds(-EndDate.Value.Millisecond) : default(DateTime?)) != (_rhs.EndDate.HasValue ? _rhs.EndDate.Value.AddMilliseconds(-_rhs.EndDate.Value.Millisecond) : default(DateTime?)))
        return false;
      if (HpExecuteId != _rhs.HpExecuteId)
        return false;
      return true;
    }
    #endregion
    #region Свойства TABLE Replacement

    /// <summary>Идентификатор строки БД</summary>
    public Guid ReplacementId {
      get;
      set;
    }
    /// <summary>Версия строки БД</summary>
    public byte[] ReplacementTs {
      get;
      set;
    }
    /// <summary>Идентификатор пользователя модифицировавшего строку</summary>
    public Guid ReplacementUs {
      get;
      set;
    }
    /// <summary>MetaData:Instant (rw): instant</summary>
    public DateTime ReplacementDt {
      get;
      set;
    }
    /// <summary>Дата-время начала преремещения/информирования</summary>
    public DateTime StartDate {
      get;
      set;
    }
    /// <summary>Дата-время окончания перемещения</summary>
    public DateTime? EndDate {
      get;
      set;
    }
    /// <summary>Внешний ключ для связи с выполеннием стационарного пребывания</summary>
    public Guid HpExecuteId {
      get;
      set;
    }
    #endregion
    #region Свойства NAVIGATION

    /// <summary>Выполнение направления на (к) госпитализацию с точкой выбора</summary>
    [Ignore]
    public HpExecute HpExecute {
      get;
      set;
    }
    #endregion
    #region Перегружаемые методы общего назначения

    /// <summary>Коллекция содержащая коллекции навигационных свойств
    /// Напимер в HpExecute коллекции {(status,decision,checkup,appointment,diagnosis)}</summary>
    override protected IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections {
      get { return new IEnumerable<IStructuredEntity>[] {}; }
    }
    /// <summary>Список навигационных свойств объекта</summary>
    override protected IEnumerable<NavigationProperty> NavigationProperties {
      get {
        // A new array is built on each read. Its one entry sets the HpExecute object (the cast
        // throws for any other entity type), reads it back, and sets HpExecuteId.
        return new NavigationProperty[] {
          new NavigationProperty(entity => HpExecute = (HpExecute)entity, () => HpExecute, id => HpExecuteId = id)
        };
      }
    }
    #endregion
  }
}
