using System;

namespace Selvolia.Data.Entity
{
    /// <summary>
    /// Marks a column that the entity's own InitWith, Merge and IsSame leave out: with true, the
    /// base class copies it in InitWithPartial, merges it in Merge and compares it in IsSame.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EFChangePropertyAttribute : Attribute
    {
        #region Constructors

        public EFChangePropertyAttribute(bool _isChangeProperty)
        {
            IsChangeProperty = _isChangeProperty;
        }

        #endregion

        #region Properties

        public bool IsChangeProperty { get; private set; }

        #endregion
    }
}
