using System;

/// <summary>Marks a class that editor lookups of abstract types skip.</summary>
[AttributeUsage(AttributeTargets.Class)]
public class IgnoreInAbstractLookupAttribute : Attribute
{
}
