// Stand-in for the PrivaZa server (see PrintServer.cs): PrivaZaServer [port], default 8832.
using PrivaZaServerStandIn;

int port = args.Length > 0 ? int.Parse(args[0]) : 8832;
using var server = new PrintServer(port, Console.Out);
Console.WriteLine($"PrivaZa server stand-in on http://127.0.0.1:{port}/");
Thread.Sleep(Timeout.Infinite);
