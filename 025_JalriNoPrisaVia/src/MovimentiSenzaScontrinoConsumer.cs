/*
 * Collects the movements without a receipt through a callback. BuildMovimentoDto runs the service
 * and passes this object as the consumer. It then returns the DTO that UseServiceMovimenti stored
 * during that run.
 */
using System;
using WGCommon.Care;
using WGCommon.Interfaces;
using JalriNo.PrisaVia.Dto;

namespace JalriNo.PrisaVia
{
    public class MovimentiSenzaScontrinoConsumer : IServiceConsumer
    {
        private readonly GetMovimentiSenzaScontrinoService _getMovimentiSenzaScontrino;
        private readonly IWebcareService _webcareService;
        /// <summary>
        /// Set only by UseServiceMovimenti and never cleared. It stays null until that callback
        /// runs, and a later run with no callback returns the earlier DTO.
        /// </summary>
        private MovimentoSenzaScontrinoDto _movimentoDto;

        public MovimentiSenzaScontrinoConsumer(GetMovimentiSenzaScontrinoService movimentiSenzaScontrinoService, IWebcareService webcareService)
        {
            _getMovimentiSenzaScontrino = movimentiSenzaScontrinoService;
            _webcareService = webcareService;
        }

        public MovimentoSenzaScontrinoDto BuildMovimentoDto()
        {
            _getMovimentiSenzaScontrino.Execute(_webcareService, this);
            return _movimentoDto;
        }

        /// <summary>
        /// This consumer handles only movement lists. A service that calls either of the other two
        /// callbacks gets NotSupportedException, which ends Execute.
        /// </summary>
        public void UseServiceSession(IWorkSession workSession)
        {
            throw new NotSupportedException();
        }

        public void UseEsito(IEsitoModificaNumeroScontrino esito)
        {
            throw new NotSupportedException();
        }

        public void UseServiceMovimenti(IMovimentiSenzaScontrino movimenti)
        {
            _movimentoDto = new MovimentoSenzaScontrinoDto(movimenti);
        }
    }
}
