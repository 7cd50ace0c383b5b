namespace Milaro.PrivaZa.ConfigurationModels;

/// <summary>
/// Section PrinterModelConfigs of config/printer-model-config.json: the fiscal printers requests
/// name, each with its model, the device the PrivaZa server drives (its POS service object).
/// </summary>
public class PrinterModelConfigs
{
    public List<PrinterModelConfig> Printers { get; set; } = new();
}

public class PrinterModelConfig
{
    public string PrinterName { get; set; }
    public string Model { get; set; }
}
