/*
 * Stores one lot file record as a row of the SQLite table "LotFile" and maps the base class's
 * generic identity and stamp members onto its own LotFileId, LotFileTs, LotFileUs and LotFileDt
 * columns. The copy constructor and InitWith copy values from another instance, and InitWith
 * reports whether anything changed. Merge resolves a three-way conflict between historical,
 * updated and edited snapshots. IsSame compares two instances field by field. InitWith and IsSame
 * ignore the millisecond component of dates, while Merge compares them exactly. The FseDreLots
 * collection and the SvMessageOut reference are marked Ignore, so they are not columns, and are
 * handed to the base class through NavigationCollections and NavigationProperties.
 */
namespace Selvolia.Medical.Objects
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using global::Selvolia.Data.Entity;

	using SQLite;
	using System.ComponentModel.DataAnnotations;
	// use alias
	using attr = System.ComponentModel.DataAnnotations.DisplayAttribute;

    /// <summary>
    /// Is the LotFile class
    /// </summary>
    [Table("LotFile")]
    public class LotFile : AlbusAirMobileObject<LotFile>
    {
        #region Identity
        /// <summary>
        /// The base Id reads and writes LotFileId, and [Ignore] stops SQLite from mapping the same
        /// value as a second column.
        /// </summary>
        [Ignore]
        public override System.Guid Id
        {
            get
            {
                return this.LotFileId;
            }

            set
            {
                this.LotFileId = value;
            }
        }

        /// <summary>
        /// The base timestamp bytes are kept in LotFileTs, so this property adds no column of its
        /// own.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return this.LotFileTs;
            }

            set
            {
                this.LotFileTs = value;
            }
        }

        [Ignore]  
        public override System.DateTime TimeStamp
        {
            get
            {
                return this.LotFileDt;
            }

            set
            {
                this.LotFileDt = value;
            }
        }

        [Ignore]
        public override System.Guid UserStamp
        {
            get
            {
                return this.LotFileUs;
            }

            set
            {
                this.LotFileUs = value;
            }
        }

        /// <summary>
        /// A fixed type tag that has no setter, so every LotFile reports eMedicalType.LotFile.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.LotFile;
            }
        }

        /// <summary>
        /// Returns a constant false for this type.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }

        #endregion

        // Default constructors

        /// <summary>
        /// Is the LotFile default constructor
        /// </summary>
        public LotFile()
        {
            // The strings start empty rather than null, and DisplayFormat(ConvertEmptyStringToNull
            // = false) on these properties keeps them empty.
            this.FileName = "";
            this.FileHeader = "";
            this.FileFooter = "";
            // Sets a fixed default date instead of leaving the DateTime default of year 1.
            this.CreationDate = new System.DateTime(1899,12,31);
            // The collection starts empty, so code that walks NavigationCollections never meets a
            // null FseDreLots.
            this.FseDreLots = new HashSet<FseDreLot>();
        }

        /// <summary>
        /// Is the LotFile copy constructor
        /// </summary>
        /// <param name="_rhs">Is an other instance</param>
        public LotFile(LotFile _rhs) : this()
        {
            // Because this() runs first, FseDreLots stays a fresh empty set and SvMessageOut stays
            // unset, so only the scalar columns are carried over.
            this.LotFileId = _rhs.LotFileId;
			// this() never sets LotFileTs, so it is null here and the first branch assigns
			// whenever _rhs has a timestamp. The array reference is shared with _rhs, not cloned.
			if (((this.LotFileTs == null) && (_rhs.LotFileTs != null)) || ((this.LotFileTs != null) && (_rhs.LotFileTs == null)))
			{
		        this.LotFileTs = _rhs.LotFileTs;
			}
			else if ((_rhs.LotFileTs != null) && (this.LotFileTs != null) && !(this.LotFileTs.SequenceEqual(_rhs.LotFileTs)))
			{
		        this.LotFileTs = _rhs.LotFileTs;
			}
            this.LotFileUs = _rhs.LotFileUs;
            this.LotFileDt = _rhs.LotFileDt;
            // Only the foreign key is copied, not the SvMessageOut object it refers to.
            this.SvMessageOutId = _rhs.SvMessageOutId;
            this.FileName = _rhs.FileName;
            this.CreationDate = _rhs.CreationDate;
            this.FileHeader = _rhs.FileHeader;
            this.FileFooter = _rhs.FileFooter;
            this.History = _rhs.History;
            this.SendDate = _rhs.SendDate;
        }

		/// <summary>
		/// Starts from the base class's result and sets it to true whenever a field is overwritten.
		/// The identity and stamp columns are compared only when _includeMedicalProperties is set.
		/// </summary>
		protected override bool InitWith(LotFile _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var result = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.LotFileId != _rhs.LotFileId)
                {
                    this.LotFileId = _rhs.LotFileId;
                    result = true;
                }

				// A timestamp change is always copied but counts toward the result only when
				// _includeTimeStampChanges is true.
				if (((this.LotFileTs == null) && (_rhs.LotFileTs != null)) || ((this.LotFileTs != null) && (_rhs.LotFileTs == null)))
				{
			        this.LotFileTs = _rhs.LotFileTs;
			        result |= _includeTimeStampChanges;
				}
				else if ((_rhs.LotFileTs != null) && (this.LotFileTs != null) && !(this.LotFileTs.SequenceEqual(_rhs.LotFileTs)))
				{
			        this.LotFileTs = _rhs.LotFileTs;
			        result |= _includeTimeStampChanges;
				}
                // An empty user stamp on the source never overwrites this one, so a known user is
                // not cleared, and skipping it leaves the result untouched.
                if ((this.LotFileUs != _rhs.LotFileUs) && (_rhs.LotFileUs != System.Guid.Empty))
                {
                    this.LotFileUs = _rhs.LotFileUs;
                    result = true;
                }

                // Subtracting each value's Millisecond drops that component before comparing. For
                // example, 10:00:00.123 and 10:00:00.999 both become 10:00:00.000, so nothing is
                // recorded as changed and this side keeps .123.
                if ((this.LotFileDt.AddMilliseconds(-this.LotFileDt.Millisecond) != _rhs.LotFileDt.AddMilliseconds(-_rhs.LotFileDt.Millisecond)))
                {
                    this.LotFileDt = _rhs.LotFileDt;
                    result = true;
                }
            }

            // The fields from here on are compared and copied whatever the flags are.
            if (this.SvMessageOutId != _rhs.SvMessageOutId)
            {
                this.SvMessageOutId = _rhs.SvMessageOutId;
                result = true;
            }

            if (this.FileName != _rhs.FileName)
            {
                this.FileName = _rhs.FileName;
                result = true;
            }

            if ((this.CreationDate.AddMilliseconds(-this.CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond)))
            {
                this.CreationDate = _rhs.CreationDate;
                result = true;
            }

            if (this.FileHeader != _rhs.FileHeader)
            {
                this.FileHeader = _rhs.FileHeader;
                result = true;
            }

            if (this.FileFooter != _rhs.FileFooter)
            {
                this.FileFooter = _rhs.FileFooter;
                result = true;
            }

            if (this.History != _rhs.History)
            {
                this.History = _rhs.History;
                result = true;
            }

            // Counts as a change when one side is null and the other is not, or when both have
            // values that differ beyond the millisecond component.
            if ((((this.SendDate == null) && (_rhs.SendDate != null))
                 || ((this.SendDate != null) && (_rhs.SendDate == null))
                 || ((this.SendDate != null) && (_rhs.SendDate != null) && (this.SendDate.Value.AddMilliseconds(-this.SendDate.Value.Millisecond) != _rhs.SendDate.Value.AddMilliseconds(-_rhs.SendDate.Value.Millisecond)))))
            {
                this.SendDate = _rhs.SendDate;
                result = true;
            }

			// The navigation members are assigned by reference and the result is forced to true
			// even if they were already equal.
			if (_includeNavigationProperties)
			{
				result = true;
 				this.FseDreLots = _rhs.FseDreLots; 
 				this.SvMessageOut = _rhs.SvMessageOut; 
			}

			return result;
		}

		/// <summary>
		/// Each field follows one rule. If edited differs from historical and updated still equals
		/// historical, the edit is kept; otherwise updated wins. For example, with historical "a"
		/// and edited "b", an updated "a" gives "b", but an updated "c" gives "c". This override
		/// leaves the identity, stamp and navigation members alone.
		/// </summary>
		protected override void Merge(LotFile _historycalEntity, LotFile _updatedEntity, LotFile _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // When both edited and updated changed the key away from historical, the updated value
            // wins.
            if (_historycalEntity.SvMessageOutId != _editedEntity.SvMessageOutId)
			{
                if (_historycalEntity.SvMessageOutId == _updatedEntity.SvMessageOutId)
                    this.SvMessageOutId = _editedEntity.SvMessageOutId;
                else
                    this.SvMessageOutId = _updatedEntity.SvMessageOutId;
			}
			else
				this.SvMessageOutId = _updatedEntity.SvMessageOutId;
            if (_historycalEntity.FileName != _editedEntity.FileName)
			{
                if (_historycalEntity.FileName == _updatedEntity.FileName)
                    this.FileName = _editedEntity.FileName;
                else
                    this.FileName = _updatedEntity.FileName;
			}
			else
				this.FileName = _updatedEntity.FileName;
            // Unlike InitWith and IsSame, Merge compares dates exactly, so a difference in
            // milliseconds alone counts as an edit.
            if (_historycalEntity.CreationDate != _editedEntity.CreationDate)
			{
                if (_historycalEntity.CreationDate == _updatedEntity.CreationDate)
                    this.CreationDate = _editedEntity.CreationDate;
                else
                    this.CreationDate = _updatedEntity.CreationDate;
			}
			else
				this.CreationDate = _updatedEntity.CreationDate;
            if (_historycalEntity.FileHeader != _editedEntity.FileHeader)
			{
                if (_historycalEntity.FileHeader == _updatedEntity.FileHeader)
                    this.FileHeader = _editedEntity.FileHeader;
                else
                    this.FileHeader = _updatedEntity.FileHeader;
			}
			else
				this.FileHeader = _updatedEntity.FileHeader;
            if (_historycalEntity.FileFooter != _editedEntity.FileFooter)
			{
                if (_historycalEntity.FileFooter == _updatedEntity.FileFooter)
                    this.FileFooter = _editedEntity.FileFooter;
                else
                    this.FileFooter = _updatedEntity.FileFooter;
			}
			else
				this.FileFooter = _updatedEntity.FileFooter;
            if (_historycalEntity.History != _editedEntity.History)
			{
                if (_historycalEntity.History == _updatedEntity.History)
                    this.History = _editedEntity.History;
                else
                    this.History = _updatedEntity.History;
			}
			else
				this.History = _updatedEntity.History;
            // A null-aware form of the same rule. The edit counts when null turns into a value, a
            // value turns into null, or two values differ.
            if ((((_historycalEntity.SendDate == null) && (_editedEntity.SendDate != null)) || ((_historycalEntity.SendDate != null) && (_editedEntity.SendDate == null)) || ((_historycalEntity.SendDate != null) && (_editedEntity.SendDate != null) && (_historycalEntity.SendDate.Value != _editedEntity.SendDate.Value))))
			{
                // The edited SendDate is kept only when updated still matches historical, meaning
                // both are null or both hold the same value.
                if (((_historycalEntity.SendDate == null) && (_updatedEntity.SendDate == null)) || ((_historycalEntity.SendDate != null) && (_updatedEntity.SendDate != null) && (_historycalEntity.SendDate.Value == _updatedEntity.SendDate.Value)))
                    this.SendDate = _editedEntity.SendDate;
                else
                    this.SendDate = _updatedEntity.SendDate;
			}
			else
				this.SendDate = _updatedEntity.SendDate;
		}

		/// <summary>
		/// Returns false at the first differing field, checking the base class first. The identity
		/// and stamp columns are compared only when _includeMedicalProperties is set, and the
		/// navigation members are never compared.
		/// </summary>
		public override bool IsSame(LotFile _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

            if (_includeMedicalProperties)
            {
                if (this.LotFileId != _rhs.LotFileId)
                    return false;
				// SequenceEqual compares the bytes, so two separate arrays with equal content
				// count as the same, while null against an array does not.
				if (((this.LotFileTs != null) && (_rhs.LotFileTs == null)) || ((this.LotFileTs == null) && (_rhs.LotFileTs != null)) || ((this.LotFileTs != null) && (_rhs.LotFileTs != null) && !(this.LotFileTs.SequenceEqual(_rhs.LotFileTs))))
                    return false;
                if (this.LotFileUs != _rhs.LotFileUs)
                    return false;
                // Like InitWith, this ignores the millisecond component, so values that differ
                // only in milliseconds are treated as equal.
                if (this.LotFileDt.AddMilliseconds(-this.LotFileDt.Millisecond) != _rhs.LotFileDt.AddMilliseconds(-_rhs.LotFileDt.Millisecond))
                    return false;
            }

            if (this.SvMessageOutId != _rhs.SvMessageOutId)
                return false;
            if (this.FileName != _rhs.FileName)
                return false;
            if (this.CreationDate.AddMilliseconds(-this.CreationDate.Millisecond) != _rhs.CreationDate.AddMilliseconds(-_rhs.CreationDate.Millisecond))
                return false;
            if (this.FileHeader != _rhs.FileHeader)
                return false;
            if (this.FileFooter != _rhs.FileFooter)
                return false;
            if (this.History != _rhs.History)
                return false;
            // Both null counts as equal, one null does not, and two values are compared without
            // their millisecond component.
            if (((this.SendDate == null && _rhs.SendDate != null) || (this.SendDate != null && _rhs.SendDate == null) || (this.SendDate != null && _rhs.SendDate != null && this.SendDate.Value.AddMilliseconds(-this.SendDate.Value.Millisecond) != _rhs.SendDate.Value.AddMilliseconds(-_rhs.SendDate.Value.Millisecond))))
                return false;

            return true;
		}

        #region Properties

        /// <summary>
        /// Is the LotFileId property
        /// </summary>
        public System.Guid LotFileId
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the raw bytes that TimeStampDatas exposes to the base class.
        /// </summary>
        public byte[] LotFileTs
        {
            get;
            set;
        }

        /// <summary>
        /// Is the LotFileUs property
        /// </summary>
        public System.Guid LotFileUs
        {
            get;
            set;
        }

        /// <summary>
        /// Is the LotFileDt property
        /// </summary>
        public System.DateTime LotFileDt
        {
            get;
            set;
        }

        /// <summary>
        /// Is the SvMessageOutId property
        /// </summary>
        public System.Guid? SvMessageOutId
        {
            get;
            set;
        }

        /// <summary>
        /// Is the FileName property
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Is the CreationDate property
        /// </summary>
        public System.DateTime CreationDate
        {
            get;
            set;
        }

        /// <summary>
        /// Is the FileHeader property
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FileHeader
        {
            get;
            set;
        }

        /// <summary>
        /// Is the FileFooter property
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string FileFooter
        {
            get;
            set;
        }

        /// <summary>
        /// Is the History property
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string History
        {
            get;
            set;
        }

        /// <summary>
        /// Is the SendDate property
        /// </summary>
        public System.DateTime? SendDate
        {
            get;
            set;
        }

        /// <summary>
        /// Is the collection of FseDreLots
        /// </summary>
        [Ignore]
 		public ICollection<FseDreLot> FseDreLots { get; private set; }
        #endregion

        #region Navigation properties

        /// <summary>
        /// Is the SvMessageOut navigation property
        /// </summary>
        [Ignore]
        public SvMessageOut SvMessageOut
        {
            get;
            set;
        }

		/// <summary>
		/// Gives the base class a single sequence, FseDreLots, so it can walk the child entities
		/// generically.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
                return new IEnumerable<IStructuredEntity>[]{
					this.FseDreLots};
			}
		}

		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// Bundles three lambdas for SvMessageOut: one sets the object from an untyped
				// value (casting it to SvMessageOut), one reads it back, and one writes an id into
				// SvMessageOutId. Generic code can use them to handle this reference without
				// knowing its type.
				return new NavigationProperty[] 
                {
						new NavigationProperty(
							_v => this.SvMessageOut = (SvMessageOut)_v, 
							() => this.SvMessageOut, 
							_id => this.SvMessageOutId = _id)
				};
 			}
		}
		#endregion
    }
}
