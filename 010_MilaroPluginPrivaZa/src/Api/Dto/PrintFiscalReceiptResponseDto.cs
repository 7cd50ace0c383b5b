/*
 * Wraps the printer's result of a fiscal receipt for the route's answer.
 */
using Milaro.PrivaZa.Contracts;

namespace Milaro.Plugin.PrivaZa.Api.Dto;

public class PrintFiscalReceiptResponseDto
{
    public IPrintResult Result { get; set; }
}
