using System;
using Selvolia.Data.Entity;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selvolia.Medical.Objects
{
    [SQLite.Table("SvMessageService")]
    public class SvMessageService : AlbusAirMobileObject<SvMessageService>
    {
        #region Inherited Properties
        /// <summary>
        /// The overrides map the base contract onto the table's own columns. They are ignored by
        /// SQLite so that each value is stored only once, under its specific column name.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get
            {
                return SvMessageServiceId;
            }
            set
            {
                SvMessageServiceId = value;
            }
        }

        [SQLite.Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return SvMessageServiceTs;
            }
            set
            {
                SvMessageServiceTs = value;
            }
        }
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return SvMessageServiceDt;
            }
            set
            {
                SvMessageServiceDt = value;
            }
        }
        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get
            {
                return SvMessageServiceUs;
            }
            set
            {
                SvMessageServiceUs = value;
            }
        }
        [SQLite.Ignore]
        override public eMedicalType MedicalType { get { return eMedicalType.SvMessageService; } }

        /// <summary>
        /// Indiquer si l'objet contient des données de santé sensibles.
        /// </summary>
        /// <value><c>true</c> si l'objet contient des données de santé sensibles;sinon, <c>false</c>.</value>
        [SQLite.Ignore]
        override public bool ContainsHealthData { get { return false; } }
        #endregion Inherited Properties

        /// <summary>
        /// Constructor
        /// </summary>
        public SvMessageService()
            : base()
        {
            // The text fields start as empty strings rather than null. The `!=` comparisons in
            // InitWith, IsSame and Merge treat null and "" as different values, so a new record
            // compared with a stored empty string gives no false difference.
            ServiceLabel = "";
            ServiceText = "";
            ServiceType = "";
        }

        /// <summary>
        /// Constructeur de recopie.
        /// </summary>
        /// <param name="_rhs">Object à recopier</param>
        /// <remarks>La référence <see cref = "TimeStampDatas" /> étant la
        /// même que celle de <paramref name = "_rhs" />, il n'y aura pas de recopie profonde du tableau correspondant.</remarks>
        public SvMessageService(SvMessageService _rhs)
            : this()
        {
            // The default constructor has just set the text fields to "", so each of them is then
            // overwritten by the values from _rhs.
            SvMessageServiceId = _rhs.SvMessageServiceId;
            // The token is only reassigned when the nullness differs or the bytes differ. Both
            // branches share the reference of _rhs instead of copying the array, so a later
            // in-place edit of either array affects both objects.
            if ((SvMessageServiceTs == null && _rhs.SvMessageServiceTs != null) || (SvMessageServiceTs != null && _rhs.SvMessageServiceTs == null))
            {
                SvMessageServiceTs = _rhs.SvMessageServiceTs;
            }
            else if (_rhs.SvMessageServiceTs != null && SvMessageServiceTs != null && !SvMessageServiceTs.SequenceEqual<byte>(_rhs.SvMessageServiceTs))
            {
                SvMessageServiceTs = _rhs.SvMessageServiceTs;
            }
            SvMessageServiceUs = _rhs.SvMessageServiceUs;
            SvMessageServiceDt = _rhs.SvMessageServiceDt;
            SvFileInId = _rhs.SvFileInId;
            SvMessageOutId = _rhs.SvMessageOutId;
            ServiceCode = _rhs.ServiceCode;
            ServiceLabel = _rhs.ServiceLabel;
            ServiceText = _rhs.ServiceText;
            ServiceType = _rhs.ServiceType;
        }

        /// <summary>
        /// Initialiser les paramètres de l'objet par les valeurs de l'objet passé en paramètre.
        /// </summary>
        /// <param name="_rhs">Objet contenant les valeurs à reprendre.</param>
        /// <param name="_includeNavigationProperties">Indiquer qu'on veut prendre en compte les propriétés de navigation.</param>
        /// <param name="_includeMedicalProperties">Indiquer qu'on veut copier les propriétés médicales de l'objet passé en paramètre.</param>
        /// <param name="_includeTimeStampChanges">Indiquer qu'on veut inclure les changements au niveau de l'horodatage dans les différences à répercuter pour une synchronisation.</param>
        /// <returns><c>true</c> Des propriétés ont été mises à jour, <c>false</c>il n'y a pas de propriétés à changer.</returns>
        protected override bool InitWith(SvMessageService _rhs,
            bool _includeNavigationProperties,
            bool _includeMedicalProperties,
            bool _includeTimeStampChanges
            )
        {
            bool _haschanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                // The id is copied only with medical properties. Otherwise the record keeps its
                // own identity while taking the content of _rhs.
                if (this.SvMessageServiceId != _rhs.SvMessageServiceId) { this.SvMessageServiceId = _rhs.SvMessageServiceId; _haschanged = true; }
                // The null checks come first so that SequenceEqual is only called when both arrays
                // exist; a null on either side is handled by the first branch.
                if ((this.SvMessageServiceTs == null && _rhs.SvMessageServiceTs != null) || (this.SvMessageServiceTs != null && _rhs.SvMessageServiceTs == null))
                {
                    this.SvMessageServiceTs = _rhs.SvMessageServiceTs;
                    // A timestamp-only difference is copied but counts as a change only when
                    // _includeTimeStampChanges is set. That way a concurrency token refreshed by
                    // the store does not by itself mark the record for sync.
                    _haschanged |= _includeTimeStampChanges;
                }
                else if (_rhs.SvMessageServiceTs != null && this.SvMessageServiceTs != null && !SvMessageServiceTs.SequenceEqual<byte>(_rhs.SvMessageServiceTs))
                {
                    this.SvMessageServiceTs = _rhs.SvMessageServiceTs;
                    _haschanged |= _includeTimeStampChanges;
                }
                // An empty user stamp in _rhs never overwrites the local one. It is also not
                // counted as a change, so a source without user information keeps the existing
                // author.
                if (this.SvMessageServiceUs != _rhs.SvMessageServiceUs && _rhs.SvMessageServiceUs != Guid.Empty) { this.SvMessageServiceUs = _rhs.SvMessageServiceUs; _haschanged = true; }
                // Both sides drop their sub-second part before comparing, so two stamps that
                // differ only in milliseconds count as equal. For example, 10:00:00.250 and
                // 10:00:00.900 both become 10:00:00.000 and leave the stored value untouched.
                // IsSame uses the same rule, so the two methods agree on equality.
                if (this.SvMessageServiceDt.AddMilliseconds(-this.SvMessageServiceDt.Millisecond) != _rhs.SvMessageServiceDt.AddMilliseconds(-_rhs.SvMessageServiceDt.Millisecond)) { this.SvMessageServiceDt = _rhs.SvMessageServiceDt; _haschanged = true; }
            }
            if (this.SvFileInId != _rhs.SvFileInId) { this.SvFileInId = _rhs.SvFileInId; _haschanged = true; }
            if (this.SvMessageOutId != _rhs.SvMessageOutId) { this.SvMessageOutId = _rhs.SvMessageOutId; _haschanged = true; }
            if (this.ServiceCode != _rhs.ServiceCode) { this.ServiceCode = _rhs.ServiceCode; _haschanged = true; }
            if (this.ServiceLabel != _rhs.ServiceLabel) { this.ServiceLabel = _rhs.ServiceLabel; _haschanged = true; }
            if (this.ServiceText != _rhs.ServiceText) { this.ServiceText = _rhs.ServiceText; _haschanged = true; }
            if (this.ServiceType != _rhs.ServiceType) { this.ServiceType = _rhs.ServiceType; _haschanged = true; }
            // When navigation properties are included, the result is always true, even if the
            // referenced objects are the same. The references themselves are shared with _rhs
            // rather than cloned.
            if (_includeNavigationProperties)
            {
                _haschanged = true;
                this.SvFileIn = _rhs.SvFileIn;
                this.SvMessageOut = _rhs.SvMessageOut;
            }
            return _haschanged;
        }

        /// <summary>
        /// Effectuer la fusion au niveau des propriétés de l'élément courant à l'aide des valeurs d'origine
        /// </summary>
        /// <param name="_historycalEntity">The historycal entity.</param>
        /// <param name="_updatedEntity">Dernière version de l'entité correspondant à <paramref name="_historycalEntity"/> (ou valeur attendue la mise à jour).</param>
        /// <param name="_editedEntity">entité en cours d'édition dont les valeurs doivent être intégrée.</param>
        protected override void Merge(SvMessageService _historycalEntity, SvMessageService _updatedEntity, SvMessageService _editedEntity)
        {
            // The base merge runs first, so the specific fields below take precedence over
            // anything it sets.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // This is a three-way merge for each field. If the edited value differs from the
            // historical one and the server value did not change, the edit wins. If both changed,
            // the server value wins. If there was no local edit, the server value is taken. For
            // example, with historical A, updated A and edited B, the result is B; with historical
            // A, updated C and edited B, the result is C.
            if (_historycalEntity.SvFileInId != _editedEntity.SvFileInId)
            {
                this.SvFileInId = _historycalEntity.SvFileInId == _updatedEntity.SvFileInId ? _editedEntity.SvFileInId : _updatedEntity.SvFileInId;
            }
            else 
                this.SvFileInId = _updatedEntity.SvFileInId;
            if (_historycalEntity.SvMessageOutId != _editedEntity.SvMessageOutId)
            {
                this.SvMessageOutId = _historycalEntity.SvMessageOutId == _updatedEntity.SvMessageOutId ? _editedEntity.SvMessageOutId : _updatedEntity.SvMessageOutId;
            }
            else 
                this.SvMessageOutId = _updatedEntity.SvMessageOutId;
            if (_historycalEntity.ServiceCode != _editedEntity.ServiceCode)
            {
                this.ServiceCode = _historycalEntity.ServiceCode == _updatedEntity.ServiceCode ? _editedEntity.ServiceCode : _updatedEntity.ServiceCode;
            }
            else 
                this.ServiceCode = _updatedEntity.ServiceCode;
            if (_historycalEntity.ServiceLabel != _editedEntity.ServiceLabel)
            {
                this.ServiceLabel = _historycalEntity.ServiceLabel == _updatedEntity.ServiceLabel ? _editedEntity.ServiceLabel : _updatedEntity.ServiceLabel;
            }
            else 
                this.ServiceLabel = _updatedEntity.ServiceLabel;
            if (_historycalEntity.ServiceText != _editedEntity.ServiceText)
            {
                this.ServiceText = _historycalEntity.ServiceText == _updatedEntity.ServiceText ? _editedEntity.ServiceText : _updatedEntity.ServiceText;
            }
            else 
                this.ServiceText = _updatedEntity.ServiceText;
            if (_historycalEntity.ServiceType != _editedEntity.ServiceType)
            {
                this.ServiceType = _historycalEntity.ServiceType == _updatedEntity.ServiceType ? _editedEntity.ServiceType : _updatedEntity.ServiceType;
            }
            else 
                this.ServiceType = _updatedEntity.ServiceType;
        }

        /// <summary>
        /// Determiner si deux enregistrement sont identiques.
        /// </summary>
        /// <param name="_rhs">l'enregistrement à comparer pour savoir s'il est identique à l'enregistrement courant.</param>
        /// <param name="_includeMedicalProperties">Indiquer si on doit inclure les propriétés médicales dans la comparaison</param>
        /// <returns><c>true</c> : Les deux enregistrements ont le même contenu, <c>false</c> : Ils sont différents.</returns>
        public override bool IsSame(SvMessageService _rhs, bool _includeMedicalProperties)
        {
            // The base checks come first, and any difference there ends the comparison without
            // looking at the fields below.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                // Identity, token, user stamp and date are compared only when medical properties
                // are requested. Without them, two records with different ids but the same content
                // count as the same.
                if (SvMessageServiceId != _rhs.SvMessageServiceId)
                    return false;
                // Two null tokens are equal, and one null against one present is different.
                // Otherwise the bytes are compared, not the references.
                if ((SvMessageServiceTs != null && _rhs.SvMessageServiceTs == null) || (SvMessageServiceTs == null && _rhs.SvMessageServiceTs != null) || (SvMessageServiceTs != null && _rhs.SvMessageServiceTs != null && !SvMessageServiceTs.SequenceEqual<byte>(_rhs.SvMessageServiceTs)))
                    return false;
                if (SvMessageServiceUs != _rhs.SvMessageServiceUs)
                    return false;
                // The milliseconds are dropped here just as in InitWith. If only one of the two
                // methods truncated, a record could be reported as changed and still compare as
                // the same, or the reverse.
                if (SvMessageServiceDt.AddMilliseconds(-this.SvMessageServiceDt.Millisecond) != _rhs.SvMessageServiceDt.AddMilliseconds(-_rhs.SvMessageServiceDt.Millisecond))
                    return false;
            }
            // The link fields and text fields are always compared, whatever the flag says.
            if (SvFileInId != _rhs.SvFileInId)
                return false;
            if (SvMessageOutId != _rhs.SvMessageOutId)
                return false;
            if (ServiceCode != _rhs.ServiceCode)
                return false;
            if (ServiceLabel != _rhs.ServiceLabel)
                return false;
            if (ServiceText != _rhs.ServiceText)
                return false;
            if (ServiceType != _rhs.ServiceType)
                return false;
            return true;
        }

        /// <summary>
        /// Gets or sets the sv message service id.
        /// </summary>
        /// <value>none</value>
        /// <remarks>Identifiant unique du service</remarks>
        public Guid SvMessageServiceId { get; set; }
        /// <summary>
        /// Gets or sets the sv message service ts.
        /// </summary>
        /// <value>timestamp</value>
        /// <remarks>Column used for concurrency check</remarks>
        public byte[] SvMessageServiceTs { get; set; }
        /// <summary>
        /// Gets or sets the sv message service us.
        /// </summary>
        /// <value>userstamp</value>
        /// <remarks>User identifiant who created or modified the item</remarks>
        public Guid SvMessageServiceUs { get; set; }
        /// <summary>
        /// Gets or sets the sv message service dt.
        /// </summary>
        /// <value>datestamp</value>
        /// <remarks>Date/time  when the item has been created or last modified</remarks>
        public DateTime SvMessageServiceDt { get; set; }
        /// <summary>
        /// Gets or sets the sv file in id.
        /// </summary>
        /// <value>none</value>
        /// <remarks>Identifiant unique du fichier qui a causé cet service</remarks>
        public Guid SvFileInId { get; set; }
        /// <summary>
        /// Gets or sets the sv message out id.
        /// </summary>
        /// <value>none</value>
        /// <remarks>Identifiant du SvMessageOut</remarks>
        public Guid? SvMessageOutId { get; set; }
        /// <summary>
        /// Gets or sets the service code.
        /// </summary>
        /// <value>none</value>
        /// <remarks>Code fonctionnel de l'enregistrement</remarks>
        public eSvMessageInServiceCode ServiceCode { get; set; }
        /// <summary>
        /// Gets or sets the service label.
        /// </summary>
        /// <value>text</value>
        /// <remarks>Libellé du service</remarks>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ServiceLabel { get; set; }
        /// <summary>
        /// Gets or sets the service text.
        /// </summary>
        /// <value>text</value>
        /// <remarks>Texte complet du service</remarks>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ServiceText { get; set; }
        /// <summary>
        /// Gets or sets the service type.
        /// </summary>
        /// <value>text</value>
        /// <remarks>Type de service en clair</remarks>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ServiceType { get; set; }
        /// <summary>
        /// Gets or sets the sv file in.
        /// </summary>
        /// <value>none</value>
        [SQLite.Ignore]
        public SvFileIn SvFileIn { get; set; }
        /// <summary>
        /// Gets or sets the sv message out.
        /// </summary>
        /// <value>none</value>
        [SQLite.Ignore]
        public SvMessageOut SvMessageOut { get; set; }

        #region INavigationProperties implementation

        /// <summary>
        /// Each entry links the object setter, the object getter and the foreign-key setter for one
        /// reference.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty []
                {
                    new NavigationProperty(setSvFileInPropertyValue, getSvFileInPropertyValue, setSvFileInForeignKeyValue),
                    new NavigationProperty(setSvMessageOutPropertyValue, getSvMessageOutPropertyValue, setSvMessageOutForeignKeyValue),
                };
            }
        }

        protected override System.Collections.Generic.IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // This type has no child collections, so an empty array is returned instead of
                // null.
                return new IEnumerable<IStructuredEntity> []
                {
                };
            }
        }


        #region Specific navigation property methods
        private void setSvFileInPropertyValue(IStructuredEntity e)
        {
            // This is a direct cast, so passing an entity of another type throws
            // InvalidCastException.
            this.SvFileIn = (SvFileIn)e;
        }
        private IStructuredEntity getSvFileInPropertyValue()
        {
            return this.SvFileIn;
        }
        private void setSvFileInForeignKeyValue(Guid id)
        {
            SvFileInId = id;
        }
        private void setSvMessageOutPropertyValue(IStructuredEntity e)
        {
            this.SvMessageOut = (SvMessageOut)e;
        }
        private IStructuredEntity getSvMessageOutPropertyValue()
        {
            return this.SvMessageOut;
        }
        private void setSvMessageOutForeignKeyValue(Guid id)
        {
            // The Guid is stored in the nullable column, so this setter can never set it back to
            // null. Only direct assignment of SvMessageOutId can do that.
            SvMessageOutId = id;
        }


        #endregion //Specific navigation property methods

        #endregion
    }
}
