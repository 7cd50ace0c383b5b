/*
 * Presents one line of a movement as record fields. Each property is tagged with a width and an
 * OrderValue. The values step by ten from 0 to 100, so the order of the fields is fixed.
 */
using WGCommon.Interfaces;

namespace JalriNo.PrisaVia.Dto
{
    public class RigaMovimentoDto
    {
        private readonly IRigaMovimento _rigaMovimento;
        private readonly MovimentoDto _movimento;

        /// <summary>
        /// The line's Type is used as an index here: 0 gives "EP" and 2 gives "PP". A value outside
        /// 0 to 4 throws IndexOutOfRangeException when RecordType is read.
        /// </summary>
        private static readonly string[] _recordType = { "EP", "EN", "PP", "QC", "TK" };

        public RigaMovimentoDto(IRigaMovimento rigaMovimento, MovimentoDto movimento)
        {
            _rigaMovimento = rigaMovimento;
            _movimento = movimento;
        }

        [CobolParsingDataAttribute(Len = 2, OrderValue = 0)]
        public string RecordType { get { return _recordType[_rigaMovimento.Type]; } }

        /// <summary>
        /// Header values come from the parent movement, so every row of one movement repeats the
        /// same codes and date.
        /// </summary>
        [CobolParsingDataAttribute(Len = 20, OrderValue = 10)]
        public string CodiceSanitario { get { return _movimento.CodiceSanitario; } }

        [CobolParsingDataAttribute(Len = 16, OrderValue = 20)]
        public string CodiceFiscale { get { return _movimento.CodiceFiscale; } }

        /// <summary>
        /// The format gives the year, month, day, hours, minutes and seconds with no separators,
        /// always 14 characters, which matches Len 14.
        /// </summary>
        [CobolParsingDataAttribute(Len = 14, OrderValue = 30)]
        public string DataMovimento { get { return _movimento.Data.ToString("yyyyMMddHHmmss"); } }

        [CobolParsingDataAttribute(Len = 9, OrderValue = 40)]
        public string Minsan { get { return _rigaMovimento.Minsan; } }

        [CobolParsingDataAttribute(Len = 30, OrderValue = 50)]
        public string CodiceNomenclatore { get { return _rigaMovimento.CodiceNomenclatore; } }

        [CobolParsingDataAttribute(Len = 100, OrderValue = 60)]
        public string DescrizioneNomenclatore { get { return _rigaMovimento.DescrizioneNomenclatore; } }

        [CobolParsingDataAttribute(Len = 4, OrderValue = 70)]
        public int Quantita { get { return _rigaMovimento.Quantita; } }

        /// <summary>
        /// The three amount fields share the same shape of three decimals in a width of eight, but
        /// Importo is a double while the other two are float.
        /// </summary>
        [CobolParsingDataAttribute(DecimalLen = 3, Len = 8, OrderValue = 80)]
        public double Importo { get { return _rigaMovimento.Importo; } }

        [CobolParsingDataAttribute(DecimalLen = 3, Len = 8, OrderValue = 90)]
        public float AliquotaIva { get { return _rigaMovimento.AliquotaIva; } }

        [CobolParsingDataAttribute(DecimalLen = 3, Len = 8, OrderValue = 100)]
        public float Scontrino { get { return _rigaMovimento.Scontrino; } }
    }
}
