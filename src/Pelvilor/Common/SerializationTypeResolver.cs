/*
 * Maps two types to fixed XML type names and namespaces for data contract serialization, and maps
 * those namespaces back to the types. Every other type is passed to the known-type resolver.
 */
using System;
using System.Xml;
using System.Runtime.Serialization;
using ZalveVan.Project;

namespace Pelvilor.Common
{
	internal class SerializationTypeResolver : DataContractResolver
	{
		public override bool TryResolveType(
		  Type type,
		  Type declaredType,
		  DataContractResolver knownTypeResolver,
		  out XmlDictionaryString typeName,
		  out XmlDictionaryString typeNamespace)
		{
			// Matches on the simple type name only, so a type with this name from any namespace is
			// written under this contract.
			if (type.Name == "ProjectItemUserInfo")
			{
				XmlDictionary dictionary = new XmlDictionary();
				typeName = dictionary.Add(type.Name);
				typeNamespace = dictionary.Add("http://www.structural.example");
				return true;
			}

			if (type.Name == "UserProject")
			{
				XmlDictionary dictionary = new XmlDictionary();
				typeName = dictionary.Add(type.Name);
				typeNamespace = dictionary.Add("http://www.UserProject.com");
				return true;
			}
			return knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace);
		}

		public override Type ResolveName(
		  string typeName,
		  string typeNamespace,
		  Type declaredType,
		  DataContractResolver knownTypeResolver)
		{
			// Only the namespace is checked, so any type name read under it resolves to this type.
			if (typeNamespace == "http://www.structural.example")
				return typeof(ProjectItemUserInfo);
			if (typeNamespace == "http://www.UserProject.com")
				return typeof(UserProject);
			return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null);
		}
	}
}
