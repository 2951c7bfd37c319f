/*
 * Client end of the per-user IPC remoting link. The constructor registers an IPC channel whose
 * port name is the Windows user name plus fixed text and a _Client suffix, which keeps it distinct
 * from the instance's server port. Disposing it through ExecutionChannel unregisters the same
 * channel.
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
    public sealed class ClientChannel : ExecutionChannel
    {
        private IpcChannel channel;

        internal ClientChannel()
        {
            RegisterChannel();
        }

        protected override void ReleaseChannel()
        {
            ChannelServices.UnregisterChannel(channel);
        }

        private void RegisterChannel()
        {
            string channelName = SystemInformation.UserName + "YoutubeVideoCaptor" + "_Client";

            channel = CreateUserChannel(channelName);
            ChannelServices.RegisterChannel(channel, false);
        }

        private static IpcChannel CreateUserChannel(string portName)
        {
            IDictionary properties = new Hashtable();
            properties["portName"] = portName;
            // Only the current Windows account may connect to this port.
            properties["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
            // Exclusive use makes the port registration fail if that port name is already held.
            properties["exclusiveAddressUse"] = true;

            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Low;

            return new IpcChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider);
        }
    }
}
