/*
 * XML data class that holds only a movement id.
 */
namespace WGCommon.Interfaces
{
    public class MovimentoSenzaScontrino
    {   
        public int IdMovimento { get; set; }
    }
}
