/*
 * Holds one deserialized configuration tree in a static field and answers lookups against it by
 * manufacturer name, model id and item name, each compared case-insensitively. Load must succeed
 * before any lookup, because the lookups read the field without checking it. The model-based item
 * lookups go through LatestFirmware, so they read the items of the newest firmware entry of that
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using PrivaZa.Utility.FirmwareUpdate.Common;

namespace PrivaZa.Utility.FirmwareUpdate.Configuration
{
    public static class Config
    {
        private static PrivaZaFWUConfig _config { get; set; }

        public static void Load(string fileName)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(PrivaZaFWUConfig));
                using (var reader = System.Xml.XmlReader.Create(fileName))
                {
                    _config = (PrivaZaFWUConfig)serializer.Deserialize(reader);
                    Log.Debug("Config file Version: " + _config.Version);
                }
            }
            catch (Exception ex)
            {
                // Any failure, from a missing file to malformed XML, is logged in full and
                // replaced by a configuration exception; _config keeps whatever it held before the
                // call.
                Log.Error(ex);
                throw new PrivaZaFWUConfigurationException("Errore in configurazione.");
            }
        }

        public static PrivaZaFWUConfigManufacturer ManufacturerByName(string manufacturerName)
        {
            return _config.Manufacturers
                .FirstOrDefault(m => m.Name.Equals(manufacturerName, StringComparison.InvariantCultureIgnoreCase));
        }



        public static string ModelNameById(string manufacturerName, string modelId)
        {
            var manuf = _config.Manufacturers
                .FirstOrDefault(m => m.Name.Equals(manufacturerName, StringComparison.InvariantCultureIgnoreCase));

            return manuf?.Models
                .FirstOrDefault(m => m.Id.Equals(modelId, StringComparison.InvariantCultureIgnoreCase))
                ?.Name;

        }

        public static PrivaZaFWUConfigFirmware LatestFirmware(string manufacturerName, string modelId)
        {
            var manuf = ManufacturerByName(manufacturerName);
            var model = manuf?.Models
                .FirstOrDefault(m => m.Id.Equals(modelId, StringComparison.InvariantCultureIgnoreCase));

            // Version and then Build are compared as strings with the default comparer, not as
            // numbers; an unknown manufacturer or model yields null.
            return model?.Firmwares?
                .OrderByDescending(f => f.Version)
                .ThenByDescending(f => f.Build)
                .FirstOrDefault();
        }

        public static List<PrivaZaFWUConfigItem> ItemsByModelId(string manufacturerName, string modelId)
        {
            // Returns null when the manufacturer, the model or a firmware entry is missing.
            return LatestFirmware(manufacturerName, modelId)?.Items;
        }

        public static string ItemByName(PrivaZaFWUConfigFirmware firmware, string itemName)
        {
            // A null firmware gives null instead of throwing, as does an item name that matches
            // nothing.
            return firmware?.Items
                .FirstOrDefault(i => i.Name.Equals(itemName, StringComparison.InvariantCultureIgnoreCase))
                ?.Value;
        }

        public static string ItemByName(string manufacturerName, string modelId, string itemName)
        {
            return ItemsByModelId(manufacturerName, modelId)?.FirstOrDefault(i => i.Name.Equals(itemName, StringComparison.InvariantCultureIgnoreCase))?.Value;
        }
    }
}
