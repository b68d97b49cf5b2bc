/*
 * Adds the account label to the base's copy, three-way merge and comparison; each override runs
 * the base first and then handles AccountEntitled.
 */
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
    /// <summary>An accounting entity with an account label, which this base copies, merges and compares.</summary>
    public abstract class AlbusAirMobileWithAccountEntitled<T> : AlbusAirMobileObject<T> where T : AlbusAirMobileWithAccountEntitled<T>
    {
        #region Constructors

        protected AlbusAirMobileWithAccountEntitled()
        {
            // Starts as an empty string, not null, so a new entity compares and merges its label
            // as "".
            AccountEntitled = "";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Keeps an empty label as "" when bound, rather than turning it into null.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AccountEntitled { get; set; }

        #endregion

        #region Methods

        protected override bool InitWith(T _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            // changed stays true if the base already found a difference.
            if (AccountEntitled != _rhs.AccountEntitled)
            {
                AccountEntitled = _rhs.AccountEntitled;
                changed = true;
            }
            return changed;
        }

        protected override void Merge(T _historycalEntity, T _updatedEntity, T _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // The edited label wins only when the edit changed it and the update did not:
            // historical "A", updated "A", edited "B" gives "B"; updated "C" gives "C".
            if (_historycalEntity.AccountEntitled != _editedEntity.AccountEntitled && _historycalEntity.AccountEntitled == _updatedEntity.AccountEntitled)
                AccountEntitled = _editedEntity.AccountEntitled;
            else
                AccountEntitled = _updatedEntity.AccountEntitled;
        }

        public override bool IsSame(T _rhs, bool _includeMedicalProperties)
        {
            return base.IsSame(_rhs, _includeMedicalProperties) && AccountEntitled == _rhs.AccountEntitled;
        }

        #endregion
    }
}
