using System;

namespace ZALNERO.REM.SettingsData.Annotations
{
    /// <summary>
    /// Code analysis annotation: the parameter or member holds a path to a file or folder. The base
    /// of the ASP.NET MVC view and partial view annotations.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class PathReferenceAttribute : Attribute
    {
    }
}
