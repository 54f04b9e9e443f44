/*
 * Checks a typed password against the SHA-256 hex hash on the current reserve's tblReserve row, or
 * replaces that hash. Both paths close with OK only on success; otherwise the form stays open with
 * a message.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace MelleNo
{
    /// <summary>
    /// Logs the user in against the reserve's stored password hash or, with reset, stores the hash
    /// of a new password typed twice.
    /// </summary>
    public partial class frmPassword : Form
    {
        private bool reset;
        private cDatabase data;

        public frmPassword(bool reset)
        {
            InitializeComponent();
            this.reset = reset;
            data = new cDatabase(GlobalVars.Current.databaselocation);
            lblConfirm.Visible = reset;
            txtConfirm.Visible = reset;
            Text = reset ? "Set a new password" : "Log in";
        }

        // The hex SHA-256 of the password, as stored in tblReserve.
        public static string hash(string password)
        {
            // Hashes the UTF-8 bytes and writes each of the 32 bytes as two lowercase hex digits,
            // so the result is always 64 characters.
            using (SHA256 sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(password)).Select(b => b.ToString("x2")));
        }

        // The current reserve's stored hash; empty when it has none.
        public static string storedhash(cDatabase data)
        {
            // Reads the whole table and matches the row in memory. A missing row or a null
            // Password both give an empty string, which a 64-character hash never equals, so login
            // then fails.
            return data.returnDataTable("tblReserve", "").AsEnumerable()
                .Where(r => Convert.ToInt32(r["ReserveID"]) == GlobalVars.Current.reserve)
                .Select(r => r["Password"] as string).FirstOrDefault() ?? "";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (reset)
            {
                if (txtPassword.Text == "" || txtPassword.Text != txtConfirm.Text)
                {
                    lblMessage.Text = "The two passwords must match and not be empty";
                    return;
                }
                data.setpassword(hash(txtPassword.Text), GlobalVars.Current.reserve);
            }
            else
            {
                // This is set on failure too, so a wrong attempt clears an earlier login.
                GlobalVars.Current.loggedin = hash(txtPassword.Text) == storedhash(data);
                if (!GlobalVars.Current.loggedin)
                {
                    lblMessage.Text = "Wrong password";
                    return;
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
