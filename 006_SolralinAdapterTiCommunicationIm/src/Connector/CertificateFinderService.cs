/*
 * Loads a client certificate from a file chosen by its extension, and for PEM files also server
 * certificates. ReadCertificateFile checks its arguments and dispatches on a case-insensitive .pem
 * or .p12 extension. PEM reading is delegated to the PEM certificate service, and its results are
 * copied into the two properties.
 */
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace SolralinAdapter.TiCommunication.Implementation.Connector
{
    public class CertificateFinderService : ICertificateFinderService
	{
		private IPemCertificateService _pemCertificateService;

		public X509Certificate2 ClientCertificate { get; private set; }

		public X509Certificate2Collection ServerCertificates { get; private set; } = [];

		public CertificateFinderService(IPemCertificateService pemCertificateService)
		{
			_pemCertificateService = pemCertificateService;
		}

		/// <summary>
		/// An empty or whitespace path or password throws ArgumentNullException, and any other
		/// extension throws ArgumentException. clientSubject is only passed on for PEM files.
		/// </summary>
		public void ReadCertificateFile(string path, string password, string clientSubject = "CS_WA")
		{
			if (string.IsNullOrWhiteSpace(path))
			{
				throw new System.ArgumentNullException(nameof(path));
			}
			if (string.IsNullOrWhiteSpace(password))
			{
				throw new System.ArgumentNullException(nameof(password));
			}

			var extension = Path.GetExtension(path);
			if (".pem".Equals(extension, System.StringComparison.OrdinalIgnoreCase))
			{
				ReadPemCertificateFile(path, password, clientSubject);
			}
			else if (".p12".Equals(extension, System.StringComparison.OrdinalIgnoreCase))
			{
				ReadP12CertificateFile(path, password);
			}
			else
			{
				throw new System.ArgumentException($"Cannot read certificate. Unknown file extension {extension}, path {path}");
			}
		}

		private void ReadPemCertificateFile(string path, string password, string clientSubject)
		{
			// The subject is handed to the PEM service before it reads the file.
			_pemCertificateService.SetClientSubject(clientSubject);
			_pemCertificateService.ReadCertificateFile(path, password);
			ClientCertificate = _pemCertificateService.ClientCertificate;
			ServerCertificates = _pemCertificateService.ServerCertificates;
		}

		/// <summary>
		/// Only ClientCertificate is replaced here, loaded as exportable. ServerCertificates keeps
		/// its previous value, which is the empty collection if nothing was read before.
		/// </summary>
		private void ReadP12CertificateFile(string path, string password)
		{
			var bytes = File.ReadAllBytes(path);
			ClientCertificate = new X509Certificate2(bytes, password, X509KeyStorageFlags.Exportable);
		}
	}
}
