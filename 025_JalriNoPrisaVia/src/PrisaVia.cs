using System;
using System.IO;
using System.Linq;
using System.Reflection;
using WGCommon.Care;
using JalriNo.PrisaVia.Dto;
using log4net;
using JalriNo.PrisaVia.Factory;
using WGCommon.Exceptions;
using WGCommon;
using WGCommon.Listino;
using WGGOpenCare;
using LibCNS.Core;
using LibCNS.Common;

namespace JalriNo.PrisaVia
{
    /// <summary>
    /// PrisaVia concretizza lo scambio di informazioni tra 
    /// gli assistiti e la farmacia dei servizi
    /// </summary>
    public class PrisaVia
    {
        /// <summary>
        /// Shared worker for the GOpenCare downloads; it holds no state, so one instance serves
        /// every call.
        /// </summary>
        private readonly Client _client;
        private readonly string _assemblyResolvePath;
        private readonly string _station;
        private readonly LibCNSCore _libCNS;
        /// <summary>
        /// Not readonly because it is assigned in CreateLog, after the assembly resolver is in
        /// place.
        /// </summary>
        private ILog _log;

        /// <summary>
        /// Crea una nuova istanza della classe PrisaVia.
        /// </summary>
        /// <param name="assemblyResolvePath">Path logico al file dll</param>
        /// <param name="station">Stringa di identificazione della postazione</param>
        public PrisaVia(string assemblyResolvePath, string station)
        {
            _assemblyResolvePath = assemblyResolvePath;
            _station = station;

            // The resolver must be registered before anything that may load dependency assemblies,
            // log4net included, so this call stays first.
            ConfigureAssemblyResolve();
            // Logging is set up before the card reader and the client are built, so their failures
            // can already be logged.
            CreateLog();

            _libCNS = new LibCNSCore();

            _client = new Client();
            // The security protocols are set process-wide at construction, before any web call is
            // made.
            new WebConnectorHelper().SetSecurityProtocols();
        }

        #region WebCare

        /// <summary>
        /// Invio scontrino.
        /// </summary>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public int InvioScontrino(string username, string password, string webUrl, string guid, string numeroScontrino)
        {
            try
            {
                // This path always uses the WebCare server, whatever server the guid comes from.
                var webcareService = CreateService(ServerTypeEnum.WebCare);
                var workSessionService = new GetWorkSessionService(username, password, webUrl, guid);

                var scontrinoUpdater = new ScontrinoUpdater(username, password, numeroScontrino, webcareService, null);

                // Counted through the event, so the total only includes updates the updater
                // actually raised.
                var scontrinoCounter = 0;
                
                workSessionService.GotWorkSession += (sender, args) => _log.InfoFormat("Ottenuta la sessione webcare con guid {0}", args.Guid);
                scontrinoUpdater.InvioScontrinoUpdated += (sender, args) =>
                {
                    scontrinoCounter++;
                    _log.InfoFormat("Aggiornato movivento {0} con scontrino {1}",args.IdMovimento,args.NumeroScontrino);
                };


                // The handlers must be attached before Execute, because the events fire during
                // this call.
                workSessionService.Execute(webcareService, scontrinoUpdater);
                _log.InfoFormat("Operazione di aggiornamento scontrino {0}, guid {1} riuscita con successo. {2} Movimenti aggiornati. Server {3}"
                    , numeroScontrino, guid, scontrinoCounter, webUrl);
                _log.Info("#".PadRight(120, '#'));

                return scontrinoCounter;
            }
            catch (Exception e)
            {
                _log.Error(e.Message, e);
                throw;
            }
        }
        #endregion

        #region GOpenCare

        /// <summary>
        /// GetContabilizzazioniGOpenCare.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="dataDa"></param>
        /// <param name="dataA"></param>
        /// <param name="webUrl"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        public void GetContabilizzazioniGOpenCare(string username, string password, string dataDa, string dataA,
            string webUrl, string outputFilePath)
        {
            try
            {
                _client.GetContabilizzazioniGOpenCare(username, password, dataDa, dataA, webUrl, outputFilePath);
            }
            catch (Exception e)
            {
                _log.Error(e.Message, e);
                throw;
            }
        }

        /// <summary>
        /// WorkSessionContabilizzazioneGOpenCare.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="dataDa"></param>
        /// <param name="dataA"></param>
        /// <param name="webUrl"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        public void WorkSessionContabilizzazioneGOpenCare(string username, string password, string dataDa, string dataA,
            string webUrl, string outputFilePath)
        {
            try
            {
                _client.GetContabilizzazioniGOpenCare(username, password, dataDa, dataA, webUrl, outputFilePath, true);
            }
            catch (Exception e)
            {
                _log.Error(e.Message, e);
                throw;
            }
        }

        /// <summary>
        /// GetErogazioniGOpenCare.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="dataDa"></param>
        /// <param name="dataA"></param>
        /// <param name="webUrl"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        public void GetErogazioniGOpenCare(string username, string password, string dataDa, string dataA,
            string webUrl, string outputFilePath)
        {
            try
            {
                _client.GetErogazioniGOpenCare(username, password, dataDa, dataA, webUrl, outputFilePath);
            }
            catch (Exception e)
            {
                _log.Error(e.Message, e);
                throw;
            }
        }
        #endregion

        #region tessere
        /// <summary>
        /// Legge una tessera
        /// </summary>
        /// <param name="outMsg">dati tessera [PAN[40]][PS_CNS[20]][Nome[20]][Cognome[20]][Sesso[1]][CF[16]][DataNascita[8 YYYYMMA]]</param>
        /// <returns>esito operazione</returns>
        public bool LeggiTessera(out string outMsg)
        {
            _log.Info("LeggiTessera(): start");

            bool ret = false;
            outMsg = string.Empty;

            try
            {
                outMsg = _libCNS.GetCNSCardData();
                ret = true;
            }
            catch (SmartCardException ex)
            {
                outMsg = ex.Message;
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message ?? "", ex);
                outMsg = ex.Message;
            }
            finally
            {
                // The card data is logged on success as well, so the log holds the full outMsg
                // content.
                _log.Info($"result[{ret}] outMsg [{outMsg}]");
                _log.Info("LeggiTessera(): end");
            }

            return ret;
        }
        #endregion

        #region Login/workingSession

        /// <summary>
        /// Ottiene il goken conla login di Gopencare
        /// </summary>
        /// <param name="username">Username gopencare</param>
        /// <param name="password">Password gopencare</param>
        /// <param name="endpoint">Endpoint gopencare</param>
        /// <returns></returns>
        public string LoginGOpenCare(string username, string password, string endpoint)
        {
            try
            {
                var serviceGoClient = new GOpenCareClientV2(endpoint);
                var tokenService = new GetTokenService(username, password);

                return tokenService.GetToken(serviceGoClient);
            }
            catch (Exception e)
            {
                _log.Error(e.Message, e);
                throw;
            }
        }


        /// <summary>
        /// Ritorna la sessione di lavoro
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="guid"></param>
        /// <param name="endpoint"></param>
        /// <param name="serverType"></param>
        /// <returns></returns>
        public WorkSessionDto GetWorkingSession(string username, string password, string guid, string endpoint, ServerTypeEnum serverType)
        {
            try
            {
                var service = CreateService(serverType);
                var workSessionService = new GetWorkSessionService(username, password, endpoint, guid);

                return RunGetWorkingSessionService(workSessionService, service);
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Ritorna la sessione di lavoro
        /// </summary>
        /// <param name="token"></param>
        /// <param name="guid"></param>
        /// <param name="endpoint"></param>
        /// <param name="serverType"></param>
        /// <returns></returns>
        public WorkSessionDto GetWorkingSessionV2(string token, string guid, string endpoint, ServerTypeEnum serverType)
        {
            try
            {
                // A token login picks the GOpenCare V2 service; the server type only decides
                // between WebCare and GOpenCare.
                var service = CreateService(serverType, LoginTypeEnum.Token);
                var workSessionService = new GetWorkSessionService(token, guid, endpoint);

                return RunGetWorkingSessionService(workSessionService, service);
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Shared by the password and token paths. The result is null if the service never calls
        /// back UseServiceSession.
        /// </summary>
        private WorkSessionDto RunGetWorkingSessionService(GetWorkSessionService workSessionService, WGCommon.Interfaces.IWebcareService service)
        {
            workSessionService.GotWorkSession += (sender, args) => _log.Info("Ottenuta la sessione webcare con guid " + args.Guid);

            var workSessionDtoBuilder = new WorkSessionDtoBuilder(workSessionService, service);
            return workSessionDtoBuilder.BuildWorkSession();
        }

        /// <summary>
        /// Ritorna la sessione di lavoro in un file di testo
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="guid"></param>
        /// <param name="endpoint"></param>
        /// <param name="serverType"></param>
        /// <param name="outFilename"></param>
        public void GetWorkingSessionAsTxt(string username, string password, string guid, string endpoint,
            ServerTypeEnum serverType, ref string outFilename)
        {
            var workSession = GetWorkingSession(username, password, guid, endpoint,
                serverType);
            ExecuteGetWorkingSessionAsTxt(workSession, ref outFilename);
        }

        /// <summary>
        /// Ritorna la sessione di lavoro in un file di testo
        /// </summary>
        /// <param name="token"></param>
        /// <param name="guid"></param>
        /// <param name="endpoint"></param>
        /// <param name="serverType"></param>
        /// <param name="outFilename"></param>
        public void GetWorkingSessionAsTxtV2(string token, string guid, string endpoint,
            ServerTypeEnum serverType, ref string outFilename)
        {
            var workSession = GetWorkingSessionV2(token, guid, endpoint,
                serverType);
            ExecuteGetWorkingSessionAsTxt(workSession, ref outFilename);
        }


        private void ExecuteGetWorkingSessionAsTxt(WorkSessionDto workSession, ref string outFilename)
        {
            try
            {
                _log.Info("Creato oggetto serializzabile per la sessione webcare con guid " + workSession.Guid);

                // Tabs and other whitespace do not count as blank here; only plain spaces do.
                if (IsNullOrEmptyOrSpaces(outFilename))
                {
                    // A name that is only spaces is replaced here, so the caller can pass such a
                    // value to ask for a generated name.
                    outFilename = AssignFilename(workSession.Guid);
                }

                _log.Info("Serializzazione dell'oggetto ricevuto in " + outFilename);

                workSession.ToTxt(outFilename);

                _log.Info("Serializzazione completata in " + outFilename);
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message, ex);
                throw;
            }
        }
        #endregion

        #region Listino

        /// <summary>
        /// Carica il listino sul server remoto.
        /// </summary>
        /// <param name="username">Username del farmacista per autenticarsi sul server remoto.</param>
        /// <param name="password">Password del farmacista per autenticarsi sul server remoto.</param>
        /// <param name="tokenIdFarmacia"></param>
        /// <param name="clientId"></param>
        /// <param name="endpoint">Endpoint del web service da contattare.</param>
        /// <param name="serverType">Indice del web service da utilizzare</param>
        /// <param name="inputFilePath">Path del file in cui &#232; contenuto il listino da inviare al server remoto.</param>
        /// <param name="response">xml di risposta</param>
        /// <returns>True se l'operazione si &#232; conclusa con successo, altrimenti false.</returns>
        public bool CaricaListino(string username, string password, string tokenIdFarmacia, string clientId, string endpoint,
            WGCommon.Enums.ListinoServerType serverType, string inputFilePath, out string response)
        {
            try
            {
                _log.Info($"CaricaListino(): start: username[{username}] password[***] tokenIdFarmacia[{tokenIdFarmacia}] clientId[{clientId}] endpoint[{endpoint}] serverType[{serverType}] inputFilePath[{inputFilePath}]");

                var fileContent = File.ReadAllText(inputFilePath);
                // The file must be XML with root "Listino" holding a list of ProdottoListino; any
                // parse error ends in a false return.
                var listinoDiCaricare = XmlSerialization.Deserialize<System.Collections.Generic.List<ProdottoListino>>(fileContent, Consts.ListinoXmlRoot);

                var service = new JalriNo.PrisaVia.Factory.ListinoServiceFactory(username, password, tokenIdFarmacia, clientId, endpoint)
                    .Create(serverType);


                response = service.CaricaListino(listinoDiCaricare);
                
                _log.Info("CaricaListino(): response[" + response + "]");
                return true;
            }
            catch(Exception ex)
            {
                _log.Error(ex.Message ?? "", ex);
                response = ex.Message;
                return false;
            }
            finally
            {
                _log.Info("CaricaListino(): end");
            }
        }

        /// <summary>
        /// Scarica il listino dal server remoto.
        /// </summary>
        /// <param name="username">Username del farmacista per autenticarsi sul server remoto.</param>
        /// <param name="password">Password del farmacista per autenticarsi sul server remoto.</param>
        /// <param name="tokenIdFarmacia"></param>
        /// <param name="clientId"></param>
        /// <param name="endpoint">Endpoint del web service da contattare.</param>
        /// <param name="serverType">Indice del web service da utilizzare</param>
        /// <param name="outputFilePath">Path del file in cui verr&#224; salvato il Listino ricevuto dal server remoto.</param>
        /// <param name="response">xml di risposta</param>
        /// <returns>True se l'operazione si &#232; conclusa con successo, altrimenti false.</returns>
        public bool ScaricaListino(string username, string password, string tokenIdFarmacia, string clientId, string endpoint,
            WGCommon.Enums.ListinoServerType serverType, string outputFilePath, out string response)
        {
            try
            {
                _log.Info($"ScaricaListino(): start: username[{username}] password[***] tokenIdFarmacia[{tokenIdFarmacia}] clientId[{clientId}] endpoint[{endpoint}] serverType[{serverType}] outputFilePath[{outputFilePath}]");

                var service = new JalriNo.PrisaVia.Factory.ListinoServiceFactory(username, password, tokenIdFarmacia, clientId, endpoint)
                    .Create(serverType);

                var listinoScaricato = service.ScaricaListino();

                // Written before the log line, so a write error returns false even though the
                // download succeeded.
                File.WriteAllText(outputFilePath, listinoScaricato);
                // On success response is empty; the payload goes only to the output file.
                response = "";

                _log.Info("ScaricaListino(): listino:" + Environment.NewLine + listinoScaricato);
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message ?? "", ex);
                response = ex.Message;
                return false;
            }
            finally
            {
                _log.Info("ScaricaListino(): end");
            }
        }

        /// <summary>
        /// Scarica la lista delle erogazioni.
        /// </summary>
        /// <param name="username">Username del farmacista per autenticarsi sul server remoto.</param>
        /// <param name="password">Password del farmacista per autenticarsi sul server remoto.</param>
        /// <param name="tokenIdFarmacia"></param>
        /// <param name="clientId"></param>
        /// <param name="endpoint">Endpoint del web service da contattare.</param>
        /// <param name="serverType">Indice del web service da utilizzare</param>
        /// <param name="mode"></param>
        /// <param name="dataInizio"></param>
        /// <param name="dataFine"></param>
        /// <param name="outputFilePath">Path del file in cui verr&#224; salvato il Listino ricevuto dal server remoto.</param>
        /// <param name="response">xml di risposta</param>
        /// <returns>True se l'operazione si &#232; conclusa con successo, altrimenti false.</returns>
        public bool ListaErogazioni(string username, string password, string tokenIdFarmacia, string clientId, string endpoint,
            WGCommon.Enums.ListinoServerType serverType, int mode, string dataInizio, string dataFine, string outputFilePath, out string response)
        {
            try
            {
                _log.Info($"ListaErogazioni(): start: username[{username}] password[***] tokenIdFarmacia[{tokenIdFarmacia}] clientId[{clientId}] endpoint[{endpoint}] serverType[{serverType}] mode[{mode}] dataInizio[{dataInizio}] dataFine[{dataFine}] outputFilePath[{outputFilePath}]");

                var service = new JalriNo.PrisaVia.Factory.ListinoServiceFactory(username, password, tokenIdFarmacia, clientId, endpoint)
                    .Create(serverType);

                // Empty or blank dates become null and are passed on as such; other strings are
                // parsed with the current culture, and a bad value gives a false return.
                DateTime? inizio = String.IsNullOrEmpty((dataInizio??"").Trim()) ? null : (DateTime?)DateTime.Parse(dataInizio);
                DateTime? fine = String.IsNullOrEmpty((dataFine??"").Trim()) ? null : (DateTime?)DateTime.Parse(dataFine);

                var erogazioni = service.ListaErogazioni(mode, inizio, fine);

                File.WriteAllText(outputFilePath, erogazioni);

                _log.Info("ListaErogazioni(): erogazioni:" + Environment.NewLine + erogazioni);
                response = "";
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message ?? "", ex);
                response = ex.Message;
                return false;
            }
            finally
            {
                _log.Info("ListaErogazioni(): end");
            }
        }

        /// <summary>
        /// Scarica la lista delle erogazioni.
        /// </summary>
        /// <param name="username">Username del farmacista per autenticarsi sul server remoto.</param>
        /// <param name="password">Password del farmacista per autenticarsi sul server remoto.</param>
        /// <param name="tokenIdFarmacia"></param>
        /// <param name="clientId"></param>
        /// <param name="endpoint">Endpoint del web service da contattare.</param>
        /// <param name="serverType">Indice del web service da utilizzare</param>
        /// <param name="dataInizio"></param>
        /// <param name="dataFine"></param>
        /// <param name="outputFilePath">Path del file in cui verr&#224; salvato il Listino ricevuto dal server remoto.</param>
        /// <param name="response">xml di risposta</param>
        /// <returns>True se l'operazione si &#232; conclusa con successo, altrimenti false.</returns>
        public bool ListaEventiErogazione(string username, string password, string tokenIdFarmacia, string clientId, string endpoint,
            WGCommon.Enums.ListinoServerType serverType, string dataInizio, string dataFine, string outputFilePath, out string response)
        {
            try
            {
                _log.Info($"ListaEventiErogazione(): start: username[{username}] password[***] tokenIdFarmacia[{tokenIdFarmacia}] clientId[{clientId}] endpoint[{endpoint}] serverType[{serverType}] dataInizio[{dataInizio}] dataFine[{dataFine}] outputFilePath[{outputFilePath}]");

                var service = new JalriNo.PrisaVia.Factory.ListinoServiceFactory(username, password, tokenIdFarmacia, clientId, endpoint)
                    .Create(serverType);

                // Both dates are required here: empty text fails the parse and returns false.
                DateTime inizio = DateTime.Parse(dataInizio);
                DateTime fine = DateTime.Parse(dataFine);

                var eventierogazione = service.ListaEventiErogazione(inizio, fine);

                File.WriteAllText(outputFilePath, eventierogazione);

                _log.Info("ListaEventiErogazione(): eventierogazione:" + Environment.NewLine + eventierogazione);
                response = "";
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message ?? "", ex);
                response = ex.Message;
                return false;
            }
            finally
            {
                _log.Info("ListaEventiErogazione(): end");
            }
        }


        /// <summary>
        /// Verifica la login della farmacia.
        /// </summary>
        /// <param name="username">Username del farmacista per autenticarsi sul server remoto.</param>
        /// <param name="password">Password del farmacista per autenticarsi sul server remoto.</param>
        /// <param name="tokenIdFarmacia"></param>
        /// <param name="clientId"></param>
        /// <param name="endpoint">Endpoint del web service da contattare.</param>
        /// <param name="serverType">Indice del web service da utilizzare</param>
        /// <param name="response">xml di risposta</param>
        /// <param name="tokenIdFarmaciaEncoded"></param>
        /// <returns>True se l'operazione si &#232; conclusa con successo, altrimenti false.</returns>
        public bool LoginTicket(string username, string password, string tokenIdFarmacia, string clientId, string endpoint,
            WGCommon.Enums.ListinoServerType serverType, out string response, out string tokenIdFarmaciaEncoded)
        {
            try
            {
                // Set before the try body runs so the out parameter is assigned on every path.
                tokenIdFarmaciaEncoded = String.Empty;
                _log.Info($"LoginTicket(): start: username[{username}] password[***] tokenIdFarmacia[{tokenIdFarmacia}] clientId[{clientId}] endpoint[{endpoint}] serverType[{serverType}]");

                var service = new JalriNo.PrisaVia.Factory.ListinoServiceFactory(username, password, tokenIdFarmacia, clientId, endpoint)
                    .Create(serverType);

                response = service.LoginTicket(out tokenIdFarmaciaEncoded);

                _log.Info("LoginTicket(): response:" + response);
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message ?? "", ex);
                tokenIdFarmaciaEncoded = String.Empty;
                response = ex.Message;
                return false;
            }
            finally
            {
                _log.Info("LoginTicket(): end");
            }
        }

        #endregion
        #region non usati

        /// <summary>
        /// numMovimenti is assigned only after the folder check, so the check throws before any
        /// remote call is made.
        /// </summary>
        public MovimentoSenzaScontrinoDto GetMovimentiSenzaScontrino(string username, string password, string dataDa, string dataA,
        string webUrl, string outputFilePath, out int numMovimenti)
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(outputFilePath)))
                {
                    var msg = "Invocato metodo GetMovimentiSenzaScontrino: La cartella di destinazione non esiste (" + outputFilePath + ")";
                    _log.Error(msg);
                    throw new WrongParametersException("La cartella di destinazione non esiste");
                }

                numMovimenti = 0;

                var webcareService = CreateService(ServerTypeEnum.WebCare);

                var getMovimentiSenzaScontrino = new GetMovimentiSenzaScontrinoService(username, password, webUrl, dataDa, dataA, outputFilePath);
                var movimentiConsumer = new MovimentiSenzaScontrinoConsumer(getMovimentiSenzaScontrino, webcareService);

                var myMovimentoDto = movimentiConsumer.BuildMovimentoDto();
                numMovimenti = myMovimentoDto.Movimenti.Count;

                return myMovimentoDto;
            }
            catch (Exception e)
            {
                _log.Error(e.Message, e);
                throw;
            }
        }
        #endregion

        private void ConfigureAssemblyResolve()
        {
            // Each PrisaVia instance adds another handler to the process-wide event, and each one
            // looks in its own path.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                // Only the simple name is used, so version and culture in the request are ignored
                // when a matching dll is found.
                string dllPath = Path.Combine(_assemblyResolvePath, new AssemblyName(args.Name).Name + ".dll");
                if (!File.Exists(dllPath))
                {
                    // Returning null lets other handlers or the default failure take over.
                    return null;
                }

                return Assembly.LoadFrom(dllPath);
            };
        }

        private void CreateLog()
        {
            var logDirectoryName = Path.Combine(_assemblyResolvePath, "log");
            string logFullPath = Path.GetFullPath(logDirectoryName);

            if (!Directory.Exists(logFullPath)) Directory.CreateDirectory(logFullPath);
            var log4NetConfigFile = Path.Combine(_assemblyResolvePath, "log4net.config");

            // Must be set before Configure, so log4net.config can read the file path from this
            // property; the station keeps one file per workstation.
            log4net.ThreadContext.Properties["PathWLogFileName"] = Path.Combine(logFullPath, $"JalriNo_{_station}.log");
            log4net.Config.XmlConfigurator.Configure(new FileInfo(log4NetConfigFile));

            _log = LogManager.GetLogger(GetType());
            WriteInitialLogs();
        }

        private void WriteInitialLogs()
        {
            _log.Info("~".PadRight(120, '~'));
            _log.InfoFormat("{0}: {1}", "Sistema operativo ".PadRight(25, ' '), Environment.OSVersion);
            _log.InfoFormat("{0}: {1}", "Directory corrente ".PadRight(25, ' '), Environment.CurrentDirectory);
            _log.InfoFormat("{0}: {1}", "Path DLL ".PadRight(25, ' '), Assembly.GetExecutingAssembly().Location);
            // GetCallingAssembly reports the assembly that called into this method, not this
            // library.
            _log.InfoFormat("{0}: {1}", "Versione JalriNo".PadRight(25, ' '), Assembly.GetCallingAssembly().GetName().Version);
            _log.Info("=".PadLeft(80, '='));
        }

        /// <summary>
        /// Tries guid.station_0.txt, then _1, and so on until the name is unused. The name is
        /// relative, so it resolves against the current directory.
        /// </summary>
        private string AssignFilename(string guid)
        {
            string proposedFilename;
            var i = 0;
            do
            {
                proposedFilename = string.Format("{0}.{1}_{2}.txt", guid, _station, i++);
            } while (File.Exists(proposedFilename));
            return proposedFilename;
        }

        /// <summary>
        /// WebCare ignores loginType; for GOpenCare, Token picks V2 and any other value picks the
        /// older service.
        /// </summary>
        private WGCommon.Interfaces.IWebcareService CreateService(ServerTypeEnum serverType, LoginTypeEnum loginType = LoginTypeEnum.None)
        {
            return serverType == ServerTypeEnum.WebCare ? 
                new WebcareService(new JalriNo.it.webcare.Service()) as WGCommon.Interfaces.IWebcareService 
                : loginType == LoginTypeEnum.Token? 
                    new GOpencareServiceV2(new WGGOpenCare.it.gopencare.WebServiceMovimenti()) as WGCommon.Interfaces.IWebcareService
                    :new GOpencareService(new WGGOpenCare.it.sistemapiemonte.celiachia.Service()) as WGCommon.Interfaces.IWebcareService;
        }

        private bool IsNullOrEmptyOrSpaces(string s)
        {
            return string.IsNullOrEmpty(s) || s.All(c => c == ' ');
        }
    }
}
