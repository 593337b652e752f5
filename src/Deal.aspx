<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Deal.aspx.cs" Inherits="DMS.Deal" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="head" runat="server">
    <title>New Deal</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Label ID="lblName" runat="server" Text="Counterparty" /></td>
                <td><asp:DropDownList ID="ddlName" runat="server" /></td>
                <td><asp:Label ID="lblDate" runat="server" Text="Date" /></td>
                <td><asp:TextBox ID="txtDate" runat="server" /></td>
                <td><asp:Label ID="lblDay" runat="server" Text="Deal No" /></td>
                <td><asp:Label ID="lblDeal" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblBuy" runat="server" Text="Buy" /></td>
                <td><asp:Label ID="lblCCY" runat="server" Text="Currency" /></td>
                <td><asp:DropDownList ID="ddlCCY" runat="server" /></td>
                <td><asp:Label ID="lblAmt" runat="server" Text="Amount" /></td>
                <td><asp:TextBox ID="txtAmt" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtAmt" ErrorMessage="Enter the buy amount" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblSell" runat="server" Text="Sell" /></td>
                <td><asp:Label ID="lblSCCY" runat="server" Text="Currency" /></td>
                <td><asp:DropDownList ID="ddlSCCY" runat="server" /></td>
                <td><asp:Label ID="lblSAmt" runat="server" Text="Amount" /></td>
                <td><asp:TextBox ID="txtSAmt" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSAmt" ErrorMessage="Enter the sell amount" />
                    <asp:RegularExpressionValidator ID="revNumber" runat="server" ControlToValidate="txtSAmt" ValidationExpression="\d+(\.\d+)?" ErrorMessage="Enter a number" /></td>
            </tr>
        </table>
        <h3>Delivery Instructions</h3>
        <table>
            <tr>
                <td><asp:Label ID="lblPayee" runat="server" Text="Payee" /></td>
                <td><asp:DropDownList ID="ddlPayee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPayee_SelectedIndexChanged" /></td>
                <td><asp:Label ID="lblMethod" runat="server" Text="Method" /></td>
                <td><asp:DropDownList ID="ddlMethod" runat="server" /></td>
                <td><asp:Label ID="lblAC" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblRef" runat="server" Text="Reference" /></td>
                <td><asp:TextBox ID="txtRef" runat="server" /></td>
                <td><asp:Label ID="lblDAmt" runat="server" Text="Amount" /></td>
                <td colspan="2"><asp:TextBox ID="txtDAmt" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvPjone" runat="server" ControlToValidate="txtDAmt" ErrorMessage="Enter the amount" />
                    <asp:RegularExpressionValidator ID="rgv1" runat="server" ControlToValidate="txtDAmt" ValidationExpression="\d+(\.\d+)?" ErrorMessage="Enter a number" />
                    <asp:RegularExpressionValidator ID="rgv2" runat="server" ControlToValidate="txtDAmt" ValidationExpression="\d{1,16}(\.\d{1,2})?" ErrorMessage="At most two decimals" /></td>
            </tr>
        </table>
        <p>
            <asp:Button ID="btnFirst" runat="server" Text="First" CausesValidation="false" OnClick="btnFirst_Click" />
            <asp:Button ID="btnPrev" runat="server" Text="Prev" CausesValidation="false" OnClick="btnPrev_Click" />
            <asp:Button ID="btnAdd" runat="server" Text="Add" CausesValidation="false" OnClick="btnAdd_Click" />
            <asp:TextBox ID="txtNo" runat="server" Width="30" />
            <asp:Button ID="btnRemove" runat="server" Text="Remove" CausesValidation="false" OnClick="btnRemove_Click" />
            <asp:Button ID="btnNext" runat="server" Text="Next" CausesValidation="false" OnClick="btnNext_Click" />
            <asp:Button ID="btnLast" runat="server" Text="Last" CausesValidation="false" OnClick="btnLast_Click" />
        </p>
        <p>
            <asp:Button ID="btnAccept" runat="server" Text="Accept" OnClick="btnAccept_Click" />
            <asp:Button ID="btnUndo" runat="server" Text="Undo" CausesValidation="false" />
            <asp:Button ID="btnExit" runat="server" Text="Exit" CausesValidation="false" />
        </p>
    </form>
</body>
</html>
