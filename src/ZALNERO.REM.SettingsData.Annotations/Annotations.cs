using System;

namespace ZALNERO.REM.SettingsData.Annotations {

	/// <summary>
	/// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC controller. If applied to a method, the MVC controller name is calculated implicitly from the context. Use this attribute for custom wrappers similar to
	/// <code>System.Web.Mvc.Html.ChildActionExtensions.RenderAction(HtmlHelper, String, String)</code>
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method)]
	public sealed class AspMvcControllerAttribute : Attribute {
		/// <summary>
		/// Marked as used implicitly so analysis does not report the private setter as unused; it
		/// is only set through the constructor.
		/// </summary>
		[UsedImplicitly]
		public string AnonymousProperty { get; private set; }

		/// <summary>
		/// Parameterless form is for use on a method, where the controller name comes from the
		/// calling context.
		/// </summary>
		public AspMvcControllerAttribute()
		{
		}

		/// <summary>
		/// Stores the given name as is; no check is made for null or empty.
		/// </summary>
		public AspMvcControllerAttribute(string anonymousProperty)
		{
			AnonymousProperty = anonymousProperty;
		}
	}

	/// <summary>
	/// ASP.NET MVC attribute. Indicates that a parameter is an MVC Master. Use this attribute for custom wrappers similar to
	/// <code>System.Web.Mvc.Controller.View(String, String)</code>
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcMasterAttribute : Attribute {}

	/// <summary>
	/// ASP.NET MVC attribute. Indicates that a parameter is an MVC model type. Use this attribute for custom wrappers similar to
	/// <code>System.Web.Mvc.Controller.View(String, Object)</code>
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcModelTypeAttribute : Attribute {}

	/// <summary>
	/// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC partial view. If applied to a method, the MVC partial view name is calculated implicitly from the context. Use this attribute for custom wrappers similar to
	/// <code>System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(HtmlHelper, String)</code>
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method)]
	public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute {}

	/// <summary>
	/// ASP.NET MVC attribute. Allows disabling inspections for MVC views within a class or a method.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
	public sealed class AspMvcSupressViewErrorAttribute : Attribute {}

	/// <summary>
	/// ASP.NET MVC attribute. Indicates that a parameter is an MVC display template. Use this attribute for custom wrappers similar to
	/// <code>System.Web.Mvc.Html.DisplayExtensions.DisplayForModel(HtmlHelper, String)</code>
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcDisplayTemplateAttribute : Attribute {}

	/// <summary>
	/// ASP.NET MVC attribute. Indicates that a parameter is an MVC editor template. Use this attribute for custom wrappers similar to
	/// <code>System.Web.Mvc.Html.EditorExtensions.EditorForModel(HtmlHelper, String)</code>
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcEditorTemplateAttribute : Attribute {}

	/// <summary>
	/// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC view. If applied to a method, the MVC view name is calculated implicitly from the context. Use this attribute for custom wrappers similar to
	/// <code>System.Web.Mvc.Controller.View(Object)</code>
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method)]
	public sealed class AspMvcViewAttribute : PathReferenceAttribute {}

	/// <summary>
	/// ASP.NET MVC attribute. When applied to a parameter of an attribute, indicates that this parameter is an MVC action name.
	/// <example>
	/// <code>
	/// [ActionName("Foo")]
	/// public ActionResult Login(string returnUrl) { ViewBag.ReturnUrl = Url.Action("Foo"); // OK return RedirectToAction("Bar"); // Error: Cannot resolve action </code>
	/// </example>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
	public sealed class AspMvcActionSelectorAttribute : Attribute {}

	/// <summary>
	/// Allowed on methods and parameters; Inherited has effect only for overridden methods, since
	/// parameters are not inherited.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method  | AttributeTargets.Parameter, Inherited = true)]
	public sealed class RazorSectionAttribute : Attribute {
	}
}
