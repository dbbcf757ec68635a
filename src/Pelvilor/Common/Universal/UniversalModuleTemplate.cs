/*
 * Wraps one loaded template for the template list. It holds the file path, the template data and
 * the validation result from loading, and turns that result into visibility flags and a localized
 * message. The 2D preview scene is built lazily from the template and cached. ActionCommand routes
 * a "Delete" action back to the owning view model, which removes the file and reloads the list.
 */
using System.Windows.Input;
using MyToolkit.Model;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using static Pelvilor.Common.Universal.UniversalModuleValidator;
using Visibility = System.Windows.Visibility;

namespace Pelvilor.Common.Universal
{
    public class UniversalModuleTemplate : ObservableObject
	{
	    /// <summary>
	    /// Fixed at construction; validation is not rerun, so renaming the template does not change
	    /// the shown error.
	    /// </summary>
	    private readonly ErrorUniversalModule ErrorUniversalModule;
	    private readonly string ErrorMsg;
	    private readonly UniversalModuleBaseTemplate template;
	    private ICommand pn;
	    private Scene.Scene2D scene2D;

        public UniversalModuleTemplate(UniversalModulTemplateViewModel universalModulTemplateViewModel, string file, UniversalModuleBaseTemplate template, ErrorUniversalModule errorUniversalModule, string errorMsg)
        {
            UniversalModulTemplateViewModel = universalModulTemplateViewModel;
            File = file;
            this.template = template;
            ErrorUniversalModule = errorUniversalModule;
            ErrorMsg = errorMsg;
            // The command is always enabled, since CanAction returns true for any argument.
            ActionCommand = new Prism.Commands.DelegateCommand<string>(OnAction, CanAction);
        }

	    public ICommand ActionCommand
	    {
	        get => pn;
	        private set
	        {
	            if (Equals(pn, value))
	                return;

	            pn = value;
	            RaisePropertyChanged(nameof(ActionCommand));
	        }
	    }

	    internal UniversalModuleBaseTemplate Template => template;

	    public Scene.Scene2D Scene2D
	    {
	        // Built on first read and then reused; later changes to the template do not rebuild
	        // it.
	        get => scene2D ?? (scene2D = UM_SimpleScene2D.CreateScene2D(template));
	    }

	    /// <summary>
	    /// IsErrorMessageVisible and IsScene2DVisible are exact opposites: the message shows only
	    /// after a failed check, and the preview shows only for NoError.
	    /// </summary>
	    public Visibility IsErrorMessageVisible {
	        get
	        {
	            if (ErrorUniversalModule == ErrorUniversalModule.NoError)
	                return Visibility.Collapsed;
	            else
	               return Visibility.Visible;
	        }
	    }

	    public string ErrorMessage
	    {
	        get
	        {
                // Maps the stored error to a localized text, looked up by the resource property's
                // name. Any other value, NoError included, yields the literal "NoError".
                switch (ErrorUniversalModule)
	            {
                    case ErrorUniversalModule.Error_MemberCross: return Resources.Properties.Resources.ResourceManager.GetString(nameof(Resources.Properties.Resources.UM_BeamsAreCrossing));
                    case ErrorUniversalModule.Error_InvalidNodeId: return Resources.Properties.Resources.ResourceManager.GetString(nameof(Resources.Properties.Resources.UM_InvalidNodeID));
                    case ErrorUniversalModule.Error_InvalidMemberId: return Resources.Properties.Resources.ResourceManager.GetString(nameof(Resources.Properties.Resources.UM_InvalidMemberID));
                    case ErrorUniversalModule.Error_HorizontaVerticalMember: return Resources.Properties.Resources.ResourceManager.GetString(nameof(Resources.Properties.Resources.UM_InvalidDirections));
	                default: return "NoError";
	            }
	        }
	    }

	    public Visibility IsScene2DVisible
	    {
	        get
	        {
                if (ErrorUniversalModule == ErrorUniversalModule.NoError)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
	    }

	    public string Name
	    {
	        // Shows the resource text for ResourceKey when one exists, otherwise the stored Name.
	        get => GetResourceString(template.ResourceKey, template.Name);
	        set
	        {
	            // Compares ordinally with the displayed text, which may be the resource text.
	            // While ResourceKey resolves, the getter keeps returning that text, so a newly
	            // stored Name only shows when the key is null or not found.
	            if (string.Equals(Name, value, System.StringComparison.Ordinal))
	                return;

	            string name = string.Empty;
	            // The value passes through Set into a local before it is written to the template.
	            Set(ref name, value, null);

	            this.template.Name = name;
                RaisePropertyChanged(nameof(Name));
            }
	    }

	    public UniversalModulTemplateViewModel UniversalModulTemplateViewModel { get; }

	    public string File { get; }

	    private bool CanAction(string action)
	    {
	        return true;
	    }

	    /// <summary>
	    /// Only the "Delete" action string does anything; any other argument, null included, is
	    /// ignored.
	    /// </summary>
	    private void OnAction(string action)
	    {
	        switch (action)
	        {
	            case ("Delete"):
                    UniversalModulTemplateViewModel.OnDelete(this);

	                break;
	        }
	    }

        /// <summary>
        /// Returns string from Resources by key; if not found, returns defaultValue.
        /// </summary>
        private static string GetResourceString(string resourceKey, string defaultValue)
        {
            // Fallback order: a null key gives defaultValue, and a missing resource gives
            // defaultValue, or the key itself when defaultValue is null. A resource that is not a
            // string makes GetString throw InvalidOperationException, which also falls back to
            // defaultValue.
            if (resourceKey == null)
                return defaultValue;
            try
            {
                return Resources.Properties.Resources.ResourceManager.GetString(resourceKey) ?? defaultValue ?? resourceKey;
            }
            catch (System.InvalidOperationException)
            {
                return defaultValue;
            }
        }
    }
}
