// Stand-in for the Unity engine (not Unity's code): renderers, materials, camera, particles,
// animator, canvas group and audio. Nothing is drawn or heard; the state is kept and time runs.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
		public Vector2 mainTextureOffset;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textureScales = new Dictionary<string, Vector2>(source.textureScales);
			mainTextureOffset = source.mainTextureOffset;
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			textureScales[propertyName] = scale;
		}

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 s;
			return textureScales.TryGetValue(propertyName, out s) ? s : new Vector2(1, 1);
		}
	}

	/// <summary>
	/// Each renderer holds its own materials; a new one holds one blank material.
	/// </summary>
	public class Renderer : Component
	{
		/// <summary>
		/// A plain field, so reading it gives this very array; Unity's materials property instead
		/// returns a new copy of the array on each read, and changes take effect only when the
		/// array is set back.
		/// </summary>
		public Material[] materials = { new Material() };
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public float startWidth;
		public float endWidth;

		public int positionCount
		{
			get { return positions.Length; }
			set { System.Array.Resize(ref positions, value); }
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}
	}

	public enum TransparencySortMode
	{
		Default,
		Perspective,
		Orthographic
	}

	public class Camera : Behaviour
	{
		public TransparencySortMode transparencySortMode;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		string playing;

		public void Play(string stateName)
		{
			playing = stateName;
		}

		public void SetFloat(string parameterName, float value)
		{
			floats[parameterName] = value;
		}
	}

	/// <summary>
	/// Time advances while it plays and it stops at its duration.
	/// </summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		public bool playOnAwake = true;
		public float time;
		public bool isPlaying;

		public void Play()
		{
			if (!isPlaying)
				time = 0;
			isPlaying = true;
		}

		internal override void OnAwake()
		{
			if (playOnAwake)
				Play();
		}

		internal override void Tick(float deltaTime)
		{
			if (!isPlaying)
				return;
			time += deltaTime;
			if (time >= duration)
			{
				time = duration;
				isPlaying = false;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = (float)lengthSamples / frequency;
			return clip;
		}
	}

	/// <summary>
	/// Plays until the clip's length has played.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			time = 0;
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		internal override void Tick(float deltaTime)
		{
			if (!isPlaying)
				return;
			time += deltaTime;
			if (time >= clip.length)
				isPlaying = false;
		}
	}
}
