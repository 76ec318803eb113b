/*
 * Extends a dropdown option with an optional project item and classifies it as a project, real or
 * placeholder option, with a project item taking priority over the real-item flag.
 */
using System;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
    public class SectionFieldOptionWBS : SectionFieldOption
    {
        public ProjectSelectItem ProjectSelectItem { get; set; }
        public Boolean HasProject => ProjectSelectItem != null;
        public Boolean IsProjectAtRoot => HasProject && !IsParent;
        public Boolean IsNotProjectAtRoot => !IsProjectAtRoot;
        public SectionFieldOptionType OptionType
        {
            get
            {
                if (HasProject)
                    return SectionFieldOptionType.Project;
                if (IsRealItem)
                    return SectionFieldOptionType.Real;
                else
                    return SectionFieldOptionType.Placeholder;
            }
        }
    }
}
