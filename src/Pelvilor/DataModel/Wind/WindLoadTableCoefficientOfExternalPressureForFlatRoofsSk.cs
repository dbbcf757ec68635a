namespace Pelvilor.DataModel.Wind
{
    public class WindLoadTableCoefficientOfExternalPressureForFlatRoofsSk : WindLoadTableCoefficientOfExternalPressureForFlatRoofsBase
    {
        public WindLoadTableCoefficientOfExternalPressureForFlatRoofsSk()
        {
            // Each region here holds a single point at key 1.0, and WLTColumn returns a one-point
            // value for any head, so these coefficients are constants; e.g. F gives -1.9 for Cpe10
            // and -2.5 for Cpe1 whatever head is passed.
            SharpEdges = new WLTTypeRoof();

            WLTRegion rfSk = new WLTRegion();
            rfSk.Cpe10.AddValues(new[] { new[] { 1.0, -1.9 } });
            rfSk.Cpe1.AddValues(new[] { new[] { 1.0, -2.5 } });
            // Regions is a Dictionary, so adding the same TypeRegion twice to one roof type throws
            // ArgumentException.
            SharpEdges.Regions.Add(TypeRegion.F, rfSk);

            WLTRegion rgSk = new WLTRegion();
            rgSk.Cpe10.AddValues(new[] { new[] { 1.0, -1.3 } });
            rgSk.Cpe1.AddValues(new[] { new[] { 1.0, -2.0 } });
            SharpEdges.Regions.Add(TypeRegion.G, rgSk);

            WLTRegion rhSk = new WLTRegion();
            rhSk.Cpe10.AddValues(new[] { new[] { 1.0, -0.7 } });
            rhSk.Cpe1.AddValues(new[] { new[] { 1.0, -1.2 } });
            SharpEdges.Regions.Add(TypeRegion.H, rhSk);

            WLTRegion riSk = new WLTRegion();
            riSk.Cpe10.AddValues(new[] { new[] { 1.0, 0.2 } });
            riSk.Cpe1.AddValues(new[] { new[] { 1.0, 0.2 } });
            SharpEdges.Regions.Add(TypeRegion.I, riSk);

            WLTRegion rIminusSk = new WLTRegion();
            rIminusSk.Cpe10.AddValues(new[] { new[] { 1.0, -0.2 } });
            rIminusSk.Cpe1.AddValues(new[] { new[] { 1.0, -0.2 } });
            SharpEdges.Regions.Add(TypeRegion.Iminus, rIminusSk);

            // Keys 0.025, 0.05 and 0.1; e.g. F Cpe10 at 0.075 interpolates between -1.6 and -1.3
            // to -1.45, and at 0.01 it clamps to -1.7.
            WithAtics = new WLTTypeRoof();
            //region F
            WLTRegion raGraniRufFSk = new WLTRegion();
            raGraniRufFSk.Cpe10.AddValues(new[] { (new[] { 0.025, -1.7 }), (new[] { 0.05, -1.6 }), (new[] { 0.1, -1.3 }) });
            raGraniRufFSk.Cpe1.AddValues(new[] { (new[] { 0.025, -2.2 }), (new[] { 0.05, -2.0 }), (new[] { 0.1, -1.8 }) });
            WithAtics.Regions.Add(TypeRegion.F, raGraniRufFSk);

            WLTRegion raGraniRufGSk = new WLTRegion();
            raGraniRufGSk.Cpe10.AddValues(new[] { (new[] { 0.025, -1.2 }), (new[] { 0.05, -1.1 }), (new[] { 0.1, -.9 }) });
            raGraniRufGSk.Cpe1.AddValues(new[] { (new[] { 0.025, -1.8 }), (new[] { 0.05, -1.6 }), (new[] { 0.1, -1.4 }) });
            WithAtics.Regions.Add(TypeRegion.G, raGraniRufGSk);

            WLTRegion raGraniRufHSk = new WLTRegion();
            // H keeps -0.7 and -1.2 at all three keys, so it is constant and equal to the
            // sharp-edge H values.
            raGraniRufHSk.Cpe10.AddValues(new[] { (new[] { 0.025, -0.7 }), (new[] { 0.05, -0.7 }), (new[] { 0.1, -0.7 }) });
            raGraniRufHSk.Cpe1.AddValues(new[] { (new[] { 0.025, -1.2 }), (new[] { 0.05, -1.2 }), (new[] { 0.1, -1.2 }) });
            WithAtics.Regions.Add(TypeRegion.H, raGraniRufHSk);

            WLTRegion raGraniRufISk = new WLTRegion();
            raGraniRufISk.Cpe10.AddValues(new[] { (new[] { 0.025, 0.2 }), (new[] { 0.05, 0.2 }), (new[] { 0.1, 0.2 }) });
            raGraniRufISk.Cpe1.AddValues(new[] { (new[] { 0.025, 0.2 }), (new[] { 0.05, 0.2 }), (new[] { 0.1, 0.2 }) });
            WithAtics.Regions.Add(TypeRegion.I, raGraniRufISk);

            WLTRegion raGraniRufIminusSk = new WLTRegion();
            raGraniRufIminusSk.Cpe10.AddValues(new[] { (new[] { 0.025, -0.2 }), (new[] { 0.05, -0.2 }), (new[] { 0.1, -0.2 }) });
            raGraniRufIminusSk.Cpe1.AddValues(new[] { (new[] { 0.025, -0.2 }), (new[] { 0.05, -0.2 }), (new[] { 0.1, -0.2 }) });
            WithAtics.Regions.Add(TypeRegion.Iminus, raGraniRufIminusSk);

            // Keys 0.05, 0.1 and 0.2; e.g. F Cpe1 at 0.15 gives -1.2 + 0.05 * (0.4 / 0.1) = -1.0,
            // and above 0.2 it stays at -0.8.
            CurvedEdges = new WLTTypeRoof();

            WLTRegion rbFzaObleSk = new WLTRegion();
            rbFzaObleSk.Cpe10.AddValues(new[] { (new[] { 0.05, -1.0 }), (new[] { 0.1, -0.7 }), (new[] { 0.2, -0.5 }) });
            rbFzaObleSk.Cpe1.AddValues(new[] { (new[] { 0.05, -1.5 }), (new[] { 0.1, -1.2 }), (new[] { 0.2, -0.8 }) });
            CurvedEdges.Regions.Add(TypeRegion.F, rbFzaObleSk);

            WLTRegion rbGzaObleSk = new WLTRegion();
            rbGzaObleSk.Cpe10.AddValues(new[] { (new[] { 0.05, -1.2 }), (new[] { 0.1, -0.8 }), (new[] { 0.2, -0.5 }) });
            rbGzaObleSk.Cpe1.AddValues(new[] { (new[] { 0.05, -1.8 }), (new[] { 0.1, -1.4 }), (new[] { 0.2, -0.8 }) });
            CurvedEdges.Regions.Add(TypeRegion.G, rbGzaObleSk);

            WLTRegion rbHzaObleSk = new WLTRegion();
            // H uses the same values for Cpe10 and Cpe1, so the Cpe1 flag makes no difference for
            // this region.
            rbHzaObleSk.Cpe10.AddValues(new[] { (new[] { 0.05, -0.4 }), (new[] { 0.1, -0.3 }), (new[] { 0.2, -0.3 }) });
            rbHzaObleSk.Cpe1.AddValues(new[] { (new[] { 0.05, -0.4 }), (new[] { 0.1, -0.3 }), (new[] { 0.2, -0.3 }) });
            CurvedEdges.Regions.Add(TypeRegion.H, rbHzaObleSk);

            WLTRegion rbIzaObleSk = new WLTRegion();
            rbIzaObleSk.Cpe10.AddValues(new[] { (new[] { 0.05, 0.2 }), (new[] { 0.1, 0.2 }), (new[] { 0.2, 0.2 }) });
            rbIzaObleSk.Cpe1.AddValues(new[] { (new[] { 0.05, 0.2 }), (new[] { 0.1, 0.2 }), (new[] { 0.2, 0.2 }) });
            CurvedEdges.Regions.Add(TypeRegion.I, rbIzaObleSk);

            WLTRegion rbIminusSk = new WLTRegion();
            rbIminusSk.Cpe10.AddValues(new[] { (new[] { 0.05, -0.2 }), (new[] { 0.1, -0.2 }), (new[] { 0.2, -0.2 }) });
            rbIminusSk.Cpe1.AddValues(new[] { (new[] { 0.05, -0.2 }), (new[] { 0.1, -0.2 }), (new[] { 0.2, -0.2 }) });
            CurvedEdges.Regions.Add(TypeRegion.Iminus, rbIminusSk);

            // Keys 30, 45 and 60; e.g. F Cpe10 at 37.5 gives -1.0 + 7.5 * (-0.2 / 15) = -1.1,
            // while G Cpe10 stays at -1.3 from 45 upward.
            MansardEdges = new WLTTypeRoof();

            WLTRegion reFspicasSk = new WLTRegion();
            reFspicasSk.Cpe10.AddValues(new[] { (new[] { 30.0, -1.0 }), (new[] { 45.0, -1.2 }), (new[] { 60.0, -1.3 }) });
            reFspicasSk.Cpe1.AddValues(new[] { (new[] { 30.0, -1.5 }), (new[] { 45.0, -1.8 }), (new[] { 60.0, -1.9 }) });
            MansardEdges.Regions.Add(TypeRegion.F, reFspicasSk);

            WLTRegion reGspicasSk = new WLTRegion();
            reGspicasSk.Cpe10.AddValues(new[] { (new[] { 30.0, -1.0 }), (new[] { 45.0, -1.3 }), (new[] { 60.0, -1.3 }) });
            reGspicasSk.Cpe1.AddValues(new[] { (new[] { 30.0, -1.5 }), (new[] { 45.0, -1.9 }), (new[] { 60.0, -1.9 }) });
            MansardEdges.Regions.Add(TypeRegion.G, reGspicasSk);

            WLTRegion reHspicasSk = new WLTRegion();
            reHspicasSk.Cpe10.AddValues(new[] { (new[] { 30.0, -0.3 }), (new[] { 45.0, -0.4 }), (new[] { 60.0, -0.5 }) });
            // Cpe10 and Cpe1 match for H here as well, running from -0.3 at 30 to -0.5 at 60.
            reHspicasSk.Cpe1.AddValues(new[] { (new[] { 30.0, -0.3 }), (new[] { 45.0, -0.4 }), (new[] { 60.0, -0.5 }) });
            MansardEdges.Regions.Add(TypeRegion.H, reHspicasSk);

            WLTRegion reIspicasSk = new WLTRegion();
            reIspicasSk.Cpe10.AddValues(new[] { (new[] { 30.0, 0.2 }), (new[] { 45.0, 0.2 }), (new[] { 60.0, 0.2 }) });
            reIspicasSk.Cpe1.AddValues(new[] { (new[] { 30.0, 0.2 }), (new[] { 45.0, 0.2 }), (new[] { 60.0, 0.2 }) });
            MansardEdges.Regions.Add(TypeRegion.I, reIspicasSk);

            WLTRegion reIminusSk = new WLTRegion();
            reIminusSk.Cpe10.AddValues(new[] { (new[] { 30.0, -0.2 }), (new[] { 45.0, -0.2 }), (new[] { 60.0, -0.2 }) });
            reIminusSk.Cpe1.AddValues(new[] { (new[] { 30.0, -0.2 }), (new[] { 45.0, -0.2 }), (new[] { 60.0, -0.2 }) });
            MansardEdges.Regions.Add(TypeRegion.Iminus, reIminusSk);
        }
    }
}
