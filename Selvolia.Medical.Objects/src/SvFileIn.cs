/*
 * Represents one row of the SvFileIn SQLite table: a stored file's name, content bytes,
 * description and content type, plus an id, timestamp bytes, user stamp and date stamp that the
 * base class's Id, TimeStampDatas, UserStamp and TimeStamp properties read and write through. The
 * copy constructor and InitWith copy values from another instance, and InitWith also reports
 * whether anything changed. IsSame compares two instances without changing either one. Merge
 * resolves each file field from a historical, an updated and an edited version. The related
 * collections start empty and are handed to the base class as plain arrays through
 * NavigationCollections and NavigationProperties.
 */
#region Using Directives

using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SQLite;

using Selvolia.Data.Entity;

#endregion

namespace Selvolia.Medical.Objects
{
	[TableAttribute("SvFileIn")]
	public class SvFileIn : AlbusAirMobileObject<SvFileIn>
	{
		#region Properties


		/// <summary>
		/// SQLite ignores this property because it only forwards to SvFileInId, which holds the
		/// stored value; the other forwarding properties below are ignored for the same reason.
		/// </summary>
		[IgnoreAttribute()]
		public override System.Guid Id
		{
			get { return this.SvFileInId; }
			set { this.SvFileInId = value; }
		}

		[IgnoreAttribute()]
		public override System.Byte[] TimeStampDatas
		{
			get { return this.SvFileInTs; }
			set { this.SvFileInTs = value; }
		}

		[IgnoreAttribute()]
		public override System.DateTime TimeStamp
		{
			get { return this.SvFileInDt; }
			set { this.SvFileInDt = value; }
		}

		[IgnoreAttribute()]
		public override System.Guid UserStamp
		{
			get { return this.SvFileInUs; }
			set { this.SvFileInUs = value; }
		}

		[IgnoreAttribute()]
		public override eMedicalType MedicalType
		{
			// Both values are fixed for the type and have no setter, so an SvFileIn never reports
			// health data.
			get { return eMedicalType.SvFileIn; }
		}

		[IgnoreAttribute()]
		public override Boolean ContainsHealthData
		{
			get { return false; }
		}
		#endregion



		#region Constructors

		public SvFileIn()
		{
		    // FileName starts as an empty string rather than null, which matches the DisplayFormat
		    // setting on the property that keeps empty strings as they are.
		    this.FileName = "";
		    
			// The collections start empty so the NavigationCollections array holds no nulls unless
			// InitWith later copies one in from another instance.
			this.SvAnrs = new HashSet<SvAnr>();
			this.SvArls = new HashSet<SvArl>();
			this.SvMessageServices = new HashSet<SvMessageService>();
			this.SvRsps = new HashSet<SvRsp>();
			this.SvStandardizedFileIns = new HashSet<SvStandardizedFileIn>();
			
		}

		public SvFileIn(SvFileIn _rhs)
		 :  this ()
		{
		    this.SvFileInId = _rhs.SvFileInId;
            // After these branches SvFileInTs is null when _rhs.SvFileInTs is null, and otherwise
            // holds the same bytes. When it is assigned, the array reference is shared, not
            // copied.
            if (this.SvFileInTs == null && _rhs.SvFileInTs != null)
            {
                this.SvFileInTs = _rhs.SvFileInTs;
            }
            else if (this.SvFileInTs != null && _rhs.SvFileInTs == null)
            {
                this.SvFileInTs = _rhs.SvFileInTs;
            }
            else if (_rhs.SvFileInTs != null && this.SvFileInTs != null)
            {
                if (!this.SvFileInTs.SequenceEqual(_rhs.SvFileInTs))
                {
                    this.SvFileInTs = _rhs.SvFileInTs;
                }
            }

			this.SvFileInUs = _rhs.SvFileInUs;
			this.SvFileInDt = _rhs.SvFileInDt;
			this.SvMessageInId = _rhs.SvMessageInId;
			this.FileName = _rhs.FileName;
			// The byte array is shared by reference, so changing its bytes through one instance
			// also changes what the other instance sees.
			this.BinaryDatas = _rhs.BinaryDatas;
			this.ContentDescription = _rhs.ContentDescription;
			this.ContentType = _rhs.ContentType;
			
		}
		#endregion

		#region Methods

		/// <summary>
		/// Starts from the base result and sets it to true whenever a field here is overwritten.
		/// The id and stamp fields are only considered when _includeMedicalProperties is set.
		/// </summary>
		protected override bool InitWith(SvFileIn _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
		    bool result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
		    
		    if (_includeMedicalProperties)
		    {
		        if (this.SvFileInId != _rhs.SvFileInId)
		        {
		            this.SvFileInId = _rhs.SvFileInId;
		            result = true;
		        }
                if ((this.SvFileInTs == null && _rhs.SvFileInTs != null) || 
                    (this.SvFileInTs != null && _rhs.SvFileInTs == null))
                {
                    this.SvFileInTs = _rhs.SvFileInTs;
                    // The timestamp is copied either way, but the copy only counts as a change
                    // when _includeTimeStampChanges is true; otherwise result keeps its earlier
                    // value.
                    result |= _includeTimeStampChanges;
                }
                else
                {
                    if (_rhs.SvFileInTs != null
                        && this.SvFileInTs != null)
                    {
                        if (!this.SvFileInTs.SequenceEqual(_rhs.SvFileInTs))
                        {
                            this.SvFileInTs = _rhs.SvFileInTs;
                            result |= _includeTimeStampChanges;
                        }
                    }

                }
		        // An empty user stamp on _rhs never overwrites a set one here, and it does not
		        // count as a change.
		        if (this.SvFileInUs != _rhs.SvFileInUs && _rhs.SvFileInUs != Guid.Empty)
		        {
		            this.SvFileInUs = _rhs.SvFileInUs;
		            result = true;
		        }
		        // Milliseconds are removed before comparing, so 10:00:00.250 and 10:00:00.900 both
		        // become 10:00:00.000 and count as equal. Ticks finer than a millisecond are still
		        // compared.
		        if (this.SvFileInDt.AddMilliseconds(-this.SvFileInDt.Millisecond)
		            != _rhs.SvFileInDt.AddMilliseconds(-_rhs.SvFileInDt.Millisecond))
		        {
		            this.SvFileInDt = _rhs.SvFileInDt;
		            result = true;
		        }
		    }
		    if (this.SvMessageInId != _rhs.SvMessageInId)
		    {
		        this.SvMessageInId = _rhs.SvMessageInId;
		        result = true;
		    }
		    if (this.FileName != _rhs.FileName)
		    {
		        this.FileName = _rhs.FileName;
		        result = true;
		    }
            if ((this.BinaryDatas == null && _rhs.BinaryDatas != null) || 
                (this.BinaryDatas != null && _rhs.BinaryDatas == null) ||
                (this.BinaryDatas != null && _rhs.BinaryDatas != null && !this.BinaryDatas.SequenceEqual(_rhs.BinaryDatas)))
            {
                this.BinaryDatas = _rhs.BinaryDatas;
                result = true;
            }
		    if (this.ContentDescription != _rhs.ContentDescription)
		    {
		        this.ContentDescription = _rhs.ContentDescription;
		        result = true;
		    }
		    if (this.ContentType != _rhs.ContentType)
		    {
		        this.ContentType = _rhs.ContentType;
		        result = true;
		    }
		    
		    // Always counts as a change. The collection references from _rhs are taken over as
		    // they are, so both instances then share the same collection objects.
		    if (_includeNavigationProperties)
		    {
                result = true;

		        this.SvAnrs = _rhs.SvAnrs;
		        this.SvArls = _rhs.SvArls;
		        this.SvMessageIn = _rhs.SvMessageIn;
		        this.SvMessageServices = _rhs.SvMessageServices;
		        this.SvRsps = _rhs.SvRsps;
		        this.SvStandardizedFileIns = _rhs.SvStandardizedFileIns;
		    }
		    
		    return result;
		}

		/// <summary>
		/// For each field, a value that was edited away from the historical value wins only if the
		/// updated value still equals the historical one. For example, with historical "a.pdf",
		/// edited "b.pdf" and updated "a.pdf", the result is "b.pdf". If updated is "c.pdf"
		/// instead, the result is "c.pdf". Navigation properties are not merged here.
		/// </summary>
		protected override void Merge(SvFileIn _historycalEntity, SvFileIn _updatedEntity, SvFileIn _editedEntity)
		{
            
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			
			if (_historycalEntity.SvMessageInId != _editedEntity.SvMessageInId)
			{
				if (_historycalEntity.SvMessageInId == _updatedEntity.SvMessageInId)
					this.SvMessageInId = _editedEntity.SvMessageInId;
				else
					this.SvMessageInId = _updatedEntity.SvMessageInId;
			}
			else
			{
				this.SvMessageInId = _updatedEntity.SvMessageInId;
			}
			if (_historycalEntity.FileName != _editedEntity.FileName)
			{
				if (_historycalEntity.FileName == _updatedEntity.FileName)
					this.FileName = _editedEntity.FileName;
				else
					this.FileName = _updatedEntity.FileName;
			}
			else
			{
				this.FileName = _updatedEntity.FileName;
			}
			// Byte arrays are compared by content here, as in InitWith and IsSame. Two arrays with
			// equal bytes count as the same.
			if (!SameBytes(_historycalEntity.BinaryDatas, _editedEntity.BinaryDatas))
			{
				if (SameBytes(_historycalEntity.BinaryDatas, _updatedEntity.BinaryDatas))
					this.BinaryDatas = _editedEntity.BinaryDatas;
				else
					this.BinaryDatas = _updatedEntity.BinaryDatas;
			}
			else
			{
				this.BinaryDatas = _updatedEntity.BinaryDatas;
			}
			if (_historycalEntity.ContentDescription != _editedEntity.ContentDescription)
			{
				if (_historycalEntity.ContentDescription == _updatedEntity.ContentDescription)
					this.ContentDescription = _editedEntity.ContentDescription;
				else
					this.ContentDescription = _updatedEntity.ContentDescription;
			}
			else
			{
				this.ContentDescription = _updatedEntity.ContentDescription;
			}
			if (_historycalEntity.ContentType != _editedEntity.ContentType)
			{
				if (_historycalEntity.ContentType == _updatedEntity.ContentType)
					this.ContentType = _editedEntity.ContentType;
				else
					this.ContentType = _updatedEntity.ContentType;
			}
			else
			{
				this.ContentType = _updatedEntity.ContentType;
			}
			
		}
		/// <summary>
		/// Uses the same checks as InitWith but only reports whether they pass. Here an empty
		/// SvFileInUs on _rhs counts as a difference, and timestamp bytes are always compared when
		/// medical properties are included. Navigation properties are not compared.
		/// </summary>
		public override bool IsSame(SvFileIn _rhs, bool _includeMedicalProperties)
		{
		    if(!base.IsSame(_rhs, _includeMedicalProperties))
		        return false;
		    if (_includeMedicalProperties)
		    {
		        if (this.SvFileInId != _rhs.SvFileInId)
		            return false;
                if ((this.SvFileInTs == null && _rhs.SvFileInTs != null) ||
                    (this.SvFileInTs != null && _rhs.SvFileInTs == null) ||
                    (this.SvFileInTs != null && _rhs.SvFileInTs != null && !this.SvFileInTs.SequenceEqual(_rhs.SvFileInTs)))
                    return false;
		        if (this.SvFileInUs != _rhs.SvFileInUs)
		            return false;
		        if (this.SvFileInDt.AddMilliseconds(-this.SvFileInDt.Millisecond)
		            != _rhs.SvFileInDt.AddMilliseconds(-_rhs.SvFileInDt.Millisecond))
		            return false;
		        
		    }
		    if (this.SvMessageInId != _rhs.SvMessageInId)
		        return false;
		    if (this.FileName != _rhs.FileName)
		        return false;
            if ((this.BinaryDatas == null && _rhs.BinaryDatas != null) ||
                (this.BinaryDatas != null && _rhs.BinaryDatas == null) ||
                (this.BinaryDatas != null && _rhs.BinaryDatas != null && !this.BinaryDatas.SequenceEqual(_rhs.BinaryDatas)))
                return false;
		    if (this.ContentDescription != _rhs.ContentDescription)
		        return false;
		    if (this.ContentType != _rhs.ContentType)
		        return false;
		    
		    return true;
		}
		#endregion

		#region Properties
		
		
		
		
		/// <summary>
		/// The value behind Id. InitWith and IsSame only look at it when medical properties are
		/// included.
		/// </summary>
		public System.Guid SvFileInId { get; set; }
		
        /// <summary>
        /// Compared by content, not by reference, in InitWith and IsSame.
        /// </summary>
        public System.Byte[] SvFileInTs { get; set; }
		
		
		
		public System.Guid SvFileInUs { get; set; }
		
		
		
        public System.DateTime SvFileInDt { get; set; }
		
		
		
		/// <summary>
		/// Also written by the id setter that is passed in NavigationProperties.
		/// </summary>
		public System.Guid SvMessageInId { get; set; }
		
		
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		
		public System.String FileName { get; set; }
		
		
		
		public System.Byte[] BinaryDatas { get; set; }
		
		
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		
		public System.String ContentDescription { get; set; }
		
		
		
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		
		public System.String ContentType { get; set; }
		
		
		
		#endregion

		#region Navigation Properties
		
		
		
		[IgnoreAttribute()]
		public ICollection<SvAnr> SvAnrs { get; private set; }
		
		
		
		
		[IgnoreAttribute()]
		public ICollection<SvArl> SvArls { get; private set; }
		
		
		
		
		[IgnoreAttribute()]
		public SvMessageIn SvMessageIn { get; set; }
		
		
		
		[IgnoreAttribute()]
		public ICollection<SvMessageService> SvMessageServices { get; private set; }
		
		
		
		
		[IgnoreAttribute()]
		public ICollection<SvRsp> SvRsps { get; private set; }
		
		
		
		
		[IgnoreAttribute()]
		public ICollection<SvStandardizedFileIn> SvStandardizedFileIns { get; private set; }
		
		
		
		#endregion

		#region ReferenceData Navigation Properties
		#endregion

		#region Navigation Collections

		// This is faster than reflection
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				// The array reads the collections the properties hold at the time of the call, so
				// after InitWith with navigation properties it yields the other instance's
				// collections. SvMessageIn is a single object, not a collection, so it is exposed
				// through NavigationProperties instead.
				return new IEnumerable<IStructuredEntity>[]{
				this.SvAnrs,
				this.SvArls,
				this.SvMessageServices,
				this.SvRsps,
				this.SvStandardizedFileIns};
			}
		}

		#endregion
		
		#region Navigation Properties

		// This is faster than reflection
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// The three lambdas set the related SvMessageIn, return it, and write its id into
				// SvMessageInId, in that order of arguments.
				return new NavigationProperty[]{
				new NavigationProperty(
				(e) => { this.SvMessageIn = (SvMessageIn)e; },
                () => { return this.SvMessageIn; },
				(id) => { this.SvMessageInId = id; })};
			}
		}

		#endregion

	}
}
