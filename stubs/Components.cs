// Stand-in for the Unity engine's components (written here, not Unity's code). Physics,
// rendering, sound and animation are the host's: these only hold what the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Camera : Component {
		public Color backgroundColor;

		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool freezeRotation;

		/// <summary>A force over this physics step, on a body of mass 1.</summary>
		public void AddForce (Vector3 force) {
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint {
		public Vector3 point;
		public Vector3 normal;
	}

	public class AudioSource : Component {
		public float volume = 1;
		public float pitch = 1;
	}

	/// <summary>Plays for the length the host gives the clip.</summary>
	public class Animation : Component {
		public float length;
		float end;

		public void Play () {
			end = Time.time + length;
		}

		public bool isPlaying {
			get { return Time.time < end; }
		}
	}

	public class Renderer : Component {
		public Material[] sharedMaterials;
	}

	public class Material : Object {
		/// <summary>The colours and textures set on the material, by property name.</summary>
		public Dictionary<string, object> properties = new Dictionary<string, object> ();

		public void SetColor (string propertyName, Color color) { properties[propertyName] = color; }
		public void SetTexture (string propertyName, Texture texture) { properties[propertyName] = texture; }
	}

	public class Texture : Object {
	}

	public class RenderTexture : Texture {
		/// <summary>What was last drawn into this texture, and through which material.</summary>
		public Texture drawnFrom;
		public Material drawnWith;
	}

	public static class Graphics {
		public static void Blit (Texture source, RenderTexture dest, Material mat) {
			dest.drawnFrom = source;
			dest.drawnWith = mat;
		}
	}

	public class SerializeField : Attribute {
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) {
		}
	}

	public class RequireComponent : Attribute {
		public RequireComponent (Type requiredComponent) {
		}
	}
}
