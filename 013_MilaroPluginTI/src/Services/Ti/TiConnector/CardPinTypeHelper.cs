/*
 * Maps a card type to the PIN type names it supports through a fixed table: SMCB has one, EGK has
 * one and HBA has two.
 */
using System.Collections.Generic;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector;

// pinType = "PIN.SMC", "PIN.CH" or "PIN.QES"
public static class CardPinTypeHelper
{
    public const string PIN_TYPE_SMC = "PIN.SMC";
    public const string PIN_TYPE_CH = "PIN.CH";
    public const string PIN_TYPE_QES = "PIN.QES";

    private static readonly Dictionary<CardTypeEnum, List<string>> CardTypeToPinType = new()
    {
        { CardTypeEnum.SMCB, new List<string>{PIN_TYPE_SMC} },
        { CardTypeEnum.EGK, new List<string>{PIN_TYPE_CH} },
        { CardTypeEnum.HBA, new List<string>{PIN_TYPE_CH, PIN_TYPE_QES} }
        // SMC-KT has no PIN
    };

    public static List<string> GetPinTypes(CardTypeEnum cardType)
    {
        // Card types missing from the table return null rather than an empty list, and the list
        // returned is the shared table entry itself.
        return CardTypeToPinType.TryGetValue(cardType, out var pinTypes) ? pinTypes : null;
    }
}
