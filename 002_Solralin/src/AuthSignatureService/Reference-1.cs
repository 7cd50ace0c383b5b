namespace Solralin.AuthSignatureService {
}
