using System;
using System.Reflection;
using System.Runtime.Serialization;

/// <summary>
/// Binds a saved type name to that type in the running assembly, whatever version saved it.
/// </summary>
public sealed class VersionDeserializationBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
        {
            assemblyName = Assembly.GetExecutingAssembly().FullName;
            return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
        }
        return null;
    }
}
