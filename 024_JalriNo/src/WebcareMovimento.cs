/*
 * Adapts a webcare movement to IMovimento. Each property reads the wrapped proxy object on each
 * access, except the lines, which are copied once.
 */
using System.Linq;
using WGCommon.Interfaces;
using i=JalriNo.it.webcare;

namespace JalriNo
{
    public class WebcareMovimento : IMovimento
    {
        private readonly i.Movimento _movimento;

        public WebcareMovimento(i.Movimento movimento)
        {
            _movimento = movimento;
            // Lines are wrapped eagerly into an array, so later changes to the proxy's righe are
            // not seen; a null righe makes Select throw.
            Righe = movimento.righe.Select(rigaMovimento => new WebcareRigamovimento(rigaMovimento)).ToArray();
        }

        public int IdMovimento
        {
            get { return _movimento.idMovimento; }
        }

        public IRigaMovimento[] Righe { get; private set; }
        
        public string CodiceSanitario
        {
            get { return _movimento.codiceSanitario ?? string.Empty; }
        }

        public string CodiceFiscale
        {
            get { return _movimento.codiceFiscale ?? string.Empty; }
        }

        public System.DateTime Data
        {
            get { return _movimento.dataOra; }
        }
    }
}
