/*
 * Searches the rhinos of one species by ear-notch number and shows the hits as an HTML table in
 * the embedded browser. A Search click opens a writer on temp.html next to the executable, loads a
 * filtered rhino list from the database and passes control to one of three checks (exact, matching
 * or custom). Each check writes the page through that shared writer and then points the browser at
 * the file. Notch numbers are compared as eight-character 0/1 strings built by notchstring.
 * Clicking a rhino link raises wbRhino_Navigating, which reads the ID after '#' and opens a
 * frmRhino for it.
 */
using System;
using System.IO;
using System.Collections.Generic;

using System.Windows.Forms;

namespace MelleNo
{
    /// <summary>
    /// Shows a list of Rhinos to identify those that match certain criteria with regard to ear notching
    /// </summary>
    public partial class frmSearchNotches : Form
    {
        cDatabase data;
        List<cRhino> rhinolist;
        /// <summary>
        /// Shared by btnSearch_Click and the check and output methods; it is open only for the
        /// duration of one Search click.
        /// </summary>
        private TextWriter tw;
        private string rhinotype;
        /// <summary>
        /// The species string is used in the window titles, as a filter for every database query,
        /// and is passed on to each frmRhino this form opens.
        /// </summary>
        public frmSearchNotches(string rhinospecies)
        {
            InitializeComponent();
            data = new cDatabase(GlobalVars.Current.databaselocation);
            rhinotype = rhinospecies;
            this.Text = rhinotype + " Rhino Finder";
            lblMain.Text = rhinotype + " Rhino Finder";
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A StreamWriter opened on a path overwrites any earlier temp.html. If the notch
            // number fails to parse, nothing is written and the close below leaves the file empty.
            tw = new StreamWriter(Directory.GetParent(Application.ExecutablePath)?.ToString() + @"\temp.html");
            // Stays "all" unless Custom search is selected and the Male or Female radio button is
            // checked; rbBoth leaves it unchanged.
            string sex = "all";
            if (rbCustom.Checked)
            {
                if (rbMale.Checked)
                    sex = "male";
                if (rbFemale.Checked)
                    sex = "female";
                rhinolist = data.shortrhinoList(GlobalVars.Current.reserve, sex, rhinotype, cbInPop.Checked);
                checkcustom();
            }
            else if (rbExact.Checked)
            {
                // A notch number that int.Parse rejects shows this message; any other exception
                // thrown while searching shows its own.
                try
                {
                    int number = int.Parse(txtNotchNumber.Text);
                    rhinolist = data.shortrhinoList(GlobalVars.Current.reserve, sex, rhinotype, cbInPop.Checked);
                    checkexact(number);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex is FormatException || ex is OverflowException ? "Enter Valid Notch Number" : ex.Message);
                }
            }
            else if (rbMatching.Checked)
            {
                try
                {
                    int number = int.Parse(txtNotchNumber.Text);
                    // Matching search always queries every sex, whatever the sex radio buttons in
                    // the hidden panel hold.
                    rhinolist = data.shortrhinoList(GlobalVars.Current.reserve, "all", rhinotype, cbInPop.Checked);
                    checkmatching(number);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex is FormatException || ex is OverflowException ? "Enter Valid Notch Number" : ex.Message);
                }
            }
            tw.Close();
        }

        /// <summary>
        /// Writes one table cell: a link to temp.html with the rhino's ID as the fragment, then an
        /// image. The image path is relative, so it resolves against the folder holding temp.html,
        /// which is the executable's folder. The fragment is what wbRhino_Navigating reads to open
        /// that rhino's record.
        /// </summary>
        private void outputrhino(string rhino, int notchnumber,string sex,double id)
        {
            tw.WriteLine("<TD class=rhino>");
            tw.WriteLine("<a class='myref' href='" + Directory.GetParent(Application.ExecutablePath)?.ToString() + @"\temp.html#" + id.ToString() + "'>" + rhino + "<font size='2.5'> (" + sex + ") (#" + notchnumber.ToString() + ")</font></a>");
            tw.WriteLine("<BR>");
            tw.WriteLine("<img src='rhinoimages/" + rhino + ".jpg'>");
            tw.WriteLine("</TD>");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Keeps every rhino that has all the notches of nn. Extra notches on the rhino are
        /// allowed. For example, nn = 4 gives "00000100"; a rhino numbered 347 gives "11100111",
        /// which has a 1 at index 5, so it matches.
        /// </summary>
        private void checkmatching(int nn)
        {
            tw.WriteLine("<HTML><HEAD><TITLE>Rhino Search</TITLE>");
            tw.WriteLine("<link rel='stylesheet' href='default.css' type='text/css'>");
            tw.WriteLine("</HEAD><BODY>");
            tw.WriteLine("<TABLE class=secondtable>");
            tw.WriteLine("<TR><TD colspan=2 class=heading>Matching Search Results for Notch Number " + nn.ToString() + "</TD>");
            // num counts results from 1 and lays out two per row. An odd num opens a <tr> before
            // its cell, and an even num closes the row after its cell.
            int num = 1;
            foreach (cRhino rh in rhinolist)
            {
                // Rhinos with no notch number are skipped, so rh.notchno.Value below is always
                // present.
                if (rh.notchno.HasValue)
                {
                    string notchstr = this.notchstring(rh.notchno.Value);
                    string nstr = this.notchstring(nn);
                    bool matching = true;
                    for (int i = 0; i < 8; i++)
                    {
                        // Only positions that are notched in the query are tested. A 0 in the
                        // query places no restriction on the rhino.
                        if (nstr.Substring(i, 1) == "1")
                        {
                            if (notchstr.Substring(i, 1) == "0")
                                matching = false;
                        }
                    }
                    if (matching)
                    {
                        if (num % 2 == 1)
                        {
                            tw.WriteLine("<tr>");
                            this.outputrhino(rh.name, rh.notchno.Value, rh.sex,rh.ID);
                        }
                        else
                        {
                            this.outputrhino(rh.name, rh.notchno.Value, rh.sex, rh.ID);
                            tw.WriteLine("</tr>");
                        }
                        num++;
                    }
                }
            }
            // An even num after the loop means an odd count of results, so the last row was opened
            // but not closed. With 3 results num ends at 4 and this closes it. With 0 or 2 results
            // num ends odd and nothing is added.
            if (num % 2 == 0)
            {
                tw.WriteLine("</tr>");
            }
            tw.WriteLine("</TABLE>");
            tw.WriteLine("</BODY></HTML>");
            string strSamplePage = Directory.GetParent(Application.ExecutablePath)?.ToString() + "\\temp.html";
            wbRhino.Navigate(strSamplePage);
        }

        /// <summary>
        /// Lists the rhinos whose notch number equals nn. Two cells go in each row, as in
        /// checkmatching.
        /// </summary>
        private void checkexact(int nn)
        {
            tw.WriteLine("<HTML><HEAD><TITLE>Rhino Search</TITLE>");
            tw.WriteLine("<link rel='stylesheet' href='default.css' type='text/css'>");
            tw.WriteLine("</HEAD><BODY>");
            tw.WriteLine("<TABLE class=secondtable>");
            tw.WriteLine("<TR><TD colspan=2 class=heading>Exact Search Results for Notch Number " + nn.ToString() + "</TD>");
            int num = 1;
            foreach (cRhino rh in rhinolist)
            {
                // Comparing a nullable with an int is false when notchno is null, so only rhinos
                // that have a value reach the .Value calls.
                if (rh.notchno == nn)
                {
                    if (num % 2 == 1)
                    {
                        tw.WriteLine("<tr>");
                        this.outputrhino(rh.name, rh.notchno.Value, rh.sex, rh.ID);
                    }
                    else
                    {
                        this.outputrhino(rh.name, rh.notchno.Value, rh.sex, rh.ID);
                        tw.WriteLine("</tr>");
                    }
                    num++;
                }
            }
            if (num % 2 == 0)
            {
                tw.WriteLine("</tr>");
            }
            tw.WriteLine("</TABLE>");
            tw.WriteLine("</BODY></HTML>");
            string strSamplePage = Directory.GetParent(Application.ExecutablePath)?.ToString() + "\\temp.html";
            wbRhino.Navigate(strSamplePage);
        }

        /// <summary>
        /// Filters using the eight three-state checkboxes, one per notch weight. Indeterminate
        /// ignores that notch, Checked requires it, and Unchecked requires its absence. A rhino is
        /// kept only if no checkbox rules it out.
        /// </summary>
        private void checkcustom()
        {
            tw.WriteLine("<HTML><HEAD><TITLE>Rhino Search</TITLE>");
            tw.WriteLine("<link rel='stylesheet' href='default.css' type='text/css'>");
            tw.WriteLine("</HEAD><BODY>");
            tw.WriteLine("<TABLE class=secondtable>");
            tw.WriteLine("<TR><TD colspan=2 class=heading>Custom Search</TD>");
            int num = 1;
            foreach (cRhino rh in rhinolist)
            {
                
                if (rh.notchno.HasValue)
                {
                    string notchstr = this.notchstring(rh.notchno.Value);
                    bool add = true;
                    // Each checkbox tests a fixed index of notchstring's result: cb200→0, cb100→1,
                    // cb40→2, cb20→3, cb10→4, cb4→5, cb2→6, cb1→7. These indices must stay in step
                    // with the order in which notchstring joins its digits.
                    if ((cb200.CheckState != CheckState.Indeterminate))
                    {
                        if ((cb200.CheckState == CheckState.Checked) && (notchstr.Substring(0, 1) == "0"))
                            add = false;
                        if ((cb200.CheckState == CheckState.Unchecked) && (notchstr.Substring(0, 1) == "1"))
                            add = false;
                    }
                    if ((cb100.CheckState != CheckState.Indeterminate))
                    {
                        if ((cb100.CheckState == CheckState.Checked) && (notchstr.Substring(1, 1) == "0"))
                            add = false;
                        if ((cb100.CheckState == CheckState.Unchecked) && (notchstr.Substring(1, 1) == "1"))
                            add = false;
                    }
                    if ((cb40.CheckState != CheckState.Indeterminate))
                    {
                        if ((cb40.CheckState == CheckState.Checked) && (notchstr.Substring(2, 1) == "0"))
                            add = false;
                        if ((cb40.CheckState == CheckState.Unchecked) && (notchstr.Substring(2, 1) == "1"))
                            add = false;
                    }
                    if ((cb20.CheckState != CheckState.Indeterminate))
                    {
                        if ((cb20.CheckState == CheckState.Checked) && (notchstr.Substring(3, 1) == "0"))
                            add = false;
                        if ((cb20.CheckState == CheckState.Unchecked) && (notchstr.Substring(3, 1) == "1"))
                            add = false;
                    }
                    if ((cb10.CheckState != CheckState.Indeterminate))
                    {
                        if ((cb10.CheckState == CheckState.Checked) && (notchstr.Substring(4, 1) == "0"))
                            add = false;
                        if ((cb10.CheckState == CheckState.Unchecked) && (notchstr.Substring(4, 1) == "1"))
                            add = false;
                    }
                    if ((cb4.CheckState != CheckState.Indeterminate))
                    {
                        if ((cb4.CheckState == CheckState.Checked) && (notchstr.Substring(5, 1) == "0"))
                            add = false;
                        if ((cb4.CheckState == CheckState.Unchecked) && (notchstr.Substring(5, 1) == "1"))
                            add = false;
                    }
                    if ((cb2.CheckState != CheckState.Indeterminate))
                    {
                        if ((cb2.CheckState == CheckState.Checked) && (notchstr.Substring(6, 1) == "0"))
                            add = false;
                        if ((cb2.CheckState == CheckState.Unchecked) && (notchstr.Substring(6, 1) == "1"))
                            add = false;
                    }
                    if ((cb1.CheckState != CheckState.Indeterminate))
                    {
                        if ((cb1.CheckState == CheckState.Checked) && (notchstr.Substring(7, 1) == "0"))
                            add = false;
                        if ((cb1.CheckState == CheckState.Unchecked) && (notchstr.Substring(7, 1) == "1"))
                            add = false;
                    }
                    if (add)
                    {
                        if (num % 2 == 1)
                        {
                            tw.WriteLine("<tr>");
                            this.outputrhino(rh.name, rh.notchno.Value, rh.sex, rh.ID);
                        }
                        else
                        {
                            this.outputrhino(rh.name, rh.notchno.Value, rh.sex, rh.ID);
                            tw.WriteLine("</tr>");
                        }
                        num++;
                    }
                }                
            }
            if (num % 2 == 0)
            {
                tw.WriteLine("</tr>");
            }
            tw.WriteLine("</TABLE>");
            tw.WriteLine("</BODY></HTML>");
            string page = Directory.GetParent(Application.ExecutablePath)?.ToString() + "\\temp.html";
            wbRhino.Navigate(page);
        }

        /// <summary>
        /// Splits a notch number greedily over the weights 200, 100, 40, 20, 10, 4, 2, 1, taking
        /// each weight at most once. It returns one 0/1 character per weight, largest first. For
        /// example, 347 becomes 200 (leaving 147), 100 (47), 40 (7), no 20, no 10, 4 (3), 2 (1), 1
        /// (0), which gives "11100111".
        /// </summary>
        private string notchstring(int nn)
        {
            string nstring;
            string n200 = "";
            string n100 = "";
            string n40 = "";
            string n20 = "";
            string n10 = "";
            string n4 = "";
            string n2 = "";
            string n1 = "";
            // Any value left over after all the weights, as happens above 377 (the sum of all
            // weights), is dropped. A negative input gives "00000000".
            if ((nn - 200) >= 0)
            {
                n200 = "1";
                nn -= 200;
            }
            else
            {
                n200 = "0";
            }
            if ((nn - 100) >= 0)
            {
                n100 = "1";
                nn -= 100;
            }
            else
            {
                n100 = "0";
            }
            if ((nn - 40) >= 0)
            {
                n40 = "1";
                nn -= 40;
            }
            else
            {
                n40 = "0";
            }
            if ((nn - 20) >= 0)
            {
                n20 = "1";
                nn -= 20;
            }
            else
            {
                n20 = "0";
            }
            if ((nn - 10) >= 0)
            {
                n10 = "1";
                nn -= 10;
            }
            else
            {
                n10 = "0";
            }
            if ((nn - 4) >= 0)
            {
                n4 = "1";
                nn -= 4;
            }
            else
            {
                n4 = "0";
            }
            if ((nn - 2) >= 0)
            {
                n2 = "1";
                nn -= 2;
            }
            else
            {
                n2 = "0";
            }
            if ((nn - 1) >= 0)
            {
                n1 = "1";
                nn -= 1;
            }
            else
            {
                n1 = "0";
            }
            // The result always has exactly eight characters, which the Substring(i, 1) calls in
            // the check methods rely on.
            nstring = n200 + n100 + n40 + n20 + n10 + n4 + n2 + n1;
            return nstring;
        }

        /// <summary>
        /// This handler runs both when Custom becomes checked and when it becomes unchecked.
        /// Selecting Custom shows the notch panel and resets the sex choice to "All sexes" each
        /// time.
        /// </summary>
        private void rbCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCustom.Checked)
            {
                pEars.Visible = true;
                // Before this runs, none of the sex buttons is checked, because the designer sets
                // none of them.
                rbBoth.Checked = true;
            }
            else
            {
                pEars.Visible = false;
            }
        }

        private void frmSearchNotches_Load(object sender, EventArgs e)
        {
            // Gives the notch-number box the keyboard focus when the form opens.
            txtNotchNumber.Select();
        }

        /// <summary>
        /// Every link written by outputrhino ends in "#&lt;ID&gt;". The text after the first '#' is
        /// converted to an int and used to open that rhino's form. The navigation itself is not
        /// cancelled.
        /// </summary>
        private void wbRhino_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            int pos = e.Url.ToString().IndexOf("#");
            // URLs with no '#' (pos is -1) pass through untouched, including the Navigate calls
            // made by the check methods.
            if (pos > 0)
            {
                int length = e.Url.ToString().Length - (pos+1);
                frmRhino rhino = new frmRhino(Convert.ToInt32(e.Url.ToString().Substring(pos + 1, length)), rhinotype);
                rhino.Show();
            }
        }
    }
}
