// Stands in for the Procurios JSON library (Procurios.Public.JSON): objects decode to Hashtable,
// arrays to ArrayList, numbers to double. Parsing and string escaping are handed on to
// System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace Procurios.Public
{
    /// <summary>
    /// Decoding parses with JsonDocument and converts its tree recursively, reporting invalid text
    /// by setting success to false and returning null. Encoding writes recursively into one
    /// StringBuilder. It tests strings before IEnumerable and dictionaries before other
    /// collections, so a string is not written as an array and a Hashtable is written as an object.
    /// Any value that is not null, string, bool, collection or a numeric type from SByte to Decimal
    /// makes the whole encoding return null.
    /// </summary>
    public class JSON
    {
        /// <summary>
        /// Null when json is not valid JSON.
        /// </summary>
        public static object JsonDecode(string json)
        {
            bool success = true;
            return JsonDecode(json, ref success);
        }

        public static object JsonDecode(string json, ref bool success)
        {
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    success = true;
                    return ToObject(document.RootElement);
                }
            }
            catch (JsonException)
            {
                success = false;
                return null;
            }
        }

        /// <summary>
        /// Null when the value holds something JSON cannot say.
        /// </summary>
        public static string JsonEncode(object json)
        {
            var builder = new StringBuilder();
            return Encode(json, builder) ? builder.ToString() : null;
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var table = new Hashtable();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        table[property.Name] = ToObject(property.Value);
                    }
                    return table;
                case JsonValueKind.Array:
                    var list = new ArrayList();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static bool Encode(object value, StringBuilder builder)
        {
            if (value == null)
            {
                builder.Append("null");
            }
            else if (value is string)
            {
                builder.Append(JsonSerializer.Serialize((string)value));
            }
            else if (value is bool)
            {
                builder.Append((bool)value ? "true" : "false");
            }
            else if (value is IDictionary)
            {
                builder.Append('{');
                string separator = "";
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    builder.Append(separator).Append(JsonSerializer.Serialize(Convert.ToString(entry.Key, CultureInfo.InvariantCulture))).Append(':');
                    if (!Encode(entry.Value, builder))
                        return false;
                    separator = ",";
                }
                builder.Append('}');
            }
            else if (value is IEnumerable)
            {
                builder.Append('[');
                string separator = "";
                foreach (object item in (IEnumerable)value)
                {
                    builder.Append(separator);
                    if (!Encode(item, builder))
                        return false;
                    separator = ",";
                }
                builder.Append(']');
            }
            else if (IsNumber(value))
            {
                builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else
            {
                return false;
            }
            return true;
        }

        private static bool IsNumber(object value)
        {
            TypeCode code = Type.GetTypeCode(value.GetType());
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }
    }
}
