/*
 * Holds the string names used by the TI plugin: the tiConnector function domain, connector
 * function names, service operation names and a default user id. All of them are const, so their
 * values are compiled into every assembly that uses them, and a change needs those assemblies
 * rebuilt.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector;
public static class TiConstants
{
	/// <summary>
	/// A string value, not a number.
	/// </summary>
	public const string DefaultUserId = "0";

	public const string FunctionDomain = "tiConnector";
	public const string StatusFunction = "getStatus";
	public const string AnnounceStatusFunction = "announceStatus";
	public const string RefreshStatusFunction = "refreshStatus";
	public const string TestConnectionFunction = "testConnection";
	public const string CardInsertedFunction = "cardInserted";
	public const string CardRemovedFunction = "cardRemoved";
	public const string VerifyPinFunction = "verifyPin";
	public const string TiDevicesInformationFunction = "tiDevicesInformation";
	public const string TiCardUnblockPinFunction = "unblockCardPin";
	public const string TiChangeCardPinFunction = "changeCardPin";
	public const string TestWorkstationMappingFunction = "testWorkstationMapping";

	/// <summary>
	/// These match the IEPrescriptionService operations by name.
	/// </summary>
	public const string AcceptErx = "acceptErx";
	public const string RejectErx = "rejectErx";
	public const string AbortErx = "abortErx";
	public const string CloseErx = "closeErx";
	public const string FetchTokens = "fetchTokens";
	public const string AcceptErxOrder = "acceptErxOrder";

	/// <summary>
	/// These match the IBillingService receipt and charge item operations.
	/// </summary>
	public const string Receipt = "receipt";
	public const string ChargeItemAdd = "chargeItemAdd";
	public const string ChargeItemEdit = "chargeItemEdit";
	public const string ChargeItemGet = "chargeItemGet";

	/// <summary>
	/// These match ICommunicationService, and their values carry a Ti prefix that the constant
	/// names leave out.
	/// </summary>
	public const string GetMessages = "getTiMessages";
	public const string GetUnreadMessages = "getUnreadTiMessages";
	public const string GetMessagesForDate = "getTiMessagesForDate";
	public const string SendMessage = "sendTiMessage";
	public const string DeleteMessage = "deleteTiMessage";

	/// <summary>
	/// DecryptMessage matches ICryptoService, and the other two match ITelematikService.
	/// </summary>
	public const string DecryptMessage = "decryptMessage";
	public const string GetTelematikId = "getTelematikId";
	public const string SetConfiguration = "setConfiguration";

	public const string ReadVsdFunction = "readVSD";

	/// <summary>
	/// Sign matches ISignService, while GetEml and SetEntitlement match IEpaService.
	/// </summary>
	public const string Sign = "sign";
	public const string GetEml = "eml";
	public const string SetEntitlement = "setEntitlement";

	/// <summary>
	/// This value is kept distinct from the value of SetConfiguration.
	/// </summary>
	public const string SetKimConfiguration = "setKimConfiguration";
}
