/*
 * Adapts a webcare work session to IWorkSession, wrapping its movements once at construction and
 * passing the GUID through from the proxy.
 */
using System.Linq;
using WGCommon.Interfaces;
using System.Collections.Generic;
using i=JalriNo.it.webcare;

namespace JalriNo
{
    public class WebcareWorkSession : IWorkSession
    {
        private readonly i.WorkSession _workSession;

        public WebcareWorkSession(i.WorkSession workSession)
        {
            _workSession = workSession;
            // A null movimenti array makes Select throw.
            Movimenti = new List<IMovimento>(workSession.movimenti.Select(movimento => new WebcareMovimento(movimento)).ToArray());
        }

        public List<IMovimento> Movimenti { get;set; }

        public string Guid
        {
            get { return _workSession.GUID; }
        }
    }
}
