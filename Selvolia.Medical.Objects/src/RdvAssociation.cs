#if ANDROID || WINDOWS_PHONE || SILVERLIGHT || IOS || CLIENT_DATABASE_VERSION
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Selvolia.Medical.Mobile.WebApi;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
#if ENTITY_FRAMEWORK
#endif
using Selvolia.Medical;
using Selvolia.Medical.Mobile;
using SQLite;

namespace Selvolia.Medical.Objects
{    
    [SQLite.Table( "RdvAssociation" )]
    public class RdvAssociation : AlbusAirMobileObject<RdvAssociation>
    {
        #region Id
        //
        /// <summary></summary>
        [SQLite.Ignore]
		public override Guid Id
		{
			get
			{
				return RdvAssociationId;
			}
			set
			{
				RdvAssociationId = value;
			}
        }
        #endregion
        #region TimeStampDatas
        //
        /// <summary></summary>
        [SQLite.Ignore]
		public override byte [] TimeStampDatas
		{
			get
			{
				return RdvAssociationTs;
			}
			set
			{
				RdvAssociationTs = value;
			}
        }
        #endregion
        #region TimeStamp
        //
        /// <summary></summary>
        [SQLite.Ignore]
		public override DateTime TimeStamp
		{
			get
			{
				return RdvAssociationDt;
			}
			set
			{
				RdvAssociationDt = value;
			}
        }
        #endregion
        #region UserStamp
        //
        /// <summary></summary>
        [SQLite.Ignore]
		public override Guid UserStamp
		{
			get
			{
				return RdvAssociationUs;
			}
			set
			{
				RdvAssociationUs = value;
			}
        }
        #endregion
        #region MedicalType
        //
        /// <summary></summary>
        [SQLite.Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.RdvAssociation;
            }
        }
        #endregion
        #region ContainsHealthData
        //
        /// <summary></summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }
        #endregion
        #region Attributes
        //
        /// <summary></summary>
        public System.Guid RdvAssociationId { get; set; }
        //
        /// <summary></summary>
        public System.Byte[] RdvAssociationTs { get; set; }
        //
        /// <summary></summary>
        public System.Guid RdvAssociationUs { get; set; }
        //
        /// <summary></summary>
        public System.DateTime RdvAssociationDt { get; set; }
        //
        /// <summary></summary>
        public System.Nullable<System.Guid> PrescriptionId { get; set; }
        //
        /// <summary></summary>
        public System.Nullable<System.Guid> GedId { get; set; }
        //
        /// <summary></summary>
        public System.Guid RdvId { get; set; }
        #endregion
        #region Relations
        //
        /// <summary></summary>
        [SQLite.Ignore]
        public Ged Ged { get; set; }
        //
        /// <summary></summary>
        [SQLite.Ignore]
        public Prescription Prescription { get; set; }
        //
        /// <summary></summary>
        [SQLite.Ignore]
        public Rdv Rdv { get; set; }
        #endregion
        #region Ctor
        //
        /// <summary></summary>
        public RdvAssociation()
            : base()
        {
        }
        //
        /// <summary></summary>
        public RdvAssociation( RdvAssociation _rhs )
			: this()
		{
            //
            //  Entity properties.
            //
            RdvAssociationId                    = _rhs.RdvAssociationId;

            if ( ( RdvAssociationTs == null && _rhs.RdvAssociationTs != null ) ||
                 ( RdvAssociationTs != null && _rhs.RdvAssociationTs == null )  )
            {
                RdvAssociationTs = _rhs.RdvAssociationTs;
            }
            else
            if ( _rhs.RdvAssociationTs != null && RdvAssociationTs != null &&
                 !RdvAssociationTs.SequenceEqual( _rhs.RdvAssociationTs ) )
            {
                RdvAssociationTs = _rhs.RdvAssociationTs;
            }
            RdvAssociationUs                    = _rhs.RdvAssociationUs;
            RdvAssociationDt                    = _rhs.RdvAssociationDt;

            PrescriptionId                      = _rhs.PrescriptionId;

            GedId                               = _rhs.GedId;

            RdvId                               = _rhs.RdvId;
        }
        #endregion
        #region InitWith
        //
        /// <summary></summary>
        protected override bool InitWith( RdvAssociation _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
        {
            var isModified = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );

            if ( _includeMedicalProperties == true )
            {
                if ( RdvAssociationId != _rhs.RdvAssociationId )
                {
                    RdvAssociationId = _rhs.RdvAssociationId;
                    isModified = true;
                }
                if ( ( RdvAssociationTs == null && _rhs.RdvAssociationTs != null ) ||
                     ( RdvAssociationTs != null && _rhs.RdvAssociationTs == null ) )
                {
                    RdvAssociationTs = _rhs.RdvAssociationTs;
                    isModified |= _includeTimeStampChanges;
                }
                else
                if ( _rhs.RdvAssociationTs != null && RdvAssociationTs != null &&
                     !RdvAssociationTs.SequenceEqual( _rhs.RdvAssociationTs ) )
                {
                    RdvAssociationTs = _rhs.RdvAssociationTs;
                    isModified |= _includeTimeStampChanges;
                }
                if ( RdvAssociationUs != _rhs.RdvAssociationUs  && _rhs.RdvAssociationUs != Guid.Empty )
                {
                    RdvAssociationUs = _rhs.RdvAssociationUs;
                    isModified = true;
                }
                if ( RdvAssociationDt.AddMilliseconds( -RdvAssociationDt.Millisecond ) != _rhs.RdvAssociationDt.AddMilliseconds( -_rhs.RdvAssociationDt.Millisecond ) )
                {
                    RdvAssociationDt = _rhs.RdvAssociationDt;
                    isModified = true;
                }
            }
            if ( PrescriptionId != _rhs.PrescriptionId )
            {
                PrescriptionId = _rhs.PrescriptionId;
                isModified = true;
            }
            if ( GedId != _rhs.GedId )
            {
                GedId = _rhs.GedId;
                isModified = true;
            }
            if ( RdvId != _rhs.RdvId )
            {
                RdvId = _rhs.RdvId;
                isModified = true;
            }
            if ( _includeNavigationProperties == true )
            {
                isModified = true;
                Ged = _rhs.Ged;
                Prescription = _rhs.Prescription;
                Rdv = _rhs.Rdv;
            }
            return ( isModified );
        }
        #endregion
        #region Merge
        //
        /// <summary></summary>
        protected override void Merge( RdvAssociation _historycalEntity, RdvAssociation _updatedEntity, RdvAssociation _editedEntity )
        {
            //
            //  We first merge the modifications freshly done by the user in that (named 'trivial case') 
            //  case they have not been touched in the database (anyway, that case is certainly
            //  the only one which is likely to occur in the SELVOLIA actual coding context.
            //
            base.Merge( _historycalEntity, _updatedEntity, _editedEntity );

            if ( _historycalEntity.PrescriptionId != _editedEntity.PrescriptionId )
            {
                if ( _historycalEntity.PrescriptionId == _updatedEntity.PrescriptionId ) PrescriptionId = _editedEntity.PrescriptionId; else PrescriptionId = _updatedEntity.PrescriptionId;
            }
            else PrescriptionId = _updatedEntity.PrescriptionId;
            if ( _historycalEntity.GedId != _editedEntity.GedId )
            {
                if ( _historycalEntity.GedId == _updatedEntity.GedId ) GedId = _editedEntity.GedId; else GedId = _updatedEntity.GedId;
            }
            else GedId = _updatedEntity.GedId;
            if ( _historycalEntity.RdvId != _editedEntity.RdvId )
            {
                if ( _historycalEntity.RdvId == _updatedEntity.RdvId ) RdvId = _editedEntity.RdvId; else RdvId = _updatedEntity.RdvId;
            }
            else RdvId = _updatedEntity.RdvId;
        }
        #endregion
        #region IsSame
        //
        /// <summary></summary>
        public override bool IsSame( RdvAssociation _rhs, bool _includeMedicalProperties )
        {
            if ( base.IsSame( _rhs, _includeMedicalProperties ) == false ) return ( false );
            if ( _includeMedicalProperties == true )
            {
                if ( RdvAssociationId != _rhs.RdvAssociationId ) return ( false );
                if ( ( RdvAssociationTs == null && _rhs.RdvAssociationTs != null ) ||
                     ( RdvAssociationTs != null && _rhs.RdvAssociationTs == null ) ||
                     ( _rhs.RdvAssociationTs != null && RdvAssociationTs != null &&
                        !RdvAssociationTs.SequenceEqual( _rhs.RdvAssociationTs ) ) )
                    return ( false );
                if ( RdvAssociationUs != _rhs.RdvAssociationUs ) return ( false );
                if ( RdvAssociationDt.AddMilliseconds( -RdvAssociationDt.Millisecond ) != _rhs.RdvAssociationDt.AddMilliseconds( -_rhs.RdvAssociationDt.Millisecond ) ) return ( false );
            }
            if ( PrescriptionId != _rhs.PrescriptionId ) return ( false );
            if ( GedId != _rhs.GedId ) return ( false );
            if ( RdvId != _rhs.RdvId ) return ( false );
            return ( true );
        }
        #endregion
        #region Navigation properties
        //
        /// <summary></summary>
        protected override IEnumerable<IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[]
                {
                };
            }
        }
        //
        /// <summary></summary>
        protected override IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
        {
            get
            {
                return new Data.Entity.NavigationProperty[] 
                    {
                        new Data.Entity.NavigationProperty ( 
                            e => Ged = (Ged)e , 
                            () => Ged , 
                            id => GedId = id 
                            )
                        ,
                        new Data.Entity.NavigationProperty ( 
                            e => Prescription = (Prescription)e , 
                            () => Prescription , 
                            id => PrescriptionId = id 
                            )
                        ,
                        new Data.Entity.NavigationProperty ( 
                            e => Rdv = (Rdv)e , 
                            () => Rdv , 
                            id => RdvId = id 
                            )
                    };
            }
        }
        #endregion
    }
}
#endif
