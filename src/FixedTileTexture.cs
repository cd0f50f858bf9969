using UnityEngine;

namespace Assets.script
{
/// <summary>
/// Keeps the texture's world-space tile size fixed while the object's scale changes.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class FixedTileTexture : MonoBehaviour 
{
  public Vector2 baseTiling = new Vector2(3, 1);
  Vector3 initialScale;
  Renderer rend;

  // Use this for initialization
  void Start () 
  {
    rend = GetComponent<Renderer>();
    initialScale = transform.localScale;
    UpdateTiling();
  }//Start
  
  // Update is called once per frame
  void Update () 
  {
    // Once the scale has changed from the start scale, this runs every frame, since initialScale
    // is never updated.
    if(transform.localScale != initialScale)
    {
      UpdateTiling();
    }//transform.localScale != initialScale
  }

  /// <summary>
  /// テクスチャ再貼り付け
  /// </summary>
  void UpdateTiling()
  {
    Vector3 myScale = transform.localScale;
    // Tiling follows scale: doubling the x scale doubles the x tiling, so each tile keeps its
    // size. A start scale of zero divides by zero.
    float x = baseTiling.x * (myScale.x / initialScale.x);
    float y = baseTiling.y * (myScale.y / initialScale.y);

    // Renderer.material creates a per-object material instance, so objects that share a material
    // don't affect each other.
    rend.material.mainTextureScale = new Vector2(x,y);
  }//UpdateTiling
}//FixedTileTexture
}//Assets.script
