/*
 * Read-only contract for one movement row. It holds the product codes and description, an int
 * quantity, a double amount, float VAT and receipt values, and an int type.
 */
namespace WGCommon.Interfaces
{
    public interface IRigaMovimento
    {
        string Minsan { get; }
        string CodiceNomenclatore { get; }
        string DescrizioneNomenclatore { get; }
        int Quantita { get; }
        double Importo { get; }
        float AliquotaIva { get; }
        float Scontrino { get; }
        int Type { get; }
    }
}
