using Selvolia.Data.Entity;
using Selvolia.Medical.SesamVitale.Objects;
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Gives functionnalities to manage <see cref="Amc"/> table.
	/// </summary>
	[Table("Amc")]
	public class Amc : AlbusAirMobileWithLocality<Amc>
	{
		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Amc"/> class.
		/// </summary>
		public Amc()
			: base()
		{
			// These fields start as empty strings so that comparisons and merges on a new instance
			// see "" rather than null. Address, phone, fax and account fields still start as null.
			this.Name = "";
			this.Email = "";
			this.MutNum = "";
			this.AmcCode = "";
			this.ConventionType = "";
			this.SecondaryEndPoint = "";
			// The link collections are never null on a new instance. Their setters are private, so
			// only this class replaces them.
			this.AmcSupports = new HashSet<AmcSupport>();
			this.AccountancyWritings = new HashSet<AccountancyWriting>();
			this.AccountancyWritingGuides = new HashSet<AccountancyWritingGuide>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Amc"/> class.
		/// </summary>
		/// <param name="_rhs">The _RHS.</param>
		public Amc(Amc _rhs)
			: this()
		{
			this.AmcId = _rhs.AmcId;
			// Right after this(), AmcTs is null, so this copies the source timestamp array
			// reference whenever the source has one.
			if ((this.AmcTs == null && _rhs.AmcTs != null) || (this.AmcTs != null && _rhs.AmcTs == null) || (this.AmcTs != null && _rhs.AmcTs != null && !this.AmcTs.SequenceEqual(_rhs.AmcTs))) this.AmcTs = _rhs.AmcTs;
			this.AmcUs = _rhs.AmcUs;
			this.AmcDt = _rhs.AmcDt;
			this.Name = _rhs.Name;
			this.Address1 = _rhs.Address1;
			this.Address2 = _rhs.Address2;
			this.LocalityId = _rhs.LocalityId;
			this.PhoneNumber = _rhs.PhoneNumber;
			this.FaxNumber = _rhs.FaxNumber;
			this.Email = _rhs.Email;
			this.MutNum = _rhs.MutNum;
			this.AmcCode = _rhs.AmcCode;
			this.ConventionType = _rhs.ConventionType;
			this.SecondaryEndPoint = _rhs.SecondaryEndPoint;
			this.Account = _rhs.Account;
		}

		#endregion

		#region Columns

		/// <summary>
		/// Gets or sets the amc id.
		/// </summary>
		public Guid AmcId { get; set; }

		/// <summary>
		/// Gets or sets the amc timestamp datas.
		/// </summary>
		public byte[] AmcTs { get; set; }

		/// <summary>
		/// Gets or sets the amc user stamp.
		/// </summary>
		public Guid AmcUs { get; set; }

		/// <summary>
		/// Gets or sets the amc date stamp.
		/// </summary>
		public DateTime AmcDt { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the first address line.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Address1 { get; set; }

		/// <summary>
		/// Gets or sets the second address line.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Address2 { get; set; }

		/// <summary>
		/// Gets or sets the phone number.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string PhoneNumber { get; set; }

		/// <summary>
		/// Gets or sets the fax number.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string FaxNumber { get; set; }

		/// <summary>
		/// Gets or sets the email.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Email { get; set; }

		/// <summary>
		/// Gets or sets the mutnum.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string MutNum { get; set; }

		/// <summary>
		/// Gets or sets the amc code.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcCode { get; set; }

		/// <summary>
		/// Gets or sets the convention type.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ConventionType { get; set; }

		/// <summary>
		/// Gets or sets the secondary end point.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string SecondaryEndPoint { get; set; }

		/// <summary>
		/// Gets or sets the account.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Account { get; set; }

		#endregion

		#region IStructuredEntity Members

		/// <summary>
		/// Gets the id.
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			// The Id property is just another name for AmcId, so assigning either one changes
			// both.
			get { return this.AmcId; }
			set { this.AmcId = value; }
		}

		#endregion

		#region ITimeStampable

		/// <summary>
		/// Gets or sets the timestamp datas.
		/// </summary>
		/// <value>The timestamp datas.</value>
		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return this.AmcTs; }
			set { this.AmcTs = value; }
		}

		#endregion

		#region ITimeStampableWithCheckData

		/// <summary>
		/// Gets or sets the time stamp.
		/// </summary>
		/// <value>The time stamp.</value>
		[Ignore]
		public override DateTime TimeStamp
		{
			get { return this.AmcDt; }
			set { this.AmcDt = value; }
		}

		#endregion

		#region ITimeStampWithUser

		/// <summary>
		/// Gets the user stamp.
		/// </summary>
		/// <value>The user stamp.</value>
		[Ignore]
		public override Guid UserStamp
		{
			get { return this.AmcUs; }
			set { this.AmcUs = value; }
		}

		#endregion

		#region IDeepCloneable Members

		/// <summary>
		/// Initializes <see cref="Amc"/> from a <see cref="Amc"/>.
		/// </summary>
		/// <param name="_rhs">The <see cref="Amc"/> to use as a source.</param>
		/// <param name="_includeNavigationProperties">if set to <c>true</c>, copy navigation properties also.</param>
		/// <param name="_includeMedicalProperties">if set to <c>true</c>, copy medical properties also.</param>
		/// <param name="_includeTimeStampChanges">if set to <c>true</c>, copy <see cref="ITimeStampableWithCheckData.TimeStamp"/>.</param>
		/// <returns><c>true</c> if data changes, <c>false</c> otherwise.</returns>
		protected override bool InitWith(Amc _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			// The base class result is the starting value, so any change found there is kept even
			// if no field here differs.
			bool hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
			if (_includeMedicalProperties)
			{
				if (this.AmcId != _rhs.AmcId) { this.AmcId = _rhs.AmcId; hasChanged = true; }
				// A changed timestamp is always copied, but it is reported as a change only when
				// _includeTimeStampChanges is true.
				if ((this.AmcTs == null && _rhs.AmcTs != null) || (this.AmcTs != null && _rhs.AmcTs == null) || (this.AmcTs != null && _rhs.AmcTs != null && !this.AmcTs.SequenceEqual(_rhs.AmcTs))) { this.AmcTs = _rhs.AmcTs; hasChanged |= _includeTimeStampChanges; }
				// An empty user stamp on the source never overwrites the current one and is not
				// counted as a change.
				if (this.AmcUs != _rhs.AmcUs && _rhs.AmcUs != Guid.Empty) { this.AmcUs = _rhs.AmcUs; hasChanged = true; }
				// Milliseconds are dropped on both sides before comparing. For example,
				// 10:00:00.250 and 10:00:00.900 count as equal, and then no copy is made.
				if (this.AmcDt.AddMilliseconds(-this.AmcDt.Millisecond) != _rhs.AmcDt.AddMilliseconds(-_rhs.AmcDt.Millisecond)) { this.AmcDt = _rhs.AmcDt; hasChanged = true; }
			}
			if (this.Name != _rhs.Name) { this.Name = _rhs.Name; hasChanged = true; }
			if (this.Address1 != _rhs.Address1) { this.Address1 = _rhs.Address1; hasChanged = true; }
			if (this.Address2 != _rhs.Address2) { this.Address2 = _rhs.Address2; hasChanged = true; }
			if (this.LocalityId != _rhs.LocalityId) { this.LocalityId = _rhs.LocalityId; hasChanged = true; }
			if (this.PhoneNumber != _rhs.PhoneNumber) { this.PhoneNumber = _rhs.PhoneNumber; hasChanged = true; }
			if (this.FaxNumber != _rhs.FaxNumber) { this.FaxNumber = _rhs.FaxNumber; hasChanged = true; }
			if (this.Email != _rhs.Email) { this.Email = _rhs.Email; hasChanged = true; }
			if (this.MutNum != _rhs.MutNum) { this.MutNum = _rhs.MutNum; hasChanged = true; }
			if (this.AmcCode != _rhs.AmcCode) { this.AmcCode = _rhs.AmcCode; hasChanged = true; }
			if (this.ConventionType != _rhs.ConventionType) { this.ConventionType = _rhs.ConventionType; hasChanged = true; }
			if (this.SecondaryEndPoint != _rhs.SecondaryEndPoint) { this.SecondaryEndPoint = _rhs.SecondaryEndPoint; hasChanged = true; }
			if (this.Account != _rhs.Account) { this.Account = _rhs.Account; hasChanged = true; }
			if (_includeNavigationProperties)
			{
				hasChanged = true; // Because Ignore attribute is used for this property (sample: AmcSupport class), too hard to compare : we always assume that it change.
				// The collections are shared by reference with _rhs, not copied. Changing one
				// instance's collections affects the other.
				this.AmcSupports = _rhs.AmcSupports;
				this.Locality = _rhs.Locality;
				this.AccountancyWritings = _rhs.AccountancyWritings;
				this.AccountancyWritingGuides = _rhs.AccountancyWritingGuides;
			}

			return hasChanged;
		}

		/// <summary>
		/// Merges the specified historyical entity.
		/// </summary>
		/// <param name="_historycalEntity">The historyical entity.</param>
		/// <param name="_updatedEntity">The updated entity.</param>
		/// <param name="_editedEntity">The edited entity.</param>
		protected override void Merge(Amc _historycalEntity, Amc _updatedEntity, Amc _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
			// This is a three-way merge for each field. A local edit is kept only when the updated
			// value still equals the historical one. Example: historical "A", edited "B", updated
			// "A" gives "B". Historical "A", edited "B", updated "C" gives "C".
			if (_historycalEntity.Name != _editedEntity.Name)
			{
				if (_historycalEntity.Name == _updatedEntity.Name) this.Name = _editedEntity.Name; // Edited data has precedence.
				else this.Name = _updatedEntity.Name; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.Name = _updatedEntity.Name;

			if (_historycalEntity.Address1 != _editedEntity.Address1)
			{
				if (_historycalEntity.Address1 == _updatedEntity.Address1) this.Address1 = _editedEntity.Address1; // Edited data has precedence.
				else this.Address1 = _updatedEntity.Address1; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.Address1 = _updatedEntity.Address1;

			if (_historycalEntity.Address2 != _editedEntity.Address2)
			{
				if (_historycalEntity.Address2 == _updatedEntity.Address2) this.Address2 = _editedEntity.Address2; // Edited data has precedence.
				else this.Address2 = _updatedEntity.Address2; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.Address2 = _updatedEntity.Address2;

			if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
			{
				if (_historycalEntity.LocalityId == _updatedEntity.LocalityId) this.LocalityId = _editedEntity.LocalityId; // Edited data has precedence.
				else this.LocalityId = _updatedEntity.LocalityId; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.LocalityId = _updatedEntity.LocalityId;

			if (_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber)
			{
				if (_historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber) this.PhoneNumber = _editedEntity.PhoneNumber; // Edited data has precedence.
				else this.PhoneNumber = _updatedEntity.PhoneNumber; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.PhoneNumber = _updatedEntity.PhoneNumber;

			if (_historycalEntity.FaxNumber != _editedEntity.FaxNumber)
			{
				if (_historycalEntity.FaxNumber == _updatedEntity.FaxNumber) this.FaxNumber = _editedEntity.FaxNumber; // Edited data has precedence.
				else this.FaxNumber = _updatedEntity.FaxNumber; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.FaxNumber = _updatedEntity.FaxNumber;

			if (_historycalEntity.Email != _editedEntity.Email)
			{
				if (_historycalEntity.Email == _updatedEntity.Email) this.Email = _editedEntity.Email; // Edited data has precedence.
				else this.Email = _updatedEntity.Email; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.Email = _updatedEntity.Email;

			if (_historycalEntity.MutNum != _editedEntity.MutNum)
			{
				if (_historycalEntity.MutNum == _updatedEntity.MutNum) this.MutNum = _editedEntity.MutNum; // Edited data has precedence.
				else this.MutNum = _updatedEntity.MutNum; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.MutNum = _updatedEntity.MutNum;

			if (_historycalEntity.AmcCode != _editedEntity.AmcCode)
			{
				if (_historycalEntity.AmcCode == _updatedEntity.AmcCode) this.AmcCode = _editedEntity.AmcCode; // Edited data has precedence.
				else this.AmcCode = _updatedEntity.AmcCode; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.AmcCode = _updatedEntity.AmcCode;

			if (_historycalEntity.ConventionType != _editedEntity.ConventionType)
			{
				if (_historycalEntity.ConventionType == _updatedEntity.ConventionType) this.ConventionType = _editedEntity.ConventionType; // Edited data has precedence.
				else this.ConventionType = _updatedEntity.ConventionType; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.ConventionType = _updatedEntity.ConventionType;

			if (_historycalEntity.SecondaryEndPoint != _editedEntity.SecondaryEndPoint)
			{
				if (_historycalEntity.SecondaryEndPoint == _updatedEntity.SecondaryEndPoint) this.SecondaryEndPoint = _editedEntity.SecondaryEndPoint; // Edited data has precedence.
				else this.SecondaryEndPoint = _updatedEntity.SecondaryEndPoint; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;

			if (_historycalEntity.Account != _editedEntity.Account)
			{
				if (_historycalEntity.Account == _updatedEntity.Account) this.Account = _editedEntity.Account; // Edited data has precedence.
				else this.Account = _updatedEntity.Account; // Updated data wins, because nobody in _updatedEntity has editted data
			}
			else this.Account = _updatedEntity.Account;
		}

		/// <summary>
		/// Determines whether the specified source is same.
		/// </summary>
		/// <param name="_rhs">The _rhs.</param>
		/// <param name="_includeMedicalProperties">if set to <c>true</c> [_include medical properties].</param>
		/// <returns>
		/// 	<c>true</c> if the specified source is same; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsSame(Amc _rhs, bool _includeMedicalProperties)
		{
			// The base comparison runs first, and any difference it finds ends the check early.
			if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;

			if (_includeMedicalProperties)
			{
				if (this.AmcId != _rhs.AmcId) return false;

				// Two null timestamps count as equal. Otherwise the arrays are compared byte by
				// byte.
				if ((this.AmcTs == null && _rhs.AmcTs != null) || (this.AmcTs != null && _rhs.AmcTs == null) || (this.AmcTs != null && _rhs.AmcTs != null && this.AmcTs.SequenceEqual(_rhs.AmcTs) == false)) return false;

				// Unlike InitWith, an empty user stamp on _rhs is still a difference here.
				if (this.AmcUs != _rhs.AmcUs) return false;

				// As in InitWith, dates that differ only in milliseconds count as the same.
				if (this.AmcDt.AddMilliseconds(-this.AmcDt.Millisecond) != _rhs.AmcDt.AddMilliseconds(-_rhs.AmcDt.Millisecond)) return false;
			}
			if (this.Name != _rhs.Name) return false;
			if (this.Address1 != _rhs.Address1) return false;
			if (this.Address2 != _rhs.Address2) return false;
			if (this.LocalityId != _rhs.LocalityId) return false;
			if (this.PhoneNumber != _rhs.PhoneNumber) return false;
			if (this.FaxNumber != _rhs.FaxNumber) return false;
			if (this.Email != _rhs.Email) return false;
			if (this.MutNum != _rhs.MutNum) return false;
			if (this.AmcCode != _rhs.AmcCode) return false;
			if (this.ConventionType != _rhs.ConventionType) return false;
			if (this.SecondaryEndPoint != _rhs.SecondaryEndPoint) return false;
			if (this.Account != _rhs.Account) return false;
			return true;
		}

		#endregion

		#region IMedicalEntity Members

		/// <summary>
		/// Gets the type of the medical.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			// This fixed type identifies the record as an Amc.
			get { return eMedicalType.Amc; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance contains health data.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance contains health data; otherwise, <c>false</c>.
		/// </value>
		[Ignore]
		public override bool ContainsHealthData
		{
			// This record is reported as carrying no health data.
			get { return false; }
		}

		#endregion

		#region Mergeable Entity Members

		/// <summary>
		/// Gets the navigation properties.
		/// </summary>
		/// <value>The navigation properties.</value>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// A new array is built on every read. Setting the locality id through the third
				// delegate keeps LocalityId in line with the linked Locality.
				return new NavigationProperty[] 
					{
						new NavigationProperty(entity => this.Locality = (Locality)entity, () => this.Locality, id => LocalityId = id)
					};
			}
		}

		/// <summary>
		/// Gets all navigation properties.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				// The collection objects themselves are returned. InitWith with navigation
				// properties may replace them, so a sequence taken before that call may no longer
				// belong to this instance.
				return new IEnumerable<IStructuredEntity>[] 
					{
						this.AmcSupports,
						this.AccountancyWritings,
						this.AccountancyWritingGuides,
					};
			}
		}

		#endregion

		#region Amc links

		/// <summary>
		/// Gets the amc supports linked to this amc.
		/// </summary>
		/// <value>The amc supports.</value>
		[Ignore]
		public ICollection<AmcSupport> AmcSupports { get; private set; }

		/// <summary>
		/// Gets or sets the accountancy writings.
		/// </summary>
		/// <value>The accountancy writings.</value>
		[Ignore]
		public ICollection<AccountancyWriting> AccountancyWritings { get; private set; }

		/// <summary>
		/// Gets or sets the accountancy writing guides.
		/// </summary>
		/// <value>The accountancy writing guides.</value>
		[Ignore]
		public ICollection<AccountancyWritingGuide> AccountancyWritingGuides { get; private set; }

		#endregion Amc links

		#region Amc API

		/// <summary>
		/// Gets the amcs.
		/// </summary>
		/// <param name="_amcsSource">The amcs source.</param>
		/// <param name="_amcSupport">The amc support.</param>
		/// <param name="_getAmo">A callback to get the management (can be null).</param>
		/// <param name="_onlyZeroInAmcCodeAllowed">if set to <c>true</c> [_only zero in amc code allowed].</param>
		/// <returns>Return an empty array or an array with one entry (distinct=unique amc).</returns>
		/// <remarks>See specification about resolving the distinct (unique) amc to use.</remarks>
		public static Amc[] GetAmcs(IEnumerable<Amc> _amcsSource, AmcSupport _amcSupport, Func<Amo> _getAmo, bool _onlyZeroInAmcCodeAllowed)
		{
			// The filter is an expression tree compiled on every call, so each narrowing step pays
			// for one compilation. The filtering itself runs in memory over the given sequence.
			Func<IEnumerable<Amc>, Expression<Func<Amc, bool>>, Amc[]> getCorrespondingAmcs = (_sources, _where) => _sources.Where(_where.Compile()).ToArray();
			Amc[] correspondingAmcs = null;
			// The code is formatted once here. The same formatted value is used by the fully
			// managed search and by the code match in the multiple-management branch.
			string amcCode = AmcHelper.FormatAmcCode(_amcSupport.AmcCode, _onlyZeroInAmcCodeAllowed);
			switch (_amcSupport.ManagementType)
			{
				case eAmcManagementType.NopFullmanaged:
					if (!string.IsNullOrWhiteSpace(_amcSupport.AmcCode))
					{
						// Table Amc is valid, check it
						string conventionTypeFromAmcSupport = AmcHelper.FormatConventionType(_amcSupport.ConventionType.NullOrTrim());
						string sepFromAmcSupport = AmcHelper.FormatSecondaryEndPoint(_amcSupport.SecondaryEndPoint.NullOrTrim(), eAmcManagementType.NopFullmanaged);
						// The Vitale card data is consulted only when both values from the support
						// are blank. If only one of them is set, the card is ignored.
						if (conventionTypeFromAmcSupport == null && sepFromAmcSupport == null && _amcSupport.RightsSupportType == eRightsSupportType.VitaleCard && !string.IsNullOrEmpty(_amcSupport.VitaleEdi))
						{
							// AmcSupport.CodCon was blanck or no AmcSupport.CodSes
							// Try to get them from vitale card tag data
							AmcConventionAccessCriterion[] vitaleEdiConventionAccessCriterions = _amcSupport.GetVitaleEdiConventionAccessCriterions();
							// The card values are used only when exactly one criterion is present.
							// With zero or several criteria, both values stay null and only the
							// code clause applies.
							if (vitaleEdiConventionAccessCriterions != null && vitaleEdiConventionAccessCriterions.Length == 1) // Is the right criterion ?
							{
								AmcConventionAccessCriterion vitaleEdiConventionAccessCriterion = vitaleEdiConventionAccessCriterions.Single(); // The only criterion.
								conventionTypeFromAmcSupport = vitaleEdiConventionAccessCriterion.ConventionType;
								sepFromAmcSupport = vitaleEdiConventionAccessCriterion.SecondaryEndPoint;
							}
						}

						List<Expression<Func<Amc, bool>>> whereClauses = new List<Expression<Func<Amc, bool>>>();
						// This clause always goes first, so every result excludes "RO" entries and
						// requires the formatted AMC code. Convention type and secondary end point
						// are then added only to narrow down ties.
						whereClauses.Add(amc => amc.ConventionType != AmcConvention.SingleManagementConventionType && amc.AmcCode == amcCode);
						if (!string.IsNullOrWhiteSpace(conventionTypeFromAmcSupport))
						{
							whereClauses.Add(amc => amc.ConventionType == conventionTypeFromAmcSupport);
							// The secondary end point is used only together with a convention
							// type. A secondary end point with no convention type never filters
							// anything.
							if (!string.IsNullOrWhiteSpace(sepFromAmcSupport))
							{
								whereClauses.Add(amc => amc.SecondaryEndPoint == sepFromAmcSupport);
							}
						}
						Expression<Func<Amc, bool>> whereClause = null;
						foreach (var clause in whereClauses)
						{
							if (whereClause == null) whereClause = clause;
							else whereClause = whereClause.And(clause);
							// Each pass filters the previous result, not the full source, and it
							// stops at the first pass that leaves exactly one Amc. If no pass gets
							// down to one, the result of the last pass is kept, which may hold
							// several entries or none. Once a pass yields zero, later passes also
							// stay at zero.
							correspondingAmcs = getCorrespondingAmcs(correspondingAmcs ?? _amcsSource, whereClause);
							if (correspondingAmcs.Length == 1)
							{
								// Found only one Amc => good !
								break;
							}
						}
					}
					else correspondingAmcs = new Amc[0];
					break;
				case eAmcManagementType.MultipleWithoutRole:
				case eAmcManagementType.MultipleManaged:
				case eAmcManagementType.Pac:
					string mutnum = AmcHelper.FormatMutnum(_amcSupport.Mutnum, _onlyZeroInAmcCodeAllowed);
					mutnum = eMutnumHelper.ToStandardMutnum(mutnum);
					// The callback is evaluated exactly once, even when the AMC search calls
					// itself again for the generic fallbacks.
					Amo amo = _getAmo != null ? _getAmo() : null;
					// A default mutnum is taken from the CMU/AME type only when the formatted
					// mutnum is blank. Any type not listed leaves it blank.
					if (string.IsNullOrWhiteSpace(mutnum))
					{
						// No mutnum, build one ourselves
						eCmuOrAmeType? cmuOrAmeType = _amcSupport.CmuOrAmeType;
						switch (cmuOrAmeType)
						{
							case eCmuOrAmeType.CMUAMERegimeGeneral:
							case eCmuOrAmeType.CMUAMERegimeSpecial:
								mutnum = "75500017";
								break;
							case eCmuOrAmeType.CMUAMEMspwalchimie:
								mutnum = "11111119";
								break;
							case eCmuOrAmeType.CMUAMEMexwnoncadre:
								mutnum = "22222228";
								break;
							case eCmuOrAmeType.CMUAMEMSPW:
								mutnum = "33333337";
								break;
							case eCmuOrAmeType.CMU:
								mutnum = "99999997";
								break;
							default:
								break;
						}
					}
					// The content type is a second fallback, checked only if the CMU/AME type
					// produced nothing. Content types not listed leave the mutnum blank.
					if (string.IsNullOrWhiteSpace(mutnum)) // No mutnum
					{
						// Still no mutum
						switch (_amcSupport.ContentType)
						{
							case eAmcSupportContentType.TitreAccredOrgRegimeObElecOrganismeAMO:
								mutnum = "11111119";
								break;
							case eAmcSupportContentType.TitreAccredOrgRegimeObElecPrest:
								mutnum = "22222228";
								break;
							case eAmcSupportContentType.TitreAccredOrgRegimeObElecPRAC:
								mutnum = "33333337";
								break;
							case eAmcSupportContentType.TypDocLot1customerBilHospit:
							case eAmcSupportContentType.TypDocLot1customerBilClin:
							case eAmcSupportContentType.TypDocLot1customerBilMCO:
								mutnum = "88888888";
								break;
							case eAmcSupportContentType.TypDocLot1customerInvCheckSlipHospi:
							case eAmcSupportContentType.TypDocLot1customerInvCheckSlipHospiMCO:
								mutnum = "75500017";
								break;
							case eAmcSupportContentType.TypDocLot1customerInvCheckSlip:
								mutnum = "99999997";
								break;
						}
					}
					// Without an AMO that yields a code, the result is always empty, whatever
					// mutnum or code is known.
					if (amo == null || amo.ToAmoCode() == null)
					{
						correspondingAmcs = new Amc[0]; // No results because need a AMO (medical rule).
					}
					else if (string.IsNullOrWhiteSpace(mutnum) && string.IsNullOrWhiteSpace(amcCode))
					{
						correspondingAmcs = new Amc[0]; // No data to find amc.
					}
					else
					{
						// Only "RO" entries take part in the rest of this branch, including the
						// recursive generic lookups. This is the opposite of the fully managed
						// branch, which excludes them.
						Amc[] singleManagementAmcs = getCorrespondingAmcs(_amcsSource, amc => amc.ConventionType == AmcConvention.SingleManagementConventionType); // Filter on type convension according to management type
						Amc[] cmuAmcs = singleManagementAmcs.Where(
							amc =>
							{
								// A blank secondary end point, or one made of nine '?' characters,
								// accepts any AMO without building a regex.
								if (string.IsNullOrWhiteSpace(amc.SecondaryEndPoint) || amc.SecondaryEndPoint == new string('?', AmcHelper.SecondaryEndPointLength))
								{
									return true;
								}
								// Each '?' stands for one digit. The pattern has no anchors, so
								// for example "12??" matches "1234" and also any text that
								// contains "1234".
								Regex sepCmuSupportRegex = ConvertSecondaryEndPointToRegex(amc.SecondaryEndPoint);
								return sepCmuSupportRegex.IsMatch(AmcHelper.BuildSingleManagementSecondaryEndPoint(amo));
							}).ToArray();
						if (cmuAmcs.Length == 0)
						{
							correspondingAmcs = new Amc[0];
						}
						else
						{
							if (!string.IsNullOrWhiteSpace(amcCode))
							{
								// The code is compared after formatting both sides with the same
								// flag, so differences that the formatting removes do not prevent
								// a match.
								correspondingAmcs = cmuAmcs.Where(amc => AmcHelper.FormatAmcCode(amc.AmcCode, _onlyZeroInAmcCodeAllowed) == amcCode).ToArray();
							}
							else correspondingAmcs = new Amc[0];
							if (correspondingAmcs.Length == 0)
							{
								string pureGenericMutnum = AmcHelper.BuildPureGenericMutnum();
								if (!string.IsNullOrWhiteSpace(mutnum))
								{
									if (mutnum == pureGenericMutnum)
									{
										correspondingAmcs = cmuAmcs.Where(amc => amc.MutNum == pureGenericMutnum).ToArray();
										if (correspondingAmcs.Length > 1)
										{
											// When several pure generic entries match, the one
											// whose secondary end point has the most '?'
											// characters is kept. On a tie, the first one in
											// source order wins, because OrderByDescending is
											// stable.
											Amc amc = correspondingAmcs.OrderByDescending(a => a.SecondaryEndPoint.Count(c => c == '?')).First();
											correspondingAmcs = new Amc[] { amc };
										}
									}
									else
									{
										// Pure generic entries are removed first, so a specific
										// mutnum can only match specific or wildcard entries. The
										// pure generic entries are reached only through the
										// fallback below.
										cmuAmcs = cmuAmcs.Where(amc => amc.MutNum != pureGenericMutnum).ToArray();
										correspondingAmcs = cmuAmcs.Where(
											amc =>
											{
												// An entry containing '?' is matched as an
												// unanchored digit pattern. Any other entry needs an
												// exact string match.
												if (amc.MutNum.Contains('?'))
												{
													Regex mutnumCmuSupportRegex = ConvertMutnumToRegex(amc.MutNum);
													return mutnumCmuSupportRegex.IsMatch(mutnum);
												}
												return amc.MutNum == mutnum;
											}).ToArray();
										if (correspondingAmcs.Length == 0)
										{
											// If nothing matches, the search runs again over the
											// "RO" entries using the pure generic mutnum and an
											// empty code.
											correspondingAmcs = GetAmcsForPureGenericMutum(singleManagementAmcs, _amcSupport, amo);
										}
									}
								}
								else if (AmcHelper.IsAmcCodeAsMutnum(amcCode))
								{
									// With no mutnum but a code that qualifies, the search runs
									// again with the code turned into a mutnum and the code
									// cleared.
									correspondingAmcs = GetAmcsForAmcCodeAsMutum(singleManagementAmcs, _amcSupport, amo, _onlyZeroInAmcCodeAllowed);
								}
								else
								{
									correspondingAmcs = GetAmcsForPureGenericMutum(singleManagementAmcs, _amcSupport, amo);
								}
							}
						}

						// Resolve collision since we still have many matches

						if (correspondingAmcs.Length > 1)
						{
							// The candidates are narrowed in order of preference. First come
							// entries with no wildcard in either field, then entries with no
							// wildcard in the mutnum, then entries whose secondary end point is
							// not all '?'. A step that would leave nothing is skipped, so the set
							// never becomes empty here.
							var resolutionAmcs = correspondingAmcs.Where(amc => !amc.MutNum.Contains('?') && !amc.SecondaryEndPoint.Contains('?')).ToArray();
							if (resolutionAmcs.Length > 0)
								correspondingAmcs = resolutionAmcs;
							else
							{
								resolutionAmcs = correspondingAmcs.Where(amc => !amc.MutNum.Contains('?')).ToArray();
								if (resolutionAmcs.Length > 0)
									correspondingAmcs = resolutionAmcs;
							}
							if (correspondingAmcs.Length > 1)
							{
								resolutionAmcs = correspondingAmcs.Where(a => a.SecondaryEndPoint != new string('?', AmcHelper.SecondaryEndPointLength)).ToArray();
								if (resolutionAmcs.Length > 0)
									correspondingAmcs = resolutionAmcs;
							}
							if (correspondingAmcs.Length > 1)
							{
								// Fall back on the pure generic mutnum amcs
								resolutionAmcs = GetAmcsForPureGenericMutum(singleManagementAmcs, _amcSupport, amo);
								if (resolutionAmcs.Length > 0) correspondingAmcs = resolutionAmcs;
							}
							if (correspondingAmcs.Length > 1)
							{
								// Last resort
								resolutionAmcs = correspondingAmcs.Where(a => a.AmcCode == _amcSupport.AmcCode && a.MutNum == _amcSupport.Mutnum).ToArray();
								if (resolutionAmcs.Length == 1) correspondingAmcs = resolutionAmcs;
							}
						}
					}
					break;
			}

			// Management types not handled by the switch leave the result null, and null is
			// returned as an empty array.
			return correspondingAmcs ?? new Amc[0];
		}

		/// <summary>
		/// Gets the amcs.
		/// </summary>
		/// <param name="_amcsSource">The amcs source.</param>
		/// <param name="_amcSupport">The amc support.</param>
		/// <param name="_getAmo">A callback to get the management (can be null).</param>
		/// <returns>Return an empty array or an array with one entry (distinct=unique amc).</returns>
		/// <remarks>See specification about resolving the distinct (unique) amc to use.</remarks>
		public static Amc[] GetAmcs(IEnumerable<Amc> _amcsSource, AmcSupport _amcSupport, Func<Amo> _getAmo)
		{
			// Calls the main search with _onlyZeroInAmcCodeAllowed set to false. The generic
			// fallback also goes through this overload, so it always formats with false.
			return GetAmcs(_amcsSource, _amcSupport, _getAmo, false);
		}

		/// <summary>
		/// Converts the secondary end point to regex.
		/// </summary>
		/// <param name="_secondaryEndPoint">The secondary end point.</param>
		/// <returns>The equivalent regex.</returns>
		private static Regex ConvertSecondaryEndPointToRegex(string _secondaryEndPoint)
		{
			// Only '?' is converted. Any other regex metacharacter in the stored value keeps its
			// regex meaning.
			return new Regex(_secondaryEndPoint.Replace("?", @"[0-9]{1}"));
		}

		/// <summary>
		/// Converts the mutnum to regex.
		/// </summary>
		/// <param name="_mutnum">The mutnum.</param>
		/// <returns>The equivalent regex.</returns>
		private static Regex ConvertMutnumToRegex(string _mutnum)
		{
			return new Regex(_mutnum.Replace("?", @"[0-9]{1}"));
		}

		/// <summary>
		/// Gets the amcs for pure generic mutum.
		/// </summary>
		/// <param name="_singleManagementAmcs">The single management amcs.</param>
		/// <param name="_amcSupport">The amc support to be cloned.</param>
		/// <param name="_amo">The amo to use.</param>
		/// <returns>The matching amcs.</returns>
		private static Amc[] GetAmcsForPureGenericMutum(Amc[] _singleManagementAmcs, AmcSupport _amcSupport, Amo _amo)
		{
			// The mutnum and code are changed on the copy returned by CloneProperties, never on
			// _amcSupport itself. The management type is kept, so the recursive call goes down the
			// same branch.
			AmcSupport amcSupportCopy = _amcSupport.CloneProperties();
			amcSupportCopy.Mutnum = AmcHelper.BuildPureGenericMutnum();
			amcSupportCopy.AmcCode = "";
			return GetAmcs(_singleManagementAmcs, amcSupportCopy, () => _amo);
		}

		/// <summary>
		/// Gets the amcs for amc code as mutum.
		/// </summary>
		/// <param name="_singleManagementAmcs">The single management amcs.</param>
		/// <param name="_amcSupport">The amc support to be cloned.</param>
		/// <param name="_amo">The amo to use.</param>
		/// <param name="_onlyZeroInAmcCodeAllowed">if set to <c>true</c> [_only zero in amc code allowed].</param>
		/// <returns>The matching amcs.</returns>
		private static Amc[] GetAmcsForAmcCodeAsMutum(Amc[] _singleManagementAmcs, AmcSupport _amcSupport, Amo _amo, bool _onlyZeroInAmcCodeAllowed)
		{
			AmcSupport amcSupportCopy = _amcSupport.CloneProperties();
			// The mutnum is built from the code of the copy before that code is cleared. Reversing
			// these two lines would build it from an empty string.
			amcSupportCopy.Mutnum = AmcHelper.BuildAmcCodeAsMutnum(amcSupportCopy.AmcCode);
			amcSupportCopy.AmcCode = "";
			// Unlike the generic fallback, this call passes the caller's _onlyZeroInAmcCodeAllowed
			// flag on.
			return GetAmcs(_singleManagementAmcs, amcSupportCopy, () => _amo, _onlyZeroInAmcCodeAllowed);
		}

		#endregion
	}
}
