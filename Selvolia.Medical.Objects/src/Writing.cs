/*
 * Holds one accounting entry with its amounts, dates, comment and foreign keys, as well as the
 * related objects those keys point to. The related objects are excluded from the SQLite mapping,
 * so only their id columns are stored. The base type reaches the relations through two members: a
 * one-element list holding the line collection, and four entries that each pair a getter and
 * setter for an object with a setter for its key.
 */
using System;
using System.Collections.Generic;
using Selvolia.Data.Entity;
using Selvolia.Medical.Contract;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
    public partial class Writing : AlbusAirMobileObject<Writing>
    {
        #region Ids

        public Guid WritingId
        {
            get;
            set;
        }

        public Byte[] WritingTs
        {
            get;
            set;
        }
        public Guid WritingUs
        {
            get;
            set;
        }
        public DateTime WritingDt
        {
            get;
            set;
        }

        #endregion

        #region Items
        public eWritingTarget Target
        {
            get;
            set;
        }

        public eWritingMode Mode
        {
            get;
            set;
        }

        public DateTime EncasementDate
        {
            get;
            set;
        }

        public Decimal DebitAmount
        {
            get;
            set;
        }

        public Decimal CreditAmount
        {
            get;
            set;
        }

        /// <summary>
        /// ConvertEmptyStringToNull = false asks data-annotation-aware binding to keep an empty
        /// comment as an empty string instead of turning it into null.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Comment
        {
            get;
            set;
        }

        /// <summary>
        /// InvoiceId, SvRspId and DepositId are nullable and may be absent, whereas HpId is a plain
        /// Guid and always holds a value.
        /// </summary>
        public Guid? InvoiceId
        {
            get;
            set;
        }

        public Guid HpId
        {
            get;
            set;
        }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String BankCheckNumber
        {
            get;
            set;
        }

        public DateTime? UnpaidArchivedDate
        {
            get;
            set;
        }

        public Guid? SvRspId
        {
            get;
            set;
        }

        public Guid? DepositId
        {
            get;
            set;
        }
        #endregion

        #region Navigation

        /// <summary>
        /// Related objects are kept only in memory, and the stored link is held in HpId.
        /// </summary>
        [SQLite.Ignore]
        public Hp Hp
        {
            get;
            set;
        }

        [SQLite.Ignore]
        public Invoice Invoice
        {
            get;
            set;
        }

        [SQLite.Ignore]
        public SvRsp SvRsp
        {
            get;
            set;
        }

        [SQLite.Ignore]
        public Deposit Deposit
        {
            get;
            set;
        }

        /// <summary>
        /// The private setter means only code inside this class can replace the collection. Outside
        /// code sees it only through the property and through NavigationCollections.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<AccountancyWritingLine> AccountancyWritingLines
        {
            get;
            private set;
        }

        /// <summary>
        /// Wraps whatever AccountancyWritingLines currently holds, including null, in a new
        /// one-element array on each read.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[]
                {
                    AccountancyWritingLines
                };
            }
        }

        /// <summary>
        /// Builds new entries on each read, in the order Hp, Invoice, SvRsp, Deposit. Each lambda
        /// captures this instance. Each setter casts its argument to the property's type, so it
        /// throws if given an object of another type.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(
                        e => { this.Hp = (Hp)e; },
                        () => { return this.Hp; },
                        id => { HpId = id; }),
                    new NavigationProperty(
                        e => { this.Invoice = (Invoice)e; },
                        () => { return this.Invoice; },
                        id => { InvoiceId = id; }),
                    new NavigationProperty(
                        e => { this.SvRsp = (SvRsp)e; },
                        () => { return this.SvRsp; },
                        id => { SvRspId = id; }),
                    new NavigationProperty(
                        e => { this.Deposit = (Deposit)e; },
                        () => { return this.Deposit; },
                        id => { DepositId = id; }),
                };
            }
        }


        #endregion
    }
}
