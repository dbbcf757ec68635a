using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrideZa.ConDesignProposer.Common;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
    /// <summary>
    /// Makes a connection's typology: the bearing member and the others in the order of their
    /// ids, each at its node (its place in that order); the typology's text lists them.
    /// </summary>
    public class ConTypologyFactory : IConTypologyFactory
    {
        private ConTypology last;

        public string OriginalID => GetConTypologyString();

        public ConTypology CreateTypology(IConnectionModel model, object settings) => Create(model, settings);

        public ConTypology Create(IConnectionModel model, object settings) => ClassifyTypology(model);

        /// <summary>The typology of the members whose ids the filter holds (of all members without one).</summary>
        public ConTypology ClassifyTypology(IConnectionModel model, IEnumerable<int> filter = null)
        {
            var typology = new ConTypology();
            var beams = model.Beams.Values.Where(b => filter == null || filter.Contains(b.Id)).OrderBy(b => b.Id).ToList();
            var bearing = beams.FirstOrDefault(b => b.IsBearing) ?? beams.FirstOrDefault();
            if (bearing != null)
            {
                typology.BearingMember = new ConTypologyMember { BeamId = bearing.Id, ConnectedBeamId = bearing.Id };
            }
            int node = 1;
            foreach (var beam in beams.Where(b => b != bearing))
            {
                typology.ConnectedMembers.Add(new ConTypologyMember { BeamId = beam.Id, ConnectedBeamId = beam.Id, NodeId = node++ });
            }
            last = typology;
            return typology;
        }

        /// <summary>The last typology made, as text: the bearing member, then the others with their nodes.</summary>
        public string GetConTypologyString()
        {
            if (last == null)
            {
                return string.Empty;
            }
            var text = new StringBuilder("B" + last.BearingMember.BeamId);
            foreach (var member in last.ConnectedMembers)
            {
                text.Append(";M" + member.BeamId + "@" + member.NodeId);
            }
            return text.ToString();
        }

        /// <summary>The last classification's result as the debug log shows it.</summary>
        public string GetDebugTypologyResults() => GetConTypologyString();
    }
}
