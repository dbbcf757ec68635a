namespace StructuralModelTools.Creator
{
  #region References

  using System;
  using System.Collections.Generic;
  using System.Linq;
  using CI.DataModel;
  using CI.DataStorage;
  using CI.Geometry2D;
  using CI.Geometry3D;
  using CI.Material.Libraries;
  using CI.ProjectData;
  using CI.ServicesCommon.DataModelService;
  using CI.StructModel.Analytical;
  using CI.StructModel.Containers;
  using CI.StructModel.Loading;
  using CI.StructModel.Structure;
  using ElementService;
  using PrideZa.Diagnostics;
  using SyneLin.OpenModel;
  using SyneLin.OpenModel.Code;
  using SyneLin.OpenModel.CrossSection;
  using SyneLin.OpenModel.Formatting;
  using SyneLin.OpenModel.GeometricalTransformation;
  using SyneLin.OpenModel.Geometry3D;
  using SyneLin.OpenModel.Intersection;
  using SyneLin.OpenModel.Loading;
  using SyneLin.OpenModel.Material;
  using SyneLin.OpenModel.Message;
  using SyneLin.OpenModel.Model;
  using SyneLin.OpenModel.Operator;
  using SyneLin.OpenModel.Structure;
  using SyneLinConnection = SyneLin.OpenModel.Connection;
  using Member1D = CI.StructModel.Structure.Member1D;
  using Platform1D = CI.StructModel.Structure.Platform1D;
  using LanguageExt;
  using static LanguageExt.Prelude;
  using PrideZa.Operators.UtilitiesProxy;
  using OpenModelUtilities;
  using CI.StructModel.Libraries.Code;
  using System.Data.SqlTypes;
  using PrideZa.StructuralModelCreator;
  using CI.Loading;
  using ProjectData.Proxy;
  using PrideZa.CrossSectionProps.Transform;

  #endregion References

  /// <summary> A base class for creating objects in StructuralModel. </summary>
  public partial class ObjectsFactory
  {
    #region Check data

    /// <summary> Temperature load on line checking the input data. </summary>
    /// <param name="creator"> Structural model creator. </param>
    /// <param name="openObj"> OpenModel object. </param>
    /// <param name="smObj"> StructuralModel object. </param>
    /// <param name="openModel"> OpenModel. </param>
    /// <param name="messages"> An object containing messages . </param>
    private bool CheckDataTemperatureLoadOnLine(
     StructuralModelCreator creator,
      object openObj,
      object smObj,
      OpenModel openModel,
      OpenMessages messages)
    {
      var temperatureLoadOnLine = smObj as CI.StructModel.Loading.TemperatureLoadOnLine;
      if (temperatureLoadOnLine == null || !(openObj is SyneLin.OpenModel.Loading.TemperatureLoadOnLine))
      {
        return false;
      }

      // position X1
      var x1 = TemperatureLoadOnLineProxy.X1(temperatureLoadOnLine);
      // This method returns false only when the objects are not temperature loads on a line. Every
      // other finding goes into messages, and the load is still accepted.
      CheckValueLimit(
        x1,
        1,
        100000,
        0.1,
        openObj as OpenObject,
        messages,
        ModelConstants.tem_x1,
        MessageNumber.Error2,
        ModelConstants.tem_x1_desc);

      // position X2
      var x2 = TemperatureLoadOnLineProxy.X2(temperatureLoadOnLine);
      CheckValueLimit(
        x2,
        0,
        1e-07,
        1e-09,
        openObj as OpenObject,
        messages,
        ModelConstants.tem_x2,
        MessageNumber.Error2,
        ModelConstants.tem_x2_desc);

      // position Z1
      var z1 = TemperatureLoadOnLineProxy.Z1(temperatureLoadOnLine);
      // Z1 and Z2 out of the 0 to 1 range give only a warning (Warn13), not an error.
      CheckValueLimit(
        z1,
        0,
        1,
        1e-08,
        openObj as OpenObject,
        messages,
        ModelConstants.tem_z1,
        MessageNumber.Warn13,
        ModelConstants.tem_z1_desc);

      // position Z2
      var z2 = TemperatureLoadOnLineProxy.Z2(temperatureLoadOnLine);
      CheckValueLimit(
        z2,
        0,
        1,
        1e-08,
        openObj as OpenObject,
        messages,
        ModelConstants.tem_z2,
        MessageNumber.Warn13,
        ModelConstants.tem_z2_desc);

      // check height of cross-section
      var shape = TemperatureLoadOnLineProxy.Shape(temperatureLoadOnLine);
      // A null or empty profile skips all profile checks and gives Warn18 instead.
      if (shape is not null && shape.Count() > 0)
      {
        // Set once at the first bad step, so several flat or reversed steps still give only one
        // Warn15.
        var isEquals = false;
        double maxZ = Double.MinValue;
        double minZ = Double.MaxValue;
        for (int i = 0; i < shape.Count(); i++)
        {
          if (i > 0)
          {
            // Y must rise strictly from point to point. A step of zero or less, within 1e-08,
            // marks a flat or duplicate point. For example, Y values 0, 0.1, 0.1 are flagged at
            // the third point.
            double height = shape.PointAt(i).Y - shape.PointAt(i - 1).Y;
            if (!isEquals)
              if (RealUtils.IsLessThanOrEqualTo(height, 0, 1e-08))
              {
                isEquals = true;
              }
          }
          // X holds the temperature of each point. The minimum and maximum include the first
          // point, which has no step check.
          minZ = Math.Min(minZ, shape.PointAt(i).X);
          maxZ = Math.Max(maxZ, shape.PointAt(i).X);
        }

        if (isEquals)
        {// it can be valid but user should use modificator for nonuniform cross-section temperature on each slice 
          AddMessage(messages, StructuralModelCreatorMessage.CreateMessage(MessageNumber.Warn15, openObj as OpenObject, ModelConstants.tem_shape, string.Empty, null));
        }

        // All temperatures must lie strictly between 273 and 2000. A point at exactly 273 or 2000
        // is reported.
        if (RealUtils.IsMoreThanOrEqualTo(maxZ, 2000, 1e-10)
            || RealUtils.IsLessThanOrEqualTo(minZ, 273, 1e-10))
        {
          AddMessage(messages, StructuralModelCreatorMessage.CreateMessage(MessageNumber.Error2, openObj as OpenObject, ModelConstants.tem_shape, ModelConstants.tem_t_limits, null));
        }
      }
      else
      {
        AddMessage(messages, StructuralModelCreatorMessage.CreateMessage(MessageNumber.Warn18, openObj as OpenObject, ModelConstants.tem_shape, string.Empty, null));
      }

      // Always true once the types match. The caller must inspect messages to find errors.
      return true;
    }

    /// <summary> Checks value.</summary>
    /// <param name="value"> The value. </param>
    /// <param name="minVal"> The minimum value. </param>
    /// <param name="maxVal"> The maximum value. </param>
    /// <param name="tolerance"> The tolerance. </param>
    /// <param name="openObj"> OpenModel object. </param>
    /// <param name="messages"> An object containing messages . </param>
    /// <param name="propertyName"> Name of the property. </param>
    /// <param name="messageNumber"> The message number. </param>
    private bool CheckValueLimit(
      double value,
      double minVal,
      double maxVal,
      double tolerance,
      OpenObject openObj,
      OpenMessages messages,
      string propertyName,
      MessageNumber messageNumber,
      string description)
    {
      if (!RealUtils.IsMoreThanOrEqualTo(value, minVal, tolerance) || !RealUtils.IsLessThanOrEqualTo(value, maxVal, tolerance))
      {
        AddMessage(messages, StructuralModelCreatorMessage.CreateMessage(messageNumber, openObj, propertyName, description, null));
      }

      // Always returns true. Whether a value is out of range shows only in messages.
      return true;
    }

    /// <summary>
    /// Matches the signature of CheckDataTemperatureLoadOnLine, so such check methods can be passed
    /// as this delegate.
    /// </summary>
    public delegate bool CheckDataFunc(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, OpenMessages messages);

    #endregion Check data

    #region Convert user

    /// <summary> call the user conversion function (blocking design process).</summary>
    /// <param name="creator"> The creator of StructuralModel</param>
    /// <param name="openObj"> OpenObject Model input</param>
    /// <param name="smObj"> SturcturalModel output</param>
    /// <param name="openModel"> complet OpenModel for additional informations</param>
    /// <param name="refMap"> cross conection guide</param>
    /// <param name="messages"> container cointaining all messages</param>
    /// <returns> bool if can user find its object</returns>
    public delegate bool UserConversionFunc(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      OpenModel openModel,
      ReferenceElementMap refMap,
      OpenMessages messages);

    /// <summary>Gets or sets the function that is called if the IStructuralModelDataProvider instance cannot find its object.</summary>
    /// <param name="creator"> The creator of StructuralModel</param>
    /// <param name="openObj"> OpenObject Model input</param>
    /// <param name="openModel"> openModel</param>
    /// <param name="refMap"> cross conection guide</param>
    /// <param name="messages"> container cointaining all messages</param>
    /// <returns> bool if can user find its object</returns>
    public delegate object UserCreatorFunc(
      StructuralModelCreator creator,
      object openObj,
      OpenModel openModel,
      ReferenceElementMap refMap,
      OpenMessages messages);

    #endregion Convert user

    #region Help functions

    public static class AddOrReplaceObjectSM<T>
    {
      public static void AddOrReplaceObject(IDictionary<int, T> container, int id, T cp)
      {
        // Keeps at most one entry per id. A later object with the same id replaces the earlier
        // one.
        if (!container.ContainsKey(id))
        {
          container.Add(id, cp);
        }
        else
        {
          container[id] = cp;
        }
      }

      public static void AddOrReplaceObject(IList<T> container, int id, T cp)
      {
        // Each item must implement IModelItem, because its Id is read during the lookup.
        var cpInContainer = container
          .FirstOrDefault(c => (c as IModelItem).Id == id);
        if (cpInContainer == null)
        {
          container.Add(cp);
        }
        else
        {
          // Only the first item with this id is replaced, at its original position, so the list
          // order is kept.
          var index = container.IndexOf(cpInContainer);
          container[index] = cp;
        }
      }
    }

    #endregion Help functions
  }
}
