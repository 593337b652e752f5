/*
 * Holds one delivery instruction's fields and inserts them as a new deliveryinstructions row
 * through Main.Execute, which opens a connection for the call and returns the affected row count.
 */
using System;
using Npgsql;

namespace DMSDLL
{
    /// <summary>One delivery instruction of a deal.</summary>
    public class DI
    {
        public string Account { get; set; }
        public string Ref { get; set; }
        public string Bank { get; set; }
        public string Method { get; set; }
        public string CCY { get; set; }
        public string DealID { get; set; }
        public int AccountID { get; set; }
        public bool BuySell { get; set; }

        /// <summary>
        /// Writes the fields of objDI, not of this instance, and always inserts a new row. DealID
        /// is a string converted to an integer, so a non-numeric value throws FormatException and
        /// null becomes 0.
        /// </summary>
        public int UpdateDI(DI objDI)
        {
            return Main.Execute("INSERT INTO deliveryinstructions (dealid, accountid, account, ref, bank, method, buysell, ccy) " +
                                "VALUES (@dealid, @accountid, @account, @ref, @bank, @method, @buysell, @ccy)",
                                new NpgsqlParameter("dealid", Convert.ToInt32(objDI.DealID)),
                                new NpgsqlParameter("accountid", objDI.AccountID),
                                new NpgsqlParameter("account", objDI.Account),
                                new NpgsqlParameter("ref", objDI.Ref),
                                new NpgsqlParameter("bank", objDI.Bank),
                                new NpgsqlParameter("method", objDI.Method),
                                new NpgsqlParameter("buysell", objDI.BuySell),
                                new NpgsqlParameter("ccy", objDI.CCY));
        }
    }
}
