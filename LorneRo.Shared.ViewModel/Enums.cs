/*
 * Enumerations shared across the view models, covering the platform, icon glyph kinds, capability
 * actions, page indices, section option kinds, formula result kinds and where a form was opened
 * from.
 */
namespace LorneRo.Shared.ViewModel {

    public enum DraveTorPlatform
    {
        Android,
        UWP,
        Unknown
    }

    public enum ApeIconGlyphType
    {
        Normal,
        Info,
        Error,
        Menu
    }

    public enum ApeCapabilitiesAction
    {
        Create,
        View,
        Edit,
        Duplicate,
        Delete
    }

    /// <summary>
    /// Values are fixed explicitly, so reordering members keeps each page's integer.
    /// </summary>
    public enum PageIndex
    {
        Splash = 0, // appPage
        AccountList = 1, // appPage
        SignInTypeSelect = 2, // appPage
        EnterEmail = 3, // appPage
        EmailSent = 4, // appPage
        EnterServer = 5, // appPage
        SyncStatus = 6, // Syncui
    }

    

    public enum SectionFieldOptionType
    {
        Real,
        Placeholder,
        Project
    }

    /// <summary>
    /// Values are implicit, so inserting a member shifts every later integer.
    /// </summary>
    public enum FormulaResultType
    {
        UndefinedValue,
        ErrorValue,
        TextValue,
        NumberValue,
        TimeValue,
        UndefinedReference,
        DateTimeValue,
    }

    public enum FormOpenedFromSource
    {
        Register,
        QuestionLink,
        SiteAssistantLink
    }
}
