// Stand-in for Unity's UI module (UnityEngine.UI, UnityEngine.EventSystems) and for the social
// platform namespaces that AnalyticsDirector names: only what the scripts call. Nothing is drawn.
namespace UnityEngine.UI {

	public class Text : Component {

		public string text;
	}

	public class Image : Component {

		public RectTransform rectTransform { get; } = new RectTransform ();
	}
}

namespace UnityEngine.EventSystems {

	public interface IEventSystemHandler {
	}
}

// Nothing in these namespaces is called; a type in each lets the scripts' using directives stand.
namespace UnityEngine.SocialPlatforms {

	interface ISocialPlatform {
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {

	interface IGameCenterPlatform {
	}
}
