/*
 * Moves a selected character on the XZ plane from the Horizontal and Vertical axes and keeps it
 * inside a circle of radius fdm around the point where it was selected. CharacterSelected sets up
 * the LineRenderer, fixes the circle's center, draws the ring and starts a coroutine that eases
 * the main camera toward the character. CharacterUnSelected hides the ring and stops that
 * coroutine. While the character is selected, Update moves it and then clamps it, so the clamp
 * sees that frame's new position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Fungus;

public class PlayerControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isSelected)
        {
            MoveSet();
            distanceChk();
        }
    }
    [SerializeField, Tooltip("初期dm")]
    float fdm = 6;
    [SerializeField, Tooltip("移動速度")]
    float fMoveSpeed = 100;

    void MoveSet()
    {
        #region 移動

        float movePositionX = Input.GetAxis("Horizontal");
        float movePositionZ = Input.GetAxis("Vertical");

        Vector3 vec3Position = transform.position;
        // Axis value 1 with fMoveSpeed 100 moves 100 units per second, scaled by frame time.
        vec3Position.x += movePositionX * fMoveSpeed * Time.deltaTime;
        vec3Position.z += movePositionZ * fMoveSpeed * Time.deltaTime;

        transform.position = vec3Position;

        #endregion
    }
    /// <summary>
    /// Count of ring vertices; it is also written to positionCount, so DrawCircle fills every
    /// index.
    /// </summary>
    int intSegment = 100;

    void LineRenderSet()
    {
        insLineRenderer = transform.GetComponent<LineRenderer>();
        insLineRenderer.useWorldSpace = true;
        insLineRenderer.loop = true;

        insLineRenderer.widthMultiplier = .05f;
        insLineRenderer.positionCount = intSegment;
        // Created once and kept in matLine, so later selections reuse the same material.
        if (matLine == null)
        {
            matLine = new Material(Shader.Find("Sprites/Default"));
        }
        insLineRenderer.material = matLine;
        insLineRenderer.startColor = Color.blue;
        insLineRenderer.endColor = Color.blue;

    }
    void DrawCircle()
    {
        for (int i = 0; i < intSegment; i++)
        {
            // Steps evenly through a full turn, 3.6 degrees apart with 100 segments; loop joins
            // the last vertex to the first.
            float angle = Mathf.PI * 2 * i / intSegment;

            float x = vec2CircleCenter.x + fdm * Mathf.Cos(angle);
            // The center's y holds world z because the circle lies on the XZ plane; height 0.1
            // lifts the line just above y 0.
            float z = vec2CircleCenter.y + fdm * Mathf.Sin(angle);

            insLineRenderer.SetPosition(i, new Vector3(x, 0.1f, z));
        }
    }

    void distanceChk()
    {
        var player = new Vector2(transform.position.x, transform.position.z);
        // Outside the radius, the position is pulled back onto the edge along the line from the
        // center: center (0,0), fdm 6 and player at (8,0) give (6,0), with height unchanged.
        if (Vector2.Distance(player, vec2CircleCenter) > fdm)
        {
            var direction = (player - vec2CircleCenter).normalized;
            var position = vec2CircleCenter + direction * fdm;
            transform.position = new Vector3(position.x, transform.position.y, position.y);
        }
    }

    void SetCenter()
    {
        // Taken once at selection, so the allowed area stays put while the character moves.
        vec2CircleCenter = new Vector2(transform.position.x, transform.position.z);
    }

    public bool GetPlayerSelect { get { return isSelected; } }

    public void CharacterSelected()
    {
        // LineRenderSet sets positionCount and SetCenter fixes the center, and DrawCircle needs
        // both before it writes positions.
        LineRenderSet();
        SetCenter();
        DrawCircle();
        corCamera = StartCoroutine(CameraMove());
        isSelected = true;
    }

    Coroutine corCamera;

    public void CharacterUnSelected()
    {
        // Zero positions hides the ring; LineRenderSet restores the count on the next selection.
        insLineRenderer.positionCount = 0;
        StopCoroutine(corCamera);
        corCamera = null;
        isSelected = false;
    }

    LineRenderer insLineRenderer;
    Material matLine;   //選ぶたびに作らない
    bool isSelected = false;

    Vector2 vec2CircleCenter = Vector2.zero;

    IEnumerator CameraMove()
    {
        // Only x and z are eased; the camera keeps the height it had when the coroutine started.
        Vector3 vec3CameraPos = Camera.main.transform.position;
        while (true)
        {
            // Each frame closes 2% of the remaining gap, so a gap of 10 becomes 9.8.
            vec3CameraPos.x = Mathf.Lerp(vec3CameraPos.x, transform.position.x, .02f);
            vec3CameraPos.z = Mathf.Lerp(vec3CameraPos.z, transform.position.z, .02f);
            Camera.main.transform.position = vec3CameraPos;

            if (vec3CameraPos.x < transform.position.x - .001f && vec3CameraPos.x > transform.position.x + .001f
                && vec3CameraPos.z < transform.position.z - .001f && vec3CameraPos.z > transform.position.z + .001f)
            {
                break;
            }
            yield return null;
        }
    }
}
