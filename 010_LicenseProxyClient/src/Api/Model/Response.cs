/*
 * Decrypted license reply built by Json.NET; each attribute fixes the JSON key, and every field
 * but the code must be present but may be null.
 */
using LicenseProxyClient.Api.Enum;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace LicenseProxyClient.Api.Model
{
    public class Response
    {

        /// <summary>
        /// A missing or null code makes deserialization throw; the converter reads member names
        /// such as LICENSE_EXPIRED.
        /// </summary>
        [JsonProperty("code", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ResponseCode Code { get; private set; }

        [JsonProperty("validUntil", Required = Required.AllowNull)]
        public DateTime? ValidUntil { get; private set; }

        [JsonProperty("licensedVersion", Required = Required.AllowNull)]
        public string LicensedVersion { get; private set; }

        [JsonProperty("cyterenVersion", Required = Required.AllowNull)]
        public string CyterenVersion { get; private set; }

        [JsonProperty("requestedUsers", Required = Required.AllowNull)]
        public int? RequestedUsers { get; private set; }

        [JsonProperty("licensedUsers", Required = Required.AllowNull)]
        public int? LicensedUsers { get; private set; }

    }
}
