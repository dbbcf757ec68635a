/*
 * Maps stored cross-section records to structural-model cross sections and keeps a set of observed
 * sections keyed by Id. The set is emptied when all entities are cleared and shrinks as single
 * entities are cleared. Change and property-change handlers look up each section's record and
 * write it to the audit under the container name.
 */
using CI.StructModel.Libraries.CrossSection;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SyneLin.WsLibCssService.LibraryEntities
{
    public class CssMap : LibEntityMapBase<int, CrossSectionData, int, CI.StructModel.Libraries.CrossSection.ICrossSection>
    {
        /// <summary>
        /// Membership is decided by Id only, through CrossSectionIdEqualityComparer.
        /// </summary>
        HashSet<ICrossSection> observevedCss;
        PrideZa.Diagnostics.IIdeaLogger ideaLogger;

        public CssMap(IWsLibEntityRepository repository, IDictionary<int, CrossSectionData> wsData) : base(repository, wsData)
        {
            ideaLogger = PrideZa.Diagnostics.IdeaLogger.GetLogger("WsLibCssService.Lib.CssMap");
            observevedCss = new HashSet<ICrossSection>(CrossSectionIdEqualityComparer.Instance);
        }
        
        public CssMap(IWsLibEntityRepository repository) : base(repository)
        {
            ideaLogger = PrideZa.Diagnostics.IdeaLogger.GetLogger("WsLibCssService.Lib.CssMap");
            observevedCss = new HashSet<ICrossSection>(CrossSectionIdEqualityComparer.Instance);
        }

        protected override void OnAllEntitiesClear()
        {
            observevedCss.Clear();
            base.OnAllEntitiesClear();
        }

        /// <summary>
        /// A null entity empties the whole set. Otherwise only the section with the same Id is
        /// removed.
        /// </summary>
        protected override void OnEntityClear(ICrossSection deletedEntity)
        {
            if (deletedEntity == null)
            {
                observevedCss.Clear();
            }
            else if (observevedCss.Contains(deletedEntity))
            {
                observevedCss.Remove(deletedEntity);
            }
            base.OnEntityClear(deletedEntity);
        }

        /// <summary>
        /// Sections without a stored record are skipped before logging and auditing.
        /// </summary>
        void El_ObjectChanged(object sender, EventArgs args)
        {
            var css = sender as ICrossSection;
            if (css == null)
            {
                return;
            }
            var data = GetDataByEntity(css);
            if (data == null)
                return;

            ideaLogger.Info($"CrossSection {css.Id} called the Changed event.");
            WriteToAudit(ContainerName, css.Id, data);

        }
        /// <summary>
        /// Unlike El_ObjectChanged, this handler passes the looked-up record to WriteToAudit
        /// without a null check.
        /// </summary>
        void OnCrossSectionChanged(object sender, PropertyChangedEventArgs e)
        {
            var css = sender as ICrossSection;
            if (css == null)
            {
                return;
            }
            ideaLogger.Info($"CrossSection {css.Id} called the PropertyChanged event.");
            WriteToAudit(ContainerName, css.Id, GetDataByEntity(css));
        }
    }

    /// <summary>
    /// Two sections are equal when their Ids match, and the Id itself is the hash. Equal sections
    /// therefore always share a hash.
    /// </summary>
    public class CrossSectionIdEqualityComparer : IEqualityComparer<ICrossSection>
    {
        static IEqualityComparer<ICrossSection> instance = null;
        /// <summary>
        /// instance is still null when this initializer runs, so Instance receives a new comparer.
        /// </summary>
        public static IEqualityComparer<ICrossSection> Instance = instance ?? (instance = new CrossSectionIdEqualityComparer());
        public bool Equals(ICrossSection x, ICrossSection y)
        {
            return x.Id == y.Id;
        }
        public int GetHashCode(ICrossSection obj)
        {
            return obj.Id;
        }
    }
}
