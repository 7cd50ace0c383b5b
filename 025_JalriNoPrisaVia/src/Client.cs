/*
 * Downloads accounting or delivery records from GOpenCare and writes them to a file. Each method
 * checks the strings and the two dates first, then requires an existing output folder, logs in
 * with GetTokenService and passes the token to a download service that also writes the result. For
 * accounting, the isWorkSessionActive flag picks the V2 client and service pair or the classic
 * pair. No state is shared between calls apart from the logger.
 */
using System;
using System.IO;
using log4net;
using WGCommon;
using WGCommon.Exceptions;
using WGCommon.Listino;
using WGGOpenCare;
using JalriNo.PrisaVia.Factory;

namespace JalriNo.PrisaVia
{
    /// <summary>
    /// Internal worker behind the public PrisaVia facade; it validates inputs, logs in to GOpenCare
    /// for a token and writes the downloaded records to a file.
    /// </summary>
    class Client
    {
        private readonly ILog _log = LogManager.GetLogger(typeof(Client));

        #region Contabilizzazioni
        internal void GetContabilizzazioniGOpenCare(string username, string password, string dataDa, string dataA,
            string webUrl, string outputFilePath, bool isWorkSessionActive = false)
        {
            try
            {
                // Only the password is masked; every other argument, including the output path,
                // goes to the log as given.
                _log.Info($"Parametri: username:'{username}', password:'***', dataDa:'{dataDa}', dataA:'{dataA}', webUrl:'{webUrl}', outputFilePath:'{outputFilePath}'");

                // All checks run before any client is created, so bad input fails without a
                // network call.
                Helper.CheckEmptyStrings(username, password, dataDa, dataA, webUrl, outputFilePath);

                // The end date is parsed before the start date, so if both are malformed the
                // failure comes from dataA.
                var dataA1 = Helper.ParseWgDate(dataA);
                var dataDa1 = Helper.ParseWgDate(dataDa);
                // A bare file name such as "out.txt" gives an empty directory name, which
                // Directory.Exists treats as missing, so outputFilePath must include a folder.
                if (!Directory.Exists(Path.GetDirectoryName(outputFilePath)))
                    throw new WrongParametersException("La cartella di destinazione non esiste");                

                // Both branches log in with the same GetTokenService type but with different
                // clients, and the client must match the download service that follows.
                if (isWorkSessionActive)
                {
                    var client = new GOpenCareClientV2(webUrl);
                    IGetTokenService getToken = new GetTokenService(username, password);
                    // A new token is requested on every call; none is kept between calls.
                    var token = getToken.GetToken(client);
                    IGetContabilizzazioniService contabilizzazioni = new GetContabilizzazioniServiceV2(token, dataDa1, dataA1);
                    ContabilizzazioniDataV2 contabilizzazioniData = contabilizzazioni.GetContabilizzazioniV2(client);

                    // When the service returns null, nothing is written and the method returns
                    // normally, so any file already at outputFilePath stays as it was.
                    if (contabilizzazioniData != null)
                        contabilizzazioni.SerializeV2(contabilizzazioniData, outputFilePath);
                }
                else
                {
                    var client = new GOpenCareClient(webUrl);
                    IGetTokenService getToken = new GetTokenService(username, password);
                    var token = getToken.GetToken(client);
                    IGetContabilizzazioniService contabilizzazioni = new GetContabilizzazioniService(token, dataDa1, dataA1);
                    ContabilizzazioniData contabilizzazioniData = contabilizzazioni.GetContabilizzazioni(client);

                    if (contabilizzazioniData != null)
                        contabilizzazioni.Serialize(contabilizzazioniData, outputFilePath);
                }
            }
            catch (Exception e)
            {
                _log.Error($"Eccezione in {nameof(GetContabilizzazioniGOpenCare)} : {e}");
                // The exception is logged here and again by the PrisaVia wrapper, so each failure
                // shows up twice in the log.
                throw;
            }
        }
        #endregion

        #region Erogazioni
        /// <summary>
        /// Follows the same steps as the classic accounting branch, but without its own catch, so
        /// failures leave this method unlogged here and skip the closing "end" entry.
        /// </summary>
        public void GetErogazioniGOpenCare(string username, string password, string dataDa, string dataA, string webUrl, string outputFilePath)
        {
            _log.Info($"GetErogazioniGOpenCare(): start: username[{username}] password[***] dataDa[{dataDa}] dataA[{dataA}] webUrl[{webUrl}] outputFilePath[{outputFilePath}]");

            Helper.CheckEmptyStrings(username, password, dataDa, dataA, webUrl, outputFilePath);

            var dataA1 = Helper.ParseWgDate(dataA);
            var dataDa1 = Helper.ParseWgDate(dataDa);
            if (!Directory.Exists(Path.GetDirectoryName(outputFilePath)))
                throw new WrongParametersException("La cartella di destinazione non esiste");

            var client = new GOpenCareClient(webUrl);
            IGetTokenService getToken = new GetTokenService(username, password);
            var token = getToken.GetToken(client);

            GetErogazioniService erogazioni = new GetErogazioniService(token, dataDa1, dataA1);
            var erogazioniList = erogazioni.GetErogazioni(client);

            if (erogazioniList != null)
                erogazioni.Serialize(erogazioniList, outputFilePath);

            _log.Info("GetErogazioniGOpenCare(): end");
        }
        #endregion
    }
}
