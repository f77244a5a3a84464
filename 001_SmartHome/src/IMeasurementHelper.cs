/*
 * Declares analytics tracking: a user id, screen views with optional extra parameters, and
 * categorized events per screen.
 */
using System.Collections.Generic;

namespace SmartHome
{
    public interface IMeasurementHelper
    {
        string UserId { get; set; }
        void TrackView(string screenName, Dictionary<string, object> additionalParameters = null);
        void TrackEvent(string screenName, string category, string action, string label = "");
    }
}
