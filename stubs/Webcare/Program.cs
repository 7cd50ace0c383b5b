// Starts the webcare stand-in: dotnet run --project stubs/Webcare -- <data.xml> [port, default 8081]
using Stubs;

using var server = new WebcareServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8081);
Console.WriteLine($"Webcare stand-in on {server.Url} with {args[0]}");
Thread.Sleep(Timeout.Infinite);
