// Stand-in for the company's Frappe server: the part of Frappe's REST API that the app calls,
// answering in Frappe's shapes. Users and documents come from data.json (or the .json path
// given) and stay in memory from then on.
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using FrappeServer;

Frappe.Build(args).Run();

namespace FrappeServer
{
    public static class Frappe
    {
        /// <summary>The server, its routes mapped, not yet started.</summary>
        public static WebApplication Build(string[] args)
        {
            var path = args.LastOrDefault(arg => arg.EndsWith(".json")) ?? Path.Combine(AppContext.BaseDirectory, "data.json");
            var data = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            var users = data["users"].AsArray().Select(user => user.AsObject()).ToList();
            var documents = data["documents"].AsObject();
            var sessions = new Dictionary<string, string>();
            var app = WebApplication.CreateBuilder(args).Build();

            // The app sends the whole Set-Cookie text of its login as its Cookie header.
            string Sid(HttpRequest request) => Regex.Match(request.Headers.Cookie.ToString(), @"(?:^|;)\s*sid=([^;]+)").Groups[1].Value;

            string SessionUser(HttpRequest request)
            {
                lock (sessions)
                    return sessions.GetValueOrDefault(Sid(request));
            }

            IResult Denied() => Results.Json(new { exc_type = "PermissionError" }, statusCode: 403);

            app.MapPost("/api/method/login", async (HttpRequest request, HttpResponse response) =>
            {
                var form = await request.ReadFormAsync();
                string usr = form["usr"], pwd = form["pwd"];
                var user = users.FirstOrDefault(u => ((string)u["username"] == usr || (string)u["name"] == usr) && (string)u["password"] == pwd);
                if (user == null)
                    return Results.Json(new { message = "Invalid login credentials" }, statusCode: 401);
                var sid = Guid.NewGuid().ToString("N");
                lock (sessions)
                    sessions[sid] = (string)user["name"];
                response.Cookies.Append("sid", sid, new CookieOptions { Path = "/", HttpOnly = true });
                return Results.Json(new { message = "Logged In", full_name = (string)user["full_name"] });
            });

            app.MapGet("/api/method/logout", (HttpRequest request) =>
            {
                lock (sessions)
                    sessions.Remove(Sid(request));
                return Results.Json(new { });
            });

            // Returns every field of the caller's own documents and ignores fields and paging,
            // whereas Frappe returns only names unless fields is given, limits lists to 20 by
            // default, and checks role permissions rather than ownership alone.
            app.MapGet("/api/resource/{doctype}", (string doctype, string filters, string order_by, HttpRequest request) =>
            {
                var user = SessionUser(request);
                if (user == null)
                    return Denied();
                lock (data)
                {
                    var list = (documents[doctype]?.AsArray() ?? new JsonArray()).Select(doc => doc.AsObject())
                        .Where(doc => (string)doc["owner"] == user);
                    foreach (var filter in filters == null ? new JsonArray() : JsonNode.Parse(filters).AsArray())
                    {
                        var field = (string)filter[0];
                        var value = filter[2]?.ToString();
                        // Only "=" is told apart: any other operator acts as not-equal, and all
                        // values compare as text, unlike Frappe, which handles operators such as
                        // like, in and >.
                        var equal = (string)filter[1] == "=";
                        list = list.Where(doc => (doc[field]?.ToString() == value) == equal);
                    }
                    if (order_by != null)
                    {
                        var order = order_by.Trim().Split(' ');
                        list = order.Last() == "desc"
                            ? list.OrderByDescending(doc => doc[order[0]]?.ToString(), StringComparer.Ordinal)
                            : list.OrderBy(doc => doc[order[0]]?.ToString(), StringComparer.Ordinal);
                    }
                    return Results.Json(new { data = new JsonArray(list.Select(doc => doc.DeepClone()).ToArray()) });
                }
            });

            app.MapPut("/api/resource/{doctype}/{name}", async (string doctype, string name, HttpRequest request) =>
            {
                var user = SessionUser(request);
                if (user == null)
                    return Denied();
                var changes = (await JsonNode.ParseAsync(request.Body)).AsObject();
                lock (data)
                {
                    var doc = doctype == "User"
                        ? users.FirstOrDefault(u => (string)u["name"] == name && name == user)
                        : documents[doctype]?.AsArray().Select(d => d.AsObject()).FirstOrDefault(d => (string)d["name"] == name && (string)d["owner"] == user);
                    if (doc == null)
                        return Results.Json(new { exc_type = "DoesNotExistError" }, statusCode: 404);
                    if (changes["new_password"] is JsonNode newPassword)
                    {
                        var password = (string)newPassword;
                        if (!password.Any(char.IsLetter) || !password.Any(char.IsDigit) || password.All(char.IsLetterOrDigit))
                            return Results.Json(new { exc_type = "ValidationError", message = "The password needs letters, digits and symbols" }, statusCode: 417);
                        changes.Remove("new_password");
                        doc["password"] = password;
                    }
                    foreach (var change in changes.ToList())
                        doc[change.Key] = change.Value?.DeepClone();
                    var answer = doc.DeepClone().AsObject();
                    answer.Remove("password");
                    return Results.Json(new { data = answer });
                }
            });

            app.MapPost("/api/resource/{doctype}", async (string doctype, HttpRequest request) =>
            {
                var user = SessionUser(request);
                if (user == null)
                    return Denied();
                var doc = (await JsonNode.ParseAsync(request.Body)).AsObject();
                lock (data)
                {
                    var list = documents[doctype]?.AsArray();
                    if (list == null)
                        documents[doctype] = list = new JsonArray();
                    // New names count up from the largest numeric name: for names "1", "7" and
                    // "abc", the next is "8". Frappe names a document by its doctype's naming rule
                    // instead.
                    var next = list.Select(d => int.TryParse((string)d["name"], out var number) ? number : 0).DefaultIfEmpty().Max() + 1;
                    doc["name"] = next.ToString();
                    doc["owner"] = user;
                    doc["creation"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffffff");
                    doc["docstatus"] = 0;
                    list.Add(doc);
                    return Results.Json(new { data = doc.DeepClone() });
                }
            });

            return app;
        }
    }
}
