using CI.GraphicModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Presenter
{
    /// <summary>
    /// Keeps committed entities keyed by their DataElement, plus two pending queues: adds wait for
    /// DrawEntities and removals wait for RemoveEntities. DataElement must be non-null, because it
    /// is used as a dictionary and set key.
    /// </summary>
    public class Scene3D : IScene3D
    {
        #region Data Members

        /// <summary>
        /// Holds the mapping between the tuple of draw entity and its corresponding layer
        /// </summary>
        private Dictionary<object, Tuple<IDrawEntity, ILayer>> drawEntityWithLayerDictionary =
            new Dictionary<object, Tuple<IDrawEntity, ILayer>>();

        /// <summary>
        /// Holds newly added draw element being added to the view away place
        /// </summary>
        private HashSet<object> newDrawEntityHashSet = new HashSet<object>();

        /// <summary>
        /// Holds the remove element tagged for being removed away from the screen
        /// </summary>
        private Dictionary<object, Tuple<IDrawEntity, ILayer>> removeDrawEntityDictionary =
            new Dictionary<object, Tuple<IDrawEntity, ILayer>>();

        /// <summary>
        /// Holds the list to udpate collection of entity in viewport
        /// </summary>
        private List<Tuple<IDrawEntity, ILayer>> drawEntityWithLayerList =
            new List<Tuple<IDrawEntity, ILayer>>();

        /// <summary>
        /// Holds list of entity to draw in viewport later
        /// </summary>
        private List<Tuple<IDrawEntity, ILayer>> newDrawEntityList =
            new List<Tuple<IDrawEntity, ILayer>>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of Scene3d
        /// </summary>
        public Scene3D()
        {
            Visible = true;
        }

        #endregion

        #region IScene3D Members

        /// <summary>
        /// Sets or gets visible flag of the scene
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Adds the draw entity and its corresponding layer into the scene
        /// </summary>
        /// <param name="drawEntity">Draw element to draw</param>
        /// <param name="layer">Layer where it belongs</param>
        public void AddEntity(IDrawEntity drawEntity, ILayer layer)
        {
            // Ignored when the item is already committed or already queued, so the first queued
            // entity for an item wins.
            if (drawEntityWithLayerDictionary.ContainsKey(drawEntity.DataElement))
            {
                return;
            }
            if (newDrawEntityHashSet.Add(drawEntity.DataElement))
            {
                newDrawEntityList.Add(new Tuple<IDrawEntity, ILayer>(drawEntity, layer));
            }
        }

        /// <summary>
        /// Registers the entity which are in queue to be viewed in viewport
        /// </summary>
        public void DrawEntities()
        {
            // Commits the queue into both the ordered list and the lookup map, then empties the
            // queue.
            drawEntityWithLayerList.AddRange(newDrawEntityList);
            foreach (var drawEntityWithLayer in newDrawEntityList)
            {
                drawEntityWithLayerDictionary[drawEntityWithLayer.Item1.DataElement] = drawEntityWithLayer;
            }
            newDrawEntityList.Clear();
            newDrawEntityHashSet.Clear();
        }

        /// <summary>
        /// Removes entity that is tagged to be removed first and then removes each of element from the collection of entity
        /// </summary>
        public void RemoveEntities()
        {
            var drawElementListToRemove = new List<object>();
            // Walks backwards so RemoveAt does not shift entries that are still to be visited.
            for (int count = drawEntityWithLayerList.Count - 1; count >= 0; count--)
            {
                object drawElement = drawEntityWithLayerList[count].Item1.DataElement;
                if (removeDrawEntityDictionary.ContainsKey(drawElement))
                {
                    drawEntityWithLayerList.RemoveAt(count);
                    drawElementListToRemove.Add(drawElement);
                }
            }

            foreach (var dataElement in drawElementListToRemove)
            {
                drawEntityWithLayerDictionary.Remove(dataElement);
            }
            removeDrawEntityDictionary.Clear();
        }

        /// <summary>
        /// Registers the entity which are in queue to removed from viewport later
        /// </summary>
        /// <param name="dataElement"></param>
        public bool RemoveEntity(object dataElement)
        {
            Tuple<IDrawEntity, ILayer> drawEntityWithLayer;
            // Only committed entities can be marked. An item still waiting in the add queue
            // returns false and stays queued.
            if (drawEntityWithLayerDictionary.TryGetValue(dataElement, out drawEntityWithLayer))
            {
                // Marking the same item twice is harmless, because the indexer overwrites.
                removeDrawEntityDictionary[dataElement] = drawEntityWithLayer;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the collections of tuple of drawentity and and the layer that belongs to it.
        /// </summary>
        /// <returns></returns>
        public IList<Tuple<IDrawEntity, ILayer>> GetNewEntityWithLayer()
        {
            // Returns a copy, so the caller can iterate while the queue changes.
            return new List<Tuple<IDrawEntity, ILayer>>(newDrawEntityList);
        }

        /// <summary>
        /// Gets the collection of drawentity that needs to be removed from the viewport
        /// </summary>
        /// <returns></returns>
        public IList<IDrawEntity> GetRemovableEntity()
        {
            return removeDrawEntityDictionary.Values.Select
                (drawEntityWithLayer => drawEntityWithLayer.Item1).ToList();
        }

        /// <summary>
        /// Gets the collection of tuple of drawentity and the layer that belongs to it
        /// </summary>
        /// <returns></returns>
        public IList<Tuple<IDrawEntity, ILayer>> GetEntity()
        {
            // Returns the live list, not a copy.
            return drawEntityWithLayerList;
        }

        /// <summary>
        /// Removes the collection of entity that are in viewport
        /// </summary>
        public void Clear()
        {
            // Pending adds and removal marks are not cleared.
            drawEntityWithLayerList.Clear();
            drawEntityWithLayerDictionary.Clear();
        }

        #endregion
    }
}
