/*
 * Wraps one deserialized combination template for display in a list, pairing it with the file it
 * was read from and with the owning CombinationTemplateViewModel. Name reads and writes the
 * wrapped template's name. The stored name passes through GetResourceString, which returns it
 * unchanged. ActionCommand takes a string parameter, and the value "Delete" hands this item back
 * to the owner's OnDelete, which asks for confirmation, removes the file and reloads the list.
 */
using Pelvilor.Common.Universal;
using Pelvilor.DataModel;
using System;
using System.Windows.Input;

namespace Pelvilor.Common.Combinations
{
    public class CombinationTemplateVM : MyToolkit.Model.ObservableObject
    {
        public CombinationTemplateVM(CombinationTemplateViewModel combinationTemplateViewModel, string file, CombinationsTemplate template, string errorMsg)
        {
            this.CombinationTemplateViewModel = combinationTemplateViewModel;
            this.File = file;
            this.template = template;
            this.ErrorMsg = errorMsg;
            // The command is always enabled, because CanAction returns true for every parameter.
            this.ActionCommand = new Prism.Commands.DelegateCommand<string>(this.OnAction, this.CanAction);
        }

        private ICommand actionCommand;

        public ICommand ActionCommand
        {
            get => actionCommand;
            private set
            {
                if (Equals(actionCommand, value))
                    return;
                actionCommand = value;
                RaisePropertyChanged(nameof(ActionCommand));
            }
        }

        private readonly string ErrorMsg;

        private readonly CombinationsTemplate template;

        internal CombinationsTemplate Template
        {
            get => template;
        }
        public string Name
        {
            get => GetResourceString(template.Name);
            set
            {
                // The ordinal comparison with the current name turns a repeated assignment into a
                // no-op, so no change notification fires.
                if (string.Equals(this.Name, value, StringComparison.Ordinal))
                {
                    return;
                }
                string ErrorMsg = string.Empty;
                Set(ref ErrorMsg, value, null);
                this.template.Name = ErrorMsg;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public CombinationTemplateViewModel CombinationTemplateViewModel { get; }

        public string File { get; }

        private bool CanAction(string commandParameter)
        {
            return true;
        }

        private void OnAction(string commandParameter)
        {
            // Any parameter other than "Delete" is ignored without error.
            switch (commandParameter)
            {
                case "Delete":
                    this.CombinationTemplateViewModel.OnDelete(this);
                    break;
            }
        }
        static string GetResourceString(string defaultValue)
        {
            return defaultValue;
        }
    }
}
