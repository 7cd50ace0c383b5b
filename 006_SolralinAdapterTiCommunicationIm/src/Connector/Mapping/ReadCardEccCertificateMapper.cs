/*
 * Performs the same card certificate translation as the CertificateService mapper, but against the
 * v6_0_1 service types and with the request marked for ECC. The request and response directions
 * are two Map overloads on one class, chosen by type.
 */
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using Solralin.CertificateService_v6_0_1;
using System;
using System.Linq;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping
{
	internal class ReadCardEccCertificateMapper : IMapper<global::SolralinAdapter.TiCommunication.Requests.ReadCardCertificateRequest, global::Solralin.CertificateService_v6_0_1.ReadCardCertificateRequest>, IMapper<global::Solralin.CertificateService_v6_0_1.ReadCardCertificateResponse, global::SolralinAdapter.TiCommunication.Responses.ReadCardCertificateResponse>
	{
		public global::Solralin.CertificateService_v6_0_1.ReadCardCertificateRequest Map(global::SolralinAdapter.TiCommunication.Requests.ReadCardCertificateRequest source, Context context)
		{
			return new global::Solralin.CertificateService_v6_0_1.ReadCardCertificateRequest
			{
				ReadCardCertificate = new global::Solralin.CertificateService_v6_0_1.ReadCardCertificate
				{
					// Exactly one certificate reference is sent. AUT, C_AUT_CMS_2048, CH_AUT and
					// CH_AUT_ALT become CAUT, CH_ENC and CH_ENC_ALT become CENC, and any other
					// reference throws NotImplementedException.
					CardHandle = source.CardHandle,
					CertRefList = [
					source.Reference switch
					{
						CertificateReference.AUT or CertificateReference.C_AUT_CMS_2048 or CertificateReference.CH_AUT or CertificateReference.CH_AUT_ALT => ReadCardCertificateCertRef.CAUT,
						CertificateReference.CH_ENC or CertificateReference.CH_ENC_ALT => ReadCardCertificateCertRef.CENC,
						_ => throw new NotImplementedException()
					}
				],
					Context = new global::Solralin.CertificateService_v6_0_1.ContextType
					{
						// UserId is not copied. After the context, Crypt is set to ECC together
						// with CryptSpecified = true, because a false Specified flag would leave
						// the optional Crypt value out of the serialized request.
						ClientSystemId = context.ClientSystemId,
						WorkplaceId = context.WorkplaceId,
						MandantId = context.MandantId
					},
					Crypt = global::Solralin.CertificateService_v6_0_1.CryptType.ECC,
					CryptSpecified = true
				}
			};
		}

		public global::SolralinAdapter.TiCommunication.Responses.ReadCardCertificateResponse Map(global::Solralin.CertificateService_v6_0_1.ReadCardCertificateResponse source, Context context)
		{
			// Each returned X509DataInfo becomes a Certificate of its certificate data and serial
			// number, in the connector's order.
			return new global::SolralinAdapter.TiCommunication.Responses.ReadCardCertificateResponse(
				source.X509DataInfoList
					.Select(x => new global::SolralinAdapter.TiCommunication.Responses.Certificate(x.X509Data.X509Certificate, x.X509Data.X509IssuerSerial.X509SerialNumber))
					.ToArray()
			);
		}
	}
}
