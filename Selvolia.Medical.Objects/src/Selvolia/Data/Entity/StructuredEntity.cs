using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Selvolia.Data.Entity
{
    /// <summary>
    /// Base of the synchronised entities. It handles the identity and stamps (which each entity
    /// aliases to its own columns) and the [EFChangeProperty(true)] columns; each entity adds its
    /// own columns in its overrides of InitWith, Merge and IsSame.
    /// </summary>
    public abstract class StructuredEntity<T> : IStructuredEntity where T : StructuredEntity<T>
    {
        #region Fields

        private static readonly PropertyInfo[] changeProperties = typeof(T).GetRuntimeProperties()
            .Where(p => p.GetCustomAttribute<EFChangePropertyAttribute>()?.IsChangeProperty == true)
            .ToArray();

        private readonly Dictionary<string, Func<object>> serialisations = new Dictionary<string, Func<object>>();

        #endregion

        #region Properties

        public abstract Guid Id { get; set; }

        public abstract byte[] TimeStampDatas { get; set; }

        public abstract Guid UserStamp { get; set; }

        public abstract DateTime TimeStamp { get; set; }

        #endregion

        #region Navigation

        /// <summary>The child collections (a null collection is allowed).</summary>
        protected abstract IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get; }

        /// <summary>The single-valued navigations with their foreign keys.</summary>
        protected abstract IEnumerable<NavigationProperty> NavigationProperties { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Copies _rhs into this entity and returns whether anything changed. The identity and
        /// stamps are taken only with _includeMedicalProperties: an empty user stamp never
        /// overwrites, a time stamp change counts only with _includeTimeStampChanges and the date
        /// is compared without its milliseconds. Asking for the navigation properties always
        /// reports a change.
        /// </summary>
        protected virtual bool InitWith(T _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool changed = InitWithPartial(_rhs);
            if (_includeMedicalProperties)
            {
                if (Id != _rhs.Id)
                {
                    Id = _rhs.Id;
                    changed = true;
                }
                if (!SameBytes(TimeStampDatas, _rhs.TimeStampDatas))
                {
                    TimeStampDatas = _rhs.TimeStampDatas;
                    changed |= _includeTimeStampChanges;
                }
                if (UserStamp != _rhs.UserStamp && _rhs.UserStamp != Guid.Empty)
                {
                    UserStamp = _rhs.UserStamp;
                    changed = true;
                }
                if (WithoutMilliseconds(TimeStamp) != WithoutMilliseconds(_rhs.TimeStamp))
                {
                    TimeStamp = _rhs.TimeStamp;
                    changed = true;
                }
            }
            return changed || _includeNavigationProperties;
        }

        /// <summary>Copies the [EFChangeProperty(true)] columns and returns whether one differed.</summary>
        protected virtual bool InitWithPartial(T _rhs)
        {
            bool changed = false;
            foreach (PropertyInfo property in changeProperties)
            {
                object value = property.GetValue(_rhs);
                if (!Equals(property.GetValue(this), value))
                {
                    property.SetValue(this, value);
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// Three-way merge of the identity, the stamps and the [EFChangeProperty(true)] columns:
        /// the edited value wins only when the updated one still equals the historical one.
        /// </summary>
        protected virtual void Merge(T _historycalEntity, T _updatedEntity, T _editedEntity)
        {
            Id = MergeValue(_historycalEntity.Id, _updatedEntity.Id, _editedEntity.Id);
            if (!SameBytes(_historycalEntity.TimeStampDatas, _editedEntity.TimeStampDatas)
                && SameBytes(_historycalEntity.TimeStampDatas, _updatedEntity.TimeStampDatas))
                TimeStampDatas = _editedEntity.TimeStampDatas;
            else
                TimeStampDatas = _updatedEntity.TimeStampDatas;
            UserStamp = MergeValue(_historycalEntity.UserStamp, _updatedEntity.UserStamp, _editedEntity.UserStamp);
            TimeStamp = MergeValue(_historycalEntity.TimeStamp, _updatedEntity.TimeStamp, _editedEntity.TimeStamp);
            foreach (PropertyInfo property in changeProperties)
                property.SetValue(this, MergeValue(property.GetValue(_historycalEntity), property.GetValue(_updatedEntity), property.GetValue(_editedEntity)));
        }

        /// <summary>
        /// Compares the [EFChangeProperty(true)] columns and, with _includeMedicalProperties, the
        /// identity and stamps (the date without its milliseconds).
        /// </summary>
        public virtual bool IsSame(T _rhs, bool _includeMedicalProperties)
        {
            if (_includeMedicalProperties
                && (Id != _rhs.Id
                    || !SameBytes(TimeStampDatas, _rhs.TimeStampDatas)
                    || UserStamp != _rhs.UserStamp
                    || WithoutMilliseconds(TimeStamp) != WithoutMilliseconds(_rhs.TimeStamp)))
                return false;
            return changeProperties.All(p => Equals(p.GetValue(this), p.GetValue(_rhs)));
        }

        /// <summary>The key that identifies the record; the identity unless an entity builds its own.</summary>
        public virtual string GetCompositeKey()
        {
            return Id.ToString();
        }

        /// <summary>Registers a named value computed on demand for serialisation.</summary>
        protected void AddSerialisation(string _name, Func<object> _getValue)
        {
            serialisations[_name] = _getValue;
        }

        protected static IEnumerable<IStructuredEntity> CollectionAsStructuredEntity<TE>(IEnumerable<TE> _collection) where TE : IStructuredEntity
        {
            return _collection?.Cast<IStructuredEntity>();
        }

        private static TValue MergeValue<TValue>(TValue _historycalValue, TValue _updatedValue, TValue _editedValue)
        {
            return !Equals(_historycalValue, _editedValue) && Equals(_historycalValue, _updatedValue) ? _editedValue : _updatedValue;
        }

        /// <summary>Byte arrays compared by content; two nulls are the same.</summary>
        protected static bool SameBytes(byte[] _lhs, byte[] _rhs)
        {
            return _lhs == null ? _rhs == null : _rhs != null && _lhs.SequenceEqual(_rhs);
        }

        private static DateTime WithoutMilliseconds(DateTime _date)
        {
            return _date.AddTicks(-(_date.Ticks % TimeSpan.TicksPerSecond));
        }

        #endregion
    }
}
