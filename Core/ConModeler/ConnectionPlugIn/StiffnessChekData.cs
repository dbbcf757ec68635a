namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A member's joint stiffness in one load case and internal force component: the force, its
    /// deformation and resistance, the initial and secant stiffness and their classification.
    /// </summary>
    public class StiffnessChekData
    {
        public enum LoadComponent
        {
            N,
            My,
            Mz,
            MX,
            MY = My,
            MZ = Mz
        }

        public string Name { get; set; }

        public LoadComponent ComponentId { get; set; }

        public string Component { get; set; }

        public string LoadCase { get; set; }

        public double Nx { get; set; }

        public double Dx { get; set; }

        public double Kx { get; set; }

        public double Myz { get; set; }

        public double Ryz { get; set; }

        public double Kyz { get; set; }

        public double NMjrd { get; set; }

        public double Sjini { get; set; }

        public double RyzCapacity { get; set; }

        public double TheoreticalLength { get; set; }

        public double KyzLimitRigid { get; set; }

        public double KyzLimitPinned { get; set; }

        public string KyzClassification { get; set; }
    }
}
