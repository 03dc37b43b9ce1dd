// Stand-ins for Unity's built-in components and assets that the scripts use: bodies, colliders, contacts,
// particles, audio, animator, sprite, text asset and texture. Plain state, no rendering or sound.
using System.Collections.Generic;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine {
	// Gravity (0,-9.81) × gravityScale; mass 1.
	public class Rigidbody2D : Component {
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1;
		public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }
	}

	// Gravity is Physics.gravity; mass 1.
	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public void AddForce(Vector3 force) { velocity = velocity + force * 0.02f; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		internal virtual float reach { get { return 0; } }
	}

	public class CircleCollider2D : Collider2D {
		public float radius { get; set; } = 0.5f;
		internal override float reach { get { return radius; } }
	}

	public class Collider : Behaviour {
		public bool isTrigger { get; set; }
		internal virtual float reach { get { return 0; } }
	}

	public class SphereCollider : Collider {
		public float radius { get; set; } = 0.5f;
		internal override float reach { get { return radius; } }
	}

	public class Collision2D {
		internal Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Collision {
		internal Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	// Stopped until played, and again once duration has passed after Play (scaled time), or after Stop.
	public class ParticleSystem : Component {
		bool playing;
		float playedAt;

		public float duration { get; set; } = 5;
		public bool isStopped { get { return !playing || Host.gameTime - playedAt >= duration; } }

		public void Play() {
			playing = true;
			playedAt = Host.gameTime;
		}

		public void Play(bool withChildren) { Play(); }
		public void Stop() { playing = false; }
	}

	public class AudioClip : Object {
	}

	// Plays nothing; isPlaying stays on from Play until Stop.
	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// Keeps the values set by name.
	public class Animator : Behaviour {
		readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public void SetBool(string name, bool value) { values[name] = value ? 1 : 0; }
		public void SetInteger(string name, int value) { values[name] = value; }
		public bool GetBool(string name) { return GetInteger(name) != 0; }
		public int GetInteger(string name) { return values.TryGetValue(name, out int value) ? value : 0; }
	}

	public class SpriteRenderer : Component {
	}

	public class TextAsset : Object {
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	// A blank image of the given size.
	public class Texture2D : Object {
		readonly int width, height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		public byte[] EncodeToPNG() {
			using (Image<Rgba32> image = new Image<Rgba32>(width, height))
			using (MemoryStream png = new MemoryStream()) {
				image.SaveAsPng(png);
				return png.ToArray();
			}
		}
	}
}
