using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// Template. <c>LoadCasesModelReaction3D</c>
    /// </summary>
    public class LoadCasesModelReaction3D
    {
        /// <summary>
        /// Gets or sets the reactions for load cases.
        /// </summary>
        /// <value>
        /// The reactions load case.
        /// </value>
        [DataMember]
        public IList<LoadCasesReaction3D> ReactionsLoadCase { get; set; }

        /// <summary>
        /// Gets or sets the reactions (crosssections).
        /// </summary>
        /// <value>
        /// The sw reaction3 d.
        /// </value>
        [DataMember]
        public List<ModelSWReaction3D> ModelSWReaction3D { get; set; } = new List<ModelSWReaction3D>();
    }

    /// <summary>
    /// Reactions for load cases.<c>LoadCasesModelReaction3D.Reaction3D</c>
    /// </summary>
    [DataContract]
    public class LoadCasesReaction3D
    {
        /// <summary>
        /// Gets or sets the type of the load case.
        /// </summary>
        /// <value>
        /// The type of the load case.
        /// </value>
        [DataMember]
        public DataModel.TypeOfLoadCase TypeOfLoadCase { get; set; }

        /// <summary>
        /// Gets or sets the node reaction3 d.
        /// </summary>
        /// <value>
        /// The node reaction3 d.
        /// </value>
        [DataMember]
        public List<Reaction3D> NodeReaction3D { get; set; } = new List<Reaction3D>();

        /// <summary>
        /// Gets or sets the node sw reaction3 d.
        /// </summary>
        /// <value>
        /// The node sw reaction3 d.
        /// </value>
        [DataMember]
        public List<Reaction3DCrossSection> NodeSWReaction3D { get; set; } = new List<Reaction3DCrossSection>();
    }

    /// <summary>
    /// Reactions for crosssection. <c>LoadCasesModelReaction3D.Reaction3DCrossSection</c>
    /// </summary>
    [DataContract]
    public class ModelSWReaction3D
    {
        /// <summary>
        /// Gets or sets the model identifier.
        /// </summary>
        /// <value>
        /// The model identifier.
        /// </value>
        [DataMember]
        public int ModelId { get; set; }

        /// <summary>
        /// Gets or sets the node reaction3 d.
        /// </summary>
        /// <value>
        /// The node reaction3 d.
        /// </value>
        [DataMember]
        public List<Reaction3D> NodeReaction3D { get; set; } = new List<Reaction3D>();
    }

    /// <summary>
    /// Reactions for crosssection. <c>LoadCasesModelReaction3D.Reaction3DCrossSection</c>
    /// </summary>
    [DataContract]
    public class Reaction3DCrossSection
    {
        /// <summary>
        /// Gets or sets the name of the cross section.
        /// </summary>
        /// <value>
        /// The name of the cross section.
        /// </value>
        [DataMember]
        public string CrossSectionName { get; set; }

        /// <summary>
        /// Gets or sets the model identifier.
        /// </summary>
        /// <value>
        /// The model identifier.
        /// </value>
        [DataMember]
        public int ModelId { get; set; }

        /// <summary>
        /// Gets or sets the node reaction3 d.
        /// </summary>
        /// <value>
        /// The node reaction3 d.
        /// </value>
        [DataMember]
        public List<Reaction3D> NodeReaction3D { get; set; } = new List<Reaction3D>();
    }
}
