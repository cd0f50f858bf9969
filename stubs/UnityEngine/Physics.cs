// Unity（ホスト）の代役: 物理。接触の判定はしない（接触はホストが SendMessage("OnTriggerEnter", collider) などで届ける）。
// Raycast だけは、箱と球のコライダーに光線を当てる。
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

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        /// <summary>アクティブなオブジェクトの有効なコライダー（箱・球、大きさはスケール倍）のうち、光線が最初に当たるもの</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float fNearest = float.MaxValue;
            foreach (GameObject obj in PlayerLoop.AllObjects())
            {
                if (!obj.activeInHierarchy) continue;
                // Layers are not checked, so colliders on the Ignore Raycast layer are hit too,
                // unlike Unity's default raycast mask.
                foreach (Collider col in obj.GetComponents<Collider>())
                {
                    float dist = col.enabled ? Distance(col, ray) : -1f;
                    if (dist < 0 || dist >= fNearest) continue;
                    fNearest = dist;
                    hitInfo = new RaycastHit { collider = col, point = ray.origin + ray.direction * dist };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>光線の始まりから当たる所までの距離（当たらなければ -1）</summary>
        static float Distance(Collider col, Ray ray)
        {
            if (col is SphereCollider sphere)
            {
                Vector3 scale = Vector3.one;
                for (Transform t = col.transform; t != null; t = t.parent) scale = Vector3.Scale(scale, t.localScale);
                float r = sphere.radius * System.Math.Max(System.Math.Abs(scale.x), System.Math.Max(System.Math.Abs(scale.y), System.Math.Abs(scale.z)));
                Vector3 oc = ray.origin - col.transform.position;
                float b = Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
                if (disc < 0) return -1f;
                float near = -b - (float)System.Math.Sqrt(disc);
                // A ray that starts inside the sphere hits at distance 0 here, and the box gives 0
                // the same way through tMin. Unity's Raycast does not detect colliders that
                // contain the ray's origin.
                return near >= 0 ? near : (c <= 0 ? 0 : -1f);
            }
            if (!(col is BoxCollider box)) return -1f;
            // 箱の空間（位置・向き・拡大を戻した所）で、各軸の板の間を通る区間を重ねる。光線上の距離の比はその空間でも同じ
            Vector3 o = col.transform.InverseTransformPoint(ray.origin), d = col.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float[] tblO = { o.x, o.y, o.z }, tblD = { d.x, d.y, d.z }, tblHalf = { box.size.x * 0.5f, box.size.y * 0.5f, box.size.z * 0.5f };
            float tMin = 0, tMax = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float h = System.Math.Abs(tblHalf[i]);
                if (System.Math.Abs(tblD[i]) < 1e-8f)
                {
                    if (System.Math.Abs(tblO[i]) > h) return -1f;
                    continue;
                }
                float t1 = (-h - tblO[i]) / tblD[i], t2 = (h - tblO[i]) / tblD[i];
                tMin = System.Math.Max(tMin, System.Math.Min(t1, t2));
                tMax = System.Math.Min(tMax, System.Math.Max(t1, t2));
                if (tMin > tMax) return -1f;
            }
            return tMin;
        }

        static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    }

    /// <summary>レイヤーの名前。プロジェクト設定の代わりに、ホストが SetLayerName で名を付ける</summary>
    public static class LayerMask
    {
        static readonly string[] tblNames = new string[32];
        /// <summary>
        /// Only layer 0 has a name by default here; Unity also names layers 1, 2, 4 and 5
        /// (TransparentFX, Ignore Raycast, Water, UI).
        /// </summary>
        static LayerMask() { tblNames[0] = "Default"; }

        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? tblNames[layer] ?? "" : "";
        public static void SetLayerName(int layer, string name) => tblNames[layer] = name;
    }
}
