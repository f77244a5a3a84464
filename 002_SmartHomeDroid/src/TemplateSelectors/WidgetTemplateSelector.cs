/*
 * Maps widget models to view types and view types to layouts for an MvvmCross RecyclerView.
 * GetItemViewType turns the model's class into a WidgetType number, and GetItemLayoutId turns that
 * number back into a layout. Unmatched or undefined types use the undefined layout.
 */
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using SmartHome.Core.Common.Enums;
using SmartHome.Core.Models;
using System;
namespace SmartHome.Droid.TemplateSelectors
{
    class WidgetTemplateSelector : IMvxTemplateSelector
    {
        public int GetItemLayoutId(int fromViewType)
        {
            // Numeric strings parse even for values WidgetType does not define; those, like
            // Undefined, reach the fallback layout.
            if (Enum.TryParse(fromViewType.ToString(), out WidgetType widgetType))
            {
                switch (widgetType)
                {
                    case WidgetType.Electro:
                        return Resource.Layout.element_item_electro;

                    case WidgetType.Meteo:
                        return Resource.Layout.element_item_meteo;

                    case WidgetType.Sensor:
                        return Resource.Layout.element_item_sensor;

                    case WidgetType.Boiler:
                        return Resource.Layout.element_item_boiler;

                }
            }

            return Resource.Layout.element_item_undefined;
        }

        public int GetItemViewType(object forItemObject)
        {
            var result = (int)WidgetType.Undefined;

            if (forItemObject is WidgetElectroModel)
            {
                result = (int)WidgetType.Electro;
            }

            // The Electro test sits outside this chain, so an object that also passes one of the
            // tests below ends up with the later type. An object matching no test stays Undefined.
            if (forItemObject is WidgetDeviceSensorModel)
            {
                result = (int)WidgetType.Sensor;
            }
            else if (forItemObject is WidgetMeteoModel)
            {
                result =(int) WidgetType.Meteo;
            }
            else if(forItemObject is WidgetBoilerModel)
            {
                result = (int)WidgetType.Boiler;
            }

            return result;
        }
    }
}
