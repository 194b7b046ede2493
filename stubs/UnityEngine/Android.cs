// Stand-in for AndroidJavaClass/AndroidJavaObject: static calls go by reflection to a loaded .NET type of the same full name.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string m_ClassName;
        protected readonly Type m_Type;

        protected AndroidJavaObject(string className)
        {
            m_ClassName = className;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                m_Type = asm.GetType(className, false);
                if (m_Type != null)
                {
                    break;
                }
            }
        }

        public void Dispose()
        {
        }

        protected object InvokeStatic(string methodName, object[] args)
        {
            if (args == null)
            {
                args = new object[0];
            }
            if (m_Type == null)
            {
                Debug.Log("AndroidJavaClass " + m_ClassName + " not found; " + methodName + " not called");
                return null;
            }
            foreach (MethodInfo m in m_Type.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != methodName || ps.Length != args.Length)
                {
                    continue;
                }
                object[] converted = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    converted[i] = Convert(args[i], ps[i].ParameterType);
                }
                return m.Invoke(null, converted);
            }
            Debug.Log("AndroidJavaClass " + m_ClassName + " has no static method " + methodName + "/" + args.Length);
            return null;
        }

        protected static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            return System.Convert.ChangeType(value, type);
        }

        protected static T ConvertResult<T>(object value)
        {
            if (value == null)
            {
                return default(T);
            }
            return (T)Convert(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            InvokeStatic(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return ConvertResult<T>(InvokeStatic(methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            if (m_Type == null)
            {
                Debug.Log("AndroidJavaClass " + m_ClassName + " not found; " + fieldName + " not read");
                return default(T);
            }
            FieldInfo f = m_Type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f != null)
            {
                return ConvertResult<T>(f.GetValue(null));
            }
            PropertyInfo p = m_Type.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (p != null)
            {
                return ConvertResult<T>(p.GetValue(null));
            }
            Debug.Log("AndroidJavaClass " + m_ClassName + " has no static field " + fieldName);
            return default(T);
        }
    }
}
