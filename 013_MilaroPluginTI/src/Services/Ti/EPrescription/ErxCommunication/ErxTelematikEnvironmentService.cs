/*
 * Writes telematik environment settings from an EnvSettingsDto into
 * ti-connector-configuration.json in the plugin's Configuration folder. SaveSettings reads the
 * whole file and parses it, then maps the DTO to colon-separated key paths. It sets each reachable
 * path in the JSON tree and writes the document back indented.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;
using Milaro.Plugin.TI.Common;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.ErxCommunication
{
    public class ErxTelematikEnvironmentService : IErxTelematikEnvironmentService
    {
        private string PluginPath => AssemblyExtensions.GetAssemblyPath();
        private string ConfigFilePath => Path.Combine(PluginPath, "Configuration", "ti-connector-configuration.json");

        /// <summary>
        /// Store telematik environment configuration settings
        /// </summary>
        public void SaveSettings(EnvSettingsDto envSettings)
        {
            // A null DTO is rejected before the file is touched, so the configuration file is left
            // unchanged.
            if (envSettings == null)
            {
                throw new InvalidConfigurationException("Telematik environment settings cannot be null");
            }

            var jsonString = ReadConfigFile();
            var jsonObj = JObject.Parse(jsonString);

            UpdateJsonData(GetSettingsAsDictionary(envSettings), jsonObj);
            WriteConfigFile(jsonObj);
        }

        /// <summary>
        /// Updates a json document with the given key value pairs
        /// </summary>
        /// <param name="dictSettings">dictionary of key value pairs to store</param>
        /// <param name="jsonObj">json doc object to update</param>
        private static void UpdateJsonData(Dictionary<string, string> dictSettings, JObject jsonObj)
        {
            foreach (var kvp in dictSettings)
            {
                // Keys use configuration-style colons. For example,
                // Application:IdentityProvider:Agent:Program splits into four levels: the loop
                // walks Application, IdentityProvider and Agent, and Program is set on the last
                // object.
                var levels = kvp.Key.Split(':');
                JToken token = jsonObj;
                // A one-level key such as WebSocketPath skips the loop and is set on the root
                // object.
                for (var i = 0; i < levels.Length - 1; i++)
                {
                    token = token?[levels[i]];
                }

                // If any intermediate level is missing, the walk yields null and the setting is
                // skipped silently. New sections are never created, though a missing final
                // property is added.
                if(token != null)
                {
                    ((JObject)token)[levels[^1]] = JToken.FromObject(kvp.Value);
                }
            }
        }

        private static Dictionary<string, string> GetSettingsAsDictionary(EnvSettingsDto envSettings)
        {
            return new Dictionary<string, string> {
                { "Application:SolralinBasePath", envSettings.SolralinBasePath },
                { "WebSocketPath", envSettings.WebSocketPath },
                { "Application:IdentityProvider:Authority", envSettings.IdentityProviderAuthority },
                { "Application:IdentityProvider:ClientId", envSettings.IdentityProviderClientId },
                { "Application:IdentityProvider:Scope", envSettings.IdentityProviderScope },
                { "Application:IdentityProvider:RedirectUri", envSettings.IdentityProviderRedirectUri },
                { "Application:IdentityProvider:Agent:Program", envSettings.IdentityProviderAgentProgram },
                { "Application:IdentityProvider:Agent:Version", envSettings.IdentityProviderAgentVersion }
            };
        }

        private string ReadConfigFile()
        {
            return File.ReadAllText(ConfigFilePath);
        }

        private void WriteConfigFile(JObject jsonObj)
        {
            // The whole file is rewritten with indented formatting from the modified tree rather
            // than patched in place.
            File.WriteAllText(ConfigFilePath, jsonObj.ToString(Formatting.Indented));
        }
    }
}
