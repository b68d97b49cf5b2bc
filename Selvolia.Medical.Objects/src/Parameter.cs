/*
 * Maps the "Parameter" table, which stores one typed, serialised value per row together with its
 * owner and machine. Its identity and stamp properties are aliases for the ParameterId,
 * ParameterTs, ParameterUs and ParameterDt columns, and these aliases are ignored by SQLite, so
 * each value is stored only once. The overrides of InitWith, Merge and IsSame all call the base
 * first and then handle the entity's own columns, with the identity and stamps taken only when
 * medical properties are included. The entity has no navigation properties or child collections.
 */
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
	      /// Both strings start empty rather than null, so a new record compares and merges as ""
	      /// and not as null; MachineName still starts null.
	      /// </summary>
	      public Parameter()
	      { 
        	 ParameterValueType = "" ;
        	 SerializedValue = "" ;
          }                           //======================================
	      /// <summary>
	      /// Chains to this() first, then copies every column from _rhs.
	      /// </summary>
	      public Parameter(Parameter _rhs) : this()
	      {
        	 ParameterId = _rhs.ParameterId;
        	 // A timestamp is copied only when one side is null and the other is not, or when
        	 // their contents differ. The assignment shares _rhs's array rather than copying it.
        	 if(ParameterTs == null && _rhs.ParameterTs != null || ParameterTs != null && _rhs.ParameterTs == null)
        		 ParameterTs = _rhs.ParameterTs;
        	 else if(_rhs.ParameterTs != null && ParameterTs != null && !ParameterTs.SequenceEqual(_rhs.ParameterTs))
        		 ParameterTs = _rhs.ParameterTs;
        	 // Non-medical columns are copied as plain values; the strings are shared references,
        	 // which is harmless because strings are immutable.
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
        	 // The identity and stamps take part only when medical properties are requested; the
        	 // columns after this block are always synced.
        	 if(_includeMedicalProperties)
        	 {   if(ParameterId       != _rhs.ParameterId)
        		 { ParameterId         = _rhs.ParameterId;           lChanged = true ;
        		 }
        		 // A timestamp difference still copies the value, but it counts as a change only
        		 // with _includeTimeStampChanges. For example, replacing null with bytes while
        		 // that flag is false leaves lChanged as it was.
        		 if(ParameterTs == null && _rhs.ParameterTs != null || ParameterTs != null && _rhs.ParameterTs == null)
        		 { ParameterTs         = _rhs.ParameterTs;           lChanged |= _includeTimeStampChanges ;
        		 }
        		 else if(_rhs.ParameterTs != null && ParameterTs != null && !ParameterTs.SequenceEqual(_rhs.ParameterTs))
        		 { ParameterTs         = _rhs.ParameterTs;			  lChanged |= _includeTimeStampChanges ;
        		 }
        		 // An empty incoming user stamp never overwrites, so a source that lacks a user
        		 // stamp keeps the local one.
        		 if(ParameterUs          != _rhs.ParameterUs 
        		 && _rhs.ParameterUs != System.Guid.Empty)
        		 { ParameterUs         = _rhs.ParameterUs;           lChanged = true ;
        		 }
        		 // Whole milliseconds are removed before comparing: 10:00:00.250 and 10:00:00.900
        		 // compare equal, so no copy is made and no change is reported. Ticks finer than a
        		 // millisecond are kept.
        		 if(ParameterDt.AddMilliseconds(-ParameterDt.Millisecond)
						               != _rhs.ParameterDt.AddMilliseconds(-_rhs.ParameterDt.Millisecond))
        		 { ParameterDt 		   = _rhs.ParameterDt;	         lChanged = true ;
        		 }
        	 }
        	 // The remaining columns are compared with != and copied whenever they differ, each
        	 // difference counting as a change.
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
        	 // Asking for navigation properties always reports a change, even though this entity
        	 // has none.
        	 if(_includeNavigationProperties)
        	 { lChanged = true ;
        	 }
        	 return lChanged ;
          }                           //======================================
      /// <summary>
      /// Three-way merge, column by column: the edited value wins only when it differs from the
      /// historical value and the updated value still equals it; otherwise the updated value is
      /// kept. With historical "A", updated "A" and edited "B", the result is "B". With historical
      /// "A", updated "C" and edited "B", the result is "C", so a conflict goes to the updated
      /// side.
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
        	 // The string comparisons test content, so two different instances holding the same
        	 // text count as unchanged.
        	 if(_historycalEntity.SerializedValue != _editedEntity.SerializedValue)
        	 { if(_historycalEntity.SerializedValue == _updatedEntity.SerializedValue) SerializedValue = _editedEntity.SerializedValue;
        	   else SerializedValue = _updatedEntity.SerializedValue;
        	 }
        	 else SerializedValue = _updatedEntity.SerializedValue;
        	 // ParameterOwner is a nullable Guid: two nulls are equal, while null against a value
        	 // counts as a difference.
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
        	 // The identity and stamps are compared only when medical properties are requested, in
        	 // the same way InitWith takes them.
        	 if(_includeMedicalProperties)
        	 { if(ParameterId     != _rhs.ParameterId)     return false ;
        		 // Two null timestamps are the same, null against an array differs, and two arrays
        		 // are compared by content.
        		 if(ParameterTs == null && _rhs.ParameterTs != null || ParameterTs != null && _rhs.ParameterTs == null
						               || ParameterTs != null && _rhs.ParameterTs != null && !ParameterTs.SequenceEqual(_rhs.ParameterTs)) 
						               return false ;
        		 // An empty user stamp counts as a difference here, while InitWith never copies an
        		 // empty one. So after an InitWith from a source with an empty stamp, IsSame with
        		 // medical properties on that same source returns false.
        		 if(ParameterUs      != _rhs.ParameterUs)    return false ;
        		 if(ParameterDt.AddMilliseconds(-ParameterDt.Millisecond)
						               != _rhs.ParameterDt.AddMilliseconds(-_rhs.ParameterDt.Millisecond))
						               return false; 
        	 }
        	 // These columns are compared in every case, with or without medical properties.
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
	       /// With this attribute, data-annotation based binding keeps an empty string as ""
	       /// instead of turning it into null.
	       /// </summary>
	       [System.ComponentModel.DataAnnotations.DisplayFormatAttribute(ConvertEmptyStringToNull=false)]
	       public string ParameterValueType
	       { get ;set ;
	       }
	       /// <summary>
	       /// Nullable, so a parameter can exist without an owner.
	       /// </summary>
	       public System.Guid? ParameterOwner
	       { get ;set ;
	       }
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
	        // The list is empty because the entity has no child collections.
	        return lItemsList ;
	      }
      }

      protected override System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
      {   get
	      { var lItemsList = new System.Collections.Generic.List<Selvolia.Data.Entity.NavigationProperty>() ;
	        // The list is empty because the entity has no single-valued navigations or foreign
	        // keys.
	        return lItemsList ;
	      }
      }

     /// <summary>
     /// Starts as "" from the constructor and is compared and merged as a plain string.
     /// </summary>
     public string SerializedValue
     { get ;set ;
     }

	      //=====================================================================
	      // Interface IEntity<Parameter> Implementation
	      //=====================================================================
        [SQLite.IgnoreAttribute]
     public override System.Guid Id
     { get { return ParameterId ; } 
        // Id is an alias for ParameterId and is ignored by SQLite, so only ParameterId is stored
        // as a column.
        set { ParameterId = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override byte[] TimeStampDatas
     { get { return ParameterTs ; } 
        // Shares the same array as ParameterTs; nothing is copied.
        set { ParameterTs = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override System.Guid UserStamp
     { get { return ParameterUs ; } 
        set { ParameterUs = value ; }
     }
        [SQLite.IgnoreAttribute]
     public override System.DateTime TimeStamp
     { get { return ParameterDt ; } 
        set { ParameterDt = value ; }
     }
        /// <summary>
        /// The kind is fixed for every instance and is not stored.
        /// </summary>
        [SQLite.IgnoreAttribute]
     public override eMedicalType MedicalType
     { get { return eMedicalType.Parameter ; }
     }
        /// <summary>
        /// Always false: a parameter row is never flagged as holding health data.
        /// </summary>
        [SQLite.IgnoreAttribute]
     public override bool ContainsHealthData
     { get { return false ; }
     }
  }
}
