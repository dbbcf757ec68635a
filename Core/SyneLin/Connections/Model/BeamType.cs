namespace SyneLin.Connections.Model
{
  /// <summary>
  /// What a connected member is, as flags: a structural member, a stub, a solid block, a member joined by a
  /// hinge, a cable or a diagonal, rigid links, a bolt assembly, a shear iron, one not defined yet, none,
  /// the member that owns the connection, a joint member, a local stub or a fictitious (stiffening) member.
  /// </summary>
  [System.Flags]
  public enum BeamType
  {
    Structural = 0,
    Stub = 1,
    Solid = 2,
    Hinged = 4,
    Cable = 8,
    Diagonal = 16,
    RigidLinks = 32,
    Bolt_assembly = 64,
    ShearIron = 128,
    ToBeDefined = 256,
    Null = 512,
    OwnerBeam = 1024,
    Joint = 2048,
    LocalStub = 4096,
    Fictitious = 8192,
    Master = 16384,
    RElCleat = 32768,
    RElSolidMember = 65536,
    ConnectedBeam = Structural,
    Beam = Structural,
    AdditionalBeam = 131072,
  }
}
