/*
 * Builds one deal and the list of delivery instructions that goes with it. On first load, Main
 * supplies the next deal number and the method, counterparty and currency lists. Add appends the
 * selected payee and method, with that payee's single account, as a row in the DataTable kept in
 * Session["DI"]. The First/Prev/Next/Last buttons move a 1-based position held in txtNo through
 * those rows and restore each row's payee and method. Accept saves the deal with
 * Deals.UpdateDeals. Only if that result is positive does it pass each stored row to UpdateDI and
 * clear Session["DI"] and Session["DICount"].
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DMSDLL;

namespace DMS
{
    public partial class Deal : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                // An exception here is shown in an alert, and a failed lookup still renders the page
                // with empty dropdowns rather than an error; the Accept and Add handlers check for
                // empty lists for that reason.
                if (!IsPostBack)
                {
                    

                    Main objMain = new Main();
                    DataSet objDS = new DataSet();
                    // The shown deal number is one past GetDealNo, and a negative result counts as
                    // 0: -1 shows 1, and 41 shows 42.
                    int deal = objMain.GetDealNo();
                    if (deal < 0)
                    {
                        deal = 0;
                    }
                    int del = deal + 1;
                    lblDeal.Text = Convert.ToString(del);
                    // The dataset must hold "Defaults" (methods), "Defaults1" (counterparties,
                    // bound to both payee and name) and "Defaults2" (currencies, bound to both buy
                    // and sell).
                    objDS = objMain.GetCPDefaults();
                    ddlMethod.DataSource = objDS.Tables["Defaults"];
                    ddlMethod.DataTextField = "PMName";
                    ddlMethod.DataValueField = "PMID";
                    ddlMethod.DataBind();
                    ddlPayee.DataSource = objDS.Tables["Defaults1"];
                    ddlPayee.DataTextField = "Name";
                    ddlPayee.DataValueField = "CPID";
                    ddlPayee.DataBind();
                    // The payee account label is filled by calling the change handler directly,
                    // which needs at least one payee.
                    ddlPayee.SelectedIndex = 0;
                    ddlPayee_SelectedIndexChanged(sender, e);
                    ddlName.DataSource = objDS.Tables["Defaults1"];
                    ddlName.DataTextField = "Name";
                    ddlName.DataValueField = "CPID";
                    ddlName.DataBind();
                    ddlCCY.DataSource = objDS.Tables["Defaults2"];
                    ddlCCY.DataTextField = "Currency";
                    // Only a text field is bound, so each currency item's value equals its text.
                    ddlCCY.DataBind();
                    ddlSCCY.DataSource = objDS.Tables["Defaults2"];
                    ddlSCCY.DataTextField = "Currency";
                    ddlSCCY.DataBind();
                    // Today's date is written in the server culture's short date format.
                    txtDate.Text = System.DateTime.Now.Date.ToShortDateString();
                }
            }
            catch (Exception E)
            {
                // The caught exception's details are dropped, and the user sees only this fixed
                // message.
                Response.Write("<script language='javascript'> alert('Deal lists could not be loaded');</script>");
            }
        }

        protected void btnNext_Click(object sender, EventArgs e)
        {
            if (Session["DI"] != null)
            {
                DataTable objDT = new DataTable();
                objDT = (DataTable)Session["DI"];
                int ddCount = objDT.Rows.Count;
                int resultNo = Convert.ToInt32(txtNo.Text);

                // txtNo is 1-based, so Rows[resultNo] is the next row. At position 2 of 3, index 2
                // is shown and txtNo becomes 3. At 3 of 3, or with a single row, nothing changes.
                if (ddCount > 1 && resultNo < ddCount)
                {
                    ddlPayee.SelectedValue = objDT.Rows[resultNo]["CPID"].ToString();
                    ddlMethod.SelectedValue = objDT.Rows[resultNo]["PMID"].ToString();
                    txtNo.Text = Convert.ToString(resultNo + 1);
                    // Refreshing after the payee changes updates lblAC and replaces Session["Ac"]
                    // for the restored payee.
                    ddlPayee_SelectedIndexChanged(sender, e);
                    {
                        // The alert is sent as script text inside a Label added to the page's
                        // controls, so it runs when the response loads.
                        Label Remarks = new Label();
                        Remarks.Text = "<script language=javascript>" + "window.alert('You Are at Record " + Convert.ToString(resultNo + 1) + "')" + "</script>";
                        this.Page.Controls.Add(Remarks);
                    }
                }
            }
        }

        protected void btnPrev_Click(object sender, EventArgs e)
        {
            if (Session["DI"] != null)
            {
                DataTable objDT = new DataTable();
                objDT = (DataTable)Session["DI"];
                int ddCount = objDT.Rows.Count;
                int resultNo = Convert.ToInt32(txtNo.Text);


                // For 1-based position n, the previous row is index n-2. At position 3, index 1 is
                // shown and txtNo becomes 2. At position 1 nothing happens.
                if (ddCount > 1 && resultNo <= ddCount && resultNo > 1)
                {
                    ddlPayee.SelectedValue = objDT.Rows[resultNo - 2]["CPID"].ToString();
                    ddlMethod.SelectedValue = objDT.Rows[resultNo - 2]["PMID"].ToString();
                    ddlPayee_SelectedIndexChanged(sender, e);
                    txtNo.Text = Convert.ToString(resultNo - 1);
                    {
                        Label Remarks = new Label();
                        string firstRecord = "You Are at Record " + Convert.ToString(resultNo - 1);
                        Remarks.Text = "<script language=javascript>" + "window.alert('" +
                                            firstRecord +
                                           "' )" + "</script>";
                        this.Page.Controls.Add(Remarks);
                    }
                }
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Both lists are checked first because SelectedItem and SelectedValue are read from
            // them below.
            if (ddlMethod.Items.Count <= 0 || ddlPayee.Items.Count <= 0)
            {
                Response.Write("<script languge='javascript'> alert('Empty Dropdown');</script>");
                return;
            }
            DataTable dtDI = new DataTable();
            // Reusing the session table lets rows build up across postbacks. Only the first Add
            // creates the schema.
            if (Session["DI"] != null)
            {
                dtDI = (DataTable)Session["DI"];
            }
            else
            {
                // Column names must match those read later by navigation ("PMID",
                // "CPID") and by Accept ("Account", "Reference", "AccountID", "Bank", "Method");
                // DataTable column lookup is case-insensitive, so "PMNAME" finds "PMName".
                dtDI.Columns.Add("Payee");
                dtDI.Columns.Add("CPID");
                dtDI.Columns.Add("NAME");
                dtDI.Columns.Add("AccountId");
                dtDI.Columns.Add("BuySell");
                dtDI.Columns.Add("CCY");
                dtDI.Columns.Add("Method");
                dtDI.Columns.Add("PMID");
                dtDI.Columns.Add("PMName");
                dtDI.Columns.Add("Amount");
                dtDI.Columns.Add("Fee");
                dtDI.Columns.Add("ExpecytedDate");
                dtDI.Columns.Add("ActualDate");
                dtDI.Columns.Add("Bank");
                dtDI.Columns.Add("Account");
                dtDI.Columns.Add("Reference");
                dtDI.Columns.Add("DeliveryClass");

            }
            if (ddlPayee.Items.Count > 0)
            {

                // The row is added only when the payee has exactly one account. With zero or
                // several accounts, nothing is stored and no alert is shown, but txtNo is still
                // reset from DICount.
                DataRow dr = dtDI.NewRow();
                Main objMain = new Main();
                DataTable dtDefAccount = new DataTable();
                // The lookup key is the payee's CPID, and the first result row supplies
                // AccountNumber, Ref, AccountID and Bank.
                dtDefAccount = objMain.GetAccountDetails(ddlPayee.SelectedValue.ToString());
                if (ddlMethod.Items.Count > 0 && dtDefAccount.Rows.Count == 1)
                {
                    dr["Method"] = ddlMethod.SelectedItem.Text;
                    dr["Account"] = dtDefAccount.Rows[0]["AccountNumber"];
                    dr["Reference"] = dtDefAccount.Rows[0]["Ref"];
                    dr["AccountId"] = dtDefAccount.Rows[0]["AccountID"];
                    dr["Bank"] = dtDefAccount.Rows[0]["Bank"];
                    dr["Payee"] = ddlPayee.SelectedItem.Text;
                    dr["CPID"] = ddlPayee.SelectedValue.ToString();
                    dr["PMID"] = ddlMethod.SelectedValue.ToString();
                    dr["Name"] = ddlPayee.SelectedItem.Text;
                    dr["PMName"] = ddlMethod.SelectedItem.Text;
                    dtDI.Rows.Add(dr);
                    // Convert.ToInt32 turns a null session value into 0, so the first Add sets
                    // DICount to 1.
                    Session["DICount"] = Convert.ToInt32(Session["DICount"]) + 1;
                    // Storing the table here is what creates Session["DI"] on the first Add.
                    Session["DI"] = dtDI;

                    {
                        Label Remarks = new Label();
                        Remarks.Text = "<script language=javascript>window.alert('News Record Addeded')</script>";
                        this.Page.Controls.Add(Remarks);

                    }
                }



            }
            // DICount counts the stored rows.
            txtNo.Text = Convert.ToInt32(Session["DICount"]).ToString();
        }
        protected void btnRemove_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the first stored record and resets the position to 1.
        /// </summary>
        protected void btnFirst_Click(object sender, EventArgs e)
        {
            // The position is set to 1 even when no list is stored.
            txtNo.Text = "1";
            DataTable objDT = new DataTable();
            DataRow objRow;
            objRow = objDT.NewRow();
            if (Session["DI"] != null)
            {

                objDT = (DataTable)Session["DI"];
                ddlPayee.SelectedValue = objDT.Rows[0]["CPID"].ToString();
                ddlPayee_SelectedIndexChanged(sender, e);
                ddlMethod.SelectedValue = objDT.Rows[0]["PMID"].ToString();
                {
                    Label Remarks = new Label();
                    Remarks.Text = "<script language=javascript>window.alert('You Are at First Record')</script>";
                    this.Page.Controls.Add(Remarks);

                }

            }

        }

        protected void btnLast_Click(object sender, EventArgs e)
        {
            if (Session["DI"] != null)
            {
                DataTable objDT = new DataTable();
                objDT = (DataTable)Session["DI"];
                int ddCount = objDT.Rows.Count;
                if (ddCount > 0)
                {
                    // The last row is index count-1, and the position shown is the count: with 4
                    // rows, index 3 is shown and txtNo becomes 4.
                    ddlPayee.SelectedValue = objDT.Rows[ddCount - 1]["CPID"].ToString();
                    ddlMethod.SelectedValue = objDT.Rows[ddCount - 1]["PMID"].ToString();
                    ddlPayee_SelectedIndexChanged(sender, e);
                    txtNo.Text = Convert.ToString(ddCount);
                    {
                        Label Remarks = new Label();
                        Remarks.Text = "<script language=javascript>window.alert('You Are at Last Record')</script>";
                        this.Page.Controls.Add(Remarks);

                    }
                }
            }
        }

        /// <summary>
        /// Looks up the payee's accounts, keeps them in Session["Ac"] and shows the first account's
        /// bank and number, or nothing for a payee with no accounts.
        /// </summary>
        protected void ddlPayee_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This runs both on a user's payee change and when called directly by Page_Load and
            // the navigation handlers.
            Main objMain = new Main();
            DataTable objDT = new DataTable();
            String cpid = ddlPayee.SelectedValue;
            objDT = objMain.GetAccountDetails(cpid);
            Session["Ac"] = objDT;
            // Bank and account number are joined with no separator between them.
            if (objDT.Rows.Count > 0)
                lblAC.Text = objDT.Rows[0]["Bank"].ToString() + objDT.Rows[0]["AccountNumber"].ToString();
            else
                lblAC.Text = "";
        }

        protected void btnAccept_Click(object sender, EventArgs e)
        {
            // These checks come first because each of these lists' SelectedItem is read below.
            if (ddlCCY.Items.Count <= 0 || ddlPayee.Items.Count <= 0 || ddlName.Items.Count <= 0 || ddlMethod.Items.Count <= 0)
            {
                Response.Write("<script languge='javascript'> alert('Empty Dropdown');</script>");
                return;
            }
            Main objMain = new Main();
            Deals objDL = new Deals();
            // The deal ID is the number put on the label at first load, which is GetDealNo plus
            // one.
            objDL.DealID = lblDeal.Text;
            objDL.BuyCCY = ddlCCY.SelectedItem.Text;
            objDL.SellCCY = ddlSCCY.SelectedItem.Text;
            // Both amounts are parsed in the server culture, and an empty or non-numeric amount
            // throws out of this handler.
            objDL.BuyAmount = Convert.ToDecimal(txtAmt.Text);
            objDL.SellAmount = Convert.ToDecimal(txtSAmt.Text);
            // Without a stored instruction list the deal itself is not saved, and only the failure
            // alert is written.
            if (Session["DI"] != null)
            {
                // The deal's counterparty comes from ddlName, chosen separately from the payees of
                // the stored instructions.
                objDL.CPID = ddlName.SelectedItem.Value;
                int res = objDL.UpdateDeals(objDL);
                // A result of 0 or less counts as failure and leaves Session["DI"] in place, so
                // Accept can be tried again.
                if (res > 0)
                {
                    Response.Write("<script languge='javascript'> alert('New Deal Added');</script>");
                    DataTable objDT = new DataTable();
                    objDT = (DataTable)Session["DI"];
                    if (objDT.Rows.Count > 0)
                    {
                        // One DI object is reused for every row, and its fields are overwritten
                        // before each UpdateDI call.
                        DI objDI = new DI();
                        for (int i = 0; i < objDT.Rows.Count; i++)
                        {
                            objDI.Account = objDT.Rows[i]["Account"].ToString();
                            objDI.Ref = objDT.Rows[i]["Reference"].ToString();
                            // "AccountID" finds the "AccountId" column because DataTable column
                            // lookup ignores case.
                            objDI.AccountID = Convert.ToInt32(objDT.Rows[i]["AccountID"]);
                            objDI.Bank = objDT.Rows[i]["Bank"].ToString();
                            objDI.Method = objDT.Rows[i]["Method"].ToString();
                            // Every instruction is saved with BuySell true and with the buy
                            // currency selected now, not the one selected when the row was added.
                            objDI.BuySell = true;
                            objDI.CCY = ddlCCY.SelectedItem.Text;
                            objDI.DealID = lblDeal.Text;
                            objDI.UpdateDI(objDI);

                        }

                    }
                    // The saved instructions leave the session, so the next deal starts with none.
                    Session["DI"] = null;
                    Session["DICount"] = null;
                    Response.Write("<script languge='javascript'> alert('Delivery Instructions are added for deals');</script>");
                    return;


                }
                else
                {
                    Response.Write("<script languge='javascript'> alert('Delivery Instructions are not added');</script>");
                    return;

                }

            }
            else
            {
                Response.Write("<script languge='javascript'> alert('Delivery Instructions are not added');</script>");
            }
        }
        

       
    }
}
