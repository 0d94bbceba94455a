using System;
using System.Linq;

namespace galtalor.pt.secure
{
    public class ObjectActivator
    {

        /// <summary>
        /// The args must match a public constructor of objType, or Activator throws.
        /// </summary>
        public static object GetInstance(Type objType, object[] args)
        {
            return Activator.CreateInstance(objType, args);
        }

        public static object GetCurrentAssemblyInstance(string className)
        {
            var asm = System.Reflection.Assembly.GetExecutingAssembly();
            return asm.CreateInstance(className);
        }

        public static object GetInstance(string assembly, string name, object[] args)
        {
            return GetInstance(GetType(assembly, name), args);
        }

        public static Type GetType(string assembly, string name)
        {
            // The two values are joined as "name, assembly" and resolved ignoring case. A type
            // that cannot be resolved throws instead of returning null.
            return Type.GetType(string.Join(", ", name, assembly), true, true);
        }

    }
}
