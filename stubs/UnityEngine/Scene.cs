// Plain stand-in for the Unity engine (not Unity): the camera's perspective projection, ray casts
// against colliders (each a sphere around its object), and the renderer, sound and animation parts,
// which draw and play nothing.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[SerializeField] float m_fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) if (go.camera) return go.camera;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float TanHalf() { return (float)Math.Tan(m_fieldOfView * 0.5f * Mathf.Deg2Rad); }
		float Aspect() { return (float)Screen.width / Screen.height; }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
			Vector3 dir = new Vector3(nx * TanHalf() * Aspect(), ny * TanHalf(), 1f);
			return new Ray(transform.position, transform.rotation * dir);
		}
		/// <summary>Screen pixels of a world point; z is its depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float nx = p.x / (p.z * TanHalf() * Aspect()), ny = p.y / (p.z * TanHalf());
			return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, p.z);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		internal virtual float Radius() { return 0.5f; }
	}
	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		internal override float Radius()
		{
			float r = 0f;
			if (sharedMesh != null && sharedMesh.vertices != null)
				foreach (Vector3 v in sharedMesh.vertices) r = Mathf.Max(r, new Vector2(v.x, v.z).magnitude);
			return r > 0f ? r : 0.5f;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, -1); }
		/// <summary>The nearest enabled collider in the mask that the ray passes within, its centre not behind the origin.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool hit = false;
			foreach (GameObject go in Engine.Objects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				Collider c = go.collider;
				if (c == null || !c.enabled) continue;
				Vector3 s = go.transform.lossyScale;
				float r = c.Radius() * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
				Vector3 centre = go.transform.position;
				float along = Vector3.Dot(centre - ray.origin, ray.direction);
				if (along < 0f) continue;
				float off = (ray.GetPoint(along) - centre).sqrMagnitude;
				if (off > r * r) continue;
				float d = along - Mathf.Sqrt(r * r - off);
				if (d < 0f) d = 0f;
				if (d > best) continue;
				best = d; hit = true;
				hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
			}
			return hit;
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { color = source.color; shader = source.shader; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_enabled = true;
		[SerializeField] Material m_material = new Material((Shader)null);
		Material m_instance;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		/// <summary>As Unity: this renderer's own copy of its material, made on first use, so changing it leaves other renderers alone.</summary>
		public Material material
		{
			get { if (m_material != null && !ReferenceEquals(m_material, m_instance)) m_material = m_instance = new Material(m_material); return m_material; }
			set { m_material = value; }
		}
	}
	public sealed class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Vector2[] uv;
		public Color[] colors;
		public int[] triangles;
		public void Clear() { vertices = null; normals = null; uv = null; colors = null; triangles = null; }
		public void RecalculateNormals()
		{
			if (vertices == null) return;
			normals = new Vector3[vertices.Length];
			for (int i = 0; i < normals.Length; i++) normals[i] = Vector3.up;
		}
	}

	public sealed class MeshFilter : Component
	{
		[SerializeField] Mesh m_mesh;
		public Mesh mesh { get { if (m_mesh == null) m_mesh = new Mesh(); return m_mesh; } set { m_mesh = value; } }
		public Mesh sharedMesh { get { return mesh; } set { m_mesh = value; } }
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public enum WrapMode { Once, Loop }

	public class AnimationState { }

	/// <summary>Holds no clips: the indexer gives null and nothing plays.</summary>
	public sealed class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public AnimationState this[string name] { get { return null; } }
		public bool isPlaying { get { return false; } }
		public void CrossFade(string animation) { }
		public void Stop() { }
	}

	public sealed class ParticleSystem : Component
	{
		/// <summary>Seconds one cycle lasts (5, as a new particle system in Unity).</summary>
		public float duration = 5f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object { }

	/// <summary>Plays nothing aloud; Play prints "[sound] name" (the clip's, else the object's).</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play()
		{
			isPlaying = true;
			Engine.Output("[sound] " + (clip != null ? clip.name : name));
		}
		public void Stop() { isPlaying = false; }
	}
}
