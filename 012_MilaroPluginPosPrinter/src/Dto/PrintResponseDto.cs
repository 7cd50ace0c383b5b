/*
 * Reply to a print request, holding the submitted job's numeric identifier.
 */
namespace Milaro.Plugin.PosPrinter.Dto
{
    public class PrintResponseDto
    {
        public int JobId { get; set; }
    }
}
