using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// Gives an operation of an applied template the materials and cross-sections of the template
    /// setting: its plates (and the plates of its parts) the plate material, its welds the weld
    /// material, its cleats' profile the cleat cross-section and its added members the stiffening
    /// members' cross-section. A setting that gives none of them leaves the operation's own.
    /// </summary>
    public static class AplyTemplateSettingCommand
    {
        public static void Execute(ConnectionCmdData cmdData, TemplateSetting setting)
        {
            if (cmdData != null && setting != null)
            {
                Apply(cmdData, setting, new HashSet<object>(ReferenceEqualityComparer.Instance));
            }
        }

        private static void Apply(object data, TemplateSetting setting, HashSet<object> visited)
        {
            if (data == null || !visited.Add(data))
            {
                return;
            }

            if (data is WeldData weld && !string.IsNullOrEmpty(setting.WeldMaterial))
            {
                weld.WeldMaterialName = setting.WeldMaterial;
            }

            if (data is AddedMemberData member && setting.DefaultStiffMemberCrossSectionID > 0)
            {
                member.CrossSectionType = "#" + setting.DefaultStiffMemberCrossSectionID;
            }

            foreach (PropertyInfo property in data.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || !property.CanRead)
                {
                    continue;
                }

                if (property.PropertyType == typeof(string) && property.CanWrite)
                {
                    if (property.Name == "PlateMaterialName" && !string.IsNullOrEmpty(setting.PlateMaterial))
                    {
                        property.SetValue(data, setting.PlateMaterial);
                    }
                    else if (property.Name == "ProfileName" && setting.DefaultCleatCrossSectionID > 0)
                    {
                        property.SetValue(data, "#" + setting.DefaultCleatCrossSectionID);
                    }
                }
                else if (property.PropertyType.Namespace == typeof(ConnectionCmdData).Namespace && property.PropertyType.IsClass)
                {
                    Apply(property.GetValue(data), setting, visited);
                }
                else if (typeof(IEnumerable).IsAssignableFrom(property.PropertyType) && property.PropertyType.IsGenericType
                    && property.PropertyType.GetGenericArguments()[0].Namespace == typeof(ConnectionCmdData).Namespace)
                {
                    foreach (object item in (IEnumerable)property.GetValue(data) ?? new object[0])
                    {
                        Apply(item, setting, visited);
                    }
                }
            }
        }
    }
}
