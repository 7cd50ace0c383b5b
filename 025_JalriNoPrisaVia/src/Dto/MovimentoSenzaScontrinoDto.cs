/*
 * Read-only wrapper around an IMovimentiSenzaScontrino taken at construction.
 */
using System.Collections.Generic;
using WGCommon.Interfaces;

namespace JalriNo.PrisaVia.Dto
{
    public class MovimentoSenzaScontrinoDto
    {
        private const int RecordVersion = 1;
        private readonly IMovimentiSenzaScontrino _movimentiSenzaScontrino;
        private const int RecordLength = 256;

        public MovimentoSenzaScontrinoDto(IMovimentiSenzaScontrino movimentiSenzaScontrino)
        {
            _movimentiSenzaScontrino = movimentiSenzaScontrino;
        }

        public List<MovimentoSenzaScontrino> Movimenti
        {
            // Reads the wrapped object's list on every access; nothing is cached here.
            get { return _movimentiSenzaScontrino.Movimenti; }
        }
    }
}
