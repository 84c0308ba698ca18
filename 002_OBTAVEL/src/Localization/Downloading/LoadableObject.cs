using System;
using System.Collections;
using UnityEngine;

namespace OBTAVEL.Localization.Downloading
{
    /// <summary>
    /// Something loaded by a coroutine from an identifier: a Resources path or a URL.
    /// </summary>
    public abstract class LoadableObject
    {
        protected LoadableObject(string identifier)
        {
            this.identifier = identifier;
        }

        public string identifier { get; private set; }

        public virtual float progress { get { return 0f; } }

        protected abstract IEnumerator GetInstruction();

        public bool IsValidURL()
        {
            return !string.IsNullOrEmpty(identifier) &&
                (identifier.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || identifier.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Starts the load on the service agent; an error ends it, logged.
        /// </summary>
        public Coroutine Load()
        {
            return CoroutineHandler.Start(GetInstruction(), null, false, true);
        }
    }
}
