// Stands in for the EarthRanger web service, which can't be had here: a small HTTP server on
// 127.0.0.1 answering the three requests the program sends (activity events, subjects of a group,
// tracking-data export) from a JSON data file, filtered by the request's parameters. A request
// whose Bearer token differs from the server's own is refused with 401.
// Start: mono EarthRangerStandIn.exe [port=8765] [token=local-token] [datafile=earthranger-data.json]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EarthRangerStandIn
{
    public class EarthRangerServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string token;
        private readonly JObject data;
        /// <summary>Where each request is logged (the console when run as a program).</summary>
        public TextWriter Log = TextWriter.Null;

        public EarthRangerServer(int port, string token, string dataFile)
        {
            this.token = token;
            data = Parse(File.ReadAllText(dataFile));
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                int status = 200;
                JToken reply;
                try
                {
                    if (context.Request.Headers["Authorization"] != "Bearer " + token)
                    {
                        status = 401;
                        reply = new JObject { ["status"] = new JObject { ["code"] = 401, ["message"] = "Invalid token" } };
                    }
                    else
                    {
                        reply = Answer(context.Request.Url.AbsolutePath.TrimEnd('/'), context.Request.QueryString);
                        if (reply == null)
                        {
                            status = 404;
                            reply = new JObject { ["status"] = new JObject { ["code"] = 404, ["message"] = "Not found" } };
                        }
                    }
                }
                catch (Exception e)
                {
                    status = 400;
                    reply = new JObject { ["status"] = new JObject { ["code"] = 400, ["message"] = e.Message } };
                }
                Log.WriteLine(status + " " + context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                byte[] body = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private JToken Answer(string path, System.Collections.Specialized.NameValueCollection query)
        {
            // Only these three paths get an answer, and every other path gets 404 here, whereas
            // the real EarthRanger service offers many more endpoints. The HTTP method is never
            // checked, so every method gets the same read-only answer from the data file.
            switch (path)
            {
                case "/api/v1.0/activity/events":
                    {
                        JObject filter = Parse(query["filter"] ?? "{}");
                        DateTimeOffset lower = Date(filter.SelectToken("date_range.lower"), DateTimeOffset.MinValue);
                        DateTimeOffset upper = Date(filter.SelectToken("date_range.upper"), DateTimeOffset.MaxValue);
                        var types = (filter["event_type"] as JArray)?.Select(t => (string)t).ToList();
                        var found = data["events"].Where(e => (types == null || types.Contains((string)e["event_type"]))
                            && Date(e["time"], DateTimeOffset.MinValue) >= lower && Date(e["time"], DateTimeOffset.MinValue) <= upper).ToList();
                        int page = Number(query["page"], 1), size = Number(query["page_size"], 25);
                        return new JObject
                        {
                            ["data"] = new JObject
                            {
                                ["count"] = found.Count,
                                ["results"] = new JArray(found.Skip((page - 1) * size).Take(size))
                            }
                        };
                    }
                case "/api/v1.0/subjects":
                    {
                        bool inactive = string.Equals(query["include_inactive"], "true", StringComparison.OrdinalIgnoreCase);
                        var found = data["subjects"].Where(s => (query["subject_group"] == null || (string)s["subject_group"] == query["subject_group"])
                            && (inactive || (bool?)s["is_active"] != false));
                        int page = Number(query["page"], 1), size = Number(query["pagesize"] ?? query["page_size"], 25);
                        return new JObject { ["data"] = new JArray(found.Skip((page - 1) * size).Take(size)) };
                    }
                case "/api/v1.0/trackingdata/export":
                    {
                        DateTimeOffset after = Date(query["after_date"], DateTimeOffset.MinValue);
                        DateTimeOffset before = Date(query["before_date"], DateTimeOffset.MaxValue);
                        var found = data["tracks"].Where(t => (string)t["subject_id"] == query["subject_id"]
                            && Date(t["fixtime"], DateTimeOffset.MinValue) >= after && Date(t["fixtime"], DateTimeOffset.MinValue) <= before)
                            .OrderBy(t => Date(t["fixtime"], DateTimeOffset.MinValue))
                            .Take(Number(query["max_records"], int.MaxValue))
                            .Select(t => new JObject
                            {
                                ["fixtime"] = t["fixtime"], ["collar_id"] = t["collar_id"], ["observation_id"] = t["observation_id"],
                                ["lat"] = t["lat"], ["lon"] = t["lon"]
                            });
                        return new JObject { ["data"] = new JArray(found) };
                    }
            }
            return null;
        }

        // Dates stay text as written, so replies carry them unchanged.
        private static JObject Parse(string json)
        {
            return JsonConvert.DeserializeObject<JObject>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
        }

        private static DateTimeOffset Date(object value, DateTimeOffset missing)
        {
            string text = value?.ToString();
            if (string.IsNullOrEmpty(text)) return missing;
            return DateTimeOffset.Parse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
        }

        private static int Number(string value, int missing)
        {
            return string.IsNullOrEmpty(value) ? missing : int.Parse(value);
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            string token = args.Length > 1 ? args[1] : "local-token";
            string file = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "earthranger-data.json");
            using (new EarthRangerServer(port, token, file) { Log = Console.Out })
            {
                Console.WriteLine("EarthRanger stand-in listening on http://127.0.0.1:" + port + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
