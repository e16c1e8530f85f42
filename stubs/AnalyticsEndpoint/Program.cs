// Stand-in for the studio's analytics endpoint: listens on loopback only, prints each user-data
// record posted to it and answers 200. The game posts over HTTPS, so point https_proxy at it: it
// answers the proxy's CONNECT itself and serves TLS with a certificate for the endpoint's host,
// written as PEM for the run to trust through SSL_CERT_FILE.
using System;
using System.Buffers;
using System.IO;
using System.IO.Pipelines;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

const string host = "selretec.example";
var certificateRequest = new CertificateRequest("CN=" + host, RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
var names = new SubjectAlternativeNameBuilder();
names.AddDnsName(host);
certificateRequest.CertificateExtensions.Add(names.Build());
X509Certificate2 certificate = certificateRequest.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
string certificateFile = Path.Combine(Path.GetTempPath(), host + ".pem");
File.WriteAllText(certificateFile, certificate.ExportCertificatePem());
Console.WriteLine("certificate for " + host + ": " + certificateFile);

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, 8080, listen =>
{
    // The proxy's CONNECT head is read and answered here; the TLS handshake follows on the same connection.
    listen.Use(next => async connection =>
    {
        PipeReader input = connection.Transport.Input;
        while (true)
        {
            ReadResult read = await input.ReadAsync();
            var reader = new SequenceReader<byte>(read.Buffer);
            if (reader.TryReadTo(out ReadOnlySequence<byte> _, "\r\n\r\n"u8))
            {
                input.AdvanceTo(reader.Position);
                break;
            }
            if (read.IsCompleted) return;
            input.AdvanceTo(read.Buffer.Start, read.Buffer.End);
        }
        await connection.Transport.Output.WriteAsync("HTTP/1.1 200 Connection established\r\n\r\n"u8.ToArray());
        await next(connection);
    });
    listen.UseHttps(certificate);
}));
WebApplication app = builder.Build();
app.MapPost("/selretec/analytics_userdata.php", async (HttpRequest request) =>
{
    IFormCollection form = await request.ReadFormAsync();
    Console.WriteLine($"user data: UserID {form["UserID"]}, AppID {form["AppID"]}, AppVersion {form["AppVersion"]}");
    return Results.Ok();
});
app.Run();
