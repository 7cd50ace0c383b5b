/*
 * Wraps one movement and exposes its header fields along with one RigaMovimentoDto per line.
 */
using System;
using System.Linq;
using WGCommon.Interfaces;

namespace JalriNo.PrisaVia.Dto
{
    public class MovimentoDto
    {
        private readonly IMovimento _movimento;
        private readonly WorkSessionDto _workSessionDto;

        public MovimentoDto(IMovimento movimento, WorkSessionDto workSessionDto)
        {
            _movimento = movimento;
            _workSessionDto = workSessionDto;
            // The fields are set before the rows are built, because each row gets this parent and
            // reads its codes and date from it whenever asked.
            Righe = movimento.Righe.Select(rigaMovimento => new RigaMovimentoDto(rigaMovimento, this)).ToArray();
        }

        public RigaMovimentoDto[] Righe { get; private set; }

        public string CodiceSanitario { get { return _movimento.CodiceSanitario; } }
        public string CodiceFiscale { get { return _movimento.CodiceFiscale; } }
        public DateTime Data { get { return _movimento.Data; } }
    }
}
