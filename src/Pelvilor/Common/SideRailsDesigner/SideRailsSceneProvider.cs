/*
 * Builds side rails drawings for reports and returns validation warnings by running one validator
 * instance that this provider owns. Each call first runs Validate on the given geometry, so the
 * scene or the warnings reflect that call. ConfigureServices registers the provider and a
 * validator as singletons for the application's service container.
 */
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.SideRailsDesigner.Scene;
using Microsoft.Extensions.DependencyInjection;

namespace Pelvilor.Common.SideRailsDesigner
{
    /// <summary>
    /// Provides methods for creating & modifying SideRailsScene
    /// </summary>
    public class SideRailsSceneProvider : ISideRailsSceneProvider
    {
        private readonly SideRailsGeometryValidator _geometryValidator;

        /// <summary>
        /// Initializes a new instance of SideRailsSceneProvider class which provides methods to create & modify SideRailsScene.
        /// </summary>
        public SideRailsSceneProvider()
        {
            // The provider creates its own validator; it does not receive the one registered in
            // ConfigureServices.
            _geometryValidator = new SideRailsGeometryValidator();
        }

        /// <summary>
        /// Adds the side rails scene provider and geometry validator to the program's services.
        /// </summary>
        public static void ConfigureServices(IServiceCollection services)
        {
            services.AddSingleton<ISideRailsSceneProvider, SideRailsSceneProvider>();
            services.AddSingleton<ISideRailsGeometryValidator, SideRailsGeometryValidator>();
        }

        /// <inheritdoc />
        public UIElement GetUIElementForReport(WallCladdingType claddingType, SideRailsGeometry sideRailsGeometry)
        {
            // Validated with a weight of 0 only to flag out-of-range dimensions; that weight falls
            // in the lowest band, so one stiffener per part length is used.
            _geometryValidator.Validate(sideRailsGeometry, 0, claddingType);

            var scene = new SideRailsScene(sideRailsGeometry, _geometryValidator, new SideRailsSceneContext(), claddingType, true);

            foreach (var dimension2D in scene.Items.OfType<Dimension2D>())
            {
                // Load dimensions are created with IgnoreBound set; reports clear it on every
                // dimension, so all of them count toward the drawing's bounds.
                dimension2D.IgnoreBound = false;
            }

            return new DrawingCanvas() {Scene2D = scene, RenderType = RenderType.Report};
        }

        /// <inheritdoc />
        public List<string> GetValidationWarnings(SideRailsGeometry sideRailsGeometry, double wallCladdingWeight, WallCladdingType claddingType, CultureInfo cultureInfo)
        {
            var errors = _geometryValidator.Validate(sideRailsGeometry, wallCladdingWeight, claddingType);
            // Only the non-error flags are returned as text, formatted in the requested culture or
            // in the current UI culture when it is null.
            return errors.GetWarningMessages(cultureInfo).ToList();
        }
    }
}
