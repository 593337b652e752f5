<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="DMS.Default" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Deals</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="dgDeal" runat="server" AutoGenerateColumns="false"
            OnRowDataBound="dgDeal_RowDataBound" OnRowEditing="dgDeal_RowEditing">
            <Columns>
                <asp:BoundField DataField="Name" HeaderText="Counterparty" ReadOnly="true" />
                <asp:BoundField DataField="DealID" HeaderText="Deal No" ReadOnly="true" />
                <asp:BoundField DataField="BuyCCY" HeaderText="Buy CCY" ReadOnly="true" />
                <asp:BoundField DataField="BuyAmount" HeaderText="Buy Amount" ReadOnly="true" />
                <asp:BoundField DataField="SellCCY" HeaderText="Sell CCY" ReadOnly="true" />
                <asp:BoundField DataField="SellAmount" HeaderText="Sell Amount" ReadOnly="true" />
                <asp:TemplateField HeaderText="CP">
                    <ItemTemplate>
                        <asp:TextBox ID="lblCP" runat="server" Text='<%# Eval("CPID") %>' ReadOnly="true" Enabled="false" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p>
            <asp:Label ID="lblName" runat="server" Text="Counterparty" />
            <asp:TextBox ID="txtName" runat="server" />
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
            <asp:Label ID="lblDealID" runat="server" Text="Deal No" />
            <asp:TextBox ID="txtDealId" runat="server" />
        </p>
        <p>
            <asp:Button ID="btnEdit" runat="server" Text="Edit" OnClick="btnEdit_Click" />
            <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
            <asp:Button ID="btnExit" runat="server" Text="Exit" />
        </p>
    </form>
</body>
</html>
