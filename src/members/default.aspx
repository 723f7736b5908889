<%@ Page Language="C#" CodeFile="default.aspx.cs" Inherits="members_default" %>
<a href="addcar.aspx">Přidat povolení</a>
<a href="adduser.aspx">Přidat člena</a>
<a href="../default.aspx">Rozpis</a>
