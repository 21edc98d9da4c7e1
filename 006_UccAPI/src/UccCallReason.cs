/*
 * Gives names to numeric call outcome codes that are exchanged through the data contract
 * serializer. The hundreds digit sets the class named by the group comments: 1xx provisional, 2xx
 * success, 3xx redirection, 4xx client error, 5xx server error and 6xx global failure. For
 * example, CallReasonBusyHere is 486 and so falls in the client error class. The numbering has
 * gaps, so the members cannot be walked by adding one.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// The data contract writes each member by its name, not its number. Renaming a member changes
    /// what goes on the wire, while the numbers matter only to code that casts an int to this type.
    /// </summary>
    [DataContract(Name = "UccCallReason")]
    public enum UccCallReason : int
    {
        /// <summary>
        /// Zero lies outside every class range and is also default(UccCallReason), so an unset
        /// field reads as unknown.
        /// </summary>
        [EnumMember]
        CallReasonUnknown = 0,

        // "Provisional (Information)"
        [EnumMember]
        CallReasonTrying = 100,
        /// <summary>
        /// Codes 180 to 183 form a run, and 101 to 179 have no member. An int such as 150 can still
        /// be cast to this type, but it has no EnumMember name for the serializer to write.
        /// </summary>
        [EnumMember]
        CallReasonRinging = 180,
        [EnumMember]
        CallReasonBeingForwarded = 181,
        [EnumMember]
        CallReasonQueued = 182,
        [EnumMember]
        CallReasonProgress = 183,

        // "Success"
        [EnumMember]
        CallReasonOK = 200,

        // "Redirection"
        [EnumMember]
        CallReasonMultipleChoices = 300,
        [EnumMember]
        CallReasonMovedPermanently = 301,
        [EnumMember]
        CallReasonMovedTemporarily = 302,
        [EnumMember]
        CallReasonUseProxy = 305,
        [EnumMember]
        CallReasonAlternativeService = 380,

        // "Client Error"
        [EnumMember]
        CallReasonBadRequest = 400,
        [EnumMember]
        CallReasonUnauthorized = 401,
        [EnumMember]
        CallReasonPaymentRequired = 402,
        [EnumMember]
        CallReasonForbidden = 403,
        [EnumMember]
        CallReasonNotFound = 404,
        [EnumMember]
        CallReasonMethodNotAllowed = 405,
        [EnumMember]
        CallReasonNotAcceptable = 406,
        [EnumMember]
        CallReasonProxyAuthenticationRequired = 407,
        [EnumMember]
        CallReasonRequestTimeout = 408,
        /// <summary>
        /// The client error block skips 409 between 408 and 410, and it also has no 411, 412 or 417
        /// to 419.
        /// </summary>
        [EnumMember]
        CallReasonGone = 410,
        [EnumMember]
        CallReasonRequestEntity = 413,
        [EnumMember]
        CallReasonRequestUriTooLong = 414,
        [EnumMember]
        CallReasonUnsupportedMediaType = 415,
        [EnumMember]
        CallReasonUnsupportedUriScheme = 416,
        [EnumMember]
        CallReasonBadExtension = 420,
        [EnumMember]
        CallReasonExtensionRequired = 421,
        [EnumMember]
        CallReasonSessionTimerTooSmall = 422,
        [EnumMember]
        CallReasonInternalTooBrief = 423,
        [EnumMember]
        CallReasonTemporarilyUnavailable = 480,
        [EnumMember]
        CallReasonTsxDoesNotExist = 481,
        [EnumMember]
        CallReasonLoopDetected = 482,
        [EnumMember]
        CallReasonTooManyHops = 483,
        [EnumMember]
        CallReasonAddressIncomplete = 484,
        [EnumMember]
        CallReasonAmbiguous = 485,
        [EnumMember]
        CallReasonBusyHere = 486,
        [EnumMember]
        CallReasonRequestTerminated = 487,
        [EnumMember]
        CallReasonNotAcceptableHere = 488,
        [EnumMember]
        CallReasonBadEvent = 489,
        [EnumMember]
        CallReasonRequestUpdated = 490,
        [EnumMember]
        CallReasonRequestPending = 491,
        /// <summary>
        /// The run 480 to 491 is unbroken, but 492 is skipped before this member at 493.
        /// </summary>
        [EnumMember]
        CallReasonUndecipherable = 493,

        // "Server Error"
        [EnumMember]
        CallReasonInternalServerError = 500,
        [EnumMember]
        CallReasonNotImplemented = 501,
        [EnumMember]
        CallReasonBadGateway = 502,
        [EnumMember]
        CallReasonServiceUnavailable = 503,
        [EnumMember]
        CallReasonServerTimeout = 504,
        [EnumMember]
        CallReasonVersionNotSupported = 505,
        /// <summary>
        /// 513 and 580 stand apart from the 500 to 505 run, so a test such as value &gt;= 500 and
        /// value &lt; 600 covers the whole server error class where a member list would not.
        /// </summary>
        [EnumMember]
        CallReasonMessageTooLarge = 513,
        [EnumMember]
        CallReasonPreconditionFailure = 580,

        // "Global Failure"
        [EnumMember]
        CallReasonBusyEverywhere = 600,
        /// <summary>
        /// 601 and 602 have no member, and neither does 605 before 606.
        /// </summary>
        [EnumMember]
        CallReasonDecline = 603,
        [EnumMember]
        CallReasonDoesNotExistAnywhere = 604,
        [EnumMember]
        CallReasonNotAcceptableAnywhere = 606,
    };
}
