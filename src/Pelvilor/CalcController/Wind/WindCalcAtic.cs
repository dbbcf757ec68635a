/*
 * Derives wind pressures on a parapet (atic) for zones A to D and draws two WPF canvases of it: a
 * section, and a view along the longer side split into those zones. Calulate reads the chosen
 * method and the building dimensions from Model, multiplies a table coefficient for each zone by
 * MaximumDynamicPressureAticWall, and writes the four results back into Model. Both drawing
 * methods set inherited size limits and let EditcanvasInLoad rescale their drawing lengths by
 * reference. They then add shapes and dimension arrows through base-class helpers and call
 * CreateLegendTitleTwoSize last. Model has to be assigned before any of the three methods runs,
 * since each one dereferences it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Pelvilor.Resources;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Uses the WindLoad held in Model as the source of the dimensions and as the store for the
    /// computed AticPressureA to AticPressureD.
    /// </summary>
    public class WindCalcAtic : WindCalcBase
    {
        private WindLoad _model;
        /// <summary>
        /// Konstruktor objektu WindCalcAtic - výpočtu tlaků na atiku 
        /// </summary>
        public WindCalcAtic()
        {
        }
        /// <summary>
        /// Data modelu pro výpočet tlaků větru na konstrukci
        /// </summary>
        public WindLoad Model { get => _model; set => _model = value; }
        /// <summary>
        /// Výpočet tlaků na atiku 
        /// </summary>
        /// <param name="Atic">Vybraná metoda pro výpočet koeficientů tlaků</param>
        public void Calulate(RadioButtonsAtic Atic)
        {
            // A new table is built on each call; its DataWith and DataWithOut lookups take a zone
            // and a second argument and return the coefficient.
            WindLoadTableAticPressure waticp = new WindLoadTableAticPressure();
            switch(Atic)
            {
                // The lookup argument is fixed at 1 here, so the coefficients do not depend on the
                // building proportions.
                case RadioButtonsAtic.With:
                    //Parapet vyžaduje posouzení tlaků na tělese atiky, zatížení B a C nejsou korigovány koeficientem Kp(b/h)
                    Model.AticPressureA = waticp.DataWith.GetValue(TypeRegion.A, 1) * Model.MaximumDynamicPressureAticWall;
                    Model.AticPressureB = waticp.DataWith.GetValue(TypeRegion.B, 1) * Model.MaximumDynamicPressureAticWall;
                    Model.AticPressureC = waticp.DataWith.GetValue(TypeRegion.C, 1) * Model.MaximumDynamicPressureAticWall;
                    Model.AticPressureD = waticp.DataWith.GetValue(TypeRegion.D, 1) * Model.MaximumDynamicPressureAticWall;
                    return;
                case RadioButtonsAtic.WithOut:
                    // Ratio of the longer plan dimension to the total height of wall plus atic;
                    // for example LengthB 20, WideD 12, RefHeightWall 8 and HeightAtic 2 give 20 /
                    // 10 = 2. A zero total height yields infinity or NaN under double division
                    // rather than an exception.
                    double bdivh = Math.Max(Model.LengthB, Model.WideD) / (Model.RefHeightWall + Model.HeightAtic);
                    Model.AticPressureA = waticp.DataWithOut.GetValue(TypeRegion.A, bdivh) * Model.MaximumDynamicPressureAticWall;
                    Model.AticPressureB = waticp.DataWithOut.GetValue(TypeRegion.B, bdivh) * Model.MaximumDynamicPressureAticWall;
                    Model.AticPressureC = waticp.DataWithOut.GetValue(TypeRegion.C, bdivh) * Model.MaximumDynamicPressureAticWall;
                    Model.AticPressureD = waticp.DataWithOut.GetValue(TypeRegion.D, bdivh) * Model.MaximumDynamicPressureAticWall;
                    return;
                // Any other option leaves the four pressures in Model untouched, so values from an
                // earlier call stay in place.
                default:
                    return;
            }
        }


        /// <summary>
        /// Metoda pro kreslení plochy - řez atikou
        /// </summary>
        /// <returns>Canvas kreslícího okna</returns>
        public Canvas CanvasAtic()
        {
            // Origin offset of the drawing inside the canvas; the margin on the left leaves room
            // for the vertical dimension arrows drawn at x0 - 40 and x0 - 10.
            double x0 = 60.0;
            double y0 = 60.0;
            var drawcanvas = new Canvas();
            // These inherited limits are assigned before EditcanvasInLoad runs; CanvasAticPlan
            // assigns its own set with a larger maxModelWidth.
            maxModelLength = 150;
            maxModelWidth = 200;
            minModelLength = 100;
            minModelWidth = 150;

            // uprava kresliciho platno aby bylo vzdy cele videt
            // ale jen do hloubky budovy

            double modelhight = Model.HeightAtic + Model.RefHeightWall;


            // The section is drawn half as wide as it is tall; both lengths start in metres and
            // EditcanvasInLoad replaces them with drawing lengths.
            double longsite = modelhight / 2;
            var Scale = modelhight;
            EditcanvasInLoad(ref longsite, ref Scale);

            // Splits the scaled height in the same proportion as the wall and atic heights; with
            // RefHeightWall 8, HeightAtic 2 and a scaled height of 200, the wall gets 160 and the
            // atic 40.
            double zvet = Scale * Model.RefHeightWall / modelhight;
            double zvea = Scale * Model.HeightAtic / modelhight;

            // Vertical line for the wall face over the full scaled height, placed 20 units right
            // of the origin so the atic rectangle fits to its left.
            Line myLine = new Line();
            myLine.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            myLine.StrokeThickness = 3;
            myLine.X1 = x0 + 20;
            myLine.X2 = x0 + 20;
            myLine.Y1 = y0;
            myLine.Y2 = y0 + Scale;
            drawcanvas.Children.Add(myLine);
            // Horizontal line at the foot of the atic, marking the roof level and reaching to the
            // scaled width.
            Line LineHightOne = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 3,
                X1 = x0 + 20,
                X2 = x0 + longsite,
                Y1 = y0 + zvea,
                Y2 = y0 + zvea,
            };

            int Numline = drawcanvas.Children.Add(LineHightOne);
            // The 90 degree LayoutTransform swaps the rectangle's width and height in layout, so
            // it takes 20 units across and zvea down, filling the strip between x0 and the wall
            // line.
            Rectangle al = new Rectangle
            {
                Width = zvea,
                Height = 20,
                Fill = GetPlaneColor(),
                StrokeThickness = 1,
                Stroke = new SolidColorBrush(Colors.Black),
                LayoutTransform = new RotateTransform(90)
            };
            Panel.SetZIndex(al, 19);
            Canvas.SetLeft(al, x0);
            Canvas.SetTop(al, y0);

            int atic = drawcanvas.Children.Add(al);
            // Zone caption made of the resource text followed by a smaller "zone" run aligned to
            // the text bottom.
            var zoneLabel = TextBlockCreate(Resource.strPlan);
            zoneLabel.FontSize = 14;
            zoneLabel.Inlines.Add(new Run("zone") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 10 });
            Panel.SetZIndex(zoneLabel, 20);
            Canvas.SetLeft(zoneLabel, x0 + 20);
            Canvas.SetTop(zoneLabel, y0 - (zoneLabel.ActualHeight) * 1.5);
            drawcanvas.Children.Add(zoneLabel);
            // Three vertical dimensions: the total height on the outer line at x0 - 40, and on the
            // inner line at x0 - 10 the atic height from the top followed by the reference height
            // from y0 + zvea, so the two inner arrows meet at the roof line.
            CreateTextBlockVerticalDimArrow(Resource.strModelHeight +  modelhight.ToString() + Resource.strSuffixMeters, x0 - 40, y0, Scale, ref drawcanvas, true);
            CreateTextBlockVerticalDimArrow(Resource.strAticHeight + Model.HeightAtic.ToString() + Resource.strSuffixMeters, x0 - 10, y0, zvea, ref drawcanvas, true);
            CreateTextBlockVerticalDimArrow(Resource.strReferenceHeight + Model.RefHeightWall.ToString() + Resource.strSuffixMeters, x0 - 10, y0 + zvea, zvet, ref drawcanvas, true);
            // Unlabelled width dimension along the bottom edge.
            CreateTextBlockHorizontalDimArrow(x0, y0 + Scale, longsite, ref drawcanvas);
            
            // Canvas size is set explicitly from the drawn extent, since a Canvas does not size
            // itself to its children.
            drawcanvas.Height = y0 + Scale + 10;
            drawcanvas.Width = x0 + longsite;
            CreateLegendTitleTwoSize();
            return drawcanvas;

        }

        /// <summary>
        /// Metoda pro kreslení plochy - pohled na atiku
        /// </summary>
        /// <returns>Canvas kreslícího okna</returns>
        public Canvas CanvasAticPlan()
        {
            // Follows the same build order as the section, but with a smaller origin offset and
            // the dimension arrows placed to the right and below.
            double x0 = 40.0;
            double y0 = 40.0;

            var drawcanvas = new Canvas();
            maxModelLength = 150;
            maxModelWidth = 250;
            minModelLength = 100;
            minModelWidth = 150;

            // Shift applied to every zone label to move it up and left of the computed centre.
            double delta = 2.5;
            //Tvorba nového platna
            double longsite =Math.Max(Model.LengthB , Model.WideD) ;  
            double modelhight = Model.RefHeightWall+ Model.HeightAtic;
            double currentscale = longsite;
            double Scale = modelhight;
            // After this call currentscale is the drawn length of longsite and Scale is the drawn
            // total height.
            EditcanvasInLoad(ref currentscale, ref Scale);

            // vypocet natazeni platna
            double onesixstrip = currentscale * modelhight / longsite;

            // Atic band height in drawing units, at least 20 so a low atic stays visible; the wall
            // part of each zone takes the remaining Scale - hatic.
            double hatic = Math.Max(currentscale * Model.HeightAtic / longsite, 20);
            //Zatížení C
            Rectangle al = new Rectangle
            {
                Width = Math.Max(0.30 * onesixstrip, 15),
                Height = Scale - hatic,
                StrokeThickness = 1,
                Stroke = new SolidColorBrush(Colors.Black)
            };
            // All zone rectangles start at x0 and overlap; narrower zones get a higher Z-index (C
            // 19, B 18, A 17, D 16), so each wider one shows only beyond the narrower ones. Every
            // zone is a pair: an unfilled wall rectangle below and a filled atic rectangle on top.
            Panel.SetZIndex(al, 19);
            Canvas.SetLeft(al, x0);
            Canvas.SetTop(al, y0 + hatic);
            drawcanvas.Children.Add(al);
            // Filled atic part of zone C, with the same width, which is at least 15 units even
            // when 0.3h would draw narrower.
            Rectangle ah = new Rectangle
            {
                Width = Math.Max(0.30 * onesixstrip, 15),
                Height = hatic,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#339999")),
                StrokeThickness = 1,
                Stroke = new SolidColorBrush(Colors.Black)
            };
            Panel.SetZIndex(ah, 19);
            Canvas.SetLeft(ah, x0);
            Canvas.SetTop(ah, y0);
            drawcanvas.Children.Add(ah);
            var zoneCLabel = TextBlockCreate(Resource.strPlan);
            zoneCLabel.FontSize = 14;
            zoneCLabel.Inlines.Add(new Run("zone") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 10 });
            Panel.SetZIndex(zoneCLabel, 20);
            // Centres the label horizontally and vertically within the atic band of zone C.
            Canvas.SetLeft(zoneCLabel,x0 + (ah.Width - zoneCLabel.ActualWidth) / 2 - delta);
            Canvas.SetTop(zoneCLabel, y0 + (hatic - zoneCLabel.ActualHeight) / 2 - delta);
            drawcanvas.Children.Add(zoneCLabel);
            // Dimension above the atic for zone C, labelled 0.3h in metres, e.g. 3 for h = 10.
            CreateTextBlockHorizontalDimArrow( Resource.strReferenceLength + (0.3 * modelhight).ToString()+ Resource.strSuffixMeters, x0, y0 - 20, Math.Max(0.3 * onesixstrip, 15), ref drawcanvas);

            //Zatížení B
            Rectangle B = new Rectangle
            {
                Width = Math.Min(2 * onesixstrip, currentscale),
                Height = Scale - hatic,
                StrokeThickness = 1,
                Stroke = new SolidColorBrush(Colors.Black)
            };
            // Zone B reaches 2h but is capped at the full drawn length, so on a short building it
            // covers everything right of zone C.
            Panel.SetZIndex(B, 18);
            Canvas.SetLeft(B, x0);
            Canvas.SetTop(B, y0 + hatic);
            int Bnum = drawcanvas.Children.Add(B);
            Rectangle  Bpar = new Rectangle
            {
                Width = Math.Min(2 * onesixstrip, currentscale) ,
                Height = hatic,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#557878")),
                StrokeThickness = 1,
                Stroke = new SolidColorBrush(Colors.Black)
            };
            Panel.SetZIndex(Bpar, 18);
            Canvas.SetLeft(Bpar,  x0);
            Canvas.SetTop(Bpar, y0);
            int parnum = drawcanvas.Children.Add(Bpar);
            var zoneBLabel = TextBlockCreate(Resource.strPlan);
            zoneBLabel.FontSize = 14;
            zoneBLabel.Inlines.Add(new Run("zone") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 10 });
            Panel.SetZIndex(zoneBLabel, 20);
            // Centres the label in the visible band of B, between the right edge of C and the
            // right edge of B.
            Canvas.SetLeft(zoneBLabel, x0 + al.Width + (Bpar.Width - al.Width - zoneBLabel.ActualWidth) / 2 - delta);
            Canvas.SetTop(zoneBLabel, y0 + (hatic - zoneBLabel.ActualHeight) / 2 - delta);
            int Btext = drawcanvas.Children.Add(zoneBLabel);
            // The B dimension runs from the end of the C strip to 2h and is labelled 2h - 0.3h =
            // 1.7h, e.g. 17 for h = 10.
            CreateTextBlockHorizontalDimArrow(Resource.strAverageLength + (2 * modelhight - 0.3 * modelhight).ToString()+ Resource.strSuffixMeters, x0 + Math.Max(0.3 * onesixstrip, 15), y0 - 20, 2 * onesixstrip - Math.Max(0.3 * onesixstrip, 15), ref drawcanvas,true);
            //Zatížení A
            //Podmínka větší než 2h

            if (longsite > 2 * modelhight)
            {
                // Zone A is drawn only when the longer side exceeds 2h; it reaches 4h, capped at
                // the full drawn length.
                Rectangle A = new Rectangle
                {
                    Width = Math.Min(4 * onesixstrip, currentscale),
                    Height = Scale - hatic,
                    StrokeThickness = 1,
                    Stroke = new SolidColorBrush(Colors.Black)
                };
                Panel.SetZIndex(A, 17);
                Canvas.SetLeft(A, x0);
                Canvas.SetTop(A, y0 + hatic);
                int Anum = drawcanvas.Children.Add(A);
                Rectangle Apar = new Rectangle
                {
                    Width = Math.Min(4 * onesixstrip,currentscale),
                    Height = hatic,
                    Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3C412F")),
                    StrokeThickness = 1,
                    Stroke = new SolidColorBrush(Colors.Black)
                };
                Panel.SetZIndex(Apar, 17);
                Canvas.SetLeft(Apar, x0);
                Canvas.SetTop(Apar, y0);
                int Aparnum = drawcanvas.Children.Add(Apar);
                var zoneALabel = TextBlockCreate(Resource.strPlan);
                zoneALabel.FontSize = 14;
                zoneALabel.Inlines.Add(new Run("zone") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 10 });
                Panel.SetZIndex(zoneALabel, 20);
                // Centres the label between the right edges of B and A.
                Canvas.SetLeft(zoneALabel, x0 + Bpar.Width + (Apar.Width - Bpar.Width - zoneALabel.ActualWidth) / 2 - delta);
                Canvas.SetTop(zoneALabel, y0 + (hatic - zoneALabel.ActualHeight) / 2 - delta);
                drawcanvas.Children.Add(zoneALabel);
                // The A dimension spans 2h when the building reaches at least 4h; otherwise it
                // spans only what is left after 2h. For longsite 30 and h 10, Alength = 30 - 20 =
                // 10 m. At exactly 4h the default 2h stands, which equals longsite - 2h anyway.
                double Alength = 2 * modelhight;
                double Aonesix = 2 * onesixstrip;
                if(longsite < 4 * modelhight)
                {
                    Alength = longsite - modelhight * 2;
                    Aonesix = currentscale - 2 * onesixstrip;
                }
                CreateTextBlockHorizontalDimArrow(Resource.strAverageLengthHalf + Alength.ToString()+ Resource.strSuffixMeters, x0 + 2 * onesixstrip, y0 - 20, Aonesix, ref drawcanvas);
                //Podmínka větší než 4h
                if(longsite > 4 * modelhight)
                {
                    // Zone D is drawn only beyond 4h; it spans the whole drawn length and lies
                    // beneath the others, so it shows from 4h to the end. Its dimension reads
                    // longsite - 4h, e.g. 10 for longsite 50 and h 10.
                    Rectangle Ad = new Rectangle
                    {
                        Width =  currentscale,
                        Height = Scale - hatic,
                        StrokeThickness = 1,
                        Stroke = new SolidColorBrush(Colors.Black)
                    };
                    Panel.SetZIndex(Ad, 16);
                    Canvas.SetLeft(Ad, x0);
                    Canvas.SetTop(Ad, y0 + hatic);
                    int Ad1 = drawcanvas.Children.Add(Ad);
                    Rectangle Adp = new Rectangle
                    {
                        Width = currentscale,
                        Height = hatic,
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#5E6450")),
                        StrokeThickness = 1,
                        Stroke = new SolidColorBrush(Colors.Black)
                    };
                    Panel.SetZIndex(Adp, 16);
                    Canvas.SetLeft(Adp, x0);
                    Canvas.SetTop(Adp, y0);
                    int Adp1 = drawcanvas.Children.Add(Adp);
                    var zoneDLabel = TextBlockCreate(Resource.strPlan);
                    zoneDLabel.FontSize = 14;
                    zoneDLabel.Inlines.Add(new Run("zone") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 10 });
                    Panel.SetZIndex(zoneDLabel, 20);
                    Canvas.SetLeft(zoneDLabel, x0 + Apar.Width + (currentscale - Apar.Width - zoneDLabel.ActualWidth) / 2 - delta);
                    Canvas.SetTop(zoneDLabel, y0 + (hatic - zoneDLabel.ActualHeight) / 2 - delta);
                    drawcanvas.Children.Add(zoneDLabel);
                    CreateTextBlockHorizontalDimArrow(Resource.strAverageLength + (longsite -  modelhight* 4).ToString() + Resource.strSuffixMeters, x0 + 4 * onesixstrip, y0 - 20, currentscale - 4 * onesixstrip, ref drawcanvas,true);

                }
            }
            //Atikova vyska
            CreateTextBlockVerticalDimArrow(Resource.strAticHeight + Model.HeightAtic.ToString()+ Resource.strSuffixMeters, x0 + currentscale + 20, y0, hatic, ref drawcanvas, true);
            //referencni vyska
            CreateTextBlockVerticalDimArrow(Resource.strModelHeight + (modelhight).ToString() + Resource.strSuffixMeters, x0 + currentscale + 40, y0, Scale, ref drawcanvas, true);
            //Delka budovy 
            CreateTextBlockHorizontalDimArrow(Resource.strModelLength + longsite.ToString() + Resource.strSuffixMeters, x0, y0 + Scale + 30, currentscale, ref drawcanvas);
            // Second, unlabelled dimension along the base of the wall, 30 units above the labelled
            // overall-length arrow.
            CreateTextBlockHorizontalDimArrow(x0, y0 + Scale, currentscale, ref drawcanvas);
            // The canvas extent includes the 50-unit band below for the two length dimensions and
            // 60 units on the right for the two vertical arrows.
            drawcanvas.Height = y0 + Scale + 50;
            drawcanvas.Width = x0 + currentscale + 60;
            // The legend title is produced after all shapes, as in the section view.
            CreateLegendTitleTwoSize();
            return drawcanvas;

        }
    }
}
