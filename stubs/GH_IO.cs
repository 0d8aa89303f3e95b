// Stand-in for the host SDK (GH_IO serialization), written for this project from its callers.
// It is not the host's code.
using System.Collections.Generic;

namespace GH_IO.Serialization
{
    public interface GH_IWriter
    {
        void SetBoolean(string itemName, bool itemValue);
    }

    public interface GH_IReader
    {
        bool ItemExists(string itemName);
        bool GetBoolean(string itemName);
    }

    /// <summary>
    /// A writer and reader in one, keeping values by their exact (case-sensitive) key, so an
    /// object can Write into it and another object Read from it.
    /// </summary>
    public class GH_Chunk : GH_IWriter, GH_IReader
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public GH_Chunk(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public void SetBoolean(string itemName, bool itemValue) => items[itemName] = itemValue;

        public bool ItemExists(string itemName) => items.ContainsKey(itemName);

        /// <summary>Throws KeyNotFoundException for a missing key.</summary>
        public bool GetBoolean(string itemName) => (bool)items[itemName];
    }
}
