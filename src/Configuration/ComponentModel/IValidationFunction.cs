namespace AldaVio.Configuration.ComponentModel
{
    /// <summary>
    /// Decides from another editor's value whether a dependent editor is enabled.
    /// </summary>
    public interface IValidationFunction
    {
        bool Validate(object value);
    }
}
