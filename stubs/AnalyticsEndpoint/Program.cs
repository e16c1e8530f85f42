// Stand-in for the studio's analytics endpoint: listens on loopback only, prints each user-data
// record posted to it and answers 200. Point http_proxy at it to receive the game's uploads.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

WebApplication app = WebApplication.Create(args);
app.MapPost("/selretec/analytics_userdata.php", async (HttpRequest request) =>
{
    IFormCollection form = await request.ReadFormAsync();
    Console.WriteLine($"user data: UserID {form["UserID"]}, AppID {form["AppID"]}, AppVersion {form["AppVersion"]}");
    return Results.Ok();
});
app.Run(args.Length > 0 ? args[0] : "http://127.0.0.1:8080");
