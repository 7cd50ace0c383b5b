namespace Solralin.CardService {
}
