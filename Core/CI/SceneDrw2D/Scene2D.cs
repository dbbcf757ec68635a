using System.Windows.Media;

namespace CI.SceneDrw2D
{
    /// <summary>
    /// A 2D scene that graph presenters draw into and reports render to images.
    /// </summary>
    public class Scene2D
    {
        /// <summary>
        /// A fill of the scene's items.
        /// </summary>
        public class Brush
        {
            public Brush(Color color)
            {
                Color = color;
            }

            public Color Color { get; }
        }
    }
}
