using SyneLin.Connections.Data;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// A weld's check result: its length, throat and material, the governing stress and resistance,
    /// the unity checks and the detailing status.
    /// </summary>
    public interface IWeldCheckResData : IBaseCheckResData
    {
        double Length { get; set; }

        double LengthElem { get; set; }

        double Thickness { get; set; }

        string MaterialName { get; set; }

        /// <summary>The governing stress (or force) in the weld.</summary>
        double Fn { get; set; }

        /// <summary>The design resistance the governing stress is compared with.</summary>
        double Rnd { get; set; }

        double UnityCheckWeld { get; set; }

        double UnityCheckStress { get; set; }

        double UnityCheckBaseMetal { get; set; }

        double PlasticStrain { get; set; }

        WeldTypeCode WeldType2 { get; set; }

        bool IsDetailingStatusOK { get; set; }

        bool IsDetailingStatusForReportOK { get; set; }
    }
}
