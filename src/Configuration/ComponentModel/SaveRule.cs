namespace AldaVio.Configuration.ComponentModel
{
    /// <summary>
    /// How OptionsSerializer writes a property: as an attribute, as a list of child elements, or
    /// as a nested element holding another options object.
    /// </summary>
    public enum SaveRule
    {
        Default,
        Collection,
        NestedOptions
    }
}
