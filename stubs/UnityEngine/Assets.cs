// Part of the stand-in for the Unity engine (see Engine.cs): textures, sound, renderers. Nothing is
// drawn or heard; each keeps what the scripts set, for the host to show.
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }

		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// There is no renderer: the pixels stay blank.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream stream = new MemoryStream();
			new ImageWriter().WritePng(new byte[width * height * 4], width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}

		public bool LoadImage(byte[] data)
		{
			ImageInfo? info = ImageInfo.FromStream(new MemoryStream(data));
			if (info == null)
				return false;
			width = info.Value.Width;
			height = info.Value.Height;
			return true;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public AudioClip clip;

		// The host's side: the clip last played, as there is no sound device.
		public AudioClip played { get; private set; }

		public void Play()
		{
			played = clip;
		}
	}

	public class Renderer : Component
	{
		public Material material;
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		float width;

		// The host's side: the line's colour, as there is no renderer.
		public Color startColor { get; private set; }

		public int positionCount { get { return points.Length; } }

		public Vector3 GetPosition(int index)
		{
			return points[index];
		}

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref points, count);
		}

		// An index past the vertex count is ignored.
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= 0 && index < points.Length)
				points[index] = position;
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
		}

		public void SetWidth(float start, float end)
		{
			width = start;
		}

		internal override void Cloned()
		{
			points = (Vector3[])points.Clone();
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class Canvas : Component
	{
	}

	public class WWW
	{
	}
}
