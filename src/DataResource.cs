/*
 * Wraps one object in the BindingTarget dependency property of a Freezable, and clones are created
 * from the runtime type, so each subclass copies as itself.
 */
namespace LORRIRIA
{
    using System;
    using System.Windows;

    public class DataResource : Freezable
    {
        public static readonly DependencyProperty BindingTargetProperty =
            DependencyProperty.Register("BindingTarget", typeof(object), typeof(DataResource), new UIPropertyMetadata(null));

        public object BindingTarget
        {
            get { return this.GetValue(BindingTargetProperty); }
            set { this.SetValue(BindingTargetProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            // Using GetType rather than DataResource keeps a subclass's clone the same subclass,
            // which needs a public parameterless constructor.
            return (Freezable)Activator.CreateInstance(this.GetType());
        }

        /// <summary>
        /// Sealed so subclasses cannot change how property values are copied.
        /// </summary>
        protected sealed override void CloneCore(Freezable sourceFreezable)
        {
            base.CloneCore(sourceFreezable);
        }
    }
}
