/*
 * Reads deals joined with their counterparty names into DataSets through Main.Fill, and saves one
 * deal with an upsert through Main.Execute. Both reads extend the shared DealList select, so they
 * return the same columns in the same order, with the name first and the deal number second.
 */
using System;
using System.Data;
using Npgsql;

namespace DMSDLL
{
    public class Deals
    {
        /// <summary>
        /// Has no WHERE or ORDER BY so that callers can append a filter and then the ordering.
        /// </summary>
        const string DealList = "SELECT c.name, d.dealid, d.buyccy, d.buyamount, d.sellccy, d.sellamount, d.cpid " +
                                "FROM deals d JOIN counterparties c ON c.cpid = d.cpid";

        public string DealID { get; set; }
        public string BuyCCY { get; set; }
        public string SellCCY { get; set; }
        public string CPID { get; set; }
        public decimal BuyAmount { get; set; }
        public decimal SellAmount { get; set; }

        public DataSet GetDeals()
        {
            return Main.Fill(DealList + " ORDER BY d.dealid", "Deals");
        }

        /// <summary>The deals whose counterparty name contains the text, whatever the case.</summary>
        public DataSet GetSearchedDeals(string name)
        {
            // strpos on both lowered strings makes this a case-insensitive substring match: for
            // "xAbCy" and "ABC", strpos('xabcy', 'abc') is 2, which is above 0. Wildcard
            // characters in name are taken literally.
            return Main.Fill(DealList + " WHERE strpos(lower(c.name), lower(@name)) > 0 ORDER BY d.dealid",
                             "Deals", new NpgsqlParameter("name", name));
        }

        /// <summary>Saves the deal under its DealID and returns the number of rows affected.</summary>
        public int UpdateDeals(Deals objDL)
        {
            // An existing dealid is overwritten and its saved time stamped with now(); PostgreSQL
            // reports one affected row for either branch.
            return Main.Execute("INSERT INTO deals (dealid, cpid, buyccy, buyamount, sellccy, sellamount) " +
                                "VALUES (@dealid, @cpid, @buyccy, @buyamount, @sellccy, @sellamount) " +
                                "ON CONFLICT (dealid) DO UPDATE SET cpid = @cpid, buyccy = @buyccy, buyamount = @buyamount, " +
                                "sellccy = @sellccy, sellamount = @sellamount, saved = now()",
                                new NpgsqlParameter("dealid", Convert.ToInt32(objDL.DealID)),
                                new NpgsqlParameter("cpid", Convert.ToInt32(objDL.CPID)),
                                new NpgsqlParameter("buyccy", objDL.BuyCCY),
                                new NpgsqlParameter("buyamount", objDL.BuyAmount),
                                new NpgsqlParameter("sellccy", objDL.SellCCY),
                                new NpgsqlParameter("sellamount", objDL.SellAmount));
        }
    }
}
