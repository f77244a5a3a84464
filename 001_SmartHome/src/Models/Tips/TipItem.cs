using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using MvvmCross.Core.ViewModels;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Models.Activity;

namespace SmartHome.Models.Tips
{
    /// <summary>
    /// A tip shown on the home screen, read from the bundled tips XML or made from a news item.
    /// It is enabled when all its conditions hold; a tip without conditions is always enabled.
    /// </summary>
    /// <remarks>
    /// XML layout of one tip (every child is optional):
    /// <code>
    /// &lt;tipitem&gt;
    ///   &lt;description&gt;Text of the tip&lt;/description&gt;
    ///   &lt;action&gt;https://www.example.com/page&lt;/action&gt;
    ///   &lt;type&gt;url&lt;/type&gt;
    ///   &lt;conditions&gt;
    ///     &lt;internet /&gt;
    ///     &lt;insights&gt;true&lt;/insights&gt;
    ///     &lt;thermostat&gt;false&lt;/thermostat&gt;
    ///     &lt;smartplugs /&gt;
    ///   &lt;/conditions&gt;
    /// &lt;/tipitem&gt;
    /// </code>
    /// "action" is the link opened when the tip is tapped; "type" is the kind of action, "url"
    /// (the default) or "none". Each condition element requires the user to have that product;
    /// the value "false" requires the user not to have it.
    /// </remarks>
    public class TipItem
    {
        private const string NoActionType = "none";

        public TipItem()
        {
            Conditions = new List<SimpleCondition>();
        }

        /// <summary>
        /// The text of the tip.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Runs when the tip is tapped; null when the tip has no action.
        /// </summary>
        public IMvxCommand Action { get; set; }

        public List<SimpleCondition> Conditions { get; }

        /// <summary>
        /// True when every condition was valid at its last validation.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return Conditions.All(condition => condition.IsValid);
            }
        }

        /// <summary>
        /// Reads a "tipitem" element and validates its conditions.
        /// </summary>
        public static async Task<TipItem> CreateItem(XElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            var item = new TipItem
            {
                Description = element.Element(ElementConstants.Description)?.Value.Trim()
            };

            var link = element.Element(ElementConstants.Action)?.Value.Trim();
            var actionType = element.Element(ElementConstants.Type)?.Value.Trim();
            if (!string.IsNullOrEmpty(link)
                && !string.Equals(actionType, NoActionType, StringComparison.OrdinalIgnoreCase))
            {
                item.Action = CreateOpenLinkCommand(link);
            }

            var conditions = element.Element(ElementConstants.Conditions);
            if (conditions != null)
            {
                foreach (var conditionElement in conditions.Elements())
                {
                    var type = GetConditionType(conditionElement.Name.LocalName);
                    if (type == SimpleConditionType.None)
                    {
                        continue;
                    }

                    item.Conditions.Add(new SimpleCondition(type, GetExpected(conditionElement)));
                }
            }

            foreach (var condition in item.Conditions)
            {
                await condition.Validate();
            }

            return item;
        }

        /// <summary>
        /// Makes a tip from a news item: its title is the text, and tapping opens its link.
        /// </summary>
        public static TipItem CreateItem(ActivityFeedItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            return new TipItem
            {
                Description = item.Title,
                Action = string.IsNullOrEmpty(item.Link) ? null : CreateOpenLinkCommand(item.Link)
            };
        }

        private static IMvxCommand CreateOpenLinkCommand(string link)
        {
            return new MvxCommand(() => SmartHome.Navigation.WebBrowser.OpenUrl(link));
        }

        private static SimpleConditionType GetConditionType(string elementName)
        {
            switch (elementName)
            {
                case ElementConstants.Internet:
                    return SimpleConditionType.Internet;
                case ElementConstants.Insights:
                    return SimpleConditionType.Insights;
                case ElementConstants.Thermostat:
                    return SimpleConditionType.Thermostat;
                case ElementConstants.Smartplugs:
                    return SimpleConditionType.Smartplugs;
                default:
                    return SimpleConditionType.None;
            }
        }

        /// <summary>
        /// An empty element, or any value other than "false", requires the product.
        /// </summary>
        private static bool GetExpected(XElement conditionElement)
        {
            bool expected;
            return !bool.TryParse(conditionElement.Value.Trim(), out expected) || expected;
        }
    }
}
