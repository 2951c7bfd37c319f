using System.Collections.Generic;

using AldaVio.Configuration;
using AldaVio.Integration.InternetExplorer;
using AldaVio.Integration.Opera;

namespace AldaVio.Integration{
    /// <summary>
    /// Manages the application integration into other applications
    /// </summary>
    public sealed class IntegrationManager{
        /// <summary>
        /// Initializes the integration manager
        /// </summary>
        public static void Initialize(){
            // Registers IntegrationOptions with Config; RegisterIntegration and
            // EnumerationIntegrations both reach the integration list through Config.Query.
            Config.Register<IntegrationOptions>();
        }

        /// <summary>
        /// Registeres a new Browser Integration
        /// </summary>
        /// <param name="addin">the new addin to register</param>
        public static void RegisterIntegration( IntegrationAddin addin ){
            // Nothing checks for duplicates, so registering the same addin twice lists it twice.
            Config.Query<IntegrationOptions>().Integrations.Add( addin );
        }

        /// <summary>
        /// Enumerates the registered integration options
        /// </summary>
        /// <returns>A collection of registered options</returns>
        public IEnumerable<IntegrationAddin> EnumerationIntegrations(){
            // Returns the live list itself, not a snapshot, so later registrations show up in it.
            return Config.Query<IntegrationOptions>().Integrations;
        }
    }
}
