/*
 * Wraps the printer's result of a non-fiscal document for the route's answer.
 */
using Milaro.PrivaZa.Contracts;

namespace Milaro.Plugin.PrivaZa.Api.Dto;

public class PrintNonFiscalReceiptResponseDto
{
    public IPrintResult Result { get; set; }
}
