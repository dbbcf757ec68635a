using System.Runtime.Serialization;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Result of one connection of the universal module: which input sections of the connection
    /// are shown, the strengths it is designed for, the sizes chosen, and the plates and images
    /// that the trimmer view and report show.
    /// </summary>
    [DataContract]
    public class SimpleConnectionResult
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public bool LoadCommonUI { get; set; }
        [DataMember] public bool ConnectionTypeCommonUI { get; set; }
        [DataMember] public bool PrimaryMemberCommonUI { get; set; }
        [DataMember] public bool NearestColumnVisibleCommonUI { get; set; }
        [DataMember] public bool ConnectedMembersCommonUI { get; set; }
        [DataMember] public bool ConnectionLineUI { get; set; }
        [DataMember] public bool GeometryCommonUI { get; set; }
        [DataMember] public bool DetailingCommonUI { get; set; }
        [DataMember] public bool AdditionalCommonUI { get; set; }
        [DataMember] public bool DoubleProfileCommonUI { get; set; }
        [DataMember] public ConnectionUMType ConnectionCommonUI { get; set; }
        [DataMember] public MasterConnectionUMType MasterConnectionCommonUI { get; set; }
        [DataMember] public double RCStrengthCommonUI { get; set; }
        [DataMember] public double NStrengthCommonUI { get; set; }
        [DataMember] public double VzStrengthCommonUI { get; set; }
        [DataMember] public double VyStrengthCommonUI { get; set; }
        [DataMember] public int NearestColumnCommonUI { get; set; }
        [DataMember] public int RCDesignCommonUI { get; set; }
        [DataMember] public int RCLaubigDesignCommonUI { get; set; }
        [DataMember] public int SteelReinforcementCommonUI { get; set; }
        [DataMember] public int ConnectionReinforcementCommonUI { get; set; }
        [DataMember] public ConnectionUMType ConnectionUMType { get; set; }
        [DataMember] public MasterConnectionUMType MasterConnectionUMType { get; set; }
        [DataMember] public bool Single01 { get; set; }
        [DataMember] public bool Single02 { get; set; }
        [DataMember] public bool Single03 { get; set; }
        [DataMember] public bool Single04 { get; set; }
        [DataMember] public int ThicknessOfPlate01 { get; set; }
        [DataMember] public int ThicknessOfPlate02 { get; set; }
        [DataMember] public int ThicknessOfPlate03 { get; set; }
        [DataMember] public int ThicknessOfPlate04 { get; set; }
        [DataMember] public bool DisplayedImage01Error { get; set; }
        [DataMember] public bool DisplayedImage02Error { get; set; }
        [DataMember] public bool DisplayedImage03Error { get; set; }
        [DataMember] public bool DisplayedImage04Error { get; set; }
        [DataMember] public int ConnectionTextWarning { get; set; }
        [DataMember] public bool UseTCAngle { get; set; }
        [DataMember] public bool UseTCAngleReverse { get; set; }
        [DataMember] public bool DoubleProfile { get; set; }
        [DataMember] public double HeightOfProfile { get; set; }
    }
}
