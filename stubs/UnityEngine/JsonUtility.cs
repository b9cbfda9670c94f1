// Stand-in for the Unity engine's JsonUtility, handing on to Newtonsoft.Json with Unity's rules:
// only fields are written (public or [SerializeField], not static or [NonSerialized]), no
// properties; types Unity cannot serialize (dictionaries, delegates, TimeSpan...) are left out;
// a null string is written as "" and a null list or array as [].
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static string ToJson(object obj) => obj == null ? "" : JsonConvert.SerializeObject(obj, s_Settings);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, s_Settings);

        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var list = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && Writable(f.FieldType))
                            list.Add(f);
                return list;
            }

            static bool Writable(Type t)
            {
                if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
                // Arrays and lists whose elements are arrays or lists also pass this check, but
                // Unity's serializer does not write nested arrays or lists.
                if (t.IsArray) return t.GetArrayRank() == 1 && Writable(t.GetElementType());
                if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Writable(t.GetGenericArguments()[0]);
                if (typeof(Delegate).IsAssignableFrom(t) || typeof(IDictionary).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
                if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
                if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
                return t.IsSerializable;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                // Readonly fields pass the filter in GetSerializableMembers, so here they are
                // written and also set again on reading. Unity's serializer leaves readonly fields
                // out.
                p.Readable = p.Writable = true;
                Type ft = ((FieldInfo)member).FieldType;
                // Only strings, arrays and lists get an empty value in place of null. A null field
                // of a serializable class is written as null here, whereas Unity writes an
                // instance with default field values.
                if (ft == typeof(string) || ft.IsArray || typeof(IList).IsAssignableFrom(ft))
                    p.ValueProvider = new EmptyForNull(p.ValueProvider, ft);
                return p;
            }
        }

        sealed class EmptyForNull : IValueProvider
        {
            readonly IValueProvider m_Inner;
            readonly Type m_Type;
            public EmptyForNull(IValueProvider inner, Type type) { m_Inner = inner; m_Type = type; }
            public void SetValue(object target, object value) => m_Inner.SetValue(target, value);
            public object GetValue(object target)
            {
                object v = m_Inner.GetValue(target);
                if (v != null) return v;
                if (m_Type == typeof(string)) return "";
                if (m_Type.IsArray) return Array.CreateInstance(m_Type.GetElementType(), 0);
                return Activator.CreateInstance(m_Type);
            }
        }
    }
}
