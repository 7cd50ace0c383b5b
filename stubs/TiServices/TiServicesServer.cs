// Stand-in for the TI services the adapter talks to (see Connector, IdentityProvider,
// EPrescriptionService, PatientRecord, KimMail), served by one small HTTP server on 127.0.0.1.
// Settings (command line --TiServices:X=..., or TiServices__X): DataDir (cards and keys, default "tiservices-data"), Port
// (default 8090), ProductVersion (the connector's firmware version, default 5.1.0), IdpRole (role
// OID of the identity provider's certificate, default 1.2.276.0.76.4.260), TokenLifetimeSeconds
// (default 300).
using System.Xml.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Solralin;

namespace TiServices;

public static class TiServicesServer
{
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateSlimBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var settings = builder.Configuration.GetSection("TiServices");
        var port = settings.GetValue("Port", 8090);
        var baseUrl = $"http://127.0.0.1:{port}";
        builder.WebHost.UseUrls(baseUrl);
        var store = new CardStore(Path.GetFullPath(settings["DataDir"] ?? "tiservices-data"));
        store.EnsureCreated(settings["IdpRole"] ?? "1.2.276.0.76.4.260");
        var connector = new Connector(store, baseUrl, settings["ProductVersion"] ?? "5.1.0");
        var idp = new IdentityProvider(store, baseUrl, settings.GetValue("TokenLifetimeSeconds", 300));
        PluginServices.Configure(builder, settings, store, connector, baseUrl);
        KimMail.Configure(builder, settings, connector.DataDir);

        var app = builder.Build();
        app.MapGet("/connector/connector.sds", () =>
        {
            var stream = new MemoryStream();
            new XmlSerializer(typeof(ConnectorServices)).Serialize(stream, connector.ServiceDirectory());
            return Results.Bytes(stream.ToArray(), "application/xml");
        });
        app.MapPost("/connector/{service}", connector.Handle);
        app.MapGet("/idp/.well-known/openid-configuration", idp.Discovery);
        app.MapGet("/idp/idpEnc/jwk.json", idp.EncryptionKey);
        app.MapGet("/idp/idpSig/jwk.json", idp.SigningKey);
        app.MapGet("/idp/auth", idp.Challenge);
        app.MapPost("/idp/auth", idp.Authorize);
        app.MapPost("/idp/token", idp.Token);
        EPrescriptionService.Map(app, store);
        PluginServices.Map(app, store, connector, baseUrl);
        PatientRecord.Map(app, store, settings, connector.DataDir);
        return app;
    }
}
