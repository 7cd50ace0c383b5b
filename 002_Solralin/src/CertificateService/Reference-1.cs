namespace Solralin.CertificateService {
}
