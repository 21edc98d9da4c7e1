/*
 * Thrown for license failures, for example by the XML-RPC call on an unsuccessful HTTP status and
 * around any error while reading the hardware id.
 */
using System;
namespace LicenseProxyClient.Api.Exception
{
    public class LicenseException : System.Exception
    {
        public LicenseException()
        {
        }

        public LicenseException(string msg) : base(msg)
        {
               
        }

        public LicenseException(string msg, System.Exception e) : base(msg, e)
        {

        }
    }
}
