namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Configuration;
using Interfaces;

/// <summary>
/// Accepts CETP connections one at a time and hands each connection's single event frame to the
/// event handler.
/// </summary>
public class EventListenerBackgroundService : BackgroundService
{
    private readonly ILogger<EventListenerBackgroundService>            _logger;
    private readonly TiPluginConfiguration                              _config;
    private readonly ITiConnectorConfigurationProvider                  _configProvider;
    private readonly IEventHandlerService                               _eventHandlerService;

    /// <summary>
    /// Compared against the first four bytes of every received frame.
    /// </summary>
    private readonly byte[] _cetpPreamble = "CETP"u8.ToArray();

    public EventListenerBackgroundService(
        ILogger<EventListenerBackgroundService>         logger,
        TiPluginConfiguration                           config,
        ITiConnectorConfigurationProvider               configProvider,
        IEventHandlerService                            eventHandlerService)
    {
        _logger                 = logger;
        _config                 = config;
        _configProvider         = configProvider;
        _eventHandlerService    = eventHandlerService;
    }

    /// <summary>
    /// The cancellation token stopping the background service.
    /// </summary>
    /// <param name="stoppingToken">Cancellation token.</param>
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // With TI disabled the service completes at once and no port is bound.
        if (!_config.TiConnectorConfiguration.EnableTi) return;

        await HandleConnections(stoppingToken);
    }

    /// <summary>
    /// Handles the subscription request for events from the TI connector.
    /// Only handles one incoming message and then the connection is closed again.
    ///
    /// Binds to the configured ip address and port and listens for incoming messages.
    ///
    /// Incoming messages are forwarded to an event handler implementation (<see cref="EventHandlerService"/>).
    /// The implementation handles all business code around events.
    ///
    ///
    /// Client Certificates for Subscription:
    /// The PU/RU/TU IP of the connected device is not checked!
    /// A subscription is also accepted without presenting a client certificate.
    /// </summary>
    /// <param name="stoppingToken">Cancellation token.</param>
    private async Task HandleConnections(CancellationToken stoppingToken)
    {
        var localSubscriptionIpAddress          = _config.TiConnectorConfiguration.EventIpAddress;
        var localSubscriptionPort               = _config.TiConnectorConfiguration.EventPort;

        // An empty address binds all interfaces. A malformed address throws here and ends
        // ExecuteAsync.
        var ipAddress = !String.IsNullOrEmpty(localSubscriptionIpAddress) ? IPAddress.Parse(localSubscriptionIpAddress) : IPAddress.Any;

        _logger.LogDebug($"Start listening for events on cetp://{localSubscriptionIpAddress}:{localSubscriptionPort}");

        var subscriptionListener   = new TcpListener(ipAddress, localSubscriptionPort);
        // The certificate is read once, before the loop. A later configuration change is not seen
        // by this listener.
        var config                 = await _configProvider.GetConfigurationAsync();
        var cert                   = config.ClientCertificate;

        subscriptionListener.Start();
        // On shutdown the accept throws OperationCanceledException. It is logged as an error by
        // the catch, and then the loop condition ends the service.
        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                // The next accept only starts after this connection has been read and its event
                // handled.
                await AcceptConnection(cert, subscriptionListener, stoppingToken);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while trying to retrieve CETP event data");
            }
        }
    }

    /// <summary>
    /// Accepts an incoming connection on the subscription listener and, if configured, authenticates
    /// the stream using a certificate. All incoming connections’ payload is then handled by <see cref="ReadDataAsync"/>
    /// </summary>
    /// <param name="serverCertificate">The certificate used for authentication.</param>
    /// <param name="subscriptionListener">The subscription listener that accepts the incoming connection.</param>
    /// <param name="stoppingToken">A token to cancel the operation.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task AcceptConnection(X509Certificate2 serverCertificate, TcpListener subscriptionListener, CancellationToken stoppingToken)
    {
        _logger.LogTrace("Listening to incoming connections for CETP events");
        var client = await subscriptionListener.AcceptTcpClientAsync(stoppingToken);
        _logger.LogTrace($"Received a message from {client.Client.RemoteEndPoint}");

        Stream stream = client.GetStream();
        if (_config.TiConnectorConfiguration.UseCetpAuth)
        {
            // Passing false makes the SslStream close the network stream when it is disposed. A
            // client certificate is optional, but the server certificate's revocation is checked.
            var sslStream = new SslStream(client.GetStream(), false);
            await sslStream.AuthenticateAsServerAsync(
                serverCertificate: serverCertificate,
                clientCertificateRequired: false,
                checkCertificateRevocation: true);
            stream   = sslStream;
        }

        if (stream.CanRead)
        {
            await ReadDataAsync(stream, client, stoppingToken);
        }
        else
        {
            _logger.LogWarning("Can't read payload");
        }
        client.Close();
    }

    /// <summary>
    /// Reads the data from the provided stream and processes it if the data is a CETP event payload.
    /// </summary>
    /// <param name="stream">The stream to read the data from.</param>
    /// <param name="client">The TCP client associated with the stream.</param>
    /// <param name="stoppingToken">A token to cancel the operation.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task ReadDataAsync(Stream stream, TcpClient client, CancellationToken stoppingToken)
    {
        // A frame longer than ReceiveBufferSize cannot be held in full. The read never goes past
        // the buffer end.
        var buffer = new byte[client.ReceiveBufferSize];
        var offset = 0;
        var zeroCount = 0;
        do
        {
            // it may happen, that sometimes the TI Connector sends an empty event when it subscribes to our web service
            // we are just going to be patient - this behaves like the TI Connectors sdk amd the subscription works in the end
            var reads = await stream.ReadAsync(buffer.AsMemory(offset, buffer.Length - offset), stoppingToken);
            offset += reads;
            // End of stream returns 0 on every read. After four consecutive zero reads the loop
            // stops, even if the frame is incomplete.
            if (reads == 0)
                zeroCount++;
            else 
                zeroCount = 0;
        } while (offset < ExpectedLength(buffer, offset) && zeroCount < 4);
        // This also runs with fewer than 8 bytes. The unread buffer is zeros, so the preamble
        // check fails and only a trace is logged.
        await ReadCetpEvent(buffer, offset);
    }

    /// <summary>
    /// Returns the number of bytes expected for a complete CETP event: the 8 byte header until it has been read,
    /// then the header plus the announced payload length.
    /// </summary>
    private static long ExpectedLength(byte[] buffer, int offset)
    {
        if (offset < 8)
            return 8;
        // The length is big-endian. The uint cast keeps a set top bit from turning negative, and
        // 8L avoids int overflow. For example, bytes 00 00 01 2C give 300, so 308 are expected.
        return 8L + (uint)((buffer[4] << 24) | (buffer[5] << 16) | (buffer[6] << 8) | buffer[7]);
    }

    /// <summary>
    /// Reads the cetp event payload from the buffer.
    /// It expects the buffer to contain at least 8 bytes: 4 bytes for the CETP\EVT and 4 bytes for the length of the payload.
    /// </summary>
    /// <param name="buffer">The buffer containing data.</param>
    /// <param name="offset">The offset within the buffer.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task ReadCetpEvent(byte[] buffer, int offset)
    {
        var preamble        = buffer.Take(4);
        var lengthBytes     = buffer.Skip(4).Take(4).ToArray();
        // The network byte order is converted to host order, matching ExpectedLength. ToInt32 is
        // signed, so a length above int.MaxValue becomes negative, and Take then yields an empty
        // payload.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(lengthBytes);
        var length          = BitConverter.ToInt32(lengthBytes, 0);

        if (preamble.SequenceEqual(_cetpPreamble))
        {
            // The payload is cut by the announced length, not by offset. Bytes past offset come
            // from the buffer's initial zeros.
            var payload   = buffer.Skip(8).Take(length).ToArray();
            var payloadXml = Encoding.UTF8.GetString(payload);
            _logger.LogTrace($"Received {offset} bytes: {payloadXml}");
            await _eventHandlerService.HandleAsync(payloadXml).ConfigureAwait(false);
        }
        else
        {
            _logger.LogTrace($"Unexpected payload. Did not find CETP preamble.");
        }
    }
}
