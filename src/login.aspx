<%@ Page Language="C#" CodeFile="login.aspx.cs" Inherits="login" %>
<form runat="server">
<asp:Login ID="Login1" runat="server" OnAuthenticate="Login1_Authenticate" TitleText="Přihlášení"
    UserNameLabelText="Jméno:" PasswordLabelText="Heslo:" RememberMeText="Zapamatovat" LoginButtonText="Přihlásit"
    FailureText="Špatné jméno nebo heslo." />
</form>
