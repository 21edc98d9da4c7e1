/*
 * Status codes a license reply reports; Response reads them from JSON by member name, so renaming
 * a member changes the text the server must send.
 */
using System;

namespace LicenseProxyClient.Api.Enum
{
    public enum ResponseCode
    {
        OK,
        LICENSE_EXPIRED,
        VERSION_NOT_LICENSED,
        VERSION_TOO_OLD,
        VERSION_TOO_NEW,
        SERVER_RESPONSE_ERROR,
        SERVER_NOT_REACHABLE,
        MAX_USERS_EXCEEDED,
        FEATURE_NOT_LICENSED,
        FEATURE_NOT_CLOUD_READY,
        PRODUCT_NOT_CLOUD_READY,
        PRODUCT_NOT_LICENSED,
        NO_SUCH_FILE,
        BAD_FEELING
    }
}
