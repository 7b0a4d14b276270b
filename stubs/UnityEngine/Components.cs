// Stand-in for the Unity engine, which can't run here: the built-in components the scripts use,
// physics queries and scene loading.
using System;
using System.Linq;

namespace UnityEngine {
	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class CanvasGroup : Component {
		float a = 1;
		public float alpha { get => a; set => a = Math.Clamp(value, 0f, 1f); }
	}

	public class AudioSource : Component {
		float v = 1;
		public float volume { get => v; set => v = Math.Clamp(value, 0f, 1f); }
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 position => transform.position;
	}

	public class Collider : Component {
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class Collider2D : Component {
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public static class Physics {
		/// <summary>Every active sphere collider of the scene that touches the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Engine.Live<SphereCollider>().Where(s => Engine.Distance(s.transform.position, position, false) <= radius + s.radius).ToArray<Collider>();
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) {
			Engine.nextScene = sceneBuildIndex;
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction calls;

		public void AddListener(UnityAction call) {
			calls += call;
		}

		public void Invoke() {
			calls?.Invoke();
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		float fill = 1;
		/// <summary>Clamped to 0..1.</summary>
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public readonly Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
