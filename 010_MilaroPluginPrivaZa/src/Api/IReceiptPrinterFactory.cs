/*
 * Builds the PrivaZa client from the three configuration sections. Each Create call configures a
 * new client and returns Left when ServerUrl is not an absolute address.
 */
using LanguageExt;
using Milaro.PrivaZa.ConfigurationModels;
using Milaro.PrivaZa.Models;
using Milaro.PrivaZa.Services;

namespace Milaro.Plugin.PrivaZa.Api;

/// <summary>Gives the client of the PrivaZa server a print goes through.</summary>
public interface IReceiptPrinterFactory
{
    Either<PrivazaError, IERegClient> Create();
}

public class PrivaZaReceiptPrinterFactory : IReceiptPrinterFactory
{
    private readonly PrivaZaConfiguration _configuration;
    private readonly PrinterModelConfigs _printerModelConfigs;
    private readonly VatDepartments _vatDepartments;

    public PrivaZaReceiptPrinterFactory(PrivaZaConfiguration configuration, PrinterModelConfigs printerModelConfigs,
        VatDepartments vatDepartments)
    {
        _configuration = configuration;
        _printerModelConfigs = printerModelConfigs;
        _vatDepartments = vatDepartments;
    }

    /// <summary>
    /// Nothing is sent here: an unreachable server shows only when a print or status call runs.
    /// </summary>
    public Either<PrivazaError, IERegClient> Create() =>
        PrivaZaClient.Configure(_configuration, _printerModelConfigs, _vatDepartments);
}
