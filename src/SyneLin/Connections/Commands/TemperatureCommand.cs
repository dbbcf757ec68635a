/*
 * Creates a temperature component from a parameter object's temperature, name and cutting parts.
 * Before creating it, the method finds existing temperature components that already hold any of
 * those parts and logs one error describing every overlap. The error does not stop creation: the
 * new component is still built and returned as true.
 */
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using SyneLin.Connections.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Commands
{
	[System.Runtime.InteropServices.GuidAttribute("52946361-E9C7-4220-A5F2-089CA56B6287")]
	public class TemperatureCommand : ConnectionCommandBase
	{
		public TemperatureCommand() { }

		/// <summary>
		/// Returns the bool from Execute as an object.
		/// </summary>
		public override object? ExecuteCommand(IScriptExecutionContext context, object? param, IConnectionModel model) => Execute(context, param, model);

		public static bool Execute(IScriptExecutionContext context, object? commonParam, IConnectionModel model)
		{
			var param = commonParam as ITemperatureParam;
			// A null or non-temperature parameter throws instead of returning false.
			if (param == null)
			{
				throw new ArgumentNullException("No parameters specified");
			}

			if (param.CuttingParts == null)
			{
				// Null cutting parts yield false, with nothing logged or created.
				return false;
			}

			var listTempCs = model.ConnectionData.TemperatureComponents?.Select(tempComponent
				=> (tempComponent.Id, tempComponent.Parts)).ToList();

			// A null component list becomes an empty one, so no error is raised.
			var namesWithComponents =
				(listTempCs ?? new List<(string Id, IList<IConnectionPart> Parts)>())
					.Where(tempComponent => tempComponent.Parts.Any(part => param.CuttingParts.Contains(part)));

			string errorText = "";
			foreach (var pair in namesWithComponents)
			{
				// Only parts passing TemplatesTools.Exist are named in the message.
				var partNames = pair.Parts.Intersect(param.CuttingParts).Where(part => TemplatesTools.Exist(part)).Select(part => part.Id);
				var joinedNames = string.Join(", ", partNames.ToArray());
				errorText += string.Format(Resources.TemperatureComponentConnectedToParts, joinedNames, pair.Id);

				// Adds a separator line between entries but not after the last one.
				if (pair != namesWithComponents.Last())
				{
					errorText = errorText + Environment.NewLine + "Operands cannot be the same component.!";
				}
			}

			// One logged error covers all overlaps, and execution then continues.
			if (!string.IsNullOrWhiteSpace(errorText))
			{
				var item = new OperationError(string.Format(Resources.TemperatureComponentOverconnected, param.Name));
				item.Severity = GALVENO.Services.NonConformity.NonConformitySeverity.Error;
				item.Code = int.MinValue;
				item.Description = errorText;

				context.OperationLog.Add(item);
			}

			// create the temperature component
			var temperatureComponent = model.Factory.CreateTemperatureComponent(context);
			temperatureComponent.Temperature = param.Temperature;
			temperatureComponent.Name = param.Name;

			// assign the selected parts to the component
			foreach (var cuttingPart in param.CuttingParts)
			{
				temperatureComponent.Parts.Add(cuttingPart);
			}

			return true;
		}
	}
}
