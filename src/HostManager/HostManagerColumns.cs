using System;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.HostManager
{
    /// <summary>
    /// The optional columns of the host grid; the host name always shows.
    /// </summary>
    [Flags]
    public enum HostManagerColumns
    {
        None = 0,
        [EnumName("HostManagerColumns.Description")]
        Description = 1,
        [EnumName("HostManagerColumns.Timeout")]
        Timeout = 2,
        [EnumName("HostManagerColumns.ErrorLimit")]
        ErrorLimit = 4,
        [EnumName("HostManagerColumns.Priority")]
        Priority = 8,
        [EnumName("HostManagerColumns.MaximumConnections")]
        MaximumConnections = 16
    }
}
