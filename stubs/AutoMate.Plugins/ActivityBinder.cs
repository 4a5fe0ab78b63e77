// Stands in for AutoMate's plug-in SDK: the base of an activity's binder, the object an editor binds its
// controls to. It loads each property from a step's parameters, saves each back, and tells bound controls
// when one changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace AutoMate.Plugins
{
    public abstract class ActivityBinder : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Sets each property that the step's parameters name, by the property's name.</summary>
        public virtual void Load(AmlParam parameters)
        {
            foreach (var property in StepProperties())
            {
                var text = parameters[property.Name];
                if (text != null)
                    property.SetValue(this, Parse(property.PropertyType, text));
            }
        }

        /// <summary>Writes each property into the step's parameters; the editor is the one that shows this binder.</summary>
        public virtual void Save(AmlParam parameters, object editor)
        {
            foreach (var property in StepProperties())
                parameters[property.Name] = Convert.ToString(property.GetValue(this), CultureInfo.InvariantCulture);
        }

        protected T Get<T>([CallerMemberName] string name = null)
        {
            return values.TryGetValue(name, out var value) ? (T)value : default(T);
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            if (values.TryGetValue(name, out var old) && Equals(old, value))
                return;
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private IEnumerable<PropertyInfo> StepProperties()
        {
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)));
        }

        private static object Parse(Type type, string text)
        {
            return type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
