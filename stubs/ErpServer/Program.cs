// Working replacement for the ERP web API (WEBAPI/api/...) that the app talks to: users, sessions,
// the profile's menu, look-up tables and documents, all in memory, seeded from seed.json.
// Every reply is HTTP 200 with any error inside the JSON, as the app expects.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ErpServer;

public static class Server
{
    public static void Main(string[] args) => Build(args).Run();

    /// <summary>The server; <paramref name="seed"/>, when given, may change the seed data before it is loaded.</summary>
    public static WebApplication Build(string[] args, Action<JsonObject> seed = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.Logging.ClearProviders();
        var app = builder.Build();
        var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"))).AsObject();
        seed?.Invoke(data);
        var store = new Store(data);
        var api = new Api(store);
        foreach (var (route, handler) in api.Routes)
            app.MapPost("/WEBAPI/api/" + route, async (HttpContext context) =>
            {
                JsonObject body;
                try { body = (await JsonNode.ParseAsync(context.Request.Body))?.AsObject() ?? new JsonObject(); }
                catch (JsonException) { return Results.BadRequest(); }
                JsonObject reply;
                try { lock (store) reply = handler(body, context); }
                catch (Exception ex) { reply = Api.Failure(ex.Message); }
                return Results.Text(reply.ToJsonString(), "application/json");
            });
        return app;
    }
}
