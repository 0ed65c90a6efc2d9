/*
 * Base for bindable objects: RaisePropertyChanged and OnPropertyChanged raise PropertyChanged for
 * a named property. In DEBUG builds, each name is first checked against the object's properties,
 * so a misspelled name surfaces during development.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;

namespace 밴드등록기
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Marked Conditional on DEBUG, so calls to it are removed from builds without that symbol.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public virtual void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real, 
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Invalid property name: " + propertyName;

                // The property has a private setter and defaults to false, so only a subclass
                // override makes this throw; otherwise Debug.Fail reports the name.
                if (this.ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
                else
                    Debug.Fail(msg);
            }
        }

        protected virtual bool ThrowOnInvalidPropertyName { get; private set; }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            // The name is verified here and again inside OnPropertyChanged.
            this.VerifyPropertyName(propertyName);
            this.OnPropertyChanged(propertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.VerifyPropertyName(propertyName);

            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
    }
}
