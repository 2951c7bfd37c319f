/*
 * Shared base for the two IPC roles. CreateChannel builds the server or client subclass, whose
 * constructor registers its channel, disposal calls the subclass's ReleaseChannel, and
 * DiscoverService finds the running instance's ActivationService.
 */
using System;
using System.Runtime.Remoting;
using System.Windows.Forms;


namespace AldaVio.Startup.Activation
{
    public abstract class ExecutionChannel : IProgramChannel, IDisposable
    {
        protected ExecutionChannel()
        {
        }

        public static IProgramChannel CreateChannel<T>() where T : IProgramChannel
        {
            if (typeof(T) == typeof(ServiceChannel))
                return new ServiceChannel();
            return new ClientChannel();
        }

        void IDisposable.Dispose()
        {
            ReleaseChannel();
        }

        protected virtual void ReleaseChannel()
        {
        }

        public IActivationService DiscoverService()
        {
            string objectUri;
            // Must match the port and endpoint names that ServiceChannel registers.
            objectUri = "ipc://" + SystemInformation.UserName + "YoutubeVideoCaptor/" + SystemInformation.UserName + "YoutubeVideoCaptorInstance";

            IActivationService service = Activator.GetObject(typeof(IActivationService), objectUri) as IActivationService;
            try
            {
                // GetObject only builds a proxy, and Ping is the first real call; any failure,
                // such as nobody listening, yields null.
                service.Ping();
                return service;
            }
            catch
            {
                return null;
            }
        }
    }
}
