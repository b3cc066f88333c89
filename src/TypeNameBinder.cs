/*
 * Rewrites assembly-qualified names read from a serialized stream so that they point at the
 * assemblies loaded now, then resolves the type. Before Type.GetType is called, version numbers
 * inside the type name are replaced with current ones. The names of three assemblies (the one
 * holding AssemblyReferenceDummy, the executing assembly and the DynamicDataDisplay library) are
 * replaced as well.
 */
using System;
using System.Runtime.Serialization;
using VelleNix;

/// <summary>
/// Maps serialized type names to the currently loaded assembly versions while deserializing.
/// </summary>
internal sealed class TypeNameBinder : SerializationBinder
{
    public override Type BindToType( string assemblyName, string typeName )
    {
        System.Reflection.AssemblyName oldAssemblyName = new AssemblyReferenceDummy().GetType().Assembly.GetName();
        System.Reflection.AssemblyName newAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
        System.Reflection.AssemblyName newConverterAssemblyName = new Microsoft.Research.DynamicDataDisplay.RenderTo().GetType().Assembly.GetName();

        string oldAssemblyFullName = oldAssemblyName.ToString();

        // Handle version mismatch
        var versionReplacer = new System.Text.RegularExpressions.Regex( @",\s*Version=[^,\]]*" );
        if( versionReplacer.IsMatch( typeName ) )
            typeName = versionReplacer.Replace( typeName, @", Version=" + oldAssemblyName.Version.ToString() );

        // A versioned name of the assembly that holds AssemblyReferenceDummy is mapped to the
        // version loaded now.
        if( assemblyName.StartsWith( oldAssemblyName.Name + "," ) && versionReplacer.IsMatch( assemblyName ) )
            assemblyName = oldAssemblyFullName;

        typeName = typeName.Replace( ", Vers", ", Vers" );
        assemblyName = assemblyName.Replace( ", Vers", ", Vers" );

        typeName = typeName.Replace( ", Vers", ", Vers" );
        assemblyName = assemblyName.Replace( ", Vers", ", Vers" );

        var oldLibraryReplacer = new System.Text.RegularExpressions.Regex( newAssemblyName.Name + @",\s*Ver" );
        if( oldLibraryReplacer.IsMatch( assemblyName ) )
            assemblyName = newAssemblyName.ToString();

        typeName = oldLibraryReplacer.Replace( typeName, newAssemblyName.Name + @", Version=" + newAssemblyName.Version.ToString() );

        var newConverterAssemblyReplacer = new System.Text.RegularExpressions.Regex( @"Microsoft.Research.DynamicDataDisplay,\s*Ver" );
        if( newConverterAssemblyReplacer.IsMatch( assemblyName ) )
            assemblyName = newConverterAssemblyName.ToString();

        typeName = newConverterAssemblyReplacer.Replace( typeName, @"Microsoft.Research.DynamicDataDisplay, Version=" + newConverterAssemblyName.Version.ToString() );

        // Type.GetType returns null when the name cannot be resolved; the debugger break fires
        // only when one is attached, and null is still returned.
        Type retType = Type.GetType( string.Format( "{0}, {1}", typeName, assemblyName ) );
        if( retType == null && System.Diagnostics.Debugger.IsAttached )
            System.Diagnostics.Debugger.Break();
        return retType;
    }

    /// <summary>
    /// Defers to the base binder, which leaves both names null so the formatter writes its usual
    /// names.
    /// </summary>
    public override void BindToName( Type serializedType, out string assemblyName, out string typeName )
    {
        base.BindToName( serializedType, out assemblyName, out typeName );
    }
}
