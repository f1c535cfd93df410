// Stand-in for the Unity engine's Resources: files under src/Resources/ (copied beside Game.dll) become TextAssets, prefab names
// come from the start's table, and any other asset asked for is a blank placeholder named after its path.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text = "";
		public byte[] bytes = new byte[0];
	}

	public static class Resources
	{
		static string Folder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path)
		{
			// An asset under a Materials folder is a material, as the game's folders name them.
			if (path.Contains("/Materials/"))
			{
				return Load(path, typeof(Material));
			}
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
			if (Directory.Exists(dir) && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)))
			{
				foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				{
					byte[] data = File.ReadAllBytes(file);
					return new TextAsset { name = Path.GetFileName(path), bytes = data, text = System.Text.Encoding.UTF8.GetString(data) };
				}
			}
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
			{
				return Engine.Prefab(path);
			}
			return placeholder(systemTypeInstance, path);
		}

		static Object placeholder(Type type, string name)
		{
			if (type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
			{
				return null;
			}
			Object blank = (Object)Activator.CreateInstance(type);
			blank.name = name;
			return blank;
		}

		public static Object GetBuiltinResource(Type type, string path)
		{
			return placeholder(type, path);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { isDone = true };
		}
	}
}
