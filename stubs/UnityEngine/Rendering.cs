// Unity（ホスト）の代役: Camera / Renderer / SpriteRenderer / LineRenderer / Sprite / Material / Shader / Gizmos。
// 描画はしない。値を持つだけ。isVisible（画面に映っているか）はホストが決める。
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object
    {
        public Material(Shader shader) { }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Camera : Behaviour
    {
        /// <summary>画面の大きさ（画素）</summary>
        internal const float SCREEN_WIDTH = 1920f, SCREEN_HEIGHT = 1080f;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;

        /// <summary>カメラから depth 先での、画面の半分の高さ</summary>
        float HalfHeight(float depth) => orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(v.z), w = h * SCREEN_WIDTH / SCREEN_HEIGHT;
            return new Vector3(v.x / w * 0.5f + 0.5f, v.y / h * 0.5f + 0.5f, v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * SCREEN_WIDTH, v.y * SCREEN_HEIGHT, v.z);
        }

        /// <summary>z はカメラからの距離</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z), w = h * SCREEN_WIDTH / SCREEN_HEIGHT;
            var local = new Vector3((position.x / SCREEN_WIDTH - 0.5f) * 2 * w, (position.y / SCREEN_HEIGHT - 0.5f) * 2 * h, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>タグ "MainCamera" のカメラ</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = obj.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        /// <summary>カメラから画面の点を通る光線</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0));
            return new Ray(origin, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - origin);
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>画面に映っているか（ホストが設定する）</summary>
        public bool isVisible { get; set; } = true;
        public Material material { get; set; } = new Material(null);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public int sortingOrder { get; set; }
    }

    public class LineRenderer : Renderer
    {
        readonly System.Collections.Generic.Dictionary<int, Vector3> dicPositions = new System.Collections.Generic.Dictionary<int, Vector3>();
        public int positionCount { get; set; }
        public bool loop { get; set; }
        public bool useWorldSpace { get; set; } = true;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void SetPosition(int index, Vector3 position) => dicPositions[index] = position;
    }

    /// <summary>エディタでの補助線。何も描かない</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
