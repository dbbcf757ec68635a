namespace StructuralModelTools {
    using global::StructuralModelTools;
    
    
    /// <summary>
    /// Simple geometric representation of Segmets on arbitray beam
    /// </summary>
    internal class SegmentGeometryForArbitraryBeam {
        
        /// <summary>
        /// All indices and positions start at zero until set, and nothing keeps
        /// BeginRelativePosition below EndRelativePosition.
        /// </summary>
        public SegmentGeometryForArbitraryBeam() {
        }
        
        public int IndexSegment {
            get;
            set;
        }
        
        public int IndexArbitrarySpan {
            get;
            set;
        }
        
        public double BeginRelativePosition {
            get;
            set;
        }
        
        public double EndRelativePosition {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Class that keeps data about a created cross-section and at which position it was created.
    /// </summary>
    internal class GeneratedCssOnArbitraryBeam {
        
        /// <summary>
        /// Stores the arguments as given. pos is not range-checked and the begin and end ids are
        /// not compared, so callers must supply consistent values.
        /// </summary>
        public GeneratedCssOnArbitraryBeam(int idBeg, int idEnd, double pos, int idCss) {
            this.IdCssBegin = idBeg;
            this.IdCssEnd = idEnd;
            this.RelPosition = pos;
            this.IdCssGen = idCss;
        }
        
        public int IdCssBegin {
            get;
            set;
        }
        
        public int IdCssEnd {
            get;
            set;
        }
        
        public double RelPosition {
            get;
            set;
        }
        
        public int IdCssGen {
            get;
            set;
        }
    }
}
