// Stand-in for the Unity engine, which does not run here: just the members this game calls.
// Builds a scene by reflection from Resources/Scenes.txt, as the engine does from its scene files.
// The file: "scene NAME" starts a scene; each other line is an object, indented two spaces a level
// under its parent:  NAME [#TAG] [-] [: Component Component(field=value; field=value) ...]
// "-" leaves the object inactive; "#" starts a comment line. A value "@NAME" refers to the named
// object of the scene (or its component of the field's type); lists are comma separated; a colour
// is "r g b [a]".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	internal static class SceneData
	{
		private static string[] Lines() => File.ReadAllLines(Path.Combine(Application.dataPath, "Resources", "Scenes.txt"));

		internal static IEnumerable<string> Names() => Lines().Where(l => l.StartsWith("scene ")).Select(l => l.Substring(6).Trim());

		internal static List<GameObject> Build(string sceneName)
		{
			var built = new List<GameObject>();
			var parents = new List<Transform>();
			var values = new List<(Component component, string field, string value)>();
			bool inScene = false;
			foreach (string line in Lines())
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				if (line.StartsWith("scene ")) { inScene = line.Substring(6).Trim() == sceneName; continue; }
				if (!inScene) continue;

				int depth = (line.Length - line.TrimStart().Length) / 2;
				string[] halves = line.Trim().Split(new[] { " : " }, 2, StringSplitOptions.None);
				string[] head = halves[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
				GameObject g = new GameObject(head[0], depth > 0 ? parents[depth - 1] : null);
				if (depth == 0) Engine.AddRoot(g);
				g.tag = head.FirstOrDefault(w => w.StartsWith("#"))?.Substring(1) ?? g.tag;
				g.mActiveSelf = !head.Contains("-");
				if (parents.Count > depth) parents.RemoveRange(depth, parents.Count - depth);
				parents.Add(g.transform);
				built.Add(g);

				foreach (Match m in Regex.Matches(halves.Length > 1 ? halves[1] : "", @"([\w\.]+)(?:\(([^)]*)\))?"))
				{
					Component c = g.AddComponent(FindType(m.Groups[1].Value));
					foreach (string pair in m.Groups[2].Value.Split(';', StringSplitOptions.RemoveEmptyEntries))
					{
						string[] kv = pair.Split('=', 2);
						values.Add((c, kv[0].Trim(), kv.Length > 1 ? kv[1].Trim() : ""));
					}
				}
			}
			if (built.Count == 0) throw new ArgumentException("No scene named " + sceneName + " in Scenes.txt");
			// Values are set once every object exists, so that references can point forward.
			foreach (var (component, field, value) in values)
			{
				Type type = component.GetType();
				FieldInfo f = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				PropertyInfo p = f == null ? type.GetProperty(field) : null;
				if (f == null && p == null) throw new ArgumentException(type.Name + " has no " + field);
				object parsed = Parse(value, f?.FieldType ?? p.PropertyType, built);
				if (f != null) f.SetValue(component, parsed); else p.SetValue(component, parsed);
			}
			return built.Where(g => g.transform.parent == null).ToList();
		}

		private static Type FindType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
			?? throw new ArgumentException("No component type " + name);

		private static object Parse(string value, Type type, List<GameObject> scene)
		{
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (string item in value.Split(',', StringSplitOptions.RemoveEmptyEntries)) list.Add(Parse(item.Trim(), type.GetGenericArguments()[0], scene));
				return list;
			}
			if (value.StartsWith("@"))
			{
				GameObject g = scene.First(o => o.name == value.Substring(1));
				return type == typeof(GameObject) ? g : g.mComponents.First(type.IsInstanceOfType);
			}
			if (type == typeof(string)) return value.Replace("\\n", "\n");
			if (type.IsEnum) return Enum.Parse(type, value);
			if (type == typeof(Color))
			{
				float[] rgba = value.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				return new Color(rgba[0], rgba[1], rgba[2], rgba.Length > 3 ? rgba[3] : 1.0f);
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
