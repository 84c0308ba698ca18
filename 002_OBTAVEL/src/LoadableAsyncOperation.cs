/*
 * Wraps a Unity AsyncOperation so it can be queued as an ILoadable for scene loading and also
 * yielded as an enumerator in a coroutine. A null operation gives a wrapper that starts disposed
 * and reports done. Dispose marks the wrapper done without touching the operation, and Reset
 * clears that flag again.
 */
using UnityEngine;
using System;
using System.Collections;
using OBTAVEL.SceneManagement;

namespace OBTAVEL
{
    /// <summary>
    /// Загружаемый объект на основе асинхронной операции
    /// </summary>
    public class LoadableAsyncOperation : ILoadable, IEnumerable, IDisposable, IEnumerator
    {
        protected UnityEngine.AsyncOperation operation;

		protected bool disposed;

		protected bool started;

		/// <summary>
		/// String form of the operation's hash code, fixed at construction; empty when built from
		/// null.
		/// </summary>
		protected readonly string hashCode;

        /// <summary>
        /// Оборачивает асинхронную операцию
        /// </summary>
        /// <param name="operation"></param>
        public LoadableAsyncOperation(UnityEngine.AsyncOperation operation )
        {
            if( operation == null ) {
                disposed = true;
                hashCode = string.Empty;
		        return;
	        }
	        this.operation = operation;
	        hashCode = operation.GetHashCode().ToString();
	
        }

        public string identifier {
            get { return hashCode; }
        }

        /// <summary>
        /// Был ли конец загрузки
        /// </summary>
        public bool isDone {
            get { 
				// disposed is checked first, so a wrapper built from null never reads operation
				// here.
				return disposed || operation.isDone;
			}
        }

		public float progress {
			// A wrapper built from a null operation is a finished load.
			get { return operation == null ? 1f : operation.progress; }
		}

		/// <summary>
		/// When disposed, the callback runs at once with operation, which is null for a null-built
		/// wrapper; otherwise it is attached to operation.completed. Returns this for chaining.
		/// </summary>
		public LoadableAsyncOperation OnComplete(Action<AsyncOperation> onComplete ) {
			if (onComplete == null)
				throw new ArgumentNullException ("onComplete");
			
			if (disposed) {
				onComplete (operation);
				return this;
			}
			
			operation.completed += onComplete;

			return this;
		}

		public LoadableAsyncOperation LoadForNextScene (){
			SceneLoaderBase.AddLoadable (this);
			return this;
		}

		#region enumerator impliments
		/// <summary>
		/// Keeps a coroutine waiting while the operation runs and ends it once done or disposed.
		/// </summary>
		bool IEnumerator.MoveNext(){
			if (disposed == true || operation.isDone == true )
				return false;
			return true;
		}

		object IEnumerator.Current {
			get { return null; }
		}

		public void Reset(){
			disposed = false;
		}

		public void Dispose(){
			disposed = true;
        }
#endregion

        /// <summary>
        /// Returns itself, so every enumeration shares the same state.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this;
        }

        string ILoadable.GetProgressBytesString()
        {
            return null;
        }
    }
}
