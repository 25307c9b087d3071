// Stand-in for the Livet MVVM library (no registry serves it here): only the members that
// LivetDecoderApp calls, written from those calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Livet.Messaging;

namespace Livet
{
    /// <summary>
    /// Base of every bindable model and view model.
    /// </summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A view model owns a messenger towards its view and a set of disposables that end with it.
    /// </summary>
    public class ViewModel : NotificationObject, IDisposable
    {
        private readonly InteractionMessenger _Messenger = new InteractionMessenger();
        private readonly LivetCompositeDisposable _CompositeDisposable = new LivetCompositeDisposable();

        public InteractionMessenger Messenger { get { return _Messenger; } }

        public LivetCompositeDisposable CompositeDisposable { get { return _CompositeDisposable; } }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                _CompositeDisposable.Dispose();
        }
    }

    /// <summary>
    /// Disposes everything added to it, once.
    /// </summary>
    public class LivetCompositeDisposable : IDisposable
    {
        private readonly List<IDisposable> _Items = new List<IDisposable>();

        public void Add(IDisposable item)
        {
            _Items.Add(item);
        }

        public void Dispose()
        {
            foreach (var item in _Items)
                item.Dispose();
            _Items.Clear();
        }
    }

    /// <summary>
    /// Holds the UI thread's dispatcher, set by the application at startup.
    /// </summary>
    public static class DispatcherHelper
    {
        public static Dispatcher UIDispatcher { get; set; }
    }
}

namespace Livet.Commands
{
    /// <summary>
    /// A command without a parameter, optionally guarded by a can-execute function.
    /// </summary>
    public class ViewModelCommand : System.Windows.Input.ICommand
    {
        private readonly Action _Execute;
        private readonly Func<bool> _CanExecute;

        public ViewModelCommand(Action execute) : this(execute, null)
        {
        }

        public ViewModelCommand(Action execute, Func<bool> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");
            _Execute = execute;
            _CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute
        {
            get { return _CanExecute == null || _CanExecute(); }
        }

        bool System.Windows.Input.ICommand.CanExecute(object parameter)
        {
            return CanExecute;
        }

        public void Execute()
        {
            if (CanExecute)
                _Execute();
        }

        void System.Windows.Input.ICommand.Execute(object parameter)
        {
            Execute();
        }

        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A command that hands its parameter to the action.
    /// </summary>
    public class ListenerCommand<T> : System.Windows.Input.ICommand
    {
        private readonly Action<T> _Execute;

        public ListenerCommand(Action<T> execute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");
            _Execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(T parameter)
        {
            _Execute(parameter);
        }

        void System.Windows.Input.ICommand.Execute(object parameter)
        {
            Execute(parameter is T ? (T)parameter : default(T));
        }
    }
}

namespace Livet.EventListeners
{
    /// <summary>
    /// Forwards a source's PropertyChanged to a handler until disposed.
    /// </summary>
    public class PropertyChangedEventListener : IDisposable
    {
        private INotifyPropertyChanged _Source;
        private readonly PropertyChangedEventHandler _Handler;

        public PropertyChangedEventListener(INotifyPropertyChanged source, PropertyChangedEventHandler handler)
        {
            _Source = source;
            _Handler = handler;
            _Source.PropertyChanged += _Handler;
        }

        public void Dispose()
        {
            if (_Source == null)
                return;
            _Source.PropertyChanged -= _Handler;
            _Source = null;
        }
    }
}
