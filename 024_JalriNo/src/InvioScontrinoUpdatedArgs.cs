/*
 * Carries the movement id and the receipt number sent for it, as event data raised after each
 * receipt submission for a movement.
 */
using System;

namespace JalriNo
{
    public class InvioScontrinoUpdatedArgs : EventArgs
    {
        public int IdMovimento
        {
            get;
            set;
        }
        
        public string NumeroScontrino
        {
            get;
            set;
        }

        public InvioScontrinoUpdatedArgs(int idMovimento, string numeroScontrino)
        {
            this.IdMovimento = idMovimento;
            this.NumeroScontrino = numeroScontrino;
        }
    }
}
