using System;
using System.Collections.Generic;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// A SESAM-Vitale session, which SvMessageIn.SvSession and SvMessageOut.LastSvSession point
    /// to. No eMedicalType names it, so it is a plain structured entity; the base class copies,
    /// merges and compares its identity and stamps.
    /// </summary>
    [Table("SvSession")]
    public class SvSession : StructuredEntity<SvSession>
    {
        #region Constructors

        public SvSession()
        {
            SvMessageIns = new HashSet<SvMessageIn>();
            SvMessageOuts = new HashSet<SvMessageOut>();
        }

        /// <summary>Copies the identity and stamps; the collections stay the empty ones of this().</summary>
        public SvSession(SvSession _rhs) : this()
        {
            InitWith(_rhs, false, true, false);
        }

        #endregion

        #region Properties

        [Ignore]
        public override Guid Id { get { return SvSessionId; } set { SvSessionId = value; } }

        [Ignore]
        public override byte[] TimeStampDatas { get { return SvSessionTs; } set { SvSessionTs = value; } }

        [Ignore]
        public override DateTime TimeStamp { get { return SvSessionDt; } set { SvSessionDt = value; } }

        [Ignore]
        public override Guid UserStamp { get { return SvSessionUs; } set { SvSessionUs = value; } }

        public Guid SvSessionId { get; set; }

        public byte[] SvSessionTs { get; set; }

        public Guid SvSessionUs { get; set; }

        public DateTime SvSessionDt { get; set; }

        #endregion

        #region Navigation properties

        /// <summary>The incoming messages of this session (SvMessageIn.SvSessionId).</summary>
        [Ignore]
        public ICollection<SvMessageIn> SvMessageIns { get; private set; }

        /// <summary>The outgoing messages whose last session this is (SvMessageOut.LastSvSessionId).</summary>
        [Ignore]
        public ICollection<SvMessageOut> SvMessageOuts { get; private set; }

        #endregion

        #region Methods

        protected override bool InitWith(SvSession _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeNavigationProperties)
            {
                SvMessageIns = _rhs.SvMessageIns;
                SvMessageOuts = _rhs.SvMessageOuts;
            }
            return changed;
        }

        #endregion

        #region Navigation

        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get { return new IEnumerable<IStructuredEntity>[] { SvMessageIns, SvMessageOuts }; }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get { return new NavigationProperty[0]; }
        }

        #endregion
    }
}
