// The ERP server's data: users and their sessions, the profile's menu actions, master tables and
// documents, all held in memory and seeded from seed.json.
using System.Text.Json.Nodes;

namespace ErpServer;

public class Session
{
    public string Token, SessionKey, Awselb, ProfileManagerKey;
    public JsonObject User;
}

public class Store
{
    public readonly JsonArray Users, ProfileActions;
    public readonly JsonObject Masters, Seed;
    public readonly Dictionary<string, Session> Sessions = new();

    public Store(JsonObject seed)
    {
        Seed = seed;
        Users = seed["users"].AsArray();
        ProfileActions = seed["profileActions"].AsArray();
        Masters = seed["masters"]?.AsObject() ?? new JsonObject();
    }

    public JsonObject FindUser(string username) =>
        Users.Select(u => u.AsObject()).FirstOrDefault(u => string.Equals((string)u["Username"], username?.Trim(), StringComparison.OrdinalIgnoreCase));

    public Session Open(JsonObject user)
    {
        // ForceLogin: the user's earlier sessions end.
        foreach (var old in Sessions.Values.Where(s => s.User == user).ToList()) Sessions.Remove(old.Token);
        var session = new Session
        {
            Token = Guid.NewGuid().ToString("N"),
            SessionKey = Guid.NewGuid().ToString(),
            Awselb = Guid.NewGuid().ToString("N")[..12].ToUpperInvariant(),
            ProfileManagerKey = Guid.NewGuid().ToString(),
            User = user,
        };
        Sessions[session.Token] = session;
        return session;
    }

    public Session Find(string token) => token != null && Sessions.TryGetValue(token.Trim(), out var session) ? session : null;
}
