/*
 * Maps a class's fields to RPC values by reflection and holds the data of one RPC call.
 * findRpcValueFieldsForVersion walks a class and its superclasses, wraps each field carrying an
 * RpcValue or RpcValues annotation in a ValueField, and keeps only those whose version range
 * covers the requested version. Each ValueField then reads or writes its field on a given instance
 * and reports the RPC name, generic type and RpcValueType copied from its annotation. RpcRequest
 * carries the method name, interface, method and parameters of a call, plus a return value set
 * later.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using IKVM.Attributes;
namespace de.cyteren.com.rpc.common.valuetranslation
{
    /// <summary>
    /// Instances are only made by the private constructor, reached through
    /// findRpcValueFieldsForVersion, so each one has its field made accessible and its name,
    /// version range and type copied from exactly one annotation.
    /// </summary>
    public class ValueField : java.lang.Object
    {

        private java.lang.reflect.Field field;

        private string rpcName;

        /// <summary>
        /// Together with maxVersion this forms an inclusive range checked by
        /// shouldBeTranslatedInVersion.
        /// </summary>
        private int minVersion;

        private int maxVersion;

        internal de.cyteren.com.rpc.annotation.RpcValueType rpcType;

        [SpecialName]
        private static ikvm.@internal.CallerID callerId;

        [Signature("(Ljava/lang/Class<*>;IZ)Ljava/util/List<Lde/cyteren/com/rpc/common/valuetranslation/ValueField;>;")]
        [LineNumberTable(new byte[] { 159, 111, 130, 102, 112, 127, 1, 115, 99, 100, 141, 106, 115, 100, 105, 108, 112, 103, 226, 61, 232, 54, 235, 83, 141, 104, 191, 21 })]
        public static java.util.List findRpcValueFieldsForVersion(java.lang.Class type, int version, bool limitToOnePerField)
		{
			// Keeps the starting class for the error message, because type is replaced by its
			// superclass on each pass.
			java.lang.Class mappedType = type;
			int num = (limitToOnePerField ? 1 : 0);
			java.util.LinkedList linkedList = new java.util.LinkedList();
			// Stops at java.lang.Object, so Object's own fields are never scanned; a subclass's
			// fields are added before those of its superclasses.
			while (!java.lang.Object.instancehelper_equals(ikvm.@internal.ClassLiteral<java.lang.Object>.Value, type))
			{
				java.lang.reflect.Field[] declaredFields = type.getDeclaredFields(getCallerId());
				int num2 = declaredFields.Length;
				for (int i = 0; i < num2; i++)
				{
					java.lang.reflect.Field field = declaredFields[i];
					de.cyteren.com.rpc.annotation.RpcValue rpcValue = (de.cyteren.com.rpc.annotation.RpcValue)(object)field.getAnnotation(ikvm.@internal.ClassLiteral<de.cyteren.com.rpc.annotation.RpcValue>.Value);
					int num3 = 0;
					if (rpcValue != null)
					{
						num3 = (addTranslatableFieldToList(field, rpcValue, linkedList, version) ? 1 : 0);
					}
					// With the limit on, RpcValues is only consulted when a plain RpcValue did not
					// match; with it off, both are added, so one field can yield several
					// ValueFields.
					if (num == 0 || num3 == 0)
					{
						de.cyteren.com.rpc.annotation.RpcValues rpcValues = (de.cyteren.com.rpc.annotation.RpcValues)(object)field.getAnnotation(ikvm.@internal.ClassLiteral<de.cyteren.com.rpc.annotation.RpcValues>.Value);
						if (rpcValues != null)
						{
							de.cyteren.com.rpc.annotation.RpcValue[] value = rpcValues.value();
							// Runs backwards, so with the limit the last matching entry wins: with
							// entries [1,2] then [2,5] and version 2, [2,5] is tried first,
							// matches, and the loop breaks.
							for (int num4 = value.Length - 1; num4 >= 0; num4--)
							{
								num3 = (addTranslatableFieldToList(field, value[num4], linkedList, version) ? 1 : 0);
								if (num != 0 && num3 != 0)
								{
									break;
								}
							}
						}
					}
				}
				type = type.getSuperclass();
			}
			// Also thrown when annotated fields exist but none covers the requested version.
			if (((java.util.List)linkedList).isEmpty())
			{
				string message = new java.lang.StringBuilder().append("The type ").append(mappedType.getName()).append(" cannot be mapped. It has no fields annotated with RpcValue").toString();
				throw new java.lang.IllegalArgumentException(message);
			}
			return linkedList;
		}

        [LineNumberTable(new byte[] { 34, 127, 11, 97, 127, 16 })]
        public virtual object getValueOfInstance(object instance)
		{
			try
			{
				// Any Java exception from the reflective read is dropped here and replaced below
				// by an IllegalArgumentException naming the field and its declaring class, without
				// the original cause.
				return field.get(instance, getCallerId());
			}
			catch (System.Exception ex) when (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
			{
			}
			string message = new java.lang.StringBuilder().append("Could not retrieve value of field ").append(
				field.getName()).append(" of type ").append(field.getDeclaringClass().getName())
				.toString();
			throw new java.lang.IllegalArgumentException(message);
		}

        [LineNumberTable(109)]
        public virtual java.lang.reflect.Type getGenericType()
		{
			return field.getGenericType();
		}

        public virtual de.cyteren.com.rpc.annotation.RpcValueType getRpcType()
		{
			return rpcType;
		}

        public virtual string getRpcName()
		{
			return rpcName;
		}

        [LineNumberTable(new byte[] { 51, 223, 8, 226, 61, 97, 127, 16, 159, 0 })]
        public virtual void setValueOfInstance(object instance, object value)
		{
			try
			{
				// Failures are handled like those in getValueOfInstance: the caught exception is
				// discarded and an IllegalArgumentException follows.
				field.set(instance, value, getCallerId());
				return;
			}
			catch (System.Exception ex) when (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) != null)
			{
			}
			string message = new java.lang.StringBuilder().append("Could not set value of field ").append(
				field.getName()).append(" of type ").append(field.getDeclaringClass().getName())
				.toString();
			throw new java.lang.IllegalArgumentException(message);
		}

        [LineNumberTable(new byte[] { 1, 103, 110 })]
        private void initField(java.lang.reflect.Field field)
		{
			this.field = field;
			// Lets get and set reach private fields.
			this.field.setAccessible(true);
		}

        [LineNumberTable(new byte[] { 6, 108, 125, 140 })]
        private void initRpcName(de.cyteren.com.rpc.annotation.RpcValue rpcValue, java.lang.reflect.Field field)
		{
			rpcName = rpcValue.value();
			// A null or empty annotation value falls back to the Java field name.
			if (org.apache.commons.lang3.StringUtils.isEmpty(java.lang.CharSequence.Cast(rpcName)))
			{
				rpcName = field.getName();
			}
		}

        [LineNumberTable(new byte[] { 13, 108, 108 })]
        private void initVersionBoundaries(de.cyteren.com.rpc.annotation.RpcValue rpcValue)
		{
			minVersion = rpcValue.minVersion();
			maxVersion = rpcValue.maxVersion();
		}

        [LineNumberTable(new byte[] { 159, 189, 108 })]
        private void initRpcType(de.cyteren.com.rpc.annotation.RpcValue rpcValue)
		{
			rpcType = rpcValue.rpcType();
		}

        [Signature("(Ljava/lang/reflect/Field;Lde/cyteren/com/rpc/annotation/RpcValue;Ljava/util/List<Lde/cyteren/com/rpc/common/valuetranslation/ValueField;>;I)Z")]
        [LineNumberTable(new byte[] { 109, 104, 105, 104, 130 })]
        private static bool addTranslatableFieldToList(java.lang.reflect.Field field, de.cyteren.com.rpc.annotation.RpcValue rpcValue, java.util.List fields, int version)
		{
			// Every candidate is constructed, and its field made accessible, even when the version
			// check then rejects it.
			ValueField valueField = new ValueField(field, rpcValue);
			if (valueField.shouldBeTranslatedInVersion(version))
			{
				fields.add(valueField);
				// The true result lets the caller stop after one match per field when
				// limitToOnePerField is set.
				return true;
			}
			return false;
		}

        [LineNumberTable(new byte[] { 159, 181, 104, 103, 104, 103, 105 })]
        private ValueField(java.lang.reflect.Field field, de.cyteren.com.rpc.annotation.RpcValue rpcValue)
		{
			// initField runs first so the field is stored before its name is read.
			this.initField(field);
			this.initRpcName(rpcValue, field);
			this.initVersionBoundaries(rpcValue);
			this.initRpcType(rpcValue);
		}

        public virtual bool shouldBeTranslatedInVersion(int version)
		{
			// Both bounds are inclusive: with minVersion 2 and maxVersion 4, versions 2, 3 and 4
			// pass and 5 fails.
			return minVersion <= version && version <= maxVersion;
		}

        [LineNumberTable(72)]
        public virtual string getName()
		{
			return field.getName();
		}

        internal static ikvm.@internal.CallerID getCallerId()
		{
			// Created on first use and then reused by the getDeclaredFields, get and set calls in
			// this class.
			if (callerId == null)
			{
				callerId = new LocalCallerID();
			}
			return callerId;
		}

        private sealed class LocalCallerID : ikvm.@internal.CallerID
        {
            internal LocalCallerID()
            {
            }
        }
	}

}

namespace de.cyteren.com.rpc.common
{
    /// <summary>
    /// The TransportToken type parameter is bounded by RpcTransportToken.
    /// </summary>
    [Signature("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;")]
    public class RpcRequest : java.lang.Object
    {

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string rpcMethodName;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.reflect.Method rpcMethod;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/lang/Class<*>;")]
        private java.lang.Class rpcInterface;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private object[] parameters;

        /// <summary>
        /// The only field that is not final; it stays null until setReturnValue is called.
        /// </summary>
        private object returnValue;

        [Signature("()Ljava/lang/Class<*>;")]
        public virtual java.lang.Class getRpcInterface()
        {
            return rpcInterface;
        }

        public virtual java.lang.reflect.Method getRpcMethod()
        {
            return rpcMethod;
        }

        public virtual string getRpcMethodName()
        {
            return rpcMethodName;
        }

        [Throws(new string[] { "java.lang.IllegalArgumentException" }), LineNumberTable(new byte[] { 6, 104, 127, 16, 103, 104, 103, 103 })]
        [Signature("(Ljava/lang/String;Ljava/lang/Class<*>;Ljava/lang/reflect/Method;[Ljava/lang/Object;)V")]
        protected internal RpcRequest(string rpcMethodName, java.lang.Class rpcInterface, java.lang.reflect.Method rpcMethod, object[] @params)
        {
            // Rejects a null or empty method name before any field is assigned; the other
            // arguments are not checked.
            org.apache.commons.lang3.Validate.notEmpty(java.lang.CharSequence.Cast(rpcMethodName), "rpcMethodName=empty", new object[0]);
            this.rpcMethodName = rpcMethodName;
            // The array is stored as passed, so getParameters returns the same array and changes
            // to it by either side are visible to both.
            parameters = @params;
            this.rpcInterface = rpcInterface;
            this.rpcMethod = rpcMethod;
        }

        public virtual object[] getParameters()
        {
            return parameters;
        }

        public virtual object getReturnValue()
        {
            return returnValue;
        }

        public virtual void setReturnValue(object returnValue)
        {
            this.returnValue = returnValue;
        }
    }


}
