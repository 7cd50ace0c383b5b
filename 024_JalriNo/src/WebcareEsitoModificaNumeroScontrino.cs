/*
 * Turns a webcare receipt-change result into either a silent return or a JalriNoException whose
 * Italian message is chosen by the result value. Only Ok passes; every other value throws,
 * including values the switch does not list.
 */
using WGCommon.Exceptions;
using WGCommon.Interfaces;
using i=JalriNo.it.webcare;

namespace JalriNo
{
    internal class WebcareEsitoModificaNumeroScontrino : IEsitoModificaNumeroScontrino
    {
        private readonly i.EsitoModificaNumeroScontrino _esito;

        public WebcareEsitoModificaNumeroScontrino(i.EsitoModificaNumeroScontrino esito)
        {
            _esito = esito;
        }

        public void EvaluateErrors(string username,string pin, string numeroScontrino)
        {
            if (_esito.Esito == i.EsitoModificaNumeroScontrinoEnum.Ok)
            {
                return;
            }

            string message = string.Empty;
           
            // Each listed result gets its own text, some with the username, the receipt number or
            // the movement id carried in the result; the pin never appears in any message.
            switch (_esito.Esito)
            {
                case i.EsitoModificaNumeroScontrinoEnum.AutenticazioneErrata:
                    message = $"Invio scontrino. Username {username} e Password non validi";
                    break;
                case i.EsitoModificaNumeroScontrinoEnum.ErroreSconosciuto:
                    message = $"Invio scontrino. Errore Sconosciuto";
                    break;
                case i.EsitoModificaNumeroScontrinoEnum.GiaContabilizzato:
                    // For example, result GiaContabilizzato with movement id 42 and receipt number
                    // A17 gives a message naming movement 42, receipt A17 and its
                    // already-accounted state.
                    message = $"Invio scontrino. idmovimento {_esito.IdMovimento} con numero scontrino { numeroScontrino} già contabilizzato";
                    break;
                case i.EsitoModificaNumeroScontrinoEnum.MovimentoNonDiCeliachiaLombardia:
                    message = $"Invio scontrino. idmovimento {_esito.IdMovimento} non di celiachia Lombardia";
                    break;
                case i.EsitoModificaNumeroScontrinoEnum.NumeroScontrinoVuotoOTroppoLungo:
                    message = $"Invio scontrino. Numero scontrino {numeroScontrino} vuoto o troppo lungo";
                          break;
                case i.EsitoModificaNumeroScontrinoEnum.SconosciutoOAltraFarmacia:
                    message = $"Invio scontrino. Numero di movimento {_esito.IdMovimento} non esistente.";
                    break;
                case i.EsitoModificaNumeroScontrinoEnum.UsoScontrinoNonAttivato:
                    message = $"Invio scontrino. Uso scontrino non attivato";
                    break;
                // Any result value not listed above falls here and still throws, with a generic
                // message.
                default:
                    message = $"Invio scontrino. Esito operazione non conteplato";
                    break;
            }

            throw new JalriNoException(message);
        }
    }
    
}
