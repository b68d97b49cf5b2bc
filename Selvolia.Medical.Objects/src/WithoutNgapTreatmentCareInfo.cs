/*
 * Declares the stored columns of this entity, namely the four per-type id and stamp fields plus
 * Quantity and Coefficient. Both navigation members return empty arrays, so the entity has no
 * related objects or collections to attach.
 */
using System;
using System.Collections.Generic;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    public partial class WithoutNgapTreatmentCareInfo : AlbusAirMobileObject<WithoutNgapTreatmentCareInfo>
    {

        #region Ids

        public Guid WithoutNgapTreatmentCareInfoId
        {
            get;
            set;
        }

        public Byte[] WithoutNgapTreatmentCareInfoTs
        {
            get;
            set;
        }
        public Guid WithoutNgapTreatmentCareInfoUs
        {
            get;
            set;
        }
        public DateTime WithoutNgapTreatmentCareInfoDt
        {
            get;
            set;
        }

        #endregion

        public Int16 Quantity
        {
            get;
            set;
        }

        public Decimal Coefficient
        {
            get;
            set;
        }

        #region Navigation

        /// <summary>
        /// A new empty array is built on every read, so there is never any navigation collection to
        /// process.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get { return new IEnumerable<IStructuredEntity>[] { }; }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get { return new NavigationProperty[] { }; }
        }

        #endregion

    }
}
