/*
 * Server end of the per-user IPC remoting link. The constructor opens a port named from the
 * Windows user name and publishes ActivationService on it at the endpoint that ExecutionChannel's
 * DiscoverService looks up. Disposing it unregisters the channel.
 */
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Windows.Forms;

namespace AldaVio.Startup.Activation
{
    public sealed class ServiceChannel : ExecutionChannel
    {
        private IpcChannel channel;

        internal ServiceChannel()
        {
            RegisterChannel();
        }

        protected override void ReleaseChannel()
        {
            ChannelServices.UnregisterChannel(channel);
        }

        private void RegisterChannel()
        {
            string endpoint = SystemInformation.UserName + "YoutubeVideoCaptorInstance";
            string channelName = SystemInformation.UserName + "YoutubeVideoCaptor";

            channel = CreateUserChannel(channelName);
            ChannelServices.RegisterChannel(channel, false);
            // Singleton mode serves every client call with one ActivationService object, which
            // remoting creates on first use.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(ActivationService), endpoint, WellKnownObjectMode.Singleton);
        }

        private static IpcChannel CreateUserChannel(string portName)
        {
            IDictionary properties = new Hashtable();
            properties["portName"] = portName;
            properties["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
            // With exclusive use, registering a port name that is already taken throws, so a
            // second host for the same user fails here.
            properties["exclusiveAddressUse"] = true;

            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Low;

            return new IpcChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider);
        }
    }
}
