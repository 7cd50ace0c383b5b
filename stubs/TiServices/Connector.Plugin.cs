// Stand-in for the connector operations the TI plug-in (013) calls besides the adapter's: card
// terminals and the workplaces they serve, card details, PIN verify/change/unblock, certificate
// expiry, reading an eGK's insured-person data (VSD), event subscriptions, and CETP events to the
// subscribers when a card is inserted or removed. card.txt of a card may also hold ct= (its card
// terminal, default CT-1), slot=, holder=, iccsn=, kvnr= and tries= (PIN tries left, default 3); an
// eGK's folder holds its data as pd.xml (personal) and vd.xml (insurance). The workplaces and their
// terminals come from the setting Workplaces ("ws1=CT-1;ws2=CT-2", default "ws1=CT-1"); a file
// vpn-offline in the data folder takes the TI VPN offline.
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Solralin;
using Cards = Solralin.CardService;
using Certs = Solralin.CertificateService;
using Events = Solralin.EventService;
using Vsd = Solralin.VSDService;

namespace TiServices;

public partial class Connector
{
    private static readonly (string Name, string Version)[] PluginServiceVersions = [("VSDService", "5.2.0")];
    private readonly ConcurrentDictionary<string, Events.SubscriptionType> _subscriptions = new();

    /// <summary>
    /// Base address of the TLS endpoint the service directory names beside the plain one.
    /// </summary>
    public string? TlsBaseUrl { get; set; }

    public string DataDir => store.Dir;

    public ICollection<Events.SubscriptionType> Subscriptions => _subscriptions.Values;

    public Dictionary<string, string[]> Workplaces { get; set; } = new();

    /// <summary>
    /// The connector's own certificate, listed with an empty card handle by the expiry check.
    /// </summary>
    public System.Security.Cryptography.X509Certificates.X509Certificate2? OwnCertificate { get; set; }

    private EndpointType? TlsEndpoint(string service) => TlsBaseUrl == null ? null : new EndpointType { Location = $"{TlsBaseUrl}/connector/{service}" };

    /// <summary>
    /// A card with the settings of its card.txt; slots count from 1 in card-handle order.
    /// </summary>
    public record CardSlot(Card Card, string CtId, string SlotId)
    {
        public string Get(string key) => Card.Settings.GetValueOrDefault(key) ?? "";
    }

    public List<CardSlot> CardSlots() => store.Cards.Select((card, i) =>
        new CardSlot(card, card.Settings.GetValueOrDefault("ct") ?? "CT-1", card.Settings.GetValueOrDefault("slot") ?? $"{i + 1}")).ToList();

    private CardSlot Slot(string handle) => CardSlots().FirstOrDefault(c => c.Card.Handle == handle) ?? throw new ConnectorFault("4101", $"Card handle {handle} is not valid");

    private string[] Terminals(Events.ContextType? context) => context?.WorkplaceId is { } workplace
        ? Workplaces.GetValueOrDefault(workplace) ?? throw new ConnectorFault("4204", $"Workplace {workplace} is not known")
        : Workplaces.Values.SelectMany(t => t).Distinct().ToArray();

    private void AddHandlers(Dictionary<Type, Func<object, object>> handlers)
    {
        handlers[typeof(Events.GetCards)] = r => GetCardsOfWorkplace((Events.GetCards)r);
        handlers[typeof(Events.GetCardTerminals)] = r =>
        {
            var slots = CardSlots();
            return new Events.GetCardTerminalsResponse
            {
                Status = OkEvents,
                CardTerminals = Terminals(((Events.GetCardTerminals)r).Context).Select(ct => new Events.CardTerminalInfoType
                {
                    CtId = ct, Name = $"Kartenterminal {ct}", Connected = true, Slots = $"{Math.Max(2, slots.Count(c => c.CtId == ct))}"
                }).ToArray()
            };
        };
        handlers[typeof(Events.GetResourceInformation)] = _ =>
        {
            var offline = File.Exists(Path.Combine(DataDir, "vpn-offline"));
            return new Events.GetResourceInformationResponse
            {
                Status = OkEvents,
                Connector = new Events.Connector
                {
                    VPNTIStatus = new Events.ConnectorVPNTIStatus
                    {
                        ConnectionStatus = offline ? Events.ConnectorVPNTIStatusConnectionStatus.Offline : Events.ConnectorVPNTIStatusConnectionStatus.Online
                    },
                    OperatingState = new Events.ConnectorOperatingState { ErrorState = [new Events.ErrorStateType { ErrorCondition = "TI_Network_Not_Available", Value = offline }] }
                }
            };
        };
        handlers[typeof(Events.Subscribe)] = r => Subscribe((Events.Subscribe)r);
        handlers[typeof(Events.GetSubscription)] = _ => new Events.GetSubscriptionResponse { Status = OkEvents, Subscriptions = _subscriptions.Values.ToArray() };
        handlers[typeof(Events.RenewSubscriptions)] = r =>
        {
            foreach (var id in ((Events.RenewSubscriptions)r).SubscriptionID ?? [])
            {
                (_subscriptions.GetValueOrDefault(id) ?? throw new ConnectorFault("4212", $"Subscription {id} is not known")).TerminationTime = DateTime.Now.AddHours(24);
            }

            return new Events.RenewSubscriptionsResponse { Status = OkEvents };
        };
        handlers[typeof(Events.Unsubscribe)] = r =>
        {
            var request = (Events.Unsubscribe)r;
            var removed = _subscriptions.Values.Where(s => (request.ItemElementName == Events.ItemChoiceType.SubscriptionID ? s.SubscriptionID : s.EventTo) == request.Item).ToList();
            removed.ForEach(s => _subscriptions.TryRemove(s.SubscriptionID, out _));
            return removed.Count > 0 ? new Events.UnsubscribeResponse { Status = OkEvents } : throw new ConnectorFault("4212", $"Subscription {request.Item} is not known");
        };
        handlers[typeof(Cards.GetPinStatus)] = r =>
        {
            var slot = Slot(((Cards.GetPinStatus)r).CardHandle);
            return new Cards.GetPinStatusResponse
            {
                Status = OkCards, PinStatus = Enum.Parse<Cards.PinStatusEnum>(slot.Card.PinStatus), PinStatusSpecified = true, LeftTries = slot.Card.Settings.GetValueOrDefault("tries") ?? "3"
            };
        };
        handlers[typeof(Cards.VerifyPin)] = r => PinOperation(((Cards.VerifyPin)r).CardHandle, "VERIFIED", "VERIFIABLE", "VERIFIED");
        handlers[typeof(Cards.ChangePin)] = r => PinOperation(((Cards.ChangePin)r).CardHandle, "VERIFIED", "VERIFIABLE", "VERIFIED", "TRANSPORT_PIN", "EMPTY_PIN");
        handlers[typeof(Cards.UnblockPin)] = r => PinOperation(((Cards.UnblockPin)r).CardHandle, "VERIFIED", "BLOCKED");
        handlers[typeof(Certs.CheckCertificateExpiration)] = _ => new Certs.CheckCertificateExpirationResponse
        {
            Status = new Certs.Status { Result = Certs.Result.OK },
            CertificateExpiration = CardSlots().SelectMany(slot => slot.Card.Keys.Values.Select(certificate => Expiration(slot.CtId, slot.Card.Handle, slot.Get("iccsn"), certificate)))
                .Concat(OwnCertificate == null ? [] : [Expiration("", "", "", OwnCertificate)]).ToArray()
        };
        handlers[typeof(Vsd.ReadVSD)] = r => ReadVsd((Vsd.ReadVSD)r);
    }

    private static Events.Status OkEvents => new() { Result = Events.Result.OK };

    private static Cards.Status OkCards => new() { Result = Cards.Result.OK };

    private Events.GetCardsResponse GetCardsOfWorkplace(Events.GetCards request)
    {
        var terminals = request.mandantwide ? Terminals(null) : Terminals(request.Context);
        return new Events.GetCardsResponse
        {
            Status = OkEvents,
            Cards = CardSlots().Where(c => terminals.Contains(c.CtId) && (!request.CardTypeSpecified || c.Card.Type == XmlName(request.CardType))).Select(c => new Events.CardInfoType
            {
                CardHandle = c.Card.Handle, CardType = Enum.GetValues<Events.CardTypeType>().First(t => XmlName(t) == c.Card.Type), CtId = c.CtId, SlotId = c.SlotId,
                Iccsn = c.Get("iccsn"), Kvnr = c.Card.Settings.GetValueOrDefault("kvnr"), CardHolderName = c.Card.Settings.GetValueOrDefault("holder") ?? c.Card.Keys.Values.FirstOrDefault()?.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false),
                CertificateExpirationDate = c.Card.Keys.Values.Select(k => k.NotAfter).DefaultIfEmpty().Min(), CertificateExpirationDateSpecified = c.Card.Keys.Count > 0
            }).ToArray()
        };
    }

    private Events.SubscribeResponse Subscribe(Events.Subscribe request)
    {
        var subscription = request.Subscription;
        subscription.SubscriptionID = Guid.NewGuid().ToString();
        subscription.TerminationTime = DateTime.Now.AddHours(24);
        subscription.TerminationTimeSpecified = true;
        _subscriptions[subscription.SubscriptionID] = subscription;
        return new Events.SubscribeResponse { Status = OkEvents, SubscriptionID = subscription.SubscriptionID };
    }

    /// <summary>
    /// The PIN is entered at the card terminal: from one of the allowed states it succeeds and the
    /// PIN becomes the new state (tries back to 3); a blocked PIN was blocked, a transport PIN must be
    /// changed first, any other state is an error.
    /// </summary>
    private Cards.PinResponseType PinOperation(string cardHandle, string newState, params string[] allowed)
    {
        var slot = Slot(cardHandle);
        var state = slot.Card.PinStatus;
        var result = allowed.Contains(state) ? Cards.PinResultEnum.OK
            : state == "BLOCKED" ? Cards.PinResultEnum.WASBLOCKED
            : state == "TRANSPORT_PIN" ? Cards.PinResultEnum.TRANSPORT_PIN : Cards.PinResultEnum.ERROR;
        if (result == Cards.PinResultEnum.OK)
        {
            var file = Path.Combine(DataDir, "cards", cardHandle, "card.txt");
            File.WriteAllLines(file, File.ReadAllLines(file).Where(l => !l.StartsWith("pin=") && !l.StartsWith("tries=")).Append($"pin={newState}"));
        }

        return new Cards.PinResponseType { Status = OkCards, PinResult = result, LeftTries = result == Cards.PinResultEnum.OK ? "3" : slot.Card.Settings.GetValueOrDefault("tries") ?? "3" };
    }

    private static Certs.CertificateExpirationType Expiration(string ctId, string cardHandle, string iccsn, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate) => new()
    {
        CtID = ctId, CardHandle = cardHandle, ICCSN = iccsn, subject_commonName = certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false),
        serialNumber = certificate.SerialNumber, validity = certificate.NotAfter.Date
    };

    /// <summary>
    /// Reads the eGK's documents (sent gzip-compressed, ISO-8859-15) after checking that the health
    /// professional card is an SMC-B or HBA; the proof of the online check carries a check value
    /// over the insurance number and the time (PZ).
    /// </summary>
    private Vsd.ReadVSDResponse ReadVsd(Vsd.ReadVSD request)
    {
        var egk = Slot(request.EhcHandle);
        if (egk.Card.Type != "EGK" || Slot(request.HpcHandle).Card.Type is not ("SMC-B" or "HBA"))
        {
            throw new ConnectorFault("4236", "The card handles do not name an eGK and an SMC-B or HBA");
        }

        var iso = CodePagesEncodingProvider.Instance.GetEncoding("ISO-8859-15")!;
        var now = DateTime.UtcNow;
        var proof = $"<PN xmlns=\"http://ws.solralin.de/fa/vsdm/pnw/v1.0\" CDM_VERSION=\"1.0.0\"><TS>{now:yyyyMMddHHmmss}</TS><E>1</E><PZ>" +
                    CheckValue(egk.Get("kvnr"), now) + "</PZ></PN>";
        return new Vsd.ReadVSDResponse
        {
            PersoenlicheVersichertendaten = Gzip(iso.GetBytes(File.ReadAllText(Path.Combine(DataDir, "cards", egk.Card.Handle, "pd.xml"), iso))),
            AllgemeineVersicherungsdaten = Gzip(iso.GetBytes(File.ReadAllText(Path.Combine(DataDir, "cards", egk.Card.Handle, "vd.xml"), iso))),
            Pruefungsnachweis = Gzip(Encoding.UTF8.GetBytes(proof))
        };
    }

    /// <summary>
    /// The check value (PZ) of a read of the eGK with that insurance number at that time (UTC): the
    /// first 24 bytes of SHA-256 over both (yyyyMMddHHmmss), in Base64.
    /// </summary>
    public static string CheckValue(string kvnr, DateTime time) =>
        Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(kvnr + time.ToString("yyyyMMddHHmmss")))[..24]);

    private static byte[] Gzip(byte[] data)
    {
        var output = new MemoryStream();
        using (var gzip = new GZipStream(output, CompressionMode.Compress))
        {
            gzip.Write(data);
        }

        return output.ToArray();
    }

    /// <summary>
    /// Sends a CARD/INSERTED or CARD/REMOVED event to every subscription of a matching topic:
    /// "CETP", the length (4 bytes, big-endian) and the event as XML.
    /// </summary>
    public async Task SendCardEventAsync(string topic, CardSlot slot)
    {
        var evt = new Events.Event
        {
            Topic = topic, Type = "Operation",
            Message = new[] { ("CardHandle", slot.Card.Handle), ("CardType", slot.Card.Type), ("CtID", slot.CtId), ("SlotID", slot.SlotId), ("KVNR", slot.Get("kvnr")), ("CardHolderName", slot.Get("holder")) }
                .Select(p => new Events.EventParameter { Key = p.Item1, Value = p.Item2 }).ToArray()
        };
        var xml = new StringWriter();
        new XmlSerializer(typeof(Events.Event)).Serialize(xml, evt);
        var payload = Encoding.UTF8.GetBytes(xml.ToString());
        var length = BitConverter.GetBytes(payload.Length);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(length);
        }

        foreach (var subscription in _subscriptions.Values.Where(s => topic.StartsWith(s.Topic)))
        {
            try
            {
                var target = new Uri(subscription.EventTo);
                using var client = new TcpClient();
                await client.ConnectAsync(target.Host, target.Port);
                await client.GetStream().WriteAsync("CETP"u8.ToArray().Concat(length).Concat(payload).ToArray());
            }
            catch (Exception e) when (e is SocketException or IOException)
            {
                Console.Error.WriteLine($"Event {topic} to {subscription.EventTo} not delivered: {e.Message}");
            }
        }
    }
}
