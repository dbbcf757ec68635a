/*
 * Holds display values for one tab page and raises change notifications so bound views update. The
 * Tab property is the source: IsPinned and the private State read through it, while Title,
 * Subtitle, FileName, ToolTip, CanClose and Color are cached copies pulled from State by the
 * Update methods. RefreshAll recomputes every cached value, and HandleCommand recomputes one of
 * them, chosen by a property name. Setting Tab does not refresh these cached values, so callers
 * follow it with RefreshAll.
 */
namespace Licensing
{
    using System;
    using Prism.Mvvm;
    using System.Windows.Media;
    using Pelvilor.Common.Tabs;

    internal sealed class TabPageViewModel : BindableBase
    {
        /// <summary>
        /// Source of all derived state; it may be null until assigned, and RefreshAll checks for
        /// that.
        /// </summary>
        private ITab tab;
        private string title;
        private string subtitle;
        private string fileName;
        private string toolTip;
        private bool isFirstInAGroup;
        private bool canClose;
        private Brush color;

        public ITab Tab
        {
            get => tab;
            set
            {
                // Only a different instance counts as a change, so reassigning the same tab sends
                // no notifications.
                if (ReferenceEquals(tab, value))
                {
                    return;
                }
                tab = value;
                RaisePropertyChanged(nameof(Tab));
                // State and IsPinned are read through the tab, so their change notifications are
                // raised alongside Tab's.
                RaisePropertyChanged(nameof(State));
                RaisePropertyChanged(nameof(IsPinned));
            }
        }

        public string Title
        {
            get => title;
            private set
            {
                // Ordinal comparison skips the notification when the text is unchanged character
                // for character; null replaced by null also counts as unchanged.
                if (string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }
                title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public string Subtitle
        {
            get => subtitle;
            private set
            {
                if (string.Equals(subtitle, value, StringComparison.Ordinal))
                {
                    return;
                }
                subtitle = value;
                RaisePropertyChanged(nameof(Subtitle));
            }
        }

        public string FileName
        {
            get => fileName;
            private set
            {
                if (string.Equals(fileName, value, StringComparison.Ordinal))
                {
                    return;
                }
                fileName = value;
                RaisePropertyChanged(nameof(FileName));
            }
        }

        public string ToolTip
        {
            get => toolTip;
            private set
            {
                if (string.Equals(toolTip, value, StringComparison.Ordinal))
                {
                    return;
                }
                toolTip = value;
                RaisePropertyChanged(nameof(ToolTip));
            }
        }

        public bool IsPinned
        {
            get
            {
                // Read live from the tab rather than cached, so reading it while Tab is null
                // throws a NullReferenceException.
                return Tab.IsPinned;
            }
        }

        public bool IsFirstInAGroup
        {
            get => isFirstInAGroup;
            set
            {
                if (isFirstInAGroup == value)
                {
                    return;
                }
                isFirstInAGroup = value;
                RaisePropertyChanged(nameof(IsFirstInAGroup));
            }
        }

        public bool CanClose
        {
            get => canClose;
            set
            {
                if (canClose == value)
                {
                    return;
                }
                canClose = value;
                RaisePropertyChanged(nameof(CanClose));
            }
        }

        public Brush Color
        {
            get => color;
            set
            {
                // Reference comparison means a new Brush instance with the same color still raises
                // a notification.
                if (ReferenceEquals(color, value))
                {
                    return;
                }
                color = value;
                RaisePropertyChanged(nameof(Color));
            }
        }

        private ITabPageState State
        {
            get
            {
                return Tab.Page.State;
            }
        }

        /// <summary>
        /// Maps a changed property name to one update step; for example, "Data" reruns
        /// UpdateTooltipText. Names other than the five listed do nothing.
        /// </summary>
        public void HandleCommand(string propertyName)
        {
            if (string.Equals(propertyName, nameof(CanClose), StringComparison.Ordinal))
            {
                UpdateFileName();
            }
            else if (string.Equals(propertyName, nameof(IsPinned), StringComparison.Ordinal))
            {
                UpdateTitle();
            }
            else if (string.Equals(propertyName, "TButton", StringComparison.Ordinal))
            {
                UpdateData();
            }
            else if (string.Equals(propertyName, "TooltipText", StringComparison.Ordinal))
            {
                UpdateCanClose();
            }
            else if (string.Equals(propertyName, "Data", StringComparison.Ordinal))
            {
                UpdateTooltipText();
            }
        }

        public void RefreshAll()
        {
            // Every update step reads State through Tab, so nothing is refreshed until a tab is
            // set.
            if (Tab is null)
            {
                return;
            }
            UpdateFileName();
            UpdateTitle();
            UpdateData();
            UpdateCanClose();
            UpdateTooltipText();
        }

        private void UpdateFileName()
        {
            FileName = State.FileName;
        }

        private void UpdateTitle()
        {
            // Only module tab states supply an application name and color; for any other state,
            // Title and Color keep their previous values.
            IModuleTabPageState mtState = State as IModuleTabPageState;
            if (mtState != null)
            {
                Title = mtState.ApplicationName;
                Color = mtState.TabColor;
            }
        }

        private void UpdateTooltipText()
        {
            // As with the title, a state that is not a module tab state leaves ToolTip unchanged.
            IModuleTabPageState mtState = State as IModuleTabPageState;
            if (mtState != null)
            {
                ToolTip = mtState.ApplicationDescription;
            }
        }

        private void UpdateCanClose()
        {
            // Recomputed from the page's sub-page identifier; the setter notifies only when the
            // result changes.
            CanClose = State.SubPageIdentifier.CanClose();
        }

        private void UpdateData()
        {
            // The subtitle comes from the state's own title text, while Title holds the
            // application name.
            Subtitle = State.GetTitle();
        }
    }
}
