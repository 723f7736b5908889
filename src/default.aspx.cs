/*
 * Lists rows of the povoleni table in the gvCars grid through the dsCars data source, whose
 * connection string is looked up by a name read from app settings on each load. The ddlShow
 * drop-down switches the select command between rows valid right now, all rows, and a custom
 * range. Range mode enables two buttons that toggle calendars. Picking a date fills a text box,
 * and btnRefresh is enabled once both boxes hold text; its handler then sets a parameterized
 * query.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class _default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string db = System.Configuration.ConfigurationManager.AppSettings["ConnStringName"];
        dsCars.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings[db].ConnectionString;

        // A visitor who is not signed in does not see the grid's first column.
        if (!this.Page.User.Identity.IsAuthenticated)
        {
            gvCars.Columns[0].Visible = false;
        }
    }

    protected void ddlShow_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (ddlShow.SelectedValue)
        {
            case "actual": // Povolení povolená aktuálně
                // Example: a row with [od] yesterday and [do] tomorrow is shown, while a row whose
                // [do] has passed is not. Both comparisons are strict, so a row starting exactly
                // now is left out.
                dsCars.SelectCommand = "SELECT * FROM [povoleni] WHERE (([od] < GETDATE()) AND ([do] > GETDATE())) ORDER BY [id] DESC";
                btnFrom.Enabled = false;
                btnTo.Enabled = false;
                btnRefresh.Enabled = false;
                gvCars.DataBind();
                break;
            case "all":  // Vsechna povolení  
                dsCars.SelectCommand = "SELECT * FROM [povoleni] ORDER BY [id] DESC";
                btnFrom.Enabled = false;
                btnTo.Enabled = false;
                btnRefresh.Enabled = false;
                gvCars.DataBind();
                break;
            case "fromto":  // Čas od do
                // btnRefresh is not enabled here; the calendar handlers enable it once both dates
                // are filled.
                btnFrom.Enabled = true;
                btnTo.Enabled = true;
                gvCars.DataBind();
                break;
        }
        

    }
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        dsCars.SelectCommand = "SELECT * FROM [povoleni] WHERE (([od] < @od) AND ([do] > @do)) ORDER BY [id] DESC";
        // The text boxes hold the calendars' DateTime.ToString() output, and these parameters
        // convert that text back to DateTime.
        dsCars.SelectParameters.Add("od", System.TypeCode.DateTime, txtFrom.Text);
        dsCars.SelectParameters.Add("do", System.TypeCode.DateTime, txtTo.Text);
    }
    protected void calFrom_SelectionChanged(object sender, EventArgs e)
    {
        txtFrom.Text = calFrom.SelectedDate.ToString();
        calFrom.Visible = false;
        // A refresh needs both ends of the range, so btnRefresh is enabled only if the other box
        // already has a value.
        if (txtTo.Text != "")
        {
            btnRefresh.Enabled = true;
        }
    }
    protected void calTo_SelectionChanged(object sender, EventArgs e)
    {
        txtTo.Text = calTo.SelectedDate.ToString();
        calTo.Visible = false;
        if (txtFrom.Text != "")
        {
            btnRefresh.Enabled = true;
        }
    }
    protected void btnFrom_Click(object sender, EventArgs e)
    {
        if (calFrom.Visible == false)
        {
            calFrom.Visible = true;
        }
        else
        {
            calFrom.Visible = false;
        }
    }
    protected void btnTo_Click(object sender, EventArgs e)
    {
        if (calTo.Visible == false)
        {
            calTo.Visible = true;
        }
        else
        {
            calTo.Visible = false;
        }
    }
}
