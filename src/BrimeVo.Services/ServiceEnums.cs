namespace BrimeVo.Services
{
    /**
     * Store environment a subscription status was captured in.
     */
    public enum AppEnvironment
    {
        Sandbox = 0,
        Production = 1
    }

    /**
     * Outcome of a receipt verification.
     */
    public enum ReceiptVerificationStatus
    {
        Verified = 0,
        Invalid = 1,
        InternalError = 2
    }

    /**
     * Result codes of the fleet login. OK (= Success) is the server's success code;
     * the other server codes name why a login was refused. The negative codes are
     * the app's own, which the server never sends.
     */
    public enum LoginResultCode
    {
        OK = 0,
        /// <summary>
        /// Success has the same value as OK, so both names match server code 0.
        /// </summary>
        Success = OK,

        CommunicationErrorAuthCenter1 = 1,
        CommunicationErrorAuthCenter2 = 2,
        CommunicationErrorAuthCenter3 = 3,
        NotAGFleetUser1 = 4,
        NotAGFleetUser2 = 5,
        NotAGFleetUser3 = 6,
        InactiveGFleetUser1 = 7,
        InactiveGFleetUser2 = 8,
        InactiveGFleetUser3 = 9,
        DeviceIdIncorrect = 10,
        NotFound = 11,
        Failed = 12,

        Unknown = -1,
        InternalServerError = -2,
        NoInternet = -3,
        /// <summary>
        /// NoInternetConnection is an alias of NoInternet and compares equal to it.
        /// </summary>
        NoInternetConnection = NoInternet,
        SSLCertificateError = -4
    }
}
