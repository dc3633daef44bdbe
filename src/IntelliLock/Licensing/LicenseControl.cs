/*
 * Defines two enums: where a license is kept and the result of a license check.
 */
namespace IntelliLock.Licensing
{
    enum LicenseLocation
    {
        Inbuilt = 0,
        ExternalAssembly = 1,
        HDD = 2
    }
    enum LicenseStatus
    {
        /// <summary>
        /// Zero is the default, so an unset field of this type reads as NotChecked.
        /// </summary>
        NotChecked = 0,

        Licensed = 1,
        EvaluationMode = 2,
        EvaluationExpired = 3,
        LicenseFileNotFound = 4,
        HardwareNotMatched = 5,
        InvalidSignature = 6,
        ServerValidationFailed = 7,

        Deactivated = 8,
        Reactivated = 9,

        FloatingLicenseUserExceeded = 10,
        FloatingLicenseServerError = 11
    }
}
