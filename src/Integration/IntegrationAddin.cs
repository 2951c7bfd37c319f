using System.Drawing;

namespace AldaVio.Integration{
    /// <summary>
    /// The DTO holding an integration description
    /// </summary>
    public sealed class IntegrationAddin{
        /// <summary>
        /// Creates a new instance of the IntegrationAddin class
        /// </summary>
        public IntegrationAddin( string browserName, Image browserImage, string description, IBrowserIntegration addin ){
            // No argument is checked, so null image, names or addin are stored as given; the
            // private setters keep the values fixed after construction.
            BrowserImage = browserImage;
            BrowserName = browserName;
            Description = description;
            Addin = addin;
        }

        /// <summary>
        /// The belonging BrowserImage
        /// </summary>
        public Image BrowserImage{
            get;
            private set;
        }

        /// <summary>
        /// The belonging BrowserName
        /// </summary>
        public string BrowserName{
            get;
            private set;
        }

        /// <summary>
        /// The belonging Description
        /// </summary>
        public string Description{
            get;
            private set;
        }
        
        /// <summary>
        /// The belonging Addin
        /// </summary>
        public IBrowserIntegration Addin{
            get;
            private set;
        }
    }
}
