/*
 * Loads a class by its configured name, checks that it implements or extends the given type, and
 * creates it through its no-argument constructor. Every failure surfaces as
 * UciProxyConfigurationFailedException, with the underlying error attached as the cause where
 * there is one.
 */
using System;


namespace de.cyteren.integration.uci.v22.client.utils
{
	/// <summary>Utilities related to configuration parsing.</summary>
	public sealed class ConfigurationUtils
	{
		private ConfigurationUtils()
		{
		}

		public static object getInterfaceImplementationForClassName(string className, global::java.lang.Class
			 interfaceClass)
		{
			org.apache.commons.lang3.Validate.notNull(interfaceClass, "interfaceClass=null");
			org.apache.commons.lang3.Validate.notEmpty(global::java.lang.CharSequence.Cast(className), "className=empty");
			global::java.lang.Class implementationClass;
			try
			{
				implementationClass = global::java.lang.Class.forName(className);
				// This exception is thrown inside the try but is not a ClassNotFoundException, so
				// it passes out unwrapped.
				if (!interfaceClass.isAssignableFrom(implementationClass))
				{
					throw new UciProxyConfigurationFailedException("The class " + className + " does not an assignable form of "
						 + interfaceClass.getCanonicalName() + ".");
				}
			}
			catch (global::java.lang.ClassNotFoundException e)
			{
				throw new UciProxyConfigurationFailedException("The configured class " + className
					 + " could not be loaded.", e);
			}
			try
			{
				// Any exception raised while creating the instance, such as a missing accessible
				// no-argument constructor, is wrapped.
				return implementationClass.newInstance();
			}
			catch (System.Exception e)
			{
				throw new UciProxyConfigurationFailedException("Could not instantiate the class "
					 + implementationClass + ".", e);
			}
		}
	}
}
