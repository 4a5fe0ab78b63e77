// Stands in for AutoMate's plug-in SDK: a step's named parameters, as its AML attributes hold them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace AutoMate.Plugins
{
    public class AmlParam
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The value of a parameter, or null where the step has none.</summary>
        public string this[string name]
        {
            get { return values.TryGetValue(name, out var value) ? value : null; }
            set { if (value == null) values.Remove(name); else values[name] = value; }
        }

        public IEnumerable<string> Names => values.Keys.ToList();

        public void Remove(string name)
        {
            values.Remove(name);
        }

        /// <summary>The parameters as AML attributes: NAME="value" ...</summary>
        public override string ToString()
        {
            return string.Join(" ", values.Select(p => p.Key.ToUpperInvariant() + "=\"" + SecurityElement.Escape(p.Value) + "\""));
        }
    }
}
