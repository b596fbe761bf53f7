// Stand-in for Microsoft.Xaml.Behaviors.Wpf: Interaction.Triggers with EventTrigger and
// InvokeCommandAction, the members DrareRa's views use to run view model commands from events.
// Triggers and actions are Freezables, as in the real library, so their bindings see the
// element's DataContext.
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace Microsoft.Xaml.Behaviors
{
    public static class Interaction
    {
        public static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection(obj);
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    public class TriggerCollection : FreezableCollection<EventTrigger>
    {
        private readonly DependencyObject owner;

        internal TriggerCollection(DependencyObject owner)
        {
            this.owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                // Only added triggers are attached. A removed trigger stays hooked here, unlike
                // the real collection, which detaches it.
                if (e.NewItems != null)
                    foreach (EventTrigger trigger in e.NewItems) trigger.Attach(this.owner);
            };
        }

        protected override Freezable CreateInstanceCore() => new TriggerCollection(owner);
    }

    [ContentProperty("Actions")]
    public class EventTrigger : Freezable
    {
        public static readonly DependencyProperty ActionsProperty =
            DependencyProperty.Register("Actions", typeof(FreezableCollection<InvokeCommandAction>), typeof(EventTrigger), new PropertyMetadata(null));

        private DependencyObject associatedObject;
        private string eventName;

        public EventTrigger()
        {
            SetValue(ActionsProperty, new FreezableCollection<InvokeCommandAction>());
        }

        public FreezableCollection<InvokeCommandAction> Actions => (FreezableCollection<InvokeCommandAction>)GetValue(ActionsProperty);

        /// <summary>
        /// EventName has no default here, so a trigger without one hooks nothing. The real
        /// EventTrigger defaults to Loaded.
        /// </summary>
        public string EventName
        {
            get => eventName;
            set
            {
                eventName = value;
                hookEvent();
            }
        }

        internal void Attach(DependencyObject obj)
        {
            associatedObject = obj;
            hookEvent();
        }

        private void hookEvent()
        {
            if (associatedObject == null || string.IsNullOrEmpty(eventName)) return;
            var eventInfo = associatedObject.GetType().GetEvent(eventName);
            var handler = GetType().GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            eventInfo.AddEventHandler(associatedObject, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler));
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (var action in Actions) action.Invoke(e);
        }

        protected override Freezable CreateInstanceCore() => new EventTrigger();
    }

    public class InvokeCommandAction : Freezable
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(InvokeCommandAction), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(InvokeCommandAction), new PropertyMetadata(null));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool PassEventArgsToCommand { get; set; }

        internal void Invoke(EventArgs e)
        {
            // Event args win over CommandParameter here when PassEventArgsToCommand is set. The
            // real action passes CommandParameter whenever that is not null.
            var parameter = PassEventArgsToCommand ? e : CommandParameter;
            if (Command != null && Command.CanExecute(parameter)) Command.Execute(parameter);
        }

        protected override Freezable CreateInstanceCore() => new InvokeCommandAction();
    }
}
