/*
 * Starts a local PrivaZa server process when a status probe finds none answering, and stops a
 * given server by killing its process. StartPrivaZaServer always builds a PrivaZaServer from the
 * plugin folder and configuration. It returns that server unstarted when a server is already up,
 * or after calling StartServer otherwise.
 */
using Milaro.PrivaZa.ConfigurationModels;
using Milaro.PrivaZa.Models;
using Milaro.Plugin.PrivaZa.Common;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.PrivaZa.Services;

public class PrivaZaServerService
{
    private readonly ILogger<PrivaZaServerService> _logger;

    private readonly PrivaZaConfiguration _configuration;
    private readonly PrinterModelConfigs _printerModelConfigs;
    private readonly VatDepartments _vatDepartments;
    
    public PrivaZaServerService(ILogger<PrivaZaServerService> logger, PrivaZaConfiguration configuration, PrinterModelConfigs printerModelConfigs, VatDepartments vatDepartments)
    {
        _logger = logger;
        _configuration = configuration;
        _printerModelConfigs = printerModelConfigs;
        _vatDepartments = vatDepartments;
    }
    
    /// Start Privaza server.
    /// <param name="output">For capturing PrivaZa server output.  Null means default to Console.Out, but can be redirected.</param>
    /// <returns>
    /// PrivaZaServer for the Privaza executable process
    /// </returns>
    public PrivaZaServer StartPrivaZaServer(TextWriter output = null)
    {
        _logger.LogInformation("Evaluating if PrivaZa needs to be started");
        
        var clientStatus = new PrivazaClientStatus(_configuration, _printerModelConfigs, _vatDepartments);
        // Built before the probe so that both branches return a PrivaZaServer, rooted at this
        // plugin's own folder.
        PrivaZaServer privaZaServer = PrivaZaServer.WithPrivazaClientWaitStrategy(AssemblyExtensions.GetAssemblyPath(),
            _configuration, _printerModelConfigs, _vatDepartments, _logger);

        WaitStatus serverStatus = clientStatus.WaitStatus();
        _logger.LogInformation($"PrivaZa server status is: {serverStatus}");
        // IsUp is true whenever the status call succeeded, even if PrivaZa reports itself not
        // ready, so a reachable but unready server is not started a second time.
        if (serverStatus.IsUp)
        {
            _logger.LogInformation("PrivaZa server is already running on port 832");
            return privaZaServer;
        }
        
        _logger.LogInformation("PrivaZa should start. Let's start it");
        
        privaZaServer.StartServer(output);
        _logger.LogInformation("Local PrivaZa server started listening on port 832 (if default is not changed in Privaza xml config... this is hard-coded)");
        return privaZaServer;
    }

    public void StopPrivaZaServer(PrivaZaServer privaZaServer)
    {
        // Skips null and exited processes, so Kill is only called on a process that is still
        // running.
        if (privaZaServer != null && !privaZaServer.PrivazaProcess.HasExited)
        {
            privaZaServer.PrivazaProcess.Kill();
        }
    }
}
