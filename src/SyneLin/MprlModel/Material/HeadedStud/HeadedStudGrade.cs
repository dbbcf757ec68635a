using CI;

namespace SyneLin.MprlModel.Material.HeadedStud
{
    /// <summary>
    /// Material class represents headed stud materail for connections
    /// </summary>
    public class HeadedStudGrade : SyneLin.MprlModel.Material.MprlMaterialBase, CI.MPRL.MprlModel_v2.Material.Other.IMprlMaterialHeadedStudGrade
    {
        /// <summary>
        /// Initializes an instance of the HeadedStudGrade class.
        /// </summary>
        public HeadedStudGrade()
        {
            // Every headed stud grade carries the HeadedStud material type, so code reading
            // MaterialType sees it without a setter call; changing it here changes how every new
            // grade is classified.
            this.MaterialType = SyneLin.MprlModel.MaterialType.HeadedStud;
            // A new grade applies to all countries until a caller assigns a specific CountryCode;
            // the strength and factor properties stay zero until set.
            this.CountryCode = CountryCode.All;
        }

        /// <summary>
        /// Material characteristic value for tension stress
        /// </summary>
        public double Fub { get; set; }

        /// <summary>
        /// Material characteristic value for yield stress (0.2 % strain)
        /// </summary>
        public double Fyb { get; set; }

        /// <summary>
        /// Material property for fracture/ elongation at failure value.
        /// </summary>
        public double Elongation { get; set; }

        /// <summary>
        /// Partial safety factors for material
        /// </summary>
        public double Ps { get; set; }

        /// <summary>
        /// Partial safety factors for bolt (= partial safety factors for bolt failure)
        /// </summary>
        public double Pbb { get; set; }

        /// <summary>
        /// Partial safety factors for the tension area at stud root
        /// </summary>
        public double Pt { get; set; }
    }
}
