// Stand-in for MTControls.Helpers.WeakEventListener.CollectionChangedWeakEventSource (the maker's
// control library, not available): passes on a collection's changes while letting its listener be
// collected; the collection holds only a weak reference to it.
using System;
using System.Collections.Specialized;

namespace MTControls.Helpers.WeakEventListener
{
    public class CollectionChangedWeakEventSource
    {
        private INotifyCollectionChanged _source;
        private Forwarder _forwarder;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>Listens to the collection given, and no longer to the one before.</summary>
        public void SetEventSource(INotifyCollectionChanged source)
        {
            if (_source != null)
                _source.CollectionChanged -= _forwarder.Source_CollectionChanged;
            _source = source;
            if (source == null)
                return;
            _forwarder = new Forwarder(this, source);
            source.CollectionChanged += _forwarder.Source_CollectionChanged;
        }

        /// <summary>What the collection holds: passes changes on while the event source lives.</summary>
        private sealed class Forwarder
        {
            private readonly WeakReference<CollectionChangedWeakEventSource> _target;
            private readonly INotifyCollectionChanged _source;

            public Forwarder(CollectionChangedWeakEventSource target, INotifyCollectionChanged source)
            {
                _target = new WeakReference<CollectionChangedWeakEventSource>(target);
                _source = source;
            }

            public void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                CollectionChangedWeakEventSource target;
                if (_target.TryGetTarget(out target))
                    target.CollectionChanged?.Invoke(sender, e);
                else
                    _source.CollectionChanged -= Source_CollectionChanged;
            }
        }
    }
}
