/*
 * Wraps the printer's result of a storno receipt for the route's answer.
 */
using Milaro.PrivaZa.Contracts;

namespace Milaro.Plugin.PrivaZa.Api.Dto;

public class PrintStornoReceiptResponseDto
{
    public IPrintResult Result { get; set; }
}
