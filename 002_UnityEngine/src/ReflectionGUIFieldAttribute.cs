using System;

/// <summary>Marks a field that the debug GUI shows and edits.</summary>
[AttributeUsage(AttributeTargets.Field)]
public class ReflectionGUIFieldAttribute : Attribute
{
}
