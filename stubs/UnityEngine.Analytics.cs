// Stand-in for Unity's analytics service (UnityEngine.Analytics): each custom event is printed on one
// line with its data instead of being sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {

	public enum AnalyticsResult { Ok }

	public static class Analytics {

		public static AnalyticsResult CustomEvent (string customEventName, IDictionary<string, object> eventData) {
			string data = eventData == null ? "" : " " + string.Join (" ", eventData.Select (p => p.Key + "=" + p.Value));
			Console.WriteLine ("Analytics " + customEventName + data);
			return AnalyticsResult.Ok;
		}
	}
}
