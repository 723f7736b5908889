/*
 * Inserts a row into the povoleni table from the form's fields, with two calendars feeding the
 * date text boxes and the signed-in user's name saved as povolil. Each calendar selection copies
 * its date into the matching text box. On submit, those texts are parsed back into DateTime
 * values, so the text boxes are the only link between the calendars and the insert.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.Profile;

public partial class members_addcar : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Page_Load runs on every request, including postbacks, so focus returns to txtJmeno after
        // each round trip.
        txtJmeno.Focus();

    }
    protected void calOd_SelectionChanged(object sender, EventArgs e)
    {
        // ToString formats with the current culture, which is the same culture Convert.ToDateTime
        // uses to read the text back in btnSend_Click.
        txtOd.Text = calOd.SelectedDate.ToString();

    }
    protected void calDo_SelectionChanged(object sender, EventArgs e)
    {
        txtDo.Text = calDo.SelectedDate.ToString();
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        string name = System.Configuration.ConfigurationManager.AppSettings["ConnStringName"];
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[name].ConnectionString);

        SqlCommand cmd = new SqlCommand("INSERT INTO povoleni "+
                         "(jmeno, prijmeni, znacka, model, barva, spz, komentar, od, do, povolil) " +
                         "VALUES " +
                         "(@jmeno, @prijmeni, @znacka, @model, @barva, @spz, @komentar, @od, @do, @povolil)", conn);

        cmd.Parameters.AddWithValue("@jmeno", txtJmeno.Text);
        cmd.Parameters.AddWithValue("@prijmeni", txtPrijmeni.Text);
        cmd.Parameters.AddWithValue("@znacka", txtZnacka.Text);
        cmd.Parameters.AddWithValue("@model", txtModel.Text);
        cmd.Parameters.AddWithValue("@barva", txtBarva.Text);
        cmd.Parameters.AddWithValue("@spz", txtSpz.Text);
        cmd.Parameters.AddWithValue("@komentar", txtKomentar.Text);
        // An empty or unparsable box throws FormatException here, before the connection is opened,
        // so no row is written.
        cmd.Parameters.AddWithValue("@od", Convert.ToDateTime(txtOd.Text));
        cmd.Parameters.AddWithValue("@do", Convert.ToDateTime(txtDo.Text));
        cmd.Parameters.AddWithValue("@povolil", Page.User.Identity.Name);

        conn.Open();
        cmd.ExecuteNonQuery();
        conn.Close();
    }
}
