using VelteVik.Data.Storage;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// ViewModel for a list item (in listbuilder/embedded body rather than forms MRU page etc).
    /// 
    /// List items use the same template as regular forms, except the number of pages and visibility
    /// filters are hardcoded.
    /// </summary>
    public class ListItemViewModel : ProjectFormViewModel
    {
        /// <summary>
        /// The form option object that this list item corresponds to
        /// </summary>
        public SectionFieldOption Option { get; protected set; }

        /// <summary>
        /// The option is stored as given. EditableListSectionField passes the option being edited
        /// and also handles a null option.
        /// </summary>
        public ListItemViewModel(SectionFieldOption option, IApp app, IProjectStateContainer projectStateContainer) : base(app, projectStateContainer)
        {
            Option = option;
        }
    }
}
