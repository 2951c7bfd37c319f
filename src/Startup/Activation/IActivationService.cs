namespace AldaVio.Startup.Activation
{
    /// <summary>
    /// What a later launch asks of the running instance.
    /// </summary>
    public interface IActivationService
    {
        void Ping();
        void AddUrl(string url);
        void Activate();
    }

    /// <summary>
    /// A channel between launches of the program.
    /// </summary>
    public interface IProgramChannel
    {
        IActivationService DiscoverService();
    }
}
