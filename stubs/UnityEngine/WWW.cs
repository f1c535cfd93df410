// Stand-in for the Unity engine's WWW: no network. A file:// URL reads the file; an http(s) URL is served from the folder named by
// GAME_WEB_DIR as GAME_WEB_DIR/HOST/PATH; anything else finishes with an error.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		public readonly string url;
		public readonly string error;
		readonly byte[] data = new byte[0];

		public WWW(string url)
		{
			this.url = url;
			string file = LocalFile(url, out error);
			if (error == null)
			{
				data = File.ReadAllBytes(file);
			}
		}

		static string LocalFile(string url, out string error)
		{
			error = null;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				error = "Malformed URL: " + url;
				return null;
			}
			string file;
			if (uri.IsFile)
			{
				file = uri.LocalPath;
			}
			else
			{
				string web = Environment.GetEnvironmentVariable("GAME_WEB_DIR");
				if (string.IsNullOrEmpty(web))
				{
					error = "Couldn't resolve host: no network (GAME_WEB_DIR is not set)";
					return null;
				}
				file = Path.Combine(web, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
			}
			if (!File.Exists(file))
			{
				error = "404 Not Found";
			}
			return file;
		}

		public bool isDone
		{
			get { return true; }
		}

		public byte[] bytes
		{
			get { return data; }
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(data); }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D image = new Texture2D(2, 2, TextureFormat.ARGB32, false);
				image.name = url;
				image.LoadImage(data);
				return image;
			}
		}

		public AssetBundle assetBundle
		{
			get { return error == null ? new AssetBundle { name = url } : null; }
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}
	}

	/// <summary>A downloaded bundle: each asset asked for is a blank placeholder texture of that name (the game's bundles hold the textures it swaps in).</summary>
	public class AssetBundle : Object
	{
		public Object Load(string name)
		{
			return new Texture2D { name = name };
		}
	}
}
