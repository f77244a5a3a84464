/*
 * Sends analytics to both Firebase Analytics and Google Tag Manager. The static Init must run
 * first with an activity. It creates the static Firebase and Tag Manager instances that all helper
 * instances share, and it starts loading the container. When that load succeeds, its callback
 * pushes a splash openScreen event. TrackView and TrackEvent both go through LogEvent. LogEvent
 * puts the event name, screen name, optional user id and extra parameters into both a Tag Manager
 * data-layer map and a Firebase bundle.
 */
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Runtime;
using Firebase.Analytics;
using Java.Lang;
using Java.Util.Concurrent;
using SmartHome.Common;
using System.Collections.Generic;
using System.Linq;
using static Android.Gms.Tagmanager.DataLayer;
using Boolean = Java.Lang.Boolean;
using String = Java.Lang.String;

namespace SmartHome.Droid
{
	public class MeasurementHelper : IMeasurementHelper
	{
		#region Protected properties
		protected static FirebaseAnalytics _firebaseAnalytics;

		protected static Android.Gms.Tagmanager.TagManagerClass _tagManager { get; set; }
		#endregion

		#region Public properties
		public string UserId { get; set; }
		#endregion

		internal class TagManagerResultCallback : Java.Lang.Object, IResultCallback
		{
			public void OnResult(Java.Lang.Object result)
			{
				// The result is cast to a container holder, and the splash screen event is pushed
				// only if the container loaded successfully.
				var containerHolder = result.JavaCast<Android.Gms.Tagmanager.IContainerHolder>();
				if (containerHolder.Status.IsSuccess)
					_tagManager.DataLayer.PushEvent("openScreen", MapOf("screenName", "splash"));
			}
		}

		public class ContainerHolderSingleton
		{
			private static Android.Gms.Tagmanager.IContainerHolder containerHolder;

			private ContainerHolderSingleton()
			{
			}

			public static Android.Gms.Tagmanager.IContainerHolder GetContainerHolder()
			{
				return containerHolder;
			}

			public static void SetContainerHolder(Android.Gms.Tagmanager.IContainerHolder c)
			{
				containerHolder = c;
			}
		}

		#region Public methods
		public static void Init(Android.App.Activity activity)
		{
			_firebaseAnalytics = FirebaseAnalytics.GetInstance(activity);

			// TagManager
			_tagManager = Android.Gms.Tagmanager.TagManagerClass.GetInstance(activity);

			// A saved or downloaded container is preferred, with the bundled raw default as the
			// fallback. The result callback waits up to 2 seconds.
			_tagManager.LoadContainerPreferNonDefault(MeasurementConstants.AndroidTagmanagerContainer, Resource.Raw.gtm_default_container).
				SetResultCallback(new TagManagerResultCallback(), 2, TimeUnit.Seconds);
		}
		#endregion

		void LogEvent(string eventName, string screenName, Dictionary<string, object> additionalParameters = null)
		{
			// Tag Manager
			var pushData = new Dictionary<string, Java.Lang.Object>()
			{
				{"event", eventName }, {"screenName", screenName }
			};

			// FirebaseAnalytics
			var bundle = new Bundle();
			bundle.PutString("event", eventName);
			// Firebase receives the screen name under item_name, while Tag Manager receives it
			// under screenName.
			bundle.PutString("item_name", screenName);

			// UserID
			if (UserId != null)
			{
				// Dictionary.Add throws on a duplicate key, so extra parameters must not reuse
				// event, screenName or userID.
				pushData.Add("userID", UserId);
				bundle.PutString("userID", UserId);
			}

			// Additional parameters
			if (additionalParameters != null && additionalParameters.Any())
			{
				foreach (var item in additionalParameters)
				{
					// Every value is sent as a string through ToString, so each value in the
					// dictionary must be non-null.
					pushData.Add(item.Key, item.Value.ToString());
					bundle.PutString(item.Key, item.Value.ToString());
				}
			}

			_tagManager.DataLayer.Push(pushData);

			// Firebase Analytics
			_firebaseAnalytics.LogEvent(eventName, bundle);
		}

		public void TrackView(string screenName, Dictionary<string, object> additionalParameters = null)
		{
			LogEvent("openScreen", screenName, additionalParameters);
		}

		public void TrackEvent(string screenName, string category, string action, string label)
		{
			// Category, action and label go in as extra parameters, so they reach both backends
			// along with the trackEvent name.
			LogEvent("trackEvent", screenName, new Dictionary<string, object>
			{
				{ "eventCategory", category},
				{ "eventAction", action},
				{ "eventLabel", label}
			}
			);
		}
	}
}
