using System.Linq;

namespace Selvolia.Medical.Objects
{
///<summary>
///Describes a simple key value pair recordes.
///This object is used to keep user preferences settings values or
///any other global values associated to the user that needs to be
///synchronized with any device where the user connects. 
///</summary>
 [SQLite.TableAttribute("Parameter")]
  public   class Parameter : AlbusAirMobileObject<Parameter>
  {          //======================================
	      /// <summary>
	      /// The strings start out empty rather than null, so the comparisons and merges operate on
	      /// "" for a new record.
	      /// </summary>
	      public Parameter()
	      { 
        	 ParameterValueType = "" ;
        	 SerializedValue = "" ;
          }                           //======================================
	      public Parameter(Parameter _rhs) : this()
	      {
        	 ParameterId = _rhs.ParameterId;
        	 // After this() the timestamp is still null, so this amounts to taking
        	 // _rhs.ParameterTs whenever it is not null.
        	 if(ParameterTs == null && _rhs.ParameterTs != null || ParameterTs != null && _rhs.ParameterTs == null)
        		 ParameterTs = _rhs.ParameterTs;
        	 else if(_rhs.ParameterTs != null && ParameterTs != null && !ParameterTs.SequenceEqual(_rhs.ParameterTs))
        		 ParameterTs = _rhs.ParameterTs;
        	 ParameterUs = _rhs.ParameterUs;
        	 ParameterDt = _rhs.ParameterDt;
        	 ParameterType = _rhs.ParameterType;
        	 ParameterValueType = _rhs.ParameterValueType;
        	 SerializedValue = _rhs.SerializedValue;
        	 ParameterOwner = _rhs.ParameterOwner;
        	 MachineName = _rhs.MachineName;
	      }

          //======================================
      protected override bool InitWith(Parameter _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
      {   bool lChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges) ;
        	 // Id, timestamp, user stamp and date are only compared and copied when
        	 // _includeMedicalProperties is set. The remaining fields are always taken from _rhs.
        	 if(_includeMedicalProperties)
        	 {   if(ParameterId       != _rhs.ParameterId)
        		 { ParameterId         = _rhs.ParameterId;           lChanged = true ;
        		 }
        		 // A timestamp difference is copied but only marks the record changed when
        		 // _includeTimeStampChanges is set. The array reference from _rhs is assigned, not
        		 // its contents.
        		 if(ParameterTs == null && _rhs.ParameterTs != null || ParameterTs != null && _rhs.ParameterTs == null)
        		 { ParameterTs         = _rhs.ParameterTs;           lChanged |= _includeTimeStampChanges ;
        		 }
        		 else if(_rhs.ParameterTs != null && ParameterTs != null && !ParameterTs.SequenceEqual(_rhs.ParameterTs))
        		 { ParameterTs         = _rhs.ParameterTs;			  lChanged |= _includeTimeStampChanges ;
        		 }
        		 // An empty Guid coming from _rhs never overwrites the stored user stamp, so a
        		 // record without a stamp cannot erase a known one. IsSame still compares the two
        		 // stamps exactly, empty or not.
        		 if(ParameterUs          != _rhs.ParameterUs 
        		 && _rhs.ParameterUs != System.Guid.Empty)
        		 { ParameterUs         = _rhs.ParameterUs;           lChanged = true ;
        		 }
        		 // Both sides drop their millisecond part before comparing, so 10:00:00.250 and
        		 // 10:00:00.900 count as equal and no change is flagged. Ticks finer than a
        		 // millisecond are not removed by this subtraction.
        		 if(ParameterDt.AddMilliseconds(-ParameterDt.Millisecond)
						               != _rhs.ParameterDt.AddMilliseconds(-_rhs.ParameterDt.Millisecond))
        		 { ParameterDt 		   = _rhs.ParameterDt;	         lChanged = true ;
        		 }
        	 }
        	 if(ParameterType        != _rhs.ParameterType)
        	 { ParameterType          = _rhs.ParameterType;         lChanged = true ;
        	 }
        	 if(ParameterValueType != _rhs.ParameterValueType)
        	 { ParameterValueType   = _rhs.ParameterValueType;    lChanged = true ;
        	 }
        	 if(SerializedValue      != _rhs.SerializedValue)
        	 { SerializedValue        = _rhs.SerializedValue;       lChanged = true ;
        	 }
        	 if(ParameterOwner       != _rhs.ParameterOwner)
        	 { ParameterOwner         = _rhs.ParameterOwner;        lChanged = true ;
        	 }
        	 if(MachineName          != _rhs.MachineName)
        	 { MachineName            = _rhs.MachineName;           lChanged = true ;
        	 }
        	 // Parameter has no navigation properties, yet asking for them still always reports a
        	 // change.
        	 if(_includeNavigationProperties)
        	 { lChanged = true ;
        	 }
        	 return lChanged ;
          }                           //======================================
      /// <summary>
      /// Three-way merge for each field. When the local edit changed a field from the historical
      /// value and the server left it alone, the edit is kept. In every other case the server value
      /// wins, even if both sides changed it. For example, historical "A", updated "B" and edited
      /// "C" gives "B".
      /// </summary>
      protected override void Merge(Parameter _historycalEntity, Parameter _updatedEntity, Parameter _editedEntity)
      {   base.Merge(_historycalEntity, _updatedEntity, _editedEntity) ;
        	 if(_historycalEntity.ParameterType != _editedEntity.ParameterType)
        	 { if(_historycalEntity.ParameterType == _updatedEntity.ParameterType) ParameterType = _editedEntity.ParameterType;
        	   else ParameterType = _updatedEntity.ParameterType;
        	 }
        	 else ParameterType = _updatedEntity.ParameterType;
        	 if(_historycalEntity.ParameterValueType != _editedEntity.ParameterValueType)
        	 { if(_historycalEntity.ParameterValueType == _updatedEntity.ParameterValueType) ParameterValueType = _editedEntity.ParameterValueType;
        	   else ParameterValueType = _updatedEntity.ParameterValueType;
        	 }
        	 else ParameterValueType = _updatedEntity.ParameterValueType;
        	 if(_historycalEntity.SerializedValue != _editedEntity.SerializedValue)
        	 { if(_historycalEntity.SerializedValue == _updatedEntity.SerializedValue) SerializedValue = _editedEntity.SerializedValue;
        	   else SerializedValue = _updatedEntity.SerializedValue;
        	 }
        	 else SerializedValue = _updatedEntity.SerializedValue;
        	 if(_historycalEntity.ParameterOwner != _editedEntity.ParameterOwner)
        	 { if(_historycalEntity.ParameterOwner == _updatedEntity.ParameterOwner) ParameterOwner = _editedEntity.ParameterOwner;
        	   else ParameterOwner = _updatedEntity.ParameterOwner;
        	 }
        	 else ParameterOwner = _updatedEntity.ParameterOwner;
        	 if(_historycalEntity.MachineName != _editedEntity.MachineName)
        	 { if(_historycalEntity.MachineName == _updatedEntity.MachineName) MachineName = _editedEntity.MachineName;
        	   else MachineName = _updatedEntity.MachineName;
        	 }
        	 else MachineName = _updatedEntity.MachineName;
          }

          //======================================
      public override bool IsSame(Parameter _rhs, bool _includeMedicalProperties)
      {   if(!base.IsSame(_rhs, _includeMedicalProperties)) return false ;
        	 // When _includeMedicalProperties is false, records with different ids or stamps can
        	 // still compare as the same.
        	 if(_includeMedicalProperties)
        	 { if(ParameterId     != _rhs.ParameterId)     return false ;
        		 // A null against a non-null timestamp is a difference. Two arrays are compared
        		 // byte by byte, and two nulls are equal.
        		 if(ParameterTs == null && _rhs.ParameterTs != null || ParameterTs != null && _rhs.ParameterTs == null
						               || ParameterTs != null && _rhs.ParameterTs != null && !ParameterTs.SequenceEqual(_rhs.ParameterTs)) 
						               return false ;
        		 if(ParameterUs      != _rhs.ParameterUs)    return false ;
        		 // Milliseconds are ignored here too, so this agrees with InitWith's notion of
        		 // change.
        		 if(ParameterDt.AddMilliseconds(-ParameterDt.Millisecond)
						               != _rhs.ParameterDt.AddMilliseconds(-_rhs.ParameterDt.Millisecond))
						               return false; 
        	 }
        	 if(ParameterType      != _rhs.ParameterType)   return false ;
        	 if(ParameterValueType != _rhs.ParameterValueType) return false ;
        	 if(SerializedValue    != _rhs.SerializedValue) return false ;
        	 if(ParameterOwner     != _rhs.ParameterOwner)  return false ;
        	 if(MachineName        != _rhs.MachineName)     return false ;
        	 return true ;
          }                           //======================================

	      //=====================================================================
	      // Properties to be mapped in table
	      //=====================================================================
	       public System.Guid ParameterId
	       { get ;set ;
	       }
	       public byte[] ParameterTs
	       { get ;set ;
	       }
	       public System.Guid ParameterUs
	       { get ;set ;
	       }
	       public System.DateTime ParameterDt
	       { get ;set ;
	       }
	       public eParameterType ParameterType
	       { get ;set ;
	       }
	       /// <summary>
	       /// Empty strings are kept as empty and are not converted to null.
	       /// </summary>
	       [System.ComponentModel.DataAnnotations.DisplayFormatAttribute(ConvertEmptyStringToNull=false)]
	       public string ParameterValueType
	       { get ;set ;
	       }
	       public System.Guid? ParameterOwner
	       { get ;set ;
	       }
	       /// <summary>
	       /// An empty machine name stays empty and does not become null.
	       /// </summary>
	       [System.ComponentModel.DataAnnotations.DisplayFormatAttribute(ConvertEmptyStringToNull=false)]
	       public string MachineName
	       { get ;set ;
	       }
	      //=====================================================================
	      // Sub Containers & Navigation properties For Serialization/Materialization
	      //=====================================================================
      protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
      {   get
	      { var lItemsList = new System.Collections.Generic.List<System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>>() ;
	        // The list is empty because Parameter has no child collections.
	        return lItemsList ;
	      }
      }

      protected override System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
      {   get
	      { var lItemsList = new System.Collections.Generic.List<Selvolia.Data.Entity.NavigationProperty>() ;
	        // The list is empty because Parameter has no navigation properties.
	        return lItemsList ;
	      }
      }

     public string SerializedValue
     { get ;set ;
     }

	      //=====================================================================
	      // Interface IEntity<Parameter> Implementation
	      //=====================================================================
        [SQLite.IgnoreAttribute]
     public override System.Guid Id
     { get { return ParameterId ; } 
        // Id is a mapped alias for ParameterId and is not stored as a column of its own.
        set { ParameterId = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override byte[] TimeStampDatas
     { get { return ParameterTs ; } 
        // The timestamp is stored only in ParameterTs. This property passes through to it.
        set { ParameterTs = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override System.Guid UserStamp
     { get { return ParameterUs ; } 
        // This property passes through to ParameterUs.
        set { ParameterUs = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override System.DateTime TimeStamp
     { get { return ParameterDt ; } 
        // This property passes through to ParameterDt.
        set { ParameterDt = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override eMedicalType MedicalType
     { get { return eMedicalType.Parameter ; }
     }
        /// <summary>
        /// This property always returns false.
        /// </summary>
        [SQLite.IgnoreAttribute]
     public override bool ContainsHealthData
     { get { return false ; }
     }
  }


///<summary>
/// Describes a patient associated pathology.
/// </summary> 
 [SQLite.TableAttribute("PathologyHistory")]
  public   class PathologyHistory : AlbusAirMobileObject<PathologyHistory>
  {          //======================================
	      public PathologyHistory()
	      {
        	 // Prescriptions always starts as an empty set, so NavigationCollections never adds a
        	 // null entry for a newly built record.
        	 Prescriptions = new System.Collections.Generic.HashSet<Prescription>();
          }                           //======================================
	      public PathologyHistory(PathologyHistory _rhs) : this()
	      {
        	 PathologyHistoryId = _rhs.PathologyHistoryId;
        	 // The timestamp is still null at this point, so the array reference from _rhs is
        	 // taken whenever it is not null.
        	 if(PathologyHistoryTs == null && _rhs.PathologyHistoryTs != null || PathologyHistoryTs != null && _rhs.PathologyHistoryTs == null)
        		 PathologyHistoryTs = _rhs.PathologyHistoryTs;
        	 else if(_rhs.PathologyHistoryTs != null && PathologyHistoryTs != null && !PathologyHistoryTs.SequenceEqual(_rhs.PathologyHistoryTs))
        		 PathologyHistoryTs = _rhs.PathologyHistoryTs;
        	 PathologyHistoryUs = _rhs.PathologyHistoryUs;
        	 PathologyHistoryDt = _rhs.PathologyHistoryDt;
        	 PathologyId = _rhs.PathologyId;
        	 PatientId = _rhs.PatientId;
        	 EndDate = _rhs.EndDate;
        	 StartDate = _rhs.StartDate;
        	 ManuallyCreated = _rhs.ManuallyCreated;
	      }

          //======================================
      protected override bool InitWith(PathologyHistory _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
      {   bool lChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges) ;
        	 // Identity and stamp fields are only touched when _includeMedicalProperties is set.
        	 if(_includeMedicalProperties)
        	 {   if(PathologyHistoryId != _rhs.PathologyHistoryId)
        		 { PathologyHistoryId  = _rhs.PathologyHistoryId;    lChanged = true ;
        		 }
        		 // As with Parameter, a timestamp difference only marks the record changed when
        		 // _includeTimeStampChanges is set.
        		 if(PathologyHistoryTs == null && _rhs.PathologyHistoryTs != null || PathologyHistoryTs != null && _rhs.PathologyHistoryTs == null)
        		 { PathologyHistoryTs  = _rhs.PathologyHistoryTs;    lChanged |= _includeTimeStampChanges ;
        		 }
        		 else if(_rhs.PathologyHistoryTs != null && PathologyHistoryTs != null && !PathologyHistoryTs.SequenceEqual(_rhs.PathologyHistoryTs))
        		 { PathologyHistoryTs  = _rhs.PathologyHistoryTs;    lChanged |= _includeTimeStampChanges ;
        		 }
        		 // An empty user stamp from _rhs is ignored, so an existing stamp is kept.
        		 if(PathologyHistoryUs != _rhs.PathologyHistoryUs
        		 && _rhs.PathologyHistoryUs != System.Guid.Empty)
        		 { PathologyHistoryUs  = _rhs.PathologyHistoryUs;    lChanged = true ;
        		 }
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
        	 // A null on one side only counts as a change. When both have values, they are
        	 // compared with milliseconds removed. Two nulls are equal and leave EndDate
        	 // untouched.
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
        	 // Any request to include navigation properties always reports a change. Patient and
        	 // the Prescriptions collection are taken by reference from _rhs, so both records then
        	 // share the same collection instance.
        	 if(_includeNavigationProperties)
        	 { lChanged = true ;
        		   Patient         = _rhs.Patient;
        		   Prescriptions   = _rhs.Prescriptions;
        	 }
        	 return lChanged ;
          }                           //======================================
      /// <summary>
      /// Same three-way rule as Parameter.Merge. A local edit survives only where the server copy
      /// still matches the historical one; on a conflict the server value wins.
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
        	 // EndDate and StartDate are compared here with the full nullable equality, down to
        	 // the tick. This differs from InitWith and IsSame, which ignore milliseconds, so a
        	 // sub-second edit still counts as a change during a merge.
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
        	 if(_includeMedicalProperties)
        	 { if(PathologyHistoryId != _rhs.PathologyHistoryId) return false ;
        		 // The null and byte rules for the timestamp are the same as in InitWith.
        		 if(PathologyHistoryTs == null && _rhs.PathologyHistoryTs != null || PathologyHistoryTs != null && _rhs.PathologyHistoryTs == null
						               || PathologyHistoryTs != null && _rhs.PathologyHistoryTs != null && !PathologyHistoryTs.SequenceEqual(_rhs.PathologyHistoryTs)) 
						               return false ;
        		 if(PathologyHistoryUs != _rhs.PathologyHistoryUs) return false ;
        		 // Milliseconds are ignored, in line with InitWith.
        		 if(PathologyHistoryDt.AddMilliseconds(-PathologyHistoryDt.Millisecond)
						               != _rhs.PathologyHistoryDt.AddMilliseconds(-_rhs.PathologyHistoryDt.Millisecond))
						               return false; 
        	 }
        	 if(PathologyId         != _rhs.PathologyId)     return false ;
        	 if(PatientId           != _rhs.PatientId)       return false ;
        	 // Null-aware comparison with milliseconds removed, matching InitWith.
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
	       public byte[] PathologyHistoryTs
	       { get ;set ;
	       }
	       public System.Guid PathologyHistoryUs
	       { get ;set ;
	       }
	       public System.DateTime PathologyHistoryDt
	       { get ;set ;
	       }
	       public System.Guid PathologyId
	       { get ;set ;
	       }
	       public System.Guid PatientId
	       { get ;set ;
	       }
	       public System.DateTime? EndDate
	       { get ;set ;
	       }
	       public System.DateTime? StartDate
	       { get ;set ;
	       }
	       public bool ManuallyCreated
	       { get ;set ;
	       }
	      //=====================================================================
	      // Sub Containers & Navigation properties For Serialization/Materialization
	      //=====================================================================
      protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
      {   get
	      { var lItemsList = new System.Collections.Generic.List<System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>>() ;
	        // Prescriptions is the only child collection exposed for serialization and
	        // materialization.
	        lItemsList.Add(Prescriptions) ;
	        return lItemsList ;
	      }
      }

      protected override System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
      {   get
	      { var lItemsList = new System.Collections.Generic.List<Selvolia.Data.Entity.NavigationProperty>() ;
		        // The setter delegate casts the entity to Patient, so any other entity type throws
		        // here. The id delegate writes only PatientId.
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
        /// The setter is private, so the collection is only replaced through the constructor or
        /// InitWith.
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
        // Id is an alias for PathologyHistoryId and is excluded from the table.
        set { PathologyHistoryId = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override byte[] TimeStampDatas
     { get { return PathologyHistoryTs ; } 
        // This property passes through to PathologyHistoryTs.
        set { PathologyHistoryTs = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override System.DateTime TimeStamp
     { get { return PathologyHistoryDt ; } 
        // This property passes through to PathologyHistoryDt.
        set { PathologyHistoryDt = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override System.Guid UserStamp
     { get { return PathologyHistoryUs ; } 
        // This property passes through to PathologyHistoryUs.
        set { PathologyHistoryUs = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override eMedicalType MedicalType
     { get { return eMedicalType.PathologyHistory ; }
     }
        /// <summary>
        /// This property always returns false for PathologyHistory.
        /// </summary>
        [SQLite.IgnoreAttribute]
     public override bool ContainsHealthData
     { get { return false ; }
     }
  }
}
