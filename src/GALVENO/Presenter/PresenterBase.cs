using CI.DataModel;
using CI.GADrawingEntities;
using CI.GraphicModel;
using CI.PresentationStrategy;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace GALVENO.Presenter
{
    /// <summary>
    /// Represents an abstract presenter class
    /// </summary>
    public abstract class PresenterBase : IModelPresenter, IDisposable
    {
        #region Data Members

        /// <summary>
        /// Holds the tuple of data element that are stored in the library file and draw entity correspding to data element
        /// </summary>
        protected Dictionary<IModelItem, IDrawEntity> Data2Draw { get; set; }

        /// <summary>
        /// Holds the container for storage where the any related storage is stored from the file
        /// </summary>
        protected IContainerStorage ContainerStorage { get; set; }

        /// <summary>
        /// Holds the tuple of agent data element and associated drawing entity.
        /// for e.g. WallPresenter contains the draw entity of wall as well as draw entity of both Door/Window present inside that wall
        /// </summary>
        private Dictionary<IModelItem, IList<IDrawEntity>> dictDraw2DrawList;

        /// <summary>
        /// Holds the list of drawing entity that are selected.it will be used for highlighting the drawing entity on mouse click
        /// </summary>
        private List<IDrawEntity> selectedDrawingEntityList;

        #endregion

        #region Public & Protected Event(s) / Delegate(s)
        /// <summary>
        /// Oocurs when drawing is prepared from the datamodel
        /// </summary>
        public event EventHandler FinishedDrawing;
        #endregion

        #region Public & Protected Method(s)

        /// <summary>
        /// Several handlers read GetScene().Visible without a null check, so the manager must
        /// already supply a scene by the time model events can arrive.
        /// </summary>
        public abstract IPresenterManager GetPresenterManager();

        public PresenterBase(IDataModel dataModel, IViewport viewport)
        {
            // Dispose(bool) undoes the four subscriptions below. A handler added here must also be
            // removed there, or the data model keeps this presenter reachable.
            FloorModel = dataModel;
            Viewport = viewport;
            dataModel.DataModelUpdated += OnDataModelChanged;
            dataModel.DataModelCreated += OnDataModelCreated;
            dataModel.DataModelDeleted += OnDataModelDeleted;
            dataModel.DataModelVisiblityChanged += OnChangeDataModelVisibility;
            Data2Draw = new Dictionary<IModelItem, IDrawEntity>();
            dictDraw2DrawList = new Dictionary<IModelItem, IList<IDrawEntity>>();
            selectedDrawingEntityList = new List<IDrawEntity>();
        }

        public PresenterBase(IDataModel dataModel, IViewport viewport, IContainerStorage storage)
            : this(dataModel, viewport)
        {
            // This chains to the two-argument constructor, so events are already wired and the
            // maps already exist when storage is assigned.
            ContainerStorage = storage;
        }

        public List<IDrawEntity> SelectedDrawingEntityList
        {
            // This is the live list, not a copy. Changing it directly leaves the entities'
            // EntitySelected flags out of step.
            get { return selectedDrawingEntityList; }
        }

        /// <summary>
        /// Highlights the data element
        /// </summary>
        /// <param name="dataElement"></param>
        public void SetToSelection(List<IDrawEntity> drawEntityList)
        {
            foreach (IDrawEntity drawEntity in drawEntityList)
            {
                // Entities already in the selection are skipped, so this path never adds the same
                // entity twice.
                if (!IsEntityAvailable(drawEntity))
                {
                    drawEntity.EntitySelected = true;
                    selectedDrawingEntityList.Add(drawEntity);
                }
            }
        }

        /// <summary>
        /// Highlights action of draw element using red color in 3d view.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="activeMemberColor"></param>
        public void SetToSelection3DColorMode(IModelItem element, System.Windows.Media.Color activeMemberColor)
        {
            // Does nothing, and requests no redraw, when the element has never been drawn.
            IDrawEntity drawEntity = GetDrawEntity(element);
            if (drawEntity == null)
                return;
            drawEntity.Color3DMode = activeMemberColor;

            // Color structure and foundation in 3D mode
            IList<IDrawEntity> drawEntityList = GetAssociatedDrawEntity(element);
            if (drawEntityList != null)
            {
                foreach (IDrawEntity dwEntity in drawEntityList)
                {
                    dwEntity.Color3DMode = activeMemberColor;
                }
            }
            Viewport.Invalidate();
        }

        /// <summary>
        /// Makes the 3D entity to its actual color.
        /// </summary>
        /// <param name="element"></param>
        public void SetToSelectionEntityColorMode(IModelItem element)
        {
            IDrawEntity drawEntity = GetDrawEntity(element);
            if (drawEntity == null)
                return;
            // Puts back the entity's own color, undoing SetToSelection3DColorMode for it and its
            // associated entities.
            drawEntity.MakeEntityColorMode();

            IList<IDrawEntity> drawEntityList = GetAssociatedDrawEntity(element);
            if (drawEntityList != null)
            {
                foreach (IDrawEntity dwEntity in drawEntityList)
                {
                    dwEntity.MakeEntityColorMode();
                }
            }
            Viewport.Invalidate();
        }

        /// <summary>
        /// Resets the selected list and also unhighlight their entities
        /// </summary>
        public void UnSelectAll()
        {
            // Flags are cleared before the list is emptied. Neither this nor the other selection
            // methods invalidate the viewport.
            foreach (IDrawEntity drawEntity in selectedDrawingEntityList)
            {
                drawEntity.EntitySelected = false;
            }
            selectedDrawingEntityList.Clear();
        }

        /// <summary>
        ///Inverts the region of draw element that are highlighted or unhighlighted
        /// </summary>
        /// <param name="region"></param>
        public void InvertSelection(List<IDrawEntity> drawEntityList)
        {
            foreach (IDrawEntity drawEntity in drawEntityList)
            {
                // Each entity is toggled, so one passed twice in the same list ends in its
                // original state.
                if (IsEntityAvailable(drawEntity))
                {
                    drawEntity.EntitySelected = false;
                    selectedDrawingEntityList.Remove(drawEntity);
                }
                else
                {
                    drawEntity.EntitySelected = true;
                    selectedDrawingEntityList.Add(drawEntity);
                }
            }
        }

        /// <summary>
        /// Zooms the entity's boundary in the viewport
        /// </summary>
        /// <param name="element"></param>
        public void SetSelectedEntityZoomFit(IModelItem element)
        {
            IDrawEntity drawEntity = null;
            if (Data2Draw == null || Viewport == null)
            {
                return;
            }

            // A null element throws here, since Dictionary.ContainsKey rejects a null key.
            if (!Data2Draw.ContainsKey(element))
            {
                return;
            }
            drawEntity = GetDrawEntity(element);
            if (drawEntity == null)
            {
                return;
            }
            Viewport.ZoomFit(drawEntity.Entities, false);
            Viewport.Invalidate();
        }

        /// <summary>
        /// Gets whether the scene is shown in the viewport
        /// </summary>
        public virtual bool IsSceneShown()
        {
            // Throws if the manager has no scene; ShowScene and HideScene check for that case
            // instead.
            return GetPresenterManager().GetScene().Visible;
        }

        /// <summary>
        /// Shown the scene in the viewport which contains the draw elements in the arraylist
        /// </summary>
        public virtual void ShowScene(bool showScene)
        {
            var scene = GetPresenterManager().GetScene();
            if (scene == null)
            {
                return;
            }
            // Already in the requested state, so there is nothing to do and no redraw.
            if (scene.Visible == showScene)
            {
                return;
            }
            // While SceneCanBeShown is false, a request to show becomes a hide.
            if (!SceneCanBeShown)
            {
                showScene = false;
            }
            scene.Visible = showScene;
            if (showScene)
            {
                Viewport.ShowScene(scene);
            }
            else
            {
                Viewport.HideScene(scene);
            }
            Viewport.Invalidate();
        }

        /// <summary>
        /// Clears the scene, its collection of draw elements and the presenter's dictionary
        /// </summary>
        public void ClearScene()
        {
            // The maps and the selection are emptied first. HideScene then sets Visible to false,
            // so the model-event handlers return early until the scene is shown again.
            Data2Draw.Clear();
            this.SelectedDrawingEntityList.Clear();
            dictDraw2DrawList.Clear();
            var scene = GetPresenterManager().GetScene();

            if (scene != null)
            {
                HideScene();
                // For Scene3D, Clear empties only the committed entities; queued adds and removal
                // marks stay as they are.
                scene.Clear();
            }
        }

        /// <summary>
        /// Hides the scene in the viewport 
        /// </summary>
        public virtual void HideScene()
        {
            var scene = GetPresenterManager().GetScene();
            if (scene != null)
            {
                scene.Visible = false;
                Viewport.HideScene(scene);
            }
        }

        /// <summary>
        /// Represents the drawing of the datamodel to ts corresponding draw elements
        /// </summary>
        public void RenderDataElement(List<IModelItem> elementList)
        {
            // Each element is updated or added depending on whether the data model already holds
            // it. Notify is called once per element, not once per batch.
            foreach (IModelItem element in elementList)
            {
                if (FloorModel.DataCollection.Contains(element))
                {
                    FloorModel.UpdateDataElement(element);
                }
                else
                {
                    FloorModel.AddDataElement(element);
                }
                FloorModel.Notify();
            }
        }

        /// <summary>
        /// Setting the dataElement flickering state
        /// </summary>
        /// <param name="dataElement">Chnage state of dataElement</param>
        /// <param name="canFlick">True that flicker dataElement or false that dataElement should not flicker</param>
        public void SetFlicker(IModelItem dataElement, bool canFlick)
        {
            if (dataElement == null)
            {
                return;
            }
            // Unknown elements are ignored; the flag is only stored on the entity.
            IDrawEntity drawEntity = GetDrawEntity(dataElement);
            if (drawEntity == null)
            {
                return;
            }
            drawEntity.CanFlick = canFlick;
        }

        /// <summary>
        /// Gets the drawing entity corresponding to the dataelement
        /// </summary>
        /// <param name="dataElement"></param>
        /// <returns></returns>
        public virtual IDrawEntity GetDrawEntity(IModelItem dataElement)
        {
            // Null and undrawn elements both return null instead of throwing.
            if (dataElement == null)
            {
                return null;
            }

            IDrawEntity drawEntity;
            if (Data2Draw.TryGetValue(dataElement, out drawEntity))
            {
                return drawEntity;
            }
            return null;
        }
        public virtual IList<IDrawEntity> GetAssociatedDrawEntity(IModelItem elementBase)
        {
            // Returns null, not an empty list, when nothing is associated, so callers test for
            // null.
            IList<IDrawEntity> drawEntity = null;
            if (elementBase != null)
                dictDraw2DrawList.TryGetValue(elementBase, out drawEntity);
            return drawEntity;
        }
        #endregion

        #region Protected Method(s),Event(s)

        /// <summary>
        /// Represents the base method for all derived presenter for the event arised from Datamodel for the selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnDataModelSelected(object sender, EventArgs e)
        {
            if (!GetPresenterManager().GetScene().Visible)
            {
                return;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Publish the preprocessing of the draw element
        /// </summary>
        protected void OnFinishedDrawing()
        {
            // Handlers receive null for both sender and args.
            if (null != FinishedDrawing)
            {
                FinishedDrawing(null, null);
            }
        }

        protected virtual void OnDataModelChanged(object sender, EventArgs args)
        {
            // Model changes that arrive while the scene is hidden are dropped, not queued for
            // later.
            if (!GetPresenterManager().GetScene().Visible)
            {
                return;
            }
            // The changed items arrive as the sender; any other sender type is ignored.
            List<IModelItem> selectedDataElements = sender as List<IModelItem>;
            if (selectedDataElements != null)
            {
                // The old entities must go first. Data2Draw keeps the first entity per item, so
                // without this removal the stale entity would stay mapped after re-rendering.
                // The removal also drops the old entities from the selection, so the selected ones
                // are put back for RefreshSelection to swap for the rebuilt entities.
                List<IDrawEntity> previouslySelected = selectedDrawingEntityList.FindAll(
                    entity => selectedDataElements.Contains(entity.DataElement as IModelItem));
                RemoveDrawEntitiesFromView(selectedDataElements);
                selectedDrawingEntityList.AddRange(previouslySelected);
                RenderDataElements(selectedDataElements);
                // Runs after rendering so GetDrawEntity returns the newly built entity.
                RefreshSelection(selectedDataElements);
            }
        }

        /// <summary>
        /// Changes the visibility of models
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnChangeDataModelVisibility(object sender, EventArgs e)
        {
            if (!GetPresenterManager().GetScene().Visible)
            {
                return;
            }
            List<IModelItem> dataElement = sender as List<IModelItem>;
            // e must be a DataModelEventArgs, or the cast throws. Its Visible flag is applied as
            // it is, so this handler both hides and shows.
            HideElements(dataElement, ((DataModelEventArgs)e).Visible);
        }

        /// <summary>
        /// Gets the draw entity list from the daraelement, which can be used for rendering
        /// </summary>
        /// <param name="listDataElement"></param>
        /// <returns></returns>
        protected virtual List<IDrawEntity> PrepareDrawEntities(List<IModelItem> listDataElement)
        {
            List<IDrawEntity> listDrawEntity = new List<IDrawEntity>();
            // A hidden scene builds nothing, so callers get an empty list.
            if (!GetPresenterManager().GetScene().Visible)
            {
                return listDrawEntity;
            }
            foreach (IModelItem dataElement in listDataElement)
            {
                IPresenter presenter = GetPresenterManager().GetPresenter(dataElement);
                if (presenter != null)
                {
                    // Items with no presenter, or whose presenter builds nothing, are skipped.
                    // Associated entities are only requested once the main entity exists.
                    IDrawEntity drawEntity = presenter.PrepareDrawEntity();
                    if (drawEntity != null)
                    {
                        // Only the main entity is tagged with the item. Associated entities keep
                        // whatever DataElement their presenter gave them.
                        drawEntity.DataElement = dataElement;
                        listDrawEntity.Add(drawEntity);
                        IList<IDrawEntity> listAssociatedDrawEntity = presenter.PrepareAssociatedDrawEntities();
                        if (listAssociatedDrawEntity != null && listAssociatedDrawEntity.Count > 0)
                        {
                            listDrawEntity.AddRange(listAssociatedDrawEntity);
                            // Replaces any earlier association list for this item.
                            AssociateDrawEntityWithDrawEntityList(dataElement, listAssociatedDrawEntity);
                        }
                    }
                }
            }
            return listDrawEntity;
        }

        /// <summary>
        /// Use: In case when commands of creation of element from dataModel gets invoked
        /// Action: Draws all the element which is already created and waiting to be draw
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnDataModelCreated(object sender, EventArgs e)
        {
            if (!GetPresenterManager().GetScene().Visible)
            {
                return;
            }
            List<IModelItem> selectedDataElements = sender as List<IModelItem>;
            if (selectedDataElements != null)
            {
                RenderDataElements(selectedDataElements);
            }
        }

        /// <summary>
        /// Use: In case when commands of deletion of element from dataModel gets invoked
        /// Action: Removes the corresponding element in our draw collection which holds the draw model and also data associated with it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnDataModelDeleted(object sender, EventArgs e)
        {
            if (!GetPresenterManager().GetScene().Visible)
            {
                return;
            }
            List<IModelItem> selectedDataElements = sender as List<IModelItem>;
            RemoveDrawEntitiesFromView(selectedDataElements);
        }

        /// <summary>
        /// Associte the data element with that of the drawing that are draw in the viewport
        /// </summary>
        /// <param name="listDrawEntity"></param>
        protected virtual void AssociateDataElementWithDrawEntity(List<IDrawEntity> listDrawEntity)
        {
            for (int count = 0; count < listDrawEntity.Count; count++)
            {
                // Entities whose DataElement is null or not an IModelItem are not mapped. When two
                // entities share an item, the first one in the list wins.
                IModelItem baseElement = listDrawEntity[count].DataElement as IModelItem;
                if (baseElement != null && !Data2Draw.ContainsKey(baseElement))
                {
                    Data2Draw.Add(baseElement, listDrawEntity[count]);
                }
            }
        }

        /// <summary>
        /// Associate drawentity that acutally makes the component of drawentity that which is used for preprocessing drawing from the dataelement
        /// </summary>
        /// <param name="elementBase"></param>
        /// <param name="listDrawEntity"></param>
        protected void AssociateDrawEntityWithDrawEntityList(IModelItem elementBase,
                                                             IList<IDrawEntity> listDrawEntity)
        {
            // Assignment through the indexer, so a second call for the same item overwrites the
            // entry instead of throwing.
            dictDraw2DrawList[elementBase] = listDrawEntity;
        }

        /// <summary>
        /// Renders the data element that forms into draw element that are displayed in viewport
        /// </summary>
        /// <param name="listDataElement">Represents the data element</param>
        protected virtual void RenderDataElements(List<IModelItem> listDataElement)
        {
            if (listDataElement != null)
            {
                // Entities are mapped before the scene lookup, so they appear in Data2Draw even
                // when the scene is null or the item has no layer.
                List<IDrawEntity> listDrawEntity = PrepareDrawEntities(listDataElement);
                this.AssociateDataElementWithDrawEntity(listDrawEntity);

                var scene = GetPresenterManager().GetScene();
                if (scene != null)
                {
                    foreach (IDrawEntity drawEntity in listDrawEntity)
                    {
                        var layer = GetPresenterManager().GetLayer(drawEntity.DataElement as IModelItem);
                        // Entities with no layer are never added to the scene.
                        if (layer != null)
                        {
                            scene.AddEntity(drawEntity, layer);
                        }
                    }
                    // One refresh per batch, not one per entity.
                    Viewport.RefreshScene();
                }
                // Raised even when nothing was added to the scene.
                OnFinishedDrawing();
            }
        }

        /// <summary>
        /// Removes the draw entities from the view
        /// </summary>
        /// <param name="listDataElement"></param>
        private void RemoveDrawEntitiesFromView(List<IModelItem> listDataElement)
        {
            // Without a scene nothing is unmapped either; Data2Draw and the association lists stay
            // as they were.
            var scene = GetPresenterManager().GetScene();
            if (scene == null)
            {
                return;
            }

            foreach (IModelItem dataElement in listDataElement)
            {
                IDrawEntity drawEntity = GetDrawEntity(dataElement);
                if (drawEntity != null)
                {
                    // Scene3D keys its entries by DataElement, so removal goes by the item, not by
                    // the entity.
                    scene.RemoveEntity(drawEntity.DataElement);
                }
                // drawEntity may be null here; the helper ignores null.
                this.RemoveSelectedDrawingEntityList(drawEntity);

                IList<IDrawEntity> listAssociatedDrawEntity = this.GetAssociatedDrawEntity(dataElement);
                if (listAssociatedDrawEntity != null && listAssociatedDrawEntity.Count > 0)
                {
                    foreach (IDrawEntity associatedDrawEntity in listAssociatedDrawEntity)
                    {
                        if (associatedDrawEntity.DataElement != null)
                        {
                            scene.RemoveEntity(associatedDrawEntity.DataElement);
                        }

                        this.RemoveSelectedDrawingEntityList(associatedDrawEntity);

                        IModelItem associatedElement = associatedDrawEntity.DataElement as IModelItem;
                        if (associatedElement != null)
                        {
                            // An associated entity that carries its own item also loses its
                            // Data2Draw entry.
                            RemoveDrawEntityAssociation(associatedElement);
                        }
                    }
                    // The association list is dropped only after its entities are handled, and the
                    // item's own entry is removed last.
                    this.RemoveAsscoiatedDrawEntities(dataElement);
                }
                RemoveDrawEntityAssociation(dataElement);
            }
            Viewport.RefreshScene();
        }

        /// <summary>
        /// Removes the draw element from the selected draw collection
        /// </summary>
        /// <param name="drawElement"></param>
        private void RemoveSelectedDrawingEntityList(IDrawEntity drawElement)
        {
            if (drawElement != null)
            {
                selectedDrawingEntityList.Remove(drawElement);
            }
        }

        /// <summary>
        /// Removes the draw element association
        /// </summary>
        /// <param name="dataElement"></param>
        private void RemoveDrawEntityAssociation(IModelItem dataElement)
        {
            if (dataElement != null)
            {
                if (Data2Draw.ContainsKey(dataElement))
                {
                    Data2Draw.Remove(dataElement);
                }
            }
        }

        private void RemoveAsscoiatedDrawEntities(IModelItem elementBase)
        {
            if (dictDraw2DrawList.ContainsKey(elementBase))
            {
                dictDraw2DrawList.Remove(elementBase);
            }
        }

        private void RefreshSelection(List<IModelItem> listDataElement)
        {
            List<IDrawEntity> selectedDrawEntityList = new List<IDrawEntity>();
            foreach (IModelItem dataElement in listDataElement)
            {
                // -1 means that no selected entity belongs to this item.
                int elementIndex = ElementEntityIndex(dataElement);
                if (elementIndex > -1)
                {
                    IDrawEntity drawEntity = GetDrawEntity(dataElement);
                    if (drawEntity != null)
                    {
                        drawEntity.EntitySelected = true;
                        selectedDrawEntityList.Add(drawEntity);
                    }
                    // Only the first matching entry is removed, by index. The current entity is
                    // added back through SetToSelection below, which skips anything already
                    // present.
                    selectedDrawingEntityList.RemoveAt(elementIndex);
                }
            }
            SetToSelection(selectedDrawEntityList);
        }

        private bool IsEntityAvailable(IDrawEntity drawEntity)
        {
            // A linear scan, so every selection change costs one pass over the current selection.
            foreach (IDrawEntity entity in selectedDrawingEntityList)
            {
                if (entity == drawEntity)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the index of list of drawentity that are seleceted .it is used for refreshing the view
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private int ElementEntityIndex(IModelItem element)
        {
            foreach (IDrawEntity drawEntity in selectedDrawingEntityList)
            {
                // Returns the position of the first selected entity whose item is this element.
                if (drawEntity.DataElement == element)
                {
                    return selectedDrawingEntityList.IndexOf(drawEntity);
                }
            }
            return -1;
        }

        /// <summary>
        /// Hides the data element
        /// </summary>
        /// <param name="listDataEl"></param>
        /// <param name="visible"></param>
        private void HideElements(List<IModelItem> listDataEl, bool visible)
        {
            foreach (IModelItem baseElement in listDataEl)
            {
                IDrawEntity drawEntity = GetDrawEntity(baseElement);
                // Associated entities are changed only when the item's own entity exists, and no
                // redraw is requested.
                if (drawEntity != null)
                {
                    drawEntity.Visible = visible;
                    IList<IDrawEntity> drawEntityList = GetAssociatedDrawEntity(baseElement);
                    if (drawEntityList != null && drawEntityList.Count > 0)
                    {
                        foreach (IDrawEntity dwEntity in drawEntityList)
                        {
                            dwEntity.Visible = visible;
                        }
                    }
                }
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // ClearScene runs while the handlers are still attached. It hides the scene, so any
            // event raised in the meantime returns early.
            ClearScene();
            dictDraw2DrawList.Clear();
            Data2Draw.Clear();
            selectedDrawingEntityList.Clear();
            FloorModel.DeletedDataList.AddRange(FloorModel.DataCollection);
            // These must mirror the four subscriptions made in the constructor.
            FloorModel.DataModelUpdated -= OnDataModelChanged;
            FloorModel.DataModelCreated -= OnDataModelCreated;
            FloorModel.DataModelDeleted -= OnDataModelDeleted;
            FloorModel.DataModelVisiblityChanged -= OnChangeDataModelVisibility;
            if (Viewport != null)
            {
                // Viewport is null after this. Methods that use it without a check, such as
                // ShowScene, must not be called after disposal.
                Viewport.Clear();
                Viewport = null;
            }
        }
        #endregion
        protected IDataModel FloorModel { get; set; }
        protected IViewport Viewport { get; set; }
        private bool sceneCanBeShown = true;
        public bool SceneCanBeShown
        {
            get { return sceneCanBeShown; }
            set
            {
                // Turning this off hides the scene at once. Turning it back on does not show the
                // scene; ShowScene(true) is still needed.
                sceneCanBeShown = value; 
                if(!sceneCanBeShown)
                {
                    ShowScene(false);
                } 
            }
        }
    }
}
