namespace CI.Common
{
    /// <summary>
    /// The keys under which the licence and user data stand in DE.Instance.Data.
    /// </summary>
    public enum LDataKeys
    {
        CLicenseSN,
        CUserId,
        ISStudentLicense,
        NALicenseType,
        NAActivationType,
        NALicenseCode,
        IsStudent,
        StudentFlag
    }
}
