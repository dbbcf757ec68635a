/*
 * Exposes one method that takes a command id and an untyped value.
 */
using System;

namespace PlugIn.DesignSummary
{
    public interface IPlugInDesignSummary
    {        
         void Command(String id, Object value);        
    }
}
