using Selvolia.Medical.WebApp.Core;
using Selvolia.Data.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.Linq.Expressions;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Represents the links between <see cref="Accountancy"/> entities and users.
    /// </summary>
    [TableAttribute("AccountancyUserRight")]
    public class AccountancyUserRight : AlbusAirMobileObject<AccountancyUserRight>
    {
        #region Initialization & finalization

        public AccountancyUserRight() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="_rhs">The right hand side object.</param>
        public AccountancyUserRight(AccountancyUserRight _rhs)
            : this()
        {
            AccountancyUserRightId = _rhs.AccountancyUserRightId;
            // The timestamp array is shared with _rhs, not cloned. A later change to the bytes of
            // one object shows in the other.
            if ((AccountancyUserRightTs == null && _rhs.AccountancyUserRightTs != null) || (AccountancyUserRightTs != null && _rhs.AccountancyUserRightTs == null))
            {
                AccountancyUserRightTs = _rhs.AccountancyUserRightTs;
            }
            else if (_rhs.AccountancyUserRightTs != null && AccountancyUserRightTs != null && !AccountancyUserRightTs.SequenceEqual(_rhs.AccountancyUserRightTs))
            {
                AccountancyUserRightTs = _rhs.AccountancyUserRightTs;
            }
            AccountancyUserRightUs = _rhs.AccountancyUserRightUs;
            AccountancyUserRightDt = _rhs.AccountancyUserRightDt;
            AccountancyId = _rhs.AccountancyId;
            AuthorizedUserId = _rhs.AuthorizedUserId;
        }

        /// <summary>
        /// Copies the state of _rhs into this instance and returns true when anything that counts
        /// as a change was assigned. The base class is applied first, so its result is the starting
        /// value.
        /// </summary>
        protected override bool InitWith(AccountancyUserRight _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // First call the base class.
            bool modified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            #region Shared medical properties

            // The id, timestamp, user stamp and date are synchronised only when medical properties
            // are included. AccountancyId and AuthorizedUserId are always synchronised.
            if (_includeMedicalProperties)
            {

                // Guid AccountancyUserRightId
                if (AccountancyUserRightId != _rhs.AccountancyUserRightId)
                {
                    AccountancyUserRightId = _rhs.AccountancyUserRightId;
                    modified = true;
                }

                // byte[] AccountancyUserRightTs
                if ((AccountancyUserRightTs == null && _rhs.AccountancyUserRightTs != null) || (AccountancyUserRightTs != null && _rhs.AccountancyUserRightTs == null))
                {
                    AccountancyUserRightTs = _rhs.AccountancyUserRightTs;
                    // A changed timestamp only marks the entity as modified when timestamp changes
                    // were asked for. Otherwise the new bytes are still copied but the result is
                    // unaffected.
                    modified |= _includeTimeStampChanges;
                }
                else if (_rhs.AccountancyUserRightTs != null && AccountancyUserRightTs != null && !AccountancyUserRightTs.SequenceEqual(_rhs.AccountancyUserRightTs))
                {
                    AccountancyUserRightTs = _rhs.AccountancyUserRightTs;
                    modified |= _includeTimeStampChanges;
                }

                // Guid AccountancyUserRightUs
                if (AccountancyUserRightUs != _rhs.AccountancyUserRightUs && _rhs.AccountancyUserRightUs != Guid.Empty)
                {
                    AccountancyUserRightUs = _rhs.AccountancyUserRightUs;
                    modified = true;
                }

                // DateTime AccountancyUserRightDt
                if (AccountancyUserRightDt.AddMilliseconds(-AccountancyUserRightDt.Millisecond) != _rhs.AccountancyUserRightDt.AddMilliseconds(-_rhs.AccountancyUserRightDt.Millisecond))
                {
                    AccountancyUserRightDt = _rhs.AccountancyUserRightDt;
                    modified = true;
                }
            }

            #endregion

            // Guid AccountancyId
            if (AccountancyId != _rhs.AccountancyId)
            {
                AccountancyId = _rhs.AccountancyId;
                modified = true;
            }

            // Guid AuthorizedUserId
            if (AuthorizedUserId != _rhs.AuthorizedUserId)
            {
                AuthorizedUserId = _rhs.AuthorizedUserId;
                modified = true;
            }

            // Navigation properties
            if (_includeNavigationProperties)
            {
                // Requesting navigation properties always reports a modification, even when the
                // same Accountancy instance is assigned again.
                modified = true;
                Accountancy = _rhs.Accountancy;
            }

            return modified;
        }

        /// <summary>
        /// Merges the specified historical entity with the updated entity from the server with the changes made on the client.
        /// </summary>
        /// <param name="_historycalEntity">The historical entity from the local database (i.e. the last version synced with the server)</param>
        /// <param name="_updatedEntity">The updated entity from the server</param>
        /// <param name="_editedEntity">The edited entity on the client.</param>
        protected override void Merge(AccountancyUserRight _historycalEntity, AccountancyUserRight _updatedEntity, AccountancyUserRight _editedEntity)
        {
            // First call the base class
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Try merging the properties of this class

            // Guid AccountancyId
            if (_historycalEntity.AccountancyId != _editedEntity.AccountancyId)
            {
                // Three-way merge: a client edit wins only when the server value still equals the
                // last synced value. If both sides changed, the server value wins. If only the
                // server changed, or neither did, the server value is taken.
                if (_historycalEntity.AccountancyId == _updatedEntity.AccountancyId)
                    AccountancyId = _editedEntity.AccountancyId;
                else
                    AccountancyId = _updatedEntity.AccountancyId;
            }
            else
                AccountancyId = _updatedEntity.AccountancyId;

            // Guid AuthorizedUserId
            if (_historycalEntity.AuthorizedUserId != _editedEntity.AuthorizedUserId)
            {
                // Same three-way rule as for AccountancyId: the client value is kept only when the
                // server has not moved away from the historical value. Otherwise the server value
                // wins.
                if (_historycalEntity.AuthorizedUserId == _updatedEntity.AuthorizedUserId)
                    AuthorizedUserId = _editedEntity.AuthorizedUserId;
                else
                    AuthorizedUserId = _updatedEntity.AuthorizedUserId;
            }
            else
                AuthorizedUserId = _updatedEntity.AuthorizedUserId;

        }

        /// <summary>
        /// Uses the same comparison rules as InitWith. Timestamp bytes are compared by content, and
        /// dates are compared with their milliseconds removed.
        /// </summary>
        public override bool IsSame(AccountancyUserRight _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            #region Shared medical properties

            if (_includeMedicalProperties)
            {

                // Guid AccountancyUserRightId
                if (AccountancyUserRightId != _rhs.AccountancyUserRightId)
                    return false;

                // byte[] AccountancyUserRightTs
                if ((AccountancyUserRightTs == null && _rhs.AccountancyUserRightTs != null) || (AccountancyUserRightTs != null && _rhs.AccountancyUserRightTs == null))
                    return false;
                else if (_rhs.AccountancyUserRightTs != null && AccountancyUserRightTs != null && !AccountancyUserRightTs.SequenceEqual(_rhs.AccountancyUserRightTs))
                    return false;

                // Guid AccountancyUserRightUs
                if (AccountancyUserRightUs != _rhs.AccountancyUserRightUs)
                    return false;

                // DateTime AccountancyUserRightDt
                if (AccountancyUserRightDt.AddMilliseconds(-AccountancyUserRightDt.Millisecond) != _rhs.AccountancyUserRightDt.AddMilliseconds(-_rhs.AccountancyUserRightDt.Millisecond))
                    return false;
            }

            #endregion

            // Guid AccountancyId
            if (AccountancyId != _rhs.AccountancyId)
                return false;

            // Guid AuthorizedUserId
            if (AuthorizedUserId != _rhs.AuthorizedUserId)
                return false;

            return true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the AccountancyUserRightId attribute.
        /// </summary>
        /// <value>The AccountancyUserRight id.</value>
        public Guid AccountancyUserRightId { get; set; }

        /// <summary>
        /// Gets and sets the TimeStamp for the AccountancyUserRight.
        /// </summary>
        /// <value>The TimeStamp for the AccountancyUserRight.</value>
        public byte[] AccountancyUserRightTs { get; set; }

        /// <summary>
        /// Gets and sets the UserStamp for the AccountancyUserRight.
        /// </summary>
        /// <value>The UserStamp for the AccountancyUserRight.</value>
        public Guid AccountancyUserRightUs { get; set; }

        /// <summary>
        /// Gets and sets The DateTime for the AccountancyUserRight.
        /// </summary>
        /// <value>The DateTime for the AccountancyUserRight.</value>
        public DateTime AccountancyUserRightDt { get; set; }

        /// <summary>
        /// Gets and sets the AccountancyId attribute. 
        /// </summary>
        /// <value>The AccountancyId attribute.</value>
        public Guid AccountancyId { get; set; }

        /// <summary>
        /// Gets and sets the AuthorizedUserId attribute.
        /// </summary>
        /// <value>The AuthorizedUserId attribute.</value>
        public Guid AuthorizedUserId { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Accountancy"/> linked to this current instance.
        /// </summary>
        /// <value>The <see cref="Accountancy"/> linked to this instance.</value>
        [SQLite.Ignore]
        public Accountancy Accountancy { get; set; }

        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            // This entity owns no child collections, so an empty sequence is returned.
            get { return new IEnumerable<IStructuredEntity>[0]; }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // The single navigation link lets the base class set the Accountancy object, read
                // it back, and write its id into AccountancyId.
                return new NavigationProperty[]
                {
                    new NavigationProperty(
						e => Accountancy = (Accountancy)e, 
						() => Accountancy,
						id => AccountancyId = id)
                };
            }
        }

        /// <summary>
        /// The base-class members below are mapped onto the stored columns. They are ignored by
        /// SQLite so that each value is not persisted twice.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return AccountancyUserRightId; }
            set { AccountancyUserRightId = value; }
        }

        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return AccountancyUserRightDt; }
            set { AccountancyUserRightDt = value; }
        }

        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get { return AccountancyUserRightTs; }
            set { AccountancyUserRightTs = value; }
        }

        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return AccountancyUserRightUs; }
            set { AccountancyUserRightUs = value; }
        }

        /// <summary>
        /// Links between users and ledgers carry no health data.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData { get { return false; } }

        [SQLite.Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.AccountancyUserRight; } }

        #endregion
    }
}
