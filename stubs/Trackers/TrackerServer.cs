// Replacement for the outside ticket trackers and the Odoo server: keeps tickets, comments, attachments and Odoo records
// in memory and answers the REST paths of Asana (/api/1.0/), ClickUp (/api/v2/) and AlsaNo (/api/support/) and Odoo's /jsonrpc.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Trackers
{
    public class Ticket
    {
        public string Id { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public string Assignee { get; set; }
        public bool Completed { get; set; }
        public List<Comment> Comments { get; } = new List<Comment>();
        public List<(string Name, byte[] Data)> Attachments { get; } = new List<(string, byte[])>();
    }

    public class Comment
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Author { get; set; }
        public DateTime Time { get; set; } = DateTime.Now;
    }

    public class TrackerServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly HashSet<string> tokens = new HashSet<string>();
        int lastId;

        public string Url { get; }
        public List<Ticket> Tickets { get; } = new List<Ticket>();
        /// <summary>
        /// Odoo's records by model name ("project.task", "mail.message", ...).
        /// </summary>
        public Dictionary<string, List<JObject>> Odoo { get; } = new Dictionary<string, List<JObject>>();

        public static void Main(string[] args)
        {
            using (var server = new TrackerServer(args.FirstOrDefault()))
            {
                Console.WriteLine("Trackers at " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>
        /// Listens at url, or at a free port of 127.0.0.1 when none is given.
        /// </summary>
        public TrackerServer(string url = null)
        {
            if (url == null)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
                probe.Stop();
            }
            Url = url;
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    var context = listener.GetContext();
                    lock (this)
                        answer(context);
                }
            });
        }

        public string NewId() => (++lastId).ToString();

        public void Dispose() => listener.Close();

        /// <summary>
        /// Adds an Odoo record with a new id and create date; a task also gets its number (x_taskno).
        /// </summary>
        public long OdooCreate(string model, JObject record)
        {
            if (!Odoo.TryGetValue(model, out var table)) Odoo[model] = table = new List<JObject>();
            var id = long.Parse(NewId());
            record["id"] = id;
            record["create_date"] ??= DateTime.UtcNow;
            if (model == "project.task") record["x_taskno"] = table.Count + 1;
            table.Add(record);
            return id;
        }

        void answer(HttpListenerContext context)
        {
            var request = context.Request;
            var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            var path = request.Url.AbsolutePath;
            var status = 200;
            JToken result;
            try
            {
                var m = Regex.Match(path, @"^/api/support/tickets/?(\w*)/?(\w*)");
                if (path == "/jsonrpc")
                    result = new JObject { ["jsonrpc"] = "2.0", ["result"] = odoo(JObject.Parse(Encoding.UTF8.GetString(body.ToArray()))) };
                else if (path == "/api/support/token")
                {
                    var token = Guid.NewGuid().ToString("N");
                    tokens.Add(token);
                    result = new JObject { ["access_token"] = token };
                }
                else if (m.Success && !tokens.Contains(request.Headers["Authorization"]?.Replace("Bearer ", "") ?? ""))
                    (status, result) = (401, new JObject { ["error"] = "token" });
                else if (m.Success)
                    result = alsaNo(request, m.Groups[1].Value, m.Groups[2].Value, body.ToArray());
                else if (path.StartsWith("/api/1.0/"))
                    result = asana(request, path.Substring(9).Split('/'), body.ToArray());
                else if (path.StartsWith("/api/v2/"))
                    result = clickUp(request, path.Substring(8).Split('/'), body.ToArray());
                else
                    throw new KeyNotFoundException(path);
            }
            catch (Exception e)
            {
                (status, result) = (e is KeyNotFoundException ? 404 : 400, new JObject { ["error"] = new JObject { ["message"] = e.Message } });
            }
            var bytes = Encoding.UTF8.GetBytes(result.ToString());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        Ticket ticket(string id) => Tickets.FirstOrDefault(t => t.Id == id) ?? throw new KeyNotFoundException("ticket " + id);

        Ticket newTicket(string name, string notes, string assignee)
        {
            var t = new Ticket { Id = NewId(), Number = Tickets.Count + 1, Name = name, Notes = notes, Assignee = assignee };
            Tickets.Add(t);
            return t;
        }

        Comment newComment(Ticket t, string text)
        {
            var c = new Comment { Id = NewId(), Text = text, Author = "client" };
            t.Comments.Add(c);
            return c;
        }

        /// <summary>
        /// Parses a JSON body; the code's placeholder ids stand bare in its JSON (a real id is a number), so they are read as strings.
        /// </summary>
        static JObject json(byte[] body) => JObject.Parse(Regex.Replace(Encoding.UTF8.GetString(body), @":\s*(YOUR_[A-Z_]+)\s*([,}])", ":\"$1\"$2"));

        /// <summary>
        /// Reads the file of a multipart/form-data upload as WebClient.UploadFile sends it.
        /// </summary>
        static (string, byte[]) upload(HttpListenerRequest request, byte[] body)
        {
            var text = Encoding.Latin1.GetString(body);
            var start = text.IndexOf("\r\n\r\n") + 4;
            var end = text.LastIndexOf("\r\n--" + request.ContentType.Split("boundary=")[1]);
            return (Regex.Match(text, "filename=\"([^\"]*)\"").Groups[1].Value, Encoding.Latin1.GetBytes(text.Substring(start, end - start)));
        }

        JToken asana(HttpListenerRequest request, string[] p, byte[] body)
        {
            JObject task(Ticket t) => new JObject { ["gid"] = t.Id, ["name"] = t.Name, ["notes"] = t.Notes, ["completed"] = t.Completed, ["assignee"] = t.Assignee == null ? null : new JObject { ["name"] = t.Assignee } };
            JObject story(Comment c) => new JObject { ["gid"] = c.Id, ["text"] = c.Text, ["created_by"] = new JObject { ["name"] = c.Author }, ["resource_type"] = "story", ["resource_subtype"] = "comment_added", ["created_at"] = c.Time.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ") };
            JToken data;
            if (p[0] == "workspaces" && request.HttpMethod == "POST")
            {
                var d = json(body)["data"];
                data = task(newTicket((string)d["name"], (string)d["notes"], (string)d.SelectToken("assignee.name")));
            }
            else if (p.Length == 2 && request.HttpMethod == "GET")
                data = task(ticket(p[1]));
            else if (p.Length == 2 && request.HttpMethod == "PUT")
            {
                var t = ticket(p[1]);
                t.Name = (string)json(body).SelectToken("data.name") ?? t.Name;
                data = task(t);
            }
            else if (p.Length == 2 && request.HttpMethod == "DELETE")
                data = new JObject { ["deleted"] = Tickets.Remove(ticket(p[1])) };
            else if (p[2] == "stories" && request.HttpMethod == "POST")
                data = story(newComment(ticket(p[1]), (string)json(body).SelectToken("data.text")));
            else if (p[2] == "stories")
                data = new JArray(ticket(p[1]).Comments.Select(story));
            else
            {
                var t = ticket(p[1]);
                t.Attachments.Add(upload(request, body));
                data = new JObject { ["gid"] = NewId(), ["name"] = t.Attachments.Last().Name };
            }
            return new JObject { ["data"] = data };
        }

        JToken clickUp(HttpListenerRequest request, string[] p, byte[] body)
        {
            JObject task(Ticket t) => new JObject { ["id"] = t.Id, ["name"] = t.Name, ["description"] = t.Notes, ["status"] = new JObject { ["status"] = t.Completed ? "complete" : "to do" }, ["assignees"] = new JArray(new JObject { ["username"] = t.Assignee }) };
            JObject comment(Comment c) => new JObject { ["id"] = c.Id, ["comment_text"] = c.Text, ["user"] = new JObject { ["username"] = c.Author }, ["date"] = new DateTimeOffset(c.Time).ToUnixTimeMilliseconds() };
            var id = p[0] == "list" && p.Length == 4 ? p[3] : p[1];
            if (p[0] == "list" && p.Length == 3)
            {
                var d = json(body);
                return task(newTicket((string)d["name"], (string)d["description"], (string)d.SelectToken("assignees[0]")));
            }
            if (request.HttpMethod == "PUT")
            {
                var d = json(body);
                var t = ticket(id);
                (t.Name, t.Notes) = ((string)d["name"], (string)d["description"]);
                return task(t);
            }
            if (p.Length == 3 && request.HttpMethod == "POST")
                return comment(newComment(ticket(id), (string)json(body)["comment_text"]));
            if (p.Length == 3)
                return new JObject { ["comments"] = new JArray(ticket(id).Comments.AsEnumerable().Reverse().Select(comment)) };
            if (request.HttpMethod == "DELETE")
                return new JObject { ["deleted"] = Tickets.Remove(ticket(id)) };
            return task(ticket(id));
        }

        JToken alsaNo(HttpListenerRequest request, string id, string part, byte[] body)
        {
            JObject item(Ticket t) => new JObject { ["id"] = t.Id, ["number"] = t.Number, ["subject"] = t.Name, ["description"] = t.Notes, ["assignee"] = t.Assignee, ["isComplete"] = t.Completed };
            JObject comment(Comment c) => new JObject { ["id"] = c.Id, ["text"] = c.Text, ["author"] = c.Author, ["createdTime"] = c.Time.ToString("yyyy/MM/dd HH:mm:ss.fff") };
            if (id == "")
            {
                var d = json(body);
                return item(newTicket((string)d["subject"], (string)d["description"], null));
            }
            var t = ticket(id);
            switch (request.HttpMethod + part)
            {
                case "PUT":
                    var d = json(body);
                    (t.Name, t.Notes) = ((string)d["subject"], (string)d["description"]);
                    return item(t);
                case "DELETE":
                    Tickets.Remove(t);
                    return new JObject();
                case "POSTcomments":
                    return comment(newComment(t, (string)json(body)["text"]));
                case "GETcomments":
                    return new JArray(t.Comments.Select(comment));
                case "POSTattachments":
                    t.Attachments.Add(upload(request, body));
                    return new JObject { ["name"] = t.Attachments.Last().Name };
            }
            return item(t);
        }

        JToken odoo(JObject call)
        {
            var a = (JArray)call.SelectToken("params.args");
            var (model, args) = ((string)a[3], (JArray)a[5]);
            switch ((string)a[4])
            {
                case "create":
                    return OdooCreate(model, (JObject)args[0]);
                case "write":
                    foreach (var id in args[0])
                        Odoo[model].First(r => (long)r["id"] == (long)id).Merge(args[1]);
                    return true;
                case "search_read":
                    var order = ((string)a[6]["order"])?.Split(' ')[0] ?? "id";
                    return new JArray((Odoo.TryGetValue(model, out var table) ? table : new List<JObject>())
                        .Where(r => args[0].All(c => r[(string)c[0]]?.ToString() == c[2].ToString()))
                        .OrderBy(r => (r[order] as JValue)?.Value as IComparable));
            }
            throw new KeyNotFoundException((string)a[4]);
        }
    }
}
