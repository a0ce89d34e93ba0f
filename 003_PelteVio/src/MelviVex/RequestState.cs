/*
 * Request result codes with explicit numbers; unmarked members count up from the last set value.
 */
namespace MelviVex
{
    public enum RequestState
    {
        Undefined,
        RequestSuccessButDateError = 1,
        ParameterError = 1000,
        Successful = 1001,
        /// <summary>
        /// Follows Successful, so NoData is 1002.
        /// </summary>
        NoData,
        TokenOverdue = 1007,
        /// <summary>
        /// Counts on from 1007: TokenInvalid is 1008, IllegalRequest 1009 and FormatError 1010.
        /// </summary>
        TokenInvalid,
        IllegalRequest,
        FormatError
    }
}
