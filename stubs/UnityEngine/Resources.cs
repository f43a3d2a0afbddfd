// Stand-ins for UnityEngine.Resources (assets the host registers by path, text files under <app>/Resources) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}

	public static class Resources
	{
		static readonly List<KeyValuePair<string, Object>> s_assets = new List<KeyValuePair<string, Object>>();

		static string Key(string path) => path.Trim('/').ToLowerInvariant();

		// A registered GameObject becomes an asset: out of the scene, never awake, not found by Find*.
		public static void Register(string path, Object asset)
		{
			string key = Key(path);
			s_assets.RemoveAll(a => a.Key == key);
			s_assets.Add(new KeyValuePair<string, Object>(key, asset));
			if (asset is GameObject go)
			{
				go.m_asset = true;
				World.Unlist(go);
			}
		}

		public static Object Load(string path)
		{
			string key = Key(path);
			int i = s_assets.FindIndex(a => a.Key == key);
			return i >= 0 ? s_assets[i].Value : LoadText(key);
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;

		// Every registered asset directly in the folder.
		public static Object[] LoadAll(string path)
		{
			string key = Key(path);
			return s_assets.FindAll(a => a.Key.Length > key.Length && a.Key.StartsWith(key + "/")
				&& a.Key.IndexOf('/', key.Length + 1) < 0).ConvertAll(a => a.Value).ToArray();
		}

		// Every loaded object of the type: on scene objects, active or not, and on the registered assets.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<GameObject> objects = new List<GameObject>(World.Objects);
			s_assets.ForEach(a => { if (a.Value is GameObject go) World.Subtree(go, objects); });
			List<T> found = new List<T>();
			objects.ForEach(go => go.m_components.ForEach(c => { if (c is T t) found.Add(t); }));
			return found.ToArray();
		}

		// A file shipped under <app base dir>/Resources, matched without extension and ignoring case.
		static TextAsset LoadText(string key)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] parts = key.Split('/');
			for (int i = 0; i < parts.Length && Directory.Exists(dir); i++)
			{
				bool last = i == parts.Length - 1;
				string[] entries = last ? Directory.GetFiles(dir) : Directory.GetDirectories(dir);
				dir = Array.Find(entries, e => string.Equals(last ? Path.GetFileNameWithoutExtension(e) : Path.GetFileName(e),
					parts[i], StringComparison.OrdinalIgnoreCase));
				if (dir == null)
				{
					return null;
				}
				if (last)
				{
					return new TextAsset(File.ReadAllText(dir)) { name = Path.GetFileNameWithoutExtension(dir) };
				}
			}
			return null;
		}

		internal static void Reset()
		{
			s_assets.Clear();
		}
	}
}
