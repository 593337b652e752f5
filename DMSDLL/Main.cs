using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace DMSDLL
{
    public class Main
    {
        /// <summary>
        /// Runs the query against the site's database; each result
        /// set becomes a table named srcTable, srcTable1, srcTable2 and so on.
        /// </summary>
        internal static DataSet Fill(string sql, string srcTable, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection con = Connect())
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(sql, con))
            {
                da.SelectCommand.Parameters.AddRange(parameters);
                DataSet objDS = new DataSet();
                da.Fill(objDS, srcTable);
                return objDS;
            }
        }

        /// <summary>A connection to the database of Web.config's "DMS" connection string.</summary>
        static NpgsqlConnection Connect()
        {
            return new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DMS"].ConnectionString);
        }

        internal static int Execute(string sql, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection con = Connect())
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con))
            {
                cmd.Parameters.AddRange(parameters);
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public DataSet GetDeals()
        {
            return new Deals().GetDeals();
        }

        /// <summary>The highest deal number saved so far, 0 when there is none.</summary>
        public int GetDealNo()
        {
            return Convert.ToInt32(Fill("SELECT COALESCE(MAX(dealid), 0) FROM deals", "DealNo").Tables[0].Rows[0][0]);
        }

        /// <summary>Payment methods ("Defaults"), counterparties ("Defaults1") and currencies ("Defaults2").</summary>
        public DataSet GetCPDefaults()
        {
            return Fill("SELECT pmid, pmname FROM paymentmethods ORDER BY pmid;" +
                        "SELECT cpid, name FROM counterparties ORDER BY cpid;" +
                        "SELECT currency FROM currencies ORDER BY currency", "Defaults");
        }

        public DataTable GetAccountDetails(string cpid)
        {
            return Fill("SELECT accountid, accountnumber, ref, bank FROM accounts WHERE cpid = @cpid ORDER BY accountid",
                        "Accounts", new NpgsqlParameter("cpid", Convert.ToInt32(cpid))).Tables[0];
        }
    }
}
