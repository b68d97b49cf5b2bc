// Stands in for the app's server, which can't be had: an ASP.NET Core minimal API on 127.0.0.1 that answers the
// routes the app calls with { "Data": ..., "Message": ... } from what clients sent, keeping its data in a SQLite
// file. It never grants the paid network version.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SQLite;

namespace Server
{
    /// <summary>The server stand-in's program: reads its port and data file, then serves the account, sync and sharing routes.</summary>
    public static class Program
    {
        /// <summary>Options: --port N (default: appsettings.json's Port), --data FILE (default: server.db3 beside the program).</summary>
        public static void Main(string[] _args)
        {
            IConfiguration settings = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json").AddCommandLine(_args).Build();
            string url = "http://127.0.0.1:" + settings["Port"];
            var db = new SQLiteConnection(Path.GetFullPath(settings["Data"] ?? Path.Combine(AppContext.BaseDirectory, "server.db3")));
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(url);
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            WebApplication app = builder.Build();
            AccountRoutes.Map(app, db);
            SyncRoutes.Map(app, db);
            ShareRoutes.Map(app, db);
            app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("listening on " + url));
            app.Run();
        }
    }

    /// <summary>What every route answers: { "Data": ..., "Message": ... }; a refusal carries a 4xx status.</summary>
    public static class Answer
    {
        public static IResult Ok(object _data, string _message = null)
        {
            return Results.Json(new { Data = _data, Message = _message });
        }

        public static IResult Refuse(int _status, string _message)
        {
            return Results.Json(new { Data = (object)null, Message = _message }, statusCode: _status);
        }
    }
}
