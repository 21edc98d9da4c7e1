// Stand-in for the UC server: builds the UCI v30 value objects (005's beans) from field maps with 005's
// own ValueTranslator, the same way the client side turns received values into beans.
using System;
using System.Collections;
using System.Collections.Generic;
using de.cyteren.com.rpc.common.valuetranslation;
using ikvm.@internal;

namespace UcServer
{
    /// <summary>A record of the server's state: field name to value, as the UCI value object names them.</summary>
    public class Entry : Dictionary<string, object>
    {
        public string Id => this.TryGetValue("id", out var id) ? id as string : null;
        public T Get<T>(string field) => this.TryGetValue(field, out var value) && value is T typed ? typed : default(T);
    }

    public static class Beans
    {
        private static readonly ValueTranslator Translator = new ValueTranslator(30);

        public static T Make<T>(IDictionary<string, object> fields)
        {
            var map = new java.util.HashMap();
            foreach (var field in fields)
                if (field.Value != null)
                    map.put(field.Key, ToRpc(field.Value));
            return (T)Translator.rpcValueToJavaValue(map, ClassLiteral<T>.Value);
        }

        public static T Make<T>(params object[] namesAndValues)
        {
            var fields = new Dictionary<string, object>();
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                fields[(string)namesAndValues[i]] = namesAndValues[i + 1];
            return Make<T>(fields);
        }

        public static java.util.List List(IEnumerable items)
        {
            var list = new java.util.ArrayList();
            foreach (var item in items)
                list.add(item);
            return list;
        }

        public static java.util.Date Date(DateTime time) => new java.util.Date(new DateTimeOffset(time.ToUniversalTime()).ToUnixTimeMilliseconds());

        // An absent date arrives as the epoch.
        public static DateTime? Time(java.util.Date date) => date == null || date.getTime() == 0 ? (DateTime?)null : DateTimeOffset.FromUnixTimeMilliseconds(date.getTime()).UtcDateTime;

        public static List<string> Strings(java.util.List list)
        {
            var result = new List<string>();
            for (int i = 0; list != null && i < list.size(); i++)
                result.Add((string)list.get(i));
            return result;
        }

        // Scalars travel as text (the translator parses them into the field's type), times as Date,
        // enums by name, lists element by element; beans pass as they are.
        private static object ToRpc(object value)
        {
            switch (value)
            {
                case string text: return text;
                case bool flag: return flag ? "true" : "false";
                case int _: case long _: return value.ToString();
                case DateTime time: return Date(time);
                case java.lang.Enum constant: return constant.name();
                case byte[] _: case java.util.Map _: case java.util.List _: return value;
                case IDictionary<string, object> nested: { var map = new java.util.HashMap(); foreach (var pair in nested) if (pair.Value != null) map.put(pair.Key, ToRpc(pair.Value)); return map; }
                case IEnumerable items: { var list = new java.util.ArrayList(); foreach (var item in items) list.add(ToRpc(item)); return list; }
                default: return value;
            }
        }
    }
}
