using System.Collections.Generic;
using System.Xml.Linq;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using Xunit;

namespace ZalveVan.Tests.Part008
{
    // The connection's operations and members reach the model through System.Windows and Media3D
    // geometry, which does not load on Linux; these tests cover the template rules the builder
    // applies templates by (renumbering a template's members and operations, reading part codes).
    public class TemplatesToolsTests
    {
        [Fact]
        public void ATemplatesMembersAreRenumberedToTheConnectionsAndItsIdsShifted()
        {
            string template = "<a>BeamByOperationId(1).GetPlate(2)</a><b>BeamByOperationId(2)</b><c>BeamByOperationId(CC5)</c>"
                + "<parameter_id>5</parameter_id><operation_id>0</operation_id><operation_id>3</operation_id>";

            string result = TemplatesTools.ReplaceOperationsId(template, new Dictionary<int, int> { { 1, 7 } }, 20).ToString();

            // Member 1 becomes the connection's 7, member 2 (not in the table) stays; a stiffening
            // member's reference is shifted past the operations by 1 << 30.
            Assert.Contains("BeamByOperationId(7).GetPlate(2)", result);
            Assert.Contains("BeamByOperationId(2)", result);
            Assert.Contains("BeamByOperationId(" + (5 + 20 + (1 << 30)) + ")", result);
            Assert.Contains("<parameter_id>25</parameter_id>", result);
            // Operation 0 (none) is kept, the others shifted.
            Assert.Contains("<operation_id>0</operation_id><operation_id>23</operation_id>", result);
        }

        [Fact]
        public void AnAttributesValueIsWrittenIntoTheNestedNodesOfATemplate()
        {
            var template = XDocument.Parse("<Connection><Plate><materialName orig=\"7\" type=\"x\" /></Plate></Connection>");

            TemplatesTools.AssignValueFromAttributeToNode(template, "orig", "materialName");

            XElement node = template.Root.Element("Plate").Element("materialName");
            Assert.Equal(".7", node.Value);
            Assert.Null(node.Attribute("type"));
        }

        [Fact]
        public void PartReferencesAndPlatePathsAreReadFromTheirText()
        {
            uint packed = ConnectionTools.CreatePartCode(5, 3);
            Assert.Equal(196613u, packed);
            Assert.Equal(5u, ConnectionTools.GetOperationIdCode(packed));
            Assert.Equal(3u, ConnectionTools.GetPartCode(packed));
            Assert.Equal(ConnectionModelTools.GetIdentifier(5, 3), packed);

            Assert.True(TemplatesTools.ParsePlateOfBeam("BeamByOperationId(4).GetIndexPlate(0)", out int beamId, out int plateIndex));
            Assert.Equal(4, beamId);
            Assert.Equal(0, plateIndex);
            // A plate id must be positive, an index may be 0; a path of three parts is not a plate's.
            Assert.False(TemplatesTools.ParsePlateOfBeam("BeamByOperationId(4).GetPlate(0)", out _, out _));
            Assert.False(TemplatesTools.ParsePlateOfBeam("BeamByOperationId(4).GetPlate(1).x", out _, out _));
        }
    }
}
