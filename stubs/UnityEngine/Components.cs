// Stand-in for the Unity engine's built-in components and assets: rendering, sound, animation and
// particles keep the values the code gives them (nothing is drawn or heard; sounds are recorded),
// and physics runs no simulation: forces change velocity, colliders have bounds, contacts come
// from the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader with the name asked for; Unity gives null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = Color.white;
		public Shader shader = Shader.Find("Diffuse");
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public void SetTexture(string property, Texture value) { textures[property] = value; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		internal Material Instance()
		{
			Material copy = (Material)MemberwiseClone();
			copy.floats = new Dictionary<string, float>(floats);
			copy.textures = new Dictionary<string, Texture>(textures);
			copy.name = name + " (Instance)";
			return copy;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Bounds bounds { get { return Bounds.FromPoints(vertices); } }
		/// <summary>
		/// Does nothing here; Unity computes the normals from the triangles.
		/// </summary>
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Gives the shared mesh itself; Unity's mesh gives this filter its own copy on first read.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		Material sharedMat;
		public bool enabled = true;
		bool instanced;
		public Material sharedMaterial { get { if (sharedMat == null) sharedMat = new Material { name = gameObject.name }; return sharedMat; } set { sharedMat = value; instanced = false; } }
		// As in Unity, the first read of material gives this renderer its own copy of the shared one.
		public Material material
		{
			get { if (!instanced) { sharedMat = sharedMaterial.Instance(); instanced = true; } return sharedMat; }
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Component
	{
		public Color backgroundColor;
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject go in Engine.liveObjects)
					if (go.activeSelf && go.tag == "MainCamera" && go.camera != null) return go.camera;
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float halfHeight = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			Vector3 local = new Vector3((v.x - 0.5f) * 2 * halfHeight * aspect, (v.y - 0.5f) * 2 * halfHeight, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop or Pause; in Unity it turns false when a non-looping
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = true; if (clip != null) Engine.Emit("sound " + clip.name); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Engine.Emit("sound " + oneShot.name); }
	}

	public class AnimationClip : Object { }

	public class Animation : Component
	{
		public AnimationClip clip = new AnimationClip();
		public bool isPlaying;
		public bool Play() { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float drag, angularDrag = 0.05f, mass = 1, maxAngularVelocity = 7;
		public bool isKinematic;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				// Velocity changes at once; Unity applies added forces at the next physics step.
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		protected virtual Bounds localBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }

		public Bounds bounds
		{
			get
			{
				Bounds b = localBounds;
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3 lo = b.min, hi = b.max;
				List<Vector3> corners = new List<Vector3>();
				for (int i = 0; i < 8; i++)
					corners.Add(m.MultiplyPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z)));
				return Bounds.FromPoints(corners);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		protected override Bounds localBounds { get { return new Bounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		protected override Bounds localBounds { get { return new Bounds(Vector3.zero, Vector3.one * radius * 2); } }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		protected override Bounds localBounds { get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(); } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Collider otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
		public Collider collider;
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>Tests the ray against the bounds of every active collider.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			direction.Normalize();
			foreach (GameObject go in Engine.liveObjects.ToArray())
			{
				if (!go.activeSelf) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					float d;
					if (c.bounds.IntersectRay(origin, direction, out d) && d <= distance && d < hit.distance)
						hit = new RaycastHit { point = origin + direction * d, distance = d, collider = c };
				}
			}
			return hit.collider != null;
		}
	}
}
