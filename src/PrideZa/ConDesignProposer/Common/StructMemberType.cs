namespace PrideZa.ConDesignProposer.Common
{
    public enum StructMemberType
    {
        // Long and slender member forming a part of the truss or frame. It is resisting bending, axial force or their combination.
        Beam = 0,


        // Also column can be called pile, poles, post etc. It is a long vertical member resisting mainly compression.
        Column = 1,

    }
}
