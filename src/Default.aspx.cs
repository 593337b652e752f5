/*
 * Lists deals in the dgDeal grid, where the user can search by name, open a row for editing by its
 * deal number, or go to Deal.aspx to add a deal. Page_Load rebinds the grid from Main.GetDeals on
 * every request, postbacks included, so a search in btnGo_Click later in the same request replaces
 * that binding. RowDataBound wraps each match of the search text in the first column in a
 * highlighted span.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DMSDLL;
using System.Text.RegularExpressions;
using System.Drawing;

namespace DMS
{
    public partial class Default : System.Web.UI.Page
    {

        /// <summary>
        /// This evaluator is static and shared by all requests. It wraps the matched text, with its
        /// original casing, in a light blue span.
        /// </summary>
        static MatchEvaluator hightlighter = delegate(Match match)
            {
                return string.Format("<span style = 'background-color:#D9EDF7'>{0}</span>", match.Value);
            };

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                
                    Main objMain = new Main();
                    DataSet objDS = new DataSet();
                    objDS = objMain.GetDeals();
                    dgDeal.DataSource = objDS;
                    dgDeal.DataBind();
                
            }
            catch (System.Exception ex)
            {
                Response.Write("<script language='javascript'> alert('Deals could not be loaded');</script>");
            }
        }

        /// <summary>
        /// Passing true ends the current response at the redirect.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Deal.aspx", true);

        }

        protected void dgDeal_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

        }

        protected void dgDeal_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected void dgDeal_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // The search text is escaped so it matches literally, and case is ignored.
            if (e.Row.RowType == DataControlRowType.DataRow)
                e.Row.Cells[0].Text = Regex.Replace(e.Row.Cells[0].Text,
                                                           Regex.Escape(txtName.Text.Trim()),
                                                           hightlighter,
                                                           RegexOptions.IgnoreCase);
        }

        protected void btnGo_Click(object sender, EventArgs e)
        {
            try
            {
                Deals objDL = new Deals();
                DataSet objDS = new DataSet();
                objDS = objDL.GetSearchedDeals(txtName.Text);
                // When the search finds no rows, the full list from GetDeals is shown instead.
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    dgDeal.DataSource = objDS;
                    dgDeal.DataBind();
                }
                else
                {
                    objDS = objDL.GetDeals();
                    dgDeal.DataSource = objDS;
                    dgDeal.DataBind();
                }

            }
            catch (Exception ex)
            {
                Response.Write("<script language='javascript'> alert('Deals could not be searched');</script>");
            }
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Puts the grid row of the deal number entered in txtDealId into edit mode.
            int row = -1;
            // Column 1 is compared exactly with the trimmed deal number, and if several rows
            // match, the last one wins.
            for (int i = 0; i < dgDeal.Rows.Count; i++)
                if (dgDeal.Rows[i].Cells[1].Text == txtDealId.Text.Trim())
                    row = i;
            if (row < 0)
            {
                Response.Write("<script language='javascript'> alert('Deal not found');</script>");
                return;
            }
            dgDeal.EditIndex = row;
            GridViewEditEventArgs ev = new GridViewEditEventArgs(row);
            // The editing handler is called directly, which sets EditIndex again and rebinds
            // before the row's controls are looked up.
            dgDeal_RowEditing(sender, ev);
            // The lookup runs after the rebind, so "lblCP" is found in the row now in edit mode.
            TextBox tx = (TextBox)dgDeal.Rows[row].FindControl("lblCP");
            tx.Enabled = true;
            tx.ReadOnly = false;
        }


        #region "Gridview Event"
        /// <summary>
        /// DataBind reuses the DataSource set earlier in this request, by Page_Load or btnGo_Click,
        /// and the edited row is drawn in blue.
        /// </summary>
        protected void dgDeal_RowEditing(object sender, GridViewEditEventArgs e)
        {
            dgDeal.EditIndex = e.NewEditIndex;
            dgDeal.EditRowStyle.BackColor = Color.Blue;
            dgDeal.DataBind();
        }
        #endregion
        
    }
}
