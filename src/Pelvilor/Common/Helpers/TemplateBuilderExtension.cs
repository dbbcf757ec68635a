/*
 * Lets XAML supply a binding to a shared base data template. The outer extension puts its binding
 * in a static slot and returns the "TemplateBuilder_BaseTemplate" resource. The tag extension used
 * inside that template reads the slot back, so it sees whichever binding the latest outer
 * ProvideValue stored.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Pelvilor.Common.Helpers;

public class TemplateBuilderExtension : MarkupExtension
{
    #region Properties

    public BindingBase Binding { get; set; } = null;

    #region ValueData

    /// <summary>
    /// Static and shared by every instance, so each ProvideValue call overwrites the binding stored
    /// by the last one.
    /// </summary>
    internal static BindingBase TagBinding { get; private set; } = null;

    #endregion

    #endregion

    #region Constructors

    public TemplateBuilderExtension ()
    {
    }

    public TemplateBuilderExtension (Binding binding)
    {
        this.Binding = binding;
    }

    #endregion

    #region MarkupExtension Overrides

    public override object ProvideValue (IServiceProvider serviceProvider)
    {
        TagBinding = this.Binding;
        // The "as" cast yields null if the resource found is not a DataTemplate.
        return new StaticResourceExtension("TemplateBuilder_BaseTemplate")
            .ProvideValue(serviceProvider) as DataTemplate;
    }

    #endregion
}

public class TemplateBuilderTagExtension : MarkupExtension
{
    public override object ProvideValue (IServiceProvider serviceProvider)
    {
        return TemplateBuilderExtension.TagBinding;
    }
}
