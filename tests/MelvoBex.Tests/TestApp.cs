using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelvoBex.Tests;

/// <summary>
/// A fresh ErpServer on a free loopback port, and the app started on the Device pointed at it.
/// </summary>
public sealed class TestApp : IDisposable
{
    readonly WebApplication server;
    readonly Device.Phone phone = new();
    public string Screen { get; private set; }
    public string Url { get; }

    public TestApp(Action<System.Text.Json.Nodes.JsonObject> seed = null)
    {
        server = ErpServer.Server.Build(new[] { "--urls", "http://127.0.0.1:0" }, seed);
        server.StartAsync().GetAwaiter().GetResult();
        Url = server.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First() + "/WEBAPI/api/";
        CommonMethods.AppSetting.apiURL = Url;
        Screen = phone.Start();
    }

    /// <summary>Runs each command in turn; returns the screen after the last.</summary>
    public string Run(params string[] commands)
    {
        foreach (var command in commands) Screen = phone.Run(command);
        Assert.DoesNotContain("crash:", Screen);
        return Screen;
    }

    public string SignIn(string name, string password) =>
        Run("type editTextEmail " + name, "type editTextPassword " + password, "tap btnConnect");

    /// <summary>Signs in as the seeded user and opens the home menu's entry with this label.</summary>
    public string OpenMenu(string label)
    {
        if (!Screen.Contains("== HomeActivity ==")) SignIn("ravi", "ravi@123");
        var row = Screen.Split('\n').SkipWhile(l => !l.Contains("navList")).Skip(1).Last(l => l.EndsWith("] " + label));
        return Run("row navList " + row.Trim().Split(']')[0].TrimStart('['));
    }

    /// <summary>The rows of a list on the screen, as printed.</summary>
    public List<string> Rows(string listId) => Screen.Split('\n').SkipWhile(l => !l.Trim().StartsWith(listId + " ")).Skip(1)
        .TakeWhile(l => l.TrimStart().StartsWith("[")).Select(l => l.Trim()).ToList();

    /// <summary>Takes the server away, as when the phone can no longer reach it.</summary>
    public void StopServer() => server.StopAsync().GetAwaiter().GetResult();

    public void Dispose() => server.DisposeAsync().AsTask().GetAwaiter().GetResult();
}
