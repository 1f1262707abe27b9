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

    public TestApp()
    {
        server = ErpServer.Server.Build(new[] { "--urls", "http://127.0.0.1:0" });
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

    public void Dispose() => server.DisposeAsync().AsTask().GetAwaiter().GetResult();
}
