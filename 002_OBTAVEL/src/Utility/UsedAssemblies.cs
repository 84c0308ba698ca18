/*
 * Holds the assembly names for the main game and editor assemblies and for the OBTAVEL module
 * assemblies. Two helpers load an assembly by name and return all its types or one named type.
 * Both swallow any failure.
 */
using System;

namespace OBTAVEL.Utility
{
    public static class UsedAssemblies
    {
        public const string custom = "Assembly-CSharp";
        public const string custom_editor = "Assembly-CSharp-Editor";

        public const string asset_bundles = "OBTAVEL.AssetBundles";
        public const string asset_bundles_editor = "OBTAVEL.AssetBundles-Editor";

        public const string popularity_rating = "OBTAVEL.PopularityRating";
        public const string popularity_rating_editor = "OBTAVEL.PopularityRating-Editor";

        public const string basement = "OBTAVEL.Basement";
        public const string audio = "OBTAVEL.Audio";
        public const string core = "OBTAVEL.Core";
        public const string core_editor = "OBTAVEL.Core-Editor";

        public const string native_notification = "OBTAVEL.NativeNotification";

        public const string promo_module = "OBTAVEL.PromoModule";

        public const string ads = "OBTAVEL.ADS";
        public const string ads_editor = "OBTAVEL.ADS-Editor";

        public const string video = "OBTAVEL.Video";
        public const string video_editor = "OBTAVEL.Video-Editor";

        /// <summary>
        /// Any exception, whether a missing assembly or a failure while reading types, yields an
        /// empty array, so callers cannot tell a missing assembly from one with no types.
        /// </summary>
        public static Type[] TryGetTypes(string assembly_name)
        {
            try
            {
                return AppDomain.CurrentDomain.Load(assembly_name).GetTypes();
            }
            catch (Exception)
            {
                return new Type[0];
            }
        }

        /// <summary>
        /// Returns null both on failure and when the assembly has no such type; type_name must be
        /// the namespace-qualified name.
        /// </summary>
        public static Type TryGetType(string assembly_name, string type_name)
        {
            try
            {
                return AppDomain.CurrentDomain.Load(assembly_name).GetType(type_name);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
