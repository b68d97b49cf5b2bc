/*
 * Maps one row of the SQLite table "TlaHp", linking one Tla to one Hp through their ids. The row's
 * own id, timestamp bytes, user stamp and date live in the TlaHp-prefixed columns. The base
 * class's Id, TimeStampDatas, TimeStamp and UserStamp overrides read and write those columns and
 * are excluded from storage. The copy constructor, InitWith, Merge and IsSame each handle the same
 * fields: the medical block (id, timestamp bytes, user, date) and the two link ids.
 * NavigationProperties lets the base class attach the loaded Hp and Tla objects and write back
 * their ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Selvolia.Data.Entity;

using SQLite;


namespace Selvolia.Medical.Objects
{
    [TableAttribute( "TlaHp" )]
    public class TlaHp : AlbusAirMobileObject<TlaHp>
    {
        ////---- PUBLIC ----
        //// PROPERTIES (il faut garder le même ordre que dans BD)
        //// SHOULD BE GENERATED AUTOMATICALY USING MedicalEntityTextT4
        //// ---- BEGIN GEN ----//
        [Ignore]
        public override Guid Id
        {
            // Setting Id writes straight into TlaHpId, so the two can never differ; [Ignore] keeps
            // SQLite from storing the value in a second column.
            set { TlaHpId = value; }
            get { return TlaHpId; }
        }
        [Ignore]
        public override byte[] TimeStampDatas
        {
            set { TlaHpTs = value; }
            get { return TlaHpTs; }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            set { TlaHpDt = value; }
            get { return TlaHpDt; }
        }

        [Ignore]
        public override Guid UserStamp
        {
            set { TlaHpUs = value; }
            get { return TlaHpUs; }
        }

        [Ignore]
        public override eMedicalType MedicalType
        {
            // Fixed per type, so every instance reports the same kind whatever its data.
            get { return eMedicalType.TlaHp; }
        }

        [Ignore]
        public override bool ContainsHealthData
        {
            // Always false: a link row holds only ids and stamps.
            get { return false; }
        }

        /// <summary>
        /// id technique d'une table technique (Acte)
        /// id metier d'une table technique (TypeMedecin, SpecialiteMedecin, TypeHopital)
        /// id metier d'une table métier
        /// </summary>
        public Guid TlaHpId
        {
            get;
            set;
        }

        public byte[] TlaHpTs
        {
            get;
            set;
        }

        public Guid TlaHpUs
        {
            get;
            set;
        }


        public DateTime TlaHpDt
        {
            get;
            set;
        }

        /// <summary>
        /// id du Tla [pour la Navigation]
        /// </summary>
        public Guid TlaId
        {
            get;
            set;
        }

        /// <summary>
        /// id du Hp [pour la Navigation]
        /// </summary>
        public Guid HpId
        {
            get;
            set;
        }

        //// ---- END GEN ----//


        [Ignore]
        public Hp Hp
        {
            get;
            set;
        }

        [Ignore]
        public Tla Tla
        {
            get;
            set;
        }

        //// ---- PUBLIC ----

        //// ---- PROTECTED ----
        //// METHODES

        /// <summary>
        /// Constructeur
        /// </summary>
        public TlaHp()
        {
        }

        /// <summary>
        /// Constructeur copie
        /// </summary>
        /// <param name="_rhs">object à copier</param>
        public TlaHp( TlaHp _rhs )
            : this()
        {
            //// ---- BEGIN GEN ----//
            TlaHpId = _rhs.TlaHpId;

            // The chained constructor leaves TlaHpTs null, so this first branch runs whenever _rhs
            // has timestamp bytes. The array reference is shared with _rhs, not cloned.
            if ( ( TlaHpTs == null && _rhs.TlaHpTs != null ) || ( TlaHpTs != null && _rhs.TlaHpTs == null ) )
            {
                TlaHpTs = _rhs.TlaHpTs;
            }
            else if ( _rhs.TlaHpTs != null && TlaHpTs != null && !TlaHpTs.SequenceEqual( _rhs.TlaHpTs ) )
            {
                TlaHpTs = _rhs.TlaHpTs;
            }

            TlaHpUs = _rhs.TlaHpUs;
            TlaHpDt = _rhs.TlaHpDt;
            TlaId = _rhs.TlaId;
            HpId = _rhs.HpId;
            //// ---- END GEN ----//
        }

        /// <summary>
        /// initialize entity from rhs
        /// </summary>
        /// <param name="_rhs"></param>
        /// <param name="_includeNavigationProperties"></param>
        /// <param name="_includeMedicalProperties"></param>
        /// <param name="_includeTimeStampChanges"></param>
        /// <returns>true if entity changed, false if nothing was changed</returns>
        protected override bool InitWith( TlaHp _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
        {
            // Starts from the base class's verdict, so a change found there is kept even if no
            // field below differs.
            bool modificationApported = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );

            if ( _includeMedicalProperties )
            {
                //// ---- BEGIN GEN ----//
                if ( TlaHpId != _rhs.TlaHpId )
                {
                    TlaHpId = _rhs.TlaHpId;
                    modificationApported = true;
                }
                // The null cases are checked first because SequenceEqual cannot be called on a
                // null array. Two null arrays count as equal and are left as they are.
                if ( ( TlaHpTs == null && _rhs.TlaHpTs != null ) || ( TlaHpTs != null && _rhs.TlaHpTs == null ) )
                {
                    TlaHpTs = _rhs.TlaHpTs;
                    // The bytes are always copied, but they only count as a change when
                    // _includeTimeStampChanges is true. A refresh that only moves the row version
                    // can therefore report "nothing changed".
                    modificationApported |= _includeTimeStampChanges;
                }
                else if ( _rhs.TlaHpTs != null && TlaHpTs != null && !TlaHpTs.SequenceEqual( _rhs.TlaHpTs ) )
                {
                    TlaHpTs = _rhs.TlaHpTs;
                    modificationApported |= _includeTimeStampChanges;
                }
                // An empty user id in _rhs never overwrites a known one, and it does not count as
                // a change.
                if ( TlaHpUs != _rhs.TlaHpUs && _rhs.TlaHpUs != Guid.Empty )
                {
                    TlaHpUs = _rhs.TlaHpUs;
                    modificationApported = true;
                }
                // The millisecond part is removed before comparing. For example, 10:00:00.250 and
                // 10:00:00.900 both become 10:00:00.000 and count as equal, so neither a copy nor
                // a change happens.
                if ( TlaHpDt.AddMilliseconds( -TlaHpDt.Millisecond ) != _rhs.TlaHpDt.AddMilliseconds( -_rhs.TlaHpDt.Millisecond ) )
                {
                    TlaHpDt = _rhs.TlaHpDt;
                    modificationApported = true;
                }
                //// ---- END GEN ----//
            }

            //// ---- NAVIGATION ----
            if ( TlaId != _rhs.TlaId )
            {
                // The link ids are compared and copied whether or not _includeMedicalProperties is
                // set.
                TlaId = _rhs.TlaId;
                modificationApported = true;
            }

            if ( HpId != _rhs.HpId )
            {
                HpId = _rhs.HpId;
                modificationApported = true;
            }

            //// ---- NAVIGATION PROPERTIES ----
            if ( _includeNavigationProperties )
            {
                // Reports a change whenever navigation properties are included, even if _rhs holds
                // the same Hp and Tla references.
                modificationApported = true;

                // The object references are shared with _rhs; their ids are not checked against
                // HpId or TlaId here.
                Hp = _rhs.Hp;
                Tla = _rhs.Tla;
            }

            return modificationApported;
        }

        /// <summary>
        /// fusione la courant entre les versions d'origine, mise à jour et modifiée
        /// </summary>
        /// <param name="_historycalEntity">version d'origine</param>
        /// <param name="_updatedEntity">version mise à jour</param>
        /// <param name="_editedEntity">version modifiée</param>
        protected override void Merge( TlaHp _historycalEntity, TlaHp _updatedEntity, TlaHp _editedEntity )
        {
            // Three-way merge for each link id. If only the edited copy changed it, the edit is
            // kept. In every other case the updated value wins. Example: historical A, edited B,
            // updated A gives B. Historical A, edited B, updated C gives C. Historical A, edited
            // A, updated C gives C.
            base.Merge( _historycalEntity, _updatedEntity, _editedEntity );

            if ( _historycalEntity.TlaId != _editedEntity.TlaId )
            {
                if ( _historycalEntity.TlaId == _updatedEntity.TlaId )
                    TlaId = _editedEntity.TlaId;
                else
                    TlaId = _updatedEntity.TlaId;
            }
            else
                TlaId = _updatedEntity.TlaId;

            if ( _historycalEntity.HpId != _editedEntity.HpId )
            {
                if ( _historycalEntity.HpId == _updatedEntity.HpId )
                    HpId = _editedEntity.HpId;
                else
                    HpId = _updatedEntity.HpId;
            }
            else
                HpId = _updatedEntity.HpId;
        }

        /// <summary>
        /// Mirrors InitWith's checks but returns false at the first difference, and it ignores
        /// object references.
        /// </summary>
        public override bool IsSame( TlaHp _rhs, bool _includeMedicalProperties )
        {
            if ( !base.IsSame( _rhs, _includeMedicalProperties ) )
                return false;

            if ( _includeMedicalProperties )
            {
                //// ---- BEGIN GEN ----//
                if ( TlaHpId != _rhs.TlaHpId )
                    return false;
                // Two null arrays are equal, one null array is a difference, and otherwise the
                // bytes are compared one by one.
                if ( ( TlaHpTs == null && _rhs.TlaHpTs != null ) || ( TlaHpTs != null && _rhs.TlaHpTs == null ) || ( TlaHpTs != null && _rhs.TlaHpTs != null && !TlaHpTs.SequenceEqual( _rhs.TlaHpTs ) ) )
                    return false;
                // Stricter than InitWith: an empty user id in _rhs counts as a difference here.
                if ( TlaHpUs != _rhs.TlaHpUs )
                    return false;
                if ( TlaHpDt.AddMilliseconds( -TlaHpDt.Millisecond ) != _rhs.TlaHpDt.AddMilliseconds( -_rhs.TlaHpDt.Millisecond ) )
                    return false;
                //// ---- END GEN ----//
            }

            //// ---- NAVIGATION ----
            if ( TlaId != _rhs.TlaId )
                return false;
            if ( HpId != _rhs.HpId )
                return false;

            return true;
        }

        //// ---- PROTECTED ----

        //// ---- PRIVATE / INTERNAL ----

        //// METHODES
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // A link row owns no child collections, so the base class gets an empty sequence.
                return new IEnumerable< IStructuredEntity >[0];
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each entry pairs a setter for the loaded object, a getter for it and a setter
                // for its id. This lets the base class fill in Hp and Tla and keep HpId and TlaId
                // in step.
                return new NavigationProperty[]{
                new NavigationProperty( (e) => { this.Hp = (Hp)e; }, () => { return this.Hp; }, ( id ) => { this.HpId = id; } ) ,
                new NavigationProperty( (e) => { this.Tla = (Tla)e; }, () => { return this.Tla; }, ( id ) => { this.TlaId=id; } )
                };
            }
        }

        //// ---- PRIVATE / INTERNAL ----
    }
}
