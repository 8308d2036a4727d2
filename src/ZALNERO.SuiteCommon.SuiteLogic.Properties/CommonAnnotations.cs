using System;

namespace ZALNERO.SuiteCommon.SuiteLogic.Properties
{
  /// <summary>
  /// This attribute instructs ReSharper that the method parameter is being evaluated "inline"
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
  public sealed class InstantHandleAttribute : Attribute{}

  /// <summary>
  /// This attribute instructs ReSharper that the marked method is "pure" - meaning the return value is entirely dependent on the parameters, and that the method will never return two different results when passed the same set of parameters.
  /// </summary>
  /// <remarks>
  /// An example of where this is useful is the LINQ extension methods, that attribute all of their methods with <see cref="PureAttribute"/>.
  /// </remarks>
  [AttributeUsage(AttributeTargets.Method, Inherited = true)]
  public sealed class PureAttribute : Attribute{}

  /// <summary>
  /// This attribute instructs ReSharper that the marked parameter should be a string that represents a path reference that will be combined with a base path which appropriately combines the two reference together.
  /// </summary>
  /// <remarks>
  /// This is useful when creating paths in a Razor view, consider passing the BasePath into the method like the follow example Razor markup illustrates:
  /// <![CDATA[
  /// @Html.Image(Url.Content("~/path/to/image/logo.png"), new { @class = "logo" })
  ///
  /// <!-- OR -->
  /// <@Html.Script("~/path/to/scripts/jquery.js") -->
  /// ]]>
  /// </remarks>
  [AttributeUsage(AttributeTargets.Parameter)]
  public class PathReferenceAttribute : Attribute
  {
    /// <summary>
    /// Leaves BasePath null. Only the other constructor sets it.
    /// </summary>
    public PathReferenceAttribute() { }

    [UsedImplicitly]
    public PathReferenceAttribute([PathReference] string basePath)
    {
      // Stores the path exactly as given, with no check or normalisation.
      BasePath = basePath;
    }

    [UsedImplicitly]
    public string BasePath { get; private set; }
  }

  /// <summary>
  /// Marks an MVC action or a parameter of type <c>string</c> that specifies the action name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcActionAttribute : Attribute
  {
    /// <summary>
    /// Stays null when the parameterless constructor is used.
    /// </summary>
    [UsedImplicitly] 
    public string AnonymousProperty { get; private set; }

    public AspMvcActionAttribute() { }

    public AspMvcActionAttribute(string anonymousProperty)
    {
      AnonymousProperty = anonymousProperty;
    }
  }

  /// <summary>
  /// Marks an MVC area or a parameter of type <c>string</c> that specifies an area name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcAreaAttribute : PathReferenceAttribute
  {
    /// <summary>
    /// This class derives from PathReferenceAttribute, but neither constructor passes a value to
    /// the base, so the inherited BasePath always stays null here.
    /// </summary>
    [UsedImplicitly] public string AnonymousProperty { get; private set; }

    [UsedImplicitly]
    public AspMvcAreaAttribute() { }

    public AspMvcAreaAttribute(string anonymousProperty)
    {
      AnonymousProperty = anonymousProperty;
    }
  }

  /// <summary>
  /// Marks an MVC controller or a parameter of type <c>string</c> that specifies a controller name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcControllerAttribute : Attribute
  {
    [UsedImplicitly] public string AnonymousProperty { get; private set; }

    public AspMvcControllerAttribute() { }

    public AspMvcControllerAttribute(string anonymousProperty)
    {
      AnonymousProperty = anonymousProperty;
    }
  }

  /// <summary>
  /// Marks an MVC master or a parameter of type <c>string</c> that specifies a master name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcMasterAttribute : Attribute { }

  /// <summary>
  /// Marks an MVC model type or a parameter of type <c>string</c> that specifies a model type name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcModelTypeAttribute : Attribute { }

  /// <summary>
  /// Marks an MVC partial view or a parameter of type <c>string</c> that specifies a partial view name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute {}

  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
  public sealed class AspMvcSupressViewErrorAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcDisplayTemplateAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcEditorTemplateAttribute : Attribute { }

  /// <summary>
  /// Marks an MVC view or a parameter of type <c>string</c> that specifies a view name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcViewAttribute : PathReferenceAttribute {}

  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
  public sealed class AspMvcActionSelectorAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
  public sealed class RazorSectionAttribute : Attribute { }

  /// <summary>
  /// This is a Flags enum. Default is 7 (1 | 2 | 4). InstantiatedNoFixedConstructorSignature (8) is
  /// not included and must be combined in explicitly.
  /// </summary>
  [Flags]
  public enum ImplicitUseKindFlags
  {
    /// <summary>
    /// Default is built from the members below. If one of their values changes, Default changes
    /// with it.
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    Access = 1,
    Assign = 2,
    InstantiatedWithFixedConstructorSignature = 4,
    InstantiatedNoFixedConstructorSignature = 8
  }

  /// <summary>
  /// Default is 1 (Itself) and WithMembers is 3. Test for a target with a bitwise AND rather than
  /// equality.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    /// <summary>
    /// Default is the same value as Itself, so the two cannot be told apart at run time.
    /// </summary>
    Default = Itself,
    Itself = 1,
    Members = 2,
    WithMembers = Itself | Members
  }
}
