using System.Linq;
using Newtonsoft.Json;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json.Linq;

namespace LorneRo.Shared.ViewModel.Values
{
    public class WbsValue
    {
        public static WbsValue FromFormField(FormFieldBase formField)
        {
            // A non-blank JsonValue takes precedence; the plain Value is parsed only when
            // JsonValue is blank.
            if (string.IsNullOrWhiteSpace(formField.JsonValue))
            {
                if (!string.IsNullOrWhiteSpace(formField.Value))
                {
                    // Splits at the first space only, so "1.2 Site Work" gives Number "1.2" and
                    // Name "Site Work".
                    var parts = formField.Value.Split(new[] { ' ' }, 2);

                    var number = parts.Skip(0).Take(1).FirstOrDefault();
                    var name = parts.Skip(1).Take(1).FirstOrDefault();

                    // Text with no space, or with a blank half, gives null.
                    if (!string.IsNullOrWhiteSpace(number) && !string.IsNullOrWhiteSpace(name))
                    {
                        return new WbsValue() {Name = name, Number = number, Path = new[]{name} };
                    }
                }

                return null;
            }
            else
            {
                return JsonConvert.DeserializeObject<WbsValue>(formField.JsonValue);
            }
        }

        public static WbsValue FromOption(SectionFieldOption option)
        {
            //option may be a placeholder, in which case it will have no value
            var wbs = option?.Tag as WorkBreakdownStructureItem;
            // A null option, or one whose Tag is not a WBS item, gives null.
            if (wbs == null) return null;

            //create a path based on the option and its unlimited parents
            var path = option.OptionWithParents.Select(o => (o.Tag as WorkBreakdownStructureItem)?.Name).Reverse();

            return new WbsValue() { Number = wbs.NumberWithoutProject ?? wbs.Number, Name = wbs.Name, Path = path.ToArray() };
        }

        /// <summary>
        /// Applies the project's id, name and number, then normalizes the path
        /// </summary>
        public void ApplyProject(Project p)
        {
            if (p != null)
            {
                ProjectId = p.Id;
                ProjectName = p.Name;
                ProjectNumber = p.JobNumber;

                NormalizePath();
            }
        }

        /// <summary>
        /// It's possible that a path will start with a different top level
        /// we don't want to show both of them to the user when filtering on a Project
        /// </summary>
        protected void NormalizePath()
        {
            // Path must not be null here. Number "1.2" has depth 2, so Path ["Proj","A","B"] with
            // ProjectName "Proj" becomes ["A","B"].
            if (Path.Length > PathDepth && Path.FirstOrDefault() == ProjectName)
            {
                Path = Path.Skip(1).ToArray();
            }
        }

        /// <summary>
        /// How many levels exist in the Number of this WBS
        /// </summary>
        [JsonIgnore]
        public int PathDepth
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Number))
                {
                    // "1.2.3" has two dots, giving depth 3.
                    return Number.ToCharArray().Count(c => c == '.') + 1;
                }

                return 0;
            }
        }

        [JsonProperty("project_id")]
        public int? ProjectId { get; set; }

        [JsonProperty("project_name")]
        public string ProjectName { get; set; }

        [JsonProperty("project_number")]
        public string ProjectNumber { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("path")]
        public string[] Path { get; set; }

        /// <summary>
        /// Project number dot WBS number
        /// </summary>
        [JsonIgnore]
        public string NumberWithProject
        {
            get
            {
                // Only null drops the prefix; an empty ProjectNumber yields ".1.2".
                if (ProjectNumber == null)
                {
                    return Number;
                }
                else
                {
                    return $"{ProjectNumber}.{Number}";
                }
            }
        }

        [JsonIgnore]
        public string FullPath => $"{NumberWithProject} {string.Join(" > ", (new[] { ProjectName }).Union(Path).Where(item => !string.IsNullOrWhiteSpace(item)))}";
    }

    public class WbsFilterValue
    {
        public int Id { get; set; }
        public int? ProjectId { get; set; }
        public string Number { get; set; }
    }
}
