// Plain stand-in for the Unity engine (not Unity): Object.Instantiate as Unity does it. New component
// instances (field initialisers run), serialised fields copied (public or [SerializeField], of a type
// Unity serialises), [Serializable] values, arrays and lists copied by value, references into the copied
// hierarchy re-pointed at the copies; the copy wakes if active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		internal static bool s_cloning;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			// An original that is neither a GameObject nor a Component fails this cast with an
			// InvalidCastException in this stub, unlike Unity, which also clones other objects
			// such as a ScriptableObject.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasCloning = s_cloning;
			s_cloning = true;
			GameObject copy;
			try
			{
				copy = CopyHierarchy(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			}
			finally { s_cloning = wasCloning; }
			copy.name = source.name + "(Clone)";
			copy.transform.m_localPosition = source.transform.position;
			copy.transform.m_localRotation = source.transform.rotation;
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!s_cloning) Engine.WakeHierarchy(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag; copy.layer = source.layer; copy.m_activeSelf = source.m_activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.m_parent = parent;
			if (parent != null) parent.m_children.Add(copy.transform);
			foreach (Component c in source.m_components)
				if (!(c is Transform) && !c.m_destroyed) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform) CopyHierarchy(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// As Unity's serialiser leaves them on a new component: no serialised string, array, list or
		/// [Serializable] value is null (strings are empty, collections empty, values new).
		/// </summary>
		internal static void FillDefaults(object target, int depth)
		{
			for (Type t = target.GetType(); t != null && t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(target) != null || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(target, "");
					else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType) f.SetValue(target, Activator.CreateInstance(ft));
					else if (depth < 7 && !ft.IsValueType && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object value = Activator.CreateInstance(ft);
						FillDefaults(value, depth + 1);
						f.SetValue(target, value);
					}
				}
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f)) continue;
					// A serialised string, array, list or [Serializable] field that is null on the
					// original stays null on the copy in this stub, whereas Unity's serialiser
					// gives the copy an empty string, an empty collection or a new instance.
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Arrays of arrays and lists of lists count as serialised in this stub and are copied,
			// unlike Unity, which does not serialise nested containers and so does not copy them.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
			return !t.IsAbstract && !t.IsGenericType && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace != "System" && t.Namespace != "System.Collections";
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			Object uo = value as Object;
			if (uo is Object) { Object mapped; return map.TryGetValue(uo, out mapped) ? mapped : uo; }
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || t.Namespace == "UnityEngine") return value;
			if (depth > 7) return null;
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
				return dst;
			}
			if (value is IList && t.IsGenericType)
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) dst.Add(CopyValue(item, map, depth + 1));
				return dst;
			}
			object copy = t.IsValueType ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType && t.GetConstructor(Type.EmptyTypes) != null) copy = Activator.CreateInstance(t);
			CopyFields(value, copy, t, map);
			return copy;
		}
	}
}
