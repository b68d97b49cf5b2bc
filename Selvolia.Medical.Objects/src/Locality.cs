/*
 * Maps one row of the SQLite "Locality" table to an entity object. It feeds the base-class
 * identity and stamp properties from its own Locality* columns. Its methods copy field values from
 * another instance while reporting whether anything changed, merge three versions of a record
 * field by field, and compare two instances. Its child collections and its Zone reference are
 * handed to the base class through the NavigationCollections and NavigationProperties overrides.
 * Members marked [Ignore] are left out of the table mapping, so only the Locality* stamps, the
 * name, zip code, zone id and kilometre fields are stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using Selvolia.Medical.SesamVitale.Objects;
using SQLite;


namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Properties marked [Ignore] in this class are skipped by the SQLite mapping, so the table
    /// holds only the plain properties declared under Persistent Attributes.
    /// </summary>
    [Table("Locality")]
    public class Locality
        : AlbusAirMobileObject<Locality>
    {
        #region IObjectWithServerGeneratedId Property Overrides


        /// <summary>
        /// Reads and writes LocalityId, so code that works through the base Id and code that uses
        /// the stored column see the same value; [Ignore] keeps it from becoming a second column.
        /// </summary>
        [Ignore]
        public override Guid Id
        { 
            get { return LocalityId; }
            set { LocalityId = value; }
        }


        #endregion

        #region IObjectWithTimeStamp Property Overrides


        /// <summary>
        /// Passes the LocalityTs array reference straight through, so changing the returned array's
        /// bytes changes this entity's stored timestamp.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return LocalityTs; }
            set { LocalityTs = value; }
        }


        /// <summary>
        /// Reads and writes the LocalityUs column.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        { 
            get { return LocalityUs; }
            set { LocalityUs = value; }
        }


        /// <summary>
        /// Reads and writes the LocalityDt column.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        { 
            get { return LocalityDt; }
            set { LocalityDt = value; }
        }


        #endregion

        #region IContractedEntity Property Overrides


        /// <summary>
        /// A fixed value with no setter, so every Locality reports the same type whatever data it
        /// holds.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        { 
            get { return eMedicalType.Locality; }
        }


        /// <summary>
        /// Fixed at false for every instance.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        { 
            get { return false; }
        }


        #endregion

        #region Constructors & IEntity


        /// <summary>
        /// Empty strings and empty sets mean a new instance never exposes null for Name, ZipCode or
        /// the child collections, so Count and foreach on the collections are valid at once.
        /// </summary>
        public Locality()
            : base()
        {
		    Name = "";
            ZipCode = "";
            Amcs = new HashSet<Amc>();
            Amoes = new HashSet<Amo>();
            Hps = new HashSet<Hp>();
            Patients = new HashSet<Patient>();
            Prescribers = new HashSet<Prescriber>();
            Structures = new HashSet<Structure>();
        }


        /// Copy constructor.
        public Locality(Locality _rhs)
            : this()
        {
    		// The child collections and Zone are not copied, so a copy starts with the empty sets
    		// made by this().
    		LocalityId = _rhs.LocalityId;
			// When both timestamps are null nothing is assigned; otherwise the source's array
			// reference is shared, not cloned.
			if ((LocalityTs == null && _rhs.LocalityTs != null) || (LocalityTs != null && _rhs.LocalityTs == null))
			{
               	LocalityTs = _rhs.LocalityTs;
			}
			else
			if (_rhs.LocalityTs != null && LocalityTs != null && !LocalityTs.SequenceEqual(_rhs.LocalityTs))
			{
               	LocalityTs = _rhs.LocalityTs;
			}
            LocalityUs = _rhs.LocalityUs;
            LocalityDt = _rhs.LocalityDt;
            Name = _rhs.Name;
            ZipCode = _rhs.ZipCode;
            ZoneId = _rhs.ZoneId;
            KilometersNumberPlain = _rhs.KilometersNumberPlain;
            KilometersNumberMontain = _rhs.KilometersNumberMontain;
            KilometersNumberSpecial = _rhs.KilometersNumberSpecial;
            KilometersMainType = _rhs.KilometersMainType;
        }


        #endregion

        #region IMobileObject Member Functions


        protected override bool InitWith(Locality _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result is the starting value, so a change found by the base class is still
            // reported even if no field below differs.
            bool isChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // Identity and stamp columns are copied only on request, so a plain field update keeps
            // this instance's own id and stamps.
            if (_includeMedicalProperties)
            {
                if (LocalityId != _rhs.LocalityId)
                {
                    LocalityId = _rhs.LocalityId;
                    isChanged = true;
                }

                // A timestamp differs when exactly one side is null or the bytes differ
                // (SequenceEqual). The new value is always taken, but it counts as a change only
                // when _includeTimeStampChanges is true.
                if ((LocalityTs == null && _rhs.LocalityTs != null) || (LocalityTs != null && _rhs.LocalityTs == null))
                {
                    LocalityTs = _rhs.LocalityTs;
            	    isChanged |= _includeTimeStampChanges;
                }
                else
                if (_rhs.LocalityTs != null && LocalityTs != null && !LocalityTs.SequenceEqual(_rhs.LocalityTs))
                {
                    LocalityTs = _rhs.LocalityTs;
            	    isChanged |= _includeTimeStampChanges;
                }
                // An empty Guid in the source never overwrites the user stamp, so a source without
                // a stamp keeps the current one.
                if (LocalityUs != _rhs.LocalityUs && _rhs.LocalityUs != Guid.Empty)
                {
                    LocalityUs = _rhs.LocalityUs;
                    isChanged = true;
                }
                // Each date has its millisecond component removed before the comparison. For
                // example, 10:00:00.123 and 10:00:00.456 match and nothing is copied, while a
                // difference in whole seconds copies the source date.
                if (LocalityDt.AddMilliseconds(-LocalityDt.Millisecond) != _rhs.LocalityDt.AddMilliseconds(-_rhs.LocalityDt.Millisecond))
                {
                    LocalityDt = _rhs.LocalityDt;
                    isChanged = true;
                }
            }

            // Compare entity specific properties.
            if (Name != _rhs.Name)
            {
                Name = _rhs.Name;
                isChanged = true;
            }

            if (ZipCode != _rhs.ZipCode)
            {
                ZipCode = _rhs.ZipCode;
                isChanged = true;
            }

            // Nullable comparison: null against a value counts as a change, and two nulls count as
            // equal. The same rule holds for the kilometre fields below.
            if (ZoneId != _rhs.ZoneId)
            {
                ZoneId = _rhs.ZoneId;
                isChanged = true;
            }

            if (KilometersNumberPlain != _rhs.KilometersNumberPlain)
            {
                KilometersNumberPlain = _rhs.KilometersNumberPlain;
                isChanged = true;
            }

            if (KilometersNumberMontain != _rhs.KilometersNumberMontain)
            {
                KilometersNumberMontain = _rhs.KilometersNumberMontain;
                isChanged = true;
            }

            if (KilometersNumberSpecial != _rhs.KilometersNumberSpecial)
            {
                KilometersNumberSpecial = _rhs.KilometersNumberSpecial;
                isChanged = true;
            }

            if (KilometersMainType != _rhs.KilometersMainType)
            {
                KilometersMainType = _rhs.KilometersMainType;
                isChanged = true;
            }


            // Navigation data is taken by reference, not copied, and always counts as a change,
            // even when the source holds the same collections.
            if (_includeNavigationProperties)
            {
                isChanged = true;
                Amcs = _rhs.Amcs;
                Amoes = _rhs.Amoes;
                Hps = _rhs.Hps;
                Patients = _rhs.Patients;
                Prescribers = _rhs.Prescribers;
                Structures = _rhs.Structures;
                Zone = _rhs.Zone;
            }

            // True if the base or any compared field reported a change.
            return isChanged;
        }


        /// <summary>
        /// Three-way merge, one field at a time: the edited value is kept only when it differs from
        /// the historical value and the updated entity still has the historical value; in every
        /// other case the updated value wins, including when both sides changed. Stamps and
        /// navigation data are left to the base call, and nothing reports whether a field changed.
        /// </summary>
        protected override void Merge(Locality _historycalEntity, Locality _updatedEntity, Locality _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            {
                // Example: historical "A", edited "B", updated "A" gives "B"; updated "C" instead
                // gives "C"; edited "A" gives the updated value whatever it is.
                if (_historycalEntity.Name != _editedEntity.Name)
                { 
                    if (_historycalEntity.Name == _updatedEntity.Name)
                        Name = _editedEntity.Name;
                    else
                        Name = _updatedEntity.Name;
                }
                else
                    Name = _updatedEntity.Name;
                if (_historycalEntity.ZipCode != _editedEntity.ZipCode)
                { 
                    if (_historycalEntity.ZipCode == _updatedEntity.ZipCode)
                        ZipCode = _editedEntity.ZipCode;
                    else
                        ZipCode = _updatedEntity.ZipCode;
                }
                else
                    ZipCode = _updatedEntity.ZipCode;
                if (_historycalEntity.ZoneId != _editedEntity.ZoneId)
                { 
                    if (_historycalEntity.ZoneId == _updatedEntity.ZoneId)
                        ZoneId = _editedEntity.ZoneId;
                    else
                        ZoneId = _updatedEntity.ZoneId;
                }
                else
                    ZoneId = _updatedEntity.ZoneId;
                if (_historycalEntity.KilometersNumberPlain != _editedEntity.KilometersNumberPlain)
                { 
                    if (_historycalEntity.KilometersNumberPlain == _updatedEntity.KilometersNumberPlain)
                        KilometersNumberPlain = _editedEntity.KilometersNumberPlain;
                    else
                        KilometersNumberPlain = _updatedEntity.KilometersNumberPlain;
                }
                else
                    KilometersNumberPlain = _updatedEntity.KilometersNumberPlain;
                if (_historycalEntity.KilometersNumberMontain != _editedEntity.KilometersNumberMontain)
                { 
                    if (_historycalEntity.KilometersNumberMontain == _updatedEntity.KilometersNumberMontain)
                        KilometersNumberMontain = _editedEntity.KilometersNumberMontain;
                    else
                        KilometersNumberMontain = _updatedEntity.KilometersNumberMontain;
                }
                else
                    KilometersNumberMontain = _updatedEntity.KilometersNumberMontain;
                if (_historycalEntity.KilometersNumberSpecial != _editedEntity.KilometersNumberSpecial)
                { 
                    if (_historycalEntity.KilometersNumberSpecial == _updatedEntity.KilometersNumberSpecial)
                        KilometersNumberSpecial = _editedEntity.KilometersNumberSpecial;
                    else
                        KilometersNumberSpecial = _updatedEntity.KilometersNumberSpecial;
                }
                else
                    KilometersNumberSpecial = _updatedEntity.KilometersNumberSpecial;
                // The enum is nullable, so a null on one side and a value on the other counts as a
                // difference in the same way as any other value.
                if (_historycalEntity.KilometersMainType != _editedEntity.KilometersMainType)
                { 
                    if (_historycalEntity.KilometersMainType == _updatedEntity.KilometersMainType)
                        KilometersMainType = _editedEntity.KilometersMainType;
                    else
                        KilometersMainType = _updatedEntity.KilometersMainType;
                }
                else
                    KilometersMainType = _updatedEntity.KilometersMainType;
            }
        }


        /// <summary>
        /// Fails on the first difference. Base properties are checked first, then stamps (only when
        /// asked), then the entity fields; navigation collections and Zone are not compared.
        /// </summary>
        public override bool IsSame(Locality _rhs, bool _includeMedicalProperties)
        {
            // Base properties.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            // Compare medical properties.
            if (_includeMedicalProperties)
            { 
	            // Unlike InitWith, an empty Guid in the source user stamp is still compared
	            // strictly below, so an instance can differ here even after InitWith has run.
	            if (LocalityId != _rhs.LocalityId)
                    return false;
				// Two null timestamps count as equal; otherwise both must hold the same bytes in
				// the same order.
				if ((LocalityTs == null && _rhs.LocalityTs != null) || (LocalityTs != null && _rhs.LocalityTs == null))
				{
	                return false;
				}
				else
				if (_rhs.LocalityTs != null && LocalityTs != null && !LocalityTs.SequenceEqual(_rhs.LocalityTs))
				{
	                return false;
				}
                if (LocalityUs != _rhs.LocalityUs)
                    return false;
                if (LocalityDt.AddMilliseconds(-LocalityDt.Millisecond) != _rhs.LocalityDt.AddMilliseconds(-_rhs.LocalityDt.Millisecond))
                    return false;
            }

            // Compare entity specific properties.
            if (Name != _rhs.Name)
                return false;
            if (ZipCode != _rhs.ZipCode)
                return false;
            if (ZoneId != _rhs.ZoneId)
                return false;
            if (KilometersNumberPlain != _rhs.KilometersNumberPlain)
                return false;
            if (KilometersNumberMontain != _rhs.KilometersNumberMontain)
                return false;
            if (KilometersNumberSpecial != _rhs.KilometersNumberSpecial)
                return false;
            if (KilometersMainType != _rhs.KilometersMainType)
                return false;


            return true;
        }


        #endregion

        #region Persistent Attributes


        /// <summary>
        /// Stored column exposed to the base class as Id.
        /// </summary>
        public Guid LocalityId { get; set; }


        /// <summary>
        /// Stored as raw bytes; InitWith and IsSame compare it by content, not by reference.
        /// </summary>
        public byte[] LocalityTs { get; set; }


        /// <summary>
        /// Stored column exposed as UserStamp.
        /// </summary>
        public Guid LocalityUs { get; set; }


        /// <summary>
        /// Stored column exposed as TimeStamp; InitWith and IsSame ignore its millisecond
        /// component.
        /// </summary>
        public DateTime LocalityDt { get; set; }


        // Locality's Name.XSD/Locality.Name
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String Name { get; set; }


        // Locality's ZipCode.XSD/Locality.ZipCode
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String ZipCode { get; set; }


        // Locality's Zone.XSD/Locality.Zone
        public System.Guid? ZoneId { get; set; }


        // Locality's KilometersNumberPlain.XSD/Locality.KilometersNumberPlain
        public System.Int16? KilometersNumberPlain { get; set; }


        // Locality's KilometersNumberMontain.XSD/Locality.KilometersNumberMontain
        public System.Int16? KilometersNumberMontain { get; set; }


        // Locality's KilometersNumberSpecial.XSD/Locality.KilometersNumberSpecial
        public System.Int16? KilometersNumberSpecial { get; set; }


        // Locality's KilometersMainType.XSD/Locality.KilometersMainType
        public eKilometerType? KilometersMainType { get; set; }


        #endregion

        #region Navigation Properties


        /// <summary>
        /// Not stored; the private setter means only this class replaces the set, in the
        /// constructor or in InitWith when navigation properties are included.
        /// </summary>
        [Ignore]
        // Locality has a child relationship for Amc.
        public ICollection<Amc> Amcs
        { 
            get;
            private set;
        }


        [Ignore]
        // Locality has a child relationship for Amo.
        public ICollection<Amo> Amoes
        { 
            get;
            private set;
        }


        [Ignore]
        // Locality has a child relationship for Hp.
        public ICollection<Hp> Hps
        { 
            get;
            private set;
        }


        [Ignore]
        // Locality has a child relationship for Patient.
        public ICollection<Patient> Patients
        { 
            get;
            private set;
        }


        [Ignore]
        // Locality has a child relationship for Prescriber.
        public ICollection<Prescriber> Prescribers
        { 
            get;
            private set;
        }


        [Ignore]
        // Locality has a child relationship for Structure.
        public ICollection<Structure> Structures
        { 
            get;
            private set;
        }


        /// <summary>
        /// The loaded Zone object. Setting it here does not change ZoneId, and setting ZoneId does
        /// not change it; the delegates in NavigationProperties set each one separately.
        /// </summary>
        [Ignore]
        // Locality has a compound relationship for Zone.
        public Zone Zone
        { 
            get;
            set;
        }


        #endregion

        #region IStructuredEntity Support


        /// <summary>
        /// A new array is built on every read, so it always reflects the collection instances held
        /// at that moment. Zone is a single reference, not a collection, and is exposed through
        /// NavigationProperties instead.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                {
                    Amcs,
                    Amoes,
                    Hps,
                    Patients,
                    Prescribers,
                    Structures
                };
            }
        }


        /// <summary>
        /// The three lambdas assign Zone from a loaded object (the cast throws if the object is not
        /// a Zone), return the current Zone, and store a zone id in ZoneId.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(
                        _f: (e) => { Zone = (Zone)e; }, 
                        _g: () => { return Zone; }, 
                        _s: (id) => { ZoneId = id; })
                };
            }
        }


        #endregion
    }
}
