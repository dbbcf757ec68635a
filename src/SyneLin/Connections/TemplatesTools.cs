/*
 * Static helpers that carry a connection model to and from its template XML. GetConnectionInfo
 * gathers a model's plate and weld materials, special bolt assemblies, cross-sections, members and
 * concrete into a SourceConnectionInfo, using the reflection-based Matches to skip duplicates.
 * Templates are serialized and read with DataContractSerializer, then rewritten as plain text:
 * references such as BeamByOperationId(n) and PartByOperationId(n) are shifted or remapped by
 * string scanning, and material, shear-iron and weld-type nodes are replaced by regex or LINQ to
 * XML. AddAttributeToXmlNode and AssignValueFromAttributeToNode form a pair that moves node text
 * into an attribute and back. The Parse methods read numbers after fixed prefix lengths, so each
 * prefix string and its length constant must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Xml.Schema;

namespace SyneLin.Connections
{
	public static class TemplatesTools
	{
		public const int ShearIronCssTagLen = 19;
		public const int ColumnPathTagLen = 12;
		/// <summary>
		/// Each length is the character count of the tag or prefix it pairs with, so
		/// Substring(start + length, ...) begins at the first digit; "&lt;parameter_id&gt;" has 14
		/// characters.
		/// </summary>
		public const int ParameterIdLen = 14; //<parameter_id>12345</parameter_id>
		public const int OperationIdLen = 14; //<operation_id>12345</operation_id> or
		                                      //<operationId>12345</operationId>
		public const int PropertyIdLen = 13; //<property_id>12345</property_id>
		/// <summary>
		/// "BeamByOperationId(" and "PartByOperationId(" both have 18 characters, so one value
		/// serves for the parse offset of either prefix.
		/// </summary>
		public const int BeamByOperationLen = 18; //BeamByOperationId(12345)
		public const int PartByOperationLen = 18; //PartByOperationId(12345)
		public const int WorkPlaneByOperationLen = 23; //WorkPlaneByOperationId(12345)
		public const int ConcreteBlockByOperationLen = 27; //ConcreteBlockSupport_OPERATION_ID("12345")
		public const int GetPlateByIdLen = 9; //GetPlate(
		public const int GetPlateByInxLen = 14; //GetIndexPlate(
		/// <summary>
		/// Despite the name this is a char; the Parse and Replace methods treat the first ')' after
		/// a prefix as the end of its argument.
		/// </summary>
		public const char BracketString = ')';
		/// <summary>
		/// Separates an operation id from a part code inside an argument, as in
		/// PartByOperationId(12,2).
		/// </summary>
		public const char CommaString = ',';
		/// <summary>
		/// Separates the segments of a plate path such as BeamByOperationId(2).GetPlate(3);
		/// FunctionSeparators wraps it for Split.
		/// </summary>
		public const char DotString = '.';

		/// <summary>
		/// Receives only Debug messages from the text-rewriting methods below.
		/// </summary>
		static readonly IIdeaLogger logger = LoggerFactory.Logger("ConnectionTemplates");

		/// <summary>
		/// Prefixes searched for in template text; each must keep the length given by its matching
		/// constant above, or the parsed numbers shift.
		/// </summary>
		public static readonly string BeamByOperation = "BeamByOperationId(";
		public static readonly string PartByOperation = "PartByOperationId(";
		public static readonly string WorkPlaneByOperation = "WorkPlaneByOperationId(";
		public static readonly string ConcreteBlockByOperation = "ConcreteBlockSupport_OPERATION_ID(\"12345\")";
		public static readonly string GetIndexPlate = "GetIndexPlate(";
		public static readonly string GetPlateById = "GetPlate(";

		/// <summary>
		/// The self-closing nil tag is used as the opening text of the replacement; the short form,
		/// without a closing '&gt;', is the stem the regexes are built on.
		/// </summary>
		public static readonly string PltMaterialNameBeginTag = "<materialName i:nil=\"true\" />";
		public static readonly string PltMaterialNameBeginTag_short = "<materialName";
		public static readonly string PltMaterialNameEndTag = "</materialName>";
		public static readonly string DefaultPltMaterialTag = "<materialName>S 355</materialName>";

		/// <summary>
		/// These weld tags have the same text as the plate tags, so the plate and weld rewrites act
		/// on the same materialName elements in whatever XML they receive.
		/// </summary>
		public static readonly string WeldMaterialNameBeginTag = "<materialName i:nil=\"true\" />";
		public static readonly string WeldMaterialNameBeginTag_short = "<materialName";
		public static readonly string WeldMaterialNameEndTag = "</materialName>";
		public static readonly string DefaultWeldMaterialTag = "<materialName>S 235</materialName>";
		/// <summary>
		/// Same text as DefaultPltMaterialTag, so ReplaceNullMaterialOfWelds also replaces that
		/// exact plate text wherever it appears.
		/// </summary>
		public static readonly string DefaultWeldMaterialTag2 = "<materialName>S 355</materialName>";

		public static readonly string ConPltMaterialNameBeginTag = "<materialName i:nil=\"true\" />";
		public static readonly string ConPltMaterialNameEndTag = "</materialName>";
		public static readonly string DefaultConPltMaterialTag = "<materialName>C 30/37</materialName>";

		/// <summary>
		/// Anchor and fastener name tags share this text; the element name alone cannot tell them
		/// apart.
		/// </summary>
		public static readonly string DefaultAnchorName = "<Name i:nil=\"true\" />";
		public static readonly string AnchorNameBeginTag = "<Name>";
		public static readonly string AnchorNameEndTag = "</Name>";
		public static readonly string DefaultAnchorNameTag = "<Name>DEAOV_20_160_qBrVk_HAS_8.8</Name>";

		public static readonly string DefaultFastenerName = "<Name i:nil=\"true\" />";
		public static readonly string FastenerNameBeginTag = "<Name>";
		public static readonly string FastenerNameEndTag = "</Name>";
		public static readonly string DefaultFastenerNameTag = "<Name>M24 8.8</Name>";

		public static readonly string DefaultShearIronCss = "<shearAngleSectionOrEmpty i:nil=\"true\" />";
		public static readonly string ShearIronCssBeginTag = "<shearAngleSectionOrEmpty />";
		public static readonly string ShearIronCssBeginTag_short = "<shearAngleSectionOrEmpty";
		public static readonly string ShearIronCssEndTag = "</shearAngleSectionOrEmpty>";

		public static readonly string ColumnPathBeginTag = "<path>";
		public static readonly string ColumnPathEndTag =   "</path>";
		/// <summary>
		/// The numeric content of these three tags is what ReplaceOperationsId offsets when it is
		/// given a positive actualOperationId.
		/// </summary>
		public static readonly string ColumnParameterIdBeginTag = "<parameter_id>";
		public static readonly string ColumnParameterIdEndTag =   "</parameter_id>";
		public static readonly string ColumnOperationIdBeginTag = "<operation_id>";
		public static readonly string ColumnOperationIdEndTag =   "</operation_id>";
		public static readonly string ColumnPropertyIdBeginTag = "<property_id>";
		public static readonly string ColumnPropertyIdEndTag =   "</property_id>";

		/// <summary>
		/// Passed to string.Split by ParsePlateOfBeam, so a plate path splits at every dot.
		/// </summary>
		public static readonly char[] FunctionSeparators = new char[] { DotString };

		public static readonly string OrigPlateMatId = "<MaterialProperties i:nil=\"true\" />";
		public static readonly string PlateMaterialName = "materialName";

		public static readonly string ConPltMaterialName = "materialName";

		public static readonly string OrigElectrodeId = "<MaterialProperties i:nil=\"true\" />";
		public static readonly string WeldMaterialName = "materialName";

		public static readonly string OrigCssId = "<Shape i:nil=\"true\" />";
		public static readonly string ProfileName = "ProfileName";
		public static readonly string CrossSectionType = "<crossSectionType>";
		public static readonly string ShearIronCssName = "ShearIronCss";
		public static readonly string OrigBoltAssemblyId = "<Assembly i:nil=\"true\" />";

		public static readonly string FastenerName = "FastenerName";
		public static readonly string OrigAnchorId = "<Assembly i:nil=\"true\" />";
		/// <summary>
		/// AddAttributeToXmlNode compares its nodeName with this value to skip empty Name nodes.
		/// </summary>
		public static readonly string AnchorName = "Name";
		
		public static readonly string OrigConcreteMatId = "<materialProperties i:nil=\"true\" />";
		public static readonly string MatConcreteName = "materialName";

		public static readonly string PlateMaterialInTemplate = "materialPropertiesFromMaterialLibrary";

		public static readonly string ElectrodeInTemplate = "MaterialProperties";

		public static readonly string BoltAssemblyInTemplate = "Assembly";

		public static readonly string CrossSectionInTemplate = "Shape";

		public static readonly string MemberInTemplate = "Member";
		/// <summary>
		/// The leading slash is part of the text ReplaceShearIron searches backwards for, so it
		/// finds only references written after a '/' in a path.
		/// </summary>
		public static readonly string BeamByOperationId = "/BeamByOperationId(";
		/// <summary>
		/// Marks a BeamByOperationId argument as a stiffening member; ReplaceOperationsId writes it
		/// on export and reads it, case-insensitively, on apply.
		/// </summary>
		public static readonly string StiffeningMemberPrefix = "CC";

		#region AddAttributeToXmlNode
		/// <summary>
		/// Add attribute to node(s) in xml
		/// </summary>
		/// <param name="templateAsXml">xml template as string</param>
		/// <param name="newAttributeName">new attribute name</param>
		/// <param name="nodeName">node name</param>
		/// <param name="addNillAttribute">if add operation id to nil = "true"</param>
		/// <returns> string builder containing template in xml </returns>
		public static StringBuilder AddAttributeToXmlNode(string templateAsXml, string newAttributeName,
				string nodeName, bool addNillAttribute, string defaultNodeValue = "")
		{
			// LoadXml throws XmlException on malformed text, and nothing here catches it.
			var xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(templateAsXml);

			string nodeValue;

			// GetElementsByTagName matches on the qualified name and searches the whole tree under
			// the root, so every element with that name is processed, at any depth.
			foreach (XmlElement item in xmlDoc.DocumentElement.GetElementsByTagName(nodeName))
			{
				nodeValue = item.InnerText;
				// Only for Name nodes is empty text skipped; any other empty node still gets the
				// new attribute with an empty value, which AssignValueFromAttributeToNode later
				// turns back into an emptied node.
				if (nodeName == AnchorName)
				{
					if (string.IsNullOrEmpty(item.InnerText))
					{
						continue;
					}
				}

				// Any dot drops the first character, whatever it is; this undoes the ".n" form
				// that AssignValueFromAttributeToNode writes, so ".12" becomes "12".
				if (nodeValue.Contains("."))
					nodeValue = nodeValue.Substring(1);
				if (addNillAttribute)
				{
					// IsEmpty = true removes the element's content; the appended attribute is an
					// XML Schema instance type attribute with prefix p1 and a fixed value, and
					// AssignValueFromAttributeToNode removes it again by its local name "type".
					item.IsEmpty = true;
					XmlAttribute nillAttribute = xmlDoc.CreateAttribute("p1", "type", "http://www.w3.org/2001/XMLSchema-instance");
					nillAttribute.Value = "ArrayOficAnchorRestr";
					item.Attributes.Append(nillAttribute);
				}

				// Runs after the emptying step, so a non-empty default refills the node even when
				// addNillAttribute is true.
				if (!string.IsNullOrEmpty(defaultNodeValue))
				{
					item.InnerText = defaultNodeValue;
				}

				// The attribute holds the text read before any emptying or default, so the
				// original value survives the node change and can be restored later.
				XmlAttribute attribute = xmlDoc.CreateAttribute(newAttributeName);
				attribute.Value = nodeValue;
				item.Attributes.Append(attribute);
			}

			// Reparsing through XDocument writes indented output without the XML declaration.
			return new StringBuilder(XDocument.Parse(xmlDoc.InnerXml).ToString());
		}
		#endregion

		#region GetConnectionInfo
		/// <summary>
		/// Builds the info about the source connection required for applying the template.
		/// </summary>
		/// <param name="model">connection model</param>
		/// <returns>connection source data for template</returns>
		public static SourceConnectionInfo GetConnectionInfo(IConnectionModel model)
		{
			// Each section below returns ret as soon as its target list is null, leaving every
			// later section unfilled, so the order of sections decides what a partly set-up result
			// carries.
			SourceConnectionInfo ret = new SourceConnectionInfo();
			MaterialsInTemplate materials = ret.MaterialsInTemplate;
			if (!materials.Exist())
			{
				return ret;
			}

			// Distinct relies on the material objects' own equality; Matches then removes entries
			// that are equal by value.
			IEnumerable<IMaterial> plateMaterials = model.GetPlates().Select(c => c.Material).Distinct();

			List<PlateMaterialInTemplate> plateMaterial_Material = materials.MaterialsPlate;
			if (!plateMaterial_Material.Exist())
			{
				return ret;
			}

			foreach (IMaterial plateMaterial in plateMaterials)
			{
				PlateMaterialInTemplate newPlateMaterialInTemplate;
				// Only steel, welding and timber materials are recorded; a plate material of any
				// other kind is skipped.
				switch (plateMaterial)
				{
					case IMatSteel item:
					{
						newPlateMaterialInTemplate = new PlateMaterialInTemplate();
						int id = item.Id;
						// For steel the numeric id is stored as text, while welding material
						// (below) uses its name as the id, so both kinds fit the same string
						// field.
						newPlateMaterialInTemplate.PlateSteelGradeId = id.ToString();
						newPlateMaterialInTemplate.SteelGrade = item.Name;
						newPlateMaterialInTemplate.MaterialName = item.ComponentType;

						if (!plateMaterial_Material.Any(c => TemplatesTools.Matches(c, newPlateMaterialInTemplate)))
							plateMaterial_Material.Add(newPlateMaterialInTemplate);

						break;
					}
					case IWeldingMaterial item:
					{
						newPlateMaterialInTemplate = new PlateMaterialInTemplate();
						newPlateMaterialInTemplate.PlateSteelGradeId = item.Name;
						newPlateMaterialInTemplate.SteelGrade = item.Name;
						newPlateMaterialInTemplate.MaterialName = item.ComponentType;

						if (!plateMaterial_Material.Any(c => Matches(c, newPlateMaterialInTemplate)))
							plateMaterial_Material.Add(newPlateMaterialInTemplate);

						break;
					}
					case IMatTimber item:
					{
						List<TimberMaterialInTemplate> timberMaterial_Material = materials.MaterialsTimber;

						// A null timber list ends the whole method here, even in the middle of the
						// plate loop, so welds, assemblies, sections, members and concrete are not
						// collected.
						if (!Exist(timberMaterial_Material))
							return ret;

						TimberMaterialInTemplate timberMaterialInTemplate = new TimberMaterialInTemplate
						{
							MaterialId = item.Id,
							Name = item.Name,
							MaterialType = item.Type,
							Grade = item.StrengthClass
						};

						if (!timberMaterial_Material.Any(c => Matches(c, timberMaterialInTemplate)))
						{
							timberMaterial_Material.Add(timberMaterialInTemplate);
						}
						break;
					}
				}
			}

			// ToList fixes the sequence, so the Count and ElementAt calls in the loop read it once
			// and index it by position.
			IEnumerable<IWeld> weldsInModel = model.GetWelds().Distinct().ToList();
			List<ElectrodeInTemplate> electrodeInTemplate = materials.MaterialsElectrode;
			if (!Exist(electrodeInTemplate))
				return ret;

			for (int i = 0; i < weldsInModel.Count(); i++)
			{
				ElectrodeInTemplate electrode = new ElectrodeInTemplate();

				// A weld material of any other kind leaves the electrode with its default values;
				// it is still compared and may be added.
				switch (weldsInModel.ElementAt(i).Material)
				{
					case IMatSteel item:
						electrode.ElectrodeSteelGradeId = item.Id.ToString();
						electrode.SteelGrade = item.Name;
						electrode.MaterialType = item.Type;
						break;
					case IWeldingMaterial item:
						electrode.ElectrodeSteelGradeId = item.Name;
						electrode.SteelGrade = item.Name;
						electrode.MaterialType = item.Type;
						break;
				}

				if (!electrodeInTemplate.Any(c => Matches(c, electrode)))
					electrodeInTemplate.Add(electrode);
			}

			List<BoltAssemblyInTemplate> specialAssemblies = materials.MaterialsSpecial;
			if (!Exist(specialAssemblies))
				return ret;

			foreach (IFastenerGrid grid in model.GetFastenerGrids())
			{
				IConnectorProperties specialConnectorProp = grid.GetSpecialConnectorProperties();

				// Only operations whose name contains a dot give a group index; for ".3",
				// Substring(1) gives "3" and the group index is 3, and Convert.ToInt32 throws
				// FormatException if the rest is not a number.
				string prefix = (grid.Operation as IFastening).Name;

				if (prefix.Contains("."))
				{
					int groupIndex = Convert.ToInt32(prefix.Substring(1));
					
					BoltAssemblyInTemplate boltAssembly = new BoltAssemblyInTemplate
					{
						GroupIndex = groupIndex,
						Id = specialConnectorProp.GetId(),
						Diameter = specialConnectorProp.GetDiameter(),
						Fy = specialConnectorProp.GetYieldStrength()
					};
					if (!specialAssemblies.Any(c => TemplatesTools.Matches(c, boltAssembly)))
					{
						specialAssemblies.Add(boltAssembly);
					}
				}
			}

			IEnumerable<ICrossSection> crossSections = model.GetBeams().Select(c => c.CrossSection);
			// Unlike the other sections, this list is read from ret itself rather than from
			// MaterialsInTemplate.
			List<CrossSectionInTemplate> crossSectionInTemplates = ret.MaterialsCrossSection;
			if (!Exist(crossSectionInTemplates))
				return ret;

			foreach (ICrossSection crossSection in crossSections)
			{
				CrossSectionInTemplate crossSectionInTemplate = new CrossSectionInTemplate();
				crossSectionInTemplate.Id = crossSection.Id;
				crossSectionInTemplate.Name = crossSection.Name;
				crossSectionInTemplate.CrossSectionType = crossSection.CrossSectionType;
				crossSectionInTemplate.BoundingRect = crossSection.BoundingRect;

				// Matches compares only the width and height of BoundingRect, so sections that
				// agree in id, name, type and size count as one, whatever their rectangle
				// position.
				if (!crossSectionInTemplates.Any(c => Matches(c, crossSectionInTemplate)))
					crossSectionInTemplates.Add(crossSectionInTemplate);
			}

			IEnumerable<IConnectedBeam> members = model.GetBeams();

			List<MemberInTemplate> memberInTemplates = ret.MaterialsMember;
			if (!Exist(memberInTemplates))
				return ret;

			foreach (IConnectedBeam member in members)
			{
				MemberInTemplate memberInTemplate = new MemberInTemplate();

				memberInTemplate.MemberId = member.GetId();
				memberInTemplate.MemberName = member.GetName();
				memberInTemplate.MaterialId = member.Material.Id;
				memberInTemplate.CrossSectionId = member.CrossSection.Id;
				var transform = member.Transform;
				// The origin and the three axes are copied component by component from the member
				// transform into the template's own Lcs types.
				LcsOrigin lcsOrigin = new LcsOrigin
				{
					X = transform.GetTotalOffset().X,
					Y = transform.GetTotalOffset().Y,
					Z = transform.GetTotalOffset().Z
				};
				
				LcsAxis memberX = new LcsAxis
				{
					X = transform.GetMX().X,
					Y = transform.GetMX().Y,
					Z = transform.GetMX().Z,
				};
				LcsAxis memberY = new LcsAxis
				{ 
					X = transform.GetMY().X,
					Y = transform.GetMY().Y,
					Z = transform.GetMY().Z
				};
				LcsAxis memberZ = new LcsAxis
				{
					X = transform.GetMZ().X,
					Y = transform.GetMZ().Y,
					Z = transform.GetMZ().Z,
				};
				Lcs lcs = new Lcs();
				lcs.Position = lcsOrigin;
				lcs.XAxis = memberX;
				lcs.YAxis = memberY;
				lcs.ZAxis = memberZ;

				memberInTemplate.Lcs = lcs;

				// A member is added only if Matches finds no equal entry; Matches returns false
				// for any property value that is not an int, double, string, CrossSectionType or
				// Rect.
				if (!memberInTemplates.Any(c => TemplatesTools.Matches(c, memberInTemplate)))
					memberInTemplates.Add(memberInTemplate);
			}

			// Concrete materials are taken from every concrete block without Distinct; the Matches
			// check below removes value duplicates.
			IEnumerable<IMatConcrete> plateMaterialsConcrete = model.GetConcreteBlocks().Select(c => c.Material);

			List<ConcreteMaterialInTemplate> concreteMaterial_Material = materials.MaterialsConcrete;
			if (!Exist(concreteMaterial_Material))
				return ret;

			foreach (IMatConcrete plateMaterial in plateMaterialsConcrete)
			{
				ConcreteMaterialInTemplate newConcreteMaterialInTemplate = new ConcreteMaterialInTemplate();
				newConcreteMaterialInTemplate.ConcreteId = plateMaterial.Id;
				newConcreteMaterialInTemplate.MaterialName = plateMaterial.Name;
				newConcreteMaterialInTemplate.MaterialType = plateMaterial.Type;

				if (!concreteMaterial_Material.Any(c => TemplatesTools.Matches(c, newConcreteMaterialInTemplate)))
					concreteMaterial_Material.Add(newConcreteMaterialInTemplate);
			}
			// This point is reached only when every list checked above exists.
			return ret;
		}
		#endregion GetConnectionInfo

		#region Matches
		/// <summary>
		/// Determines whether the current instance equals to other instance
		/// </summary>
		/// <param name="lhs">current instance</param>
		/// <param name="other">other instance</param>
		/// <returns>True if the current instance equals to other instance else false</returns>
		private static bool Matches<T>(T lhs, T other) where T : class
		{
			// Objects match only if their runtime types are identical; the generic type T alone is
			// not enough.
			Type lhsType = lhs.GetType();
			Type otherType = other.GetType();
			if (lhsType != otherType)
			{
				return false;
			}

			// Both arrays come from the same runtime type, so index i names the same property in
			// each.
			var lhsProperties = lhs.GetType().GetProperties();
			var otherProperties = other.GetType().GetProperties();
			for (int i = 0; i < lhsProperties.Length; i++)
			{
				PropertyInfo lhsPropertyInfo = lhsProperties[i];
				PropertyInfo otherPropertyInfo = otherProperties[i];
				object lhsValue = lhsPropertyInfo.GetValue(lhs, null);
				object otherValue = otherPropertyInfo.GetValue(other, null);
				// A null value fails every type pattern and falls to default, so any object with a
				// null property never matches, not even itself, and callers add it again.
				switch (lhsValue)
				{
					case int value:
					{
						int otherValueInt = (int)otherValue;
						if (value != otherValueInt)
						{
							return false;
						}

						break;
					}
					case double d:
					{
						double otherValueDouble = (double)otherValue;
						// Exact equality with no tolerance; AlmostEqual is not used here.
						if (d != otherValueDouble)
						{
							return false;
						}

						break;
					}
					case string s:
					{
						// String equality is ordinal and case-sensitive, so "S 355" and "s 355"
						// differ.
						if (s != (string)otherValue)
						{
							return false;
						}
						break;
					}
					case CI.StructModel.Libraries.CrossSection.CrossSectionType cst:
					{
						if (cst != (CI.StructModel.Libraries.CrossSection.CrossSectionType)otherValue)
						{
							return false;
						}
						break;
					}
					case System.Windows.Rect rect:
					{
						var otherValueRect = (System.Windows.Rect)otherValue;
						// Only size is compared; X and Y of the rectangle are ignored.
						if (rect.Width != otherValueRect.Width ||
						    rect.Height != otherValueRect.Height)
						{
							return false;
						}

						break;
					}
					default:
					{
						// Any other property type, including other enums and nested objects, makes
						// the result false, so objects with such a property are never treated as
						// equal.
						return false;
					}
				}
			}

			return true;
		}
		#endregion Matches

		#region AssignValueFromAttributeToNode
		/// <summary>
		/// Assign value from attribute to node(s) in xml
		/// </summary>
		/// <param name="xDoc">(XDocument) xml document</param>
		/// <param name="sourceAttributeName">(string) source attribute name</param>
		/// <param name="targetNodeName">(string) target node name</param>
		public static void AssignValueFromAttributeToNode(XDocument xDoc, string sourceAttributeName, string targetNodeName)
		{
			// ToList takes the list of targets before any node is changed.
			var targetNodes = xDoc.Descendants().Where(c => c.Name.LocalName == targetNodeName).ToList();

			foreach (var targetNode in targetNodes)
			{
				var attributes = targetNode.Attributes();
				// Attribute and node names are matched by local name only, so namespace prefixes
				// do not matter.
				var sourceAttribute = attributes.FirstOrDefault(c => c.Name.LocalName == sourceAttributeName);
				if (sourceAttribute != null)
				{
					var sourceValue = sourceAttribute.Value;
					// An empty attribute value removes the attribute and clears the node, the
					// reverse of an empty node stored by AddAttributeToXmlNode.
					if(String.IsNullOrEmpty(sourceValue))
					{
						sourceAttribute.Remove();
						targetNode.SetValue(String.Empty);
					}
					else
					{
						// Integer values get a leading dot and others are kept as they are: "12"
						// becomes ".12", the form AddAttributeToXmlNode strips back to "12".
						bool isId = int.TryParse(sourceValue, out var idInTemplate);
						targetNode.SetValue(isId ? "." + idInTemplate : sourceValue);
						
						// Removes a type attribute such as the p1:type one written by
						// AddAttributeToXmlNode; the source attribute itself stays on the node in
						// this branch.
						var typeAttribute = attributes.FirstOrDefault(c => c.Name.LocalName == "type");
						typeAttribute?.Remove();
					}
				}
			}
		}
		#endregion AssignValueFromAttributeToNode

		/// <summary>
		/// True when the two values differ by no more than the tolerance (CI.Extension.IsEqual's rule).
		/// </summary>
		public static bool AlmostEqual(double value, double other, double tolerance) => CI.Extension.IsEqual(value, other, tolerance);

		/// <summary>
		/// Extension form of a null test, used on the template lists and on the model member found
		/// by ReplaceShearIron.
		/// </summary>
		public static bool Exist<T>(this T instance) where T : class
		{
			return instance != null;
		}

		#region TemplateToStringBuilder
		/// <summary>
		/// Create string representation of connection template
		/// </summary>
		/// <param name="template">template of the connection</param>
		/// <returns>string representing template (xml)</returns>
		public static StringBuilder TemplateToStringBuilder(ConnectionTemplate template)
		{
			// The known types from ConnectionRegistration.CommandDataTypes must be the same ones
			// XmlToTemplate uses, or the written XML cannot be read back.
			DataContractSerializer serializer = new DataContractSerializer(typeof(ConnectionTemplate), ConnectionRegistration.CommandDataTypes);

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = false;    //příznak pro zapsání do výstupu řádku <?xml version="1.0" encoding="utf-16"?>
			// Output goes to a StringBuilder, so the text is UTF-16, and the declaration written
			// names that encoding.
			settings.Encoding = System.Text.Encoding.Unicode;
			settings.Indent = true;

			StringBuilder sb = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(sb, settings))
			{
				serializer.WriteObject(writer, template);
				writer.Close();
			}
			return sb;
		}
		#endregion TemplateToStringBuilder

		#region XmlToTemplate
		/// <summary>
		/// Create connection template from xml
		/// </summary>
		/// <param name="xmlString">xml containing template of the connection</param>
		/// <returns>string representing </returns>
		public static ConnectionTemplate XmlToTemplate(string xmlString)
		{
			// Uses the same known-type list as TemplateToStringBuilder; ReadObject throws if the
			// XML root or a contained type does not fit ConnectionTemplate.
			DataContractSerializer serializer = new DataContractSerializer(typeof(ConnectionTemplate), ConnectionRegistration.CommandDataTypes);
			ConnectionTemplate res;
			using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(xmlString)))
			{
				res = (ConnectionTemplate)serializer.ReadObject(reader);
			}

			return res;
		}
		#endregion XmlToTemplate

		#region ReplacePartOperationsId
		/// <summary>
		/// Replaces PartByOperation references with actualOperationsId values
		/// </summary>
		/// <param name="sequenceInXml">The sequence in xml.</param>
		/// <param name="actualOperationsId">Default value is zero.</param>
		/// <returns>StringBuilder</returns>
		public static StringBuilder ReplacePartOperationsId(string sequenceInXml, int actualOperationsId)
		{
			StringBuilder sb = new StringBuilder();
			int indxSt = 0;
			// The scan covers the string from start to end; text between references is copied
			// unchanged.
			int indxFin = sequenceInXml.IndexOf(TemplatesTools.PartByOperation, indxSt);
			while (indxFin > 0)
			{
				sb.Append(sequenceInXml.Substring(indxSt, indxFin - indxSt));
				int indxEnd = sequenceInXml.IndexOf(TemplatesTools.BracketString, indxFin);
				// The argument must be a single unsigned integer, the packed operation-and-part
				// code; a comma form such as "12,2" makes Convert.ToUInt32 throw FormatException.
				uint code = Convert.ToUInt32(sequenceInXml.Substring(indxFin + TemplatesTools.PartByOperationLen, indxEnd - (indxFin + TemplatesTools.PartByOperationLen)));
				uint oIdCode = ConnectionTools.GetOperationIdCode(code);
				uint pId = ConnectionTools.GetPartCode(code);
				// Only the operation half is shifted and the part code is kept: with operation 5,
				// part 2 and actualOperationsId 100, the rebuilt code holds operation 105 and part
				// 2.
				uint oId = ConnectionTools.CreatePartCode(oIdCode + (uint)actualOperationsId, pId);
				sb.Append(TemplatesTools.PartByOperation);
				sb.Append(oId);
				sb.Append(TemplatesTools.BracketString);
				// Scanning resumes just after the ')' that closed this reference.
				indxSt = indxEnd + 1;
				indxFin = sequenceInXml.IndexOf(TemplatesTools.PartByOperation, indxSt);
			}
			// Appends the tail after the last reference, or the whole string when none was found.
			sb.Append(sequenceInXml.Substring(indxSt, sequenceInXml.Length - indxSt));
			return sb;
		}
		#endregion ReplacePartOperationsId

		#region ReplaceOperationsId
		/// <summary>
		/// Replaces BeamByOperation references with value of conversionTable
		/// </summary>
		/// <param name="sequenceInXml">The sequence in xml.</param>
		/// <param name="conversionTable">The conversion table.</param>
		/// <param name="actualOperationId">Default value is zero.</param>
		/// <param name="isTemplateApplying">If false operationId (int) keep high value used by BeamPartId.</param>
		/// <returns>StringBuilder</returns>
		public static StringBuilder ReplaceOperationsId(string sequenceInXml, Dictionary<int,int> conversionTable, int actualOperationId = 0, bool isTemplateApplying = true)
		{
			logger.Debug("ReplaceOperationsId",null);
			StringBuilder sb = new StringBuilder();
			int indxSt = 0;
			int indxFin = sequenceInXml.IndexOf(TemplatesTools.BeamByOperation, indxSt);
			while (indxFin > 0)
			{
				sb.Append(sequenceInXml.Substring(indxSt, indxFin - indxSt));
				// The argument runs from just after the 18-character prefix up to the first ')'
				// that follows it.
				int indxBracket = sequenceInXml.IndexOf(TemplatesTools.BracketString, indxFin);
				string operationId = sequenceInXml.Substring(indxFin + TemplatesTools.BeamByOperationLen,
					indxBracket - (indxFin + TemplatesTools.BeamByOperationLen));
				if (operationId.StartsWith(StiffeningMemberPrefix, StringComparison.InvariantCultureIgnoreCase))
				{
					int stiffeningMemberId = 
						Convert.ToInt32(
							operationId.Substring(StiffeningMemberPrefix.Length,
								operationId.Length - StiffeningMemberPrefix.Length)) + actualOperationId + (1 << 30);
					sb.Append(TemplatesTools.BeamByOperation);
					sb.Append(stiffeningMemberId);
					sb.Append(TemplatesTools.BracketString);
				}
				else
				{
					var parsedOperationId = Convert.ToInt32(operationId);
					// When exporting rather than applying, a value above 65535 is a packed code;
					// it is rewritten as "CC" plus its operation id, which the "CC" branch above
					// turns back into a high value on the next apply.
					if (!isTemplateApplying && parsedOperationId > 65535)
					{
						uint newOperationId = ConnectionTools.GetOperationIdCode((uint) parsedOperationId);
						sb.Append(TemplatesTools.BeamByOperation);
						sb.Append(StiffeningMemberPrefix + newOperationId);
						sb.Append(TemplatesTools.BracketString);
					}
					else if (conversionTable.TryGetValue(parsedOperationId , out var newOpId))
					{
						sb.Append(TemplatesTools.BeamByOperation);
						sb.Append(newOpId);
						sb.Append(TemplatesTools.BracketString);
					}
					else
						sb.Append(sequenceInXml.Substring(indxFin, indxBracket + 1 - indxFin));
				}

				indxSt = indxBracket + 1;
				indxFin = sequenceInXml.IndexOf(TemplatesTools.BeamByOperation, indxSt);
			}
			sb.Append(sequenceInXml.Substring(indxSt, sequenceInXml.Length - indxSt));
			// The tag offsets run only for a positive actualOperationId, and each pass rebuilds
			// the string produced by the previous one.
			if (actualOperationId > 0)
			{
				sequenceInXml = sb.ToString();
				sb = new StringBuilder();
				indxSt = 0;
				indxFin = sequenceInXml.IndexOf(TemplatesTools.ColumnParameterIdBeginTag, indxSt);
				while (indxFin > 0)
				{
					sb.Append(sequenceInXml.Substring(indxSt, indxFin - indxSt));
					int indxEnd = sequenceInXml.IndexOf(TemplatesTools.ColumnParameterIdEndTag, indxFin);
					int code = Convert.ToInt32(sequenceInXml.Substring(indxFin + TemplatesTools.ParameterIdLen,
						indxEnd - (indxFin + TemplatesTools.ParameterIdLen)));
					sb.Append(TemplatesTools.ColumnParameterIdBeginTag);
					// Parameter ids are always shifted: <parameter_id>7</parameter_id> with
					// actualOperationId 100 becomes <parameter_id>107</parameter_id>.
					sb.Append(code + actualOperationId);
					sb.Append(TemplatesTools.ColumnParameterIdEndTag);
					// Jumps past the whole end tag so the next search does not find text already
					// written.
					indxSt = indxEnd + TemplatesTools.ColumnParameterIdEndTag.Length;
					indxFin = sequenceInXml.IndexOf(TemplatesTools.ColumnParameterIdBeginTag, indxSt);
				}
				sb.Append(sequenceInXml.Substring(indxSt, sequenceInXml.Length - indxSt));
				indxSt = 0;
				sequenceInXml = sb.ToString();
				sb = new StringBuilder();
				indxFin = sequenceInXml.IndexOf(TemplatesTools.ColumnPropertyIdBeginTag, indxSt);
				while (indxFin > 0)
				{
					sb.Append(sequenceInXml.Substring(indxSt, indxFin - indxSt));
					int indxEnd = sequenceInXml.IndexOf(TemplatesTools.ColumnPropertyIdEndTag, indxFin);
					int code = Convert.ToInt32(sequenceInXml.Substring(indxFin + TemplatesTools.PropertyIdLen,
						indxEnd - (indxFin + TemplatesTools.PropertyIdLen)));
					sb.Append(TemplatesTools.ColumnPropertyIdBeginTag);
					sb.Append(code + actualOperationId);
					sb.Append(TemplatesTools.ColumnPropertyIdEndTag);
					indxSt = indxEnd + TemplatesTools.ColumnPropertyIdEndTag.Length;
					indxFin = sequenceInXml.IndexOf(TemplatesTools.ColumnPropertyIdBeginTag, indxSt);
				}
				sb.Append(sequenceInXml.Substring(indxSt, sequenceInXml.Length - indxSt));
				indxSt = 0;
				sequenceInXml = sb.ToString();
				sb = new StringBuilder();
				indxFin = sequenceInXml.IndexOf(TemplatesTools.ColumnOperationIdBeginTag, indxSt);
				while (indxFin > 0)
				{
					sb.Append(sequenceInXml.Substring(indxSt, indxFin - indxSt));
					int indxEnd = sequenceInXml.IndexOf(TemplatesTools.ColumnOperationIdEndTag, indxFin);
					int code = Convert.ToInt32(sequenceInXml.Substring(indxFin + TemplatesTools.OperationIdLen,
						indxEnd - (indxFin + TemplatesTools.OperationIdLen)));
					sb.Append(TemplatesTools.ColumnOperationIdBeginTag);
					// Only positive operation ids are shifted; zero and negative values are kept
					// as they are.
					if (code > 0)
					{
						sb.Append(code + actualOperationId);
					}
					else
					{
						sb.Append(code);
					}

					sb.Append(TemplatesTools.ColumnOperationIdEndTag);
					indxSt = indxEnd + TemplatesTools.ColumnOperationIdEndTag.Length;
					indxFin = sequenceInXml.IndexOf(TemplatesTools.ColumnOperationIdBeginTag, indxSt);
				}
				sb.Append(sequenceInXml.Substring(indxSt, sequenceInXml.Length - indxSt));
			}

			return sb;
		}
		#endregion ReplaceOperationsId

		#region SetMaterialOfPlates
		/// <summary>
		/// Replaces SteelType in all plates in sequenceInXml with specified value
		/// </summary>
		/// <param name="xmlBuilder">The sequence in xml.</param>
		/// <param name="material">The plate material name.</param>
		/// <returns>StringBuilder</returns>
		public static StringBuilder SetMaterialOfPlates(System.Text.StringBuilder xmlBuilder, string material)
		{
			logger.Debug($"SetMaterialOfPlates: ReplaceSteelTypeInPlates {material},", null);
			Regex regex = new Regex(String.Concat(@"(<",PltMaterialNameBeginTag_short, @"[ ]*>)(.+?)", PltMaterialNameEndTag));
			string newMaterialName = String.Concat(PltMaterialNameBeginTag, material, PltMaterialNameEndTag);
			// Each pass works on a new StringBuilder built from ToString, so the caller's builder
			// is left unchanged and the returned one is a new instance.
			xmlBuilder = new StringBuilder(regex.Replace(xmlBuilder.ToString(), newMaterialName));
			// The second pattern allows any attributes inside the opening tag, the first only
			// spaces; both replacements are the same text built from PltMaterialNameBeginTag, the
			// material and the end tag.
			Regex regex_nil = new Regex(String.Concat(@"(<",PltMaterialNameBeginTag_short, @"[ ]*[^>]*>)"));
			newMaterialName = String.Concat(PltMaterialNameBeginTag, material, PltMaterialNameEndTag);
			xmlBuilder = new StringBuilder(regex_nil.Replace(xmlBuilder.ToString(), newMaterialName));
			return xmlBuilder;
		}
		#endregion SetMaterialOfPlates

		#region SetMaterialOfWelds
		/// <summary>
		/// Replaces SteelType in all welds in sequenceInXml with specified value
		/// </summary>
		/// <param name="xmlBuilder">The sequence in xml.</param>
		/// <param name="material">The welds material name.</param>
		/// <returns>StringBuilder</returns>
		public static StringBuilder SetMaterialOfWelds(System.Text.StringBuilder xmlBuilder, string material)
		{
			logger.Debug($"SetMaterialOfWelds: ReplaceSteelTypeInWelds {material},", null);
			// Same two-pass rewrite as SetMaterialOfPlates, built from the weld tag constants,
			// whose text is identical to the plate ones.
			Regex regex = new Regex(String.Concat(@"(<",WeldMaterialNameBeginTag_short, @"[ ]*>)(.+?)", WeldMaterialNameEndTag));
			string newMaterialName = String.Concat(WeldMaterialNameBeginTag, material, WeldMaterialNameEndTag);
			xmlBuilder = new StringBuilder(regex.Replace(xmlBuilder.ToString(), newMaterialName));
			Regex regex_nil = new Regex(String.Concat(@"(<",WeldMaterialNameBeginTag_short, @"[ ]*[^>]*>)"));
			newMaterialName = String.Concat(WeldMaterialNameBeginTag, material, WeldMaterialNameEndTag);
			xmlBuilder = new StringBuilder(regex_nil.Replace(xmlBuilder.ToString(), newMaterialName));
			return xmlBuilder;
		}
		#endregion SetMaterialOfWelds

		#region ReplaceNullMaterialOfWelds
		/// <summary>
		/// Unlike the regex methods, StringBuilder.Replace changes the caller's builder in place
		/// and returns that same instance.
		/// </summary>
		public static StringBuilder ReplaceNullMaterialOfWelds(System.Text.StringBuilder xmlBuilder, string material)
		{
			logger.Debug($"ReplaceNullMaterialOfWelds: ReplaceSteelTypeInWelds, material = {material},", null);
			string replacement = TemplatesTools.WeldMaterialNameBeginTag + material + TemplatesTools.WeldMaterialNameEndTag;
			// Both default texts are replaced, first the S 235 one and then the S 355 one; the
			// second also equals DefaultPltMaterialTag, so an identical plate tag is replaced too.
			StringBuilder modifiedQstring = xmlBuilder.Replace(DefaultWeldMaterialTag, replacement);
			modifiedQstring = modifiedQstring.Replace(DefaultWeldMaterialTag2, replacement);
			return modifiedQstring;
		}
		#endregion ReplaceNullMaterialOfWelds
		
		#region SetNullMaterialOfWelds
		/// <summary>
		/// Replaces the material of all welds in sequenceInXml with the default weld material
		/// </summary>
		/// <param name="xmlBuilder">The sequence in xml.</param>
		/// <returns>StringBuilder</returns>
		public static StringBuilder SetNullMaterialOfWelds(System.Text.StringBuilder xmlBuilder)
		{
			logger.Debug($"SetNullMaterialOfWelds: ReplaceSteelTypeInWelds", null);
			// A single pass with the tag-plus-content pattern; the result is a new builder and the
			// caller's builder is not changed.
			Regex regex = new Regex(String.Concat(@"(<",WeldMaterialNameBeginTag_short, @"[ ]*>)(.+?)", WeldMaterialNameEndTag));
			string newMaterialName = DefaultWeldMaterialTag;
			xmlBuilder = new StringBuilder(regex.Replace(xmlBuilder.ToString(),
				newMaterialName));
			return xmlBuilder;
		}
		#endregion SetNullMaterialOfWelds

		#region SetShearIronCss
		/// <summary>
		/// Replaces the shear iron cross-section in sequenceInXml with the cross-section of the matching member
		/// </summary>
		/// <param name="xmlBuilder">The sequence in xml.</param>
		/// <param name="conversionTable">The conversion table.</param>
		/// <param name="model">The new connection</param>
		/// <returns>StringBuilder</returns>
		public static StringBuilder SetShearIronCss(System.Text.StringBuilder xmlBuilder, Dictionary<int,int> conversionTable, IConnectionModel model)
		{
			logger.Debug($"SetShearIronCss: Replace shearAngleSectionOrEmpty", null);
			
			// The replacement runs only when ReplaceShearIron returns a non-empty cross-section
			// name; otherwise the builder is returned as it came in.
			var newTemplateCss = ReplaceShearIron(xmlBuilder, conversionTable, model);
			if (!string.IsNullOrEmpty(newTemplateCss))
			{
				Regex regex = new Regex(String.Concat(@"(<", ShearIronCssBeginTag_short,@"[ ]*>)(.+?)", ShearIronCssEndTag));
				string newMaterialName = String.Concat(ShearIronCssBeginTag, newTemplateCss, ShearIronCssEndTag);
				// Regex.Replace changes every match, so all shear iron sections get the one name
				// found for the first shear iron tag.
				xmlBuilder = new StringBuilder(regex.Replace(xmlBuilder.ToString(),newMaterialName));
			}

			return xmlBuilder;
		}

		private static string ReplaceShearIron(StringBuilder qRe, Dictionary<int, int> operationIssues, IConnectionModel model)
		{
			string sequenceInXml = qRe.ToString();
			// Only the first occurrence of the shear iron tag is examined, and a match at index 0
			// is treated as no match.
			int beginTagIndex = sequenceInXml.IndexOf(TemplatesTools.ShearIronCssBeginTag_short, 0);
			if (beginTagIndex > 0)
			{
				// We find operationId tag for the beginTag and try to map it to an existing operationId in the model
				// or if the operationId tag does not exist we take the first member if model has some.

				int oIdBeginTagIndex = sequenceInXml.LastIndexOf(TemplatesTools.BeamByOperationId, beginTagIndex);
				// we look for operationId from the corresponding beginTag

				IConnectedBeam member = null;
				if (oIdBeginTagIndex > 0)
				{
					// IndexOf runs on a substring, so the result is relative to oIdBeginTagIndex,
					// and adding 1 gives the length through the ')'.
					int oIdEndTagIndex = sequenceInXml.Substring(oIdBeginTagIndex).IndexOf(TemplatesTools.BracketString);
					// we parse connected member id from template
					var templateMemberOidStr = sequenceInXml.Substring(oIdBeginTagIndex, oIdEndTagIndex + 1);
					var templateMemberOidInt = ParseBeamOperationId(templateMemberOidStr);
					// we looks for the operationId in the conversion table
					if (operationIssues.TryGetValue(templateMemberOidInt, out var newMemberOid))
					{
						// A template id found in the conversion table is first mapped to the new
						// model's operation id.
						member = model.GetMemberFromOperation(newMemberOid);
					}
					else
					{
						// An id missing from the table is looked up in the model as it is.
						member = model.GetMemberFromOperation(templateMemberOidInt);
					}
				}
				else if (model.GetBeams().Count()>0)
				{
					// we can serialize iron for 1st member in model (even if the model is "what if")
					member = model.GetBeams().First();
				}

				if (Exist(member))
				{
					if (member.Operation is ICreateSegmentParam iCreateSegmentParam)
					{
						// The name comes from the operation that created the member, not from the
						// member's cross-section object.
						return iCreateSegmentParam.CrossSectionName;
					}
					else
					{
						logger.Debug($"ICreateSegmentParam model.GetMember(member.GetId()); is not defined in model", null);
						// Returning null leaves the template's shear iron section unchanged in
						// SetShearIronCss.
						return null;
					}
				}
				else
				{
					logger.Debug($"member.GetId() is not defined in model", null);
				}
			}
			return null;
		}
		#endregion SetShearIronCss

		#region ReplacePartialWelds
		/// <summary>
		/// Finds welds with partail penetration and changes it to full penetration welds.
		/// </summary>
		/// <param name="xmlBuilder">The sequence in xml.</param>
		/// <returns>StringBuilder</returns>
		public static StringBuilder ReplacePartialWelds(System.Text.StringBuilder xmlBuilder)
		{
			XDocument xDoc = XDocument.Parse(xmlBuilder.ToString());

			// ToList takes the matching elements before any value is changed; matching is by local
			// name, whatever the namespace.
			foreach (var element in xDoc.Descendants().Where(c => c.Name.LocalName == "IdeaWld").ToList())
			{
				// Value joins all descendant text, and only an exact "PartialPenetrationWeld" is
				// changed.
				if (element.Value.Equals("PartialPenetrationWeld"))
				{
					element.SetValue("PrequalifiedFullPenetrationWeld");
				}
			}

			// XDocument.ToString writes the document without its XML declaration.
			return new StringBuilder(xDoc.ToString());
		}

		#endregion ReplacePartialWelds

		#region ReplaceXmlTags
		/// <summary>
		/// Replaces every part from beginTag to endTag with newTag
		/// </summary>
		/// <param name="sequenceInXml">The sequence in xml.</param>
		/// <param name="beginTag">The begin tag.</param>
		/// <param name="endTag">The end tag.</param>
		/// <param name="newTag">The new tag.</param>
		/// <returns>StringBuilder</returns>
		public static StringBuilder ReplaceXmlTags(string sequenceInXml, string beginTag, string endTag, string newTag)
		{
			StringBuilder sb = new StringBuilder();
			int indxSt = 0;
			int endTagLen = endTag.Length;
			{
				// Everything from each beginTag through its endTag is replaced: in
				// "<r><a>x</a></r>" with "<a>" and "</a>", the begin tag is found at 3 and the end
				// tag at 7, so indxEnd is 11 and newTag is written between "<r>" and "</r>".
				int indxFin = sequenceInXml.IndexOf(beginTag, indxSt);
				while (indxFin > 0)
				{
					sb.Append(sequenceInXml.Substring(indxSt, indxFin - indxSt));
					// The end tag is searched from the start of the begin tag, and indxEnd points
					// just past it, so the end tag is dropped along with the content.
					int indxEnd = sequenceInXml.IndexOf(endTag, indxFin) + endTagLen;
					sb.Append(newTag);
					indxSt = indxEnd; 
					indxFin = sequenceInXml.IndexOf(beginTag, indxSt);
				}
			}
			sb.Append(sequenceInXml.Substring(indxSt, sequenceInXml.Length - indxSt));
			return sb;
		}
		#endregion Replace

		#region IsBeamByOperationArg
		/// <summary>
		/// Returns true if string s contains string BeamByOperation.
		/// </summary>
		/// <param name="s">The s.</param>
		/// <returns></returns>
		public static bool IsBeamByOperationArg(string s)
		{
			// Ordinal substring test; the prefix may be anywhere in s.
			return s.Contains(BeamByOperation);
		}
		#endregion IsBeamByOperationArg

		#region IsWorkPlaneByOperationArg
		/// <summary>
		/// Returns true if string s contains string WorkPlaneByOperation.
		/// </summary>
		/// <param name="s">The s.</param>
		/// <returns></returns>
		public static bool IsWorkPlaneByOperationArg(string s)
		{
			return s.Contains(WorkPlaneByOperation);
		}
		#endregion IsWorkPlaneByOperationArg

		#region ParseBeamOperationId
		/// <summary>
		/// Parses the number from the string.
		/// </summary>
		/// <param name="s">The argument holding the integer number: 'BeamByOperationId(n)'.</param>
		/// <returns>System.Int32</returns>
		public static int ParseBeamOperationId(string s)
		{
			// The prefix must start at index 0, since the number is read from offset 18:
			// "BeamByOperationId(42)" gives the substring from 18 to the ')' at 20, which is "42".
			return Convert.ToInt32(s.Substring(BeamByOperationLen,
				s.IndexOf(BracketString) - BeamByOperationLen));
		}
		#endregion ParseBeamOperationId

		#region ParsePlateId
		/// <summary>
		/// Parses the plate ID from string.
		/// </summary>
		/// <param name="s">The string containing number: 'GetPlate(n)'.</param>
		/// <returns>System.Int32</returns>
		public static int ParsePlateId(string s)
		{
			// "GetPlate(3)" gives 3; as above, the prefix must be at the start of s.
			return Convert.ToInt32(s.Substring(GetPlateByIdLen,
				s.IndexOf(BracketString) - GetPlateByIdLen));
		}
		#endregion ParsePlateId

		#region ParsePlateIndex
		/// <summary>
		/// Parses the plate Index from string.
		/// </summary>
		/// <param name="s">The string containing number: 'GetIndexPlate(n)'.</param>
		/// <returns>System.Int32</returns>
		public static int ParsePlateIndex(string s)
		{
			// "GetIndexPlate(0)" gives 0, a zero-based index.
			return Convert.ToInt32(s.Substring(GetPlateByInxLen,
				s.IndexOf(BracketString) - GetPlateByInxLen));
		}
		#endregion ParsePlateIndex

		#region ParsePartOperationId
		/// <summary>
		/// Parses the number from the string.
		/// </summary>
		/// <param name="s">The argument holding the integer number: 'PartByOperationId(n)'</param>
		/// <param name="operationId">The parsed operator ID</param>
		/// <param name="partCode">The parsed component ID</param>
		/// <returns>True if the string s contains PartByOperation otherwise returns false</returns>
		public static bool ParsePartOperationId(string s, out uint operationId, out uint partCode)
		{
			operationId = 0;
			partCode = 0;
			if (!s.Contains(PartByOperation))
			{
				return false;
			}
			// The prefix must start at index 0, and the argument ends at the first ')' in s.
			string idPart = s.Substring(PartByOperationLen,
				s.IndexOf(BracketString) - PartByOperationLen);
			partCode = 0;

			int indx = idPart.IndexOf(TemplatesTools.CommaString);
			// A form without a comma holds either a packed code or a bare operation id.
			if (indx < 1)
			{
				//ERR. Old tenplate does not conatin plate index. Set default index plate 1.
				operationId = Convert.ToUInt32(idPart);
				if (operationId > 65535)
				{
					// Values above 65535 are packed codes and are split into part code and
					// operation id; the part code is read first, because operationId is
					// overwritten next.
					partCode = ConnectionTools.GetPartCode(operationId);
					operationId = ConnectionTools.GetOperationIdCode(operationId);
				}
				else
				{
					// A bare operation id defaults to part 1.
					partCode = 1;
				}
			}
			else
			{
				// The comma form is read directly: "12,2" gives operation 12 and part 2.
				operationId = Convert.ToUInt32(idPart.Substring(0, indx));
				partCode = Convert.ToUInt32(idPart.Substring(indx + 1, idPart.Length - (indx + 1)));
			}
			return true;
		}
		#endregion ParseModelConnectionOperationId

		#region ParsePlateOfBeam
		/// <summary>
		/// Parses the path to plate and gets beam ID (in 'BeamByOperationId(n)') and plate ID
		/// </summary>
		/// <param name="path">The used path.</param>
		/// <param name="beamId">Beam (connected member) ID.</param>
		/// <param name="plateId">Plate ID</param>
		/// <returns>True if the path is valid otherwise returns false</returns>
		public static bool ParsePlateOfBeam(string path, out int beamId, out int plateId)
		{
			beamId = 0;
			plateId = 0;
			if (string.IsNullOrEmpty(path))
			{
				return false;
			}
			// Split happens at every dot, so the path must have exactly one dot: a beam reference
			// and a plate reference.
			string[] path_prms = path.Split(TemplatesTools.FunctionSeparators);
			if (path_prms.Length != 2)
			{
				return false;
			}

			beamId = TemplatesTools.ParseBeamOperationId(path_prms[0]);

			// "GetPlate(" is not contained in "GetIndexPlate(", so this test tells the two plate
			// forms apart.
			if (path_prms[1].Contains(GetIndexPlate))
			{
				//patch_id = 0 (the first plate)
				plateId = TemplatesTools.ParsePlateIndex(path_prms[1]);
				// Indexes are zero-based, so 0 (the first plate) is valid;
				// "BeamByOperationId(2).GetIndexPlate(0)" gives beam 2, index 0 and true.
				return ((beamId > 0) && (plateId > -1));
			}
			else
			{
				//plate_id = operationId (e.g. 4196,0) or 1,1 or 1,2 - all for the same plate
				plateId = TemplatesTools.ParsePlateId(path_prms[1]);
				// Plate ids must be positive; the beam id must be positive in both forms.
				return ((beamId > 0) && (plateId > 0));
			}
		}
		#endregion ParsePlateOfBeam

		#region ParseWorkPlaneOperationId
		/// <summary>
		/// Parses the number from the string.
		/// </summary>
		/// <param name="s">The argument holding the integer number: 'WorkPlaneByOperationId(n)'</param>
		/// <param name="operationId">The parsed operator ID</param>
		/// <param name="partCode">The parsed component ID</param>
		/// <returns>True if the string s contains WorkPlaneByOperation otherwise returns false</returns>
		public static bool ParseWorkPlaneOperationId(string s, out uint operationId, out uint partCode)
		{
			// Reuses the private parser with the WorkPlaneByOperationId( prefix and its
			// 23-character length.
			return ParseConcreteBlockOperationId(s, WorkPlaneByOperation, WorkPlaneByOperationLen, out operationId, out partCode);
		}
		#endregion ParseWorkPlaneOperationId

		#region ParseConcreteBlockOperationId
		/// <summary>
		/// Parses the number from the string.
		/// </summary>
		/// <param name="s">The argument holding the integer number: 'ConcreteBlockSupport_OPERATION_ID("n")'</param>
		/// <param name="operationId">The parsed operator ID</param>
		/// <param name="partCode">The parsed component ID</param>
		/// <returns>True if the string s contains ConcreteBlockByOperation otherwise returns false</returns>
		public static bool ParseConcreteBlockOperationId(string s, out uint operationId, out uint partCode)
		{
			// Delegates to the private overload with the ConcreteBlockByOperation text and its
			// length constant.
			return ParseConcreteBlockOperationId(s, ConcreteBlockByOperation, ConcreteBlockByOperationLen, out operationId, out partCode);
		}
		#endregion ParseConcreteBlockOperationId

		#region ParseConcreteBlockOperationId
		/// <summary>
		/// Parses the number from the string.
		/// </summary>
		/// <param name="text">The argument holding the integer number: 'operationId('0;partId')'</param>
		/// <param name="pattern">The expected operator</param>
		/// <param name="operatorLength">The length of the operator prefix</param>
		/// <param name="operationId">The parsed operator ID</param>
		/// <param name="partCode">The parsed component ID</param>
		/// <returns>True if the string text contains the pattern otherwise returns false</returns>
		static bool ParseConcreteBlockOperationId(string text, string pattern, int operatorLength, out uint operationId, out uint partCode)
		{
			// Same steps as ParsePartOperationId, with the prefix and offset passed in.
			operationId = 0;
			partCode = 0;
			if (!text.Contains(pattern))
			{
				return false;
			}
			string idPart = text.Substring(operatorLength,
				text.IndexOf(BracketString) - operatorLength);
			partCode = 0;

			int indx = idPart.IndexOf(TemplatesTools.CommaString);
			// Unlike ParsePartOperationId, a bare id of 65535 or less leaves the part code at 0
			// rather than 1.
			if (indx < 1)
			{
				operationId = Convert.ToUInt32(idPart);
				if (operationId > 65535)
				{
					partCode = ConnectionTools.GetPartCode(operationId);
					operationId = ConnectionTools.GetOperationIdCode(operationId);
				}
			}
			else
			{
				operationId = Convert.ToUInt32(idPart.Substring(0, indx));
				// The comma form gives both numbers directly, and Convert.ToUInt32 throws
				// FormatException if either is not a number.
				partCode = Convert.ToUInt32(idPart.Substring(indx + 1, idPart.Length - (indx + 1)));
			}
			return true;
		}
		#endregion ParseConcreteBlockOperationId
	}
}
