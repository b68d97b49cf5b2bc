/*
 * Holds one row of the SQLite table "PathologyHistory", which links a pathology to a patient with
 * optional start and end dates and a flag for manual creation. The id, timestamp bytes, user stamp
 * and date columns are also exposed to the base class through Id, TimeStampDatas, UserStamp and
 * TimeStamp. The copy constructor copies column values only, while InitWith updates an existing
 * instance in place and reports whether anything changed. Merge does a three-way merge of the
 * business columns, and IsSame compares two rows with the same rules that InitWith uses. The two
 * navigation members give the base class the Patient link and the Prescriptions collection for
 * serialization.
 */
using System.Linq;

namespace Selvolia.Medical.Objects
{
///<summary>
/// Describes a patient associated pathology.
/// </summary> 
 [SQLite.TableAttribute("PathologyHistory")]
  public   class PathologyHistory : AlbusAirMobileObject<PathologyHistory>
  {          //======================================
	      public PathologyHistory()
	      {
        	 // Starts with an empty set so that NavigationCollections never hands the base class a
        	 // null collection; InitWith may later replace it with another instance's collection.
        	 Prescriptions = new System.Collections.Generic.HashSet<Prescription>();
          }                           //======================================
	      public PathologyHistory(PathologyHistory _rhs) : this()
	      {
        	 PathologyHistoryId = _rhs.PathologyHistoryId;
        	 // After this(), PathologyHistoryTs is still null, so only the first branch can fire:
        	 // a non-null source array is taken by reference, not cloned, and a null source leaves
        	 // it null.
        	 if(PathologyHistoryTs == null && _rhs.PathologyHistoryTs != null || PathologyHistoryTs != null && _rhs.PathologyHistoryTs == null)
        		 PathologyHistoryTs = _rhs.PathologyHistoryTs;
        	 else if(_rhs.PathologyHistoryTs != null && PathologyHistoryTs != null && !PathologyHistoryTs.SequenceEqual(_rhs.PathologyHistoryTs))
        		 PathologyHistoryTs = _rhs.PathologyHistoryTs;
        	 PathologyHistoryUs = _rhs.PathologyHistoryUs;
        	 PathologyHistoryDt = _rhs.PathologyHistoryDt;
        	 // Navigation properties (Patient, Prescriptions) are not copied here; only the column
        	 // values are.
        	 PathologyId = _rhs.PathologyId;
        	 PatientId = _rhs.PatientId;
        	 EndDate = _rhs.EndDate;
        	 StartDate = _rhs.StartDate;
        	 ManuallyCreated = _rhs.ManuallyCreated;
	      }

          //======================================
      protected override bool InitWith(PathologyHistory _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
      {   bool lChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges) ;
        	 // Id, timestamp, user stamp and date are synchronized only on request; the business
        	 // columns below are always compared and copied.
        	 if(_includeMedicalProperties)
        	 {   if(PathologyHistoryId != _rhs.PathologyHistoryId)
        		 { PathologyHistoryId  = _rhs.PathologyHistoryId;    lChanged = true ;
        		 }
        		 // Covers the cases where exactly one side is null or both arrays differ byte by
        		 // byte; such a change marks the object changed only when _includeTimeStampChanges
        		 // is set.
        		 if(PathologyHistoryTs == null && _rhs.PathologyHistoryTs != null || PathologyHistoryTs != null && _rhs.PathologyHistoryTs == null)
        		 { PathologyHistoryTs  = _rhs.PathologyHistoryTs;    lChanged |= _includeTimeStampChanges ;
        		 }
        		 else if(_rhs.PathologyHistoryTs != null && PathologyHistoryTs != null && !PathologyHistoryTs.SequenceEqual(_rhs.PathologyHistoryTs))
        		 { PathologyHistoryTs  = _rhs.PathologyHistoryTs;    lChanged |= _includeTimeStampChanges ;
        		 }
        		 // An empty source user stamp never overwrites the current one, so a source
        		 // without a known user keeps the existing stamp.
        		 if(PathologyHistoryUs != _rhs.PathologyHistoryUs
        		 && _rhs.PathologyHistoryUs != System.Guid.Empty)
        		 { PathologyHistoryUs  = _rhs.PathologyHistoryUs;    lChanged = true ;
        		 }
        		 // Subtracting the Millisecond component makes values that differ only in
        		 // milliseconds compare equal: 10:00:00.250 and 10:00:00.900 both become
        		 // 10:00:00.000, so nothing is copied and lChanged stays as it was.
        		 if(PathologyHistoryDt.AddMilliseconds(-PathologyHistoryDt.Millisecond)
						               != _rhs.PathologyHistoryDt.AddMilliseconds(-_rhs.PathologyHistoryDt.Millisecond))
        		 { PathologyHistoryDt  = _rhs.PathologyHistoryDt;    lChanged = true ;
        		 }
        	 }
        	 if(PathologyId         != _rhs.PathologyId)
        	 { PathologyId           = _rhs.PathologyId;             lChanged = true ;
        	 }
        	 if(PatientId           != _rhs.PatientId)
        	 { PatientId             = _rhs.PatientId;               lChanged = true ;
        	 }
        	 // Nullable dates count as changed when exactly one side is null, or when both have
        	 // values that still differ after their milliseconds are dropped.
        	 if(EndDate == null && _rhs.EndDate != null
						           || EndDate != null && _rhs.EndDate == null
								     || EndDate.HasValue && _rhs.EndDate.HasValue
								     && EndDate.Value.AddMilliseconds(-EndDate.Value.Millisecond)
						               != _rhs.EndDate.Value.AddMilliseconds(-_rhs.EndDate.Value.Millisecond))
        	 { EndDate               = _rhs.EndDate;                 lChanged = true ;
        	 }
        	 if(StartDate == null && _rhs.StartDate != null
						           || StartDate != null && _rhs.StartDate == null
								     || StartDate.HasValue && _rhs.StartDate.HasValue
								     && StartDate.Value.AddMilliseconds(-StartDate.Value.Millisecond)
						               != _rhs.StartDate.Value.AddMilliseconds(-_rhs.StartDate.Value.Millisecond))
        	 { StartDate             = _rhs.StartDate;               lChanged = true ;
        	 }
        	 if(ManuallyCreated     != _rhs.ManuallyCreated)
        	 { ManuallyCreated       = _rhs.ManuallyCreated;         lChanged = true ;
        	 }
        	 // Navigation references are assigned without comparing them, so asking for them
        	 // always reports a change, and the Prescriptions collection then becomes shared with
        	 // _rhs.
        	 if(_includeNavigationProperties)
        	 { lChanged = true ;
        		   Patient         = _rhs.Patient;
        		   Prescriptions   = _rhs.Prescriptions;
        	 }
        	 // True if any copied column differed, or if navigation properties were requested; a
        	 // timestamp-only difference counts only with _includeTimeStampChanges.
        	 return lChanged ;
          }                           //======================================
      /// <summary>
      /// Three-way merge against _historycalEntity: a field takes the edited value only when the
      /// edit changed it and the update did not; otherwise it takes the updated value. For
      /// PatientId with historical A, updated A and edited B the result is B; with historical A,
      /// updated C and edited B the update wins with C.
      /// </summary>
      protected override void Merge(PathologyHistory _historycalEntity, PathologyHistory _updatedEntity, PathologyHistory _editedEntity)
      {   base.Merge(_historycalEntity, _updatedEntity, _editedEntity) ;
        	 if(_historycalEntity.PathologyId != _editedEntity.PathologyId)
        	 { if(_historycalEntity.PathologyId == _updatedEntity.PathologyId) PathologyId = _editedEntity.PathologyId;
        	   else PathologyId = _updatedEntity.PathologyId;
        	 }
        	 else PathologyId = _updatedEntity.PathologyId;
        	 if(_historycalEntity.PatientId != _editedEntity.PatientId)
        	 { if(_historycalEntity.PatientId == _updatedEntity.PatientId) PatientId = _editedEntity.PatientId;
        	   else PatientId = _updatedEntity.PatientId;
        	 }
        	 else PatientId = _updatedEntity.PatientId;
        	 // Unlike InitWith and IsSame, the dates are compared exactly here, milliseconds
        	 // included, so a millisecond-only edit counts as a change.
        	 if(_historycalEntity.EndDate != _editedEntity.EndDate)
        	 { if(_historycalEntity.EndDate == _updatedEntity.EndDate) EndDate = _editedEntity.EndDate;
        	   else EndDate = _updatedEntity.EndDate;
        	 }
        	 else EndDate = _updatedEntity.EndDate;
        	 if(_historycalEntity.StartDate != _editedEntity.StartDate)
        	 { if(_historycalEntity.StartDate == _updatedEntity.StartDate) StartDate = _editedEntity.StartDate;
        	   else StartDate = _updatedEntity.StartDate;
        	 }
        	 else StartDate = _updatedEntity.StartDate;
        	 if(_historycalEntity.ManuallyCreated != _editedEntity.ManuallyCreated)
        	 { if(_historycalEntity.ManuallyCreated == _updatedEntity.ManuallyCreated) ManuallyCreated = _editedEntity.ManuallyCreated;
        	   else ManuallyCreated = _updatedEntity.ManuallyCreated;
        	 }
        	 else ManuallyCreated = _updatedEntity.ManuallyCreated;
          }

          //======================================
      public override bool IsSame(PathologyHistory _rhs, bool _includeMedicalProperties)
      {   if(!base.IsSame(_rhs, _includeMedicalProperties)) return false ;
        	 // Mirrors the rules of InitWith, with one difference: an empty user stamp on _rhs
        	 // still makes the rows differ, whereas InitWith would ignore it.
        	 if(_includeMedicalProperties)
        	 { if(PathologyHistoryId != _rhs.PathologyHistoryId) return false ;
        		 // Timestamp bytes must match exactly, or both be null, regardless of any
        		 // timestamp flag.
        		 if(PathologyHistoryTs == null && _rhs.PathologyHistoryTs != null || PathologyHistoryTs != null && _rhs.PathologyHistoryTs == null
						               || PathologyHistoryTs != null && _rhs.PathologyHistoryTs != null && !PathologyHistoryTs.SequenceEqual(_rhs.PathologyHistoryTs)) 
						               return false ;
        		 if(PathologyHistoryUs != _rhs.PathologyHistoryUs) return false ;
        		 if(PathologyHistoryDt.AddMilliseconds(-PathologyHistoryDt.Millisecond)
						               != _rhs.PathologyHistoryDt.AddMilliseconds(-_rhs.PathologyHistoryDt.Millisecond))
						               return false; 
        	 }
        	 // Navigation properties are never compared; two rows with different Patient or
        	 // Prescriptions references can still be the same.
        	 if(PathologyId         != _rhs.PathologyId)     return false ;
        	 if(PatientId           != _rhs.PatientId)       return false ;
        	 if(EndDate == null && _rhs.EndDate != null
						           || EndDate != null && _rhs.EndDate == null
								     || EndDate.HasValue && _rhs.EndDate.HasValue
								     && EndDate.Value.AddMilliseconds(-EndDate.Value.Millisecond)
						               != _rhs.EndDate.Value.AddMilliseconds(-_rhs.EndDate.Value.Millisecond))
						               return false ; 
        	 if(StartDate == null && _rhs.StartDate != null
						           || StartDate != null && _rhs.StartDate == null
								     || StartDate.HasValue && _rhs.StartDate.HasValue
								     && StartDate.Value.AddMilliseconds(-StartDate.Value.Millisecond)
						               != _rhs.StartDate.Value.AddMilliseconds(-_rhs.StartDate.Value.Millisecond))
						               return false ; 
        	 if(ManuallyCreated     != _rhs.ManuallyCreated) return false ;
        	 return true ;
          }                           //======================================

	      //=====================================================================
	      // Properties to be mapped in table
	      //=====================================================================
	       public System.Guid PathologyHistoryId
	       { get ;set ;
	       }
	       /// <summary>
	       /// Raw row-version bytes, compared element by element with SequenceEqual rather than by
	       /// reference.
	       /// </summary>
	       public byte[] PathologyHistoryTs
	       { get ;set ;
	       }
	       /// <summary>
	       /// User stamp column; InitWith treats Guid.Empty here as "no value" and does not copy
	       /// it.
	       /// </summary>
	       public System.Guid PathologyHistoryUs
	       { get ;set ;
	       }
	       /// <summary>
	       /// Compared everywhere with its milliseconds removed, except in Merge, which does not
	       /// touch it.
	       /// </summary>
	       public System.DateTime PathologyHistoryDt
	       { get ;set ;
	       }
	       /// <summary>
	       /// Foreign key of the linked pathology; unlike PatientId it has no navigation descriptor
	       /// in NavigationProperties.
	       /// </summary>
	       public System.Guid PathologyId
	       { get ;set ;
	       }
	       /// <summary>
	       /// Foreign key of Patient; the id setter in NavigationProperties writes it when the link
	       /// is resolved by id.
	       /// </summary>
	       public System.Guid PatientId
	       { get ;set ;
	       }
	       /// <summary>
	       /// Null means no end date has been set.
	       /// </summary>
	       public System.DateTime? EndDate
	       { get ;set ;
	       }
	       public System.DateTime? StartDate
	       { get ;set ;
	       }
	       /// <summary>
	       /// Always included in comparison and merge, whatever the flags are.
	       /// </summary>
	       public bool ManuallyCreated
	       { get ;set ;
	       }
	      //=====================================================================
	      // Sub Containers & Navigation properties For Serialization/Materialization
	      //=====================================================================
      protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
      {   get
	      { var lItemsList = new System.Collections.Generic.List<System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>>() ;
	        // The only child collection exposed to the base class; an empty set still yields one
	        // entry in the outer list.
	        lItemsList.Add(Prescriptions) ;
	        return lItemsList ;
	      }
      }

      /// <summary>
      /// Builds a new descriptor list on each read.
      /// </summary>
      protected override System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
      {   get
	      { var lItemsList = new System.Collections.Generic.List<Selvolia.Data.Entity.NavigationProperty>() ;
		        // The descriptor bundles a setter, a getter and an id setter for Patient, so the
		        // base class can attach a materialized Patient object or just record its
		        // PatientId.
		        lItemsList.Add(new Selvolia.Data.Entity.NavigationProperty( (Selvolia.Data.Entity.IStructuredEntity e) => { this.Patient = (Patient)e ; }, 
		        		()=>{ return this.Patient ; }, (System.Guid id) => { PatientId = id ;
		        	}) ) ;
	        return lItemsList ;
	      }
      }

	      //=====================================================================
	      // Properties to be ignored
	      //=====================================================================
        [SQLite.IgnoreAttribute]
     public Patient Patient
     { get ;set ;
     }
        /// <summary>
        /// The setter is private, so outside code can change the contents of the collection but
        /// cannot swap the instance; only the constructor and InitWith assign it.
        /// </summary>
        [SQLite.IgnoreAttribute]
     public System.Collections.Generic.ICollection<Selvolia.Medical.Objects.Prescription> Prescriptions
     { get ;private set ;
     }
	      //=====================================================================
	      // Interface IEntity<PathologyHistory> Implementation
	      //=====================================================================
        [SQLite.IgnoreAttribute]
     public override System.Guid Id
     { get { return PathologyHistoryId ; } 
        // Id is an alias for the PathologyHistoryId column and is marked Ignore so the value is
        // not mapped a second time.
        set { PathologyHistoryId = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override byte[] TimeStampDatas
     { get { return PathologyHistoryTs ; } 
        // Writes through to PathologyHistoryTs and shares the array reference.
        set { PathologyHistoryTs = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override System.DateTime TimeStamp
     { get { return PathologyHistoryDt ; } 
        // Writes through to PathologyHistoryDt.
        set { PathologyHistoryDt = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override System.Guid UserStamp
     { get { return PathologyHistoryUs ; } 
        // Writes through to PathologyHistoryUs.
        set { PathologyHistoryUs = value ; }
     }
        /// <summary>
        /// Fixed type tag for this entity; it has no setter.
        /// </summary>
        [SQLite.IgnoreAttribute]
     public override eMedicalType MedicalType
     { get { return eMedicalType.PathologyHistory ; }
     }
        /// <summary>
        /// This entity always reports that it holds no health data.
        /// </summary>
        [SQLite.IgnoreAttribute]
     public override bool ContainsHealthData
     { get { return false ; }
     }
  }
}
