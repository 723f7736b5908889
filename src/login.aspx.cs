/*
 * Checks a login form against the users table. The typed password, prefixed with a salt from app
 * settings, is hashed with MD5 and compared with the stored hash for that login. On a match, forms
 * authentication signs the user in and redirects back.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Data.SqlClient;

public partial class login : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        Login1.Focus();
    }
    protected void Login1_Authenticate(object sender, AuthenticateEventArgs e)
    {
        string salt = ConfigurationManager.AppSettings["salt"];
        string hash = FormsAuthentication.HashPasswordForStoringInConfigFile(salt + Login1.Password, "MD5");
        string db = System.Configuration.ConfigurationManager.AppSettings["ConnStringName"];
        SqlConnection myConnection = new SqlConnection(ConfigurationManager.ConnectionStrings[db].ConnectionString);
        myConnection.Open();
        SqlCommand myCommand = new SqlCommand("SELECT hash, role FROM users WHERE login=@login", myConnection);
        myCommand.Parameters.AddWithValue("@login", Login1.UserName);
        SqlDataReader myReader = myCommand.ExecuteReader();        

        // Read() returns false when no row has that login, so an unknown user fails without column
        // 0 being read. Otherwise the hex string from HashPasswordForStoringInConfigFile must
        // equal the stored text exactly, including letter case.
        bool authenticated = myReader.Read() == true && hash == myReader.GetValue(0).ToString();
        
        myReader.Close();
        myConnection.Close();

        if (authenticated)
        {            
            FormsAuthentication.RedirectFromLoginPage(Login1.UserName, Login1.RememberMeSet);
        }
    }
}
