// Stand-in for Unity's prefab and scene assets: builds objects from the plain JSON files under Resources/ and
// Scenes/ ({"name", "tag", "active", "components": {"Type": {fields}}, "children": [...]}). A string for an
// Object-typed field names a descendant; every Object-typed field left null is wired to the descendant named
// after the field, else to a blank child of that name, as the editor's saved references would be. Unity is not on these machines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Prefabs
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		class Builder
		{
			public readonly List<GameObject> roots = new List<GameObject>();
			public readonly List<(GameObject context, string name, Type type, Action<object> assign)> references = new List<(GameObject, string, Type, Action<object>)>();
			public readonly List<Component> built = new List<Component>();
			public readonly HashSet<(object, string)> nulls = new HashSet<(object, string)>();
		}

		internal static GameObject LoadPrefab(string json, string name)
		{
			JsonElement node = JsonDocument.Parse(json).RootElement.Clone();
			return new GameObject(node.TryGetProperty("name", out JsonElement n) ? n.GetString() : name, false) { prefabNode = node };
		}

		internal static GameObject Build(object prefabNode, string name, GameObject parent)
		{
			Builder build = new Builder();
			GameObject root = Make((JsonElement)prefabNode, parent, build);
			root.name = name;
			build.roots.Add(root);
			Finish(build);
			return root;
		}

		internal static List<GameObject> BuildScene(string json)
		{
			Builder build = new Builder();
			foreach (JsonElement node in JsonDocument.Parse(json).RootElement.EnumerateArray()) build.roots.Add(Make(node, null, build));
			Finish(build);
			return build.roots;
		}

		/// <summary>Puts the built objects into the world: Awake and OnEnable reach the active ones.</summary>
		internal static void Activate(GameObject root)
		{
			foreach (GameObject g in World.Tree(root)) World.Register(g);
			World.Refresh(root);
		}

		static GameObject Make(JsonElement node, GameObject parent, Builder build)
		{
			GameObject g = new GameObject(node.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", false);
			if (node.TryGetProperty("tag", out JsonElement tag)) g.tag = tag.GetString();
			if (node.TryGetProperty("active", out JsonElement active)) g.activeFlag = active.GetBoolean();
			Attach(g, parent);
			if (node.TryGetProperty("components", out JsonElement components))
				foreach (JsonProperty entry in components.EnumerateObject())
				{
					Type type = FindType(entry.Name);
					if (type == null) { Debug.LogError("Prefab: no component type '" + entry.Name + "' on '" + g.name + "'"); continue; }
					Component c = type == typeof(Transform) ? g.transform : g.AddComponent(type);
					build.built.Add(c);
					Fill(c, entry.Value, g, build);
				}
			if (node.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement child in children.EnumerateArray()) Make(child, g, build);
			return g;
		}

		static void Attach(GameObject child, GameObject parent)
		{
			if (parent == null) return;
			child.parentObject = parent;
			parent.children.Add(child);
		}

		static void Finish(Builder build)
		{
			foreach (var r in build.references)
			{
				object found = Resolve(r.name, r.type, r.context, build);
				if (found == null) Debug.LogError("Prefab: '" + r.context.name + "' names no '" + r.name + "' holding " + r.type.Name);
				r.assign(found);
			}
			foreach (Component c in build.built.ToList()) Wire(c, c.gameObject, 0, build.nulls);
		}

		static object Resolve(string name, Type type, GameObject context, Builder build)
		{
			// Besides the objects being built, the search also covers every active object in the
			// world, so a prefab's reference can land on a scene object. In Unity, a prefab's
			// saved references only point inside the prefab or to assets.
			IEnumerable<GameObject> candidates = World.Tree(context).Concat(build.roots.SelectMany(World.Tree)).Concat(World.Active());
			foreach (GameObject g in candidates.Where(g => g.name == name))
			{
				object value = type == typeof(GameObject) ? g : (object)g.GetComponent(type);
				if (value != null) return value;
			}
			return null;
		}

		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type found)) return found;
			found = typeof(Object).Assembly.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t)).OrderBy(t => t.FullName == name ? 0 : 1).FirstOrDefault(t => t.FullName == name || t.Name == name);
			return types[name] = found;
		}

		static void Fill(object target, JsonElement values, GameObject context, Builder build)
		{
			foreach (JsonProperty p in values.EnumerateObject())
			{
				FieldInfo field = null;
				for (Type t = target.GetType(); t != null && field == null; t = t.BaseType) field = t.GetField(p.Name, Fields | BindingFlags.DeclaredOnly);
				if (p.Value.ValueKind == JsonValueKind.Null) build.nulls.Add((target, p.Name));
				if (field != null) { Set(field.FieldType, p.Value, context, build, v => field.SetValue(target, v), p.Name); continue; }
				PropertyInfo property = target.GetType().GetProperty(p.Name);
				if (property != null && property.CanWrite) Set(property.PropertyType, p.Value, context, build, v => property.SetValue(target, v), p.Name);
				else Debug.LogError("Prefab: " + target.GetType().Name + " has no field '" + p.Name + "'");
			}
		}

		static bool IsObject(Type type) { return typeof(Object).IsAssignableFrom(type); }

		static Type ElementOf(Type type)
		{
			if (type.IsArray) return type.GetElementType();
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
		}

		static object Collection(Type type, Array items)
		{
			if (type.IsArray) return items;
			IList list = (IList)Activator.CreateInstance(type);
			foreach (object item in items) list.Add(item);
			return list;
		}

		static void Set(Type type, JsonElement value, GameObject context, Builder build, Action<object> assign, string fieldName)
		{
			Type element = ElementOf(type);
			if (value.ValueKind == JsonValueKind.Null) assign(null);
			else if (IsObject(type))
			{
				if (value.ValueKind == JsonValueKind.String) build.references.Add((context, value.GetString(), type, assign));
				else Debug.LogError("Prefab: field '" + fieldName + "' takes the name of an object");
			}
			else if (element != null)
			{
				Array items;
				if (value.ValueKind == JsonValueKind.Number && IsObject(element))
				{
					items = Array.CreateInstance(element, value.GetInt32());
					for (int i = 0; i < items.Length; i++) items.SetValue(Blank(element, context, fieldName + i, build), i);
				}
				else
				{
					JsonElement[] nodes = value.EnumerateArray().ToArray();
					items = Array.CreateInstance(element, nodes.Length);
					for (int i = 0; i < nodes.Length; i++)
					{
						int index = i;
						Set(element, nodes[i], context, build, v => items.SetValue(v, index), fieldName);
					}
				}
				assign(Collection(type, items));
			}
			else if (type.IsEnum) assign(value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt32()));
			else if (type == typeof(string)) assign(value.GetString());
			else if (type == typeof(bool)) assign(value.GetBoolean());
			else if (type.IsPrimitive) assign(Convert.ChangeType(value.GetDouble(), type));
			else
			{
				object made = Activator.CreateInstance(type);
				Fill(made, value, context, build);
				assign(made);
				if (!type.IsValueType) Wire(made, context, 1, build.nulls);
			}
		}

		static object Blank(Type type, GameObject parent, string name, Builder build)
		{
			if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
			{
				// An Object type that is neither a component nor a GameObject, such as AudioClip,
				// gets a new empty instance named after the field. It is not attached to any
				// parent. Unity leaves such a field unassigned.
				Object asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
				return asset;
			}
			GameObject g = new GameObject(name, false);
			Attach(g, parent);
			if (type == typeof(GameObject)) return g;
			if (type == typeof(Transform)) return g.transform;
			Component c = g.AddComponent(type);
			if (build != null) build.built.Add(c);
			return c;
		}

		/// <summary>Every public or [SerializeField] Object-typed field left null, not [HideInInspector] and not static, gets the
		/// descendant named after it, else a blank child of that name; a field the file sets to null stays null.</summary>
		static void Wire(object target, GameObject owner, int depth, HashSet<(object, string)> nulls)
		{
			if (depth > 2) return;
			for (Type t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.IsInitOnly) continue;
					Type element = ElementOf(f.FieldType);
					if (f.GetValue(target) != null || nulls.Contains((target, f.Name))) continue;
					if (IsObject(f.FieldType))
					{
						GameObject named = World.Tree(owner).FirstOrDefault(g => g.name == f.Name);
						object blank = named != null && f.FieldType == typeof(GameObject) ? named : (object)named?.GetComponent(f.FieldType) ?? Blank(f.FieldType, owner, f.Name, null);
						f.SetValue(target, blank);
						if (blank is Component c) Wire(c, c.gameObject, depth + 1, nulls);
					}
					else if (element != null && (IsObject(element) || element.IsDefined(typeof(SerializableAttribute))))
						f.SetValue(target, Collection(f.FieldType, Array.CreateInstance(element, 0)));
				}
		}
	}
}
