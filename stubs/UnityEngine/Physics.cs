// Unity（ホスト）の代役: 物理。当たり判定はしない（接触はホストが SendMessage("OnTriggerEnter", collider) などで届ける）。
// コライダー・リジッドボディは値を持つだけ。
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public enum ForceMode { Impulse = 1 }

    [System.Flags]
    public enum RigidbodyConstraints { None = 0 }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public void AddForce(float x, float y, float z, ForceMode mode) { }
        public void AddTorque(float x, float y, float z, ForceMode mode) { }
    }

    public struct ContactPoint
    {
        public Vector3 normal { get; set; }
    }

    /// <summary>衝突の情報（ホストが作って OnCollisionStay などで届ける）</summary>
    public class Collision
    {
        public GameObject gameObject { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public int contactCount => contacts.Length;
    }

    public struct Ray { }

    public struct RaycastHit
    {
        public Collider collider => null;
        public Transform transform => null;
    }

    public static class Physics
    {
        /// <summary>当たり判定をしないので、何にも当たらない</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }
    }

    public static class LayerMask
    {
        public static string LayerToName(int layer) => layer == 0 ? "Default" : "";
    }
}
