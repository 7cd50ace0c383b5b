/*
 * Adapts a webcare movement line to IRigaMovimento; every property reads the wrapped proxy line at
 * call time, with casts to the interface's numeric types.
 */
using System;
using WGCommon.Interfaces;
using i=JalriNo.it.webcare;

namespace JalriNo
{
    public class WebcareRigamovimento : IRigaMovimento
    {
        private readonly i.RigaMovimento _rigaMovimento;

        public WebcareRigamovimento(i.RigaMovimento rigaMovimento)
        {
            _rigaMovimento = rigaMovimento;
        }

        public string Minsan
        {
            // Minsan is taken from the proxy's codiceParaf field, not from a field of the same
            // name.
            get { return _rigaMovimento.codiceParaf; }
        }

        public string CodiceNomenclatore
        {
            get { return _rigaMovimento.codiceNomenclatore; }
        }

        public string DescrizioneNomenclatore
        {
            get { return _rigaMovimento.descrizioneNomenclatore; }
        }

        public int Quantita
        {
            get { return _rigaMovimento.quantita; }
        }

        public double Importo
        {
            get { return (double)_rigaMovimento.importo; }
        }

        public float AliquotaIva
        {
            get { return (float)_rigaMovimento.aliquotaIva; }
        }

        public float Scontrino
        {
            get { return (float)_rigaMovimento.scontrino; }
        }

        public int Type
        {
            // Type returns tipo as an int through an explicit cast.
            get { return (int)_rigaMovimento.tipo; }
        }
    }
}
