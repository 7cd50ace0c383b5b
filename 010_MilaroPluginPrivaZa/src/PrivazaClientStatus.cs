/*
 * Reports PrivaZa readiness by configuring a client from the three configuration objects and
 * asking it for status on each call. GetStatus is the single source: WaitStatus turns its result
 * into Ok or Ko, and IsReady reduces it to the PrivazaIsReady flag, false on any error.
 */
using Milaro.PrivaZa.ConfigurationModels;
using Milaro.PrivaZa.Models;
using Milaro.PrivaZa.Services;
using LanguageExt;

namespace Milaro.Plugin.PrivaZa;

/// <summary>
///     Wait for Privaza server to be ready by contacting it and checking connection status.
/// </summary>
public class PrivazaClientStatus : IPrivazaServerWaitStrategy
{
    private readonly PrivaZaConfiguration _config;
    private readonly PrinterModelConfigs _printerModelConfigs;
    private readonly VatDepartments _vatDepartments;

    public PrivazaClientStatus(PrivaZaConfiguration config, PrinterModelConfigs printerModelConfigs, VatDepartments vatDepartments)
    {
        _config = config;
        _printerModelConfigs = printerModelConfigs;
        _vatDepartments = vatDepartments;
    }
    
    /// <summary>
    /// For WaitStrategy interface.
    /// </summary>
    public bool Wait()
    {
        // True means keep waiting, whether the status call failed or the server answered but is
        // not yet ready.
        return !IsReady();
    }
    
    public WaitStatus WaitStatus()
    {
        Either<PrivazaError, IPrivazaStatus> privazaStatus = GetStatus();

        Either<PrivazaError, WaitStatus> waitStatus =
            privazaStatus.Map(Milaro.Plugin.PrivaZa.WaitStatus.Ok);

        return waitStatus
            .IfLeft(Milaro.Plugin.PrivaZa.WaitStatus.Ko);
    }

    public bool IsReady()
    {
        Either<PrivazaError, IPrivazaStatus> either = GetStatus();
        return either.Map(status => status.PrivazaIsReady)
            .IfLeft(false);
    }

    /// <summary>
    /// A fresh client is configured per call, so a configuration failure and a status failure both
    /// surface as a left PrivazaError.
    /// </summary>
    public Either<PrivazaError, IPrivazaStatus> GetStatus()
    {
        Either<PrivazaError, IERegClient> client =
            PrivaZaClient.Configure(_config, _printerModelConfigs, _vatDepartments);
        return client.Bind(c => c.GetStatus());
    }
}
