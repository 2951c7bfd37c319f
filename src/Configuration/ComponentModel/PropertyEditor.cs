namespace AldaVio.Configuration.ComponentModel
{
    /// <summary>
    /// The editor control OptionPageRenderer creates for a property.
    /// </summary>
    public enum PropertyEditor
    {
        Default,
        ComboBox,
        FlagsEditor,
        TextBox,
        ColorPicker,
        FolderPicker,
        IntEditor,
        MultilineTextBox,
        CredentialsEditor,
        DirectoryTextBox,
        FilePicker,
        LanguageComboBox,
        EncodingComboBox,
        Custom
    }
}
