/*
 * Holds an event name with an optional JSONObject payload, and gives static helpers that read
 * typed fields out of a JSONObject. Each scalar helper seeds a default (0, 0f, false or an empty
 * string), passes it by reference to GetField and returns what that leaves. The string-to-number
 * helpers parse with the invariant culture. Get<T> converts a field according to its JSON type
 * tag.
 */
using System;
using System.Globalization;

namespace torverix.common
{
    public class NetworkEvent
    {
        /// <summary>
        /// Leaves Data null, which string.Format in ToString writes as an empty data part.
        /// </summary>
        public NetworkEvent(string name)
            : this(name, null)
        {
        }

        public NetworkEvent(string name, JSONObject data)
        {
            this.Name = name;
            this.Data = data;
        }

        public string Name
        {
            get;
            set;
        }

        public JSONObject Data
        {
            get;
            set;
        }

        public static int GetInt(string key, JSONObject obj)
        {
            // The value starts at 0 and goes to GetField by reference, so the result is whatever
            // the call leaves in it.
            int value = 0;
            obj.GetField(ref value, key);

            return value;
        }

        public static float GetFloat(string key, JSONObject obj)
        {
            float value = 0;
            obj.GetField(ref value, key);

            return value;
        }

        public static bool GetBool(string key, JSONObject obj)
        {
            bool value = false;
            obj.GetField(ref value, key);

            return value;
        }

        public static string GetString(string key, JSONObject obj)
        {
            string value = string.Empty;
            obj.GetField(ref value, key);

            return value;
        }

        public static int GetStringAsInt(string key, JSONObject obj)
        {
            string value = string.Empty;
            obj.GetField(ref value, key);

            // Invariant parsing turns "1234" into 1234 whatever the machine locale is; int.Parse
            // throws on text that is not a whole number within int range.
            return int.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
        }

        public static long GetStringAsLong(string key, JSONObject obj)
        {
            string value = string.Empty;
            obj.GetField(ref value, key);

            return long.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
        }

        /// <summary>
        /// Converts the named field by its JSON type tag; objects, arrays and null reach the
        /// exception, and Convert.ChangeType throws when T cannot take the value.
        /// </summary>
        public static T Get<T>(string key, JSONObject obj)
        {
            // Replaces obj with the child field, so both the switch and the exception message see
            // that field's tag.
            obj = obj.GetField(key);
            switch (obj.type)
            {
                case JSONObject.Type.STRING:
                    // With the STRING tag and T as int, Convert.ChangeType turns "42" into 42.
                    return (T)Convert.ChangeType(obj.str, typeof(T));
                case JSONObject.Type.NUMBER:
                    return (T)Convert.ChangeType(obj.n, typeof(T));
                case JSONObject.Type.BOOL:
                    return (T)Convert.ChangeType(obj.b, typeof(T));
            }

            throw new JsonException("Not found because this type is not supported. Type was " + obj.type);
        }

        public override string ToString()
        {
            return string.Format("[NetworkResponse: name={0}, data={1}]", Name, Data);
        }
    }
}
