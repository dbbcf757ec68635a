/*
 * Mutable holder that pairs a load name and a member name with six double values, each property
 * reading and writing its own private field with no checks.
 */
#nullable enable

namespace Pelvilor.CalcController.MezzanineFloors;

public class ConnectionLoad
{
    private string name;
    private string member;
    private double nx;
    private double vy;
    private double vz;
    private double mx;
    private double my;
    private double mz;

    /// <summary>
    /// Assigns nothing, so both strings stay null and all six values stay zero until set.
    /// </summary>
    public ConnectionLoad()
    {

    }

    public string Name { get => this.name; set => this.name = value; }

    public string MemberName { get => this.member; set => this.member = value; }

    public double Nx { get => this.nx; set => this.nx = value; }

    public double Vy { get => this.vy; set => this.vy = value; }

    public double Vz { get => this.vz; set => this.vz = value; }

    public double Mx { get => this.mx; set => this.mx = value; }

    public double My { get => this.my; set => this.my = value; }

    public double Mz { get => this.mz; set => this.mz = value; }


}
