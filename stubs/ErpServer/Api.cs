// The ERP web API's endpoints: sign-in, sign-out, password change and the profile's menu.
using System.Text.Json.Nodes;

namespace ErpServer;

public class Api
{
    readonly Store store;
    readonly Documents documents;

    public Api(Store store)
    {
        this.store = store;
        documents = new Documents(store, store.Seed["documents"]?.AsArray());
    }

    public IEnumerable<(string, Func<JsonObject, HttpContext, JsonObject>)> Routes => new (string, Func<JsonObject, HttpContext, JsonObject>)[]
    {
        ("Authenticate/Login", Login),
        ("Authenticate/Logoff", Logoff),
        ("Authenticate/ChangePassword", ChangePassword),
        ("Dms/LoadProfile", Signed(LoadProfile)),
        ("Dms/Query", Signed(documents.Query)),
        ("Dms/Create", Signed((body, session) => documents.Open(body, session, true))),
        ("Dms/Update", Signed((body, session) => documents.Open(body, session, false))),
        ("Dms/apply", Signed(documents.Apply)),
    };

    /// <summary>
    /// A handler that needs a live session whose password need not be changed first; a refused
    /// session gets the error in the reply.
    /// </summary>
    Func<JsonObject, HttpContext, JsonObject> Signed(Func<JsonObject, Session, JsonObject> handler) => (body, context) =>
    {
        var session = store.Find(Text(body, "AuthenticationToken"));
        var error = session == null ? Expired : (bool?)session.User["MustChangePassword"] == true ? ChangeFirst : null;
        if (error == null) return handler(body, session);
        var refused = Failure(error);
        refused["ActionResult"] = new JsonObject { ["ActionSuccessful"] = false, ["ActionMessage"] = error };
        return refused;
    };

    /// <summary>A request field of any JSON type as text; names match without regard to case.</summary>
    public static string Text(JsonObject body, string name)
    {
        var node = body.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
        return node is JsonValue value ? value.ToString() : null;
    }

    public static JsonObject Failure(string message, string title = null) => new()
    {
        ["IsRequestSuccessful"] = false, ["LastErrorTitle"] = title, ["LastErrorMessage"] = message, ["ErrorCode"] = 0,
    };

    const string Expired = "Your session has expired. Please sign in again.";
    const string ChangeFirst = "The password must be changed first.";

    JsonObject Login(JsonObject body, HttpContext context)
    {
        var user = store.FindUser(Text(body, "Username"));
        if (user == null || (string)user["Password"] != Text(body, "Password"))
        {
            var refused = Failure("Invalid user name or password.", "Login failed");
            refused["IsLogInSuccessful"] = false;
            return refused;
        }
        var session = store.Open(user);
        foreach (var (name, value) in new[] { ("AuthenticationToken", session.Token), ("SessionKey", session.SessionKey), ("AWSELB", session.Awselb) })
            context.Response.Cookies.Append(name, value, new CookieOptions { Path = "/", HttpOnly = name == "AuthenticationToken" });
        bool mustChange = (bool?)user["MustChangePassword"] == true;
        return new JsonObject
        {
            ["IsLogInSuccessful"] = true,
            ["IsRequestSuccessful"] = !mustChange,
            ["IsChangePasswordSuccessful"] = false,
            ["ID"] = (long)user["ID"],
            ["Name"] = (string)user["Name"],
            ["ProfileID"] = (long)user["ProfileID"],
            ["DefaultCompanyID"] = (long)user["DefaultCompanyID"],
            ["AuthenticationToken"] = session.Token,
            ["ProfileManagerKey"] = session.ProfileManagerKey,
            ["LastErrorTitle"] = mustChange ? "Change password" : null,
            ["LastErrorMessage"] = mustChange ? "Your password has expired. Please set a new password." : null,
            ["ErrorCode"] = 0,
        };
    }

    /// <summary>Ends the session; an unknown token is already signed out.</summary>
    JsonObject Logoff(JsonObject body, HttpContext context)
    {
        var session = store.Find(Text(body, "AuthenticationToken"));
        if (session != null) store.Sessions.Remove(session.Token);
        return new JsonObject { ["IsRequestSuccessful"] = true, ["ErrorCode"] = 0 };
    }

    JsonObject ChangePassword(JsonObject body, HttpContext context)
    {
        var session = store.Find(Text(body, "AuthenticationToken"));
        if (session == null) return Failure(Expired);
        var user = session.User;
        var reply = new JsonObject { ["IsRequestSuccessful"] = true, ["IsLogInSuccessful"] = true, ["Name"] = (string)user["Name"], ["ErrorCode"] = 0 };
        var newPassword = Text(body, "NewPassword");
        string error = (string)user["Password"] != Text(body, "Password") ? "Old password is incorrect."
            : string.IsNullOrEmpty(newPassword) ? "Please enter New password"
            : newPassword == (string)user["Password"] ? "The new password must differ from the old one." : null;
        reply["IsChangePasswordSuccessful"] = error == null;
        if (error != null)
        {
            reply["LastErrorTitle"] = "Change password";
            reply["LastErrorMessage"] = error;
            return reply;
        }
        user["Password"] = newPassword;
        user["MustChangePassword"] = false;
        return reply;
    }

    JsonObject LoadProfile(JsonObject body, Session session)
    {
        var actions = new JsonArray(store.ProfileActions
            .Where(a => (long)a["ProfileID"] == (long)session.User["ProfileID"])
            .Select(a => (JsonNode)a.DeepClone()).ToArray());
        return new JsonObject { ["IsRequestSuccessful"] = true, ["Entity"] = new JsonObject { ["EntityActions"] = actions } };
    }
}
