/*
 * Converts values in both directions between Java objects and the loosely typed values of XML-RPC:
 * strings, integers, booleans, doubles, dates, byte arrays, maps and lists. javaValueToRpcValue
 * dispatches on a requested RpcValueType or, for Automatic, on the declared Java type, and
 * recurses through maps, lists, arrays and RpcValueObject-annotated classes. rpcValueToJavaValue
 * walks the same shapes back, driven by the declared target type. Annotated classes are flattened
 * to maps and rebuilt from them through the ValueField entries chosen by the instance's version.
 * File and RpcFile values become string ids through a FileTranslator that must be set before such
 * values are translated, and createValueTranslatorForRequest builds a configured instance from the
 * annotation found for a request's method.
 */
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.reflect;
using java.text;
using java.util;
using de.cyteren.com.rpc.annotation;
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.services.filetransfer;
using de.cyteren.com.rpc.xmlrpc;
using org.apache.logging.log4j;
using org.apache.commons.lang3;
using Type = java.lang.reflect.Type;

namespace de.cyteren.com.rpc.common.valuetranslation
{

	/// <summary>
	/// Translates values between java and rpc.
	/// </summary>
	public class ValueTranslator : Object
	{
		/// <summary>
		/// Maps each RpcValueType ordinal to the case number switched on in javaValueToRpcValue; an
		/// ordinal not assigned here keeps 0 and falls through that switch to the unsupported-type
		/// exception.
		/// </summary>
		private static class RpcValueTypeCases
		{
			internal static int[] caseByOrdinal;

			static RpcValueTypeCases()
			{
				caseByOrdinal = new int[RpcValueType.values().Length];
				caseByOrdinal[RpcValueType.Automatic.ordinal()] = 1;
				caseByOrdinal[RpcValueType.String.ordinal()] = 2;
				caseByOrdinal[RpcValueType.Integer.ordinal()] = 3;
				caseByOrdinal[RpcValueType.Boolean.ordinal()] = 4;
				caseByOrdinal[RpcValueType.Double.ordinal()] = 5;
				caseByOrdinal[RpcValueType.DateTime.ordinal()] = 6;
				caseByOrdinal[RpcValueType.Base64.ordinal()] = 7;
				caseByOrdinal[RpcValueType.Struct.ordinal()] = 8;
				caseByOrdinal[RpcValueType.Array.ordinal()] = 9;
			}
		}

		/// <summary>
		/// Marker CallerID subclass; one shared instance, obtained through getCallerId, is passed
		/// to Class.newInstance whenever value objects are created.
		/// </summary>
		private sealed class ValueTranslatorCallerID : CallerID
		{
			internal ValueTranslatorCallerID()
			{
			}
		}

		/// <summary>
		/// Declared types whose values Automatic mode returns unchanged; filled in the static
		/// constructor and matched by exact equality, not by subtype.
		/// </summary>
		private static Set classesRequiringNoTranslationOnAutomatic;
		private static Logger log;
		private static Class byteArrayClass;
		/// <summary>
		/// Passed to ValueField.findRpcValueFieldsForVersion to choose which fields of value
		/// objects are translated; fixed at construction.
		/// </summary>
		private readonly int version;
		/// <summary>
		/// Converts files to and from string ids; while it is null, any File or RpcFile translation
		/// throws IllegalArgumentException.
		/// </summary>
		private FileTranslator fileTranslator;
		private static CallerID callerId;

		public virtual void setFileTranslator(FileTranslator fileTranslator)
		{
			this.fileTranslator = fileTranslator;
		}

		public ValueTranslator(int version)
		{
			this.version = version;
		}

		/// <summary>
		/// A ParameterizedType is split into its raw class, and the ParameterizedType is kept so
		/// map and list type arguments can be read later. Translation only proceeds when the raw
		/// type is a Class; otherwise the method ends in the exception below. Null values are
		/// replaced first: value objects get a fresh default instance, and other types get a
		/// default from getDefaultValue, which is returned directly without passing through the
		/// requested RPC type.
		/// </summary>
		public virtual object javaValueToRpcValue(object javaValue, Type javaValueType, RpcValueType rpcValueType)
		{
			Validate.notNull(rpcValueType, "No Rpc target type has been given for this translation.", new object[0]);
			Validate.notNull(javaValueType, "No Java source type has been given for this translation.", new object[0]);
			ParameterizedType parameterizedType = null;
			if (javaValueType is ParameterizedType)
			{
				parameterizedType = (ParameterizedType)javaValueType;
				javaValueType = parameterizedType.getRawType();
			}
			Class javaClass = null;
			if (javaValueType is Class)
			{
				javaClass = (Class)javaValueType;
				// Primitive classes are exempt because a boxed value is never an instance of a
				// primitive Class; an Integer passed with Integer.TYPE therefore passes.
				if (javaValue != null && !javaClass.isInstance(javaValue) && !javaClass.isPrimitive())
				{
					string text = new StringBuilder().append("Given object of type ").append(Object.instancehelper_getClass(javaValue).getName()).append(" does not match the advertised type ").append(javaClass.getName())
						.toString();
					throw new IllegalArgumentException(text);
				}
			}
			if (javaClass != null)
			{
				if (javaValue == null)
				{
					if (isRpcValueObject(javaClass))
					{
						try
						{
							// If creation fails, a warning is logged and translation continues
							// with the null value.
							javaValue = javaClass.newInstance(getCallerId());
						}
						catch (System.Exception e)
						{
							// Only exceptions that map to java.lang.Exception are handled here;
							// anything else is rethrown unchanged.
							if (ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.Unused) == null)
							{
								throw;
							}
							log.warn(new StringBuilder().append("unable to create a default instance of ").append(javaClass.getSimpleName()).toString());
						}
					}
					else
					{
						object defaultValue = getDefaultValue(javaClass);
						// When no default exists, for example for an unlisted class or a primitive
						// class, the null value goes on to the switch and the selected converter
						// handles it.
						if (defaultValue != null)
						{
							log.debug(new StringBuilder().append("XML-RPC does not support null-values. Null-value will be replaced by default '").append(defaultValue).append("' for type ").append(javaClass.getSimpleName())
								.toString());
							return defaultValue;
						}
					}
				}
				// Cases 3 to 7 reuse the RPC-to-Java converters, because the outgoing form of
				// these scalars is the same boxed Java type. For example, the Integer target with
				// a Double 2.7 yields 2.
				switch (RpcValueTypeCases.caseByOrdinal[rpcValueType.ordinal()])
				{
				case 1:
					return javaValueToRpcAutomatic(javaValue, javaValueType, parameterizedType, javaClass);
				case 2:
					return javaValueToRpcString(javaValue, javaClass);
				case 3:
					return objectToJavaInteger(javaValue);
				case 4:
					return objectToJavaBoolean(javaValue);
				case 5:
					return objectToJavaDouble(javaValue);
				case 6:
					return objectToJavaDate(javaValue);
				case 7:
					return objectToJavaByteArray(javaValue);
				case 8:
					return javaValueToRpcMap(javaValue, parameterizedType, javaClass);
				case 9:
					return javaValueToRpcList(javaValue, parameterizedType, javaClass);
				}
			}
			string text2 = new StringBuilder().append("The value translation to RPC type ").append(rpcValueType.name()).append(" of java type ").append(javaValueType).append(" is not supported.")
				.toString();
			throw new IllegalArgumentException(text2);
		}

		/// <summary>
		/// Checks run in order with isAssignableFrom, so the first matching supertype wins. Long
		/// maps to the string "0" and enums map to "", matching how Automatic mode sends longs and
		/// enums as strings. File and RpcFile defaults go through the file translator with null, so
		/// without a translator they throw. Primitive classes such as Integer.TYPE match none of
		/// these boxed literals and yield null.
		/// </summary>
		internal virtual object getDefaultValue(Class javaType)
		{
			if (ClassLiteral<String>.Value.isAssignableFrom(javaType))
			{
				return "";
			}
			if (ClassLiteral<Long>.Value.isAssignableFrom(javaType))
			{
				return String.valueOf(0L);
			}
			if (ClassLiteral<Boolean>.Value.isAssignableFrom(javaType))
			{
				return Boolean.valueOf(false);
			}
			if (ClassLiteral<Integer>.Value.isAssignableFrom(javaType))
			{
				return Integer.valueOf(0);
			}
			if (ClassLiteral<Double>.Value.isAssignableFrom(javaType))
			{
				return Double.valueOf(0.0);
			}
			if (ClassLiteral<byte[]>.Value.isAssignableFrom(javaType))
			{
				return new byte[0];
			}
			if (ClassLiteral<List>.Value.isAssignableFrom(javaType))
			{
				return Collections.emptyList();
			}
			if (ClassLiteral<Map>.Value.isAssignableFrom(javaType))
			{
				return Collections.emptyMap();
			}
			if (ClassLiteral<Date>.Value.isAssignableFrom(javaType))
			{
				return new Date(0L);
			}
			if (ClassLiteral<Enum>.Value.isAssignableFrom(javaType))
			{
				return "";
			}
			if (ClassLiteral<File>.Value.isAssignableFrom(javaType))
			{
				return javaFileToRpcString(null);
			}
			if (ClassLiteral<RpcFile>.Value.isAssignableFrom(javaType))
			{
				return javaRpcFileToRpcString(null);
			}
			return null;
		}

		/// <summary>
		/// Sets up the logger, the byte[] class used for comparisons, and the pass-through set:
		/// void, String, Date, byte[], and both the boxed and primitive forms of int, boolean and
		/// double.
		/// </summary>
		static ValueTranslator()
		{
			log = LogManager.getLogger(ClassLiteral<ValueTranslator>.Value);
			byteArrayClass = Object.instancehelper_getClass(new byte[0]);
			HashSet hashSet = new HashSet();
			((Set)hashSet).add(Void.TYPE);
			((Set)hashSet).add(ClassLiteral<String>.Value);
			((Set)hashSet).add(ClassLiteral<Integer>.Value);
			((Set)hashSet).add(Integer.TYPE);
			((Set)hashSet).add(ClassLiteral<Boolean>.Value);
			((Set)hashSet).add(Boolean.TYPE);
			((Set)hashSet).add(ClassLiteral<Double>.Value);
			((Set)hashSet).add(Double.TYPE);
			((Set)hashSet).add(ClassLiteral<Date>.Value);
			((Set)hashSet).add(byteArrayClass);
			classesRequiringNoTranslationOnAutomatic = hashSet;
		}

		/// <summary>
		/// Classes with the RpcValueObject annotation are translated field by field to and from
		/// maps.
		/// </summary>
		private static bool isRpcValueObject(Class javaType)
		{
			return javaType.isAnnotationPresent(ClassLiteral<RpcValueObject>.Value);
		}

		/// <summary>
		/// Chooses a conversion from the declared type in a fixed order: pass-through types, long
		/// as a string, maps, lists, arrays, enums, files, then value objects. If nothing matches
		/// and the runtime class is a strict subtype of the declared one, it retries with the
		/// runtime class. For example, a value declared as Object that holds an Integer recurses
		/// with Integer and is returned unchanged. Map and List types must be parameterized, or
		/// reading their type arguments fails validation.
		/// </summary>
		private object javaValueToRpcAutomatic(object javaValue, Type javaValueType, ParameterizedType parameterizedType, Class javaClass)
		{
			if (requiresNoTranslationOnAutomataic(javaValueType))
			{
				return javaValue;
			}
			// A long is sent as its decimal string, so 5000000000L becomes "5000000000";
			// rpcValueToJavaValue parses it back with Long.parseLong.
			if (Object.instancehelper_equals(ClassLiteral<Long>.Value, javaValueType) || Object.instancehelper_equals(Long.TYPE, javaValueType))
			{
				return objectToJavaString(javaValue);
			}
			if (ClassLiteral<Map>.Value.isAssignableFrom(javaClass))
			{
				return javaMapToRpcMap((Map)javaValue, getMapValueTypeParameter(parameterizedType));
			}
			if (ClassLiteral<List>.Value.isAssignableFrom(javaClass))
			{
				return javaListToRpcList((List)javaValue, getListValueTypeParameter(parameterizedType));
			}
			if (javaClass.isArray())
			{
				// Each element is translated through Automatic mode using the array's component
				// class.
				return javaArrayToRpcList((object[])javaValue, javaClass.getComponentType());
			}
			if (ClassLiteral<Enum>.Value.isAssignableFrom(javaClass))
			{
				return javaEnumToRpcString((Enum)javaValue);
			}
			if (Object.instancehelper_equals(ClassLiteral<File>.Value, javaClass))
			{
				return javaFileToRpcString((File)javaValue);
			}
			if (Object.instancehelper_equals(ClassLiteral<RpcFile>.Value, javaClass))
			{
				return javaRpcFileToRpcString((RpcFile)javaValue);
			}
			if (isRpcValueObject(javaClass))
			{
				return javaObjectToRpcMap(javaValue, javaClass);
			}
			if (javaValue != null)
			{
				Class actualClass = Object.instancehelper_getClass(javaValue);
				if (actualClass != javaClass && javaClass.isAssignableFrom(actualClass))
				{
					return javaValueToRpcAutomatic(javaValue, actualClass, parameterizedType, actualClass);
				}
			}
			string text = new StringBuilder().append("The value translation to RPC type Automatic of java type ").append(javaValueType).append(" is not supported.")
				.toString();
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// Enums become their name. Any other value goes through objectToJavaString: a Date becomes
		/// the serializer's date text, null stays null, and everything else becomes its toString.
		/// </summary>
		private string javaValueToRpcString(object javaValue, Class javaType)
		{
			if (ClassLiteral<Enum>.Value.isAssignableFrom(javaType))
			{
				return javaEnumToRpcString((Enum)javaValue);
			}
			return objectToJavaString(javaValue);
		}

		/// <summary>
		/// For the Struct target, map types have their values translated with the map's value type
		/// argument, and value objects become field maps; any other class throws.
		/// </summary>
		private Map javaValueToRpcMap(object javaValue, ParameterizedType parameterizedType, Class javaClass)
		{
			if (ClassLiteral<Map>.Value.isAssignableFrom(javaClass))
			{
				return javaMapToRpcMap((Map)javaValue, getMapValueTypeParameter(parameterizedType));
			}
			if (isRpcValueObject(javaClass))
			{
				return javaObjectToRpcMap(javaValue, javaClass);
			}
			string text = new StringBuilder().append("The value translation to RPC type Struct of java type ").append(javaClass).append(" is not supported.")
				.toString();
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// For the Array target, List types and arrays are accepted and any other class throws.
		/// </summary>
		private List javaValueToRpcList(object javaValue, ParameterizedType parameterizedType, Class javaClass)
		{
			if (ClassLiteral<List>.Value.isAssignableFrom(javaClass))
			{
				return javaListToRpcList((List)javaValue, getListValueTypeParameter(parameterizedType));
			}
			if (javaClass.isArray())
			{
				return javaArrayToRpcList((object[])javaValue, javaClass.getComponentType());
			}
			string text = new StringBuilder().append("The value translation to RPC type Array of java type ").append(javaClass).append(" is not supported.")
				.toString();
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// Wraps the File in an RpcFile so both file kinds share one path to the translator; a null
		/// File is passed on as a null RpcFile.
		/// </summary>
		private string javaFileToRpcString(File javaFile)
		{
			if (javaFile == null)
			{
				return javaRpcFileToRpcString(null);
			}
			return javaRpcFileToRpcString(new RpcFile(javaFile));
		}

		/// <summary>
		/// The id string returned by the file translator is the value that goes over the wire.
		/// </summary>
		private string javaRpcFileToRpcString(RpcFile rpcFile)
		{
			if (fileTranslator != null)
			{
				return fileTranslator.translateFileToFileId(rpcFile);
			}
			string text = "Automatic file transfer is not enabled for this RPC call. Are you missing an RpcFileTransfer annotation.";
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// A null enum becomes the empty string, which rpcValueToJavaEnum turns back into null.
		/// </summary>
		private static string javaEnumToRpcString(Enum javaEnum)
		{
			if (javaEnum != null)
			{
				return javaEnum.name();
			}
			return "";
		}

		/// <summary>
		/// Used in both directions: a Date is serialized with XmlRpcObjectSerializer, null stays
		/// null, and any other value becomes its toString.
		/// </summary>
		private string objectToJavaString(object serverValue)
		{
			if (serverValue is Date)
			{
				return XmlRpcObjectSerializer.serializeDate((Date)serverValue);
			}
			if (serverValue != null)
			{
				return Object.instancehelper_toString(serverValue);
			}
			return null;
		}

		private static bool requiresNoTranslationOnAutomataic(Type javaType)
		{
			return classesRequiringNoTranslationOnAutomatic.contains(javaType);
		}

		/// <summary>
		/// For Map&lt;K,V&gt; this returns V, the argument at index 1; a null parameterized type,
		/// meaning a raw Map, fails validation.
		/// </summary>
		private static Type getMapValueTypeParameter(ParameterizedType parameterizedType)
		{
			Validate.notNull(parameterizedType, "The value translation only supports parameterized map types.", new object[0]);
			return getTypeParameter(parameterizedType, 1);
		}

		/// <summary>
		/// Keys become their toString text, so key 7 of a Map&lt;Integer,X&gt; becomes "7". Values
		/// are translated in Automatic mode with the given value type. A null map yields an empty
		/// HashMap, not null.
		/// </summary>
		private Map javaMapToRpcMap(Map javaMap, Type javaMapValueType)
		{
			HashMap hashMap = new HashMap();
			if (javaMap != null)
			{
				Iterator iterator = javaMap.entrySet().iterator();
				while (iterator.hasNext())
				{
					Map.Entry entry = (Map.Entry)iterator.next();
					((Map)hashMap).put(Object.instancehelper_toString(entry.getKey()), javaValueToRpcValue(entry.getValue(), javaMapValueType));
				}
			}
			return hashMap;
		}

		/// <summary>
		/// For List&lt;E&gt; this returns E, the argument at index 0; a raw List fails validation.
		/// </summary>
		private static Type getListValueTypeParameter(ParameterizedType parameterizedType)
		{
			Validate.notNull(parameterizedType, "The value translation only supports parameterized list types.", new object[0]);
			return getTypeParameter(parameterizedType, 0);
		}

		/// <summary>
		/// Elements are translated in iteration order in Automatic mode; a null list yields an
		/// empty LinkedList.
		/// </summary>
		private List javaListToRpcList(List javaList, Type javaListElementType)
		{
			LinkedList linkedList = new LinkedList();
			if (javaList != null)
			{
				Iterator iterator = javaList.iterator();
				while (iterator.hasNext())
				{
					object current = iterator.next();
					((List)linkedList).add(javaValueToRpcValue(current, javaListElementType));
				}
			}
			return linkedList;
		}

		/// <summary>
		/// Works like the list case but for arrays; a null array yields an empty list.
		/// </summary>
		private List javaArrayToRpcList(object[] javaArray, Type javaListElementType)
		{
			LinkedList linkedList = new LinkedList();
			if (javaArray != null)
			{
				foreach (object obj in javaArray)
				{
					((List)linkedList).add(javaValueToRpcValue(obj, javaListElementType));
				}
			}
			return linkedList;
		}

		/// <summary>
		/// Builds a struct from the version-selected fields. Each field's value is read from the
		/// instance, translated with the field's generic type and its own RpcValueType, and stored
		/// under the field's RPC name. A null object yields an empty map.
		/// </summary>
		internal virtual Map javaObjectToRpcMap(object javaObject, Class javaType)
		{
			HashMap hashMap = new HashMap();
			if (javaObject != null)
			{
				List list = ValueField.findRpcValueFieldsForVersion(javaType, version, false);
				Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					ValueField valueField = (ValueField)iterator.next();
					object valueOfInstance = valueField.getValueOfInstance(javaObject);
					object obj = javaValueToRpcValue(valueOfInstance, valueField.getGenericType(), valueField.getRpcType());
					((Map)hashMap).put(valueField.getRpcName(), obj);
				}
			}
			return hashMap;
		}

		public virtual object javaValueToRpcValue(object javaValue, Type javaValueType)
		{
			return javaValueToRpcValue(javaValue, javaValueType, RpcValueType.Automatic);
		}

		/// <summary>
		/// Void targets and null input both return null before any type check. Scalar, file and
		/// Number targets are matched by exact equality before a parameterized type is reduced to
		/// its raw class. List and Map targets must equal List or Map exactly; with type arguments
		/// their contents are converted recursively, and without them the RPC value is returned as
		/// is. Other classes are tried in turn as an enum, a value object built from a map, an
		/// array built from a list, and finally as a pass-through instance.
		/// </summary>
		public virtual object rpcValueToJavaValue(object rpcValue, Type javaValueType)
		{
			Validate.notNull(javaValueType, "No Java target type has been given for this translation.", new object[0]);
			if (Object.instancehelper_equals(Void.TYPE, javaValueType))
			{
				return null;
			}
			if (rpcValue == null)
			{
				return null;
			}
			if (Object.instancehelper_equals(ClassLiteral<String>.Value, javaValueType))
			{
				return objectToJavaString(rpcValue);
			}
			if (Object.instancehelper_equals(ClassLiteral<Integer>.Value, javaValueType) || Object.instancehelper_equals(Integer.TYPE, javaValueType))
			{
				return objectToJavaInteger(rpcValue);
			}
			if (Object.instancehelper_equals(ClassLiteral<Boolean>.Value, javaValueType) || Object.instancehelper_equals(Boolean.TYPE, javaValueType))
			{
				return objectToJavaBoolean(rpcValue);
			}
			if (Object.instancehelper_equals(ClassLiteral<Double>.Value, javaValueType) || Object.instancehelper_equals(Double.TYPE, javaValueType))
			{
				return objectToJavaDouble(rpcValue);
			}
			if (Object.instancehelper_equals(ClassLiteral<Date>.Value, javaValueType))
			{
				return objectToJavaDate(rpcValue);
			}
			if (Object.instancehelper_equals(byteArrayClass, javaValueType))
			{
				return objectToJavaByteArray(rpcValue);
			}
			// Accepts numbers, or the decimal strings that Automatic mode produces for longs.
			if (Object.instancehelper_equals(ClassLiteral<Long>.Value, javaValueType) || Object.instancehelper_equals(Long.TYPE, javaValueType))
			{
				return objectToJavaLong(rpcValue);
			}
			if (Object.instancehelper_equals(ClassLiteral<File>.Value, javaValueType))
			{
				return objectToJavaFile(rpcValue);
			}
			if (Object.instancehelper_equals(ClassLiteral<RpcFile>.Value, javaValueType))
			{
				return objectToJavaRpcFile(rpcValue);
			}
			if (Object.instancehelper_equals(ClassLiteral<Number>.Value, javaValueType))
			{
				return objectToJavaNumber(rpcValue);
			}
			ParameterizedType parameterizedType = null;
			if (javaValueType is ParameterizedType)
			{
				parameterizedType = (ParameterizedType)javaValueType;
				javaValueType = parameterizedType.getRawType();
			}
			if (Object.instancehelper_equals(ClassLiteral<List>.Value, javaValueType) && rpcValue is List)
			{
				if (parameterizedType != null)
				{
					return rpcListToJavaList((List)rpcValue, getListValueTypeParameter(parameterizedType));
				}
				return rpcValue;
			}
			if (Object.instancehelper_equals(ClassLiteral<Map>.Value, javaValueType) && rpcValue is Map)
			{
				if (parameterizedType != null)
				{
					// Keys are converted as well as values, so for a Map<Integer,String> target
					// the RPC key "7" becomes Integer 7 through objectToJavaInteger.
					return rpcMapToJavaMap((Map)rpcValue, getMapKeyTypeParameter(parameterizedType), getMapValueTypeParameter(parameterizedType));
				}
				return rpcValue;
			}
			if (javaValueType is Class)
			{
				Class javaClass = (Class)javaValueType;
				if (ClassLiteral<Enum>.Value.isAssignableFrom(javaClass))
				{
					return rpcValueToJavaEnum(rpcValue, javaClass);
				}
				if (isRpcValueObject(javaClass) && rpcValue is Map)
				{
					return rpcMapToJavaObject((Map)rpcValue, javaClass);
				}
				if (javaClass.isArray() && rpcValue is List)
				{
					return rpcListToJavaArray((List)rpcValue, javaClass.getComponentType());
				}
				// Any value that is already an instance of the target class is returned unchanged.
				if (javaClass.isInstance(rpcValue))
				{
					return rpcValue;
				}
			}
			string text = new StringBuilder().append("The value translation of RPC type ").append(Object.instancehelper_getClass(rpcValue).getName()).append(" to Java type ").append(javaValueType).append(" is not supported.")
				.toString();
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// Other Number types are truncated by intValue, so Double 3.9 gives 3. Strings are parsed
		/// with Integer.parseInt, which throws NumberFormatException on text such as "3.9".
		/// </summary>
		private static Integer objectToJavaInteger(object serverValue)
		{
			if (serverValue == null)
			{
				return null;
			}
			if (serverValue is Integer)
			{
				return (Integer)serverValue;
			}
			if (serverValue is Number)
			{
				return Integer.valueOf(((Number)serverValue).intValue());
			}
			if (serverValue is string)
			{
				return Integer.valueOf(Integer.parseInt((string)serverValue));
			}
			string text = new StringBuilder().append("Cannot convert value of type ").append(Object.instancehelper_getClass(serverValue).getName()).append(" to Integer.")
				.toString();
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// For strings, empty text gives false, "false" in any letter case gives false, and every
		/// other string gives true, so "no" yields true. A number is true when its doubleValue is
		/// nonzero: 0.5 gives true and 0 gives false.
		/// </summary>
		private static Boolean objectToJavaBoolean(object serverValue)
		{
			if (serverValue == null)
			{
				return null;
			}
			if (serverValue is Boolean)
			{
				return (Boolean)serverValue;
			}
			if (serverValue is string)
			{
				string text = (string)serverValue;
				if (StringUtils.isEmpty(CharSequence.Cast(text)))
				{
					return Boolean.valueOf(false);
				}
				return Boolean.valueOf(!String.instancehelper_equalsIgnoreCase("false", text));
			}
			if (serverValue is Number)
			{
				return Boolean.valueOf(((Number)serverValue).doubleValue() != 0.0);
			}
			string text2 = new StringBuilder().append("Cannot convert value of type ").append(Object.instancehelper_getClass(serverValue).getName()).append(" to Boolean.")
				.toString();
			throw new IllegalArgumentException(text2);
		}

		/// <summary>
		/// Any Number is widened through doubleValue, and strings go through Double.parseDouble.
		/// </summary>
		private static Double objectToJavaDouble(object serverValue)
		{
			if (serverValue == null)
			{
				return null;
			}
			if (serverValue is Double)
			{
				return (Double)serverValue;
			}
			if (serverValue is Number)
			{
				return Double.valueOf(((Number)serverValue).doubleValue());
			}
			if (serverValue is string)
			{
				return Double.valueOf(Double.parseDouble((string)serverValue));
			}
			string text = new StringBuilder().append("Cannot convert value of type ").append(Object.instancehelper_getClass(serverValue).getName()).append(" to Double.")
				.toString();
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// A Date passes through, and a string is parsed by XmlRpcObjectParser.parseDate. A
		/// ParseException is swallowed and replaced by a NumberFormatException that carries the
		/// text.
		/// </summary>
		private static Date objectToJavaDate(object serverValue)
		{
			if (serverValue == null)
			{
				return null;
			}
			if (serverValue is Date)
			{
				return (Date)serverValue;
			}
			if (serverValue is string)
			{
				try
				{
					Date result = XmlRpcObjectParser.parseDate((string)serverValue);
					return result;
				}
				catch (ParseException)
				{
				}
				string text = new StringBuilder().append("Failed to parse value ").append(serverValue)
					.append(" to Date.")
					.toString();
				throw new NumberFormatException(text);
			}
			string text2 = new StringBuilder().append("Cannot convert value of type ").append(Object.instancehelper_getClass(serverValue).getName()).append(" to Date.")
				.toString();
			throw new IllegalArgumentException(text2);
		}

		/// <summary>
		/// Only actual byte arrays are accepted; no string is decoded here.
		/// </summary>
		private static byte[] objectToJavaByteArray(object serverValue)
		{
			if (serverValue == null)
			{
				return null;
			}
			if (byteArrayClass.isInstance(serverValue))
			{
				return (byte[])serverValue;
			}
			string text = new StringBuilder().append("Cannot convert value of type ").append(Object.instancehelper_getClass(serverValue).getName()).append(" to byte[].")
				.toString();
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// A Number is converted with longValue, so Double 2.9 gives 2; strings use Long.parseLong.
		/// </summary>
		private static Long objectToJavaLong(object serverValue)
		{
			if (serverValue == null)
			{
				return null;
			}
			if (serverValue is Number)
			{
				return Long.valueOf(((Number)serverValue).longValue());
			}
			if (serverValue is string)
			{
				return Long.valueOf(Long.parseLong((string)serverValue));
			}
			string text = new StringBuilder().append("Cannot convert value of type ").append(Object.instancehelper_getClass(serverValue).getName()).append(" to Long.")
				.toString();
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// Returns an ArrayList sized to the input, with each element converted to the element
		/// type.
		/// </summary>
		private List rpcListToJavaList(List rpcList, Type javaListElementType)
		{
			ArrayList arrayList = new ArrayList(rpcList.size());
			Iterator iterator = rpcList.iterator();
			while (iterator.hasNext())
			{
				object current = iterator.next();
				((List)arrayList).add(rpcValueToJavaValue(current, javaListElementType));
			}
			return arrayList;
		}

		/// <summary>
		/// For Map&lt;K,V&gt; this returns K, the argument at index 0.
		/// </summary>
		private static Type getMapKeyTypeParameter(ParameterizedType parameterizedType)
		{
			Validate.notNull(parameterizedType, "The value translation only supports parameterized map types.", new object[0]);
			return getTypeParameter(parameterizedType, 0);
		}

		/// <summary>
		/// Keys and values both go through rpcValueToJavaValue. If two RPC keys convert to equal
		/// Java keys, the entry iterated later overwrites the earlier one.
		/// </summary>
		private Map rpcMapToJavaMap(Map rpcMap, Type javaMapKeyType, Type javaMapValueType)
		{
			HashMap hashMap = new HashMap();
			Iterator iterator = rpcMap.entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				object key = rpcValueToJavaValue(entry.getKey(), javaMapKeyType);
				object value = rpcValueToJavaValue(entry.getValue(), javaMapValueType);
				((Map)hashMap).put(key, value);
			}
			return hashMap;
		}

		/// <summary>
		/// The empty string, which javaEnumToRpcString produces for null, maps back to null. Any
		/// other text must exactly match a constant name, or Enum.valueOf throws
		/// IllegalArgumentException.
		/// </summary>
		private static Enum rpcValueToJavaEnum(object rpcValue, Class javaType)
		{
			if (rpcValue == null)
			{
				return null;
			}
			if (rpcValue is string)
			{
				if (String.instancehelper_equals("", rpcValue))
				{
					return null;
				}
				return Enum.valueOf(javaType, (string)rpcValue);
			}
			string text = new StringBuilder().append("Cannot convert value of type ").append(Object.instancehelper_getClass(rpcValue).getName()).append(" to enum type ")
				.append(javaType.getName())
				.append(".")
				.toString();
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// An empty map gives null rather than an empty object, mirroring the empty map that
		/// javaObjectToRpcMap produces for a null object. Otherwise a new instance is created and
		/// each version-selected field is filled from the entry under its RPC name. Missing
		/// entries, and values that translate to null, leave the field as the constructor set it.
		/// </summary>
		private object rpcMapToJavaObject(Map rpcMap, Class javaType)
		{
			if (rpcMap.isEmpty())
			{
				return null;
			}
			object obj;
			try
			{
				obj = javaType.newInstance(getCallerId());
			}
			catch (System.Exception e)
			{
				// Exceptions that do not map to java.lang.Exception are rethrown; all others are
				// reported as a missing public parameterless constructor.
				if (ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
				string text = new StringBuilder().append("The type ").append(javaType.getName()).append(" must have a public constructor without parameters to be used in value translation.")
					.toString();
				throw new IllegalArgumentException(text);
			}
			List list = ValueField.findRpcValueFieldsForVersion(javaType, version, true);
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				ValueField valueField = (ValueField)iterator.next();
				object fieldValue = rpcMap.get(valueField.getRpcName());
				if (fieldValue != null)
				{
					fieldValue = rpcValueToJavaValue(fieldValue, valueField.getGenericType());
				}
				if (fieldValue != null)
				{
					valueField.setValueOfInstance(obj, fieldValue);
				}
			}
			return obj;
		}

		private object[] rpcListToJavaArray(List rpcList, Class javaArrayElementType)
		{
			// Creates an array of the component class sized to the list; num advances through the
			// positions in iteration order as each element is converted to that component class.
			object[] array = (object[])Array.newInstance(javaArrayElementType, rpcList.size());
			int num = 0;
			Iterator iterator = rpcList.iterator();
			while (iterator.hasNext())
			{
				object current = iterator.next();
				array[num++] = rpcValueToJavaValue(current, javaArrayElementType);
			}
			return array;
		}

		/// <summary>
		/// Overload for Class targets that delegates to the Type version.
		/// </summary>
		public virtual object rpcValueToJavaValue(object rpcValue, Class javaValueType)
		{
			return rpcValueToJavaValue(rpcValue, (Type)javaValueType);
		}

		/// <summary>
		/// Resolves the id to an RpcFile first and then unwraps its File; null input gives null.
		/// </summary>
		private File objectToJavaFile(object serverValue)
		{
			RpcFile rpcFile = objectToJavaRpcFile(serverValue);
			if (rpcFile == null)
			{
				return null;
			}
			return rpcFile.getFile();
		}

		/// <summary>
		/// Only string ids are accepted, and only while a file translator is set.
		/// </summary>
		private RpcFile objectToJavaRpcFile(object serverValue)
		{
			if (serverValue == null)
			{
				return null;
			}
			if (serverValue is string)
			{
				if (fileTranslator != null)
				{
					return fileTranslator.translateFileIdToFile((string)serverValue);
				}
				string text = "Automatic file transfer is not enabled for this RPC call. Are you missing an RpcFileTransfer annotation.";
				throw new IllegalArgumentException(text);
			}
			string text2 = new StringBuilder().append("Cannot convert value of type ").append(Object.instancehelper_getClass(serverValue).getName()).append(" to File.")
				.toString();
			throw new IllegalArgumentException(text2);
		}

		/// <summary>
		/// A string is tried as an int, then a long, then a double, and the first successful parse
		/// is returned. So "42" gives Integer 42, "3000000000" overflows int and gives a Long, and
		/// "1.5" gives Double 1.5. Text that none of these accept falls through to the exception.
		/// </summary>
		private static Number objectToJavaNumber(object serverValue)
		{
			if (serverValue == null)
			{
				return null;
			}
			if (serverValue is Number)
			{
				return (Number)serverValue;
			}
			if (serverValue is string)
			{
				try
				{
					Integer integerResult = Integer.valueOf(Integer.parseInt((string)serverValue));
					return integerResult;
				}
				catch (NumberFormatException)
				{
				}
				try
				{
					Long longResult = Long.valueOf(Long.parseLong((string)serverValue));
					return longResult;
				}
				catch (NumberFormatException)
				{
				}
				try
				{
					Double doubleResult = Double.valueOf(Double.parseDouble((string)serverValue));
					return doubleResult;
				}
				catch (NumberFormatException)
				{
				}
			}
			string text = new StringBuilder().append("Cannot convert value of type ").append(Object.instancehelper_getClass(serverValue).getName()).append(" to Integer.")
				.toString();
			throw new IllegalArgumentException(text);
		}

		/// <summary>
		/// Public entry point that validates the value type, then translates in Automatic mode
		/// through the internal overload.
		/// </summary>
		public virtual Map javaMapToRpcMap(Map javaMap, Class javaMapValueType)
		{
			Validate.notNull(javaMapValueType, "No Java map value type has been given for this translation.", new object[0]);
			return javaMapToRpcMap(javaMap, (Type)javaMapValueType);
		}

		public virtual List javaListToRpcList(List javaList, Class javaListElementType)
		{
			Validate.notNull(javaListElementType, "No Java element type has been given for this translation.", new object[0]);
			return javaListToRpcList(javaList, (Type)javaListElementType);
		}

		/// <summary>
		/// Public entry point that validates all three arguments, so a null map fails here before
		/// any iteration.
		/// </summary>
		public virtual Map rpcMapToJavaMap(Map rpcMap, Class javaMapKeyType, Class javaMapValueType)
		{
			Validate.notNull(javaMapValueType, "No Java map value type has been given for this translation.", new object[0]);
			Validate.notNull(javaMapKeyType, "No Java map key type has been given for this translation.", new object[0]);
			Validate.notNull(rpcMap, "No Java map has been given for this translation.", new object[0]);
			return rpcMapToJavaMap(rpcMap, (Type)javaMapKeyType, (Type)javaMapValueType);
		}

		/// <summary>
		/// Public entry point that rejects a null element type or list before converting.
		/// </summary>
		public virtual List rpcListToJavaList(List rpcList, Class javaListElementType)
		{
			Validate.notNull(javaListElementType, "No Java element type has been given for this translation.", new object[0]);
			Validate.notNull(rpcList, "No Rpc list has been given for this translation.", new object[0]);
			return rpcListToJavaList(rpcList, (Type)javaListElementType);
		}

		private static Type getTypeParameter(ParameterizedType parameterizedType, int index)
		{
			return parameterizedType.getActualTypeArguments()[index];
		}

		private static bool isTranslatableFileType(Class type)
		{
			return Object.instancehelper_equals(ClassLiteral<File>.Value, type) || Object.instancehelper_equals(ClassLiteral<RpcFile>.Value, type);
		}

		/// <summary>
		/// Reports whether a declared type can contain File or RpcFile values, which tells a caller
		/// whether a FileTranslator is needed. It recurses into map value types, list element
		/// types, array components and each version-selected field of a value object, returning
		/// true on the first hit. Raw Map or List types fail validation, and types that are neither
		/// a Class nor a ParameterizedType give false.
		/// </summary>
		public static bool isFileTranslationRequiredForType(Type type, int version)
		{
			ParameterizedType parameterizedType = null;
			if (type is ParameterizedType)
			{
				parameterizedType = (ParameterizedType)type;
				type = parameterizedType.getRawType();
			}
			Class javaType = null;
			if (type is Class)
			{
				javaType = (Class)type;
			}
			if (javaType != null)
			{
				if (isTranslatableFileType(javaType))
				{
					return true;
				}
				if (ClassLiteral<Map>.Value.isAssignableFrom(javaType))
				{
					return isFileTranslationRequiredForType(getMapValueTypeParameter(parameterizedType), version);
				}
				if (ClassLiteral<List>.Value.isAssignableFrom(javaType))
				{
					return isFileTranslationRequiredForType(getListValueTypeParameter(parameterizedType), version);
				}
				if (javaType.isArray())
				{
					return isFileTranslationRequiredForType(javaType.getComponentType(), version);
				}
				if (isRpcValueObject(javaType))
				{
					Iterator iterator = ValueField.findRpcValueFieldsForVersion(javaType, version, true).iterator();
					while (iterator.hasNext())
					{
						ValueField valueField = (ValueField)iterator.next();
						if (isFileTranslationRequiredForType(valueField.getGenericType(), version))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns null when the request has no method. If ReflectionUtils.findRpcAnnotation finds
		/// no RpcValueTranslation for the interface and method, a version 0 translator with no file
		/// translator is returned. With the annotation, value() false also returns null. When
		/// value() is true, the translator uses the annotation's version and keeps the given
		/// FileTranslator only if automaticFileTransfer is set, in which case the FileTranslator
		/// must not be null.
		/// </summary>
		public static ValueTranslator createValueTranslatorForRequest(RpcRequest request, FileTranslator fileTranslator)
		{
			if (request.getRpcMethod() == null)
			{
				return null;
			}
			RpcValueTranslation rpcValueTranslation = (RpcValueTranslation)ReflectionUtils.findRpcAnnotation(ClassLiteral<RpcValueTranslation>.Value, request.getRpcInterface(), request.getRpcMethod());
			if (rpcValueTranslation != null)
			{
				if (rpcValueTranslation.value())
				{
					if (rpcValueTranslation.automaticFileTransfer())
					{
						Validate.notNull(fileTranslator, "A FileTranslator must be given for an RPC call with automatic file transfer.", new object[0]);
					}
					else
					{
						fileTranslator = null;
					}
					ValueTranslator valueTranslator = new ValueTranslator(rpcValueTranslation.version());
					valueTranslator.setFileTranslator(fileTranslator);
					return valueTranslator;
				}
			}
			else
			{
				return new ValueTranslator(0);
			}
			return null;
		}

		/// <summary>
		/// Creates a translator with version 0 and no file translator.
		/// </summary>
		public ValueTranslator()
		{
			version = 0;
		}

		public virtual FileTranslator getFileTranslator()
		{
			return fileTranslator;
		}

		/// <summary>
		/// Creates the shared caller id on first use and returns the cached instance on later
		/// calls.
		/// </summary>
		internal static CallerID getCallerId()
		{
			if (callerId == null)
			{
				callerId = new ValueTranslatorCallerID();
			}
			return callerId;
		}
	}
}
