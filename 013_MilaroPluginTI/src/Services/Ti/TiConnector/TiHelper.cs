/*
 * Collects stateless static helpers for the connector code. They cover string constants that name
 * success and error callbacks, and readers for boolean feature flags in IConfiguration. They also
 * reduce a URL to its scheme, host and non-default port, and gzip-compress strings and decompress
 * them again. No member keeps state, so each can be called anywhere and in any order.
 */
using System.IO.Compression;
using System.Text;
using Microsoft.Extensions.Configuration;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector;

public static class TiHelper
{
    /// <summary>
    /// Each constant follows the pattern tiConnector.onSuccess.&lt;action&gt; or
    /// tiConnector.onError.&lt;action&gt;. Only getStatus, announceStatus and refreshStatus have an
    /// onError counterpart here.
    /// </summary>
    public const string GetStatusFunctionName = "tiConnector.onSuccess.getStatus";
    public const string GetStatusErrorFunctionName = "tiConnector.onError.getStatus";
    public const string AnnounceStatusFunctionName = "tiConnector.onSuccess.announceStatus";
    public const string AnnounceStatusErrorFunctionName = "tiConnector.onError.announceStatus";
    public const string RefreshStatusFunctionName = "tiConnector.onSuccess.refreshStatus";
    public const string RefreshStatusErrorFunctionName = "tiConnector.onError.refreshStatus";
    public const string TestConnectionFunctionName = "tiConnector.onSuccess.testConnection";
    public const string CardInsertedFunctionName = "tiConnector.onSuccess.cardInserted";
    public const string CardRemovedFunctionName = "tiConnector.onSuccess.cardRemoved";
    public const string VerifyPinFunctionName = "tiConnector.onSuccess.verifyPin";
    public const string TiDevicesInformationFunctionName = "tiConnector.onSuccess.tiDevicesInformation";
    public const string TiCardUnblockPinFunctionName = "tiConnector.onSuccess.unblockCardPin";
    public const string TiChangeCardPinFunctionName = "tiConnector.onSuccess.changeCardPin";
    public const string TestWorkstationMappingFunctionName = "tiConnector.onSuccess.testWorkstationMapping";
    public const string AcceptErxFunctionName = "tiConnector.onSuccess.acceptErx";
    public const string RejectErxFunctionName = "tiConnector.onSuccess.rejectErx";
    public const string AbortErxFunctionName = "tiConnector.onSuccess.abortErx";
    public const string CloseErxFunctionName = "tiConnector.onSuccess.closeErx";
    public const string FetchTokensFunctionName = "tiConnector.onSuccess.fetchTokens";
    public const string AcceptErxOrderFunctionName = "tiConnector.onSuccess.acceptErxOrder";
    public const string ReceiptFunctionName = "tiConnector.onSuccess.receipt";
    public const string ChargeItemAddFunctionName = "tiConnector.onSuccess.chargeItemAdd";
    public const string ChargeItemEditFunctionName = "tiConnector.onSuccess.chargeItemEdit";
    public const string ChargeItemGetFunctionName = "tiConnector.onSuccess.chargeItemGet";
    public const string GetMessagesFunctionName = "tiConnector.onSuccess.getTiMessages";
    public const string GetUnreadMessagesFunctionName = "tiConnector.onSuccess.getUnreadTiMessages";
    public const string GetMessagesForDateFunctionName = "tiConnector.onSuccess.getTiMessagesForDate";
    public const string SendMessageFunctionName = "tiConnector.onSuccess.sendTiMessage";
    public const string DeleteMessageFunctionName = "tiConnector.onSuccess.deleteTiMessage";
    public const string DecryptMessageFunctionName = "tiConnector.onSuccess.decryptMessage";
    public const string GetTelematikIdFunctionName = "tiConnector.onSuccess.getTelematikId";
    public const string SetConfigurationFunctionName = "tiConnector.onSuccess.setConfiguration";
    public const string ReadVsdFunctionName = "tiConnector.onSuccess.readVSD";
    public const string SignFunctionName = "tiConnector.onSuccess.sign";
    public const string GetEmlFunctionName = "tiConnector.onSuccess.eml";
    public const string SetEntitlementFunctionName = "tiConnector.onSuccess.setEntitlement";
    public const string SetKimConfigurationFunctionName = "tiConnector.onSuccess.setKimConfiguration";

    /// <summary>
    /// GetValue&lt;bool&gt; yields false when the key is absent, so TI stays off unless
    /// Application:EnableTi is set. A value that cannot be converted to bool throws.
    /// </summary>
    public static bool TiEnabled(IConfiguration configuration) => configuration.GetValue<bool>("Application:EnableTi");

    /// <summary>
    /// Same missing-key rule as above: an absent key reads as false.
    /// </summary>
    public static bool ConfigurationProviderEnabled(IConfiguration configuration) =>
        configuration.GetValue<bool>("Application:ConfigurationProvider:Enabled");

    public static bool ConnectorSimulatorEnabled(IConfiguration configuration) =>
        configuration.GetValue<bool>("Application:TiConnector:Simulator");

    /// <summary>
    /// Generiert die Basis-URL aus einer übergeben URL.
    /// Bsp.: input: https://service.tsl.ti-dienste.de/download-tsl.php => output: https://service.tsl.ti-dienste.de.
    /// </summary>
    /// <param name="input">Die URL zu der die Basis-URL generiert werden soll</param>
    /// <returns></returns>
    public static string GetBaseUri(string input)
    {
        // new Uri throws UriFormatException for a relative or malformed string.
        var uri = new Uri(input);

        var result = uri.Scheme + "://" + uri.Host;

        if (uri.Scheme == "http" && uri.Port != 80 || uri.Scheme == "https" && uri.Port != 443)
            result += $":{uri.Port}";

        return result;
    }

    /// <summary>
    /// Decoding gzip compressed data using a MemoryStream for decompression.
    /// </summary>
    /// <param name="compressedData">A compressed string.</param>
    /// <param name="encoding">The encoding to use for the decompressed data, if not specified then UTF-8 is used.</param>
    /// <returns>Decompressed data from a string.</returns>
    /// <seealso href="https://www.dotnetperls.com/gzipstream" />
    public static string DecompressGzip(byte[] compressedData, Encoding? encoding = null)
    {
        // Without an encoding the bytes are decoded as UTF-8; callers must pass the same encoding
        // that was used when compressing.
        encoding ??= Encoding.UTF8;

        using var source = new MemoryStream(compressedData);
        using var decompressionStream = new GZipStream(source, CompressionMode.Decompress);
        // The using declarations dispose the three streams in reverse order when the method
        // returns.
        using var destination = new MemoryStream();
        // CopyTo reads the whole gzip stream; input that is not valid gzip data throws
        // InvalidDataException.
        decompressionStream.CopyTo(destination);

        return encoding.GetString(destination.ToArray());
    }

    /// <summary>
    /// Encoding gzip compressed data using a MemoryStream for compression.
    /// </summary>
    /// <param name="data">A string to compress.</param>
    /// <param name="encoding">The encoding to use for the uncompressed data, if not specified then UTF-8 is used.</param>
    /// <returns>Compressed data based on a string.</returns>
    /// <seealso href="https://www.dotnetperls.com/gzipstream" />
    public static byte[] CompressGzip(string data, Encoding? encoding = null)
    {
        encoding ??= Encoding.UTF8;

        // DecompressGzip must be given this same encoding to get the original string back.
        var uncompressedData = encoding.GetBytes(data);

        using var destination = new MemoryStream();
        // The block disposes the GZipStream before ToArray, which writes the remaining compressed
        // bytes and the gzip footer; reading destination inside the block would give truncated
        // output. Disposing also closes destination, but MemoryStream.ToArray still works on a
        // closed stream.
        using (var compressionStream = new GZipStream(destination, CompressionMode.Compress))
        {
            compressionStream.Write(uncompressedData, 0, uncompressedData.Length);
        }

        return destination.ToArray();
    }
}
