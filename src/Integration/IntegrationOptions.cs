using System.Collections.Generic;

using AldaVio.Configuration.ComponentModel;
using AldaVio.Integration.Presentation;

namespace AldaVio.Integration{
    /// <summary>
    /// This class represents the option object to manage integrations
    /// </summary>
    [Options( Category = "Integration.Category", LongName = "Integration.LongName", ShortName = "Integration.ShortName" )]
    public sealed class IntegrationOptions:Options{
        /// <summary>
        /// Creates a new instance of the IntegrationOptions class
        /// </summary>
        public IntegrationOptions(){
            // Starts empty; entries are added only through IntegrationManager.RegisterIntegration.
            Integrations = new List<IntegrationAddin>();
        }

        /// <summary>
        /// Gets or sets the registered browser integrations
        /// </summary>
        [Editor( Editor = PropertyEditor.Custom, ColSpan = true, SkipLabel = true, ControlType = typeof(BrowserPanel) )]
        [SaveRule( Ignore = true )]
        public List<IntegrationAddin> Integrations{
            get;
            set;
        }
    }
}
