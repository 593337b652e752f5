namespace DMS
{
    public partial class Deal
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.DropDownList ddlName;
        protected global::System.Web.UI.WebControls.Label lblDate;
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::System.Web.UI.WebControls.Label lblDay;
        protected global::System.Web.UI.WebControls.Label lblDeal;
        protected global::System.Web.UI.WebControls.Label lblBuy;
        protected global::System.Web.UI.WebControls.Label lblCCY;
        protected global::System.Web.UI.WebControls.DropDownList ddlCCY;
        protected global::System.Web.UI.WebControls.Label lblAmt;
        protected global::System.Web.UI.WebControls.TextBox txtAmt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.Label lblSell;
        protected global::System.Web.UI.WebControls.Label lblSCCY;
        protected global::System.Web.UI.WebControls.DropDownList ddlSCCY;
        protected global::System.Web.UI.WebControls.Label lblSAmt;
        protected global::System.Web.UI.WebControls.TextBox txtSAmt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revNumber;
        protected global::System.Web.UI.WebControls.Label lblPayee;
        protected global::System.Web.UI.WebControls.DropDownList ddlPayee;
        protected global::System.Web.UI.WebControls.Label lblMethod;
        protected global::System.Web.UI.WebControls.DropDownList ddlMethod;
        protected global::System.Web.UI.WebControls.Label lblAC;
        protected global::System.Web.UI.WebControls.Label lblRef;
        protected global::System.Web.UI.WebControls.TextBox txtRef;
        protected global::System.Web.UI.WebControls.Label lblDAmt;
        protected global::System.Web.UI.WebControls.TextBox txtDAmt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPjone;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator rgv1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator rgv2;
        protected global::System.Web.UI.WebControls.Button btnFirst;
        protected global::System.Web.UI.WebControls.Button btnPrev;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.TextBox txtNo;
        protected global::System.Web.UI.WebControls.Button btnRemove;
        protected global::System.Web.UI.WebControls.Button btnNext;
        protected global::System.Web.UI.WebControls.Button btnLast;
        protected global::System.Web.UI.WebControls.Button btnAccept;
        protected global::System.Web.UI.WebControls.Button btnUndo;
        protected global::System.Web.UI.WebControls.Button btnExit;
    }
}
