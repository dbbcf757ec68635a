/*
 * Holds the snow load inputs for a roof, with defaults set by property initializers. It also holds
 * the result sets a calculation writes back: one main result and two accidental ones, with the
 * IsSnowLoadAcc1 and IsSnowLoadAcc2 flags alongside. DataContractSerializer does not run
 * constructors or property initializers when it reads. A member absent from the stored data
 * therefore takes its type default, not the initializer value shown here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Snow
{
    /// <summary>
    /// The class has a DataContract, but none of its properties is marked DataMember. The
    /// serializer therefore writes none of its values, and entries read back hold zeros.
    /// </summary>
    [DataContract]
    public class PurlinSnowResult
    {
        public int Index { get; set; }
        public  double Distance { get; set; }
        public double Space { get; set; }
        public double si_1 { get; set; }
        public double si_2 { get; set; }
        public double Position { get; set; } 
    }

    [DataContract] 
    public class SnowLoadResults 
    {
        [DataMember] public double Drifts_μ1 { get; set; }
        [DataMember] public double Drifts_μ2 { get; set; }
        [DataMember] public double Drifts_Lc { get; set; }
        [DataMember] public double Drifts_s1 { get; set; }
        [DataMember] public double Drifts_s2 { get; set; }
        /// <summary>
        /// A new instance starts with an empty list. After deserialization the property holds the
        /// stored list, or null if that member was absent.
        /// </summary>
        [DataMember] public List<PurlinSnowResult> PurlinsSnowResult { get; set; } = new List<PurlinSnowResult>();
    }
    


    [DataContract]
    public class SnowLoad
    {
        [DataMember]
        public CountryCode CountryCode { get; set; }
        [DataMember]
        public bool ExDriftsData { get; set; }

        [DataMember]
        public int Region { get; set; } = 2;

        /// <summary>
        /// Rounding to zero decimals makes this default 1217.
        /// </summary>
        [DataMember]
        public double Sk { get; set; } = System.Math.Round(1217.0792079207922, 0);
        [DataMember]
        public double Ce { get; set; } = 1;
        [DataMember]
        public double Cesl { get; set; } = 2.2;
        [DataMember]
        public double Ct { get; set; } = 1;
        [DataMember]
        public double mi_i { get; set; } = 0.8;
        [DataMember]
        public double HeightOfStructure { get; set; } = 5;

        [DataMember]
        public SnowTypeLoading SnowTypeLoading { get; set; }
        [DataMember]
        public double Width_b1 { get; set; } = 20;

        [DataMember]
        public double Width_b2 { get; set; } = 20;

        [DataMember]
        public double HeightComb_h1 { get; set; } = 5;
        [DataMember]
        public double HeightComb_h2 { get; set; } = 7;
        [DataMember]
        public DiftsSituation DiftsSituation { get; set; }
        [DataMember]
        public RoofTypes SelectedRoofType { get; set; }
        [DataMember]
        public double FirstPurlinDistance { get; set; }
        /// <summary>
        /// This and the two accidental result properties have no initializer, so they are null
        /// until assigned.
        /// </summary>
        [DataMember]
        public SnowLoadResults SnowLoadResults { get; set; }
        [DataMember]
        public SnowLoadResults SnowLoadResultsAcc_1 { get; set; }
        [DataMember]
        public SnowLoadResults SnowLoadResultsAcc_2 { get; set; }
        [DataMember]
        public bool IsSnowLoadAcc1 { get; set; }
        [DataMember]
        public bool IsSnowLoadAcc2 { get; set; }

        [DataMember]
        public double PositionOfRidge_1 { get; set; } = 10;
        [DataMember]
        public double PositionOfRidge_2 { get; set; } = 10;
        [DataMember]
        public double WidthOfStructure_b1_s { get; set; } = 10;

        [DataMember]
        public double Altitude { get; set; } = 400;
        [DataMember]
        public AtticTypes AtticType { get; set; }
        [DataMember]
        public double HeightOfAttic { get; set; } = 1;
        [DataMember]
        public AtticShapeTypes AtticShapeType { get; set; }
        /// <summary>
        /// 0.17453292519943295 radians is 10 degrees, or pi / 18.
        /// </summary>
        [DataMember]
        public double RoofAngle { get; set; } = 0.17453292519943295; // In radians
        [DataMember]
        public bool IsCanopyAcc2 { get; set; }
        [DataMember]
        public int RegionAcc { get; set; } = 2;
        /// <summary>
        /// Starts empty on construction, with the same serializer caveat as the other initialized
        /// members.
        /// </summary>
        [DataMember]
        public List<double> Spacings { get; set; } = new List<double>();
        [DataMember]
        public int SelectedIndex { get; set; }

        // Snow protection - Barrier
        [DataMember]
        public double PositionOfBarrier { get; set; } = 5;
        [DataMember]
        public int SelectedMultispanRoofs { get; set; }
        [DataMember]
        public bool IsSnowSlats { get; set; }
    }
}
