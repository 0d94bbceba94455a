namespace Shared.AccessControl.Devices.DeviceModels {
    public static class Constants {
        // Constant: INVALID_HANDLE
        public const int NBioAPI_INVALID_HANDLE = 0;       // Invalid handle

        // Constant: SECURITY_LEVEL
        public const int NBioAPI_FIR_SECURITY_LEVEL_LOWEST = 1;       // Unconditionally accept
        /// <summary>
        /// Levels from 1 to 9 rise in matching strictness. The identify calls here pass 5, the
        /// normal level.
        /// </summary>
        public const int NBioAPI_FIR_SECURITY_LEVEL_LOWER = 2;
        public const int NBioAPI_FIR_SECURITY_LEVEL_LOW = 3;
        public const int NBioAPI_FIR_SECURITY_LEVEL_BELOW_NORMAL = 4;
        public const int NBioAPI_FIR_SECURITY_LEVEL_NORMAL = 5;
        public const int NBioAPI_FIR_SECURITY_LEVEL_ABOVE_NORMAL = 6;
        public const int NBioAPI_FIR_SECURITY_LEVEL_HIGH = 7;
        public const int NBioAPI_FIR_SECURITY_LEVEL_HIGHER = 8;
        public const int NBioAPI_FIR_SECURITY_LEVEL_HIGHEST = 9;       // Unconditionally reject

        // Constant: ERROR_BASE
        public const int NBioAPIERROR_BASE_GENERAL = 0x0000;  // General Error Base
        public const int NBioAPIERROR_BASE_DEVICE = 0x0100;  // Device Error Base
        public const int NBioAPIERROR_BASE_UI = 0x0200;  // UI Error Base
        public const int NBioAPIERROR_BASE_NSEARCH = 0x0300;  // N-Search Error Base

        // Constant: NBioAPI Error ID
        public const int NBioAPIERROR_NONE = 0;   // No error
        public const int NBioAPIERROR_INVALID_HANDLE = 1;   // Invalid Handle
        public const int NBioAPIERROR_INVALID_POINTER = 2;   // Invalid pointer
        public const int NBioAPIERROR_INVALID_TYPE = 3;   // Invalid type
        public const int NBioAPIERROR_FUNCTION_FAIL = 4;   // General function-fail error
        public const int NBioAPIERROR_STRUCTTYPE_NOT_MATCHED = 5;   // Two structure’s type are not matched
        public const int NBioAPIERROR_ALREADY_PROCESSED = 6;   // This function already called
        public const int NBioAPIERROR_EXTRACTION_OPEN_FAIL = 7;   // Extraction's module don't opened
        public const int NBioAPIERROR_VERIFICATION_OPEN_FAIL = 8;   // Verification's moudle don't opened
        public const int NBioAPIERROR_DATA_PROCESS_FAIL = 9;   // Internel-data process function fail
        public const int NBioAPIERROR_MUST_BE_PROCESSED_DATA = 10;  // Must be done “Extraction_Finish”
        public const int NBioAPIERROR_INTERNAL_CHECKSUM_FAIL = 11;  // Internel Data checksum fail
        public const int NBioAPIERROR_ENCRYPTED_DATA_ERROR = 12;  // encrypted fingerprint data fail
        /// <summary>
        /// The 100-105 codes report initialisation settings that were rejected, one code per
        /// setting.
        /// </summary>
        public const int NBioAPIERROR_INIT_MAXFINGER = 100;
        public const int NBioAPIERROR_INIT_SAMPLESPERFINGER = 101;
        public const int NBioAPIERROR_INIT_ENROLLQUALITY = 102;
        public const int NBioAPIERROR_INIT_VERIFYQUALITY = 103;
        public const int NBioAPIERROR_INIT_IDENTIFYQUALITY = 104;
        public const int NBioAPIERROR_INIT_SECURITYLEVEL = 105;
        /// <summary>
        /// Mode keys for switching on acronym conversion and hex-to-decimal conversion of
        /// identifiers.
        /// </summary>
        public const string ACRONYM_MODE = "ACRMODE";
        public const string HEXDEC_MODE = "HEXDECMODE";

        /// <summary>
        /// Markers in the first track character that select the reader port. Any other character
        /// gives no port. These are static fields rather than const, so they can be reassigned at
        /// run time.
        /// </summary>
        public static char TTL = ' ';
        public static char TTL_0 = '*';
        public static char TTL_1 = '#';
    }
}
