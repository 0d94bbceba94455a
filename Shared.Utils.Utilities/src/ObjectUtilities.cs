/*
 * Copies objects deeply and maps enum descriptions back to enum values. DeepClone round-trips an
 * object through BinaryFormatter, and DeepCloneReflect builds a new T and sends each non-string
 * reference property value through DeepClone. DeepCloneNoSerializableObject round-trips through
 * DataContractSerializer instead.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Shared.Utils.Utilities
{
    public class ObjectUtilities
    {
        public static object DeepClone(object obj)
        {
            object objResult = null;
            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter();
                bf.Serialize(ms, obj);

                // Rewind so Deserialize reads from the start of the bytes Serialize just wrote.
                ms.Position = 0;
                objResult = bf.Deserialize(ms);
            }

            return objResult;
        }

        public static T DeepCloneReflect<T>(T oldObj)
        {
            // T needs a public parameterless constructor, or this throws.
            T obj = Activator.CreateInstance<T>();

            foreach (PropertyInfo propertyInfo in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Read-only properties are skipped, so the copy keeps whatever its constructor set
                // for them.
                if (!propertyInfo.CanWrite)
                    continue;
                // Value types and strings are assigned directly; other values go through
                // DeepClone, so their types must be binary-serializable.
                object value = propertyInfo.GetValue(oldObj);
                // An object the property holds, such as a list, is cloned too, so the copy shares none with the original.
                propertyInfo.SetValue(obj, value == null || value is string || value.GetType().IsValueType ? value : DeepClone(value));
            }

            return obj;
        }

        public static T DeepCloneNoSerializableObject<T>(T source)
        {
            try
            {
                // A null object cannot be cloned
                if (ReferenceEquals(source, null))
                {
                    throw new Exception("Null Object cannot be cloned");
                }

                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                T result;
                using (MemoryStream memStream = new MemoryStream())
                {
                    serializer.WriteObject(memStream, source);
                    // Seek back to the start so ReadObject reads what WriteObject wrote.
                    memStream.Seek(0, SeekOrigin.Begin);
                    result = (T)serializer.ReadObject(memStream);
                }
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static T GetEnumFromDescription<T>(string description)
        {
            var type = typeof(T);
            // The ArgumentException for a non-enum T carries no message.
            if (!type.IsEnum)
                throw new ArgumentException();

            // SingleOrDefault throws if two members share the same description.
            var field = type.GetFields()
                .SelectMany(f => f.GetCustomAttributes(typeof(DescriptionAttribute), false), (f, a) => new { Field = f, Att = a })
                .Where(a => ((DescriptionAttribute)a.Att).Description == description).SingleOrDefault();
            // With no match this returns the enum's zero value, which may not be a named member.
            return field == null ? default(T) : (T)field.Field.GetRawConstantValue();
        }
    }
}
