/*
 * xUnit creates one TestApp and passes it to every class tagged [Collection("app")], so those
 * tests share one database, file folder and mail queue. The constructor first starts an SMTP
 * server on a free loopback port, then points the web factory's mail settings at it. Mail the
 * server receives goes into an unbounded channel, and TakeMail drains it one message at a time.
 * Login, Client and ClientFor hand out HTTP clients without or with a bearer token. Db runs a
 * seeding action in its own scope and then saves.
 */
using System.Buffers;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Channels;
using DAL;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using MimeKit;
using SmtpServer;
using SmtpServer.Protocol;
using SmtpServer.Storage;
using Web.Interfaces;

namespace Web.Tests;

[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<TestApp>
{
}

/// <summary>
/// The program as Program.cs joins it, on a temporary SQLite file and file folder, sending mail to an in-process SMTP server.
/// </summary>
public class TestApp : IDisposable
{
    public const string AdminEmail = "admin@flats.example";
    public const string AdminPassword = "Admin123!";
    public readonly WebApplicationFactory<Program> Factory;
    /// <summary>
    /// A new temporary folder holds the SQLite file and the stored files; Dispose deletes it with
    /// everything inside.
    /// </summary>
    public readonly string Folder = Directory.CreateTempSubdirectory("flats-tests").FullName;
    private readonly Channel<MimeMessage> _mails = Channel.CreateUnbounded<MimeMessage>();
    private readonly CancellationTokenSource _smtpStop = new();

    public TestApp()
    {
        // Port 0 lets the operating system pick a free port. The listener is stopped straight away
        // so the SMTP server can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var smtpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var options = new SmtpServerOptionsBuilder().ServerName("localhost")
            .Endpoint(e => e.Endpoint(new IPEndPoint(IPAddress.Loopback, smtpPort))).Build();
        var services = new SmtpServer.ComponentModel.ServiceProvider();
        services.Add(new MailStore(_mails.Writer));
        // The server is started without awaiting and runs until _smtpStop is cancelled in Dispose.
        _ = new SmtpServer.SmtpServer(options, services).StartAsync(_smtpStop.Token);

        // These settings take the place of the program's configured database, file storage path
        // and mail port for this test host.
        Factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b
            .UseSetting("ConnectionStrings:DefaultConnection", $"Data Source={Folder}/test.db")
            .UseSetting("AppSettings:FileStoragePath", $"{Folder}/files")
            .UseSetting("EmailSetting:Port", smtpPort.ToString()));
    }

    /// <summary>The next mail received; the program has handed it over by the time its answer comes.</summary>
    public MimeMessage? TakeMail() => _mails.Reader.TryRead(out var mail) ? mail : null;

    public async Task<HttpResponseMessage> Login(string email, string password) =>
        await Factory.CreateClient().PostAsJsonAsync("api/Guest/LoginEmail", new { email, password });

    public async Task<HttpClient> Client(string email = AdminEmail, string password = AdminPassword)
    {
        // GetProperty throws if the login answer has no accessToken, so a failed login fails the
        // calling test here. Without arguments, the client logs in as the admin.
        var tokens = await (await Login(email, password)).Content.ReadFromJsonAsync<JsonElement>();
        return WithToken(tokens.GetProperty("accessToken").GetString()!);
    }

    /// <summary>A client holding the program's own token for a user of that role.</summary>
    public HttpClient ClientFor(int userId, Role role)
    {
        // The token service is resolved from a scope so it can be obtained whatever its registered
        // lifetime.
        using var scope = Factory.Services.CreateScope();
        return WithToken(scope.ServiceProvider.GetRequiredService<ITokenService>().GenerateAccessToken(userId, role));
    }

    private HttpClient WithToken(string token)
    {
        var client = Factory.CreateClient();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return client;
    }

    public void Db(Action<AppDbContext> action)
    {
        // Each call uses a new context and saves once. Entities added there receive their database
        // ids, which the tests read afterwards.
        using var scope = Factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<AppDbContext>();
        action(context);
        context.SaveChanges();
    }

    public void Dispose()
    {
        // The factory is disposed before the folder is deleted, so the program stops using its
        // database and files first.
        Factory.Dispose();
        _smtpStop.Cancel();
        Directory.Delete(Folder, true);
    }

    private class MailStore(ChannelWriter<MimeMessage> mails) : MessageStore
    {
        public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction,
            ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
        {
            // Each message is parsed from its raw bytes. The channel is unbounded and never
            // completed, so the write is not dropped, and the SMTP client is always answered Ok.
            mails.TryWrite(MimeMessage.Load(new MemoryStream(buffer.ToArray())));
            return Task.FromResult(SmtpResponse.Ok);
        }
    }
}
