// Stand-in of the Unity engine (UnityEngine): Instantiate, a copy of an object; for a GameObject a copy of its tree
// and components with their serialized fields (public or [SerializeField]), references inside the tree pointing
// at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		sealed class RefComparer : IEqualityComparer<object>
		{
			public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
			public int GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
		}

		internal static Object Clone(Object original, Transform parent, bool worldSpace, bool setPose, Vector3 position, Quaternion rotation)
		{
			GameObject srcGo = original as GameObject;
			Component srcComponent = original as Component;
			if ((object)srcComponent != null) srcGo = srcComponent.gameObject;
			if ((object)srcGo == null)
			{
				// Anything not attached to a GameObject gets a shallow field copy, so arrays,
				// lists and other references are shared with the original, where Unity copies the
				// object's serialized data.
				Object copy = (Object)s_MemberwiseClone.Invoke(original, null);
				copy.m_InstanceID = 0;
				copy.GetInstanceID();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(new RefComparer());
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyTree(srcGo.m_Transform, map, pairs);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> pair in pairs) CopyFields(pair.Key, pair.Value, map);

			Transform rt = root.m_Transform;
			if ((object)parent != null)
			{
				Vector3 lp = rt.localPosition;
				Quaternion lr = rt.localRotation;
				Vector3 ls = rt.localScale;
				rt.m_Parent = parent;
				parent.m_Children.Add(rt);
				if (!worldSpace)
				{
					rt.localPosition = lp;
					rt.localRotation = lr;
					rt.localScale = ls;
				}
				else
				{
					rt.position = srcGo.m_Transform.position;
					rt.rotation = srcGo.m_Transform.rotation;
				}
			}
			if (setPose)
			{
				rt.position = position;
				rt.rotation = rotation;
			}

			// The copies wake as new objects do.
			foreach (KeyValuePair<Component, Component> pair in pairs) SceneState.OnComponentAdded(pair.Value);

			if ((object)srcComponent != null) return (Object)map[srcComponent];
			return root;
		}

		static GameObject CopyTree(Transform src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject srcGo = src.gameObject;
			GameObject go = new GameObject(srcGo.name);
			map[srcGo] = go;
			map[src] = go.m_Transform;
			go.m_ActiveSelf = srcGo.m_ActiveSelf;
			go.layer = srcGo.layer;
			go.tag = srcGo.tag;
			go.isStatic = srcGo.isStatic;
			go.m_Transform.localPosition = src.localPosition;
			go.m_Transform.localRotation = src.localRotation;
			go.m_Transform.localScale = src.localScale;
			foreach (Component c in srcGo.m_Components)
			{
				if ((object)c == null || c.m_Destroyed || c is Transform) continue;
				Component copy = SceneState.CreateComponent(go, c.GetType());
				go.m_Components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.m_Children)
			{
				if (child.m_Destroyed) continue;
				GameObject childCopy = CopyTree(child, map, pairs);
				childCopy.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(childCopy.m_Transform);
			}
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			Behaviour b = src as Behaviour;
			if ((object)b != null) ((Behaviour)dst).m_Enabled = b.m_Enabled;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) continue;
					if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (!engineType && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object value = f.GetValue(src);
					bool ok;
					object copy = CloneValue(value, map, 0, engineType, out ok);
					if (ok) f.SetValue(dst, copy);
				}
			}
		}

		static object CloneValue(object value, Dictionary<object, object> map, int depth, bool keepOther, out bool ok)
		{
			ok = true;
			// Null stays null, even for a field of a [Serializable] class type, which Unity's
			// serialization fills with a new instance.
			if (value == null) return null;
			Object o = value as Object;
			if ((object)o != null)
			{
				object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || value is decimal) return value;
			if (depth > 8)
			{
				ok = keepOther;
				return value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				Type element = type.GetElementType();
				if (!element.IsPrimitive && !element.IsEnum && element != typeof(string) && array.Rank == 1)
				{
					for (int i = 0; i < copy.Length; i++)
					{
						bool elementOk;
						object v = CloneValue(array.GetValue(i), map, depth + 1, true, out elementOk);
						copy.SetValue(v, i);
					}
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					bool elementOk;
					list.Add(CloneValue(item, map, depth + 1, true, out elementOk));
				}
				return list;
			}
			if (type.IsValueType) return value;
			if (type.IsSerializable && !(value is Delegate) && type.Assembly != typeof(object).Assembly)
			{
				// The copy keeps the value's runtime type and copies every field, private and
				// [NonSerialized] ones included, where Unity copies only serialized fields, laid
				// out by the field's declared type.
				object copy = s_MemberwiseClone.Invoke(value, null);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(Fields))
					{
						if (f.IsLiteral || f.IsInitOnly) continue;
						object v = f.GetValue(value);
						if (v == null || v is Delegate) continue;
						bool fieldOk;
						object c = CloneValue(v, map, depth + 1, true, out fieldOk);
						if (fieldOk) f.SetValue(copy, c);
					}
				}
				return copy;
			}
			ok = keepOther;
			return value;
		}
	}
}
