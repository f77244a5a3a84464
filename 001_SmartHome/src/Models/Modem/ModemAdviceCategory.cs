/*
 * Groups advices under a category. StringEnumConverter reads the advice type from its JSON string
 * name. Category has no JsonProperty attribute, so it binds by its own property name and stays
 * plain text for later parsing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartHome.Models.Modem
{
    public class ModemAdviceCategory
    {
        public ModemAdviceCategory()
        {
            Advices = new List<ModemAdvice>();
        }

        [JsonProperty("categoryGroup")]
        public string CategoryGroup { get; set; }

        [JsonProperty("adviceType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ModemAdviceCategoryType AdviceCategoryType { get; set; }

        public string Category { get; set; }

        [JsonProperty("advices")]
        public List<ModemAdvice> Advices { get; set; }

        [JsonIgnore]
        public bool HasAdvices
        {
            get
            {
                var advices = Advices;

                if (advices == null)
                    return false;

                return advices.Any();
            }
        }

        [JsonIgnore]
        public ModemAdviceCategoryEnum CategoryAsEnum
        {
            get
            {
                var parsedValue = ModemAdviceCategoryEnum.UNKNOWN;

                try
                {
                    Enum.TryParse(Category, out parsedValue);
                }
                catch (Exception)
                {
                    // Ignore - comeplete app shudnt crash here
                }

                return parsedValue;
            }
        }
    }
}
