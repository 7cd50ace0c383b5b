/*
 * Translates a card certificate read between the adapter and the connector's CertificateService.
 * An adapter request becomes a connector request, and a connector response becomes a list of
 * adapter certificates. Both directions are Map overloads on one class, chosen by their source and
 * destination types. Context supplies the ids that the connector call carries.
 */
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using Solralin.CertificateService;
using System;
using System.Linq;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping;

internal class ReadCardCertificateMapper : IMapper<global::SolralinAdapter.TiCommunication.Requests.ReadCardCertificateRequest, global::Solralin.CertificateService.ReadCardCertificateRequest>, IMapper<global::Solralin.CertificateService.ReadCardCertificateResponse, global::SolralinAdapter.TiCommunication.Responses.ReadCardCertificateResponse>
{
	/// <summary>
	/// Builds a connector request for exactly one certificate reference; the card's
	/// authentication (AUT, CH_AUT*) or encryption (CH_ENC*) certificate; an undefined reference throws NotImplementedException.
	/// </summary>
	public global::Solralin.CertificateService.ReadCardCertificateRequest Map(global::SolralinAdapter.TiCommunication.Requests.ReadCardCertificateRequest source, Context context)
	{
		return new global::Solralin.CertificateService.ReadCardCertificateRequest
		{
			ReadCardCertificate = new global::Solralin.CertificateService.ReadCardCertificate
			{
				// The card handle passes through unchanged. The ContextType below fills client
				// system, workplace and mandant from Context and leaves UserId unset.
				CardHandle = source.CardHandle,
				CertRefList = [
				source.Reference switch
				{
					CertificateReference.AUT or CertificateReference.C_AUT_CMS_2048 or CertificateReference.CH_AUT or CertificateReference.CH_AUT_ALT => ReadCardCertificateCertRef.CAUT,
					CertificateReference.CH_ENC or CertificateReference.CH_ENC_ALT => ReadCardCertificateCertRef.CENC,
					_ => throw new NotImplementedException()
				}
				],
				Context = new ContextType
				{
					ClientSystemId = context.ClientSystemId,
					WorkplaceId = context.WorkplaceId,
					MandantId = context.MandantId
				}
			}
		};
	}

	public global::SolralinAdapter.TiCommunication.Responses.ReadCardCertificateResponse Map(global::Solralin.CertificateService.ReadCardCertificateResponse source, Context context)
	{
		// Each X509DataInfo entry becomes a Certificate made of its X509Certificate and the serial
		// number from X509IssuerSerial, in the connector's order; Context is not used here.
		return new global::SolralinAdapter.TiCommunication.Responses.ReadCardCertificateResponse(
			source.X509DataInfoList
				.Select(x => new global::SolralinAdapter.TiCommunication.Responses.Certificate(x.X509Data.X509Certificate, x.X509Data.X509IssuerSerial.X509SerialNumber))
				.ToArray()
		);
	}
}
