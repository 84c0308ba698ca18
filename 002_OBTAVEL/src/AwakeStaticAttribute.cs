using System;

namespace OBTAVEL
{
    /// <summary>
    /// Marks a static method that AwakeStaticInitializer calls at start-up; the method must begin
    /// with AwakeStatic.Done(typeof(its class)).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class AwakeStaticAttribute : Attribute
    {
        /// <summary>
        /// When true, the method is called again after every scene load, so what it sets up is
        /// kept over scene unloads; otherwise it is called once.
        /// </summary>
        public readonly bool keep_on_scene_unload;

        public AwakeStaticAttribute(bool keep_on_scene_unload)
        {
            this.keep_on_scene_unload = keep_on_scene_unload;
        }
    }
}
