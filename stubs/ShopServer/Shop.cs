// Stand-in for the shop server: an in-memory store of projects, carts and marker orders, answering
// at the paths and in the shapes that the scripts read. Settings (command line or environment):
// Rate (EUR rate, default 4.3), Version (app version, default 1.0), Pricing (pricing file), Seed
// (projects to start with).
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace ShopServer;

public class Project
{
    public int id, customer, favourite, recommended;
    public string type = "", title = "", json = "{}", description = "", titlePL = "", titleEN = "";
    public byte[] img;
}

public static class Shop
{
    static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { PropertyNamingPolicy = null };
    static IResult J(object value) => Results.Json(value, Plain);

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        var app = builder.Build();
        IConfiguration cfg = app.Configuration;
        var projects = new List<Project>();
        var cart = new List<(int user, int project, double price, int shipping)>();
        var orders = new List<string>();
        int next = 1;
        object gate = new object();

        if (cfg["Seed"] is string seed)
            foreach (JsonNode p in JsonNode.Parse(File.ReadAllText(seed)).AsArray())
                projects.Add(new Project
                {
                    id = next++, customer = (int)p["customer"], type = (string)p["type"], title = (string)p["title"],
                    json = p["json"].ToJsonString(), favourite = (int?)p["favourite"] ?? 0, recommended = (int?)p["recommended"] ?? 0,
                    titlePL = (string)p["titlePL"] ?? "", titleEN = (string)p["titleEN"] ?? "",
                    img = p["img"] is JsonNode img ? Convert.FromBase64String((string)img) : null,
                });

        string Img(HttpRequest r, Project p) => p.img == null ? "" : $"{r.Scheme}://{r.Host}/img/{p.id}.jpg";
        int Int(string s) => int.TryParse(s, out int v) ? v : -1;
        Project Find(string id) { lock (gate) return projects.FirstOrDefault(p => p.id == Int(id)); }

        app.MapPost("/api/getCurrency.json", (HttpRequest r) =>
            J(new { response = new { value = double.Parse(cfg["Rate"] ?? "4.3", System.Globalization.CultureInfo.InvariantCulture) } }));

        app.MapGet("/api/getAppVersion.json", (string platform) => J(new { response = new { version = cfg["Version"] ?? "1.0" } }));

        app.MapPost("/api/orderMarker.json", async (HttpRequest r) =>
        {
            string email = (await r.ReadFormAsync())["email"];
            if (!Regex.IsMatch(email ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                return J(new { errors = new { email = "The email address is not valid" } });
            lock (gate) orders.Add(email);
            return J(new { response = new { email, order = orders.Count } });
        });

        app.MapPost("/api/getRecommendedProjects.json", (HttpRequest r, string type) =>
        {
            lock (gate)
                return J(projects.Where(p => p.recommended == 1 && p.type == type)
                    .Select(p => new { projectId = p.id.ToString(), photo = Img(r, p), p.titlePL, p.titleEN }).ToList());
        });

        app.MapGet("/projects/getCustomerProjects.json", (HttpRequest r, int id, int? favourite) =>
        {
            lock (gate)
                return J(new
                {
                    Projects = projects.Where(p => p.customer == id && (favourite == null || p.favourite == favourite))
                        .Select(p => new { id = p.id.ToString(), p.type, p.title, img = Img(r, p) }).ToList()
                });
        });

        app.MapPost("/projects/addProject2.json", async (HttpRequest r) =>
        {
            var f = await r.ReadFormAsync();
            var p = new Project
            {
                customer = Int(f["id"]), json = f["json"], title = f["title"], type = f["type"], favourite = Int(f["favourite"]),
                description = f["description"], img = string.IsNullOrEmpty(f["img"]) ? null : Convert.FromBase64String(f["img"]),
            };
            lock (gate) { p.id = next++; projects.Add(p); }
            return J(new { id = p.id.ToString() });
        });

        app.MapGet("/projects/removeProject.json", (string id) =>
        {
            lock (gate) projects.RemoveAll(p => p.id == Int(id));
            return J(new { response = "removed" });
        });

        app.MapGet("/projects/getProject.json", (string id) =>
            Find(id) is Project p ? Results.Text(p.json, "application/json") : Results.NotFound());

        app.MapGet("/img/{id}.jpg", (string id) =>
            Find(id) is Project p && p.img != null ? Results.Bytes(p.img, "image/jpeg") : Results.NotFound());

        app.MapGet("/cart/add.json", (int userId, int projectId, double price, int shipping) =>
        {
            lock (gate) cart.Add((userId, projectId, price, shipping));
            return J(new { response = "added" });
        });

        app.MapGet("/cart/get.json", (HttpRequest r, int userId) =>
        {
            lock (gate)
                return J(cart.Where(c => c.user == userId).Select(c =>
                {
                    Project p = projects.FirstOrDefault(x => x.id == c.project);
                    return new { projectId = c.project.ToString(), type = p?.type ?? "", c.price, c.shipping, img = p == null ? "" : Img(r, p) };
                }).ToList());
        });

        app.MapGet("/cart/remove.json", (int projectId) =>
        {
            lock (gate) cart.RemoveAll(c => c.project == projectId);
            return J(new { response = "removed" });
        });

        app.MapGet("/panel/products/get.json", () => Results.Text(File.ReadAllText(cfg["Pricing"]), "application/json"));

        return app;
    }
}
