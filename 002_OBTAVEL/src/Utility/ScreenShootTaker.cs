/*
 * Captures screenshots on hotkeys registered with KeyListener. The resized hotkey starts a
 * coroutine that switches the window through each entry of resolutions, saves a PNG at each, then
 * restores the original size. A second, optional hotkey captures once at the current size.
 * ScreenResolution swaps width and height for portrait screens and can skip sizes whose aspect
 * ratio differs from the screen's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.Utility
{
    [Serializable]
    public struct ScreenResolution
    {
        public int width;
        public int height;
        public int scale;

        public ScreenResolution(int width, int height, int scale)
        {
            this.width = width;
            this.height = height;
            this.scale = scale;
        }

        /// <summary>
        /// Shows the saved image size, with width and height multiplied by scale: (1104, 621, 2)
        /// gives "(2208x1242)" on a landscape screen and "(1242x2208)" on a portrait one.
        /// </summary>
        public string ToString(bool isHorizontal)
        {
            return isHorizontal ? string.Format("({0}x{1})", width * scale, height * scale) : string.Format("({0}x{1})", height * scale, width * scale);
        }

        /// <summary>
        /// With lock_aspects, a size whose ratio differs from the screen's by more than 0.1 is
        /// skipped. On a 16:9 screen (1.78), 1366x1024 (1.33) is off by 0.44, so the method returns
        /// false. Otherwise the window is set to the size, not fullscreen.
        /// </summary>
        public bool SetScreen(float screenAspect, bool isHorizontal, bool lock_aspects)
        {
            var width = isHorizontal ? this.width : this.height;
            var height = isHorizontal ? this.height : this.width;

            if (lock_aspects)
            {
                var aspect = (float)width / height;
                if (Math.Abs(aspect - screenAspect) > 0.1f)
                {
                    Debug.LogWarning(string.Format("The current aspect ratio[{0}] is too different from the required ({1}x{2})[{3}]", screenAspect, width, height, aspect));
                    return false;
                }
            }

            Screen.SetResolution(width, height, false);
            return true;
        }
    }

    public class ScreenShootTaker
    {
        public const string editorHotkeyPref = "ScreenShotDefaultKey";

        public Action<bool> OnScreenShutter;

        public ScreenResolution[] resolutions = new ScreenResolution[]
        {
            new ScreenResolution(1280, 720, 1),
            new ScreenResolution(1104, 621, 2),
            new ScreenResolution(1366, 1024, 2)
        };

        private bool canGetShot = true;

        private bool lockingAspects;
        private KeyCode resizedCaptureHotkey;
        private KeyCode defaultCaptureHotkey;

        /// <summary>
        /// Reads the hotkey and the aspect lock from settings, so settings must be loaded before
        /// this runs; KeyCode.None registers no unresized hotkey.
        /// </summary>
        public void InitKeys(KeyCode notResizedCapture = KeyCode.None)
        {
            resizedCaptureHotkey = OBTAVELSettings.settings.resized_capture_hotkey;
            KeyListener.AddKey(resizedCaptureHotkey, TakeScreenShot);

            lockingAspects = OBTAVELSettings.settings.locking_capture_aspects;

            if (notResizedCapture != KeyCode.None)
            {
                defaultCaptureHotkey = notResizedCapture;
                KeyListener.AddKey(notResizedCapture, TakeDefaultCreenShot);
            }
        }

        public void TakeScreenShot(KeyCode key)
        {
            if (key != resizedCaptureHotkey)
                return;

            // canGetShot blocks a second capture run until the current coroutine reaches its end.
            if (!canGetShot)
                return;

            canGetShot = false;
            CoroutineHandler.Start(ScreenCaptureAction());
        }

        private void TakeDefaultCreenShot(KeyCode key)
        {
            if (key != defaultCaptureHotkey)
                return;

            var fileName = "Sccreenshot_" + DateTime.Now.ToString("HH-mm-ss");
            Debug.Log("Screen shot taken: " + fileName);
            fileName += string.Format("({0}x{1})", Screen.width, Screen.height) + ".png";
            ApplyScreenshot(fileName, 1);
        }

        private IEnumerator ScreenCaptureAction()
        {
            var fileName = "Sccreenshot_" + DateTime.Now.ToString("HH-mm-ss");
            Debug.Log("Screen shot taken: " + fileName);

            // Listeners hear true before the first resize and false after the window is restored.
            if (OnScreenShutter != null)
                OnScreenShutter(true);

            // Saved so the window can be put back after the loop.
            var currentResolution = new ScreenResolution(Screen.width, Screen.height, 1);

            var currentScreenAspect = (float)Screen.width / Screen.height;
            var isHorizontalScreenAspect = currentScreenAspect > 1;

            yield return new WaitForEndOfFrame();
            for (var i = 0; i < resolutions.Length; i++)
            {
                if (!resolutions[i].SetScreen(currentScreenAspect, isHorizontalScreenAspect, lockingAspects))
                {
                    continue;
                }

                var fileNameWithRes = fileName + resolutions[i].ToString(isHorizontalScreenAspect) + ".png";

                // Each resize is followed by one frame end before the capture and another after
                // it, so the capture and the next resize fall in different frames.
                yield return new WaitForEndOfFrame();
                ApplyScreenshot(fileNameWithRes, resolutions[i].scale);

                yield return new WaitForEndOfFrame();
            }

            Screen.SetResolution(currentResolution.width, currentResolution.height, false);

            if (OnScreenShutter != null)
                OnScreenShutter(false);

            canGetShot = true;
        }

        private void ApplyScreenshot(string name, int scale)
        {
            ScreenCapture.CaptureScreenshot(name, scale);
        }
    }
}
