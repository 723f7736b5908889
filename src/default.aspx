<%@ Page Language="C#" CodeFile="default.aspx.cs" Inherits="_default" %>
<form runat="server">
<asp:DropDownList ID="ddlShow" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlShow_SelectedIndexChanged">
    <asp:ListItem Value="actual">Platná</asp:ListItem>
    <asp:ListItem Value="all">Všechna</asp:ListItem>
    <asp:ListItem Value="fromto">Od - do</asp:ListItem>
</asp:DropDownList>
Od: <asp:TextBox ID="txtFrom" runat="server" />
<asp:Button ID="btnFrom" runat="server" Text="..." Enabled="false" OnClick="btnFrom_Click" />
<asp:Calendar ID="calFrom" runat="server" Visible="false" OnSelectionChanged="calFrom_SelectionChanged" />
Do: <asp:TextBox ID="txtTo" runat="server" />
<asp:Button ID="btnTo" runat="server" Text="..." Enabled="false" OnClick="btnTo_Click" />
<asp:Calendar ID="calTo" runat="server" Visible="false" OnSelectionChanged="calTo_SelectionChanged" />
<asp:Button ID="btnRefresh" runat="server" Text="Zobrazit" Enabled="false" OnClick="btnRefresh_Click" />
<asp:SqlDataSource ID="dsCars" runat="server" EnableViewState="false"
    SelectCommand="SELECT * FROM [povoleni] WHERE (([od] &lt; GETDATE()) AND ([do] &gt; GETDATE())) ORDER BY [id] DESC" />
<asp:GridView ID="gvCars" runat="server" DataSourceID="dsCars" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="povolil" HeaderText="Povolil" />
        <asp:BoundField DataField="jmeno" HeaderText="Jméno" />
        <asp:BoundField DataField="prijmeni" HeaderText="Příjmení" />
        <asp:BoundField DataField="znacka" HeaderText="Značka" />
        <asp:BoundField DataField="model" HeaderText="Model" />
        <asp:BoundField DataField="barva" HeaderText="Barva" />
        <asp:BoundField DataField="spz" HeaderText="SPZ" />
        <asp:BoundField DataField="komentar" HeaderText="Komentář" />
        <asp:BoundField DataField="od" HeaderText="Od" />
        <asp:BoundField DataField="do" HeaderText="Do" />
    </Columns>
</asp:GridView>
<a href="members/default.aspx">Pro členy</a>
</form>
