/*
 * Wraps the array of movement ids returned by the webcare query for movements without a receipt,
 * building one MovimentoSenzaScontrino per id in array order.
 */
using System.Collections.Generic;
using WGCommon.Interfaces;

namespace JalriNo
{
    public class WebcareMovimentiSenzaScontrino : IMovimentiSenzaScontrino
    {
        private readonly int[] _movimentiSenzaScontrino;

        public WebcareMovimentiSenzaScontrino(int[] movimentiSenzaScontrino)
        {
            _movimentiSenzaScontrino = movimentiSenzaScontrino;

            Movimenti = new List<MovimentoSenzaScontrino>();
            // A null array makes this loop throw.
            foreach(var id in movimentiSenzaScontrino)
            {
                Movimenti.Add(new MovimentoSenzaScontrino() { IdMovimento = id});
            }            
        }

        public List<MovimentoSenzaScontrino> Movimenti { get;set;}
    }
}
