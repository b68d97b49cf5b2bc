/*
 * Holds one LotScor row for SQLite, keeping its own LotScor* columns for the identity, byte
 * timestamp, date stamp and user stamp that the generic base class reaches through overridden
 * properties. The copy constructor copies only the scalar columns, InitWith overwrites this
 * instance from another one and reports whether anything changed, Merge resolves each column three
 * ways between a historical, an updated and an edited copy, and IsSame compares column by column.
 * Navigation references and collections are marked [Ignore] so they are not stored, and they are
 * handed to the base class through NavigationCollections and NavigationProperties. Except in
 * Merge, dates are compared after their millisecond component is removed.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using Selvolia.Medical.SCOR.Objects;

namespace Selvolia.Medical.Objects
{
	[Table("LotScor")]
	public class LotScor : AlbusAirMobileObject<LotScor>
	{
		/// <summary>
		/// Id reads and writes LotScorId, so base-class code and this class share one value;
		/// [Ignore] stops SQLite from mapping it as a second column.
		/// </summary>
		[Ignore]
		public override Guid Id { get { return this.LotScorId; } set { this.LotScorId = value; } }

		[Ignore]
		public override byte[] TimeStampDatas { get { return this.LotScorTs; } set { this.LotScorTs = value; } }

		[Ignore]
		public override DateTime TimeStamp { get { return this.LotScorDt; } set { this.LotScorDt = value; } }

		[Ignore]
		public override Guid UserStamp { get { return this.LotScorUs; } set { this.LotScorUs = value; } }

		/// <summary>
		/// Fixed type tag; it has no setter, so it never changes per instance.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.LotScor; } }

		/// <summary>
		/// Always false, whatever the column values are.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData { get { return false; } }

		/// <summary>
		/// Strings start empty rather than null, so the != comparisons and the storage of these
		/// columns begin from a value, and both collections exist so callers can add to them at
		/// once.
		/// </summary>
		public LotScor()
		{
			// Initializes string non nullable properties.
			this.CdcVersion = "";
			this.Compostage = "";
			this.PsFacturationNumber = "";
			this.DiagnosisState = "";
			this.DiagnosisDescription = "";

			this.ScorPjs = new HashSet<ScorPj>();
			this.LotScor1 = new HashSet<LotScor>();
		}

		/// <summary>
		/// Chaining to this() first gives the copy its own empty ScorPjs and LotScor1; navigation
		/// references and collections of _rhs are not copied, only the columns.
		/// </summary>
		public LotScor(LotScor _rhs) : this()
		{
			this.LotScorId = _rhs.LotScorId;
			// this() never sets LotScorTs, so it is null here and the branch simply takes _rhs's
			// array reference, which both instances then share.
			if ((this.LotScorTs != null) || (_rhs.LotScorTs != null))
			{
				// null <> Not null
				if ((this.LotScorTs == null) != (_rhs.LotScorTs == null))
					this.LotScorTs = _rhs.LotScorTs;
				else if ((_rhs.LotScorTs != null) && (this.LotScorTs != null) && !this.LotScorTs.SequenceEqual(_rhs.LotScorTs))
					this.LotScorTs = _rhs.LotScorTs;
			}
			this.LotScorUs = _rhs.LotScorUs;
			this.LotScorDt = _rhs.LotScorDt;
			this.FseDreLotId = _rhs.FseDreLotId;
			this.CdcVersion = _rhs.CdcVersion;
			this.Compostage = _rhs.Compostage;
			this.LotIndex = _rhs.LotIndex;
			this.LotNumber = _rhs.LotNumber;
			this.PsFacturationNumber = _rhs.PsFacturationNumber;
			this.SendDate = _rhs.SendDate;
			this.SendMode = _rhs.SendMode;
			this.SendState = _rhs.SendState;
			this.DiagnosisState = _rhs.DiagnosisState;
			this.DiagnosisCause = _rhs.DiagnosisCause;
			this.DiagnosisDescription = _rhs.DiagnosisDescription;
			this.LotScorPreviousId = _rhs.LotScorPreviousId;
		}

		/// <summary>
		/// Returns true as soon as any copied column differs, starting from the base result;
		/// identity and stamp columns are only looked at when _includeMedicalProperties is set,
		/// while every business column below is always compared and copied.
		/// </summary>
		protected override bool InitWith(LotScor _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool differentWith = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				if (this.LotScorId != _rhs.LotScorId)
				{
					this.LotScorId = _rhs.LotScorId;
					differentWith = true;
				}
				if ((this.LotScorTs != null) || (_rhs.LotScorTs != null))
				{
					// null <> Not null
					if ((this.LotScorTs == null) != (_rhs.LotScorTs == null))
					{
						this.LotScorTs = _rhs.LotScorTs;
						// The new timestamp is copied either way, but it only counts as a change
						// when _includeTimeStampChanges is true, so a caller can refresh the stamp
						// without reporting a modification.
						differentWith |= _includeTimeStampChanges;
					}
					else if ((_rhs.LotScorTs != null) && (this.LotScorTs != null) && !this.LotScorTs.SequenceEqual(_rhs.LotScorTs))
					{
						this.LotScorTs = _rhs.LotScorTs;
						differentWith |= _includeTimeStampChanges;
					}
				}
				// An empty incoming user stamp never overwrites a set one and is not reported as a
				// change.
				if (this.LotScorUs != _rhs.LotScorUs && _rhs.LotScorUs != Guid.Empty)
				{
					this.LotScorUs = _rhs.LotScorUs;
					differentWith = true;
				}
				// Removing the millisecond component makes 10:00:00.120 and 10:00:00.870 compare
				// equal, so such a pair is neither copied nor reported; ticks below one
				// millisecond are not removed.
				if (this.LotScorDt.AddMilliseconds(-this.LotScorDt.Millisecond) != _rhs.LotScorDt.AddMilliseconds(-_rhs.LotScorDt.Millisecond))
				{
					this.LotScorDt = _rhs.LotScorDt;
					differentWith = true;
				}
			}
			if (this.FseDreLotId != _rhs.FseDreLotId)
			{
				this.FseDreLotId = _rhs.FseDreLotId;
				differentWith = true;
			}
			if (this.CdcVersion != _rhs.CdcVersion)
			{
				this.CdcVersion = _rhs.CdcVersion;
				differentWith = true;
			}
			if (this.Compostage != _rhs.Compostage)
			{
				this.Compostage = _rhs.Compostage;
				differentWith = true;
			}
			if (this.LotIndex != _rhs.LotIndex)
			{
				this.LotIndex = _rhs.LotIndex;
				differentWith = true;
			}
			if (this.LotNumber != _rhs.LotNumber)
			{
				this.LotNumber = _rhs.LotNumber;
				differentWith = true;
			}
			if (this.PsFacturationNumber != _rhs.PsFacturationNumber)
			{
				this.PsFacturationNumber = _rhs.PsFacturationNumber;
				differentWith = true;
			}
			// Same truncation for the nullable date: two nulls are equal, null against a value is
			// a change, and two values are compared without their milliseconds.
			if ((this.SendDate.HasValue ? this.SendDate.Value.AddMilliseconds(-this.SendDate.Value.Millisecond) : (DateTime?)null) != (_rhs.SendDate.HasValue ? _rhs.SendDate.Value.AddMilliseconds(-_rhs.SendDate.Value.Millisecond) : (DateTime?)null))
			{
				this.SendDate = _rhs.SendDate;
				differentWith = true;
			}
			if (this.SendMode != _rhs.SendMode)
			{
				this.SendMode = _rhs.SendMode;
				differentWith = true;
			}
			if (this.SendState != _rhs.SendState)
			{
				this.SendState = _rhs.SendState;
				differentWith = true;
			}
			if (this.DiagnosisState != _rhs.DiagnosisState)
			{
				this.DiagnosisState = _rhs.DiagnosisState;
				differentWith = true;
			}
			if (this.DiagnosisCause != _rhs.DiagnosisCause)
			{
				this.DiagnosisCause = _rhs.DiagnosisCause;
				differentWith = true;
			}
			if (this.DiagnosisDescription != _rhs.DiagnosisDescription)
			{
				this.DiagnosisDescription = _rhs.DiagnosisDescription;
				differentWith = true;
			}
			if (this.LotScorPreviousId != _rhs.LotScorPreviousId)
			{
				this.LotScorPreviousId = _rhs.LotScorPreviousId;
				differentWith = true;
			}
			// The references and collections of _rhs are assigned, not copied, so both instances
			// then share the same objects.
			if (_includeNavigationProperties)
			{
				// Entities and collections are always a new instance even if their content is the same.
				differentWith = true;

				this.FseDreLot = _rhs.FseDreLot;
				this.ScorPjs = _rhs.ScorPjs;
				this.LotScor1 = _rhs.LotScor1;
				this.PreviousLotScor = _rhs.PreviousLotScor;
			}

			return differentWith;
		}

		// Navigations collections.
		[Ignore]
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new IEnumerable<IStructuredEntity>[] { this.ScorPjs, this.LotScor1 }; } }
		
		// Navigations properties.
		[Ignore]
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			// Each entry pairs a setter, a getter and a third lambda that writes the matching
			// foreign-key column, FseDreLotId or LotScorPreviousId.
			get
			{
				return new NavigationProperty[]
				{
					new NavigationProperty(e => this.FseDreLot = (FseDreLot)e, () => this.FseDreLot, id => this.FseDreLotId = id),
					new NavigationProperty(e => this.PreviousLotScor = (LotScor)e, () => this.PreviousLotScor, id => this.LotScorPreviousId = id),
				};
			}
		}

		/// <summary>
		/// For every column: when edited differs from historical and updated still equals
		/// historical, the edited value wins; otherwise updated wins, including when both sides
		/// changed. Example: historical SendMode A, edited B, updated A gives B; with updated C it
		/// gives C. The base Merge runs first and navigation properties are not merged here.
		/// </summary>
		protected override void Merge(LotScor _historycalEntity, LotScor _updatedEntity, LotScor _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if (_historycalEntity.FseDreLotId != _editedEntity.FseDreLotId)
			{
				if (_historycalEntity.FseDreLotId == _updatedEntity.FseDreLotId)
					this.FseDreLotId = _editedEntity.FseDreLotId;
				else this.FseDreLotId = _updatedEntity.FseDreLotId;
			}
			else this.FseDreLotId = _updatedEntity.FseDreLotId;
			if (_historycalEntity.CdcVersion != _editedEntity.CdcVersion)
			{
				if (_historycalEntity.CdcVersion == _updatedEntity.CdcVersion)
					this.CdcVersion = _editedEntity.CdcVersion;
				else this.CdcVersion = _updatedEntity.CdcVersion;
			}
			else this.CdcVersion = _updatedEntity.CdcVersion;
			if (_historycalEntity.Compostage != _editedEntity.Compostage)
			{
				if (_historycalEntity.Compostage == _updatedEntity.Compostage)
					this.Compostage = _editedEntity.Compostage;
				else this.Compostage = _updatedEntity.Compostage;
			}
			else this.Compostage = _updatedEntity.Compostage;
			if (_historycalEntity.LotIndex != _editedEntity.LotIndex)
			{
				if (_historycalEntity.LotIndex == _updatedEntity.LotIndex)
					this.LotIndex = _editedEntity.LotIndex;
				else this.LotIndex = _updatedEntity.LotIndex;
			}
			else this.LotIndex = _updatedEntity.LotIndex;
			if (_historycalEntity.LotNumber != _editedEntity.LotNumber)
			{
				if (_historycalEntity.LotNumber == _updatedEntity.LotNumber)
					this.LotNumber = _editedEntity.LotNumber;
				else this.LotNumber = _updatedEntity.LotNumber;
			}
			else this.LotNumber = _updatedEntity.LotNumber;
			if (_historycalEntity.PsFacturationNumber != _editedEntity.PsFacturationNumber)
			{
				if (_historycalEntity.PsFacturationNumber == _updatedEntity.PsFacturationNumber)
					this.PsFacturationNumber = _editedEntity.PsFacturationNumber;
				else this.PsFacturationNumber = _updatedEntity.PsFacturationNumber;
			}
			else this.PsFacturationNumber = _updatedEntity.PsFacturationNumber;
			// Unlike InitWith and IsSame, SendDate is compared exactly here, so a difference of
			// milliseconds alone counts as an edit.
			if (_historycalEntity.SendDate != _editedEntity.SendDate)
			{
				if (_historycalEntity.SendDate == _updatedEntity.SendDate)
					this.SendDate = _editedEntity.SendDate;
				else this.SendDate = _updatedEntity.SendDate;
			}
			else this.SendDate = _updatedEntity.SendDate;
			if (_historycalEntity.SendMode != _editedEntity.SendMode)
			{
				if (_historycalEntity.SendMode == _updatedEntity.SendMode)
					this.SendMode = _editedEntity.SendMode;
				else this.SendMode = _updatedEntity.SendMode;
			}
			else this.SendMode = _updatedEntity.SendMode;
			if (_historycalEntity.SendState != _editedEntity.SendState)
			{
				if (_historycalEntity.SendState == _updatedEntity.SendState)
					this.SendState = _editedEntity.SendState;
				else this.SendState = _updatedEntity.SendState;
			}
			else this.SendState = _updatedEntity.SendState;
			if (_historycalEntity.DiagnosisState != _editedEntity.DiagnosisState)
			{
				if (_historycalEntity.DiagnosisState == _updatedEntity.DiagnosisState)
					this.DiagnosisState = _editedEntity.DiagnosisState;
				else this.DiagnosisState = _updatedEntity.DiagnosisState;
			}
			else this.DiagnosisState = _updatedEntity.DiagnosisState;
			if (_historycalEntity.DiagnosisCause != _editedEntity.DiagnosisCause)
			{
				if (_historycalEntity.DiagnosisCause == _updatedEntity.DiagnosisCause)
					this.DiagnosisCause = _editedEntity.DiagnosisCause;
				else this.DiagnosisCause = _updatedEntity.DiagnosisCause;
			}
			else this.DiagnosisCause = _updatedEntity.DiagnosisCause;
			if (_historycalEntity.DiagnosisDescription != _editedEntity.DiagnosisDescription)
			{
				if (_historycalEntity.DiagnosisDescription == _updatedEntity.DiagnosisDescription)
					this.DiagnosisDescription = _editedEntity.DiagnosisDescription;
				else this.DiagnosisDescription = _updatedEntity.DiagnosisDescription;
			}
			else this.DiagnosisDescription = _updatedEntity.DiagnosisDescription;
			if (_historycalEntity.LotScorPreviousId != _editedEntity.LotScorPreviousId)
			{
				if (_historycalEntity.LotScorPreviousId == _updatedEntity.LotScorPreviousId)
					this.LotScorPreviousId = _editedEntity.LotScorPreviousId;
				else this.LotScorPreviousId = _updatedEntity.LotScorPreviousId;
			}
			else this.LotScorPreviousId = _updatedEntity.LotScorPreviousId;
		}

		/// <summary>
		/// Stops at the first difference after the base check; identity and stamps only matter with
		/// _includeMedicalProperties, and navigation properties are never compared.
		/// </summary>
		public override bool IsSame(LotScor _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

			if (_includeMedicalProperties)
			{
				if (this.LotScorId != _rhs.LotScorId) return false;
				// Two null timestamps are equal, exactly one null differs, otherwise the bytes are
				// compared in order with SequenceEqual.
				if (((this.LotScorTs != null) || (_rhs.LotScorTs != null)) && ((this.LotScorTs == null) || (_rhs.LotScorTs == null) || !this.LotScorTs.SequenceEqual(_rhs.LotScorTs))) return false;
				// Here an empty user stamp on one side is a difference, although InitWith would
				// not copy it.
				if (this.LotScorUs != _rhs.LotScorUs) return false;
				if (this.LotScorDt.AddMilliseconds(-this.LotScorDt.Millisecond) != _rhs.LotScorDt.AddMilliseconds(-_rhs.LotScorDt.Millisecond)) return false;
			}
			if (this.FseDreLotId != _rhs.FseDreLotId) return false;
			if (this.CdcVersion != _rhs.CdcVersion) return false;
			if (this.Compostage != _rhs.Compostage) return false;
			if (this.LotIndex != _rhs.LotIndex) return false;
			if (this.LotNumber != _rhs.LotNumber) return false;
			if (this.PsFacturationNumber != _rhs.PsFacturationNumber) return false;
			if ((this.SendDate.HasValue ? this.SendDate.Value.AddMilliseconds(-this.SendDate.Value.Millisecond) : (DateTime?)null) != (_rhs.SendDate.HasValue ? _rhs.SendDate.Value.AddMilliseconds(-_rhs.SendDate.Value.Millisecond) : (DateTime?)null)) return false;
			if (this.SendMode != _rhs.SendMode) return false;
			if (this.SendState != _rhs.SendState) return false;
			if (this.DiagnosisState != _rhs.DiagnosisState) return false;
			if (this.DiagnosisCause != _rhs.DiagnosisCause) return false;
			if (this.DiagnosisDescription != _rhs.DiagnosisDescription) return false;
			if (this.LotScorPreviousId != _rhs.LotScorPreviousId) return false; 
			return true;       
		}       
   
		/// <summary>
		/// Primary key column, exposed to the base class through Id.
		/// </summary>
		public Guid LotScorId { get; set; }       
		/// <summary>
		/// Row version bytes, exposed through TimeStampDatas and compared by content rather than by
		/// reference.
		/// </summary>
		public byte[] LotScorTs { get; set; }       
		public Guid LotScorUs { get; set; }       
		public DateTime LotScorDt { get; set; }       
		public Guid FseDreLotId { get; set; }       
		/// <summary>
		/// ConvertEmptyStringToNull = false keeps an empty string as empty during data-annotation
		/// binding, in line with the constructor's non-null defaults.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]       
		public string CdcVersion { get; set; }       
		[DisplayFormat(ConvertEmptyStringToNull = false)]       
		public string Compostage { get; set; }       
		/// <summary>
		/// LotIndex and LotNumber are short columns compared by value in all three comparison
		/// methods.
		/// </summary>
		public short LotIndex { get; set; }       
		public short LotNumber { get; set; }       
		[DisplayFormat(ConvertEmptyStringToNull = false)]       
		public string PsFacturationNumber { get; set; }       
		/// <summary>
		/// Nullable send date; InitWith and IsSame truncate milliseconds on it, Merge does not.
		/// </summary>
		public DateTime? SendDate { get; set; }       
		public eInfoModeEnvoi SendMode { get; set; }       
		public eSendState SendState { get; set; }       
		[DisplayFormat(ConvertEmptyStringToNull = false)]       
		public string DiagnosisState { get; set; }       
		public eHeaderDiagnosisCause DiagnosisCause { get; set; }       
		[DisplayFormat(ConvertEmptyStringToNull = false)]       
		public string DiagnosisDescription { get; set; }       
		/// <summary>
		/// Foreign key that the PreviousLotScor navigation entry writes; null means no previous row
		/// is linked.
		/// </summary>
		public Guid? LotScorPreviousId { get; set; }        
		[Ignore]
		public FseDreLot FseDreLot { get; set; }        
		/// <summary>
		/// Not stored; its id column FseDreLotId is kept in step through the navigation entry.
		/// </summary>
		[Ignore]
		public ICollection<ScorPj> ScorPjs { get; private set; }        
		[Ignore]
		public ICollection<LotScor> LotScor1 { get; private set; }        
		/// <summary>
		/// Self-reference to another LotScor; only its id LotScorPreviousId is persisted.
		/// </summary>
		[Ignore]
		public LotScor PreviousLotScor { get; set; }
	}
}
