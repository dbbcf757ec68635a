/*
 * Serializable per-tab state for module pages. It adds subtitle, file name, project and tooltip to
 * TabPageState. Each setter skips unchanged values, comparing strings by ordinal value and the
 * project with Equals, and otherwise stores the value and calls OnPropertyChanged so bound views
 * refresh.
 */
using System;
using System.Runtime.CompilerServices;

namespace Pelvilor.Common.Tabs
{
    [Serializable]
    class ModuleTabPageState : TabPageState, IModuleTabPageState
    {
        public string Subtitle
        {
            get => m_subtitle;
            set
            {
                if (string.Equals(m_subtitle, value)) return;
                m_subtitle = value;
                OnPropertyChanged();
            }
        }

        public string FileName
        {
            get => m_fileName;
            set
            {
                if (string.Equals(m_fileName, value)) return;
                m_fileName = value;
                OnPropertyChanged();
            }
        }

        public IProject Project
        {
            get => m_project;
            set
            {
                if (Equals(m_project, value)) return;
                m_project = value;
                OnPropertyChanged();
            }
        }

        public string ToolTip
        {
            get => m_toolTip;
            set
            {
                if (string.Equals(m_toolTip, value)) return;
                m_toolTip = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// These backing fields are what gets serialized, because [Serializable] serialization
        /// works on fields rather than on properties.
        /// </summary>
        private string m_subtitle;
        private string m_fileName;
        private IProject m_project;
        private string m_toolTip;
    }
}
