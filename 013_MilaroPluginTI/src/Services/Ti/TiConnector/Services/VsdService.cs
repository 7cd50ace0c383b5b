/*
 * Reads insurance card data through the connector's VSD channel and derives three values from it
 * for other services: a base64 proof, an insurance number and a short hash check value. Each read
 * is keyed by the hpcHandle/ehcHandle pair from the event service. A per-pair semaphore serializes
 * concurrent reads, and a memory cache keyed by ehcHandle keeps a response for five minutes, so
 * repeated calls within that window do not contact the connector again. Compressed XML fields of
 * the response are gunzipped and queried by element local names. Any failure during a read is
 * logged and rethrown as VsdOperationException.
 */
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Milaro.Plugin.TI.Api.Dto.Ti.TiConnector.Connected_Services;
using Milaro.Plugin.TI.Exceptions;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain.Exceptions;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Solralin.VSDService;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services
{
    public class VsdService : IVsdService
    {
        
        private readonly ITiConnectorChannelFactory _tiConnectorChannelFactory;
        private readonly ITiContextProvider _contextProvider;
        /// <summary>
        /// Created on first use and reused for every later call on this instance.
        /// </summary>
        private VSDServicePortTypeChannel? _channel;
        private readonly IEventService _eventService;
        private readonly IVsdMemoryCache _vsdCache;
        private readonly ILogger<VsdService> _logger;

        /// <summary>
        /// Static, so one semaphore per handle pair is shared by all instances; a second caller for
        /// the same pair waits until the first has filled the cache.
        /// </summary>
        private static readonly ConcurrentDictionary<(string HpcHandle, string EhcHandle), SemaphoreSlim>
            Locks =
                new ConcurrentDictionary<(string HpcHandle, string EhcHandle), SemaphoreSlim>();

        public VsdService(
            ITiConnectorChannelFactory tiConnectorChannelFactory,
            ITiContextProvider contextProvider,
            ILogger<VsdService> logger,
            IEventService eventService,
            IVsdMemoryCache vsdCache)
        {
            _tiConnectorChannelFactory = tiConnectorChannelFactory;
            _contextProvider = contextProvider;
            _logger = logger;
            _eventService = eventService;
            _vsdCache = vsdCache;

            // Registers code-page encodings so that Encoding.GetEncoding("ISO-8859-15") below
            // resolves; on .NET Core only a few encodings are available without it.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        private async Task<VSDServicePortTypeChannel> GetChannel()
        {
            
            if (_channel != null) return _channel;
            return _channel = await _tiConnectorChannelFactory.CreateCommunicationAsync<VSDServicePortTypeChannel>();
        }

        public async Task<ReadVSDResponse> ReadVsdAsync(string workstationIdConnector)
        {
            try
            {
                _logger.LogDebug("Starting ReadVsdAsync method.");
                var (hpcHandle, ehcHandle) = await _eventService.GetHandlesAsync(workstationIdConnector);
                var key = (hpcHandle, ehcHandle);
                
                // Waits on the pair's semaphore, creating one with a single slot if none exists.
                var semaphore = Locks.GetOrAdd(key, _ => new SemaphoreSlim(1, 1));
                await semaphore.WaitAsync();
                // A lock taken from the dictionary may have been removed meanwhile; only the
                // current entry counts, so otherwise it is released and the current one is taken.
                while (!Locks.TryGetValue(key, out var current) || current != semaphore)
                {
                    semaphore.Release();
                    semaphore = Locks.GetOrAdd(key, _ => new SemaphoreSlim(1, 1));
                    await semaphore.WaitAsync();
                }
                try 
                {
                    _logger.LogDebug($"Trying to retrieve VSD data from cache for ehcHandle {ehcHandle}.");
                    // The cache key is ehcHandle alone, so two pairs that share an ehcHandle also
                    // share the cached response. The entry expires five minutes after it is
                    // created, and the factory runs only on a miss.
                    return (await _vsdCache.Cache.GetOrCreateAsync(ehcHandle, async entry =>
                        {
                            _logger.LogDebug($"No cache match for ehcHandle {ehcHandle}. Receiving VSD data...");
                            entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(5);
                            return await ReadVsdDataAsync(workstationIdConnector, ehcHandle, hpcHandle);
                        }
                    )).ReadVSDResponse;
                }
                finally
                {
                    // The entry is removed while the lock is still held, so the dictionary does not
                    // keep every handle pair; callers still waiting on it then take the current entry.
                    Locks.TryRemove(key, out _);
                    semaphore.Release();
                }
                
            }
            catch (Exception e)
            {
                // Every failure, whether from the handle lookup, locking, the cache or the
                // connector, is logged and wrapped with the original as the inner exception.
                var msg = "An error occurred while reading VSD: " + e.Message;
                _logger.LogError(msg);
                throw new VsdOperationException(msg, e);
            }
        }

        /// <summary>
        /// Sends one ReadVSD request with online check and online receipt enabled, using a context
        /// from the provider for this workstation.
        /// </summary>
        private async Task<ReadVSDResponse1> ReadVsdDataAsync(string workstationIdConnector, string ehcHandle, string hpcHandle)
        {
            var channel = await GetChannel();

            var request = new ReadVSDRequest()
            {
                ReadVSD = new ReadVSD()
                {
                    Context = await _contextProvider.GetContextAsync(null, workstationIdConnector),
                    EhcHandle = ehcHandle,
                    HpcHandle = hpcHandle,
                    PerformOnlineCheck = true,
                    ReadOnlineReceipt = true
                }
            };

            return await channel.ReadVSDAsync(request);
        }

        /// <summary>
        /// All three values come from a single ReadVsdAsync result, so they describe the same card
        /// read; only the proof differs per caller.
        /// </summary>
        private async Task<(string VerificationProof,string InsuranceNumber,string HashCheckValue)> GetVerificationProofDataAsync(string workstationIdConnector, Func<ReadVSDResponse, string> verificationProofSelector)
        {
            var readVsdResponse = await ReadVsdAsync(workstationIdConnector);
            var verificationProof = verificationProofSelector(readVsdResponse);
            var insuranceNumber = GetInsuranceNumber(readVsdResponse);
            var hashCheckValue = GetHashCheckValue(readVsdResponse);
            return (verificationProof, insuranceNumber, hashCheckValue);
        }

        public async Task<(string VerificationProof, string InsuranceNumber, string HashCheckValue)> GetVerificationProofDataForEpaAsync(string workstationIdConnector)
        {
            // For EPA, the proof is unpacked and deserialized, and only its PZ bytes are
            // base64-encoded.
            return await GetVerificationProofDataAsync(workstationIdConnector, (r) => Convert.ToBase64String(DeserializePruefungsnachweis(r.Pruefungsnachweis).PZ));
        }

        public async Task<(string VerificationProof, string InsuranceNumber, string HashCheckValue)> GetVerificationProofDataForErxAsync(string workstationIdConnector)
        {
            // For eRx, the raw compressed proof bytes are base64-encoded unchanged.
            return await GetVerificationProofDataAsync(workstationIdConnector, GetVerificationProof);
        }

        /// <summary>
        /// Unlike the insurance data fields, the proof is decoded as UTF-8 after gunzipping.
        /// </summary>
        private Pruefungsnachweis DeserializePruefungsnachweis(byte[] pruefungsnachweisBytes)
        {
            var pruefungsnachweisStr = TiHelper.DecompressGzip(pruefungsnachweisBytes, Encoding.UTF8);
            var serializer = new XmlSerializer(typeof(Pruefungsnachweis));

            using var stringReader = new StringReader(pruefungsnachweisStr);
            return (Pruefungsnachweis)serializer.Deserialize(stringReader);
        }

        /// <summary>
        /// Joins the ISO-8859-15 bytes of the insurance begin (exactly 8 bytes) and the street,
        /// hashes them with SHA-256, keeps the first 5 bytes with the top bit of the first cleared,
        /// and returns them Base64Url-encoded. Five bytes are 40 bits, which encode to 7 characters
        /// once the padding is dropped. For example, a first byte of 0xA3 becomes 0x23.
        /// </summary>
        private string GetHashCheckValue(ReadVSDResponse readVsdResponse)
        {
            var insuranceBeginStr = GetInsuranceBegin(readVsdResponse);
            var streetAddressStr = GetStreetAddress(readVsdResponse);

            var iso8859_15 = Encoding.GetEncoding("ISO-8859-15");
            var insuranceBeginBytes = iso8859_15.GetBytes(insuranceBeginStr);
            var streetAddressBytes = iso8859_15.GetBytes(streetAddressStr);

            // ISO-8859-15 uses one byte per character, so this requires exactly 8 characters after
            // spaces have been removed.
            if (insuranceBeginBytes.Length != 8)
            {
                throw new HashCheckValueException("Insurance begin must be 8 bytes long (ISO-8859-15).");
            }


            using (var sha256 = SHA256.Create())
            {

                var hash = sha256.ComputeHash(insuranceBeginBytes.Concat(streetAddressBytes).ToArray());

                if (hash.Length != 32)
                {
                    throw new HashCheckValueException("SHA-256 hash should be 32 bytes long.");
                }

                // Take the first 5 bytes and apply the mask on the first byte.
                var first40Bits = hash.Take(5).ToArray();

                if (first40Bits.Length != 5)
                {
                    throw new HashCheckValueException("HCV value should be 32 bytes long.");
                }

                // Clearing bit 7 leaves a 39-bit value; for example, 0xFF becomes 0x7F.
                first40Bits[0] = (byte)(first40Bits[0] & 0x7F);

                return WebEncoders.Base64UrlEncode(first40Bits);
            }
        }

        private string GetInsuranceBegin(ReadVSDResponse readVsdResponse)
        {
            var allgemeineVersichertendaten = DecompressXml(readVsdResponse.AllgemeineVersicherungsdaten);
            var doc = new XmlDocument();
            doc.LoadXml(allgemeineVersichertendaten);
            // local-name() ignores XML namespaces; the first Beginn under a Versicherungsschutz
            // element is taken, with every space removed.
            var begin = doc.SelectSingleNode("//*[local-name()='Versicherungsschutz']/*[local-name()='Beginn']")?.InnerText.Replace(" ", "");
            if (begin == null)
            {
                throw new HashCheckValueException("Insurance begin date not found");
            }

            return begin;
        }

        private string GetStreetAddress(ReadVSDResponse readVsdResponse)
        {
            var personalVersicherungsDaten = DecompressXml(readVsdResponse.PersoenlicheVersichertendaten);
            var doc = new XmlDocument();
            doc.LoadXml(personalVersicherungsDaten);
            // A missing street gives an empty string, so the hash is then built from the begin
            // value alone.
            var streetAddress = doc.SelectSingleNode("//*[local-name()='Person']/*[local-name()='StrassenAdresse']/*[local-name()='Strasse']")?.InnerText.Trim();
            return streetAddress ?? "";
        }

        private string GetVerificationProof(ReadVSDResponse readVsdResponse)
        {
            return Convert.ToBase64String(readVsdResponse.Pruefungsnachweis);
        }

        private string GetInsuranceNumber(ReadVSDResponse readVsdResponse)
        {
            var personalVersicherungsDaten = DecompressXml(readVsdResponse.PersoenlicheVersichertendaten);
            var doc = new XmlDocument();
            doc.LoadXml(personalVersicherungsDaten);

            // Takes the first Versicherten_ID element anywhere in the document; if it is absent,
            // that is an error rather than an empty value.
            var insuranceNumber = doc.SelectSingleNode("//*[local-name()='Versicherten_ID']")?.InnerText;

            if (insuranceNumber == null)
            {
                throw new NoInsuranceNumberException();
            }

            return insuranceNumber;
        }

        /// <summary>
        /// Both insurance data fields are gunzipped and decoded as ISO-8859-15.
        /// </summary>
        private string DecompressXml(byte[] compressedData)
        {
            return TiHelper.DecompressGzip(compressedData, Encoding.GetEncoding("ISO-8859-15"));
        }
    }
}
