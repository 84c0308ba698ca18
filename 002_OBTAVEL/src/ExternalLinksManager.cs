using System;
using UnityEngine;
using System.Collections.Generic;

namespace OBTAVEL
{
    /// <summary>
    /// Manage mover apps and link's visibility in case of multiple links
    /// performs priority settings depends on the current phase of the game
    /// </summary>
    public static class ExternalLinksManager{

        /// <summary>
        /// IsActive set to true if one or more links areactive
        /// </summary>
        public static System.Action<bool> OnExternalLinksVisible;

		/// <summary>
		/// True, если в данный момент показывается баннер
		/// </summary>
		static bool fullscreen_banner_shown;

		/// <summary>
		/// Call it, if your banner was active / visible
		/// </summary>
		/// <param name="visible">If set to <c>true</c> visible.</param>
		internal static void FullScreenAdVisible( bool visible ) {
			// While a fullscreen banner shows, every link is hidden, yet visibility is still
			// reported as true.
			fullscreen_banner_shown = visible;
			UpdateLinks();
		}

		/// <summary>
		/// Add the link to the queue of visible links
		/// only one link is set as visible on priority (last added one)
		/// </summary>
		/// <param name="externalLink">External link.</param>
		public static void AddLink(this IExternalLinkView externalLink)
        {
            // Duplicates are ignored, so each view appears in the list only once.
            if (links_list.Contains(externalLink) == false)
            {
                links_list.Add(externalLink);
                UpdateLinks();
            }
        }

        /// <summary>
        /// Remove the link from the queue of visible links
        /// </summary>
        /// <param name="externalLink">External link.</param>
        public static void DeleteLink(this IExternalLinkView externalLink)
        {
            if (links_list.Contains(externalLink) == true)
            {
                links_list.Remove(externalLink);
                UpdateLinks();
            }
        }

        /// <summary>
        /// Ordered by insertion; later entries take priority.
        /// </summary>
        private static List<IExternalLinkView> links_list = new List<IExternalLinkView>();
        
        private static void UpdateLinks() {
			// The callback still fires with an empty list, reporting false unless a banner is
			// showing.
			int visible_link = -1;
			if (links_list.Count > 0) {
				if (fullscreen_banner_shown == false)
					visible_link = IndexOfActive ();
				ShowLink (visible_link);
            }

            if (OnExternalLinksVisible != null)
            {
                OnExternalLinksVisible(visible_link >= 0 || fullscreen_banner_shown);
            }
        }

        private static void ShowLink( int link ) {
			for (int i = 0; i < links_list.Count; i++) {
                try {
                    // An exception from one view is logged so the remaining views are still
                    // updated.
                    links_list[i].Show(link == i);
                } catch( Exception ex ) {
                    Utils.LogException( ex, "ExternalLinksManager" );
                }
			}
        }

        private static int IndexOfActive() {
            // The newest non-static link wins; if all are static, the newest static one is used.
            for (int i = links_list.Count - 1; i >= 0; i--) {
				if (links_list[i].IsStatic == false)
					return i;
			}
			return links_list.Count - 1;
        }
    }
}
