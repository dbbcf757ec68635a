/*
 * Holds the settings for one section-model picture in a report. It stores which presenter draws
 * the picture, a model property name, and the picture's width and height.
 */
using GALVENO.UI.Services.Protocol.Concrete;
using GALVENO.UI.Services.Protocol;

namespace GALVENO.UI.Services.Protocol.Concrete
{
    public class SectionModelPictureBlock
    {
        public string ModelTypePropertyName { get; set; }

        public ReinfSectScene2DPresenters PresenterType { get; set; }

        public double PictureWidth { get; set; }

        public double PictureHeight { get; set; }
    }
}
