/*
 * Maps property names, read from lambda expressions, to handlers, and calls them with the watched
 * object when it raises PropertyChanged. The observer is subscribed to the event only while it
 * holds a handler: the first registration subscribes it and removing the last one unsubscribes it.
 * Both calls return the observer, so they can be chained.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Runs a handler when a given property of an object changes.
    /// </summary>
    public class PropertyObserver<TPropertySource> where TPropertySource : INotifyPropertyChanged
    {
        private readonly TPropertySource _source;
        private readonly Dictionary<string, Action<TPropertySource>> _handlers = new Dictionary<string, Action<TPropertySource>>();

        public PropertyObserver(TPropertySource source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            _source = source;
        }

        /// <summary>
        /// Runs the handler, with the object, whenever the property changes.
        /// </summary>
        public PropertyObserver<TPropertySource> RegisterHandler(Expression<Func<TPropertySource, object>> property, Action<TPropertySource> handler)
        {
            // Checked before the add, so the event is hooked once, as the map goes from empty to
            // one entry; registering a property again replaces its handler.
            if (_handlers.Count == 0)
                _source.PropertyChanged += Source_PropertyChanged;
            _handlers[PropertyName(property)] = handler;
            return this;
        }

        public PropertyObserver<TPropertySource> UnregisterHandler(Expression<Func<TPropertySource, object>> property)
        {
            // Remove gives false for a property with no handler, which leaves the subscription as
            // it is.
            if (_handlers.Remove(PropertyName(property)) && _handlers.Count == 0)
                _source.PropertyChanged -= Source_PropertyChanged;
            return this;
        }

        private void Source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty name means every property changed.
            if (string.IsNullOrEmpty(e.PropertyName))
            {
                // The handlers are copied first, so one that registers or unregisters while it
                // runs does not break the loop.
                foreach (Action<TPropertySource> handler in new List<Action<TPropertySource>>(_handlers.Values))
                    handler(_source);
            }
            else if (_handlers.TryGetValue(e.PropertyName, out Action<TPropertySource> handler))
            {
                handler(_source);
            }
        }

        private static string PropertyName(Expression<Func<TPropertySource, object>> property)
        {
            Expression body = property.Body;
            // A value-type property is boxed to object, which wraps the member access in a Convert
            // node, e.g. the body of x => x.Count.
            if (body is UnaryExpression unary)
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("The expression must name a property.", nameof(property));
        }
    }
}
