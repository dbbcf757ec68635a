namespace Holders
{
    using Pelvilor.ClimaLoads.ViewModels.Snow;

    using System.Linq;

    /// <summary>
    /// Creates snow scenes and returns them only when they contain items.
    /// </summary>
    internal static class SceneLookup
    {
        /// <summary>Returns connected building scene or null if it is empty.</summary>
        internal static ConnectedBuldingScene2D GetConnectedScene(SnowViewModel snowViewModel)
        {
            // A new scene is built on every call. Returning null for an empty one lets callers
            // test for null rather than inspect Items.
            ConnectedBuldingScene2D scene = new ConnectedBuldingScene2D(snowViewModel);
            if (scene.Items.Any())
            {
                return scene;
            }

            return null;
        }

        /// <summary>Returns attic scene or null if it is empty.</summary>
        internal static AtticScene2D GetAtticScene(SnowViewModel snowViewModel)
        {
            AtticScene2D scene = new AtticScene2D(snowViewModel);
            if (scene.Items.Any())
            {
                return scene;
            }

            return null;
        }

        /// <summary>Returns multispan roofs scene or null if it is empty.</summary>
        internal static MultispanRoofsScene2D GetMultispanRoofsScene(SnowViewModel snowViewModel)
        {
            MultispanRoofsScene2D scene = new MultispanRoofsScene2D(snowViewModel);
            if (scene.Items.Any())
            {
                return scene;
            }

            return null;
        }

        /// <summary>Returns snow drifts scene or null if it is empty.</summary>
        internal static SnowDriftsScene2D GetSnowDriftsScene(SnowViewModel snowViewModel, SnowViewModel.SnowCombinationType combinationType)
        {
            // Each combination type is built separately and can come back null while another does
            // not.
            SnowDriftsScene2D scene = new SnowDriftsScene2D(snowViewModel, combinationType);
            if (scene.Items.Any())
            {
                return scene;
            }

            return null;
        }

        /// <summary>Returns perpendicular snow drifts scene or null if it is empty.</summary>
        internal static SnowDriftsScene2DPerpendicular GetSnowDriftsScenePerpendicular(SnowViewModel snowViewModel, SnowViewModel.SnowCombinationType combinationType)
        {
            // Same rule as the parallel drift scene: null means no items for this combination.
            SnowDriftsScene2DPerpendicular scene = new SnowDriftsScene2DPerpendicular(snowViewModel, combinationType);
            if (scene.Items.Any())
            {
                return scene;
            }

            return null;
        }
    }
}
