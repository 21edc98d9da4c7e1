/*
 * Reads an XML-RPC methodCall or methodResponse from a pull parser and hands the result to the
 * XmlRpcObjectBuilder given at construction. parse dispatches on each top-level start tag, and
 * parseMethodCall, parseMethodResponse and parseFault gather the pieces and call the builder. The
 * static helpers parseParams, parseValue, parseStruct and parseArray recurse over nested values,
 * turning them into Integer, Double, Boolean, Date, decoded bytes, string, HashMap and LinkedList
 * objects. Each helper is entered just after its opening tag has been read and returns after
 * consuming its own closing tag, so the caller's loop resumes on the next sibling. Event numbers
 * are the XmlPullParser constants: 1 end of document, 2 start tag, 3 end tag, 4 text.
 */
using IKVM.Attributes;
using java.io;
using java.lang;
using java.lang.reflect;
using java.text;
using java.util;
using org.xmlpull.v1;

namespace de.cyteren.com.rpc.xmlrpc
{
	public class XmlRpcObjectParser
	{
		/// <summary>
		/// Tries the dashed pattern first and, if that fails, the compact pattern without dashes
		/// between year, month and day. A ParseException from the second attempt reaches the
		/// caller. Both patterns take no zone suffix and read the time in the default time zone.
		/// </summary>
		[Throws(new string[] { "java.text.ParseException" })]
		public static Date parseDate(string aString)
		{
			string text = aString;
			text = text.Trim();
			SimpleDateFormat dateFormat = new SimpleDateFormat("yyyy-MM-dd'T'HH:mm:ss");
			try
			{
				return dateFormat.parse(text);
			}
			catch (ParseException)
			{
			}
			dateFormat = new SimpleDateFormat("yyyyMMdd'T'HH:mm:ss");
			return dateFormat.parse(text);
		}

		/// <summary>
		/// Keeps the methodName text and the parsed params until &lt;/methodCall&gt;, then creates
		/// the request. A call that lacks either element passes null in its place.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private void parseMethodCall(XmlPullParser parser)
		{
			bool flag = false;
			string text = null;
			object[] @params = null;
			while (!flag)
			{
				int eventType = parser.next();
				if (eventType == 2)
				{
					if (parser.getName().Equals("methodName"))
					{
						text = parser.nextText();
					}
					if (parser.getName().Equals("params"))
					{
						@params = parseParams(parser);
					}
				}
				else if (eventType == 3 && parser.getName().Equals("methodCall"))
				{
					objectBuilder.createIncomingRequest(text, @params);
					flag = true;
				}
			}
		}

		/// <summary>
		/// A fault goes to parseFault, which reports it to the builder itself. A params block must
		/// hold exactly one value, which becomes the response. In either case the loop runs on to
		/// &lt;/methodResponse&gt;.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private void parseMethodResponse(XmlPullParser parser)
		{
			bool flag = false;
			while (!flag)
			{
				int eventType = parser.next();
				if (eventType == 2)
				{
					if (parser.getName().Equals("fault"))
					{
						parseFault(parser);
						continue;
					}
					if (parser.getName().Equals("params"))
					{
						object[] array = parseParams(parser);
						// An empty params block gives a zero-length array, so a response with no
						// value is rejected here, as is one with several values.
						if (array == null || array.Length != 1)
						{
							throw new IllegalArgumentException("malorganized response");
						}
						objectBuilder.createIncomingResponse(array[0]);
						continue;
					}
				}
				if (eventType == 3 && parser.getName().Equals("methodResponse"))
				{
					flag = true;
				}
			}
		}

		/// <summary>
		/// Collects every parsed &lt;value&gt; in document order and stops at &lt;/params&gt;.
		/// flag2 marks an open &lt;param&gt;, so a second &lt;param&gt; start before the matching
		/// end throws.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private static object[] parseParams(XmlPullParser parser)
		{
			ArrayList arrayList = new ArrayList();
			bool flag = false;
			bool flag2 = false;
			while (!flag)
			{
				int eventType = parser.next();
				if (eventType == 2)
				{
					if (parser.getName().Equals("param"))
					{
						if (flag2)
						{
							throw new IllegalArgumentException("Malformattet params");
						}
						flag2 = true;
					}
					else if (parser.getName().Equals("value"))
					{
						((java.util.List)arrayList).add(parseValue(parser));
					}
				}
				else if (eventType == 3)
				{
					if (parser.getName().Equals("param"))
					{
						flag2 = false;
					}
					if (parser.getName().Equals("params"))
					{
						flag = true;
					}
				}
			}
			return arrayList.toArray();
		}

		/// <summary>
		/// Only a struct value is reported: its faultCode is cast to Integer and its faultString to
		/// string. A value of any other type is read and then dropped.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private void parseFault(XmlPullParser parser)
		{
			bool flag = false;
			while (!flag)
			{
				int eventType = parser.next();
				if (eventType == 2)
				{
					if (parser.getName().Equals("value"))
					{
						object obj = parseValue(parser);
						if (obj is Map)
						{
							Map map = (Map)obj;
							int code = ((Integer)map.get("faultCode")).intValue();
							string message = (string)map.get("faultString");
							objectBuilder.createIncomingFaultResponse(code, message);
						}
					}
				}
				else if (eventType == 3 && parser.getName().Equals("fault"))
				{
					flag = true;
				}
			}
		}

		/// <summary>
		/// Called just after &lt;value&gt;, and reads through &lt;/value&gt;. A typed child sets
		/// the result, and nextText moves past the child's end tag before continue. An untyped
		/// value falls back to its last text event, so &lt;value&gt;abc&lt;/value&gt; yields "abc".
		/// An empty &lt;value&gt;&lt;/value&gt; yields the empty string rather than null.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		public static object parseValue(XmlPullParser parser)
		{
			object result = null;
			bool flag = false;
			string text = null;
			while (!flag)
			{
				int eventType = parser.next();
				// Text is recorded for every text event but is used only when no typed child has
				// set the result.
				if (eventType == 4)
				{
					text = parser.getText();
				}
				if (eventType == 2)
				{
					if (parser.getName().Equals("int"))
					{
						// Both int and i4 become an Integer. Integer.parseInt throws
						// NumberFormatException on content that is not a decimal integer.
						result = Integer.valueOf(Integer.parseInt(parser.nextText()));
						continue;
					}
					if (parser.getName().Equals("i4"))
					{
						result = Integer.valueOf(Integer.parseInt(parser.nextText()));
						continue;
					}
					if (parser.getName().Equals("double"))
					{
						result = Double.valueOf(Double.parseDouble(parser.nextText()));
						continue;
					}
					if (parser.getName().Equals("boolean"))
					{
						result = Boolean.valueOf(parseBoolean(parser.nextText()));
						continue;
					}
					if (parser.getName().Equals("dateTime.iso8601"))
					{
						result = parseDate(parser.nextText());
						continue;
					}
					if (parser.getName().Equals("base64"))
					{
						result = org.jivesoftware.smack.util.Base64.decode(parser.nextText());
						continue;
					}
					// struct and array recurse, and each returns after its own closing tag, which
					// leaves </value> for this loop to find.
					if (parser.getName().Equals("struct"))
					{
						result = parseStruct(parser);
						continue;
					}
					if (parser.getName().Equals("array"))
					{
						result = parseArray(parser);
						continue;
					}
					if (parser.getName().Equals("string"))
					{
						result = parser.nextText();
						continue;
					}
				}
				if (eventType == 3 && parser.getName().Equals("value"))
				{
					flag = true;
					if (result == null)
					{
						result = text;
					}
					if (result == null)
					{
						result = "";
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Trims, then compares case-insensitively. " TRUE " or "1" give true, and "false" or "0"
		/// give false. null gives false, and any other text throws ParseException at offset 0.
		/// </summary>
		[Throws(new string[] { "java.text.ParseException" })]
		private static bool parseBoolean(string aString)
		{
			if (aString == null)
			{
				return false;
			}
			string text = aString.Trim();
			bool result;
			if (text.Equals("true", System.StringComparison.OrdinalIgnoreCase) || text.Equals("1", System.StringComparison.OrdinalIgnoreCase))
			{
				result = true;
			}
			else
			{
				if (!text.Equals("false", System.StringComparison.OrdinalIgnoreCase) && !text.Equals("0", System.StringComparison.OrdinalIgnoreCase))
				{
					throw new ParseException("Invalid XML-RPC boolean", 0);
				}
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Pairs each &lt;name&gt; with the &lt;value&gt; that follows it, and passes over
		/// &lt;member&gt; tags. A second name before a value throws, and so does a value without a
		/// name. A repeated name replaces the earlier entry, and the HashMap keeps no member order.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private static object parseStruct(XmlPullParser parser)
		{
			HashMap hashMap = new HashMap();
			bool flag = false;
			string text = null;
			while (!flag)
			{
				int eventType = parser.next();
				if (eventType == 2)
				{
					if (parser.getName().Equals("name"))
					{
						if (text != null)
						{
							throw new IllegalArgumentException("malorganized struct");
						}
						text = parser.nextText();
					}
					else if (parser.getName().Equals("value"))
					{
						if (text == null)
						{
							throw new IllegalArgumentException("malorganized struct");
						}
						object value = parseValue(parser);
						((java.util.Map)hashMap).put(text, value);
						// Clearing the name lets the next member start fresh and lets the check
						// above catch a value that lacks its own name.
						text = null;
					}
				}
				else if (eventType == 3 && parser.getName().Equals("struct"))
				{
					flag = true;
				}
			}
			return hashMap;
		}

		/// <summary>
		/// Appends each &lt;value&gt; to a LinkedList in document order until &lt;/array&gt;. A
		/// second &lt;data&gt; element throws, and an empty array gives an empty list.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private static object parseArray(XmlPullParser parser)
		{
			LinkedList linkedList = new LinkedList();
			bool flag = false;
			bool flag2 = false;
			while (!flag)
			{
				int eventType = parser.next();
				if (eventType == 2)
				{
					if (parser.getName().Equals("data"))
					{
						if (flag2)
						{
							throw new IllegalArgumentException("Malformattet array");
						}
						flag2 = true;
					}
					else if (parser.getName().Equals("value"))
					{
						((java.util.List)linkedList).add(parseValue(parser));
					}
				}
				else if (eventType == 3 && parser.getName().Equals("array"))
				{
					flag = true;
				}
			}
			return linkedList;
		}

		/// <summary>
		/// Receives every parsed request, response or fault. It is the only instance state the
		/// parse methods use.
		/// </summary>
		private readonly XmlRpcObjectBuilder objectBuilder;

		/// <summary>
		/// Name of an end tag that stops parse early, such as an element that wraps the RPC. When
		/// it is null, parse runs until the end of the document.
		/// </summary>
		private readonly string lastElementName;

		public XmlRpcObjectParser(XmlRpcObjectBuilder objectBuilder, string lastElementName)
		{
			this.objectBuilder = objectBuilder;
			this.lastElementName = lastElementName;
		}

		/// <summary>
		/// Handles each top-level methodCall or methodResponse in turn. Any other start tag throws,
		/// so the parser must already be past the start tag of an enclosing element named by
		/// lastElementName.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void parse(XmlPullParser parser)
		{
			bool flag = false;
			while (!flag)
			{
				int eventType = parser.next();
				if (eventType == 2)
				{
					if (parser.getName().Equals("methodCall"))
					{
						parseMethodCall(parser);
					}
					else if (parser.getName().Equals("methodResponse"))
					{
						parseMethodResponse(parser);
					}
					else
					{
						throw new IllegalArgumentException("RPC was neither call nor response");
					}
				}
				else if (eventType == 1)
				{
					flag = true;
				}
				else if (lastElementName != null && eventType == 3 && lastElementName.Equals(parser.getName()))
				{
					flag = true;
				}
			}
		}
	}
}
