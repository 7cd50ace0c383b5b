/*
 * Finds plugin classes in the DLLs of a "plugin" folder under the application base directory,
 * creates one instance per class, and later sends commands to the right instance by service name.
 * LoadCustomServices must run before Execute, because Execute only looks up the dictionary that
 * LoadCustomServices fills. Each instance is wrapped in a CustomService, which subscribes to the
 * plugin's log event and passes the matched service object name to plugins that accept it.
 * Activate then gives the command directly to the plugin's Process method.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using PrivaZa.nLoggable;
using PrivaZa.ErrorModel;
using PrivaZa.Server.CustomerService;

namespace PrivaZa.Server.CustomerServiceProvider
{
    public class CustomerServiceProvider : Loggable
    {
        /// <summary>
        /// Keyed by the text of the class's CustomerServiceNameAttribute. Entries are never
        /// removed, so calling LoadCustomServices a second time would try to add keys that already
        /// exist.
        /// </summary>
        public Dictionary<string, CustomService> CustomServices = new Dictionary<string, CustomService>();

        public CustomerServiceProvider() : base(true, false)
        {
        }

        /// <summary>
        /// look for plugin assembly in '.\plugin' subfolder
        /// foreach assembly file in '.\plugin' subfolder look for class that impements ICustomerService interface
        /// foreach class found that implements ICustomerService interface add this to Dictionary key=class's FullName and value is a instance of class.
        ///
        /// all class that implements ICustomerService can be instanciate one time, but instance is a memory usage so perhaps is better this method
        /// for every call.
        /// 
        /// esempio http://www.codeproject.com/Articles/9814/Template-Plug-Ins-using-NET-Reflection
        /// esempio http://www.codeproject.com/Articles/10561/How-to-build-Plug-in-manager-architecture-in-C
        /// </summary>
        public void LoadCustomServices(String serviceObjectFiscalPrinter)
        {
            logInfo(string.Format("CustomerServiceProvider.LoadCustomServices(): start "));

            // make sure directory .\plugin exists
            if (Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugin")))
            {
                logInfo(string.Format("CustomerServiceProvider.LoadCustomServices(): search plugin in [{0}]", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugin")));

                // get all files with extension ".dll" (dynamic-link libaries)
                String[] fileEntries = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugin"), "*.dll");

                logInfo(string.Format("CustomerServiceProvider.LoadCustomServices(): found [{0}] dll", fileEntries.Length));

                // iterate through all the ".dll" files
                foreach (String fileName in fileEntries)
                {
                    logDebug(string.Format("CustomerServiceProvider.LoadCustomServices(): dll[{0}]", fileName));

                    // There is one try per file, so a DLL that fails to load, or whose GetTypes
                    // throws, is logged and the next file is still read. An exception raised later
                    // on, such as a duplicate key in Add, also stops the remaining types of that
                    // same file.
                    try
                    {
                        // load assembly into memory
                        Assembly assembly = Assembly.LoadFile(fileName);

                        logDebug(string.Format("CustomerServiceProvider.LoadCustomServices(): assembly[{0}]", assembly.ToString()));

                        // troviamo tutti i tipi da questo assembly
                        foreach (Type type in assembly.GetTypes())
                        {
                            logDebug(string.Format("CustomerServiceProvider.LoadCustomServices(): type[{0}]", type.ToString()));

                            // verifichiamo che l'interfaccia sia impelmentata
                            if (type.GetInterface("ICustomerService") != null)
                            {
                                // verifica che la classe implementi il ServiceNameAttribute
                                if (type.GetCustomAttributes(typeof(CustomerServiceNameAttribute), false).Length != 1)
                                {
                                    logError(string.Format("CustomerServiceProvider.LoadCustomServices(): CustomerServiceNameAttribute not found"));
                                    continue;
                                }

                                // verifica che la classe implementi il ServiceObjectAttribute
                                if (type.GetCustomAttributes(typeof(CustomerServiceObjectAttribute), false).Length < 1)
                                {
                                    // A missing object attribute is only logged. The loop below
                                    // then runs zero times, so the class is never created or
                                    // registered.
                                    logError(string.Format("CustomerServiceProvider.LoadCustomServices(): CustomerServiceObjectAttribute not found"));
                                }

                                // The dictionary key is whatever the attribute's ToString returns.
                                string serviceName = type.GetCustomAttributes(typeof(CustomerServiceNameAttribute), false)[0].ToString();
                                logDebug(string.Format("CustomerServiceProvider.LoadCustomServices(): serviceName[{0}]", serviceName));

                                Object[] classAttributes = type.GetCustomAttributes(typeof(CustomerServiceObjectAttribute), false);
                                foreach (Object serviceObject in classAttributes)
                                {
                                    string serviceObjectName = serviceObject.ToString();
                                    logDebug(string.Format("CustomerServiceProvider.LoadCustomServices(): serviceObject[{0}]", serviceObjectName));

                                    logInfo(string.Format("CustomerServiceProvider.LoadCustomServices(): search [{0}] in [{1}]]", serviceObjectName, serviceObjectFiscalPrinter));
                                    // This is a case-insensitive substring test. For example, a
                                    // service object "ABC" is allowed when
                                    // serviceObjectFiscalPrinter is "xabcy".
                                    if (serviceObjectFiscalPrinter.ToLower().Contains(serviceObjectName.ToLower()))
                                    {
                                        logInfo(string.Format("CustomerServiceProvider.LoadCustomServices(): create istance serviceName[{0}] serviceObject[{1}]", serviceName, serviceObjectName));
                                        // Activator.CreateInstance needs a public parameterless
                                        // constructor. If it is missing, the exception is caught
                                        // by the per-file catch.
                                        CustomService customService = new CustomService(Activator.CreateInstance(type) as ICustomerService, serviceName, serviceObjectName);
                                        customService.logEvent += new LogEvent(fireLog);

                                        // Add throws if another class has already registered the
                                        // same service name.
                                        CustomServices.Add(serviceName, customService);

                                        // The first matching object attribute wins, so each class
                                        // is created at most once.
                                        break;
                                    }
                                    else
                                    {
                                        // This is logged for every object attribute that does not
                                        // match. A class can therefore log several warnings and
                                        // still be registered by a later attribute.
                                        logWarn(string.Format("CustomerServiceProvider.LoadCustomServices(): servicename[{0}]-serviceObject[{1}] not allowed in [{2}]", serviceName, serviceObjectName, serviceObjectFiscalPrinter));
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        logError(string.Format("CustomerServiceProvider.LoadCustomServices(): Exception [{0}]", ex.ToString()));
                    }
                }

                // The count covers the whole dictionary, including entries added by earlier calls.
                logInfo(string.Format("CustomerServiceProvider.LoadCustomServices(): found [{0}] plugin", CustomServices.Count));
            }
            else
            {
                logError(string.Format("CustomerServiceProvider.LoadCustomServices(): Directory [{0}] not exists", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugin")));
            }

            logInfo(string.Format("CustomerServiceProvider.LoadCustomServices(): end"));
        }

        /// <summary>
        /// Only classes that passed every filter in LoadCustomServices can be reached here. A class
        /// that was skipped because its service object did not match counts as unknown.
        /// </summary>
        public CustomServiceResponse Execute(CustomerCommand customerCommand)
        {
            CustomServiceResponse customServiceResponse;

            logInfo(string.Format("CustomerServiceProvider.Execute(): start, key[{0}]", customerCommand.ServiceName));

            // make sure Dictionary contains key
            String key = customerCommand.ServiceName;
            // The lookup uses the dictionary's default comparer, so the name must match exactly,
            // including letter case.
            if (CustomServices.ContainsKey(key))
            {
                customServiceResponse = CustomServices[key].Activate(customerCommand);
            }
            else
            {
                logError(string.Format("CustomerServiceProvider.Execute(): key not found, fiscal printer does not support plug-in[{0}]", key));
                // Callers must handle this exception for names that are not registered.
                throw new FiscalPrinterInvalidPluginException(key);
            }

            logInfo(string.Format("CustomerServiceProvider.Execute(): end"));

            return (customServiceResponse);
        }
    }

    /// <summary>
    /// Wraps one plugin instance. It joins the plugin's logging to its own and passes commands
    /// through unchanged.
    /// </summary>
    public class CustomService : Loggable
    {
        private ICustomerService _customerService;

        public CustomService(ICustomerService customerService, String serviceName, String serviceObject) : base(true, false)
        {
            logInfo(string.Format("CustomService()"));

            // The plugin must also implement ILoggable, or the cast on the next line throws.
            // Inside LoadCustomServices that exception is caught per file. The subscription sends
            // plugin log events to this wrapper's fireLog, and the provider subscribes to this
            // wrapper in turn.
            _customerService = customerService;
            ((ILoggable)_customerService).logEvent += new LogEvent(fireLog);

            // inietta serviceObjectName nell'istanza del servizio che implementa l'interfaccia IServiceObjectNameAware
            IServiceObjectNameAware serviceObjectNameAware = _customerService as IServiceObjectNameAware;
            // Passing the name is optional. Only plugins that implement IServiceObjectNameAware
            // receive the matched service object name.
            if (serviceObjectNameAware != null)
            {
                serviceObjectNameAware.SetServiceObjectName(serviceObject);
            }
        }

        public CustomServiceResponse Activate(CustomerCommand command)
        {
            logInfo(string.Format("CustomService.Activate()"));

            // There is no catch here. Exceptions from the plugin's Process go up through Execute
            // to its caller.
            return _customerService.Process(command);
        }
    }
}
