using System.Collections;
using UnityEngine;

namespace AlneZo
{
    /// <summary>
    /// Renders the main camera to a texture shortly after the game enters GameOver. It hands the
    /// texture to the share UI and writes it as a PNG under persistentDataPath.
    /// </summary>
    public class PhoenixCapture : MonoBehaviour
    {
        public static PhoenixCapture Instance;
        public static string pngFilename = StringTable.囡;

        // Hold the captured screenshot
        public Texture2D CapturedScreenshot { get; private set; } // Make it public and automatically updated

        private void Awake()
        {
            // Static handle. If more than one instance wakes, the last one wins.
            Instance = this;
        }


        void OnEnable()
        {
            // Paired with the unsubscribe in OnDisable, so a disabled or destroyed component stops
            // receiving state changes from the static event.
            GameManagerModel.GameStateChanged += GameManager_GameStateChanged;
        }

        /// <summary>
        /// Handle game state changes
        /// Starts CRCaptureScreenshot() to capture the screenshot when the game state is set to "GameOver"
        /// </summary>
        /// <param name="obj"></param>
        private void GameManager_GameStateChanged(GameManagerModel.GameState obj)
        {
            if (obj == GameManagerModel.GameState.GameOver)
            {
                StartCoroutine(CRCaptureScreenshot());
            }
        }

        private void OnDisable()
        {
            GameManagerModel.GameStateChanged -= GameManager_GameStateChanged;
        }

        IEnumerator CRCaptureScreenshot()
        {
            // Waits 0.3 s after the state change, then for the end of a frame, before rendering.
            yield return new WaitForSeconds(0.3f);
            yield return new WaitForEndOfFrame();
            // Sized to the current screen and released further down. An exception before
            // ReleaseTemporary would leave it checked out.
            RenderTexture tempRT = RenderTexture.GetTemporary(Screen.width, Screen.height);
            Camera.main.targetTexture = tempRT;
            Camera.main.Render();
            yield return null; // Wait for the rendering to complete

            // Reset the target texture
            Camera.main.targetTexture = null;

            yield return null;

            // Read pixels from the temporary RenderTexture
            RenderTexture.active = tempRT; // Make tempRT active to read from it
            

            // Create the Texture2D object if it's not already created, or anew at a new screen size
            if (CapturedScreenshot == null || CapturedScreenshot.width != tempRT.width || CapturedScreenshot.height != tempRT.height)
            {
                // RGB24 with no mipmaps. It is rebuilt only when the screen size changes, so the
                // same Texture2D is normally reused across captures.
                CapturedScreenshot = new Texture2D(tempRT.width, tempRT.height, TextureFormat.RGB24, false);
            }

            // ReadPixels reads from RenderTexture.active, which is why tempRT is made active
            // first.
            CapturedScreenshot.ReadPixels(new Rect(0, 0, tempRT.width, tempRT.height), 0, 0);
            CapturedScreenshot.Apply(); // Apply the pixels and send them to the GPU

            // Restore the original active RenderTexture
            RenderTexture.active = null;

            // Release the temporary RenderTexture
            RenderTexture.ReleaseTemporary(tempRT);

            // The share UI receives this same Texture2D reference, so a later capture overwrites
            // what it shows.
            ShareUIController.Instance.ImgTex = CapturedScreenshot;

            // Encode the Texture2D to PNG format
            byte[] bytes = CapturedScreenshot.EncodeToPNG();

            // Define the filename with the path, in the app's data folder
            string filename = System.IO.Path.Combine(Application.persistentDataPath, pngFilename + StringTable.喫);

            // Save the bytes to disk
            System.IO.File.WriteAllBytes(filename, bytes);
        }
    }
}
