// Starts the GOpenCare stand-in: dotnet run --project stubs/GOpenCare -- <data.xml> [port, default 8082]
using Stubs;

using var server = new GOpenCareServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8082);
Console.WriteLine($"GOpenCare stand-in on {server.Url} with {args[0]}");
Thread.Sleep(Timeout.Infinite);
