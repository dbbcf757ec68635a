/*
 * String constants holding one GUID-formatted identifier per plate operation kind. Because they
 * are const, each value is copied into referencing assemblies when they compile, so those
 * assemblies must be rebuilt after a value changes.
 */
namespace ConModeler.PlateEditor
{
    public static class LibOpPeType
    {
        public const string OffsetID = "A9EEE867-8BA5-4556-B987-8A88C291D3F1";
        public const string RoundingID = "97C5FB68-D690-450A-9A82-99E9269363C4";
        public const string TapperID = "B8819AAB-07BB-4349-A75E-4E9DF6B9588B";
        public const string ChamferID = "DF92348D-1145-4A34-A691-354C46C4A95D";
        public const string ArcID = "FDBD2182-FA15-4DA4-889B-F177474D669A";
        public const string HoleID = "8B7EDCF3-31EA-488C-AD2F-28C519008492";
        public const string NotchID = "A6D69108-BA22-4F41-8AAF-3EE480DFB390";
    }
}
