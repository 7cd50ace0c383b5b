/*
 * Holds shared string constants: a status text and three XML root element names.
 */
namespace WGCommon
{
    public class Consts
    {
        public const string BadRequest = "Bad Request";
        public const string ListinoXmlRoot = "Listino";
        public const string ErogazioniXmlRoot = "Erogazioni";
        public const string EventiErogazioneXmlRoot = "EventiErogazione";
    }
}
