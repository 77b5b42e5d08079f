// Stand-in for the Unity engine's AndroidJavaObject/AndroidJavaClass: reaches the C# device stand-ins by class name (runs the game's code here; not the engine).
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        private const BindingFlags Static = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
        private const BindingFlags Instance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly System.Type m_type;
        private readonly object m_instance;

        public AndroidJavaObject(string className) : this(className, true)
        {
        }

        protected AndroidJavaObject(string className, bool create)
        {
            foreach (Assembly a in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                m_type = m_type ?? a.GetType(className);
            }
            if (m_type == null)
            {
                // Throws a plain Exception here, where Unity throws AndroidJavaException.
                throw new System.Exception("java.lang.ClassNotFoundException: " + className);
            }
            if (create && !(m_type.IsAbstract && m_type.IsSealed))
            {
                m_instance = System.Activator.CreateInstance(m_type, true);
            }
        }

        public void CallStatic(string methodName, params object[] args)
        {
            // A missing method ends in NullReferenceException here, not Unity's
            // AndroidJavaException.
            m_type.GetMethod(methodName, Static).Invoke(null, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)Read(fieldName, Static, null);
        }

        public void Call(string methodName, params object[] args)
        {
            m_type.GetMethod(methodName, Instance).Invoke(m_instance, args);
        }

        public T Get<T>(string fieldName)
        {
            return (T)Read(fieldName, Instance, m_instance);
        }

        private object Read(string name, BindingFlags flags, object target)
        {
            FieldInfo f = m_type.GetField(name, flags);
            return f != null ? f.GetValue(target) : m_type.GetProperty(name, flags).GetValue(target);
        }

        /// <summary>
        /// Does nothing here; Unity's version releases the underlying Java reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false)
        {
        }
    }
}
