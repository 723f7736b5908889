<%@ Page Language="C#" CodeFile="adduser.aspx.cs" Inherits="members_adduser" %>
<form runat="server">
Jméno: <asp:TextBox ID="txtUsername" runat="server" /><br />
Heslo: <asp:TextBox ID="txtPassword1" runat="server" TextMode="Password" /><br />
Heslo znovu: <asp:TextBox ID="txtPassword2" runat="server" TextMode="Password" /><br />
<asp:Button ID="btnSend" runat="server" Text="Přidat" OnClick="btnSend_Click" />
<asp:Literal ID="litError" runat="server" />
</form>
