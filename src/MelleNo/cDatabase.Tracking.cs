/*
 * Imports one rhino's tracking points for a date range from an EarthRanger server into a per-rhino
 * SQLite file. importTrackingData picks a credentials file by species, reads the token and server
 * URL from it, and fetches the points as JSON. If the reply has a "data" element, it opens the
 * store through opentrackingdata, deletes stored points in the same whole-day window, and inserts
 * each fetched point. Times are stored as whole seconds since 1970-01-01.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.SQLite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators.OAuth2;

namespace MelleNo
{
    public partial class cDatabase
    {
        /// <summary>
        /// Opens a rhino's tracking store, trackingdata\&lt;id&gt;\&lt;id&gt;.db, making it on first use.
        /// </summary>
        private static SQLiteConnection opentrackingdata(double rhinoID)
        {
            // The store lives under the current working directory, while the credentials at the
            // settings path are read from beside the executable.
            string folder = Directory.GetCurrentDirectory() + "\\trackingdata\\" + rhinoID.ToString();
            Directory.CreateDirectory(folder);
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + folder + "\\" + rhinoID.ToString() + ".db; Version = 3; New = True; Compress = True; ");
            connection.Open();
            // IF NOT EXISTS lets every call run this, so an existing store keeps its rows.
            new SQLiteCommand("CREATE TABLE IF NOT EXISTS TrackingData (pointDT INTEGER, collarID TEXT, observationID TEXT, lat DOUBLE, lon DOUBLE)", connection).ExecuteNonQuery();
            return connection;
        }

        /// <summary>
        /// Any failure from the request, the JSON or the database is raised to the caller; only a
        /// reply with no "data" element is reported in a message box.
        /// </summary>
        public void importTrackingData(double rhinoID, string rhinoERID, string rhinospecies, DateTime start, DateTime stop)
        {
            // import tracking data from EarthRanger
            
            string erSettings; // ERCollarCredentials
            string erFilename;
            // The match is exact, so any species other than "Black", including null, reads the
            // white rhino settings.
            if(rhinospecies == "Black")
            {
                erFilename = "er_tormetro.json";
            } else
            {
                erFilename = "er_whiterhino.json";
            }
            using (var reader = new StreamReader(Directory.GetParent(Application.ExecutablePath) + "\\ersettings\\" + erFilename))
            {
                erSettings = reader.ReadToEnd();
            }

            // The settings JSON must hold "erToken" and "erURL"; erURL is joined to the API path
            // directly.
            dynamic credentials = JObject.Parse(erSettings);
            string startdatestring = start.ToString("yyyy-MM-dd")+"T00:00:00.000Z";
            string stopdatestring = stop.ToString("yyyy-MM-dd") + "T23:59:59.000Z";
            string accessToken = credentials["erToken"];

            // Set authentication properties for client creation
            var auth = new OAuth2AuthorizationRequestHeaderAuthenticator(accessToken, "Bearer");
            // The service's before_date takes the end of the stop date and after_date the start
            // date, so the window covers whole days like the delete below; max_records caps the
            // fetch at 5000 points.
            RestClientOptions options = new RestClientOptions(credentials["erURL"].ToString()+ "/api/v1.0/trackingdata/export/?subject_id=" + rhinoERID + "&format=json&before_date="+stopdatestring+"&after_date="+startdatestring+"&max_records=5000");
            options.Authenticator = auth;
            // With this set, a failed or non-success request throws from the Get call, so the code
            // below never sees an error reply.
            options.ThrowOnAnyError = true;
            options.Timeout = TimeSpan.FromSeconds(30);
            // Create client with auth
            var client = new RestClient(options);

            var request = new RestRequest();
            RestResponse response = client.Get(request);
            
            // This keeps each fixtime as a raw string so that DateTime.Parse below does the
            // conversion.
            JsonSerializerSettings timeSettings = new JsonSerializerSettings
            {
                DateParseHandling = DateParseHandling.None
            };

            JObject reply = (JObject)JsonConvert.DeserializeObject(response.Content.ToString(), timeSettings);

            dynamic results = reply["data"];

            if(results != null)
            {
                SQLiteConnection sqlite_conn = opentrackingdata(rhinoID);

                // remove any already imported data between these dates

                DateTime cstart = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);

                // The delete window covers the whole stop day to 23:59:59, as the fetch does.
                DateTime cstop = new DateTime(stop.Year, stop.Month, stop.Day, 23, 59, 59);
                
                // Seconds are counted from the epoch, so a start one day after it gives 86400, and
                // that day's cstop at 23:59:59 gives 172799.
                TimeSpan t = cstart- new DateTime(1970, 1, 1);
                int cstartdt = (int)t.TotalSeconds;
                TimeSpan m = cstop - new DateTime(1970, 1, 1);
                int cstopdt= (int)m.TotalSeconds;

                try
                {
                    // Deleting before inserting means that importing the same range again replaces
                    // its points rather than adding duplicates.
                    SQLiteCommand cmd = new SQLiteCommand("Delete from TrackingData WHERE (pointDT >= " + cstartdt.ToString() + " AND pointDT <=" + cstopdt.ToString() + ")", sqlite_conn);
                    cmd.ExecuteNonQuery();
                    foreach (dynamic r in results)
                    {

                        SQLiteCommand cmdAddPoint = new SQLiteCommand("INSERT INTO TrackingData (pointDT, collarID, observationID, lat, lon) VALUES (@pointDT, @collarID, @observationID, @lat, @lon)", sqlite_conn);
                        string st = r["fixtime"];
                        // Each fix time is converted to UTC before its seconds since the epoch are
                        // counted.
                        DateTime ptDate = DateTime.Parse(st);
                        var utcDate = ptDate.ToUniversalTime();
                        TimeSpan ts = utcDate - new DateTime(1970, 1, 1);
                        int iSeconds = (int)ts.TotalSeconds;
                        cmdAddPoint.Parameters.AddWithValue("@pointDT", iSeconds );
                        // collar_id and observation_id are stored as text, and lat and lon as
                        // doubles.
                        cmdAddPoint.Parameters.AddWithValue("@collarID",  Convert.ToString(r["collar_id"]));
                        cmdAddPoint.Parameters.AddWithValue("@observationID", Convert.ToString(r["observation_id"]));
                        cmdAddPoint.Parameters.AddWithValue("@lat", Convert.ToDouble(r["lat"]));
                        cmdAddPoint.Parameters.AddWithValue("@lon", Convert.ToDouble(r["lon"]));
                        try
                        {
                            cmdAddPoint.ExecuteNonQuery();
                        } catch (Exception e)
                        {
                            // Only the message is passed on to the outer caller.
                            throw new Exception(e.Message);
                        }
                    }
                }
                finally
                {
                    // The finally block closes the connection even when the delete or an insert
                    // throws.
                    sqlite_conn.Close();
                }
            } else { MessageBox.Show("No tracking points found for these dates with current EarthRanger settings");  }
        }
    }
}
