#if ANDROID || WINDOWS_PHONE || SILVERLIGHT || IOS || CLIENT_DATABASE_VERSION
using System;
using System.Linq;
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
    [SQLite.Table( "RdvTreatmentCare" )]
    public class RdvTreatmentCare : AlbusAirMobileObject<RdvTreatmentCare>
    {
        #region Id
        //
        /// <summary></summary>
        [SQLite.Ignore]
		public override Guid Id
		{
			get
			{
				return RdvTreatmentCareId;
			}
			set
			{
				RdvTreatmentCareId = value;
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
				return RdvTreatmentCareTs;
			}
			set
			{
				RdvTreatmentCareTs = value;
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
				return RdvTreatmentCareDt;
			}
			set
			{
				RdvTreatmentCareDt = value;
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
				return RdvTreatmentCareUs;
			}
			set
			{
				RdvTreatmentCareUs = value;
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
                return eMedicalType.RdvTreatmentCare;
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
                return true;
            }
        }
        #endregion
        #region Attributes
        //
        /// <summary></summary>
        public System.Guid RdvTreatmentCareId { get; set; }
        //
        /// <summary></summary>
        public System.Byte[] RdvTreatmentCareTs { get; set; }
        //
        /// <summary></summary>
        public System.Guid RdvTreatmentCareUs { get; set; }
        //
        /// <summary></summary>
        public System.DateTime RdvTreatmentCareDt { get; set; }
        //
        /// <summary></summary>
        public System.Guid RdvId { get; set; }
        //
        /// <summary></summary>
        public System.Guid TreatmentCareId { get; set; }
        //
        /// <summary></summary>
        public eRdvTreatmentCareState State { get; set; }
        //
        /// <summary></summary>
        public Selvolia.Medical.Mobile.WebApi.eRtcDoneState DoneState { get; set; }
        #endregion
        #region Relations
        //
        /// <summary></summary>
        [SQLite.Ignore]
        public Rdv Rdv { get; set; }
        //
        /// <summary></summary>
        [SQLite.Ignore]
        public TreatmentCare TreatmentCare { get; set; }
        //
        /// <summary></summary>
        [SQLite.Ignore]
        public ICollection<InvoiceItem> InvoiceItems { get; private set; }
        #endregion
        #region Ctor
        //
        /// <summary></summary>
        public RdvTreatmentCare()
            : base()
        {
            //
            //  Collection property childs must be created in default ctor.
            //
            InvoiceItems = new HashSet<InvoiceItem>();
        }
        //
        /// <summary></summary>
        public RdvTreatmentCare( RdvTreatmentCare _rhs )
			: this()
		{
            //
            //  Entity properties.
            //
            RdvTreatmentCareId                  = _rhs.RdvTreatmentCareId;

            if ( ( RdvTreatmentCareTs == null && _rhs.RdvTreatmentCareTs != null ) ||
                 ( RdvTreatmentCareTs != null && _rhs.RdvTreatmentCareTs == null )  )
            {
                RdvTreatmentCareTs = _rhs.RdvTreatmentCareTs;
            }
            else
            if ( _rhs.RdvTreatmentCareTs != null && RdvTreatmentCareTs != null &&
                 !RdvTreatmentCareTs.SequenceEqual( _rhs.RdvTreatmentCareTs ) )
            {
                RdvTreatmentCareTs = _rhs.RdvTreatmentCareTs;
            }
            RdvTreatmentCareUs                  = _rhs.RdvTreatmentCareUs;
            RdvTreatmentCareDt                  = _rhs.RdvTreatmentCareDt;

            RdvId                               = _rhs.RdvId;

            TreatmentCareId                     = _rhs.TreatmentCareId;

            State                               = _rhs.State;

            DoneState                           = _rhs.DoneState;
        }
        #endregion
        #region InitWith
        //
        /// <summary></summary>
        protected override bool InitWith( RdvTreatmentCare _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
        {
            var isModified = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );

            if ( _includeMedicalProperties == true )
            {
                if ( RdvTreatmentCareId != _rhs.RdvTreatmentCareId )
                {
                    RdvTreatmentCareId = _rhs.RdvTreatmentCareId;
                    isModified = true;
                }
                if ( ( RdvTreatmentCareTs == null && _rhs.RdvTreatmentCareTs != null ) ||
                     ( RdvTreatmentCareTs != null && _rhs.RdvTreatmentCareTs == null ) )
                {
                    RdvTreatmentCareTs = _rhs.RdvTreatmentCareTs;
                    isModified |= _includeTimeStampChanges;
                }
                else
                if ( _rhs.RdvTreatmentCareTs != null && RdvTreatmentCareTs != null &&
                     !RdvTreatmentCareTs.SequenceEqual( _rhs.RdvTreatmentCareTs ) )
                {
                    RdvTreatmentCareTs = _rhs.RdvTreatmentCareTs;
                    isModified |= _includeTimeStampChanges;
                }
                if ( RdvTreatmentCareUs != _rhs.RdvTreatmentCareUs  && _rhs.RdvTreatmentCareUs != Guid.Empty )
                {
                    RdvTreatmentCareUs = _rhs.RdvTreatmentCareUs;
                    isModified = true;
                }
                if ( RdvTreatmentCareDt.AddMilliseconds( -RdvTreatmentCareDt.Millisecond ) != _rhs.RdvTreatmentCareDt.AddMilliseconds( -_rhs.RdvTreatmentCareDt.Millisecond ) )
                {
                    RdvTreatmentCareDt = _rhs.RdvTreatmentCareDt;
                    isModified = true;
                }
            }
            if ( RdvId != _rhs.RdvId )
            {
                RdvId = _rhs.RdvId;
                isModified = true;
            }
            if ( TreatmentCareId != _rhs.TreatmentCareId )
            {
                TreatmentCareId = _rhs.TreatmentCareId;
                isModified = true;
            }
            if ( State != _rhs.State )
            {
                State = _rhs.State;
                isModified = true;
            }
            if ( DoneState != _rhs.DoneState )
            {
                DoneState = _rhs.DoneState;
                isModified = true;
            }
            if ( _includeNavigationProperties == true )
            {
                isModified = true;
                Rdv = _rhs.Rdv;
                TreatmentCare = _rhs.TreatmentCare;
                InvoiceItems = _rhs.InvoiceItems;
            }
            return ( isModified );
        }
        #endregion
        #region Merge
        //
        /// <summary></summary>
        protected override void Merge( RdvTreatmentCare _historycalEntity, RdvTreatmentCare _updatedEntity, RdvTreatmentCare _editedEntity )
        {
            //
            //  We first merge the modifications freshly done by the user in that (named 'trivial case') 
            //  case they have not been touched in the database (anyway, that case is certainly
            //  the only one which is likely to occur in the SELVOLIA actual coding context.
            //
            base.Merge( _historycalEntity, _updatedEntity, _editedEntity );

            if ( _historycalEntity.RdvId != _editedEntity.RdvId )
            {
                if ( _historycalEntity.RdvId == _updatedEntity.RdvId ) RdvId = _editedEntity.RdvId; else RdvId = _updatedEntity.RdvId;
            }
            else RdvId = _updatedEntity.RdvId;
            if ( _historycalEntity.TreatmentCareId != _editedEntity.TreatmentCareId )
            {
                if ( _historycalEntity.TreatmentCareId == _updatedEntity.TreatmentCareId ) TreatmentCareId = _editedEntity.TreatmentCareId; else TreatmentCareId = _updatedEntity.TreatmentCareId;
            }
            else TreatmentCareId = _updatedEntity.TreatmentCareId;
            if ( _historycalEntity.State != _editedEntity.State )
            {
                if ( _historycalEntity.State == _updatedEntity.State ) State = _editedEntity.State; else State = _updatedEntity.State;
            }
            else State = _updatedEntity.State;
            if ( _historycalEntity.DoneState != _editedEntity.DoneState )
            {
                if ( _historycalEntity.DoneState == _updatedEntity.DoneState ) DoneState = _editedEntity.DoneState; else DoneState = _updatedEntity.DoneState;
            }
            else DoneState = _updatedEntity.DoneState;
        }
        #endregion
        #region IsSame
        //
        /// <summary></summary>
        public override bool IsSame( RdvTreatmentCare _rhs, bool _includeMedicalProperties )
        {
            if ( base.IsSame( _rhs, _includeMedicalProperties ) == false ) return ( false );
            if ( _includeMedicalProperties == true )
            {
                if ( RdvTreatmentCareId != _rhs.RdvTreatmentCareId ) return ( false );
                if ( ( RdvTreatmentCareTs == null && _rhs.RdvTreatmentCareTs != null ) ||
                     ( RdvTreatmentCareTs != null && _rhs.RdvTreatmentCareTs == null ) ||
                     ( _rhs.RdvTreatmentCareTs != null && RdvTreatmentCareTs != null &&
                        !RdvTreatmentCareTs.SequenceEqual( _rhs.RdvTreatmentCareTs ) ) )
                    return ( false );
                if ( RdvTreatmentCareUs != _rhs.RdvTreatmentCareUs ) return ( false );
                if ( RdvTreatmentCareDt.AddMilliseconds( -RdvTreatmentCareDt.Millisecond ) != _rhs.RdvTreatmentCareDt.AddMilliseconds( -_rhs.RdvTreatmentCareDt.Millisecond ) ) return ( false );
            }
            if ( RdvId != _rhs.RdvId ) return ( false );
            if ( TreatmentCareId != _rhs.TreatmentCareId ) return ( false );
            if ( State != _rhs.State ) return ( false );
            if ( DoneState != _rhs.DoneState ) return ( false );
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
                    InvoiceItems,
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
                            e => Rdv = (Rdv)e , 
                            () => Rdv , 
                            id => RdvId = id 
                            )
                        ,
                        new Data.Entity.NavigationProperty ( 
                            e => TreatmentCare = (TreatmentCare)e , 
                            () => TreatmentCare , 
                            id => TreatmentCareId = id 
                            )
                    };
            }
        }
        #endregion
    }
}
#endif
