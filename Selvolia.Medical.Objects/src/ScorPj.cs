/*
 * Holds one row of the ScorPj table: Guid keys to a LotScor, a Ged and an FseDre, plus a dossier
 * string, an identifier string with an integer UID, a send state, diagnosis state, cause and
 * description, and a type. The base-class identity members map onto the ScorPj* columns, and
 * SQLite's [Ignore] keeps those redirects and the three navigation objects out of the table
 * mapping. InitWith copies from another instance and reports change, Merge settles a three-way
 * conflict field by field, and IsSame checks equality, all walking the same field list in the same
 * order.
 */
using Selvolia.Data.Entity;
using Selvolia.Medical.SCOR.Objects;
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects {
  /// <summary>Документ подтверждающий диагноз. Документ имеет отношение к такому виду сообщения как Status</summary>
  [Table("ScorPj")]
  public class ScorPj : AlbusAirMobileObject<ScorPj> {
    #region Идентификация

    /// <summary>Идентификатор строки БД</summary>
    [Ignore]
    public override Guid Id {
      // Id reads and writes ScorPjId directly, so the base class and the column share one Guid;
      // the next three overrides map version bytes, modification time and user the same way.
      get { return ScorPjId; }
      set { ScorPjId = value; }
    }
    /// <summary>Версия строки БД</summary>
    [Ignore]
    public override byte[] TimeStampDatas {
      get { return ScorPjTs; }
      set { ScorPjTs = value; }
    }
    /// <summary>Дата-время модификации строки</summary>
    [Ignore]
    public override DateTime TimeStamp {
      get { return ScorPjDt; }
      set { ScorPjDt = value; }
    }
    /// <summary>Идентификатор пользователя модифицировавшего строку</summary>
    [Ignore]
    public override Guid UserStamp {
      get { return ScorPjUs; }
      set { ScorPjUs = value; }
    }
    /// <summary>Тип сущности</summary>
    [Ignore]
    public override eMedicalType MedicalType {
      get { return eMedicalType.ScorPj; }
    }
    /// <summary>Указывает, что объект содержит медицинскую информацию (т.е. его просмотр может осуществляться только по обоснованию)</summary>
    [Ignore]
    public override bool ContainsHealthData {
      // Fixed to false for every instance, whatever diagnosis values it carries.
      get { return false; }
    }
    #endregion
    public ScorPj()
      : base() {
      // Only these two strings start empty; DiagnosisState and DiagnosisDescription start null,
      // and null and empty compare as different in InitWith, Merge and IsSame.
      DossierId = string.Empty;
      IdentifiantScor = string.Empty;
    }

    public ScorPj(ScorPj _rhs)
      : this() {
      // Copies every column value; FseDre, Ged and LotScor are not assigned, so the copy carries
      // only their keys.
      ScorPjId = _rhs.ScorPjId;
      // Version bytes are taken when exactly one side is null or the contents differ, sharing the
      // array reference; with both null or equal content this instance keeps its own array.
      if ((ScorPjTs == null) && (_rhs.ScorPjTs != null) || ScorPjTs != null && _rhs.ScorPjTs == null) {
        ScorPjTs = _rhs.ScorPjTs;
      } else if (_rhs.ScorPjTs != null && ScorPjTs != null && ScorPjTs.SequenceEqual(_rhs.ScorPjTs) == false) {
        ScorPjTs = _rhs.ScorPjTs;
      }
      ScorPjUs = _rhs.ScorPjUs;
      ScorPjDt = _rhs.ScorPjDt;
      LotScorId = _rhs.LotScorId;
      GedId = _rhs.GedId;
      FseDreId = _rhs.FseDreId;
      DossierId = _rhs.DossierId;
      IdentifiantScor = _rhs.IdentifiantScor;
      IdentifiantScorUID = _rhs.IdentifiantScorUID;
      SendState = _rhs.SendState;
      DiagnosisState = _rhs.DiagnosisState;
      DiagnosisCause = _rhs.DiagnosisCause;
      DiagnosisDescription = _rhs.DiagnosisDescription;
      Type = _rhs.Type;
    }

    /// <summary>Метод копирует объект с объекта назначения</summary>
    /// <remarks>Метод не копирует объект в БД</remarks>
    /// <param name="_rhs">Назначения</param>
    /// <param name="_includeNavigationProperties">True если следует загружать значание навигационных свойств</param>
    /// <param name="_includeMedicalProperties">True если следует копировать медицинские свойства объекта</param>
    /// <param name="_includeTimeStampChanges">True если следует разрешить модификации TimeStamp объекта</param>
    protected override bool InitWith(ScorPj _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges) {
      // rv is the base result and is then set to true by each differing field copied below; it
      // never goes back to false.
      Boolean rv = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
      // Identity and audit columns are synchronised only with _includeMedicalProperties; every
      // field from LotScorId onward is compared and copied in any case.
      if (_includeMedicalProperties) {
        if (ScorPjId != _rhs.ScorPjId) {
          ScorPjId = _rhs.ScorPjId;
          rv = true;
        }
        if ((ScorPjTs == null && _rhs.ScorPjTs != null) || ScorPjTs != null && _rhs.ScorPjTs == null) {
          ScorPjTs = _rhs.ScorPjTs;
          // The version change marks the result only with _includeTimeStampChanges; the bytes are
          // copied regardless.
          rv |= _includeTimeStampChanges;
        } else if (_rhs.ScorPjTs != null && ScorPjTs != null && ScorPjTs.SequenceEqual(_rhs.ScorPjTs) == false) {
          ScorPjTs = _rhs.ScorPjTs;
          rv |= _includeTimeStampChanges;
        }
        // An empty Guid in _rhs is never copied over the user, so a source without a user keeps
        // the current one, while IsSame still reports the two as different.
        if (ScorPjUs != _rhs.ScorPjUs && _rhs.ScorPjUs != default(Guid)) {
          ScorPjUs = _rhs.ScorPjUs;
          rv = true;
        }
        {
          // Dropping the Millisecond component makes 12:30:05.100 and 12:30:05.800 both
          // 12:30:05.000, so they count as equal and ScorPjDt keeps its own value; ticks below a
          // millisecond are not removed.
          DateTime lhsTime = ScorPjDt.AddMilliseconds(-ScorPjDt.Millisecond);
          DateTime rhsTime = _rhs.ScorPjDt.AddMilliseconds(-_rhs.ScorPjDt.Millisecond);
          if (lhsTime != rhsTime) {
            ScorPjDt = _rhs.ScorPjDt;
            rv = true;
          }
        }
      }
      if (LotScorId != _rhs.LotScorId) {
        LotScorId = _rhs.LotScorId;
        rv = true;
      }
      if (GedId != _rhs.GedId) {
        GedId = _rhs.GedId;
        rv = true;
      }
      if (FseDreId != _rhs.FseDreId) {
        FseDreId = _rhs.FseDreId;
        rv = true;
      }
      // Strings compare by value with the string != operator, so case matters and null differs
      // from empty: DossierId "" against null copies null and returns true.
      if (DossierId != _rhs.DossierId) {
        DossierId = _rhs.DossierId;
        rv = true;
      }
      if (IdentifiantScor != _rhs.IdentifiantScor) {
        IdentifiantScor = _rhs.IdentifiantScor;
        rv = true;
      }
      if (IdentifiantScorUID != _rhs.IdentifiantScorUID) {
        IdentifiantScorUID = _rhs.IdentifiantScorUID;
        rv = true;
      }
      if (SendState != _rhs.SendState) {
        SendState = _rhs.SendState;
        rv = true;
      }
      if (DiagnosisState != _rhs.DiagnosisState) {
        DiagnosisState = _rhs.DiagnosisState;
        rv = true;
      }
      if (DiagnosisCause != _rhs.DiagnosisCause) {
        DiagnosisCause = _rhs.DiagnosisCause;
        rv = true;
      }
      if (DiagnosisDescription != _rhs.DiagnosisDescription) {
        DiagnosisDescription = _rhs.DiagnosisDescription;
        rv = true;
      }
      if (Type != _rhs.Type) {
        Type = _rhs.Type;
        rv = true;
      }
      // All three navigation references are assigned from _rhs, nulls included, and the result is
      // forced to true without comparing them.
      if (_includeNavigationProperties) {
        rv = true;
        FseDre = _rhs.FseDre;
        Ged = _rhs.Ged;
        LotScor = _rhs.LotScor;
      }
      return rv;
    }
    #region Слияния объектов Merge

    /// <summary>
    /// Three-way merge into this instance: _historycalEntity is the common ancestor, _editedEntity
    /// the local edit and _updatedEntity the other version. Each field takes the edited value only
    /// when the edit changed it and the updated version did not; in every other case, including
    /// both sides changing it, the updated value is taken. Navigation objects are not merged, only
    /// their keys.
    /// </summary>
    protected override void Merge(ScorPj _historycalEntity, ScorPj _updatedEntity, ScorPj _editedEntity) {
      base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
      // Example: ancestor key A, edited B, updated A gives B; updated C instead gives C; edited A
      // gives whatever updated holds.
      if (_historycalEntity.LotScorId != _editedEntity.LotScorId) {
        if (_historycalEntity.LotScorId == _updatedEntity.LotScorId)
          LotScorId = _editedEntity.LotScorId;
        else
          LotScorId = _updatedEntity.LotScorId;
      }
      else
        LotScorId = _updatedEntity.LotScorId;
      if (_historycalEntity.GedId != _editedEntity.GedId) {
        if (_historycalEntity.GedId == _updatedEntity.GedId)
          GedId = _editedEntity.GedId;
        else
          GedId = _updatedEntity.GedId;
      }
      else
        GedId = _updatedEntity.GedId;
      if (_historycalEntity.FseDreId != _editedEntity.FseDreId) {
        if (_historycalEntity.FseDreId == _updatedEntity.FseDreId)
          FseDreId = _editedEntity.FseDreId;
        else
          FseDreId = _updatedEntity.FseDreId;
      }
      else
        FseDreId = _updatedEntity.FseDreId;
      // Null and empty string differ here too: an ancestor "" with an edited null counts as an
      // edit.
      if (_historycalEntity.DossierId != _editedEntity.DossierId) {
        if (_historycalEntity.DossierId == _updatedEntity.DossierId)
          DossierId = _editedEntity.DossierId;
        else
          DossierId = _updatedEntity.DossierId;
      }
      else
        DossierId = _updatedEntity.DossierId;
      if (_historycalEntity.IdentifiantScor != _editedEntity.IdentifiantScor) {
        if (_historycalEntity.IdentifiantScor == _updatedEntity.IdentifiantScor)
          IdentifiantScor = _editedEntity.IdentifiantScor;
        else
          IdentifiantScor = _updatedEntity.IdentifiantScor;
      }
      else
        IdentifiantScor = _updatedEntity.IdentifiantScor;
      if (_historycalEntity.IdentifiantScorUID != _editedEntity.IdentifiantScorUID) {
        if (_historycalEntity.IdentifiantScorUID == _updatedEntity.IdentifiantScorUID)
          IdentifiantScorUID = _editedEntity.IdentifiantScorUID;
        else
          IdentifiantScorUID = _updatedEntity.IdentifiantScorUID;
      }
      else
        IdentifiantScorUID = _updatedEntity.IdentifiantScorUID;
      if (_historycalEntity.SendState != _editedEntity.SendState) {
        if (_historycalEntity.SendState == _updatedEntity.SendState)
          SendState = _editedEntity.SendState;
        else
          SendState = _updatedEntity.SendState;
      }
      else
        SendState = _updatedEntity.SendState;
      if (_historycalEntity.DiagnosisState != _editedEntity.DiagnosisState) {
        if (_historycalEntity.DiagnosisState == _updatedEntity.DiagnosisState)
          DiagnosisState = _editedEntity.DiagnosisState;
        else
          DiagnosisState = _updatedEntity.DiagnosisState;
      }
      else
        DiagnosisState = _updatedEntity.DiagnosisState;
      if (_historycalEntity.DiagnosisCause != _editedEntity.DiagnosisCause) {
        if (_historycalEntity.DiagnosisCause == _updatedEntity.DiagnosisCause)
          DiagnosisCause = _editedEntity.DiagnosisCause;
        else
          DiagnosisCause = _updatedEntity.DiagnosisCause;
      }
      else
        DiagnosisCause = _updatedEntity.DiagnosisCause;
      if (_historycalEntity.DiagnosisDescription != _editedEntity.DiagnosisDescription) {
        if (_historycalEntity.DiagnosisDescription == _updatedEntity.DiagnosisDescription)
          DiagnosisDescription = _editedEntity.DiagnosisDescription;
        else
          DiagnosisDescription = _updatedEntity.DiagnosisDescription;
      }
      else
        DiagnosisDescription = _updatedEntity.DiagnosisDescription;
      if (_historycalEntity.Type != _editedEntity.Type) {
        if (_historycalEntity.Type == _updatedEntity.Type)
          Type = _editedEntity.Type;
        else
          Type = _updatedEntity.Type;
      }
      else
        Type = _updatedEntity.Type;
    }
    #endregion
    #region Проверка эквивалентности объектов

    /// <summary>Сравнивает объект с объектом назначения без инициализации свойства</summary>
    public override bool IsSame(ScorPj _rhs, bool _includeMedicalProperties) {
      // Checks follow InitWith's order and rules, except that the user Guids must match exactly,
      // empty or not; the first difference returns false, and navigation objects are never
      // compared.
      if (base.IsSame(_rhs, _includeMedicalProperties) == false)
        return false;
      if (_includeMedicalProperties) {
        if (ScorPjId != _rhs.ScorPjId)
          return false;
        // A mismatch when one array is null and the other is not, or when both exist with
        // different bytes; two nulls are equal.
        if (ScorPjTs == null && _rhs.ScorPjTs != null || ScorPjTs != null && _rhs.ScorPjTs == null
          || ScorPjTs != null && _rhs.ScorPjTs != null && ScorPjTs.SequenceEqual(_rhs.ScorPjTs) == false)
          return false;
        if (ScorPjUs != _rhs.ScorPjUs)
          return false;
        // Same millisecond trimming as InitWith, so both agree on which times count as unchanged.
        if (ScorPjDt.AddMilliseconds(-ScorPjDt.Millisecond) != _rhs.ScorPjDt.AddMilliseconds(-_rhs.ScorPjDt.Millisecond))
          return false;
      }
      if (LotScorId != _rhs.LotScorId)
        return false;
      if (GedId != _rhs.GedId)
        return false;
      if (FseDreId != _rhs.FseDreId)
        return false;
      if (DossierId != _rhs.DossierId)
        return false;
      if (IdentifiantScor != _rhs.IdentifiantScor)
        return false;
      if (IdentifiantScorUID != _rhs.IdentifiantScorUID)
        return false;
      if (SendState != _rhs.SendState)
        return false;
      if (DiagnosisState != _rhs.DiagnosisState)
        return false;
      if (DiagnosisCause != _rhs.DiagnosisCause)
        return false;
      if (DiagnosisDescription != _rhs.DiagnosisDescription)
        return false;
      if (Type != _rhs.Type)
        return false;
      return true;
    }
    #endregion
    #region Свойства TABLE ScorPj

    /// <summary>Идентификатор строки БД</summary>
    public Guid ScorPjId {
      get;
      set;
    }
    /// <summary>Версия строки БД</summary>
    public byte[] ScorPjTs {
      get;
      set;
    }
    /// <summary>Идентификатор пользователя модифицировавшего строку</summary>
    public Guid ScorPjUs {
      get;
      set;
    }
    /// <summary>MetaData:Instant (rw): instant</summary>
    public DateTime ScorPjDt {
      get;
      set;
    }
    /// <summary>Ссылка на загрузку</summary>
    public Guid LotScorId {
      get;
      set;
    }
    /// <summary>Внешний ключ для связи с объктом Ged</summary>
    public Guid GedId {
      get;
      set;
    }
    /// <summary>Id объекта FseDre входящего в состав</summary>
    public Guid FseDreId {
      get;
      set;
    }
    /// <summary>Связь с Dossier</summary>
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string DossierId {
      get;
      set;
    }
    /// <summary>Идентивикатор передваемого файла</summary>
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string IdentifiantScor {
      get;
      set;
    }
    /// <summary>SCOR UID соотвествующий документу (loads/payloads/documents/@UID)</summary>
    public int IdentifiantScorUID {
      get;
      set;
    }
    /// <summary>Состояние выполнения метода документа</summary>
    public eSendState SendState {
      get;
      set;
    }
    /// <summary>Состояние регистрации диагноза</summary>
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string DiagnosisState {
      get;
      set;
    }
    /// <summary>Причина проведенного диагностического обследования</summary>
    public eDocumentDiagnosisCause DiagnosisCause {
      get;
      set;
    }
    /// <summary>Краткое описание измерения</summary>
    [DisplayFormat(ConvertEmptyStringToNull = false)]
    public string DiagnosisDescription {
      get;
      set;
    }
    /// <summary>Тип документа</summary>
    public eScorPjType Type {
      get;
      set;
    }
    #endregion
    #region Свойства NAVIGATION

    /// <summary>Выполнение медицинской услуги или выбранного назначения в выполнении стандарта</summary>
    [Ignore]
    public FseDre FseDre {
      get;
      set;
    }
    /// <summary>Файл проекции с признаком копии</summary>
    [Ignore]
    public Ged Ged {
      get;
      set;
    }
    /// <summary>Отправленный загрузочный файл</summary>
    [Ignore]
    public LotScor LotScor {
      get;
      set;
    }
    #endregion
    #region Перегружаемые методы общего назначения

    /// <summary>Коллекция содержащая коллекции навигационных свойств</summary>
    override protected IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections {
      // No child collections; each link is a single object listed in NavigationProperties.
      get { return new IEnumerable<IStructuredEntity>[] { }; }
    }
    /// <summary>Список навигационных свойств объекта</summary>
    override protected IEnumerable<NavigationProperty> NavigationProperties {
      get {
        // A new array on each read, in the order FseDre, Ged, LotScor. Each entry holds a setter
        // that casts the entity to the expected type (throwing on any other type), a getter, and a
        // setter for the matching key column.
        return new NavigationProperty[] {
          new NavigationProperty(entity => FseDre = (FseDre)entity, () => FseDre, id => FseDreId = id),
          new NavigationProperty(entity => Ged = (Ged)entity, () => Ged, id => GedId = id),
          new NavigationProperty(entity => LotScor = (LotScor)entity, () => LotScor, id => LotScorId = id)
        };
      }
    }
    #endregion
  }
}
