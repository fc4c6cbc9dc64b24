// Stands in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI): calls go by name to the C# stand-ins of the Java classes in stubs/Android.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // Java class name -> its C# stand-in.
        private static readonly Dictionary<string, Type> sClasses = new Dictionary<string, Type>
        {
            { "com.cyvivel.unityandroidtools.AndroidTools", typeof(JavaStandIns.AndroidTools) },
            { "com.unity3d.player.UnityPlayer", typeof(JavaStandIns.UnityPlayer) },
            { "android.content.Intent", typeof(JavaStandIns.Intent) },
            { "android.net.Uri", typeof(JavaStandIns.Uri) },
            { "android.os.Build$VERSION", typeof(JavaStandIns.BuildVersion) },
            { "com.telbetor.promotion.Unity3d.Unity3dHelper", typeof(JavaStandIns.Unity3dHelper) },
        };

        private readonly Type pType;
        private readonly object pInstance;

        public AndroidJavaObject(string className, params object[] args)
        {
            pType = FindClass(className);
            pInstance = Activator.CreateInstance(pType, Unwrap(args));
        }

        internal AndroidJavaObject(Type type, object instance)
        {
            pType = type;
            pInstance = instance;
        }

        internal static Type FindClass(string className)
        {
            Type type;
            if (!sClasses.TryGetValue(className, out type))
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            return type;
        }

        public void Call(string methodName, params object[] args) { Invoke(pInstance, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(pInstance, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(null, methodName, args)); }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(GetStaticValue(pType, fieldName));
        }

        /// <summary>
        /// Empty here; Unity's Dispose releases the reference to the Java object.
        /// </summary>
        public void Dispose() { }

        internal static object GetStaticValue(Type type, string fieldName)
        {
            FieldInfo field = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (field == null)
                throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
            return field.GetValue(null);
        }

        private object Invoke(object target, string methodName, object[] args)
        {
            args = Unwrap(args);
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MethodInfo method in pType.GetMethods(flags))
            {
                // Overloads are matched only by name and argument count, and the first match wins;
                // Unity picks the Java method by a signature built from the argument types.
                if (method.Name == methodName && method.GetParameters().Length == args.Length)
                {
                    try { return method.Invoke(target, args); }
                    catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                }
            }
            throw new Exception("java.lang.NoSuchMethodError: " + methodName);
        }

        private static object[] Unwrap(object[] args)
        {
            object[] result = new object[args == null ? 0 : args.Length];
            for (int i = 0; i < result.Length; i++)
            {
                AndroidJavaObject obj = args[i] as AndroidJavaObject;
                result[i] = obj != null ? obj.pInstance : args[i];
            }
            return result;
        }

        private static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return value == null ? default(T) : (T)(object)new AndroidJavaObject(value.GetType(), value);
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null) { }
    }

    public static class AndroidJNI
    {
        // Handles are 1-based indexes into these lists.
        private static readonly List<Type> sClasses = new List<Type>();
        private static readonly List<string> sFields = new List<string>();

        public static IntPtr FindClass(string name)
        {
            sClasses.Add(AndroidJavaObject.FindClass(name.Replace('/', '.')));
            return new IntPtr(sClasses.Count);
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            // The signature is ignored, and asking for the same field twice gives two different
            // handles.
            sFields.Add(name);
            return new IntPtr(sFields.Count);
        }

        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
        {
            return Convert.ToInt32(AndroidJavaObject.GetStaticValue(sClasses[(int)clazz - 1], sFields[(int)fieldID - 1]));
        }
    }
}
