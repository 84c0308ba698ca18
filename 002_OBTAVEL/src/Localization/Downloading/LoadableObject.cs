using System;
using System.Collections;
using OBTAVEL.SceneManagement;
using UnityEngine;

namespace OBTAVEL.Localization.Downloading
{
    /// <summary>
    /// Something loaded by a coroutine from an identifier: a Resources path or a URL.
    /// </summary>
    public abstract class LoadableObject : ILoadable
    {
        private bool done;

        protected LoadableObject(string identifier)
        {
            this.identifier = identifier;
        }

        public string identifier { get; private set; }

        public bool isDone { get { return done; } }

        public virtual float progress { get { return done ? 1f : 0f; } }

        protected abstract IEnumerator GetInstruction();

        public bool IsValidURL()
        {
            return !string.IsNullOrEmpty(identifier) &&
                (identifier.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || identifier.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Starts the load on the service agent; isDone once it ends, even by an error.
        /// </summary>
        public Coroutine Load()
        {
            return CoroutineHandler.Start(GetInstruction(), () => done = true, false, true);
        }

        string ILoadable.GetProgressBytesString()
        {
            // No byte progress is available for this loadable.
            return null;
        }
    }
}
