/*
 * Turns Java values into XML-RPC <value> fragments as strings, in the same layout that
 * XmlRpcObjectParser reads. serialize(object) picks an overload by runtime type. The List and Map
 * overloads call it back for every element, so nesting of any depth comes out as nested array and
 * struct fragments. Strings, struct names, dates and base64 text are escaped for XML 1.0, while
 * numbers and booleans are written directly.
 */
using IKVM.Attributes;
using java.io;
using java.lang;
using java.lang.reflect;
using java.text;
using java.util;
using org.apache.commons.text;

namespace de.cyteren.com.rpc.xmlrpc
{
	public class XmlRpcObjectSerializer
	{
		/// <summary>
		/// Writes the dashed pattern that parseDate tries first, with no zone suffix, in the
		/// default time zone. parseDate reads it back in the default zone as well.
		/// </summary>
		public static string serializeDate(Date date)
		{
			SimpleDateFormat dateFormat = new SimpleDateFormat("yyyy-MM-dd'T'HH:mm:ss");
			return dateFormat.format(date);
		}

		private static string serialize(List list)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("<value><array><data>");
			for (Iterator iterator = list.iterator(); iterator.hasNext(); )
			{
				object parameter = iterator.next();
				stringBuilder.append(serialize(parameter));
			}
			stringBuilder.append("</data></array></value>");
			return stringBuilder.toString();
		}

		/// <summary>
		/// Each entry becomes a member whose name is the key's toString, escaped. Member order
		/// follows the map's iteration order.
		/// </summary>
		private static string serialize(Map map)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("<value><struct>");
			for (Iterator iterator = map.entrySet().iterator(); iterator.hasNext(); )
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				stringBuilder.append("<member>");
				stringBuilder.append("<name>");
				stringBuilder.append(StringEscapeUtils.escapeXml10(entry.getKey().ToString()));
				stringBuilder.append("</name>");
				stringBuilder.append(serialize(entry.getValue()));
				stringBuilder.append("</member>");
			}
			stringBuilder.append("</struct></value>");
			return stringBuilder.toString();
		}

		private static string serialize(Date date)
		{
			string value = serializeDate(date);
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("<value><dateTime.iso8601>");
			stringBuilder.append(StringEscapeUtils.escapeXml10(value));
			stringBuilder.append("</dateTime.iso8601></value>");
			return stringBuilder.toString();
		}

		internal static string serialize(string text)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("<value><string>");
			stringBuilder.append(StringEscapeUtils.escapeXml10(text));
			stringBuilder.append("</string></value>");
			return stringBuilder.toString();
		}

		/// <summary>
		/// For example, 42 becomes &lt;value&gt;&lt;int&gt;42&lt;/int&gt;&lt;/value&gt;.
		/// </summary>
		public static string serialize(int i)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("<value><int>");
			stringBuilder.append(String.valueOf(i));
			stringBuilder.append("</int></value>");
			return stringBuilder.toString();
		}

		/// <summary>
		/// Writes 1 or 0, and the parser's parseBoolean accepts both.
		/// </summary>
		public static string serialize(bool b)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("<value><boolean>");
			if (b)
			{
				stringBuilder.append("1");
			}
			else
			{
				stringBuilder.append("0");
			}
			stringBuilder.append("</boolean></value>");
			return stringBuilder.toString();
		}

		/// <summary>
		/// Uses Java's String.valueOf, so 2.5 is written as 2.5 inside &lt;double&gt;.
		/// </summary>
		public static string serialize(double d)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("<value><double>");
			stringBuilder.append(String.valueOf(d));
			stringBuilder.append("</double></value>");
			return stringBuilder.toString();
		}

		private static string serialize(byte[] bytes)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("<value><base64>");
			stringBuilder.append(StringEscapeUtils.escapeXml10(org.jivesoftware.smack.util.Base64.encodeBytes(bytes)));
			stringBuilder.append("</base64></value>");
			return stringBuilder.toString();
		}

		/// <summary>
		/// Checks types in a fixed order. It throws IllegalArgumentException for null and for any
		/// type not listed, such as Long or Float.
		/// </summary>
		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		public static string serialize(object o)
		{
			if (o is List)
			{
				return serialize((List)o);
			}
			if (o is Map)
			{
				return serialize((Map)o);
			}
			if (o is Date)
			{
				return serialize((Date)o);
			}
			if (o is string)
			{
				return serialize((string)o);
			}
			if (o is Integer)
			{
				return serialize(((Integer)o).intValue());
			}
			if (o is Boolean)
			{
				return serialize(((Boolean)o).booleanValue());
			}
			if (o is Double)
			{
				return serialize(((Double)o).doubleValue());
			}
			if (o is byte[])
			{
				return serialize((byte[])o);
			}
			if (o == null)
			{
				throw new IllegalArgumentException("null cannot be a parameter for xml-rpc yet!");
			}
			throw new IllegalArgumentException(ikvm.runtime.Util.getClassFromObject(o).getSimpleName() + " is not supportet by XML-RPC. Maybe you forgot to activate value translation?");
		}
	}
}
