// Stand-in for Unity's rendering (Texture, Texture2D, Material, Font, Renderer, SkinnedMeshRenderer, Camera): values are kept; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
		}

		// The bytes are not decoded: any non-empty data counts as an image.
		public bool LoadImage(byte[] data)
		{
			return data != null && data.Length > 0;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		// The texture named "_MainTex", as in Unity.
		public Texture mainTexture
		{
			get
			{
				Texture texture;
				textures.TryGetValue("_MainTex", out texture);
				return texture;
			}
			set { textures["_MainTex"] = value; }
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}
	}

	public class Font : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform rootBone;
	}

	public class Camera : Behaviour
	{
		// No projection: the ray starts at the camera and points along world forward.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, Vector3.forward);
		}
	}
}
