using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace SolralinAdapter.TiCommunication.Implementation.Configuration;

/// <summary>
/// Record equality compares the array and dictionary members by reference, so two configurations
/// holding equal certificate bytes are unequal unless they share the same arrays.
/// </summary>
public record TiConnectorConfiguration 
    : SolralinAdapter.TiCommunication.Implementation.Configuration.Models.IUserContext
{
    /// <summary>
    /// A client-certificate for the TI-Access.
    /// </summary>
    public byte[] ClientCertificateBytes { get; init; }
    
    
    /// <summary>
    /// Server-certificates for the TLS-Connection. Required if <see cref="UseTls"/> is true.
    /// </summary>
    public byte[] ServerCertificatesBytes { get; init; }
    
    
    /// <summary>
    /// The Base-Uri for Open-Api calls.
    /// http://server:port/basepath/Service
    /// </summary>
    public string ServiceUri { get; init; }
    
    
    /// <summary>
    /// The ID of the mandant to use. 
    /// </summary>
    public string MandantId { get; set; }
    
    
    /// <summary>
    /// The ID of the client system to use. 
    /// </summary>
    public string ClientSystemId { get; init; }
    
    
    /// <summary>
    /// The ID of the workplace to use. 
    /// </summary>
    public string WorkplaceId { get; set; }

    
    /// <summary>
    /// If true, an SSL/TLS-encrypted Connection is made via <see cref="ServerCertificatesBytes"/>
    /// </summary>
    public bool UseTls { get; init; }
    
    
    
    /// <summary>
    /// Dictionary mapping Workplace-Ids to Workplace-Names.
    /// </summary>
    public Dictionary<string, string> WorkplaceNames { get; init; } = new();
    
    
    /// <summary>
    /// <see cref="SmcBCardHandleIdentifier"/>
    /// </summary>
    public string SmcBCardHandleIdentifier { get; init; } = "SMC-B-Karte";
    
    
    /// <summary>
    /// <see cref="IUserContext.UserId"/>
    /// </summary>
    public string UserId { get; set; }
    
    
    /// <summary>
    /// Sub-configuration for the different SOAP services. 
    /// </summary>
    public IDictionary<string, SoapServiceConfiguration> SoapServices { get; init; }
    
    
    /// <summary>
    /// The default SendTimeout in seconds.
    /// </summary>
    /// <remarks>
    /// This value is used when SendSoapRequest is called with sendTimeoutSeconds "null".
    /// </remarks>
    public int SendTimeoutSeconds { get; init; } = 600;
    
    
    /// <summary>
    /// The maximum size that is allowed to be received for an incoming message.
    /// This applies to both, literal and streamed messages.
    /// </summary>
    /// <remarks>
    /// The goal here is to leave Kestrel as permissive as possible and allow the SOAP Middle-end to control the
    /// max-message size, so that it can produce meaningful Errors.
    /// </remarks>
    public long MaxReceivedMessageSize { get; init; } = long.MaxValue;
    
    
    /// <summary>
    /// List of fully qualified, PCR-versions (primary.secondary.tertiary) that are supported by SolralinAdapter.
    /// The versions are used to filter out <see cref=" WellKnown.Models.PcrConfigurationItem" />'s
    /// that are <b>not</b> supported. 
    /// </summary>
    public string[] SupportedProductVersions { get; init; } = Array.Empty<string>();
    
    
    /// <summary>
    /// Builds a new certificate on every call, which the caller owns and should dispose. Returns
    /// null when no client bytes are set.
    /// </summary>
    public X509Certificate2 GetClientCertificate()
    {
        if (ClientCertificateBytes == null)
        {
            return null;
        }
        
        // A null password reads the data without a password, and malformed data throws. Exportable
        // keeps the private key exportable later.
        return new X509Certificate2(ClientCertificateBytes, (string) null, 
            X509KeyStorageFlags.Exportable);
    }
    
    /// <summary>
    /// Never returns null. Unset bytes give an empty collection, even when UseTls is true.
    /// </summary>
    public X509Certificate2Collection GetServerCertificates()
    {
        return CertificateCollectionFromBytes(ServerCertificatesBytes);
    }
    
    
    
    
    
    /// <summary>
    /// The connector's address and the context ids the calls are made with.
    /// </summary>
    public void Deconstruct(out string serviceUri, out string mandantId, out string clientSystemId, out string workplaceId)
    {
        (serviceUri, mandantId, clientSystemId, workplaceId) = (ServiceUri, MandantId, ClientSystemId, WorkplaceId);
    }

    private static X509Certificate2Collection CertificateCollectionFromBytes(byte[] data)
    {
        var collection = new X509Certificate2Collection();
        if (data == null)
        {
            return collection;
        }
        
        // The data may hold one certificate or a PKCS#12 bundle of several. All of them are added
        // with exportable keys.
        collection.Import(data, (string) null, X509KeyStorageFlags.Exportable);
        return collection;
    }
}
