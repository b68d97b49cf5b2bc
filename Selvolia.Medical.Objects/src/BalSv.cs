/*
 * Defines the SQLite-mapped client entity for the BalSv table, which holds POP and SMTP server
 * settings, credentials and flags, and links to its BalSvHp, OctSubscription and SvMessage child
 * collections. The copy constructor, InitWith, Merge and IsSame each walk the same list of
 * columns: a plain copy, a change-tracking copy that reports whether anything differed, a
 * three-way merge, and an equality check. Each of these first calls the base class and then
 * handles the BalSv-specific columns. The four "medical" columns (id, timestamp bytes, user stamp,
 * date) take part only when the caller asks for them. The overrides at the end expose those four
 * columns to the base class under generic names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

using Selvolia.Data.Entity;
using Selvolia.Medical.WebApp;

using SQLite;

namespace Selvolia.Medical.Objects
{
  /// <summary>
  /// Maps the class to the SQLite table "BalSv"; every public property without [Ignore] becomes a
  /// column of that table.
  /// </summary>
  [SQLite.Table("BalSv")]
	/// <summary>
	/// Client class for [BalSv]
	/// </summary>
	public class BalSv: AlbusAirMobileObject<BalSv>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public BalSv(): base()
		{
			// String columns start as empty strings rather than null, so a freshly built object
			// compares and stores as empty text instead of null.
			Name = @"";
			ProfileId = @"";
			PopServer = @"";
			SmtpServer = @"";
			Login = @"";
			Password = @"";
			Email = @"";
			SmtpLogin = @"";
			SmtpPassword = @"";
			// The navigation collections start empty and have private setters, so within this
			// class only InitWith can replace them with another object's collections.
			BalSvHps = new HashSet<BalSvHp>();
			OctSubscriptions = new HashSet<OctSubscription>();
			SvMessageIns = new HashSet<SvMessageIn>();
			SvMessageOuts = new HashSet<SvMessageOut>();
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="_rhs">Source</param>
		public BalSv(BalSv _rhs):
			this()
		{
			BalSvId = _rhs.BalSvId;
			// Because this() leaves BalSvTs null, the first branch runs whenever the source has a
			// timestamp and assigns the source's array reference, so both objects share one byte
			// array.
			if ( (BalSvTs == null && _rhs.BalSvTs != null) || (BalSvTs != null && _rhs.BalSvTs == null) )
			{
				BalSvTs = _rhs.BalSvTs;
			}
			else if ( _rhs.BalSvTs != null && BalSvTs != null && !BalSvTs.SequenceEqual(_rhs.BalSvTs) )
			{
				BalSvTs = _rhs.BalSvTs;
			}
			// The remaining columns are copied unconditionally, but the navigation collections are
			// not, so the copy keeps the empty sets created by this().
			BalSvUs = _rhs.BalSvUs;
			BalSvDt = _rhs.BalSvDt;
			Name = _rhs.Name;
			ProfileId = _rhs.ProfileId;
			ConnectionKitType = _rhs.ConnectionKitType;
			PopServer = _rhs.PopServer;
			SmtpServer = _rhs.SmtpServer;
			Login = _rhs.Login;
			Password = _rhs.Password;
			Email = _rhs.Email;
			SmtpPort = _rhs.SmtpPort;
			SmtpLoginAuthentification = _rhs.SmtpLoginAuthentification;
			SmtpLogin = _rhs.SmtpLogin;
			SmtpPassword = _rhs.SmtpPassword;
			OctBal = _rhs.OctBal;
			CpsAuthentification = _rhs.CpsAuthentification;
			ReadCpsBeforeLogin = _rhs.ReadCpsBeforeLogin;
			AutoReadBal = _rhs.AutoReadBal;
			SmtpMode = _rhs.SmtpMode;
		}
		/// <summary>
		/// Copies every column of _rhs that differs into this object and returns true if anything
		/// changed, starting from the base result. Medical columns are handled only when
		/// _includeMedicalProperties is set. A timestamp difference counts as a change only when
		/// _includeTimeStampChanges is set.
		/// </summary>
		protected override bool InitWith(BalSv _rhs, bool _includeNavigationProperties , bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool lModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if (_includeMedicalProperties)
			{
				if (BalSvId != _rhs.BalSvId)
				{
					BalSvId = _rhs.BalSvId;
					lModified = true;
				}
				// A null-versus-non-null mismatch or a byte-by-byte difference replaces the array.
				// Such a change marks the object modified only when _includeTimeStampChanges is
				// true; otherwise lModified keeps its earlier value.
				if ( (BalSvTs == null && _rhs.BalSvTs != null) || (BalSvTs != null && _rhs.BalSvTs == null) )
				{
					BalSvTs = _rhs.BalSvTs;
					lModified |= _includeTimeStampChanges;
				}
				else if ( _rhs.BalSvTs != null && BalSvTs != null && !BalSvTs.SequenceEqual(_rhs.BalSvTs) )
				{
					BalSvTs = _rhs.BalSvTs;
					lModified |= _includeTimeStampChanges;
				}
				// An empty Guid in the source never overwrites the user stamp, so an unset stamp
				// on _rhs leaves the current one in place and reports no change.
				if (BalSvUs != _rhs.BalSvUs && _rhs.BalSvUs != Guid.Empty)
				{
					BalSvUs = _rhs.BalSvUs;
					lModified = true;
				}
				// The millisecond component is subtracted before comparing. For example,
				// 10:00:00.250 and 10:00:00.900 both become 10:00:00.000, so they count as equal
				// and the local date is kept.
				if (BalSvDt.AddMilliseconds(-BalSvDt.Millisecond) != _rhs.BalSvDt.AddMilliseconds(-_rhs.BalSvDt.Millisecond))
				{
					BalSvDt = _rhs.BalSvDt;
					lModified = true;
				}
			}
			// Non-medical columns are always synchronised, whatever the flags say, and any single
			// difference makes the method return true.
			if (Name != _rhs.Name)
			{
				Name = _rhs.Name;
				lModified = true;
			}
			if (ProfileId != _rhs.ProfileId)
			{
				ProfileId = _rhs.ProfileId;
				lModified = true;
			}
			if (ConnectionKitType != _rhs.ConnectionKitType)
			{
				ConnectionKitType = _rhs.ConnectionKitType;
				lModified = true;
			}
			if (PopServer != _rhs.PopServer)
			{
				PopServer = _rhs.PopServer;
				lModified = true;
			}
			if (SmtpServer != _rhs.SmtpServer)
			{
				SmtpServer = _rhs.SmtpServer;
				lModified = true;
			}
			if (Login != _rhs.Login)
			{
				Login = _rhs.Login;
				lModified = true;
			}
			if (Password != _rhs.Password)
			{
				Password = _rhs.Password;
				lModified = true;
			}
			if (Email != _rhs.Email)
			{
				Email = _rhs.Email;
				lModified = true;
			}
			if (SmtpPort != _rhs.SmtpPort)
			{
				SmtpPort = _rhs.SmtpPort;
				lModified = true;
			}
			if (SmtpLoginAuthentification != _rhs.SmtpLoginAuthentification)
			{
				SmtpLoginAuthentification = _rhs.SmtpLoginAuthentification;
				lModified = true;
			}
			if (SmtpLogin != _rhs.SmtpLogin)
			{
				SmtpLogin = _rhs.SmtpLogin;
				lModified = true;
			}
			if (SmtpPassword != _rhs.SmtpPassword)
			{
				SmtpPassword = _rhs.SmtpPassword;
				lModified = true;
			}
			if (OctBal != _rhs.OctBal)
			{
				OctBal = _rhs.OctBal;
				lModified = true;
			}
			if (CpsAuthentification != _rhs.CpsAuthentification)
			{
				CpsAuthentification = _rhs.CpsAuthentification;
				lModified = true;
			}
			if (ReadCpsBeforeLogin != _rhs.ReadCpsBeforeLogin)
			{
				ReadCpsBeforeLogin = _rhs.ReadCpsBeforeLogin;
				lModified = true;
			}
			if (AutoReadBal != _rhs.AutoReadBal)
			{
				AutoReadBal = _rhs.AutoReadBal;
				lModified = true;
			}
			if (SmtpMode != _rhs.SmtpMode)
			{
				SmtpMode = _rhs.SmtpMode;
				lModified = true;
			}
			// Asking for navigation properties always reports a modification, even if the
			// collections are the same. The four collections are replaced by the source's
			// collection references rather than merged item by item.
			if (_includeNavigationProperties)
			{
				lModified = true;
	            BalSvHps = _rhs.BalSvHps;
	            OctSubscriptions = _rhs.OctSubscriptions;
	            SvMessageIns = _rhs.SvMessageIns;
	            SvMessageOuts = _rhs.SvMessageOuts;
			}
			return(lModified);
		}

		/// <summary>
		/// Performs a three-way merge per column: _historycalEntity is the common ancestor,
		/// _editedEntity holds local edits and _updatedEntity the newer incoming version. A local
		/// edit survives only when the incoming value still matches the ancestor; otherwise the
		/// incoming value wins. Medical columns are not touched here.
		/// </summary>
		protected override void Merge( BalSv _historycalEntity, BalSv _updatedEntity, BalSv _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			// Example: ancestor Name "A" and edited "B". If updated is still "A", the result is
			// "B". If updated is "C", the result is "C". If the edit left "A" unchanged, the
			// updated value is taken.
			if (_historycalEntity.Name != _editedEntity.Name)
			{
				if (_historycalEntity.Name == _updatedEntity.Name)
					Name = _editedEntity.Name;
				else Name = _updatedEntity.Name;
			}
			else Name = _updatedEntity.Name;
			if (_historycalEntity.ProfileId != _editedEntity.ProfileId)
			{
				if (_historycalEntity.ProfileId == _updatedEntity.ProfileId)
					ProfileId = _editedEntity.ProfileId;
				else ProfileId = _updatedEntity.ProfileId;
			}
			else ProfileId = _updatedEntity.ProfileId;
			if (_historycalEntity.ConnectionKitType != _editedEntity.ConnectionKitType)
			{
				if (_historycalEntity.ConnectionKitType == _updatedEntity.ConnectionKitType)
					ConnectionKitType = _editedEntity.ConnectionKitType;
				else ConnectionKitType = _updatedEntity.ConnectionKitType;
			}
			else ConnectionKitType = _updatedEntity.ConnectionKitType;
			if (_historycalEntity.PopServer != _editedEntity.PopServer)
			{
				if (_historycalEntity.PopServer == _updatedEntity.PopServer)
					PopServer = _editedEntity.PopServer;
				else PopServer = _updatedEntity.PopServer;
			}
			else PopServer = _updatedEntity.PopServer;
			if (_historycalEntity.SmtpServer != _editedEntity.SmtpServer)
			{
				if (_historycalEntity.SmtpServer == _updatedEntity.SmtpServer)
					SmtpServer = _editedEntity.SmtpServer;
				else SmtpServer = _updatedEntity.SmtpServer;
			}
			else SmtpServer = _updatedEntity.SmtpServer;
			if (_historycalEntity.Login != _editedEntity.Login)
			{
				if (_historycalEntity.Login == _updatedEntity.Login)
					Login = _editedEntity.Login;
				else Login = _updatedEntity.Login;
			}
			else Login = _updatedEntity.Login;
			if (_historycalEntity.Password != _editedEntity.Password)
			{
				if (_historycalEntity.Password == _updatedEntity.Password)
					Password = _editedEntity.Password;
				else Password = _updatedEntity.Password;
			}
			else Password = _updatedEntity.Password;
			if (_historycalEntity.Email != _editedEntity.Email)
			{
				if (_historycalEntity.Email == _updatedEntity.Email)
					Email = _editedEntity.Email;
				else Email = _updatedEntity.Email;
			}
			else Email = _updatedEntity.Email;
			if (_historycalEntity.SmtpPort != _editedEntity.SmtpPort)
			{
				if (_historycalEntity.SmtpPort == _updatedEntity.SmtpPort)
					SmtpPort = _editedEntity.SmtpPort;
				else SmtpPort = _updatedEntity.SmtpPort;
			}
			else SmtpPort = _updatedEntity.SmtpPort;
			if (_historycalEntity.SmtpLoginAuthentification != _editedEntity.SmtpLoginAuthentification)
			{
				if (_historycalEntity.SmtpLoginAuthentification == _updatedEntity.SmtpLoginAuthentification)
					SmtpLoginAuthentification = _editedEntity.SmtpLoginAuthentification;
				else SmtpLoginAuthentification = _updatedEntity.SmtpLoginAuthentification;
			}
			else SmtpLoginAuthentification = _updatedEntity.SmtpLoginAuthentification;
			if (_historycalEntity.SmtpLogin != _editedEntity.SmtpLogin)
			{
				if (_historycalEntity.SmtpLogin == _updatedEntity.SmtpLogin)
					SmtpLogin = _editedEntity.SmtpLogin;
				else SmtpLogin = _updatedEntity.SmtpLogin;
			}
			else SmtpLogin = _updatedEntity.SmtpLogin;
			if (_historycalEntity.SmtpPassword != _editedEntity.SmtpPassword)
			{
				if (_historycalEntity.SmtpPassword == _updatedEntity.SmtpPassword)
					SmtpPassword = _editedEntity.SmtpPassword;
				else SmtpPassword = _updatedEntity.SmtpPassword;
			}
			else SmtpPassword = _updatedEntity.SmtpPassword;
			if (_historycalEntity.OctBal != _editedEntity.OctBal)
			{
				if (_historycalEntity.OctBal == _updatedEntity.OctBal)
					OctBal = _editedEntity.OctBal;
				else OctBal = _updatedEntity.OctBal;
			}
			else OctBal = _updatedEntity.OctBal;
			if (_historycalEntity.CpsAuthentification != _editedEntity.CpsAuthentification)
			{
				if (_historycalEntity.CpsAuthentification == _updatedEntity.CpsAuthentification)
					CpsAuthentification = _editedEntity.CpsAuthentification;
				else CpsAuthentification = _updatedEntity.CpsAuthentification;
			}
			else CpsAuthentification = _updatedEntity.CpsAuthentification;
			if (_historycalEntity.ReadCpsBeforeLogin != _editedEntity.ReadCpsBeforeLogin)
			{
				if (_historycalEntity.ReadCpsBeforeLogin == _updatedEntity.ReadCpsBeforeLogin)
					ReadCpsBeforeLogin = _editedEntity.ReadCpsBeforeLogin;
				else ReadCpsBeforeLogin = _updatedEntity.ReadCpsBeforeLogin;
			}
			else ReadCpsBeforeLogin = _updatedEntity.ReadCpsBeforeLogin;
			if (_historycalEntity.AutoReadBal != _editedEntity.AutoReadBal)
			{
				if (_historycalEntity.AutoReadBal == _updatedEntity.AutoReadBal)
					AutoReadBal = _editedEntity.AutoReadBal;
				else AutoReadBal = _updatedEntity.AutoReadBal;
			}
			else AutoReadBal = _updatedEntity.AutoReadBal;
			if (_historycalEntity.SmtpMode != _editedEntity.SmtpMode)
			{
				if (_historycalEntity.SmtpMode == _updatedEntity.SmtpMode)
					SmtpMode = _editedEntity.SmtpMode;
				else SmtpMode = _updatedEntity.SmtpMode;
			}
			else SmtpMode = _updatedEntity.SmtpMode;
		}

		/// <summary>
		/// Checks object equality with possible exclusion of medical properties
		/// </summary>
		/// <param name="_rhs">Object to compare with</param>
		/// <param name="_includeMedicalProperties">True if medical properties are included</param>
		public override bool IsSame(BalSv _rhs, bool _includeMedicalProperties)
		{
			// Stops and returns false at the first difference, starting with the base check. The
			// medical columns are compared only when _includeMedicalProperties is true.
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return(false);
			if (_includeMedicalProperties)
			{
				if (BalSvId != _rhs.BalSvId)
					return(false);
				if ( (BalSvTs == null && _rhs.BalSvTs != null) || (BalSvTs != null && _rhs.BalSvTs == null) )
					return(false);
				else if ( _rhs.BalSvTs != null && BalSvTs != null && !BalSvTs.SequenceEqual(_rhs.BalSvTs) )
					return(false);
				// Unlike InitWith, an empty user stamp on _rhs is not ignored here, so Guid.Empty
				// against a set stamp makes the objects differ.
				if (BalSvUs != _rhs.BalSvUs)
					return(false);
				if (BalSvDt.AddMilliseconds(-BalSvDt.Millisecond) != _rhs.BalSvDt.AddMilliseconds(-_rhs.BalSvDt.Millisecond))
					return(false);
			}
			if (Name != _rhs.Name)
				return(false);
			if (ProfileId != _rhs.ProfileId)
				return(false);
			if (ConnectionKitType != _rhs.ConnectionKitType)
				return(false);
			if (PopServer != _rhs.PopServer)
				return(false);
			if (SmtpServer != _rhs.SmtpServer)
				return(false);
			if (Login != _rhs.Login)
				return(false);
			if (Password != _rhs.Password)
				return(false);
			if (Email != _rhs.Email)
				return(false);
			if (SmtpPort != _rhs.SmtpPort)
				return(false);
			if (SmtpLoginAuthentification != _rhs.SmtpLoginAuthentification)
				return(false);
			if (SmtpLogin != _rhs.SmtpLogin)
				return(false);
			if (SmtpPassword != _rhs.SmtpPassword)
				return(false);
			if (OctBal != _rhs.OctBal)
				return(false);
			if (CpsAuthentification != _rhs.CpsAuthentification)
				return(false);
			if (ReadCpsBeforeLogin != _rhs.ReadCpsBeforeLogin)
				return(false);
			if (AutoReadBal != _rhs.AutoReadBal)
				return(false);
			if (SmtpMode != _rhs.SmtpMode)
				return(false);
			return(true);
		}

#region Properties
        /// <summary>
        /// BalSvId is the key that the Id override reads and writes. BalSvTs, BalSvUs and BalSvDt
        /// back TimeStampDatas, UserStamp and TimeStamp.
        /// </summary>
        public Guid BalSvId { get; set; }
        public byte[] BalSvTs { get; set; } 
        public Guid BalSvUs { get; set; }
        public DateTime BalSvDt { get; set; }
        /// <summary>
        /// ConvertEmptyStringToNull = false keeps an empty string as an empty string when the value
        /// passes through data-annotation model binding, matching the empty defaults set in the
        /// constructor.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Name { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ProfileId { get; set; }
        public short ConnectionKitType { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string PopServer { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string SmtpServer { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Login { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Password { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Email { get; set; }
        public int SmtpPort { get; set; }
        public bool SmtpLoginAuthentification { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string SmtpLogin { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string SmtpPassword { get; set; }
        public bool OctBal { get; set; }
        public bool CpsAuthentification { get; set; }
        public bool ReadCpsBeforeLogin { get; set; }
        public bool AutoReadBal { get; set; }
        /// <summary>
        /// SmtpMode is nullable, so null counts as its own value in the comparisons above: null
        /// against any mode is a difference.
        /// </summary>
        public eSmtpMode? SmtpMode { get; set; }
		/// <summary>
		/// [Ignore] keeps the child collections out of the SQLite column mapping; they are held
		/// only in memory.
		/// </summary>
		[Ignore]
		public ICollection<BalSvHp> BalSvHps { get; private set; }
		[Ignore]
		public ICollection<OctSubscription> OctSubscriptions { get; private set; }
		[Ignore]
		public ICollection<SvMessageIn> SvMessageIns { get; private set; }
		[Ignore]
		public ICollection<SvMessageOut> SvMessageOuts { get; private set; }
#endregion // Properties
		/// <summary>
		/// Lists the four child collections so the base class can visit every related entity; the
		/// order follows the property declarations.
		/// </summary>
		protected override IEnumerable<IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
		{
			get
			{
				return(new IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[] { BalSvHps, OctSubscriptions, SvMessageIns, SvMessageOuts });
			}
		}
		/// <summary>
		/// BalSv refers to no single parent entity, so it declares no reference-style navigation
		/// properties.
		/// </summary>
		protected override IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[0];
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			// The base identity is the BalSvId column, so setting Id writes the primary key
			// directly.
			get
			{
				return(BalSvId);
			}
			set
			{
				BalSvId = value;
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override byte[] TimeStampDatas
		{
			get
			{
				return(BalSvTs);
			}
			set
			{
				BalSvTs = value;
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override DateTime TimeStamp
		{
			get
			{
				return(BalSvDt);
			}
			set
			{
				BalSvDt = value;
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override Guid UserStamp
		{
			get
			{
				return(BalSvUs);
			}
			set
			{
				BalSvUs = value;
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get
			{
				// Identifies every instance as the BalSv medical type, whatever its contents.
				return(eMedicalType.BalSv);
			}
		}
		/// <summary>
		/// AlbusAirMobileObject interface
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData
		{
			get
			{
				// Always reports that these settings carry no health data.
				return(false);
			}
		}
	}
}
