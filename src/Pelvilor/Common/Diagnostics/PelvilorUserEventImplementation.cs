/*
 * Gives user-event types for diagnostics that carry a category, action, optional label and numeric
 * value. An abstract base fills these properties once at construction. Each concrete event fixes
 * some of them: the start event builds its own category, action and label, and the module event
 * passes its three strings through with value 0.
 */
using PrideZa.Diagnostics.UserEvents;

namespace Pelvilor.Common.Diagnostics
{
    public abstract class PelvilorUserEventImplementation : IIdeaUserEvent
    {
        public string EventCategory { get; }

        public string EventAction { get; }

        public string EventLabel { get; }

        public int EventValue { get; }

        public string EventName { get; }

        /// <summary>
        /// The label defaults to null and the value to 0. After construction every set property is
        /// read-only.
        /// </summary>
        protected PelvilorUserEventImplementation(
            string eventCategory,
            string eventAction,
            string eventLabel = null,
            int eventValue = 0)
        {
            this.EventCategory = eventCategory;
            this.EventAction = eventAction;
            this.EventLabel = eventLabel;
            this.EventValue = eventValue;
        }
    }

    public class ApplicationStartedEvent : PelvilorUserEventImplementation
    {
        /// <summary>
        /// The code goes into the label text, not into EventValue. For example, startingCode 3
        /// gives "Starting code 3" with value 0.
        /// </summary>
        public ApplicationStartedEvent(int startingCode = 0)
            : base(
                PrideZa.Diagnostics.UserEvents.EventCategories.Application,
                "application started",
                $"Starting code {startingCode}")
        {
        }
    }

    public class ModuleUserEvent : PelvilorUserEventImplementation
    {
        /// <summary>
        /// EventValue is left at the base default of 0.
        /// </summary>
        public ModuleUserEvent(string eventCategory, string eventAction, string eventLabel)
            : base(eventCategory, eventAction, eventLabel)
        {
        }
    }
}
