/*
 * Maps shape types to Guid ids and back through the two tables in ShapeIdsLookup. It also reads
 * per-type metadata by reflection from public static fields named TypeName and MaterialSlots, and
 * from a property named Subshape. Id lookups throw ArgumentException for unregistered entries.
 * Metadata reads throw InvalidOperationException when the field is missing or holds another type.
 */
using System;

namespace PrideZa.CssData.Shapes;

public static class ShapeId
{
    public static Guid GetId<T>() where T : ICssShape
    {
        return GetId(typeof(T));
    }

    public static Guid GetId(Type type)
    {
        // Checked before the lookup, so a non-shape type gets a different message from an
        // unregistered shape type.
        if (!typeof(ICssShape).IsAssignableFrom(type))
        {
            throw new ArgumentException($"The type must derive from {nameof(ICssShape)}");
        }

        if (!ShapeIdsLookup.Type2Guid.TryGetValue(type, out Guid result))
        {
            throw new ArgumentException($"The type is not registered");
        }
        
        return result;
    }

    public static Guid GetId(this ICssShape shape)
    {
        return GetId(shape.GetType());
    }

    public static Type GetType(Guid id)
    {
        if (!ShapeIdsLookup.Guid2Type.TryGetValue(id, out Type? result))
        {
            throw new ArgumentException($"The id {id} is not registered");
        }

        return result;
    }
    
    public static ICssShape CreateDefault(Guid id)
    {
        var type = GetType(id);
        // Requires the registered type to have a public parameterless constructor;
        // Activator.CreateInstance throws otherwise.
        return Activator.CreateInstance(type) as ICssShape ?? throw new InvalidOperationException($"Cannot create instance of {type}");
    }
    
    public static string GetTitle(this ICssShape shape)
    {
        // The field is static, so the instance passed to GetValue plays no part in the result.
        var field = shape.GetType().GetField("TypeName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
        var title = field?.GetValue(shape) as string;
        if (title == null)
        {
            throw new InvalidOperationException($"TypeName field not found in shape type.");
        }
        return title;
    }

    public static MaterialSlotType[] GetMaterialSlots(Type type)
    {
        var field = type.GetField("MaterialSlots", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
        var slots = field?.GetValue(null) as MaterialSlotType[];
        if (slots == null)
        {
            throw new InvalidOperationException($"MaterialSlots field not found in shape type.");
        }
        return slots;
    }

    public static Guid? GetSubShapeId(Type type)
    {
        // Only the property's declared type is used, and its id is looked up strictly. A Subshape
        // property whose type is not a registered shape throws rather than returning null.
        var subshapeProp = type.GetProperty("Subshape");
        if (subshapeProp != null)
        {
            return ShapeId.GetId(subshapeProp.PropertyType);
        }

        return null;
    }

    public static Type GetSubShapeType(Type type)
    { 
        var subshapeId = GetSubShapeId(type);
        if (subshapeId == null)
        {
            throw new ArgumentException($"The type {type} does not have a subshape");
        }

        return GetType(subshapeId.Value);
    }
}
