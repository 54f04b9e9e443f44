/*
 * Fetches rhino sighting events for a date range from a remote event service and turns each event
 * into a cSighting with its list of cRhinoSighting entries. A JSON settings file beside the
 * executable, chosen by species, supplies the server URL, bearer token, event type, parsing mode
 * (er_type) and subject group. Events come from one authenticated GET; in the "ap" mode a second
 * GET fetches the subject list, and rhinos in each event are matched to it by id. Both replies are
 * also written to fixed files, and the finished list is returned sorted by date.
 */
namespace MelleNo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.IO;
    using System.Net;
    using Newtonsoft.Json.Linq;
    using RestSharp;
    using System.Dynamic;
    using System.Globalization;
    using Newtonsoft.Json;
    using RestSharp.Authenticators.OAuth2;

    public partial class cDatabase
    {
        /// <summary>
        /// Returns an empty list if er_type is neither "ap" nor "gru". Network, file and parse
        /// errors before the per-record loops are not caught and reach the caller, while each field
        /// inside a record is read in its own try block.
        /// </summary>
        public List<cSighting> sightinsfromER(DateTime from, DateTime until,string rhinospecies)
        {           
            
            string jsonstring;
            string JSONfilename;


            // The match is exact and case-sensitive, so any other value, including null or
            // "black", selects the second settings file.
            if (rhinospecies == "Black")
            {
                JSONfilename = "er_tormetro.json";
            }
            else 
            {
                JSONfilename = "er_whiterhino.json";
            }



                // The settings file is read from the executable's own folder; if it is missing,
                // StreamReader throws and no request is made.
                using (StreamReader streamReader = new StreamReader(Directory.GetParent(Application.ExecutablePath)?.ToString() + "\\" + JSONfilename))
                {
                    jsonstring = streamReader.ReadToEnd();
                }


                // Parsed as dynamic so keys can be read as settings["..."]. Later steps use
                // event_type, erToken, erURL, er_type and subject_group.
                dynamic settings = JObject.Parse(jsonstring);

                dynamic erinfo = new ExpandoObject();
                dynamic erpost = new ExpandoObject();

                // Whole local calendar days are covered by taking the date part only and fixing the
                // times, then sending them as UTC (the Z). A from value of 1 May at 15:30 in UTC+2
                // yields "...-04-30T22:00:00.000Z".
                erinfo.lower = from.Date.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", new CultureInfo("en-ZA"))+ ".000Z";
                // The upper bound is the last second of the until day in local time. It moves one
                // day forward, then back one second to 23:59:59, then converts to UTC. In UTC+2
                // that is sent as 21:59:59.000Z on the same calendar day.
                erinfo.upper = until.Date.AddDays(1).AddSeconds(-1).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", new CultureInfo("en-ZA")) + ".000Z";

                erpost.date_range = erinfo;
                // The filter carries exactly one event type, taken from the settings file.
                erpost.event_type = new string[] { settings["event_type"] };

                // The serialized filter takes the shape
                // {"date_range":{"lower":...,"upper":...},"event_type":[...]}. It is appended to
                // the query string as is.
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(erpost);

                // This sets TLS 1.2 for the whole process, not just this client, and it must run
                // before the first request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // The token is sent as an "Authorization: Bearer <token>" header. The same
                // authenticator is reused for the subjects request.
                var ertoken = new OAuth2AuthorizationRequestHeaderAuthenticator((string)settings["erToken"], "Bearer");
                // Only page 1, of at most 450 events, is requested. Events past that count in the
                // range are not returned.
                var options = new RestClientOptions(settings["erURL"].ToString() + "/api/v1.0/activity/events/?page=1&page_size=450&filter=" + json)
                {
                    Authenticator = ertoken,
                    ThrowOnAnyError = true,
                    Timeout = TimeSpan.FromSeconds(30),
                };

                var client = new RestClient(options);
                var request = new RestRequest();
                // With ThrowOnAnyError set, a failed or timed-out call throws here instead of
                // returning an error response.
                var response = client.Get(request);
                client.Dispose();

                List<cSighting> sightinglist = new List<cSighting>();

                dynamic eventsReply = JObject.Parse(response.Content.ToString());

                // Only the results array is kept; the rest of the reply is ignored.
                dynamic data = eventsReply["data"]["results"];

                // File.CreateText overwrites the file on every call, so it holds only the latest
                // query's results.
                using (StreamWriter file = File.CreateText(@"C:\MelleNo\output.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, data);
                }

                // The two branches read differently shaped events. "ap" events carry rhino ids to
                // resolve against the subject list, and "gru" events carry picklists of rhinos.
                if (settings["er_type"] == "ap")
                {
                    // Inactive subjects are included so that rhinos recorded in older events can
                    // still be matched by id.
                    options = new RestClientOptions(settings["erURL"].ToString() + "/api/v1.0/subjects?include_inactive=true&page=1&pagesize=400&subject_group=" + settings["subject_group"])
                    {
                        Authenticator = ertoken,
                        ThrowOnAnyError = true,
                        Timeout = TimeSpan.FromSeconds(30),
                    };

                    client = new RestClient(options);
                    // The same empty RestRequest is reused; the URL comes entirely from the new
                    // client options.
                    response = client.Get(request);
                    client.Dispose();
                    
                    dynamic subjectsReply = JObject.Parse(response.Content.ToString());

                    dynamic listdata = subjectsReply["data"];

                using (StreamWriter file = File.CreateText(@"C:\MelleNo\animals.json"))
                    {
                        JsonSerializer serializer = new JsonSerializer();
                        serializer.Serialize(file, listdata);
                    }

                // Each event yields exactly one cSighting, even if every field fails to read. A
                // failing field keeps the value a new cSighting gives it.
                foreach (var record in data)
                    {
                        
                        cSighting sighting = new cSighting();
                        
                        try
                        {
                            // The pieces are appended one by one, so if the activity value is
                            // missing the comment keeps "ER no: <serial>" and only the tail is
                            // lost.
                            sighting.comment += "ER no: ";
                            sighting.comment += (string)(record.serial_number);
                            sighting.comment += " - " + record.event_details.rhinosightingrep_activity.value;
                        }
                        catch(Exception error)
                        {
                        }
                        
                        try
                        {
                            
                            sighting.date = (Convert.ToDateTime(record.time));
                        }
                        catch (Exception error)
                        { 
                        }
                        

                        try
                        {
                            sighting.dde = Convert.ToDouble(record.location.longitude);
                        }
                        catch (Exception error)
                        { 
                        }

                        try
                        {
                            sighting.dds = Convert.ToDouble(record.location.latitude);
                        }
                        catch (Exception error)
                        {
                        }

                        try
                        {
                            // For a user account the username is used; for any other reporter type
                            // the name is used. The record type is then appended after " - ".
                            if ((string)(record.reported_by.content_type) == "accounts.user")
                            {
                                sighting.source += (string)(record.reported_by.username);
                            }
                            else
                            {
                                sighting.source += (string)(record.reported_by.name);
                            }
                            sighting.source += " - " + record.event_details.rhinorecord_type;
                        }
                        catch (Exception error)
                        {
                        }

                        try
                        {
                            sighting.location = record.event_details.rhinosightingrep_areaname;
                            
                            if (sighting.location == "" || sighting.location == null)
                            {
                                sighting.location = (Convert.ToString(settings["erURL"])).Replace("https://", "").Replace(".pamdas.org", "");
                            }
                        }
                        catch (Exception error)
                        {
                            sighting.location = (Convert.ToString(settings["erURL"])).Replace("https://", "").Replace(".pamdas.org", "");
                        }
                        

                        try
                        {
                            // If RhinosAtRecord is missing, iterating it throws. The catch below
                            // then skips the rhinos and the group size, and the sighting is still
                            // added.
                            dynamic subjects = record.event_details.RhinosAtRecord;


                            foreach (var subject in subjects)
                            {
                                
                                    cRhinoSighting rhino = new cRhinoSighting();
                                    try
                                    {
                                        // The condition picklist value is mapped from words to
                                        // numbers. For example, "twopointfive" becomes "2.5", and
                                        // any word not listed gives null.
                                        object score = Convert.ToString(subject.rhinosightingrep_condition);

                                        var resultscore = score is string ? (string)score : null;

                                        switch (resultscore)
                                        {
                                            case "one":
                                                rhino.conditionscore = "1";
                                                break;
                                            case "onepointfive":
                                                rhino.conditionscore = "1.5";
                                                break;
                                            case "two":
                                                rhino.conditionscore = "2";
                                                break;
                                            case "twopointfive":
                                                rhino.conditionscore = "2.5";
                                                break;
                                            case "three":
                                                rhino.conditionscore = "3";
                                                break;
                                            case "threepointfive":
                                                rhino.conditionscore = "3.5";
                                                break;
                                            case "four":
                                                rhino.conditionscore = "4";
                                                break;
                                            case "fourpointfive":
                                                rhino.conditionscore = "4.5";
                                                break;
                                            case "five":
                                                rhino.conditionscore = "5";
                                                break;
                                            default:
                                                rhino.conditionscore = null;
                                                break;
                                        }
                                    }
                                    catch (Exception error) { }

                                    // Each subject is compared against every entry in the subject
                                    // list. A rhino is added only on an id match, so a rhino whose
                                    // id is absent from the list is dropped from the sighting. A
                                    // rhino is added once per matching entry.
                                    foreach (var rhinorec in listdata)
                                    {
                                    try
                                    {
                                        if (subject.rhinosightingrep_Rhino == rhinorec.id)
                                        {
                                            rhino.importid = rhinorec.name;

                                            // A missing additional object or sex value falls to
                                            // the default case and gives "Unknown".
                                            string sex = rhinorec.additional?.sex;

                                            switch (sex)
                                            {
                                                case "female":
                                                    rhino.sex = "Female";
                                                    break;
                                                case "male":
                                                    rhino.sex = "Male";
                                                    break;
                                                default:
                                                    rhino.sex = "Unknown";
                                                    break;
                                            }

                                        try
                                        {
                                            // If the age value is absent, the failure is caught
                                            // here, so the rhino is still added without an age.
                                            rhino.age = Convert.ToString(subject.rhinosightingrep_age).ToUpper();
                                        }

                                        catch (Exception error) { }


                                        sighting.rhinosatsighting.Add(rhino);
                                        }
                                    }
                                    catch (Exception error)
                                    {
                                    }
                                }
                                    
                            }

                            
                            // The group size counts only the rhinos that were matched and added,
                            // not every entry in RhinosAtRecord.
                            sighting.groupsize = sighting.rhinosatsighting.Count();
                        }
                        catch (Exception error) 
                        { 
                        }

                        sightinglist.Add(sighting);
                    }
                }
                else if (settings["er_type"] == "gru")
                {
                    // In this mode the comment holds only the serial number and the source holds
                    // only the reporter name. No area name is read.
                    foreach (var record in data)
                    {

                        cSighting sighting = new cSighting();

                        try
                        {
                            sighting.comment += "ER no: ";
                            sighting.comment += (string)(record.serial_number);
                        }
                        catch (Exception error)
                        {
                        }

                        try
                        {

                            sighting.date = (Convert.ToDateTime(record.time));
                        }
                        catch (Exception error)
                        {
                        }


                        try
                        {
                            sighting.dde = Convert.ToDouble(record.location.longitude);
                        }
                        catch (Exception error)
                        {
                        }

                        try
                        {
                            sighting.dds = Convert.ToDouble(record.location.latitude);
                        }
                        catch (Exception error)
                        {
                        }

                        try
                        {

                            sighting.source += (string)(record.reported_by.name);
                        }
                        catch (Exception error)
                        {
                        }


                    try
                    {
                        // Unidentified rhinos come as coded picklist values that give a sex and an
                        // id of "Clean" or "Incomplete". For example, "femalenotched" gives
                        // "Incomplete" and "Female".
                        dynamic subjects = record.event_details.rhinosightingrep_unknownpicklist;


                        foreach (var subject in subjects)
                        {

                            cRhinoSighting rhino = new cRhinoSighting();


                            switch (subject.Value)
                            {
                                case "maleclean":
                                    rhino.importid = "Clean";
                                    rhino.sex = "Male";
                                    break;
                                case "femaleclean":
                                    rhino.importid = "Clean";
                                    rhino.sex = "Female";
                                    break;
                                case "malenotched":
                                    rhino.importid = "Incomplete";
                                    rhino.sex = "Male";
                                    break;
                                case "femalenotched":
                                    rhino.importid = "Incomplete";
                                    rhino.sex = "Female";
                                    break;
                                case "unknown":
                                    rhino.importid = "Incomplete";
                                    rhino.sex = "Unknown";
                                    break;
                                default:
                                    // An unrecognised value still adds a rhino, with importid and
                                    // sex left at whatever a new cRhinoSighting holds.
                                    break;

                            }

                            sighting.rhinosatsighting.Add(rhino);
                        }
                    }
                    catch (Exception error)
                    {
                    }

                    ///add known females
                    try
                    {
                        // Each entry in this list is taken directly as the rhino's importid with
                        // sex "Female". The male list below is read the same way.
                        dynamic subjects = record.event_details.rhinosightingrep_knownfemalepicklist;


                        foreach (var subject in subjects)
                        {

                            cRhinoSighting rhino = new cRhinoSighting();
                            rhino.sex = "Female";
                            rhino.importid = subject;
                            sighting.rhinosatsighting.Add(rhino);

                        }
                    }
                    catch (Exception error)
                    {
                    }

                    ///add known males
                    try
                    {
                        dynamic subjects = record.event_details.rhinosightingrep_knownmalepicklist;


                        foreach (var subject in subjects)
                        {

                            cRhinoSighting rhino = new cRhinoSighting();
                            rhino.sex = "Male";
                            rhino.importid = subject;
                            sighting.rhinosatsighting.Add(rhino);
                        }
                    }
                    catch (Exception error)
                    {
                    }

                        // The group size is the total from all three picklists. A picklist that is
                        // missing adds nothing, and the others still count.
                        sighting.groupsize = sighting.rhinosatsighting.Count();
                        sightinglist.Add(sighting);
                    }
                }

                // Sightings are sorted by date, ascending. Events whose time failed to parse keep
                // the default date of a new cSighting and sort by that value.
                return sightinglist.OrderBy(o => o.date).ToList();
        }
    }
}
