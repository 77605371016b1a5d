// Stand-in for the Unity engine (not Unity's code): the built-in components these scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Position, rotation (kept as Euler angles) and scale, local to the parent; world values add
	/// the parents' positions and ignore their rotation and scale.</summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set { Host.Transition(gameObject, () => SetParentQuiet(value)); }
		}

		/// <summary>
		/// Only relinks the child lists and leaves localPosition as it is, so the world position
		/// follows the new parent; Unity's parent setter keeps the world position instead.
		/// </summary>
		internal void SetParentQuiet(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : Quaternion.Euler(parent.rotation.eulerAngles + localRotation.eulerAngles); }
			set { localRotation = parent == null ? value : Quaternion.Euler(value.eulerAngles - parent.rotation.eulerAngles); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];

		protected internal override string ScreenText
		{
			get
			{
				if (!enabled) return null;
				string materials = string.Join(", ", sharedMaterials.Where(m => m).Select(m => m.name));
				string width = transform.localScale.x == 1 ? string.Empty : " width " + transform.localScale.x.ToString("0.00");
				return "[" + gameObject.name + (materials.Length > 0 ? ": " + materials : string.Empty) + width + "]";
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	/// <summary>Touches ray-cast along +z hit the front-most collider under the point.</summary>
	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal bool Contains(Vector3 point)
		{
			Vector3 c = transform.position + center;
			return System.Math.Abs(point.x - c.x) <= size.x / 2 && System.Math.Abs(point.y - c.y) <= size.y / 2;
		}
	}

	public class Camera : Behaviour { }

	public class Animation : Behaviour
	{
		string playing;
		/// <summary>
		/// Any name plays and true is returned; Unity's Play returns false when the clip is
		/// missing.
		/// </summary>
		public bool Play(string animationName) { playing = animationName; return true; }
		public void CrossFade(string animationName) { playing = animationName; }
		public bool IsPlaying(string animationName) { return playing == animationName; }
		protected internal override string ScreenText { get { return playing == null ? null : "(" + playing + ")"; } }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip sound) { if (sound) Host.Sounds.Add(sound.name); }
	}
}
