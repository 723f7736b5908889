/*
 * Adds a row to the users table from a login and password form, with role fixed to "1". The
 * password is stored only as an MD5 hash of a configured salt followed by the typed text. litError
 * shows either a fixed success text or the exception message. All three text boxes are cleared in
 * either case.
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

public partial class members_adduser : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        txtUsername.Focus();
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        string salt = System.Configuration.ConfigurationManager.AppSettings["salt"];

        // The salt is prepended to the password: for salt "ab" and password "x", the text "abx" is
        // hashed and returned as a hex string.
        string hash = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(salt + txtPassword1.Text, "MD5");

        string name = System.Configuration.ConfigurationManager.AppSettings["ConnStringName"];
        
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings[name].ConnectionString);
        
        SqlCommand cmd = new SqlCommand("INSERT INTO users (login, hash, role) VALUES (@login, @hash, @role)", conn);
        
        cmd.Parameters.AddWithValue("@login", txtUsername.Text);
        cmd.Parameters.AddWithValue("@hash", hash);
        cmd.Parameters.AddWithValue("@role", "1");

        try
        {
            conn.Open();
            cmd.ExecuteNonQuery();
            conn.Close();
            litError.Text = "Hotovo";
            
        }
        catch (Exception ex)
        {
            
            litError.Text = "Chyba: " + ex.Message;
        }

        // These lines run after both the try and the catch, so a failed insert also clears what
        // was typed.
        txtUsername.Text = "";
        txtPassword1.Text = "";
        txtPassword2.Text = "";
    }
}
