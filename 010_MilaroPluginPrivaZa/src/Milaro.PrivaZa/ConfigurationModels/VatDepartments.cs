namespace Milaro.PrivaZa.ConfigurationModels;

/// <summary>
/// Section VatDepartments of config/vat-departments.json: the printer's department for each VAT
/// rate (percent) a receipt line carries.
/// </summary>
public class VatDepartments
{
    public List<VatDepartment> Departments { get; set; } = new();
}

public class VatDepartment
{
    public decimal Vat { get; set; }
    public int Department { get; set; }
}
