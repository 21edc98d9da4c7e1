using System;
using System.Runtime.CompilerServices;

namespace de.cyteren.com.rpc.common
{
	
	/// <summary>
	/// Static helpers only; the private constructor prevents instances.
	/// </summary>
	public class ReflectionUtils : java.lang.Object
	{
		/// <summary>
		/// This method tries to find an annotation in the method first if the
		/// method is not null and if the annotation is not found in the method
		/// it tries to find the annotation in the interface.
		/// </summary>
		/// <param name="annotationClass">
		///            the type of the annotation.
		/// </param>
		/// <param name="rpcInterface">
		///            the rpc interface.
		/// </param>
		/// <param name="rpcProcedure">
		///            the rpc procedure.
		/// 
		/// @param
		/// 			<AnnotationType>
		///            the generic type of the annotation. </param>
		/// <returns> the annotation or <code>null</code> if the annotation is not
		///         found anywhere. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.lang.annotation.Annotation findRpcAnnotation(global::java.lang.Class annotationClass, global::java.lang.Class rpcInterface, global::java.lang.reflect.Method rpcProcedure)
		{
			// The method annotation takes precedence; the interface is consulted only when the
			// method is null or lacks the annotation, so a method can override an interface-wide
			// setting.
			global::java.lang.annotation.Annotation annotation = findRpcAnnotationFromMethod(annotationClass, rpcProcedure);
			if (annotation != null)
			{
				return annotation;
			}
			// With both method and interface null or unannotated, the result is null.
			return findRpcAnnotationFromInterface(annotationClass, rpcInterface);
		}

		/// <summary>
		/// This method tries to find an annotation in the method.
		/// </summary>
		/// <param name="annotationClass">
		///            the type of the annotation.
		/// </param>
		/// <param name="rpcMethod">
		///            the rpc procedure method.
		/// 
		/// @param
		/// 			<AnnotationType>
		///            the generic type of the annotation. </param>
		/// <returns> the annotation or <code>null</code> if the method is
		///         <code>null</code> or the annotation is not present on it. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.lang.annotation.Annotation findRpcAnnotationFromMethod(global::java.lang.Class annotationClass, global::java.lang.reflect.Method rpcMethod)
		{
			// A null method is treated as having no annotation, which lets findRpcAnnotation pass
			// a missing method and still fall back to the interface.
			if (rpcMethod == null)
			{
				return null;
			}
			else if (!rpcMethod.isAnnotationPresent(annotationClass))
			{
				return null;
			}
			return rpcMethod.getAnnotation(annotationClass);
		}

		/// <summary>
		/// This method tries to find an annotation anywhere in the interface.
		/// </summary>
		/// <param name="annotationClass">
		///            the type of the annotation.
		/// </param>
		/// <param name="rpcInterface">
		///            the rpc interface of the instance where the method has been
		///            called upon. this interface is in the context, where the
		///            method has been declared. it isn't really important on which
		///            instance (of a rpc server class) the method had been called.
		/// 
		/// @param
		/// 			<AnnotationType>
		///            the generic type of the annotation. </param>
		/// <returns> the annotation or <code>null</code> if the annotation is not
		///         found anywhere. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.lang.annotation.Annotation findRpcAnnotationFromInterface(global::java.lang.Class annotationClass, global::java.lang.Class rpcInterface)
		{
			// A null interface yields null instead of throwing, so a lookup with neither source
			// just returns null.
			if (rpcInterface == null)
			{
				return null;
			}
			else if (!rpcInterface.isAnnotationPresent(annotationClass))
			{
				return null;
			}
			return rpcInterface.getAnnotation(annotationClass);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::java.lang.Class determineAuthTokenTypeOfClass(global::java.lang.Class clazz)
		{
			// A missing annotation yields null rather than an exception, which callers read as no
			// auth token required at this level; clazz must not be null.
			global::de.cyteren.com.rpc.annotation.RpcAuthRequired rpcAuthRequired = (global::de.cyteren.com.rpc.annotation.RpcAuthRequired) clazz.getAnnotation(ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.annotation.RpcAuthRequired>.Value);
			if (rpcAuthRequired != null)
			{
				return rpcAuthRequired.value();
			}
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ReflectionUtils()
		{
		}
        /// <summary>
        /// Returns the class of the given type. if the type is not a class the
        /// raw type is determined, which is a class if the given type is a
        /// parameterized type.
        /// </summary>
        /// <param name="type">
        ///            the type to inspect.
        /// </param>
        /// <returns> the class of the type. if the type is not a class the raw
        ///         type is determined, which is a class if the given type is a
        ///         parameterized type. </returns>
        /// <exception cref="IllegalArgumentException">
        ///             if no class can be determined from the given type.
        ///             that's the case if the type is not a class and if it is
        ///             not a parameterized type with a class as raw type. </exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::java.lang.Class getClassOfType(global::java.lang.reflect.Type type)
        {
            // A plain class is returned as is; type variables, wildcards and generic array types
            // fall through to the exception.
            if (type is global::java.lang.Class)
            {
                return (global::java.lang.Class)type;
            }
            if (type is global::java.lang.reflect.ParameterizedType)
            {
                // For a parameterized type such as List of String, the raw type List is returned
                // and the type arguments are dropped.
                global::java.lang.reflect.Type rawType = ((global::java.lang.reflect.ParameterizedType)type).getRawType();
                if (rawType is global::java.lang.Class)
                {
                    return (global::java.lang.Class)rawType;
                }
            }
            // The message speaks of a raw type even when the given type was not parameterized at
            // all; a null type also reaches here because the instance checks fail on null.
            string message = "The raw type of given parameterized type " + type + " is not a class.";
            throw new global::java.lang.IllegalArgumentException(message);
        }

        /// <summary>
        /// Check whether the given actual class is compatible to the given expected
        /// class. it takes into account if the expected class is a primitive or its
        /// corresponding decorator type.
        /// </summary>
        /// <param name="expected">
        ///            the expected class.
        /// </param>
        /// <param name="actual">
        ///            the actual class.
        /// </param>
        /// <returns> <code>true</code> if both classes are compatible.
        ///         <code>false</code> otherwise. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isActualClassCompatibleToExpectedClass(global::java.lang.Class expected, global::java.lang.Class actual)
		{
			// A void expected type accepts any actual class, so callers that ignore the result
			// never fail on a mismatch; this check must stay first or void would be tested against
			// the wrapper pairs below.
			if (global::java.lang.Object.instancehelper_equals(expected, java.lang.Void.TYPE))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, actual))
			{
				return true;
			}
			else if (expected.isAssignableFrom(actual))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, java.lang.Integer.TYPE) && global::java.lang.Object.instancehelper_equals(actual, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, java.lang.Boolean.TYPE) && global::java.lang.Object.instancehelper_equals(actual, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, java.lang.Float.TYPE) && global::java.lang.Object.instancehelper_equals(actual, ikvm.@internal.ClassLiteral<global::java.lang.Float>.Value))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, java.lang.Double.TYPE) && global::java.lang.Object.instancehelper_equals(actual, ikvm.@internal.ClassLiteral<global::java.lang.Double>.Value))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, java.lang.Long.TYPE) && global::java.lang.Object.instancehelper_equals(actual, ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, java.lang.Byte.TYPE) && global::java.lang.Object.instancehelper_equals(actual, ikvm.@internal.ClassLiteral<global::java.lang.Byte>.Value))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, java.lang.Short.TYPE) && global::java.lang.Object.instancehelper_equals(actual, ikvm.@internal.ClassLiteral<global::java.lang.Short>.Value))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, java.lang.Character.TYPE) && global::java.lang.Object.instancehelper_equals(actual, ikvm.@internal.ClassLiteral<global::java.lang.Character>.Value))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value) && global::java.lang.Object.instancehelper_equals(actual, java.lang.Integer.TYPE))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value) && global::java.lang.Object.instancehelper_equals(actual, java.lang.Boolean.TYPE))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, ikvm.@internal.ClassLiteral<global::java.lang.Float>.Value) && global::java.lang.Object.instancehelper_equals(actual, java.lang.Float.TYPE))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, ikvm.@internal.ClassLiteral<global::java.lang.Double>.Value) && global::java.lang.Object.instancehelper_equals(actual, java.lang.Double.TYPE))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value) && global::java.lang.Object.instancehelper_equals(actual, java.lang.Long.TYPE))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, ikvm.@internal.ClassLiteral<global::java.lang.Byte>.Value) && global::java.lang.Object.instancehelper_equals(actual, java.lang.Byte.TYPE))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, ikvm.@internal.ClassLiteral<global::java.lang.Short>.Value) && global::java.lang.Object.instancehelper_equals(actual, java.lang.Short.TYPE))
			{
				return true;
			}
			else if (global::java.lang.Object.instancehelper_equals(expected, ikvm.@internal.ClassLiteral<global::java.lang.Character>.Value) && global::java.lang.Object.instancehelper_equals(actual, java.lang.Character.TYPE))
			{
				return true;
			}
			// Nothing matched, including the case where actual is null and expected is not void.
			return false;
		}

		/// <summary>
		/// Determines the auth token type of the rpc instance or if it cannot be
		/// determined of the declaring rpc interface.
		/// </summary>
		/// <param name="rpcInstance">
		///            the rpc instance.
		/// </param>
		/// <param name="rpcInterface">
		///            the declaring rpc interface.
		/// </param>
		/// <returns> the auth token class. <code>null</code> if not declared. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.lang.Class determineAuthTokenTypeOfRpcInstanceOrInterface(object rpcInstance, global::java.lang.Class rpcInterface)
		{
			// The instance's concrete class is asked first, so an annotation on the implementing
			// class overrides the one on the interface; rpcInstance must not be null or getClass
			// fails.
			global::java.lang.Class authTokenType = determineAuthTokenTypeOfClass(global::java.lang.Object.instancehelper_getClass(rpcInstance));
			if (authTokenType == null)
			{
				// Only annotations declared on the class itself or inherited through it are seen;
				// when neither the class nor the interface carries RpcAuthRequired the result
				// stays null.
				authTokenType = determineAuthTokenTypeOfClass(rpcInterface);
			}
			return authTokenType;
		}

		/// <summary>
		/// Determines the auth token type of the method return <code>null</code> if
		/// the method does not have an {@link RpcAuthRequired} annotation.
		/// </summary>
		/// <param name="rpcMethod">
		///            the rpc method to investigate.
		/// </param>
		/// <returns> the auth token type determined by the rpc auth required
		///         annotation or <code>null</code> if none specified. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.lang.Class determineAuthTokenTypeOfMethod(global::java.lang.reflect.Method rpcMethod)
		{
			// Unlike the annotation finders above, a null rpcMethod is not guarded here and fails
			// on the getAnnotation call.
			global::de.cyteren.com.rpc.annotation.RpcAuthRequired rpcAuthRequired = (global::de.cyteren.com.rpc.annotation.RpcAuthRequired) rpcMethod.getAnnotation(ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.annotation.RpcAuthRequired>.Value);
			if (rpcAuthRequired != null)
			{
				return rpcAuthRequired.value();
			}
			return null;
		}
	}
}
