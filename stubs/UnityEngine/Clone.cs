// Stand-in for the engine's Instantiate: copies a hierarchy and its serialized fields, remapping references into it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

		// Without a position the clone takes the source's world pose.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			root.m_name += "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component c)
				{
					CopyFields(c, pair.Value, map);
				}
			}
			root.transform.m_localPosition = position ?? source.transform.position;
			root.transform.m_localRotation = position.HasValue ? rotation : source.transform.rotation;
			if (!World.Loading)
			{
				World.Refresh(root);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.m_name) { tag = source.tag, layer = source.layer };
			go.m_activeSelf = source.m_activeSelf;
			if (source.transform is RectTransform)
			{
				go.ReplaceTransform(typeof(RectTransform));
			}
			go.transform.m_parent = parent;
			parent?.m_children.Add(go.transform);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.m_components)
			{
				if (c is not Transform)
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					go.Attach(copy);
					map[c] = copy;
				}
			}
			foreach (Transform child in source.transform.m_children)
			{
				CopyTree(child.gameObject, go.transform, map);
			}
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(source.GetType()))
			{
				f.SetValue(target, CopyValue(f.GetValue(source), map));
			}
		}

		// Public or [SerializeField] instance fields, base types included, not [NonSerialized].
		static FieldInfo[] SerializedFields(Type type)
		{
			if (s_fields.TryGetValue(type, out FieldInfo[] fields))
			{
				return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(flags))
				{
					// Public fields are taken whatever their type, readonly ones included, whereas
					// Unity leaves readonly fields and fields of types it cannot serialize, such
					// as a Dictionary, out of a clone.
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false))
					{
						list.Add(f);
					}
				}
			}
			return s_fields[type] = list.ToArray();
		}

		// A listener wired to an object of the copied hierarchy, or a lambda holding one, is pointed at the
		// clone's counterpart, as the engine does for listeners wired in the inspector.
		static Delegate CopyDelegate(Delegate d, Dictionary<Object, Object> map)
		{
			object target = d.Target;
			if (target is Object o)
			{
				target = CopyValue(o, map);
			}
			else if (target != null && target.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
			{
				target = Activator.CreateInstance(target.GetType(), true);
				foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					f.SetValue(target, CopyValue(f.GetValue(d.Target), map));
				}
			}
			return target == d.Target ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Delegate d:
					// Unity serializes no plain delegate fields, so there a clone's delegate field
					// keeps only what its constructor gives, while here it is copied.
					return CopyDelegate(d, map);
				case Array array:
					Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++)
					{
						newArray.SetValue(CopyValue(array.GetValue(i), map), i);
					}
					return newArray;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					list.Add(CopyValue(item, map));
				}
				return list;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
				&& !type.IsEnum && !typeof(Delegate).IsAssignableFrom(type))
			{
				object copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			// Any other reference, such as a Dictionary, is shared by the source and the clone
			// rather than copied.
			return value;
		}
	}
}
