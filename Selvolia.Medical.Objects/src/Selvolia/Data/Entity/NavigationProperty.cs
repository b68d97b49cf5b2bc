using System;

namespace Selvolia.Data.Entity
{
    /// <summary>
    /// One single-valued navigation of an entity: how to attach a loaded entity, read it back and
    /// write the matching foreign key.
    /// </summary>
    public class NavigationProperty
    {
        #region Constructors

        /// <summary>For a non-nullable foreign key: a null key is written as Guid.Empty.</summary>
        public NavigationProperty(Action<IStructuredEntity> SetNavigationEntity, Func<IStructuredEntity> GetNavigationEntity, Action<Guid> SetForeignKey)
            : this(GetNavigationEntity, SetNavigationEntity, (Guid? _id) => SetForeignKey(_id ?? Guid.Empty))
        {
        }

        /// <summary>For a nullable foreign key (_f sets the entity, _g gets it, _s sets the key).</summary>
        public NavigationProperty(Func<IStructuredEntity> _g, Action<IStructuredEntity> _f, Action<Guid?> _s)
        {
            this.GetNavigationEntity = _g;
            this.SetNavigationEntity = _f;
            this.SetForeignKey = _s;
        }

        #endregion

        #region Properties

        public Action<IStructuredEntity> SetNavigationEntity { get; private set; }

        public Func<IStructuredEntity> GetNavigationEntity { get; private set; }

        public Action<Guid?> SetForeignKey { get; private set; }

        #endregion
    }
}
