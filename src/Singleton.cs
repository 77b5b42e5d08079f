/*
 * Lazily creates one instance of T for each closed generic type by reflection, using
 * double-checked locking. T must declare a parameterless non-public instance constructor that is
 * not internal. Otherwise the first Instance access throws.
 */
using System;
using System.Reflection;
public class Singleton<T> where T : class
{
    static object _lock = new object();
    private static volatile T _instance;

    public static T Instance
    {
        get
        {
            // The outer check skips the lock once the instance exists. `volatile` makes other
            // threads see the assigned reference.
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        ConstructorInfo ctor = typeof(T).GetConstructor(
                            BindingFlags.NonPublic | BindingFlags.Instance,
                            null, new System.Type[0], null);

                        // Rejects a missing constructor or an internal one; private and protected
                        // constructors pass.
                        if (null == ctor || ctor.IsAssembly)
                            throw new Exception(
                                string.Format("A private or protected constructor is missing for '{0}'.",
                                typeof(T).Name));

                        _instance = (T)ctor.Invoke(null);
                    }
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// destroy instance
    /// </summary>
    public void DestroyInstance()
    {
        // Not locked. The next Instance access builds a fresh object.
        _instance = null;
    }

    public virtual void Clear()
    {
        // Derived types must override this; the base version always throws.
        throw new NotImplementedException("Clear methods is not implemented");
    }
}
