/*
 * Serializable record of a project's metadata: names, description, dates, module, product
 * category, versions, user and project info, and results name. Every property is a data member, so
 * all of them are written and read.
 */
using System;
using System.Runtime.Serialization;

namespace Pelvilor.Common
{
    [DataContract]
    public sealed class ProjectInfo
    {
        /// <summary>
        /// A const, so it is not a data member and is never serialized, unlike CurrentDataVersion.
        /// </summary>
        public const int ActualDataVersion = 3;

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime ModifiedDate { get; set; }

        [DataMember]
        public string Module { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public ProductCategory Product { get; set; }

        [DataMember]
        public int ProjectVersion { get; set; }

        [DataMember]
        public int CurrentDataVersion { get; set; }

        [DataMember]
        public string AssemblyVersion { get; set; }

        /// <summary>
        /// The declared type is an interface, so the serializer must know the concrete types of
        /// this member and of Project.
        /// </summary>
        [DataMember]
        public IUserInfo UserInfo { get; set; }

        [DataMember]
        public IProject Project { get; set; }

        [DataMember]
        public string FullResultsName { get; set; }
    }
}
