/*
 * Wraps the printer's result of a pick-up receipt for the route's answer.
 */
using Milaro.PrivaZa.Contracts;

namespace Milaro.Plugin.PrivaZa.Api.Dto;

public class PrintPickUpReceiptResponseDto
{
    public IPrintResult Result { get; set; }
}
