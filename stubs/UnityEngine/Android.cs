// Stand-in for Unity's Java bridge (AndroidJavaObject/AndroidJavaClass) and the Java UnityPlayer class: Java class names map to C# types of the same full name.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	/// <summary>Wraps a C# type (and an instance of it); calls reach its public members by name.</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal readonly Type type;
		internal readonly object instance;

		internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }

		internal static Type Lookup(string className)
		{
			Type t = Types.Find(className.Replace('$', '+'), typeof(object));
			if (t == null)
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			return t;
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, true, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, true, args)); }
		public T GetStatic<T>(string fieldName) { return Result<T>(Value(fieldName, true)); }
		/// <summary>Nothing to release: the wrapped objects are plain C# objects.</summary>
		public void Dispose() { }

		object Invoke(string name, bool isStatic, object[] args)
		{
			args = args ?? new object[0];
			BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			foreach (MethodInfo m in type.GetMethods(flags)) {
				if (m.Name != name || m.GetParameters().Length != args.Length)
					continue;
				object[] a = Convert(args, m.GetParameters());
				if (a == null)
					continue;
				try {
					return m.Invoke(isStatic ? null : instance, a);
				} catch (TargetInvocationException e) {
					throw e.InnerException ?? e;
				}
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no method " + name + " with " + args.Length + " arguments in " + type.FullName);
		}

		object Value(string name, bool isStatic)
		{
			BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			object target = isStatic ? null : instance;
			FieldInfo f = type.GetField(name, flags);
			if (f != null)
				return f.GetValue(target);
			PropertyInfo p = type.GetProperty(name, flags);
			if (p != null)
				return p.GetValue(target);
			throw new AndroidJavaException("java.lang.NoSuchFieldError: no field " + name + " in " + type.FullName);
		}

		/// <summary>Arguments for the parameters (an AndroidJavaObject passes itself or the object it wraps); null when they don't fit.</summary>
		static object[] Convert(object[] args, ParameterInfo[] ps)
		{
			args = args ?? new object[0];
			object[] r = new object[args.Length];
			for (int i = 0; i < args.Length; i++) {
				object a = args[i];
				Type pt = ps[i].ParameterType;
				if (a == null ? !pt.IsValueType : pt.IsInstanceOfType(a))
					r[i] = a;
				else if (a is AndroidJavaObject && pt.IsInstanceOfType(((AndroidJavaObject)a).instance))
					r[i] = ((AndroidJavaObject)a).instance;
				else if (a is IConvertible && typeof(IConvertible).IsAssignableFrom(pt) && pt != typeof(string))
					r[i] = System.Convert.ChangeType(a, pt);
				else
					return null;
			}
			return r;
		}

		static T Result<T>(object v)
		{
			if (v == null)
				return default(T);
			if (v is T)
				return (T)v;
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(v.GetType(), v);
			if (typeof(T) == typeof(string))
				return (T)(object)v.ToString();
			return (T)System.Convert.ChangeType(v, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>Finds the C# type whose full name is the Java class name; throws as Unity does when there is none.</summary>
		public AndroidJavaClass(string className) : base(Lookup(className), null) { }
	}
}

namespace com.unity3d.player
{
	/// <summary>The Java player class: its current activity.</summary>
	public static class UnityPlayer
	{
		public static UnityEngine.AndroidJavaObject currentActivity = new UnityEngine.AndroidJavaObject(typeof(UnityPlayer), null);
	}
}
