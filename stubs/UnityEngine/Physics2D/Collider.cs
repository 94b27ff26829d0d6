// Stand-in for Unity's 3D Collider and BoxCollider (engine not available here): only `enabled`, which NGUI needs for an object to take a tap.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
}
