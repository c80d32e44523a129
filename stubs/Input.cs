// Stand-in for the Unity engine's Input and Camera (not Unity's code): the pointer in screen pixels, keys
// pressed and wheel notches scrolled this frame (0.1 a notch), fed by Engine.Press/Move/Release/Key/Scroll;
// an orthographic camera over a fixed 1920x1080 screen.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;

        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;

        public static bool GetMouseButton(int button) => button == 0 && Engine.mouseHeld;

        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;

        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);

        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? Engine.scroll : 0f;
    }

    public class Camera : Behaviour
    {
        internal const float ScreenWidth = 1920;
        internal const float ScreenHeight = 1080;

        public float orthographicSize { get; set; } = 5f;

        // The live, enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera cam in Engine.cameras)
                {
                    if (cam.isOn && !cam.destroyed && !cam.go.destroyed && cam.go.tag == "MainCamera" && cam.go.activeInHierarchy && !cam.go.IsTemplate)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float unitsPerPixel = 2f * orthographicSize / ScreenHeight;
            return new Vector3(centre.x + (position.x - ScreenWidth / 2f) * unitsPerPixel, centre.y + (position.y - ScreenHeight / 2f) * unitsPerPixel, centre.z);
        }
    }
}
