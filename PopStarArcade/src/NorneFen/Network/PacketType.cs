/*
 * Numeric codes for server packet types. Most requests are paired with a result code one above
 * them, e.g. RequestMails 71 and RequestMailsResult 72, and feature groups start at separate tens.
 */
namespace NorneFen.Network
{
    #region Server Packet Definitions

    public enum PacketType
    {
        RequestSelfData = 1,
        RequestSelfDataResult = 2,

        RequestUserData = 3,
        RequestUserDataResult = 4,

        RequestFriendData = 11,
        RequestFriendDataResult = 12,

        UploadSelfData = 21,
        UploadSelfDataResult = 22,

        DeleteSelfData = 31,
        DeleteSelfDataResult = 32,

        UploadFile = 41,
        UploadFileResult = 42,
        DeleteFile = 43,
        DeleteFileResult = 44,

        UploadEvaluation = 51,
        UploadEvaluationResult = 52,
        Evaluate = 53,
        EvaluateResult = 54,

        RequestEvaluationData = 61,
        RequestEvaluationDataResult = 62,
        RequestEvaluationDatas = 63,
        RequestEvaluationDatasResult = 64,

        RequestMails = 71,
        RequestMailsResult = 72,
        UploadMail = 73,
        UploadMailResult = 74,
        SendMail = 75,
        SendMailResult = 76,
        DeleteMail = 77,
        DeleteMailResult = 78,

        RequestMailCount = 83,
        RequestMailCountResult = 84,

        /// <summary>
        /// SessionInfo has no paired result code.
        /// </summary>
        SessionInfo = 89,

        UploadLogCount = 501,
        UploadLogCountResult = 502,

        /// <summary>
        /// Error is not paired with a request.
        /// </summary>
        Error = 999,

        /// <summary>
        /// Max is above every other value here, including Error at 999.
        /// </summary>
        Max = 1000,
    }

    #endregion
}
