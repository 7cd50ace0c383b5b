/*
 * Builds a WorkSessionDto through a callback. BuildWorkSession runs the work-session service with
 * this object as consumer and returns what UseServiceSession stored.
 */
using System;
using JalriNo.PrisaVia.Dto;
using WGCommon.Care;
using WGCommon.Interfaces;

namespace JalriNo.PrisaVia
{
    public class WorkSessionDtoBuilder : IServiceConsumer
    {
        private readonly GetWorkSessionService _workSessionService;
        private readonly IWebcareService _webcareService;
        private WorkSessionDto _myWorkSessionDto;

        public WorkSessionDtoBuilder(GetWorkSessionService workSessionService, IWebcareService webcareService)
        {
            _workSessionService = workSessionService;
            _webcareService = webcareService;
        }

        /// <summary>
        /// Returns null if UseServiceSession was not called during Execute. Reusing one builder
        /// returns the earlier session when no new one arrives.
        /// </summary>
        public WorkSessionDto BuildWorkSession()
        {
            _workSessionService.Execute(_webcareService, this);
            return _myWorkSessionDto;
        }

        public void UseServiceSession(IWorkSession workSession)
        {
            _myWorkSessionDto = new WorkSessionDto(workSession);
        }

        /// <summary>
        /// Only the session callback is supported, so a call to either of the others throws
        /// NotSupportedException out of Execute.
        /// </summary>
        public void UseEsito(IEsitoModificaNumeroScontrino esito)
        {
            throw new NotSupportedException();
        }

        public void UseServiceMovimenti(IMovimentiSenzaScontrino movimenti)
        {
            throw new NotSupportedException();
        }
    }
}
