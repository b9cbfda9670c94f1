// Stand-in for the Unity engine's Camera: an orthographic camera centred at (0, 0) showing 5 world
// units above and below the centre on a screen of EngineHost.ScreenWidth x ScreenHeight pixels.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active scene object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.s_Cameras)
                    if (!c.m_Destroyed && c.m_Enabled && c.m_GameObject.activeInHierarchy && !c.m_GameObject.IsAsset) return c;
                return null;
            }
        }

        static float PixelsPerUnit => EngineHost.ScreenHeight / (2f * 5f);

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3((position.x - EngineHost.ScreenWidth / 2f) / PixelsPerUnit, (position.y - EngineHost.ScreenHeight / 2f) / PixelsPerUnit, position.z);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(position), Vector3.forward);

        public Vector3 ViewportToWorldPoint(Vector3 position) =>
            ScreenToWorldPoint(new Vector3(position.x * EngineHost.ScreenWidth, position.y * EngineHost.ScreenHeight, position.z));

        internal static Vector2 WorldToScreen(Vector3 world) =>
            new Vector2(world.x * PixelsPerUnit + EngineHost.ScreenWidth / 2f, world.y * PixelsPerUnit + EngineHost.ScreenHeight / 2f);
    }
}
