// Runs the TI services stand-in until stopped (Ctrl+C).
await TiServices.TiServicesServer.Create(args).RunAsync();
