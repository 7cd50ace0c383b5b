namespace Solralin.CertificateService_v6_0_1 {
}
