<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Partners.aspx.cs" Inherits="_Task_Financial.Partners" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Partners</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:DropDownList ID="ddl_DPartners" runat="server" AutoPostBack="true" AppendDataBoundItems="true" OnSelectedIndexChanged="ddl_DPartners_SelectedIndexChanged">
    <asp:ListItem Value="0" Text="no partner" />
</asp:DropDownList>
<asp:UpdatePanel ID="UpdatePanel2" runat="server">
<Triggers><asp:AsyncPostBackTrigger ControlID="ddl_DPartners" EventName="SelectedIndexChanged" /></Triggers>
<ContentTemplate>
<table id="items">
<tr><th>Item</th><th>Date</th><th>Amount</th></tr>
<asp:Repeater ID="rpt_PartnerCalc" runat="server"><ItemTemplate>
<tr><td><%# Eval("FINANCIAL_ITEM_ID") %></td><td><%# Eval("DATE") %></td><td><%# Eval("AMOUNT") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<table id="figures">
<tr><th>Sum</th><td id="txt_sum" runat="server"></td></tr>
<tr><th>Fee</th><td id="txt_fee" runat="server"></td></tr>
<tr><th>Earnings</th><td id="txt_earnings" runat="server"></td></tr>
<tr><th>Team sum</th><td id="txt_teamSum" runat="server"></td></tr>
<tr><th>Team earnings</th><td id="txt_teamEarnings" runat="server"></td></tr>
<tr><th>Total sum</th><td id="txt_totalSum" runat="server"></td></tr>
<tr><th>Total earnings</th><td id="txt_totalEarnings" runat="server"></td></tr>
</table>
</ContentTemplate>
</asp:UpdatePanel>
<asp:UpdatePanel ID="UpdatePanel3" runat="server">
<Triggers><asp:AsyncPostBackTrigger ControlID="ddl_DPartners" EventName="SelectedIndexChanged" /></Triggers>
<ContentTemplate>
<table id="children">
<tr><th>Child</th><th>Total sum</th><th>Total earnings</th></tr>
<asp:Repeater ID="rpt_ChildsCalc" runat="server"><ItemTemplate>
<tr><td><%# Eval("PARTNER_NAME") %></td><td><%# Eval("TOTALSUM") %></td><td><%# Eval("TOTALEARNINGS") %></td></tr>
</ItemTemplate></asp:Repeater>
<tr><th>Children's total</th><td id="txt_ChildrensPrice" runat="server"></td><td id="txt_ChildrensEarnings" runat="server"></td></tr>
</table>
</ContentTemplate>
</asp:UpdatePanel>
<asp:UpdatePanel ID="PartnersHierarchy" runat="server">
<Triggers><asp:AsyncPostBackTrigger ControlID="ddl_DPartners" EventName="SelectedIndexChanged" /></Triggers>
<ContentTemplate>
<table id="partners">
<tr><th>Id</th><th>Name</th><th>Parent</th><th>Fee</th></tr>
<asp:Repeater ID="rpt_Partners" runat="server"><ItemTemplate>
<tr><td><%# Eval("PARTNER_ID") %></td><td><%# Eval("PARTNER_NAME") %></td><td><%# Eval("PARENT_PARTNER_ID") %></td><td><%# Eval("FEE_PERCENT") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</ContentTemplate>
</asp:UpdatePanel>
</form>
</body>
</html>
