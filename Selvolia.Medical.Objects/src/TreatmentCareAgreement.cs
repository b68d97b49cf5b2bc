/*
 * Maps one SQLite table row for an agreement that links an optional HpExecute to its TreatmentCare
 * and InvoiceItem collections. The base class's generic stamp properties forward to the prefixed
 * columns, so base code and this class share the same storage. InitWith copies another instance
 * field by field and reports whether anything changed. IsSame compares two instances by the same
 * rules, and Merge reconciles a base copy, an updated copy and an edited copy. Navigation links
 * reach the base class through NavigationCollections and NavigationProperties.
 */
namespace Selvolia.Medical.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel.DataAnnotations;

    using Selvolia.Data.Entity;

    using SQLite;

    [Table("TreatmentCareAgreement")]
    public class TreatmentCareAgreement : AlbusAirMobileObject<TreatmentCareAgreement>
    {
        #region IObject

        /// <summary>
        /// [Ignore] keeps this alias out of the SQLite column set, so the value is stored once, in
        /// TreatmentCareAgreementId. The three stamp overrides below work the same way over their
        /// own backing columns.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return TreatmentCareAgreementId; }
            set { TreatmentCareAgreementId = value; }
        }

        [Ignore]
        public override byte[] TimeStampDatas
        {
            get { return TreatmentCareAgreementTs; }
            set { TreatmentCareAgreementTs = value; }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get { return TreatmentCareAgreementDt; }
            set { TreatmentCareAgreementDt = value; }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get { return TreatmentCareAgreementUs; }
            set { TreatmentCareAgreementUs = value; }
        }

        #endregion IObject

        #region IMedicalObject

        /// <summary>
        /// A fixed constant with no setter, so every instance reports the same medical type.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.TreatmentCareAgreement; }
        }

        /// <summary>
        /// Always true for this type, whatever the field values are.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get { return true; }
        }

        #endregion IMedicalObject

        /// <summary>
        /// The strings start as "" so that a new instance never holds null in Care, Reason or
        /// ResponseCode. SendDate starts at a fixed date instead of DateTime.MinValue. The
        /// collections start empty, so callers can add to them without a null check.
        /// </summary>
        public TreatmentCareAgreement()
        {
            Care = "";
            Reason = "";
            ResponseCode = "";
            SendDate = new DateTime(1899, 12, 31);
			TreatmentCares = new HashSet<TreatmentCare>();
			InvoiceItems = new HashSet<InvoiceItem>();
        }

        /// <summary>
        /// Chaining to this() gives the copy fresh, empty collections, and HpExecute stays null:
        /// only scalar columns are copied. The timestamp byte array is assigned by reference, so
        /// both instances share one array.
        /// </summary>
        public TreatmentCareAgreement(TreatmentCareAgreement _rhs)
            : this()
        {
            TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;
            TreatmentCareAgreementTs = _rhs.TreatmentCareAgreementTs;
            TreatmentCareAgreementUs = _rhs.TreatmentCareAgreementUs;
            TreatmentCareAgreementDt = _rhs.TreatmentCareAgreementDt;
            HpExecuteId = _rhs.HpExecuteId;
            SendDate = _rhs.SendDate;
            CalculateCare = _rhs.CalculateCare;
            Care = _rhs.Care;
            Reason = _rhs.Reason;
            ResponseCode = _rhs.ResponseCode;
            IsUrgent = _rhs.IsUrgent;
            IsActeSerieAboveTreshold = _rhs.IsActeSerieAboveTreshold;
        }

        /// <summary>
        /// Returns true when any compared value differed and was copied. The base result is taken
        /// first and then ORed in. The Id and stamp columns are only touched when
        /// _includeMedicalProperties is set.
        /// </summary>
        protected override bool InitWith(TreatmentCareAgreement _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool l_hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId)
                {
                    TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;

                    l_hasChanged = true;
                }
                // Handles the case where exactly one side is null. Both-null falls through with no
                // change, and two non-null arrays are compared by content in the else branch.
                if (TreatmentCareAgreementTs == null && _rhs.TreatmentCareAgreementTs != null
                    || TreatmentCareAgreementTs != null && _rhs.TreatmentCareAgreementTs == null)
                {
                    TreatmentCareAgreementTs = _rhs.TreatmentCareAgreementTs;

                    // The new bytes are always copied, but they only count as a change when
                    // _includeTimeStampChanges is set.
                    l_hasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.TreatmentCareAgreementTs != null && TreatmentCareAgreementTs != null && !TreatmentCareAgreementTs.SequenceEqual(_rhs.TreatmentCareAgreementTs))
                {
                    TreatmentCareAgreementTs = _rhs.TreatmentCareAgreementTs;
                    l_hasChanged |= _includeTimeStampChanges;
                }
                // An empty incoming stamp never overwrites the stored one. For example, stored X
                // and incoming Guid.Empty leave X in place and report no change.
                if (TreatmentCareAgreementUs != _rhs.TreatmentCareAgreementUs && _rhs.TreatmentCareAgreementUs != Guid.Empty)
                {
                    TreatmentCareAgreementUs = _rhs.TreatmentCareAgreementUs;

                    l_hasChanged = true;
                }
                // Each side has its millisecond component subtracted before the comparison. So
                // 10:00:00.250 and 10:00:00.900 compare equal and are not copied, while ticks
                // below one millisecond still count.
                if (TreatmentCareAgreementDt.AddMilliseconds(-TreatmentCareAgreementDt.Millisecond) != _rhs.TreatmentCareAgreementDt.AddMilliseconds(-_rhs.TreatmentCareAgreementDt.Millisecond))
                {
                    TreatmentCareAgreementDt = _rhs.TreatmentCareAgreementDt;

                    l_hasChanged = true;
                }
            }

            if (HpExecuteId != _rhs.HpExecuteId)
            {
                HpExecuteId = _rhs.HpExecuteId;

                l_hasChanged = true;
            }

            // Uses the same millisecond-insensitive rule as the stamp date, so a SendDate that
            // moved only by milliseconds is not copied.
            if (SendDate.AddMilliseconds(-SendDate.Millisecond) != _rhs.SendDate.AddMilliseconds(-_rhs.SendDate.Millisecond))
            {
                SendDate = _rhs.SendDate;

                l_hasChanged = true;
            }
			if (CalculateCare != _rhs.CalculateCare)
			{
				CalculateCare = _rhs.CalculateCare;

				l_hasChanged = true;
			}
			// String != compares values ordinally, so "" against null counts as a change.
			if (Care != _rhs.Care)
            {
                Care = _rhs.Care;

                l_hasChanged = true;
            }
            if (Reason != _rhs.Reason)
            {
                Reason = _rhs.Reason;

                l_hasChanged = true;
            }
            if (ResponseCode != _rhs.ResponseCode)
            {
                ResponseCode = _rhs.ResponseCode;

                l_hasChanged = true;
            }
			if (IsUrgent != _rhs.IsUrgent)
			{
				IsUrgent = _rhs.IsUrgent;

				l_hasChanged = true;
			}
			if (IsActeSerieAboveTreshold != _rhs.IsActeSerieAboveTreshold)
			{
				IsActeSerieAboveTreshold = _rhs.IsActeSerieAboveTreshold;

				l_hasChanged = true;
			}

			// Setting the flag reports a change even when the references are already the same. The
			// assignments share rhs's collection objects rather than copying their contents, so
			// later edits through either instance affect both.
			if (_includeNavigationProperties)
            {
                l_hasChanged = true;

                HpExecute = _rhs.HpExecute;
				TreatmentCares = _rhs.TreatmentCares;
				InvoiceItems = _rhs.InvoiceItems;
            }

            return l_hasChanged;
        }

        /// <summary>
        /// A three-way merge for each field: the edited value wins only when edited differs from
        /// the historical value and updated still equals it, and otherwise the updated value is
        /// taken. For example, with historical A, updated A and edited B the result is B. With
        /// historical A, updated C and edited B, both sides changed and the result is C. Identity
        /// and stamp columns are left to the base call.
        /// </summary>
        protected override void Merge(TreatmentCareAgreement _historycalEntity, TreatmentCareAgreement _updatedEntity, TreatmentCareAgreement _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.HpExecuteId != _editedEntity.HpExecuteId)
            {
                if (_historycalEntity.HpExecuteId == _updatedEntity.HpExecuteId) HpExecuteId = _editedEntity.HpExecuteId; else HpExecuteId = _updatedEntity.HpExecuteId;
            }
            else HpExecuteId = _updatedEntity.HpExecuteId;
            // DateTime != here compares exactly, milliseconds included, unlike InitWith and
            // IsSame.
            if (_historycalEntity.SendDate != _editedEntity.SendDate)
            {
                if (_historycalEntity.SendDate == _updatedEntity.SendDate) SendDate = _editedEntity.SendDate; else SendDate = _updatedEntity.SendDate;
            }
            else SendDate = _updatedEntity.SendDate;
			if (_historycalEntity.CalculateCare != _editedEntity.CalculateCare)
			{
				if (_historycalEntity.CalculateCare == _updatedEntity.CalculateCare) CalculateCare = _editedEntity.CalculateCare; else CalculateCare = _updatedEntity.CalculateCare;
			}
			else CalculateCare = _updatedEntity.CalculateCare;
			if (_historycalEntity.Care != _editedEntity.Care)
            {
                if (_historycalEntity.Care == _updatedEntity.Care) Care = _editedEntity.Care; else Care = _updatedEntity.Care;
            }
            else Care = _updatedEntity.Care;
            if (_historycalEntity.Reason != _editedEntity.Reason)
            {
                if (_historycalEntity.Reason == _updatedEntity.Reason) Reason = _editedEntity.Reason; else Reason = _updatedEntity.Reason;
            }
            else Reason = _updatedEntity.Reason;
            if (_historycalEntity.ResponseCode != _editedEntity.ResponseCode)
            {
                if (_historycalEntity.ResponseCode == _updatedEntity.ResponseCode) ResponseCode = _editedEntity.ResponseCode; else ResponseCode = _updatedEntity.ResponseCode;
            }
            else ResponseCode = _updatedEntity.ResponseCode;
			if (_historycalEntity.IsUrgent != _editedEntity.IsUrgent)
			{
				if (_historycalEntity.IsUrgent == _updatedEntity.IsUrgent) IsUrgent = _editedEntity.IsUrgent; else IsUrgent = _updatedEntity.IsUrgent;
			}
			else IsUrgent = _updatedEntity.IsUrgent;
			if (_historycalEntity.IsActeSerieAboveTreshold != _editedEntity.IsActeSerieAboveTreshold)
			{
				if (_historycalEntity.IsActeSerieAboveTreshold == _updatedEntity.IsActeSerieAboveTreshold) IsActeSerieAboveTreshold = _editedEntity.IsActeSerieAboveTreshold; else IsActeSerieAboveTreshold = _updatedEntity.IsActeSerieAboveTreshold;
			}
			else IsActeSerieAboveTreshold = _updatedEntity.IsActeSerieAboveTreshold;
		}

        /// <summary>
        /// Applies the same rules as InitWith and returns false at the first difference. A base
        /// mismatch short-circuits before any field of this class is checked. Navigation references
        /// are not compared.
        /// </summary>
        public override bool IsSame(TreatmentCareAgreement _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

            if (_includeMedicalProperties)
            {
                if (TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId) return false;
                if (TreatmentCareAgreementTs == null && _rhs.TreatmentCareAgreementTs != null
                    || TreatmentCareAgreementTs != null && _rhs.TreatmentCareAgreementTs == null
                    || TreatmentCareAgreementTs != null && _rhs.TreatmentCareAgreementTs != null && !TreatmentCareAgreementTs.SequenceEqual(_rhs.TreatmentCareAgreementTs)) return false;
                // This is a strict comparison, so an empty user stamp counts as different.
                // InitWith skips empty incoming stamps, so IsSame can still return false after an
                // InitWith from such an instance.
                if (TreatmentCareAgreementUs != _rhs.TreatmentCareAgreementUs) return false;
                if (TreatmentCareAgreementDt.AddMilliseconds(-TreatmentCareAgreementDt.Millisecond) != _rhs.TreatmentCareAgreementDt.AddMilliseconds(-_rhs.TreatmentCareAgreementDt.Millisecond)) return false;
            }

            if (HpExecuteId != _rhs.HpExecuteId) return false;
            if (SendDate.AddMilliseconds(-SendDate.Millisecond) != _rhs.SendDate.AddMilliseconds(-_rhs.SendDate.Millisecond)) return false;
			if (CalculateCare != _rhs.CalculateCare) return false;
			if (Care != _rhs.Care) return false;
            if (Reason != _rhs.Reason) return false;
            if (ResponseCode != _rhs.ResponseCode) return false;
			if (IsUrgent != _rhs.IsUrgent) return false;
			if (IsActeSerieAboveTreshold != _rhs.IsActeSerieAboveTreshold) return false;

			return true;
        }
		/// <summary>
		/// Backing columns for Id, TimeStampDatas, UserStamp and TimeStamp.
		/// </summary>
		public Guid TreatmentCareAgreementId { get; set; }
		public byte[] TreatmentCareAgreementTs { get; set; }
		public Guid TreatmentCareAgreementUs { get; set; }
		public DateTime TreatmentCareAgreementDt { get; set; }
		/// <summary>
		/// Nullable, so an agreement can exist with no HpExecute key.
		/// </summary>
		public Guid? HpExecuteId { get; set; }
		public DateTime SendDate { get; set; }
		public bool CalculateCare { get; set; }
		/// <summary>
		/// Keeps "" as "" rather than null when values pass through data-annotation binding, in
		/// line with the constructor defaults.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Care { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Reason { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ResponseCode { get; set; }

		public bool IsUrgent { get; set; }

		public bool IsActeSerieAboveTreshold { get; set; }

		/// <summary>
		/// Not a column; the link is persisted through HpExecuteId, which NavigationProperties
		/// writes.
		/// </summary>
		[Ignore]
		public HpExecute HpExecute { get; set; }

        /// <summary>
        /// The private setter means only code in this class replaces the collection object, as the
        /// constructor and InitWith do.
        /// </summary>
        [Ignore]
        public ICollection<TreatmentCare> TreatmentCares { get; private set; }

		[Ignore]
		public ICollection<InvoiceItem> InvoiceItems { get; private set; }

		/// <summary>
		/// A new array is built on each access, so it always reflects the current collection
		/// references, including ones swapped in by InitWith.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[] { TreatmentCares, InvoiceItems };
			}
		}

		protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            // The setter lambda casts to HpExecute, which throws InvalidCastException for a
            // non-null object of another type. The third lambda writes the foreign key.
            get { return new[] { new NavigationProperty(e => HpExecute = (HpExecute)e, () => HpExecute, id => HpExecuteId = id) }; }
        }

    }
}
