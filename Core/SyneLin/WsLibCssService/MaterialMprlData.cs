using System;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// A material's identity in the material and product library: the project material's id, its
    /// name, its library table and name, the code and kind it is of, and the user's edit of it.
    /// </summary>
    [Serializable]
    public class MaterialMprlData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string MprlName { get; set; }

        public Guid TableId { get; set; }

        public CodeType CountryCode { get; set; }

        public MaterialType Type { get; set; }

        /// <summary>Whether the user changed the library's values; the edited material is named by UserName.</summary>
        public bool UserEdit { get; set; }

        public string UserName { get; set; }

        public MaterialMprlData Clone() => (MaterialMprlData)MemberwiseClone();

        /// <summary>A material of the kind for the code, with no name or id yet.</summary>
        public static MaterialMprlData DefaultMaterial(CodeType code, MaterialType kind)
        {
            return new MaterialMprlData { CountryCode = code, Type = kind };
        }

        /// <summary>
        /// One library material: the same name, code, kind and user edit (an edited one under the
        /// same user's name), and the same project id when compareId.
        /// </summary>
        public static bool IsEqual(MaterialMprlData a, MaterialMprlData b, bool compareId)
        {
            if (a == null || b == null)
            {
                return a == b;
            }

            return a.Name == b.Name && a.CountryCode == b.CountryCode && a.Type == b.Type && a.UserEdit == b.UserEdit
                && (!a.UserEdit || a.UserName == b.UserName) && (!compareId || a.Id == b.Id);
        }
    }
}
