<%@ Page Language="C#" CodeFile="addcar.aspx.cs" Inherits="members_addcar" %>
<form runat="server">
Jméno: <asp:TextBox ID="txtJmeno" runat="server" /><br />
Příjmení: <asp:TextBox ID="txtPrijmeni" runat="server" /><br />
Značka: <asp:TextBox ID="txtZnacka" runat="server" /><br />
Model: <asp:TextBox ID="txtModel" runat="server" /><br />
Barva: <asp:TextBox ID="txtBarva" runat="server" /><br />
SPZ: <asp:TextBox ID="txtSpz" runat="server" /><br />
Komentář: <asp:TextBox ID="txtKomentar" runat="server" /><br />
Od: <asp:TextBox ID="txtOd" runat="server" />
<asp:Calendar ID="calOd" runat="server" OnSelectionChanged="calOd_SelectionChanged" />
Do: <asp:TextBox ID="txtDo" runat="server" />
<asp:Calendar ID="calDo" runat="server" OnSelectionChanged="calDo_SelectionChanged" />
<asp:Button ID="btnSend" runat="server" Text="Uložit" OnClick="btnSend_Click" />
</form>
