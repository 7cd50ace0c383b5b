// Starts the price-list stand-in (Marno and Goodmen): dotnet run --project stubs/Listino -- <data.xml> [port, default 8083]
using Stubs;

using var server = new ListinoServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8083);
Console.WriteLine($"Listino stand-in on {server.Url} with {args[0]}");
Thread.Sleep(Timeout.Infinite);
