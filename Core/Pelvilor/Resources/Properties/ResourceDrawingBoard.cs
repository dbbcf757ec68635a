namespace Pelvilor.Resources.Properties
{
    /// <summary>
    /// Captions of the wind drawings (rack roof, other span); no resource file holds them, so each
    /// is its key.
    /// </summary>
    public static class ResourceDrawingBoard
    {
        public const string WindCrossSectionModelRepresentation = nameof(WindCrossSectionModelRepresentation);
        public const string WindLongitudinalSectionModelRepresentation = nameof(WindLongitudinalSectionModelRepresentation);
        public const string WindDimensionLength = "L = ";
        public const string WindDimensionWide = "D = ";
    }
}
